namespace GalveNex.Merchant.SettingsEditor {
    
    
    /// <summary>
    /// App
    /// </summary>
    public class App : System.Windows.Application {
    }
}
