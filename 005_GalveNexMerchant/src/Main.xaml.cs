using System.Windows;

namespace GalveNex.Merchant {
    /// <summary>
    /// UI logic for the Main window.
    /// </summary>
    public partial class Main : Window {
        /// <summary>
        /// Builds the window from Main.xaml; no other setup happens here.
        /// </summary>
        public Main() {
            InitializeComponent();
        }
    }
}
