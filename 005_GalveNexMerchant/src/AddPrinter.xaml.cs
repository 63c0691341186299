/*
 * A WPF window that collects a printer's name, language, carrier service, condition for use,
 * offsets and flags, and posts them as JSON to a remote SavePrinter endpoint. Construction fills
 * the name combo from the printers installed on the machine, found through WMI, and appends a
 * manual-entry item that reveals a free-text box. Saving builds a PrinterVM from the controls,
 * serializes it and posts it. The window closes only when the response parses with no errors and
 * IsSuccess true. A non-zero PrinterId set before saving is sent as the printer's Id.
 */
using GalveNex.Merchant.Settings;
using GalveNex.Common.Connections;
using GalveNex.Enums;
using System;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using GalveNex.Common;
using GalveNex.Internal;
using GalveNex.Models.ViewModels;

namespace GalveNex.Merchant
{
    /// <summary>
    /// Interaction logic for AddPrinter.xaml
    /// </summary>
    public partial class AddPrinter : Window
    {
        /// <summary>
        /// Zero means no Id is put on the payload; any other value is copied into Printer.Id by
        /// PrepareDataForSave.
        /// </summary>
        public int PrinterId { get; set; }

        public AddPrinter()
        {
            InitializeComponent();

            // Must follow InitializeComponent because it fills controls that the XAML creates.
            RefreshPrinters();
        }
        #region Events

        private void btnAddPrinter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Trailing slashes are trimmed from the host, and "/v1" is inserted unless
                // IsSSLegacyAPI is true, so a host "{host}/" gives
                // "{host}/api/v1/Printer/SavePrinter", or "{host}/api/Printer/SavePrinter" in
                // legacy mode; a null flag counts as non-legacy.
                APIRequestVM apiRequest = new APIRequestVM
                {
                    RequestURL = string.Format
                        (
                            "{0}/api{1}{2}", 
                            Settings.Core.Settings.SSHostUrl.TrimEnd('/'), 
                            (Settings.Core.Settings.IsSSLegacyAPI.HasValue && Settings.Core.Settings.IsSSLegacyAPI.Value==true)?"":"/v1",
                            "/Printer/SavePrinter"
                        ),
                    ContentType = GalveNex.Models.ViewModels.ContentType.Json
                };

                //Prepare the DC data.
                apiRequest.Message = HelpersCore.ToJSON(PrepareDataForSave(), false);

                //Call the API with the given arguments.
                string response = new API().APIPost(apiRequest);
                // A blank or whitespace response does nothing: no message is shown and the window
                // stays open.
                if (!string.IsNullOrWhiteSpace(response) && response.Length > 0)
                {
                    var results = HelpersCore.FromJSON<VoidResultsVM>(response, typeof(VoidResultsVM));
                    // Any error or a false IsSuccess shows the same one-printer-per-carrier
                    // message, whatever the server reported, and keeps the window open.
                    if (results.Errors.Count > 0 || !results.IsSuccess)
                    {
                        MessageBox.Show("Only one printer can be assigned to a carrier and there is already a printer assigned to this carrier.");
                    } 
                    else
                    {
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures from offset parsing, empty selections, the API call or JSON handling
                // all land here, are logged and are reported as a generic warning.
                GalveNex.Common.Common.Log("Error while trying to refresh settings.", CommonEnums.LogLevels.Error, "Printer", ex);
                MessageBox.Show("There is an error while adding the Printer, please try again.", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void AddPrinter_Loaded(object sender, RoutedEventArgs e)
        {
            // Only empty selections get the "*" default; existing selections are kept.
            if (cboAddServices.SelectedValue == null) cboAddServices.SelectedValue = "*";
            if (cboConditionForUse.SelectedValue == null) cboConditionForUse.SelectedValue = "*";
            // A pre-filled name that is not an installed printer selects the manual-entry item,
            // which makes the text box visible through the selection handler.
            if (!cboPrinterName.Items.Contains(txtPrinterName.Text))
            {
                cboPrinterName.SelectedValue = "[Manually enter printer name]";
            }
        }
        #endregion

        #region Methods

        private GalveNex.Models.ViewModels.PrinterVM PrepareDataForSave()
        {
            GalveNex.Models.ViewModels.PrinterVM printer = new GalveNex.Models.ViewModels.PrinterVM();
            printer.StationId = Common.LoggedInMerchant.Station.Id;

            //Printer Properties
            printer.Printer = new GalveNex.Models.Printer();
            // The manual-entry item sends the typed name; any other choice sends the combo's text.
            if (cboPrinterName.SelectedItem.ToString() == "[Manually enter printer name]")
            {
                printer.Printer.Name = txtPrinterName.Text;
            } else {
                printer.Printer.Name = cboPrinterName.Text;
            }
            // These casts expect ComboBoxItem entries whose Tag holds the value to send; a missing
            // selection or Tag throws, and the click handler catches it.
            ComboBoxItem selectedPrinterLanguage = (ComboBoxItem)cboPrinterLanguage.SelectedItem;
            printer.Printer.Language = selectedPrinterLanguage.Tag.ToString();
            
            ComboBoxItem selectedCarrier = (ComboBoxItem)cboAddServices.SelectedItem;
            printer.Printer.Service = selectedCarrier.Tag.ToString();
            
            ComboBoxItem selectedConditionForUse = (ComboBoxItem)cboConditionForUse.SelectedItem;
            printer.Printer.Type = selectedConditionForUse.Tag.ToString();
            
            // int.Parse throws on empty or non-numeric text, so invalid offsets stop the save.
            printer.Printer.LeftOffset = int.Parse(txtPrinterLeftOffset.Text);
            printer.Printer.TopOffset = int.Parse(txtPrinterTopOffset.Text);
            // Unchecked and indeterminate boxes both send false.
            printer.Printer.UseCutter = chkUseCutter.IsChecked.GetValueOrDefault();
            printer.Printer.InvertLabel = chkInvert.IsChecked.GetValueOrDefault();
            printer.Printer.Station_Id = Common.LoggedInMerchant.Station.Id;

            if (this.PrinterId != 0)
            {
                printer.Printer.Id = this.PrinterId;
            }
            return printer;
        }

        /// <summary>
        /// Lists every WMI Win32_Printer name, then appends the manual-entry item last so it exists
        /// even when no printers are found.
        /// </summary>
        private void RefreshPrinters()
        {
            Cursor = System.Windows.Input.Cursors.Wait;
            cboPrinterName.Items.Clear();
            using ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * from Win32_Printer");
            using ManagementObjectCollection Allprinters = searcher.Get();

            foreach (ManagementObject printer in Allprinters)
            {
                string name = printer.GetPropertyValue("Name").ToString();
                this.cboPrinterName.Items.Add(name);
                // Each WMI object is disposed once its name has been read.
                printer.Dispose();
            }

            this.cboPrinterName.Items.Add("[Manually enter printer name]");
            txtPrinterName.Visibility = Visibility.Hidden;
            Cursor = System.Windows.Input.Cursors.Arrow;
        }


        private void cboPrinterName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the manual-entry item shows and focuses the text box; every other choice hides
            // it.
            if (cboPrinterName.SelectedItem.ToString() == "[Manually enter printer name]")
            {
                txtPrinterName.Visibility = Visibility.Visible;
                txtPrinterName.Focus();
            }
            else
            {
                txtPrinterName.Visibility = Visibility.Hidden;
            }
        }
        #endregion
    }
}
