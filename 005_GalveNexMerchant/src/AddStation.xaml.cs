/*
 * Registers or updates this computer's station on the server from the station and computer names
 * typed into the window. Each server operation follows the same path: fill a StationVM from the
 * text boxes and the logged-in merchant's client key, serialize it to JSON, POST it to an endpoint
 * under the configured host, then read the reply as a VoidResultsVM. The button handler and
 * SaveStation set IsStationCreated only after a non-empty reply with no errors. UpdateStation
 * reports the outcome in a message box. All three need Common.LoggedInMerchant set first, because
 * every payload reads its ClientAPIKey.
 */
using GalveNex.Internal;
using GalveNex.Models;
using GalveNex.Models.ViewModels;
using GalveNex.Common.Connections;
using GalveNex.Enums;
using System;
using System.Collections.Generic;
using System.Windows;
using GalveNex.Common;
using System.Linq;

namespace GalveNex.Merchant
{
    /// <summary>
    /// Interaction logic for AddStation.xaml
    /// </summary>
    public partial class AddStation : Window
    {
        /// <summary>
        /// Sent as the station's Id in every payload; SaveStation replaces it with the Id the
        /// server returns.
        /// </summary>
        public int StationId { get; set; }
        /// <summary>
        /// Appended as the last path segment of the AddStationFromMerchant request.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Callers read this after the window closes to learn whether a station was registered; it
        /// starts false and is set only after a server reply that reports no errors.
        /// </summary>
        public bool IsStationCreated { get; set; }
        public AddStation()
        {
            InitializeComponent();
            IsStationCreated = false;
        }
        /// <summary>
        /// The URL trims a trailing slash from the host so "/api" follows it directly. When
        /// IsSSLegacyAPI is null or false, "/v1" is inserted, giving
        /// host/api/v1/Station/AddStationFromMerchant/UserName; when it is true the path is
        /// host/api/Station/AddStationFromMerchant/UserName.
        /// </summary>
        private void btnAddStation_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var apiRequestVM = new APIRequestVM()
                {
                    RequestURL = string.Format("{0}/api{1}{2}", Settings.Core.Settings.SSHostUrl.TrimEnd('/'), (!Settings.Core.Settings.IsSSLegacyAPI.HasValue || !Settings.Core.Settings.IsSSLegacyAPI.Value) ? "/v1" : "", "/Station/AddStationFromMerchant" + "/" + UserName),
                    ContentType = ContentType.JSON,
                    Message = HelpersCore.ToJSON<StationVM>(PrepareDataForAdd(), false)
                };
                var api = new API();
                var response = api.APIPost(apiRequestVM);
                // The answer is a VoidResultsVM; errors it reports are shown as errors, like
                // transport failures.
                if (response.Length > 0 && HelpersCore.FromJSON<VoidResultsVM>(response, typeof(VoidResultsVM)).Errors is var reported && reported.Any())
                    throw new Exception(reported.First().SystemMessage);
                // A non-empty reply that passed the error check above counts as success, and the
                // window is hidden instead of closed.
                if (response.Length > 0)
                {
                    IsStationCreated = true;
                    MessageBox.Show("Station Added Successfully");
                    this.Hide();
                }
                else
                {
                    // An empty reply is logged and then thrown, so it reaches the same error
                    // dialog as a failed request, and IsStationCreated stays false.
                    GalveNex.Common.Common.Log("Did not get a response from the server when signing in station", Enums.CommonEnums.LogLevels.Error, "Merchant");
                    throw new Exception("Did not get a response from the server when signing in station");
                }
            }
            catch (Exception aex)
            {
                // Any failure in this handler ends here, including a null LoggedInMerchant inside
                // PrepareDataForAdd, because that call is made inside the try.
                var errors = new List<ErrorVM>
                {
                    new ErrorVM("Error while adding the scale", aex, "Settings", "Please contact administrator", DateTime.Now, "")
                };
                Common.DisplayErrors(errors);
            }
        }
        /// <summary>
        /// Builds the payload used by both the add and the save requests; it carries no CreateCopy
        /// flag, unlike PrepareDataForSave.
        /// </summary>
        private StationVM PrepareDataForAdd()
        {
            var dataToAdd = new StationVM();
            dataToAdd.Station = new Station();
            dataToAdd.Station.Id = StationId;
            dataToAdd.Station.ComputerName = txtComputerName.Text;
            dataToAdd.Station.PlainText = txtStationName.Text;
            dataToAdd.ClientId = Common.LoggedInMerchant.ClientAPIKey;
            return dataToAdd;
        }

        /// <summary>
        /// Used without the button: it posts to SaveStation and then takes the server's first
        /// result as the saved station. Its Id replaces StationId and the station is stored on the
        /// logged-in merchant, so later requests use the server's Id. The window is not hidden
        /// here.
        /// </summary>
        public void SaveStation()
        {
            try
            {
                var apiRequestVM = new APIRequestVM()
                {
                    RequestURL = string.Format("{0}/api{1}{2}", Settings.Core.Settings.SSHostUrl.TrimEnd('/'), (!Settings.Core.Settings.IsSSLegacyAPI.HasValue || !Settings.Core.Settings.IsSSLegacyAPI.Value) ? "/v1" : "", "/Station/SaveStation"),
                    ContentType = ContentType.JSON,
                    Message = HelpersCore.ToJSON<StationVM>(PrepareDataForAdd(), false)
                };
                var api = new API();
                var response = api.APIPost(apiRequestVM);
                if (response.Length > 0)
                {
                    var parsedResponse = HelpersCore.FromJSON<VoidResultsVM>(response, typeof(VoidResultsVM));
                    if (parsedResponse.Errors.Any())
                        throw new Exception(parsedResponse.Errors.First().SystemMessage);     
                    // Results[0] throws when the server returns no results; the catch below turns
                    // that into the error dialog.
                    var savedStation = HelpersCore.FromJSON<Station>(parsedResponse.Results[0], typeof(Station));
                    StationId = savedStation.Id;
                    Common.LoggedInMerchant.Station = savedStation;
                    IsStationCreated = true;
                }
                else
                {
                    GalveNex.Common.Common.Log("Did not get a response from the server when signing in station", Enums.CommonEnums.LogLevels.Error, "Merchant");
                    throw new Exception("Did not get a response from the server when signing in station");
                }
                IsStationCreated = true;
                MessageBox.Show("Station Added Successfully");
            }
            catch (Exception aex)
            {
                var errors = new List<ErrorVM>
                {
                    new ErrorVM("Error while adding the scale", aex, "Settings", "Please contact administrator", DateTime.Now, "")
                };
                Common.DisplayErrors(errors);
            }
        }

        /// <summary>
        /// A null or whitespace reply produces no message at all. A reply whose errors are
        /// non-empty, or whose IsSuccess is false, shows the server's own error list, which may be
        /// empty when only IsSuccess is false.
        /// </summary>
        public void UpdateStation()
        {
            try
            {
                var apiRequestVM = new APIRequestVM()
                {
                    RequestURL = string.Format("{0}/api{1}{2}", Settings.Core.Settings.SSHostUrl.TrimEnd('/'), (!Settings.Core.Settings.IsSSLegacyAPI.HasValue || !Settings.Core.Settings.IsSSLegacyAPI.Value) ? "/v1" : "", "/Station/UpdateStationInfo"),
                    ContentType = ContentType.JSON,
                    Message = HelpersCore.ToJSON<StationVM>(PrepareDataForSave(), false)
                };
                var api = new API();
                var response = api.APIPost(apiRequestVM);
                if (!string.IsNullOrWhiteSpace(response) && response.Length > 0)
                {
                    var parsedResponse = HelpersCore.FromJSON<VoidResultsVM>(response, typeof(VoidResultsVM));
                    if (parsedResponse.Errors.Count > 0 || !parsedResponse.IsSuccess)
                    {
                        Common.DisplayErrors(parsedResponse.Errors);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Station Updated Successfully!!!");
                    }
                }

            }
            catch (Exception ex)
            {
                GalveNex.Common.Common.Log("Error while trying to refresh settings.", Enums.CommonEnums.LogLevels.Error, "Printer", ex);
                MessageBox.Show("There is a error while update the Station, please try again.", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        /// <summary>
        /// Same fields as PrepareDataForAdd, plus CreateCopy set to false for the update request.
        /// </summary>
        private StationVM PrepareDataForSave()
        {
            var dataToRefresh = new StationVM();
            dataToRefresh.Station = new Station();
            dataToRefresh.ClientId = Common.LoggedInMerchant.ClientAPIKey;
            dataToRefresh.CreateCopy = false;
            dataToRefresh.Station.PlainText = txtStationName.Text;
            dataToRefresh.Station.ComputerName = txtComputerName.Text;
            dataToRefresh.Station.Id = StationId;
            return dataToRefresh;
        }
    }
}
