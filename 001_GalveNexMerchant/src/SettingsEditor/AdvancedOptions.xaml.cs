/*
 * A window loads the stored settings into check boxes and text fields, lets the user edit them,
 * and writes them back. The constructor calls Core.LoadSettings and reads Core.Settings, and
 * save_Click assigns the control values to that same Core.Settings object before calling
 * Core.SaveSettings. The override fields are read and written only when default chat settings are
 * off. Window_Loaded and chkDefaultSettings_Checked show the override panel only when the default
 * box is explicitly unchecked.
 */
namespace GalveNex.Merchant.SettingsEditor {
    
    
    /// <summary>
    /// AdvancedOptions
    /// </summary>
    public partial class AdvancedOptions : System.Windows.Window {
        
        /// <summary>
        /// AdvancedOptions Constructor
        /// </summary>
        public AdvancedOptions() {
            this.InitializeComponent();
            // LoadSettings runs before any Core.Settings property is read, so the controls show
            // the stored values.
            GalveNex.Merchant.Settings.Core.LoadSettings();
            this.chkOpenPortalAfterLogin.IsChecked = GalveNex.Merchant.Settings.Core.Settings.OpenSSPortalAfterLogin;
            this.chkDefaultSettings.IsChecked = GalveNex.Merchant.Settings.Core.Settings.UseDefaultChatSettings;
            // With defaults on, the override text boxes stay empty and their check boxes keep
            // their XAML state.
            if ((GalveNex.Merchant.Settings.Core.Settings.UseDefaultChatSettings == false)) {
                this.txtSSUrl.Text = GalveNex.Merchant.Settings.Core.Settings.SSHostUrl;
                this.txtChatUrl.Text = GalveNex.Merchant.Settings.Core.Settings.ChatHostUrl;
                this.txtChatName.Text = GalveNex.Merchant.Settings.Core.Settings.ChatServerName;
                this.txtChatPort.Text = GalveNex.Merchant.Settings.Core.Settings.ChatServerPort.ToString();
                this.txtChatRegPort.Text = GalveNex.Merchant.Settings.Core.Settings.ChatRegistrationPort.ToString();
                this.chkSSOLogin.IsChecked = GalveNex.Merchant.Settings.Core.Settings.SSOLogin;
                this.chkIsSSLegacyAPI.IsChecked = GalveNex.Merchant.Settings.Core.Settings.IsSSLegacyAPI;
            }
        }
        
        private void save_Click(object sender, System.Windows.RoutedEventArgs e) {
            try {
                // Reading .Value on a check box whose IsChecked is null throws
                // InvalidOperationException, which the catch below reports.
                GalveNex.Merchant.Settings.Core.Settings.OpenSSPortalAfterLogin = this.chkOpenPortalAfterLogin.IsChecked.Value;
                GalveNex.Merchant.Settings.Core.Settings.UseDefaultChatSettings = this.chkDefaultSettings.IsChecked.Value;
                // With defaults on, the stored override values are left as they were rather than
                // cleared.
                if ((GalveNex.Merchant.Settings.Core.Settings.UseDefaultChatSettings == false)) {
                    GalveNex.Merchant.Settings.Core.Settings.SSHostUrl = this.txtSSUrl.Text;
                    GalveNex.Merchant.Settings.Core.Settings.ChatHostUrl = this.txtChatUrl.Text;
                    GalveNex.Merchant.Settings.Core.Settings.ChatServerName = this.txtChatName.Text;
                    GalveNex.Merchant.Settings.Core.Settings.ChatServerPort = Common.Common.EnsureInteger(this.txtChatPort.Text, 5222);
                    GalveNex.Merchant.Settings.Core.Settings.ChatRegistrationPort = Common.Common.EnsureInteger(this.txtChatRegPort.Text, 9090);
                    GalveNex.Merchant.Settings.Core.Settings.SSOLogin = this.chkSSOLogin.IsChecked.Value;
                    GalveNex.Merchant.Settings.Core.Settings.IsSSLegacyAPI = this.chkIsSSLegacyAPI.IsChecked.Value;
                }
                // Settings are saved only after every assignment succeeds. If one throws, the
                // error is shown and the window stays open, but properties already assigned remain
                // changed in memory.
                GalveNex.Merchant.Settings.Core.SaveSettings();
                System.Windows.MessageBox.Show("Saved Successfully.");
                this.Close();
            }
            catch (System.Exception ex) {
                System.Windows.MessageBox.Show(ex.ToString());
            }
        }
        
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            // A null IsChecked collapses the panel, the same as a checked box.
            if (this.chkDefaultSettings.IsChecked.HasValue) {
                if ((this.chkDefaultSettings.IsChecked.Value == false)) {
                    this.pnlOverrideSettings.Visibility = System.Windows.Visibility.Visible;
                }
                else {
                    this.pnlOverrideSettings.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            else {
                this.pnlOverrideSettings.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        
        private void chkDefaultSettings_Checked(object sender, System.Windows.RoutedEventArgs e) {
            if (this.chkDefaultSettings.IsChecked.HasValue) {
                if ((this.chkDefaultSettings.IsChecked.Value == false)) {
                    this.pnlOverrideSettings.Visibility = System.Windows.Visibility.Visible;
                    // An empty SS URL, as when defaults were on at load and nothing was filled in,
                    // pre-checks the legacy API box when the panel opens.
                    if ((this.txtSSUrl.Text.Length == 0)) {
                        this.chkIsSSLegacyAPI.IsChecked = true;
                    }
                }
                else {
                    this.pnlOverrideSettings.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            else {
                this.pnlOverrideSettings.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
    }
}
