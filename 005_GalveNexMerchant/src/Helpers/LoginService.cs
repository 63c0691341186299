/*
 * Signs a merchant station in to the GalveNex server through its REST API and records the result
 * in shared Common state. Callers set the static UserName, Password and IsSSOLogin properties
 * before calling. ValidateUser can replace the entered name with the name returned by SSO login;
 * it then checks the user and stores the client API key. CommonLogin posts the station login and
 * parses the merchant, session cookie and scale settings. Every URL is built from
 * Core.Settings.SSHostUrl, with "/v1" added after "/api" unless IsSSLegacyAPI is true. The parse
 * methods show server errors through Common.DisplayErrors instead of throwing, so callers rely on
 * Common.LoggedIntoSS.
 */
using GalveNex.Common;
using GalveNex.Common.Connections;
using GalveNex.Enums;
using GalveNex.Internal;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using GalveNex.Models;
using GalveNex.Models.ViewModels;
using GalveNex.Merchant.Settings;

namespace GalveNex.Merchant.Helpers
{
    public static class LoginService
    {
        /// <summary>
        /// Static credentials read by every method here. ValidateUser may overwrite UserName with
        /// the SSO server's response.
        /// </summary>
        public static string UserName { get; set; }
        public static string Password { get; set; }
        public static bool IsSSOLogin { get; set; }
        public static bool IsFirstTimeLogin { get; set; }

        /// <summary>
        /// Uses a custom login api to login in to galvenex.
        /// </summary>
        public static bool CommonLogin()
        {
            try
            {
                // Cleared first, so any failure below leaves the station marked as logged out.
                Common.LoggedIntoSS = false;

                // The machine name identifies this station to the server, and SSOAuthenticated
                // tells the server whether SSO already checked the user.
                MerchantLoginVM loginModel = new MerchantLoginVM()
                {
                    UserName = UserName,
                    Password = Password,
                    StationName = Environment.MachineName,
                    SSOAuthenticated = IsSSOLogin
                };

                // For example, a host of "h/" with IsSSLegacyAPI false gives
                // h/api/v1/Merchant/LoginMerchant. With IsSSLegacyAPI true it gives
                // h/api/Merchant/LoginMerchant.
                APIRequestVM request = new APIRequestVM
                {
                    RequestURL = $"{Core.Settings.SSHostUrl.TrimEnd('/')}/api{(Core.Settings.IsSSLegacyAPI == true ? "" : "/v1")}{"/Merchant/LoginMerchant"}",
                    ContentType = ContentType.JSON,
                    Message = loginModel.ToJSON()
                };
                string result;
                APIConnection api = new API();
                result = api.APIPost(request);
                // Any non-empty body is handed to the parser that matches the API mode. The two
                // parsers have identical bodies.
                if (result.Length > 0)
                {
                    //为v5提供URL
                    if (Core.Settings.IsSSLegacyAPI != true)
                    {
                        ParseJsonLoginResponseForV5(result);
                    }else
                    {
                        ParseJsonLoginResponse(result);
                    }
                }
                else
                {
                    Common.LoggedIntoSS = false;
                    Common.Log("Did not get a response from the server when signing in station", CommonEnums.LogLevels.Error, "Merchant", null);
                    throw new Exception("Did not get a response from the server when signing in station");
                }
            }
            catch (Exception ex)
            {
                Common.LoggedIntoSS = false;
                Common.Log("Exception while trying to login", CommonEnums.LogLevels.Error, "Merchant", ex);
                // Every exception is logged and rethrown. A false return therefore only happens
                // when a parser cleared LoggedIntoSS and handled the problem itself.
                throw ex;
            }

            // True only when a parser found both a merchant and its station.
            return Common.LoggedIntoSS;
        }

