using System.Windows;
namespace GalveNex.Merchant.Settings {
  /// <summary>
  /// Interaction logic for App.xaml
  /// </summary>
  public partial class App : Application {
  }
}
