using GalveNex.Merchant.Settings;
using System.Windows;
using System.Windows.Controls;
using GalveNex.Internal.HIDDevice;
using GalveNex.Models;
using GalveNex.Models.ViewModels;
using GalveNex.Internal.StationPrinter.SDK;
using System.IO.Ports;
using System.Management;
using GalveNex.Enums;
using System;
using GalveNex.Common;
using GalveNex.Internal;
using GalveNex.Common.Connections;
using Station = GalveNex.Models.Station;

namespace GalveNex.Merchant
{
    /// <summary>
    /// Interaction logic for AddScale.xaml
    /// </summary>
    public partial class AddScale : Window
    {
        public AddScale()
        {
            InitializeComponent();
        }

        #region Private Methods
        /// <summary>
        /// Wired to the port ComboBox's SelectionChanged in the XAML.
        /// </summary>
        private void cboScalePort_SelectedValueChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxChanged();
        }

        private void btnAddScale_Click(object sender, RoutedEventArgs e)
        {
            API aPI = new();

            var aPIRequest = new APIRequestVM
            {
                RequestURL = $"{Settings.Core.Settings.SSHostUrl.ToString().TrimEnd('/')}/api{(Settings.Core.Settings.IsSSLegacyAPI == null || Settings.Core.Settings.IsSSLegacyAPI.Value == false ? "/v1" : "")}{"/Station/SaveStation"}",
                ContentType = ContentType.JSON,
                Message = HelpersCore.ToJSON(PrepareDataForSave())
            };
            MessageBox.Show("Scale Added Successfully!!!");
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Cancelled");
            this.Close();
        }

        private void ComboBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            ComboBoxChanged();
        }

        /// <summary>
        /// Shows the settings panel that matches the chosen connection. The mask and value fields
        /// in stackComAndTCP are shared by TCP/IP and COM, so they are hidden only for USB. A null
        /// selection or empty item text leaves every panel as it was.
        /// </summary>
        private void ComboBoxChanged()
        {
            // The cast works because every item declared in the XAML is a ComboBoxItem.
            ComboBoxItem cmbItem = (ComboBoxItem)cboAddScalePort.SelectedItem;

            if (cmbItem is not null)
            {
                var txtPort = cmbItem.Content is not null ? cmbItem.Content.ToString() : "";
                if (txtPort.Length > 0)
                {
                    if (txtPort == "USB")
                    {
                        // Hidden rather than Collapsed keeps each panel's space reserved, so the
                        // dialog size stays fixed while the overlapping panels switch.
                        stackUSBPorts.Visibility = Visibility.Visible;
                        stackComPorts.Visibility = Visibility.Hidden;
                        stackTCPPorts.Visibility = Visibility.Hidden;
                        stackComAndTCP.Visibility = Visibility.Hidden;
                    }
                    else if (txtPort == "TCP/IP")
                    {
                        stackUSBPorts.Visibility = Visibility.Hidden;
                        stackComPorts.Visibility = Visibility.Hidden;
                        stackTCPPorts.Visibility = Visibility.Visible;
                        stackComAndTCP.Visibility = Visibility.Visible;
                    }
                    else if (txtPort.StartsWith("COM"))
                    {
                        stackUSBPorts.Visibility = Visibility.Hidden;
                        stackComPorts.Visibility = Visibility.Visible;
                        stackTCPPorts.Visibility = Visibility.Hidden;
                        stackComAndTCP.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        private StationVM PrepareDataForSave()
        {
            var stationVM = new StationVM();

            return stationVM;
        }

        private void btnSaveScale_Click(object sender, RoutedEventArgs e)
        {
            API aPI = new();

            var aPIRequest = new APIRequestVM
            {
                RequestURL = $"{Settings.Core.Settings.SSHostUrl.ToString().TrimEnd('/')}/api{(Settings.Core.Settings.IsSSLegacyAPI == null || Settings.Core.Settings.IsSSLegacyAPI.Value == false ? "/v1" : "")}{"/Station/SaveStation"}",
                ContentType = ContentType.JSON,
                Message = HelpersCore.ToJSON(PrepareDataForSave())
            };

            var txtLoginResponse = aPI.APIPost(aPIRequest);

            // An empty response clears the LoggedIntoSS flag, logs an error and throws, so Close
            // is never reached and the dialog stays open.
            if (txtLoginResponse.Length <= 0)
            {
                Common.LoggedIntoSS = false;
                GalveNex.Common.Common.Log("Did not " +
                    "get a response from the server when signing in station", CommonEnums.LogLevels.Error, "Merchant", null);
                throw new Exception("Did not get a response from the server when signing in station");
            }

            MessageBox.Show("Scale Added Successfully!!!");
            Close();
        }
        #endregion
    }
}
