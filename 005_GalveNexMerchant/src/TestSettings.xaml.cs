/*
 * A test window that lets a user pick a command type, fill in the matching inputs, and send a
 * merchant message through a MessageHandler built in the constructor. Choosing an item in
 * cboCommandType shows only the panel for that command. Clicking the test button reads the combo
 * box text again and calls one Test method, which builds a typed message, sets its Type,
 * serializes it with ToJSON and passes it to ProcessMessage. Output comes back through static
 * MessageHandler events subscribed in the constructor. Every handler for those events ends in
 * AppendLog, which moves onto the UI thread before writing to rtbLog.
 */
using System;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalveNex.Enums;
using GalveNex.Internal;
using GalveNex.Merchant.Helpers;

using GalveNex.Models.ViewModels;

namespace GalveNex.Merchant
{
    /// <summary>
    /// Interaction logic for TestSettings.xaml
    /// </summary>
    public partial class TestSettings : Window
    {
        /// <summary>
        /// Delegate signature matching AppendLog, so that AppendLog can re-invoke itself through
        /// the Dispatcher from a non-UI thread.
        /// </summary>
        public delegate void SetTextCallback(string text);
        MessageHandler mh;
        /// <summary>
        /// Folder path supplied by the caller and handed to the MessageHandler constructor.
        /// </summary>
        string tempFolder;
        public TestSettings(string tFolder)
        {
            InitializeComponent();
            // The handlers are attached to static events before the instance below is constructed,
            // so any of these events raised during construction also reach the log.
            MessageHandler.DeviceLogMessage += AppendProcessLog;
            MessageHandler.DeviceError += AppendError;
            MessageHandler.LogMessage += AppendProcessLog;
            // LogMessage and ParsedResponseAvailable share AppendProcessLog with DeviceLogMessage,
            // so all three appear with the same "Log: " prefix.
            MessageHandler.ParsedResponseAvailable += AppendProcessLog;
            MessageHandler.ProcessComplete += AppendResponse;

            tempFolder = tFolder;
            mh = new MessageHandler(true, tempFolder);
        }