        public static bool ValidateUser()
        {
            try
            {

                // In SSO mode, the whole response body from SSOLoginServer becomes the user name
                // sent below. Null means SSO validation failed.
                if (IsSSOLogin)
                {
                    string userName = SSOLoginServer(LoginService.UserName, LoginService.Password);
                    if (userName == null)
                    {
                        Common.Log("Could not validate the user against Active directory, Please enter correct credentials");
                        throw new Exception("Could not validate the user against Active directory, Please enter correct credentials");
                    }
                    else
                    {
                        LoginService.UserName = userName;
                    }
                   
                }

                string endPoint = "";
                if (Core.Settings.IsSSLegacyAPI == true)
                {
                    // The legacy API takes the escaped name as a path segment, while v1 takes it
                    // as the id query parameter. For example, "a b" is sent as a%20b in both
                    // cases.
                    endPoint = "/Merchant/ValidateUser/" + Uri.EscapeDataString(LoginService.UserName);
                }
                else
                {

                    endPoint = "/Merchant/ValidateUser?id=" + Uri.EscapeDataString(LoginService.UserName);
                }

                APIRequestVM request = new APIRequestVM
                {
                    RequestURL = $"{ Core.Settings.SSHostUrl.TrimEnd('/') }/api{(Core.Settings.IsSSLegacyAPI == true ? "" : "/v1")}{endPoint}",
                    ContentType = ContentType.JSON
                };

                string result;
                result = new API().APIGet(request);
                if (result.Length > 0)
                {
                    return ParseJsonValidateUserResponse(result);
                }
                else
                {
                    Common.Log("Did not get a response from the server when validating user", CommonEnums.LogLevels.Error, "Merchant", null);
                    throw new Exception("Did not get a response from the server when validating user");
                }
            }
            catch (Exception ex)
            {
                // Every failure ends here and returns false instead of throwing. This includes an
                // SSO rejection, an empty response and a network error.
                Common.Log("Exception while trying to login", CommonEnums.LogLevels.Error, "Merchant", ex);
                return false;
            }
        }

        /// <summary>
        /// When the server reports errors, LoggedIntoSS is cleared and the errors are shown. On
        /// those errors or a parse failure, the method returns a newly built empty Station rather
        /// than null. Otherwise it deserializes the first result as the Station.
        /// </summary>
        public static Station ParseJsonStationResponse(string response)
        {
            VoidResultsVM results = HelpersCore.FromJSON<VoidResultsVM>(response, typeof(VoidResultsVM));
            Station retVal = new Station();
            if (results.Errors.Count > 0)
            {
                Common.LoggedIntoSS = false;
                Common.DisplayErrors(results.Errors);
                return retVal;
            }

            try
            {
                retVal = HelpersCore.FromJSON<Station>(results.Results.First(), typeof(Station));
                return retVal;
            }
            catch (Exception ex)
            {
                Common.DisplayErrors(new List<ErrorVM>() { new ErrorVM("Invalid response from server", ex, "Settings", "Unable to parse Printers response in Settings", DateTime.Now, "") });
                return retVal;
            }
        }

