using System.Windows;

namespace GalveNex.Merchant {
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application {
        private void ApplicationStart(object sender, StartupEventArgs e) {
            // App.xaml sets no StartupUri, so this handler is what opens the first window.
            MainWindow main = new();
            main.Show();
        }
    }
}
