/*
 * Runs a tray-resident merchant window that logs a user in, keeps a chat connection to the server
 * alive and answers the server's messages. The constructor refuses to run twice, hides the window,
 * creates the idle DispatcherTimer and loads settings, then calls Login, which shows the login
 * dialog, connects ChatHelper and builds a MessageHandler. Incoming chat messages arrive through
 * the static ChatHelper.MessageAvailable event and are decrypted, processed, serialized, encrypted
 * and sent back while the timer is stopped. Each timer tick stops the timer and re-runs the chat
 * login on a worker thread, retrying until it succeeds or the user gives up. Closing either logs
 * the merchant out and shuts the application down, or hides the window to the tray.
 */
using H.NotifyIcon;
using GalveNex.Common;
using GalveNex.Common.Connections;
using GalveNex.Merchant.Helpers;
using GalveNex.Merchant.Settings;
using GalveNex.Models;
using GalveNex.Models.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Core = GalveNex.Internal.HelpersCore;

namespace GalveNex.Merchant
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Created anew by each successful Login; it is disposed on close and before a re-login
        /// only when Common.LoggedIntoChat is set.
        /// </summary>
        ChatHelper chat;
        /// <summary>
        /// Turns decrypted chat messages into reply models; replaced after the settings dialog and
        /// after each successful login.
        /// </summary>
        MessageHandler mh;
        /// <summary>
        /// Carries text from SetLogText to UpdateDashBoardLog on the window's thread.
        /// </summary>
        private string logMessage;

        private readonly System.Security.Cryptography.RijndaelManaged enc = new System.Security.Cryptography.RijndaelManaged();
        private static ManualResetEvent done = new ManualResetEvent(false);
        /// <summary>
        /// Counts consecutive failed reconnects in LoginToChat. It is static, so it is shared by
        /// all instances, and it returns to zero after a success or after the fifth failure.
        /// </summary>
        private static int retryLoginCount = 0;

        /// <summary>
        /// The timer.
        /// </summary>
        private DispatcherTimer tIdleTimer;

        /// <summary>
        /// Working folder passed to MessageHandler and the settings dialogs; frmMain_Load creates
        /// it if missing and prunes old files from it.
        /// </summary>
        private string tempFolder = @"C:\Logs\TEMP\";

        public MainWindow()
        {
            // Prevent running multiple instances.
            string me = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
            // Any process with the same executable name counts, and the current process is one of
            // them, hence more than one; names containing ".vshost" skip the check.
            if (!me.Contains(".vshost") && System.Diagnostics.Process.GetProcessesByName(me).Length > 1)
            {
                System.Windows.MessageBox.Show("Another Instance of this process is already running", "Multiple Instances Forbidden", MessageBoxButton.OK, MessageBoxImage.Warning);
                // Returning here keeps the duplicate from loading settings or showing the login
                // dialog.
                System.Windows.Application.Current.Shutdown();
                return;
            }

            try
            {
                Hide();
                InitializeComponent();

                // Hook up event handler for idle timer timeouts.
                if (tIdleTimer == null)
                {
                    tIdleTimer = new DispatcherTimer();
                    tIdleTimer.Tick += tIdleTimer_expires;
                }

                // Settings are loaded before Login below; DeleteMerchantRecord reads the host URL
                // and the API flag from them.
                GalveNex.Merchant.Settings.Core.LoadSettings();
            }
            catch (System.Exception ex)
            {
                GalveNex.Common.Common.Log("Error closing form", GalveNex.Enums.CommonEnums.LogLevels.Error, "Merchant", ex);
            }

            // Login runs synchronously up to its first await, so the modal login dialog and any
            // registration finish before the constructor returns. Its exceptions are caught inside
            // Login.
            Login(true);
        }
        #region Right Click - System Tray

        /// <summary>
        /// Brings the window back from the tray onto the taskbar.
        /// </summary>
        private void mnuOpen_Click(object sender, RoutedEventArgs e)
        {
            ShowInTaskbar = true;
            Show();
        }

        private void mnuExit_Click(object sender, RoutedEventArgs e)
        {
            // frmMain_FormClosing only asks for confirmation when ShutdownMode is
            // OnLastWindowClose, so it is set before Close.
            System.Windows.Application.Current.ShutdownMode = ShutdownMode.OnLastWindowClose;
            ShowInTaskbar = true;
            Show();
            Close();
            System.Windows.Application.Current.Shutdown();
        }

        #endregion

        #region Remote Support
        private void mnuRemoteSupport_Click(object sender, RoutedEventArgs e)
        {
            // Opens the remote support page through OpenWebpage.
            OpenWebpage("https://get.teamviewer.com/galvenex");
        }

        #endregion

        #region Help > Submit Support Ticket

        private void mnuSubmitTicket_Click(object sender, RoutedEventArgs e)
        {
            OpenWebpage("https://helpdesk.example/support/#/tickets/new");
        }
        #endregion

        #region Form Events

        private void frmMain_FormClosing(object sender, CancelEventArgs e)
        {
            try
            {
                MessageBoxResult result = MessageBoxResult.Yes;
                // The user is asked only when ShutdownMode is OnLastWindowClose and a merchant is
                // logged into SS; every other case proceeds as Yes.
                if (System.Windows.Application.Current.ShutdownMode == ShutdownMode.OnLastWindowClose)
                {
                    // Ask for confirmation if there is a valid logged in merchant.
                    if (Common.LoggedIntoSS)
                        result = System.Windows.MessageBox.Show("Closing this application will stop automatic data feeds to GALVENEX!" + Environment.NewLine + Environment.NewLine + "Press 'Yes' to exit or 'No' to minimize", "Are you sure?", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question);
                    else
                        result = MessageBoxResult.Yes;
                }
                else
                    result = MessageBoxResult.Yes;

                // Cleanup order: the chat is disposed and the timer stopped before the merchant is
                // logged out, so no reconnect or reply runs during logout.
                if (result == MessageBoxResult.Yes)
                {
                    // Clean up
                    if (Common.LoggedIntoChat)
                        chat.Dispose();

                    if (tIdleTimer != null)
                        tIdleTimer.Stop();

                    // DeleteMerchantRecord sends the logout request and clears the cookie and
                    // LoggedIntoSS.
                    if (Common.LoggedIntoSS)
                        DeleteMerchantRecord();

                    taskBarIcon.Visibility = Visibility.Visible;
                    System.Windows.Application.Current.Shutdown();
                }
                else if (result == MessageBoxResult.No)
                {
                    // Minimize to taskbar.
                    e.Cancel = true;
                    // With e.Cancel set the window survives and goes to the tray, as in
                    // frmMain_Resize.
                    Hide();
                    ShowInTaskbar = false;
                }
            }
            catch (System.Exception ex)
            {
                GalveNex.Common.Common.Log("Error closing form", GalveNex.Enums.CommonEnums.LogLevels.Error, "Merchant", ex);
            }
        }

        private void frmMain_Resize(object sender, System.EventArgs e)
        {
            if (WindowState == System.Windows.WindowState.Minimized)
            {
                // Minimizing goes to the tray instead. The state is reset to Normal first, so a
                // later Show opens the window at normal size.
                WindowState = System.Windows.WindowState.Normal;
                // Note that the WindowState is still Minimized if Hide() is used, 
                //   but otherwise it will be Normal if ShowInTaskbar() is used 
                //   in conjunction with Show(). Therefore call Hide() here.
                // More at https://stackoverflow.com/questions/269932/c-sharp-hide-form-and-show-in-taskbar-in-the-later-at-the-same-time.
                Hide();
                ShowInTaskbar = false;
            }
        }

        private void frmMain_Load(object sender, RoutedEventArgs e)
        {
            // These are static events, so the handlers are attached to the classes and not to a
            // single ChatHelper or MessageHandler instance. LogMessage and DeviceLogMessage go to
            // DiscardLogText, so only completion and device-error text reaches the log.
            ChatHelper.LogMessage += SetLogText;
            ChatHelper.MessageAvailable += ProcessChatRequest;
            MessageHandler.ProcessComplete += SetLogText;
            MessageHandler.DeviceError += SetLogText;
            MessageHandler.LogMessage += DiscardLogText;
            MessageHandler.DeviceLogMessage += DiscardLogText;
            Hide();
            // Show Tray Icon.
            taskBarIcon.Visibility = Visibility.Visible;
            // The folder is created if missing.
            if (!Directory.Exists(tempFolder)) Directory.CreateDirectory(tempFolder);
            // Remove old temp files.
            DirectoryInfo di = new DirectoryInfo(tempFolder);
            // Deletes files last written before midnight two days ago. For example, on the 10th
            // anything last written before 00:00 on the 8th is removed. ToList takes a snapshot
            // before any file is deleted.
            foreach (FileInfo fi in di.EnumerateFiles().Where(x => x.LastWriteTime < DateTime.Today.AddDays(-2)).ToList())
            {
                System.IO.File.Delete(fi.FullName);
            }
        }
        #endregion

        #region Menus
        private void mnuLogin_Click(object sender, RoutedEventArgs e)
        {
            // With false, Login skips chat.Register and the station message box, which happen only
            // on the first login.
            Login(false);
        }

        private void mnuReloadSetting_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Refreshing is left to LoginService.CommonLogin; a failure is only logged.
                LoginService.CommonLogin();
            }
            catch (System.Exception ex)
            {
                GalveNex.Common.Common.Log("Error while trying to refresh settings.", GalveNex.Enums.CommonEnums.LogLevels.Error, "Merchant", ex);
            }
        }

        private void mnuConfigureSetting_Click(object sender, RoutedEventArgs e)
        {
            // While the modal settings dialog is open, the timer is stopped and the MessageHandler
            // events are detached. They are reattached afterwards, so each handler stays
            // subscribed once.
            tIdleTimer.Stop();
            MessageHandler.ProcessComplete -= SetLogText;
            MessageHandler.DeviceError -= SetLogText;
            MessageHandler.LogMessage -= DiscardLogText;
            MessageHandler.DeviceLogMessage -= DiscardLogText;
            if (mh != null) mh.Dispose();
            new StationSettings(tempFolder).ShowDialog();
            // Restart chat status check.
            tIdleTimer.Interval = new TimeSpan(0, 0, 20); // 20 seconds   
            tIdleTimer.Start();
            MessageHandler.ProcessComplete += SetLogText;
            MessageHandler.DeviceError += SetLogText;
            MessageHandler.LogMessage += DiscardLogText;
            MessageHandler.DeviceLogMessage += DiscardLogText;
            // The new handler is built after the dialog closes, replacing the one disposed above.
            mh = new MessageHandler(false, tempFolder);

        }

        private void mnuTestSetting_Click(object sender, RoutedEventArgs e)
        {
            tIdleTimer.Stop();
            // The timer is stopped while the test dialog runs. When restarted, the first check
            // comes after five minutes, and tIdleTimer_expires then sets it back to 20 seconds.
            new TestSettings(tempFolder).ShowDialog();
            // Restart chat status check.
            tIdleTimer.Interval = new TimeSpan(0, 0, 300); // 300 seconds = 5 minutes
            tIdleTimer.Start();
        }
        #endregion

        #region Work & Main
        /// <summary>
        /// Each tick makes one reconnect attempt. Stopping the timer keeps ticks from piling up
        /// while LoginToChat runs on a thread-pool thread, and the 20-second interval is in place
        /// before LoginToChat restarts the timer.
        /// </summary>
        private void tIdleTimer_expires(object sender, EventArgs e)
        {
            tIdleTimer.Stop();
            tIdleTimer.Interval = new TimeSpan(0, 0, 20); // 20 seconds
            Task.Run(async () => LoginToChat());
        }

        private void ProcessChatRequest(string inMsg)
        {
            // Stop timer so it doesn't try to reconnect while we're processing.
            tIdleTimer.Stop();
            // The timer is restarted in ProcessChatResponse once the reply is sent, or below when
            // processing throws, so the chat link is checked again either way.
            tIdleTimer.Interval = new TimeSpan(0, 0, 3); // 3 seconds

            try
            {
                // The raw message, still encrypted, is logged before anything else.
                SetLogText(inMsg);

                // The pipeline: decrypt the text, let the MessageHandler build a reply model,
                // serialize it with ToJSON(model, false), then encrypt and send it in
                // ProcessChatResponse.
                var decrypted = Core.DecryptMsg(inMsg);
                var model = mh.ProcessMessage(decrypted);
                var json = Core.ToJSON(model, false);

                ProcessChatResponse(json);
            }
            catch (System.Exception ex)
            {
                // A failure at any step, including the send, ends here.
                GalveNex.Common.Common.Log("Exception processing chat message", GalveNex.Enums.CommonEnums.LogLevels.Error, "Merchant", ex);
                SetLogText("Unable to send message back after reconnect, error was: " + ex.Message);
                tIdleTimer.Interval = new TimeSpan(0, 0, 20); // 20 seconds
                tIdleTimer.Start();
            }
        }
        private void ProcessChatResponse(string outMsg)
        {
            // Core.EncryptMsg is the counterpart of the Core.DecryptMsg call in
            // ProcessChatRequest.
            var encOut = Core.EncryptMsg(outMsg);

            // The timer restarts only after RespondToServer returns; if it throws,
            // ProcessChatRequest's catch restarts it instead.
            chat.RespondToServer(encOut);

            // Restart chat status check.
            tIdleTimer.Interval = new TimeSpan(0, 0, 20); // 20 seconds
            tIdleTimer.Start();
        }

        #endregion

        #region Login & Register

        /// <summary>
        /// Any existing session is torn down before the dialog: the timer is stopped, the merchant
        /// is logged out, the chat is disposed and both flags are cleared.
        /// </summary>
        private async Task Login(bool firstLogin)
        {
            try
            {
                // Remove this merchant session first (in case of exception).
                if (tIdleTimer != null)
                {
                    tIdleTimer.Stop();
                }

                if (Common.LoggedIntoSS)
                {
                    DeleteMerchantRecord();
                    Common.LoggedIntoSS = false;
                }

                if (Common.LoggedIntoChat)
                {
                    chat.Dispose();
                    Common.LoggedIntoChat = false;
                }

                // Login Async -- Login form shows login window to login.
                new Login().ShowDialog();

                // The outcome of the dialog is read only from Common.LoggedIntoSS, which is set
                // outside this window.
                if (Common.LoggedIntoSS)
                {
                    Cursor = System.Windows.Input.Cursors.Wait;
                    var success = true;

                    // Connect to server.
                    chat = new ChatHelper();
                    // Registration happens only on the first login. A false result from Register
                    // or Login throws, and the catches below log the merchant out and show the
                    // error.
                    if (firstLogin) success = chat.Register();
                    if (!success) throw new Exception("Unable to register with Merchant Server");

                    success = await chat.Login();
                    if (!success) throw new Exception("Unable to login to Merchant Server");

                    Cursor = System.Windows.Input.Cursors.Arrow;

                    if (firstLogin)
                    {
                        System.Windows.MessageBox.Show("You are on station " + Environment.MachineName, "GALVENEX Merchant", MessageBoxButton.OK);
                        Hide();
                        ShowInTaskbar = false;
                    }
                    SetLogText("Logged in. Using station: " + Environment.MachineName);

                    // A fresh MessageHandler is made for each login.
                    if (mh != null) mh.Dispose();
                    mh = new MessageHandler(false, tempFolder);

                    // Hook up event handler for idle timer timeouts.
                    if (tIdleTimer == null)
                    {
                        tIdleTimer = new DispatcherTimer();
                        tIdleTimer.Tick += tIdleTimer_expires;
                    }

                    //Restart the chat check
                    tIdleTimer.Interval = new TimeSpan(0, 0, 20); // 20 seconds
                    tIdleTimer.Start();
                }
                else
                {
                    System.Windows.MessageBox.Show("Could not log in to GALVENEX, please try again.", "Error logging in!", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (GalveNex.Models.Error err)
            {
                // A failure of the cleanup logout is swallowed, so the original error is still
                // logged and shown.
                try
                {
                    if (Common.LoggedIntoSS) DeleteMerchantRecord();
                }
                catch (System.Exception ex2) { }
                SetLogText("Error logging in: " + err.Message);
                // Errors already of type Error are shown as they are; other exceptions are wrapped
                // into an Error in the next catch.
                GalveNex.Common.Common.Log("Error logging in", GalveNex.Enums.CommonEnums.LogLevels.Error, "Merchant", err);
                // Show Error Message box.
                Common.DisplayErrors(new List<ErrorVM>() { new ErrorVM(err) });
            }
            catch (System.Exception ex)
            {
                try
                {
                    if (Common.LoggedIntoSS) DeleteMerchantRecord();
                }
                catch (System.Exception ex2) { }
                SetLogText("Error logging in: " + ex.Message);
                GalveNex.Common.Common.Log("Error logging in", GalveNex.Enums.CommonEnums.LogLevels.Error, "Merchant", ex);
                // Show Error Message box.
                Error err = new Error(ex.Message, ex, "Login", "Error logging in", DateTime.Now, "");
                Common.DisplayErrors(new List<ErrorVM>() { new ErrorVM(err) });
            }
            finally
            {
                // The cursor is reset here because an exception can leave the wait cursor set.
                Cursor = System.Windows.Input.Cursors.Arrow;
            }

        }

        private async Task LoginToChat()
        {
            try
            {
                // Only an exception from chat.Login counts as a failed attempt. On success the
                // timer restarts with the interval set by tIdleTimer_expires.
                await chat.Login();
                retryLoginCount = 0;
                tIdleTimer.Start();
            }
            catch (System.Exception ex)
            {
                GalveNex.Common.Common.Log("Error during routine reconnect", GalveNex.Enums.CommonEnums.LogLevels.Error, "Merchant", ex);
                retryLoginCount++;
                // After five straight failures the user is asked whether to continue. The count is
                // reset either way, so choosing OK starts another run of five tries. Choosing
                // Cancel only shows the window (on its own thread, as this runs on a worker), and
                // the timer stays stopped until the next login.
                if (retryLoginCount >= 5)
                {
                    retryLoginCount = 0; // Reset count to allow for a an eventual retry.
                    // Need to keep trying to connect in case of problem (user must manually kill app).
                    if (System.Windows.MessageBox.Show("Unable to (re)connect to chat server after 5 attempts. Please ensure you have internet connection and can access Galvenex. Click OK to retry.", "ERROR", MessageBoxButton.OKCancel, MessageBoxImage.Error) == MessageBoxResult.OK)
                    {
                        LoginToChat();
                    }
                    else
                        Dispatcher.Invoke(Show);
                }
                else
                {
                    // Delay between retries.
                    Thread.Sleep(2000);
                    // Fewer than five failures: the worker thread sleeps two seconds, then tries
                    // again. Five straight failures therefore spend four sleeps, about 8 seconds,
                    // plus attempt time before the prompt.
                    LoginToChat();
                }
            }
        }

        #endregion

        #region Update GUI TextBox (Main Window View)
        public delegate void SetTextCallback(string text);
        private void SetLogText(string text)
        {
            // The text is passed through a field, because UpdateDashBoardLog takes no arguments.
            // The field is only written on the window's thread, so calls from several threads
            // cannot overwrite each other's text.
            if (rtbLog.Dispatcher.CheckAccess())
            {
                // InvokeRequired returns false.
                logMessage = text;
                UpdateDashBoardLog();
            }
            else
            {
                // InvokeRequired returns true.
                rtbLog.Dispatcher.Invoke(new Action(() => SetLogText(text)));
            }
        }

        private void UpdateDashBoardLog()
        {
            // Each entry is the current local time, a dash and the text, ended by a carriage
            // return.
            rtbLog.AppendText(DateTime.Now.ToString() + "-" + logMessage + "\r");
        }

        private void rtbLog_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            RichTextBox rt = sender as RichTextBox;
            // Scrolling is queued at Background priority, so it runs after higher-priority
            // dispatcher work such as laying out the appended text.
            this.Dispatcher.InvokeAsync(new Action(rt.ScrollToEnd), DispatcherPriority.Background);
        }

        /// <summary>
        /// No-op sink that drops MessageHandler's LogMessage and DeviceLogMessage text.
        /// </summary>
        private void DiscardLogText(string text) { }

        #endregion

        #region Delete Merchant Record

        private void DeleteMerchantRecord()
        {
            try
            {
                string endPoint = "";
                // IsSSLegacyAPI is nullable: null or false choose the new form, with the id as a
                // query parameter, while true puts the id in the path.
                if (Settings.Core.Settings.IsSSLegacyAPI != true)
                    endPoint = "/Merchant/LogoutMerchant/?id=" + Common.LoggedInMerchant.Id.ToString(); //new API
                else
                    endPoint = "/Merchant/LogoutMerchant/" + Common.LoggedInMerchant.Id.ToString(); //legacy API

                var req = new APIRequestVM();
                // The "/v1" segment follows the same rule. For host "H/" and id 42, the new form
                // is "H/api/v1/Merchant/LogoutMerchant/?id=42" and the legacy form is
                // "H/api/Merchant/LogoutMerchant/42".
                req.RequestURL = string.Format("{0}/api{1}{2}", Settings.Core.Settings.SSHostUrl.TrimEnd('/'), !Settings.Core.Settings.IsSSLegacyAPI.HasValue || !Settings.Core.Settings.IsSSLegacyAPI.Value ? "/v1" : "", endPoint);
                // The Authorization header is added only when a cookie is held.
                if (Common.SSCookie != null && Common.SSCookie.Length > 0)
                    req.Headers.Add("Authorization", Common.SSCookie);

                var response = new API().APIDelete(req);
                req = null;
                // The cookie and the flag are cleared only after APIDelete returns. If it throws,
                // both keep their values and the catch shows an error box.
                Common.SSCookie = "";

                Common.LoggedIntoSS = false;
            }
            catch (System.Exception ex)
            {
                Error err = new Error("Could not fully disconnect from server... please contact support to resolve the issue.", ex, "Form Load", "Error", DateTime.Now, "");
                Common.DisplayErrors(new List<ErrorVM>() { new ErrorVM(err) });
            }
        } 
        #endregion

        #region Open Webpage
        private void OpenWebpage(string url)
        {
            // The "microsoft-edge:" scheme with shell execute opens the page in Edge through its
            // registered protocol handler instead of the default browser.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("microsoft-edge:" + url) { UseShellExecute = true });
        }

        #endregion
    }
}
