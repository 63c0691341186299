/*
 * Runs the merchant sign-in window. A click first validates the credentials through LoginService,
 * then asks the server for the station registered to this machine's name. When no station comes
 * back, the window hides and the StationSettings wizard runs modally with IsFirstTimeLogin set;
 * the common login follows, and on success the window hides. GetStation chooses a GET with a query
 * string for the current API and a POST for the legacy one; ParseJsonStationResponse unwraps the
 * VoidResultsVM reply into a Station. Failures along the way show errors and set
 * Common.LoggedIntoSS to false.
 */
using GalveNex.Common.Connections;
using GalveNex.Internal;
using GalveNex.Models;
using GalveNex.Models.ViewModels;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GalveNex.Merchant.Helpers;

namespace GalveNex.Merchant
{
    /// <summary>
    /// Interaction logic for Login.xaml
    /// </summary>
    public partial class Login : Window
    {
        /// <summary>
        /// Path of the settings editor launched from the advanced options check box; the base
        /// directory is joined by plain concatenation.
        /// </summary>
        string _advancedOptionsEXE = AppDomain.CurrentDomain.BaseDirectory + "GalveNex.Merchant.SettingsEditor.exe";

        public Login()
        {
            InitializeComponent();
        }
        /// <summary>
        /// To login to the application using a user name and password
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void login_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //Login to SS
                if ((txtUserName.Text.Trim().Length > 0 & txtPassword.Password.Length > 0))
                {
                    LoginService.UserName = txtUserName.Text;
                    LoginService.Password = txtPassword.Password;
                    LoginService.IsSSOLogin = Settings.Core.Settings.SSOLogin;
                    if (!LoginService.ValidateUser())
                    {
                        throw new Exception("Unable to login, no user found. Please ");
                    }
                    // GetStation returns null both when the server has no station and after any
                    // error it has already shown, so either case opens the wizard.
                    Station st = GetStation();
                    if (st == null)
                    {
                        MessageBox.Show("Station not found. Click OK to open the setup wizard.");
                        this.Hide();
                        LoginService.IsFirstTimeLogin = true;
                        StationSettings ss = new StationSettings("");
                        ss.ShowDialog();
                    }
                    // Reset whether or not the wizard ran, so only the wizard sees the first-time
                    // flag.
                    LoginService.IsFirstTimeLogin = false;
                    if ((txtUserName.Text.Trim().Length > 0 & txtPassword.Password.Length > 0) && LoginService.CommonLogin())
                    {
                        this.Hide();
                    }
                }
                else
                {
                    throw new Exception("Invalid Credentials.");
                }

            }
            catch (Exception ex)
            {
                // Every failure here, including empty credentials, ends with LoggedIntoSS false
                // and the same generic message, while the log keeps the real exception.
                Common.LoggedIntoSS = false;
                GalveNex.Common.Common.Log("Exception while trying to login", Enums.CommonEnums.LogLevels.Error, "Merchant", ex);
                MessageBox.Show("Could not log in, please try again.", "Error logging in!", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void advCheckBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (Process p = new Process())
                {
                    p.StartInfo.FileName = this._advancedOptionsEXE;
                    // The "runas" verb asks Windows to elevate, and it only works with shell
                    // execute enabled.
                    p.StartInfo.UseShellExecute = true;
                    p.StartInfo.Verb = "runas";
                    p.Start();

                    // Blocks the UI until the editor exits, so the settings are reloaded only
                    // after it has written them.
                    p.WaitForExit();
                }
                GalveNex.Merchant.Settings.Core.LoadSettings();
            }
            catch (Exception ex)
            {
                // A cancelled elevation prompt or a missing editor leaves the settings as they were.
                GalveNex.Common.Common.Log("Exception while opening advanced options", Enums.CommonEnums.LogLevels.Error, "Merchant", ex);
                MessageBox.Show("Could not open the advanced options.", "Advanced Options", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Looks up the station by Environment.MachineName and the merchant's client key.
        /// </summary>
        public Station GetStation()
        {
            Station ss = null;
            try
            {
                var dataForStation = new StationVM
                {
                    Station = new Station()
                    {
                        ComputerName = Environment.MachineName
                    },
                    ClientId = Common.LoggedInMerchant.ClientAPIKey
                };
                string endPoint = "";
                string response = "";
                // A null legacy setting counts as the current API, as in the URL check below.
                if (Settings.Core.Settings.IsSSLegacyAPI != true)
                {
                    endPoint = "/Station/GetStationNameForMerchant?" + "id=" + Environment.MachineName + "&clientId=" + dataForStation.ClientId.ToString();
                }
                else
                {
                    endPoint = "/Station/GetStationName";
                }

                var apiRequestVM = new APIRequestVM()
                {
                    RequestURL = string.Format("{0}/api{1}{2}", Settings.Core.Settings.SSHostUrl.TrimEnd('/'), (!Settings.Core.Settings.IsSSLegacyAPI.HasValue || !Settings.Core.Settings.IsSSLegacyAPI.Value) ? "/v1" : "", endPoint),
                    ContentType = ContentType.JSON,
                    Message = HelpersCore.ToJSON<StationVM>(dataForStation, false)
                };
                var api = new API();
                // The current API is read with GET using the query string built above; the legacy
                // API receives the JSON body by POST.
                if (Settings.Core.Settings.IsSSLegacyAPI != true)
                {
                    response = api.APIGet(apiRequestVM);
                }
                else
                {
                    response = api.APIPost(apiRequestVM);
                }


                // A null reply throws here and is handled by the catch below like an empty one.
                if (response.Length > 0)
                {
                    ss = ParseJsonStationResponse(response);
                }
                else
                {
                    Common.LoggedIntoSS = false;
                    GalveNex.Common.Common.Log("Did not get a response from the server when getting station", Enums.CommonEnums.LogLevels.Error, "Merchant");
                    throw new Exception("Did not get a response from the server when getting station");
                }
                // On any failure null is returned after the error dialog, so the setup wizard opens.
                return ss;
            }
            catch (Exception ex)
            {
                Common.DisplayErrors(new List<ErrorVM>()
                {
                    new ErrorVM(ex.Message, ex, "Settings", "Error while getting station", DateTime.Now, "")
                });
                return ss;
            }
        }


        /// <summary>
        /// Expects a VoidResultsVM whose first result holds the station JSON; errors or parse
        /// failures give null, as no station does.
        /// </summary>
        public Station ParseJsonStationResponse(string response)
        {
            VoidResultsVM voidRes;
            // This parse sits outside the try, so malformed JSON propagates to the caller;
            // GetStation's catch then shows it and returns null.
            voidRes = HelpersCore.FromJSON<VoidResultsVM>(response, typeof(VoidResultsVM));
            Station stationToReturn = null;
            if (voidRes.Errors.Count > 0)
            {
                Common.LoggedIntoSS = false;
                Common.DisplayErrors(voidRes.Errors);
                return stationToReturn;
            }
            try
            {
                // First() throws when Results is empty; that case is shown as an invalid response
                // and returns null.
                stationToReturn = HelpersCore.FromJSON<Station>(voidRes.Results.First(), typeof(Station));
                return stationToReturn;
            }
            catch (Exception ex)
            {
                Common.DisplayErrors(new List<ErrorVM>()
                {
                    new ErrorVM("Invalid response from server", ex, "Settings", "Unable to parse Printers response in Settings", DateTime.Now, "")
                });
                return stationToReturn;

            }
        }

        /// <summary>
        /// Under OnLastWindowClose, hidden windows still keep the application alive, so closing
        /// this window shuts the application down explicitly.
        /// </summary>
        private void Login_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Application.Current.ShutdownMode == ShutdownMode.OnLastWindowClose)
            {
                Application.Current.Shutdown();
            }
        }

        private void txtPassword_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                // Enter in the password box runs the same path as the login button; the handler
                // does not read its event arguments, so null is passed.
                login_Click(sender, null);
            }
        }
    }

    internal class LoginViewModel
    {
        public string UserName { get; set; }

        public string Password { get; set; }

        public bool RememberMe { get; set; }

        public bool IsSSOLogin { get; set; }
    }

    /// <summary>
    /// Reply envelope with a code and message around a VoidResultsVM.
    /// </summary>
    class RootObject
    {
        public string code { get; set; }
        public string Message { get; set; }
        public VoidResultsVM Response { get; set; }
    }
}
