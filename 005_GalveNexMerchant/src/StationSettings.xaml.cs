using System;
using System.Windows;
using GalveNex.Merchant.Helpers;
using GalveNex.Models;

namespace GalveNex.Merchant
{
    /// <summary>
    /// The station setup window: the signed-in station, its printers and its scale. Opened from
    /// Configure Settings, and from Login as the setup wizard while the station does not exist.
    /// </summary>
    public partial class StationSettings : Window
    {
        /// <param name="tempFolder">the station program's temp folder; empty from the setup wizard</param>
        public StationSettings(string tempFolder)
        {
            InitializeComponent();
            if (LoginService.IsFirstTimeLogin)
                Title += " - Setup Wizard";
            ShowStation();
        }

        void ShowStation()
        {
            Station station = Common.LoggedInMerchant?.Station;
            txtStationName.Text = station?.PlainText ?? "";
            txtComputerName.Text = station?.ComputerName ?? Environment.MachineName;
            lstPrinters.ItemsSource = station?.Printers;
            txtScale.Text = station?.Scale == null ? "No scale" : station.Scale.Port;
        }

        /// <summary>
        /// Reads the station back from the platform once it exists, so the window and the
        /// station program use what was saved.
        /// </summary>
        void Reload()
        {
            try
            {
                if (Common.LoggedInMerchant?.Station != null)
                    LoginService.CommonLogin();
            }
            catch (Exception ex)
            {
                GalveNex.Common.Common.Log("Error reloading the station", Enums.CommonEnums.LogLevels.Error, "Merchant", ex);
            }
            ShowStation();
        }

        AddStation StationWindow()
        {
            var addStation = new AddStation { StationId = Common.LoggedInMerchant?.Station?.Id ?? 0, UserName = LoginService.UserName };
            addStation.txtStationName.Text = txtStationName.Text;
            addStation.txtComputerName.Text = txtComputerName.Text;
            return addStation;
        }

        private void btnAddStation_Click(object sender, RoutedEventArgs e)
        {
            AddStation addStation = StationWindow();
            addStation.ShowDialog();
            // The station the platform added is adopted as this computer's station.
            if (addStation.IsStationCreated)
                addStation.SaveStation();
            addStation.Close();
            Reload();
        }

        private void btnSaveStation_Click(object sender, RoutedEventArgs e)
        {
            AddStation addStation = StationWindow();
            if (addStation.StationId == 0)
                addStation.SaveStation();
            else
                addStation.UpdateStation();
            addStation.Close();
            Reload();
        }

        private void btnAddPrinter_Click(object sender, RoutedEventArgs e)
        {
            if (Common.LoggedInMerchant?.Station == null)
                MessageBox.Show("Add the station first.");
            else
                new AddPrinter().ShowDialog();
            Reload();
        }

        private void btnEditPrinter_Click(object sender, RoutedEventArgs e)
        {
            if (lstPrinters.SelectedItem is not Printer printer)
                return;
            var addPrinter = new AddPrinter { PrinterId = printer.Id };
            addPrinter.txtPrinterName.Text = printer.Name;
            addPrinter.ShowDialog();
            Reload();
        }

        private void btnScale_Click(object sender, RoutedEventArgs e)
        {
            if (Common.LoggedInMerchant?.Station == null)
                MessageBox.Show("Add the station first.");
            else
                new AddScale().ShowDialog();
            Reload();
        }
    }
}