        /// <summary>
        /// The item content is upper-cased before matching, so the casing used in the XAML doesn't
        /// matter. An item whose text matches no label leaves the panels as they are.
        /// </summary>
        private void cboCommandType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (((ComboBoxItem)cboCommandType.SelectedItem).Content.ToString().ToUpper())
            {
                case "PRINT":
                    pnlPrint.Visibility = System.Windows.Visibility.Visible;
                    pnlSaveFile.Visibility = System.Windows.Visibility.Collapsed;
                    pnlIntegration.Visibility = System.Windows.Visibility.Collapsed;
                    pnlBrowseFile.Visibility = System.Windows.Visibility.Collapsed;
                    // The printer list is rebuilt each time PRINT is selected, so printers added
                    // since the last selection appear.
                    RefreshPrinters();
                    break;
                // WEIGH collapses all four panels because its test sends no user input.
                case "WEIGH":
                    pnlSaveFile.Visibility = System.Windows.Visibility.Collapsed;
                    pnlPrint.Visibility = System.Windows.Visibility.Collapsed;
                    pnlIntegration.Visibility = System.Windows.Visibility.Collapsed;
                    pnlBrowseFile.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case "BROWSE":
                    pnlBrowseFile.Visibility = System.Windows.Visibility.Visible;
                    pnlSaveFile.Visibility = System.Windows.Visibility.Collapsed;
                    pnlPrint.Visibility = System.Windows.Visibility.Collapsed;
                    pnlIntegration.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case "SAVE/DOWNLOAD":
                    pnlSaveFile.Visibility = System.Windows.Visibility.Visible;
                    pnlPrint.Visibility = System.Windows.Visibility.Collapsed;
                    pnlIntegration.Visibility = System.Windows.Visibility.Collapsed;
                    pnlBrowseFile.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case "LOAD FROM INTEGRATION":



                    // The connection types are cleared before being added, so reselecting this
                    // command doesn't duplicate the four entries. The UPDATE INTEGRATION case
                    // fills the same list.
                    cboConnectionType.Items.Clear();
                    cboConnectionType.Items.Add(new ComboBoxItem() { Content = "MSSQL" });
                    cboConnectionType.Items.Add(new ComboBoxItem() { Content = "OLEDB" });
                    cboConnectionType.Items.Add(new ComboBoxItem() { Content = "ODBC" });
                    cboConnectionType.Items.Add(new ComboBoxItem() { Content = "FOXPRO" });

                    pnlIntegration.Visibility = System.Windows.Visibility.Visible;
                    pnlSaveFile.Visibility = System.Windows.Visibility.Collapsed;
                    pnlPrint.Visibility = System.Windows.Visibility.Collapsed;
                    pnlBrowseFile.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case "UPDATE INTEGRATION":

                    cboConnectionType.Items.Clear();
                    cboConnectionType.Items.Add(new ComboBoxItem() { Content = "MSSQL" });
                    cboConnectionType.Items.Add(new ComboBoxItem() { Content = "OLEDB" });
                    cboConnectionType.Items.Add(new ComboBoxItem() { Content = "ODBC" });
                    cboConnectionType.Items.Add(new ComboBoxItem() { Content = "FOXPRO" });

                    pnlIntegration.Visibility = System.Windows.Visibility.Visible;
                    pnlSaveFile.Visibility = System.Windows.Visibility.Collapsed;
                    pnlPrint.Visibility = System.Windows.Visibility.Collapsed;
                    pnlBrowseFile.Visibility = System.Windows.Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// Queries the WMI Win32_Printer class and fills cboPrinterName with each printer's Name,
        /// showing the wait cursor meanwhile. The finally block restores the arrow cursor even if
        /// the query throws.
        /// </summary>
        private void RefreshPrinters()
        {

            Cursor = Cursors.Wait;
            cboPrinterName.Items.Clear();

            try
            {
                using ManagementObjectSearcher objMOS = new ManagementObjectSearcher("SELECT * from Win32_Printer");
                using ManagementObjectCollection objMOC = objMOS.Get();

                foreach (ManagementBaseObject printer in objMOC)
                {
                    string printerName = printer.GetPropertyValue("Name").ToString();
                    object printerStatus = printer.GetPropertyValue("Status");
                    bool defaultPrinter = (bool)printer.GetPropertyValue("Default");
                    bool networkPrinter = (bool)printer.GetPropertyValue("Network");

                    cboPrinterName.Items.Add(printerName);


                }
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }

        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            // Dispatch uses cboCommandType.Text rather than the selected item, upper-cased to
            // match the same labels as the selection handler. Unmatched text does nothing.
            switch (cboCommandType.Text.ToUpper())
            {
                case "PRINT":
                    TestPrint();
                    break;
                case "WEIGH":
                    TestWeigh();
                    break;
                case "BROWSE":
                    TestBrowse();
                    break;
                case "SAVE/DOWNLOAD":
                    TestSaveFile();
                    break;
                case "LOAD FROM INTEGRATION":
                    TestQueryIntegration();
                    break;
                case "UPDATE INTEGRATION":
                    TestUpdateIntegration();
                    break;
            }

        }

        private void TestPrint()
        {
            try
            {
                // Copies is fixed at 1. The printer name and language are whatever text the two
                // combo boxes currently show.
                MerchantPrintMsg printMsg = new MerchantPrintMsg()
                {
                    Copies = 1,
                    Document = txtPrintDocument.Text,
                    PrinterName = cboPrinterName.Text,
                    PrintLanguage = cboPrinterLanguage.Text
                };
                // Type is set after the initializer and before ToJSON, so the serialized message
                // carries the PRINT type. The other Test methods follow the same order.
                printMsg.Type = MerchantMessageType.PRINT;
                mh.ProcessMessage(printMsg.ToJSON());
            }
            catch (Exception ex)
            {
                // Exceptions from building or processing the message are written to the log
                // instead of escaping the click handler.
                AppendLog("ERROR: " + ex.Message);
            }
        }

        private void TestWeigh()
        {
            try
            {


                // The weigh request carries no data beyond its GETWEIGHT type.
                MerchantActionMsg actionMsg = new MerchantActionMsg();
                actionMsg.Type = MerchantMessageType.GETWEIGHT;
                mh.ProcessMessage(actionMsg.ToJSON());
            }
            catch (Exception ex)
            {
                AppendLog("ERROR: " + ex.Message);
            }
        }

        private void TestBrowse()
        {
            try
            {


                MerchantBrowseFileMsg browseMsg = new MerchantBrowseFileMsg()
                {
                    FilePath = txtBrowsePath.Text
                };
                browseMsg.Type = MerchantMessageType.BROWSE_FILE;
                mh.ProcessMessage(browseMsg.ToJSON());
            }
            catch (Exception ex)
            {
                AppendLog("ERROR: " + ex.Message);
            }
        }

        private void TestSaveFile()
        {
            try
            {


                MerchantSaveFileMsg saveMsg = new MerchantSaveFileMsg()
                {
                    LocalPath = txtLocalPath.Text,
                    RemotePath = txtRemotePath.Text
                };
                saveMsg.Type = MerchantMessageType.SAVEA_FILE;
                mh.ProcessMessage(saveMsg.ToJSON());
            }
            catch (Exception ex)
            {
                AppendLog("ERROR: " + ex.Message);
            }
        }

        private void TestQueryIntegration()
        {
            try
            {
                VoidResultsVM results = new VoidResultsVM();
                // Commands are split on '\n' only. With Windows line endings each command except
                // the last keeps a trailing '\r', and a trailing newline adds an empty last entry.
                // For example, "SELECT 1\r\nSELECT 2" becomes ["SELECT 1\r", "SELECT 2"].
                MerchantIntegrationMsg intMsg = new MerchantIntegrationMsg()
                {
                    ConnectionString = txtConnectionString.Text,
                    IntegrationType = cboConnectionType.Text,
                    Commands = txtIntegrationCommands.Text.Split('\n').ToList()
                };
                intMsg.Type = MerchantMessageType.GET_INTEGRATION;
                results = mh.ProcessMessage(intMsg.ToJSON());
                // Writes directly to rtbLog, without the timestamp or carriage return that
                // AppendLog adds. This runs on the UI thread because the click handler does.
                rtbLog.AppendText("Results: " + results.ToJSON());
            }
            catch (Exception ex)
            {
                AppendLog("ERROR: " + ex.Message);
            }
        }

        private void TestUpdateIntegration()
        {
            try
            {


                MerchantIntegrationMsg intMsg = new MerchantIntegrationMsg()
                {
                    ConnectionString = txtConnectionString.Text,
                    IntegrationType = cboConnectionType.Text,
                    Commands = txtIntegrationCommands.Text.Split('\n').ToList()
                };
                intMsg.Type = MerchantMessageType.UPDATE_INTEGRATION;
                // Same message shape as the query test. Here the return value of ProcessMessage is
                // not shown in the log.
                mh.ProcessMessage(intMsg.ToJSON());
            }
            catch (Exception ex)
            {
                AppendLog("ERROR: " + ex.Message);
            }
        }

        private void AppendLog(string text)
        {
            // When called off the UI thread, such as from a MessageHandler event raised on another
            // thread, AppendLog re-invokes itself synchronously through the window's Dispatcher
            // and returns. The append below therefore runs only on the UI thread.
            if (!rtbLog.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(new SetTextCallback(AppendLog), new object[] { text });
                return;
            }
            // Each entry is the local time, a dash and the text, ended by a carriage return. For
            // example, AppendError("timeout") writes "<time>-ERROR: timeout".
            rtbLog.AppendText(DateTime.Now.ToString() + "-" + text + "\r");
        }

        /// <summary>
        /// Handles ProcessComplete, marking its text as the final response.
        /// </summary>
        private void AppendResponse(String outMsg)
        {
            AppendLog("Final Response: " + outMsg);
        }

        private void AppendProcessLog(String outMsg)
        {
            AppendLog("Log: " + outMsg);
        }

        /// <summary>
        /// Uses the same "ERROR: " prefix as the catch blocks in the Test methods, so device errors
        /// and local exceptions look alike in the log.
        /// </summary>
        private void AppendError(String outMsg)
        {
            AppendLog("ERROR: " + outMsg);
        }
    }
}
