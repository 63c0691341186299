/*
 * A WPF window that edits the scale on the signed-in merchant's station and posts the whole
 * station as JSON to the server's SaveStation endpoint. Choosing a port in cboAddScalePort shows
 * the USB, TCP/IP or COM panel. Saving reads the shown panel into a Scale, wraps it with the
 * station's other fields and the client API key, and posts it. When btnRemoveScale raises the
 * handler, the station is sent with no scale. An empty reply marks the merchant as not signed in,
 * logs an error and throws; any other reply shows a message and closes the window.
 */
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
        private void cboScalePort_SelectedValueChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxChanged();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without posting anything, so the station on the server is left as it was.
            MessageBox.Show("Cancelled");
            this.Close();
        }

        private void ComboBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            ComboBoxChanged();
        }

        /// <summary>
        /// Does nothing when there is no selection or its content is empty. A port other than USB,
        /// TCP/IP or one starting with COM leaves every panel as it was. stackComAndTCP is shown
        /// for both TCP/IP and COM and hidden for USB.
        /// </summary>
        private void ComboBoxChanged()
        {
            // A direct cast, so a selected item that isn't a ComboBoxItem throws
            // InvalidCastException.
            ComboBoxItem cmbItem = (ComboBoxItem)cboAddScalePort.SelectedItem;

            if (cmbItem is not null)
            {
                var txtPort = cmbItem.Content is not null ? cmbItem.Content.ToString() : "";
                if (txtPort.Length > 0)
                {
                    if (txtPort == "USB")
                    {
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

        /// <summary>
        /// The signed-in station with the given scale; null saves it without one.
        /// </summary>
        private StationVM PrepareDataForSave(Scale scale)
        {
            // Needs LoggedInMerchant.Station to be set, or the copy below throws. Id,
            // ComputerName, PlainText and Printers are carried over into a new Station, and only
            // Scale is replaced.
            Station station = Common.LoggedInMerchant.Station;
            var stationVM = new StationVM
            {
                ClientId = Common.LoggedInMerchant.ClientAPIKey,
                Station = new Station { Id = station.Id, ComputerName = station.ComputerName, PlainText = station.PlainText, Printers = station.Printers, Scale = scale }
            };

            return stationVM;
        }

        /// <summary>
        /// A scale from the fields of the panel the chosen port shows.
        /// </summary>
        private Scale ReadScale()
        {
            // Throws only on a null selection or null content. Empty content gets past this check
            // and is read below as a serial port.
            string port = ((ComboBoxItem)cboAddScalePort.SelectedItem)?.Content?.ToString() ?? throw new Exception("Choose the scale's port");
            var scale = new Scale { Port = port, Station_Id = Common.LoggedInMerchant.Station.Id };
            if (port == "USB")
            {
                scale.Type = txtUSBPortType.Text;
                scale.WeightStartPos = GalveNex.Common.Common.EnsureInteger(txtUSBWeightStartPosition.Text);
                scale.StatusPos = GalveNex.Common.Common.EnsureInteger(txtUSBStatusPosition.Text);
                scale.HIDVendorID = txtUSBVendorId.Text;
                scale.HIDProductID = txtUSBProductID.Text;
                scale.WeightLength = GalveNex.Common.Common.EnsureInteger(txtUSBWeightLength.Text);
                scale.WeighTimeout = GalveNex.Common.Common.EnsureInteger(txtUSBWeighTimeout.Text);
                // USB returns early, so the serial and TCP-only fields such as ETX, Parity and the
                // commands keep their defaults.
                return scale;
            }
            // Any port that isn't USB or TCP/IP is handled as serial and gets Parity from the COM
            // panel.
            bool tcp = port == "TCP/IP";
            if (tcp)
            {
                scale.TCPURL = txtTCPPortConfiguration.Text;
                scale.TCPPort = GalveNex.Common.Common.EnsureInteger(txtTCPPort.Text);
            }
            else
                scale.Parity = txtComPortConfiguration.Text;
            // tcp picks the text box from each pair. For example, TCP/IP reads
            // txtTCPWeightStartPosition, while COM3 reads txtComWeightStartPosition.
            scale.WeightStartPos = GalveNex.Common.Common.EnsureInteger((tcp ? txtTCPWeightStartPosition : txtComWeightStartPosition).Text);
            scale.StatusPos = GalveNex.Common.Common.EnsureInteger((tcp ? txtTCPStatusPosition : txtComStatusPosition).Text);
            scale.ETX = (tcp ? txtTCPEtx : txtComEtx).Text;
            scale.WeightLength = GalveNex.Common.Common.EnsureInteger((tcp ? txtTCPWeightLength : txtComWeightLength).Text);
            scale.TareCommand = (tcp ? txtTCPTareCommand : txtComTareCommand).Text;
            scale.WeighTimeout = GalveNex.Common.Common.EnsureInteger((tcp ? txtTCPWeighTimeout : txtComWeighTimeout).Text);
            scale.WeighCommand = (tcp ? txtTCPWeighCommand : txtComWeighCommand).Text;
            // The mask and value fields come from the same txtComTcp boxes whichever of the two
            // panels is in use.
            scale.GoodMask = txtComTcpGoodMask.Text;
            scale.GoodValue = txtComTcpGoodValue.Text;
            scale.MotionMask = txtComTcpMotionMask.Text;
            scale.MotionValue = txtComTcpMotionValue.Text;
            scale.ZeroMask = txtComTcpZeroMask.Text;
            scale.ZeroValue = txtComTcpZeroValue.Text;
            return scale;
        }

        /// <summary>
        /// Add Scale saves the station with the scale, Remove saves it without one.
        /// </summary>
        private void btnSaveScale_Click(object sender, RoutedEventArgs e)
        {
            // Compares the sender by reference, so any other sender counts as Add.
            bool remove = sender == btnRemoveScale;
            API api = new();

            // SSHostUrl has trailing slashes trimmed, and "/v1" is added unless IsSSLegacyAPI is
            // true. For example, "HOST/" with IsSSLegacyAPI null gives
            // "HOST/api/v1/Station/SaveStation", and with true gives
            // "HOST/api/Station/SaveStation". ReadScale runs while the request is built, so a
            // missing port throws before anything is posted.
            var apiRequest = new APIRequestVM
            {
                RequestURL = $"{Settings.Core.Settings.SSHostUrl.TrimEnd('/')}/api{(Settings.Core.Settings.IsSSLegacyAPI == null || Settings.Core.Settings.IsSSLegacyAPI.Value == false ? "/v1" : "")}{"/Station/SaveStation"}",
                ContentType = ContentType.JSON,
                Message = HelpersCore.ToJSON(PrepareDataForSave(remove ? null : ReadScale()))
            };

            var response = api.APIPost(apiRequest);

            // Only a zero-length reply counts as a failure, and the reply's content is never
            // inspected.
            if (response.Length <= 0)
            {
                // The throw below skips Close, so the window stays open after the error.
                Common.LoggedIntoSS = false;
                GalveNex.Common.Common.Log("Did not " +
                    "get a response from the server when signing in station", CommonEnums.LogLevels.Error, "Merchant", null);
                throw new Exception("Did not get a response from the server when signing in station");
            }

            MessageBox.Show(remove ? "Scale Removed Successfully!!!" : "Scale Added Successfully!!!");
            Close();
        }
        #endregion
    }
}