        /// <summary>
        /// Expects exactly two results: the merchant JSON first and the session cookie string
        /// second. Any server error, or any other result count, displays the error list and returns
        /// without setting LoggedIntoSS to true.
        /// </summary>
        public static void ParseJsonLoginResponse(string response)
        {
            VoidResultsVM results = HelpersCore.FromJSON<VoidResultsVM>(response, typeof(VoidResultsVM));
            if (results.Errors.Count > 0 || results.Results.Count != 2)
            {
                Common.LoggedIntoSS = false;
                Common.DisplayErrors(results.Errors);
                return;
            }

            try
            {
                MerchantVM merchant = HelpersCore.FromJSON<MerchantVM>(results.Results.First(), typeof(MerchantVM));
                // The cookie is stored before the merchant is checked, so it is kept even when the
                // merchant turns out to be null.
                Common.SSCookie = results.Results[1];
                if (merchant != null)
                {
                    Common.LoggedInMerchant = merchant;
                    if (merchant.Station != null)
                    {
                        // The scale type starts as None and is then set from the port name. A port
                        // beginning with "COM", such as COM3, gives Serial; "USB" and "TCP/IP"
                        // must match exactly; anything else stays None.
                        Common.ScaleType = Common.ScaleTypes.None;
                        if (merchant.Station.Scale != null)
                        {
                            if (merchant.Station.Scale.Port.Substring(0, 3) == "COM")
                                Common.ScaleType = Common.ScaleTypes.Serial;
                            else if (merchant.Station.Scale.Port == "USB")
                                Common.ScaleType = Common.ScaleTypes.USB;
                            else if (merchant.Station.Scale.Port == "TCP/IP")
                                Common.ScaleType = Common.ScaleTypes.TCPIP;
                        }
                        // Reached only when both the merchant and its station config are present.
                        Common.LoggedIntoSS = true;
                    }
                    else
                    {
                        Common.LoggedIntoSS = false;
                        throw new Exception("Invalid response from server (no station config). Please try again, or contact support if the issue persists");
                    }
                }
                else
                {
                    Common.LoggedIntoSS = false;
                    throw new Exception("Invalid response from server (blank message). Please try again, or contact support if the issue persists");
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown above for a missing station or merchant are caught here and
                // shown to the user, not passed to CommonLogin.
                Common.DisplayErrors(new List<ErrorVM>() { new ErrorVM(ex.Message, ex, "Login", "Unable to parse login response", DateTime.Now, "") });
            }
        }

        /// <summary>
        /// Same checks and state changes as ParseJsonLoginResponse. CommonLogin uses this one when
        /// the v1 API is active.
        /// </summary>
        public static void ParseJsonLoginResponseForV5(string response)
        {
            VoidResultsVM results = HelpersCore.FromJSON<VoidResultsVM>(response, typeof(VoidResultsVM));
            if (results.Errors.Count > 0 || results.Results.Count != 2)
            {
                Common.LoggedIntoSS = false;
                Common.DisplayErrors(results.Errors);
                return;
            }

            try
            {
                MerchantVM merchant = HelpersCore.FromJSON<MerchantVM>(results.Results.First(), typeof(MerchantVM));
                Common.SSCookie = results.Results[1];
                if (merchant != null)
                {
                    Common.LoggedInMerchant = merchant;
                    if (merchant.Station != null)
                    {
                        Common.ScaleType = Common.ScaleTypes.None;
                        if (merchant.Station.Scale != null)
                        {
                            if (merchant.Station.Scale.Port.Substring(0, 3) == "COM")
                                Common.ScaleType = Common.ScaleTypes.Serial;
                            else if (merchant.Station.Scale.Port == "USB")
                                Common.ScaleType = Common.ScaleTypes.USB;
                            else if (merchant.Station.Scale.Port == "TCP/IP")
                                Common.ScaleType = Common.ScaleTypes.TCPIP;
                        }
                        Common.LoggedIntoSS = true;
                    }
                    else
                    {
                        Common.LoggedIntoSS = false;
                        throw new Exception("Invalid response from server (no station config). Please try again, or contact support if the issue persists");
                    }
                }
                else
                {
                    Common.LoggedIntoSS = false;
                    throw new Exception("Invalid response from server (blank message). Please try again, or contact support if the issue persists");
                }
            }
            catch (Exception ex)
            {
                Common.DisplayErrors(new List<ErrorVM>() { new ErrorVM(ex.Message, ex, "Login", "Unable to parse login response", DateTime.Now, "") });
            }
        }
        /// <summary>
        /// Returns true only when the response has no errors. A blank LoggedInMerchant is created
        /// if none exists yet, so that ClientAPIKey has a place to be stored. A later successful
        /// login parse replaces LoggedInMerchant with the server's merchant object.
        /// </summary>
        public static bool ParseJsonValidateUserResponse(string response)
        {
            PersonResultsVM results = HelpersCore.FromJSON<PersonResultsVM>(response, typeof(PersonResultsVM));
            if (results.Errors.Count > 0)
            {
                Common.LoggedIntoSS = false;
                Common.DisplayErrors(results.Errors);
            }
            else
            {
                try
                {
                    if (Common.LoggedInMerchant == null)
                    {
                        Common.LoggedInMerchant = new MerchantVM();
                    }
                    Common.LoggedInMerchant.ClientAPIKey = results.ClientId;
                    return true;
                }
                catch (Exception ex)
                {
                    Common.DisplayErrors(new List<ErrorVM>() { new ErrorVM("Invalid response from server", ex, "Login", "Unable to parse login response", DateTime.Now, "") });
                }
            }

            return false;
        }

        /// <summary>
        /// Posts the credentials to Account/MerchantSSOLogin with IsSSOLogin set, and returns the
        /// raw response body. ValidateUser uses that body directly as the user name. An empty body
        /// or any exception is logged and gives null.
        /// </summary>
        public static string SSOLoginServer(string loginUserName, string loginPassword)
        {
            Common.Log("Started SSO Login authentication: ", CommonEnums.LogLevels.Info, "Default", null);
            string responseValue = null;
            try
            {
                LoginViewModel loginModel = new LoginViewModel()
                {
                    UserName = loginUserName,
                    Password = loginPassword,
                    IsSSOLogin = true
                };
                APIRequestVM request = new APIRequestVM
                {
                    RequestURL = $"{Core.Settings.SSHostUrl.TrimEnd('/')}/api{(Core.Settings.IsSSLegacyAPI == true ? "" : "/v1")}{"/Account/MerchantSSOLogin"}",
                    ContentType = ContentType.JSON,
                    Message = loginModel.ToJSON()
                };
                string result;
                APIConnection api = new API();
                result = api.APIPost(request);
                if (result.Length > 0)
                {
                    Common.Log("AD User validation succesfull", CommonEnums.LogLevels.Error, "Merchant", null);
                    responseValue = result;
                }
                else
                {
                    Common.Log("Could not validate the entered user credentials. Please try again with correct credentials", CommonEnums.LogLevels.Error, "Merchant", null);
                    throw new Exception("Could not validate the entered user credentials. Please try again with correct credentials");
                }
            }
            catch (Exception ex)
            {
                Common.Log("Exception in SSOLogin: ", CommonEnums.LogLevels.Error, "LDAP", ex);
            }
            return responseValue;
        }

    }
}
