/*
 * Exercises sign-in through LoginService against a local web API. Validate reloads settings for
 * each case, clears the signed-in merchant state held in Common, copies the credentials into
 * LoginService's static properties and calls ValidateUser. CommonLogin then completes the sign-in
 * and fills Common's merchant, cookie and scale type. Because all of this state is static, every
 * login test goes through Validate before it asserts. The last test checks that
 * UseDefaultChatSettings hides saved overrides without discarding them.
 */
using System;
using System.IO;
using GalveNex.Common.Connections;
using GalveNex.Internal;
using GalveNex.Merchant.Helpers;
using GalveNex.Merchant.Settings;
using GalveNex.Models;
using GalveNex.Models.ViewModels;
using Xunit;

namespace GalveNex.Tests
{
    using Common = GalveNex.Merchant.Common;

    /// <summary>
    /// Sign-in against the web API stand-in (stubs/platform/webapi.py on 127.0.0.1:8085, users
    /// alice:secret and CORP\alice:adpass through SSO).
    /// </summary>
    public class LoginTests
    {
        const string Platform = "http://127.0.0.1:8085";

        static bool Validate(string user, string password, bool legacy = false, bool sso = false)
        {
            // Settings are loaded first so that Core.Settings.SSOLogin, read below, reflects the
            // sso argument.
            StationSetup.Settings(Platform, legacy, sso);
            // Clearing the merchant and the signed-in flag keeps an earlier test's sign-in from
            // satisfying this test's assertions.
            Common.LoggedInMerchant = null;
            Common.LoggedIntoSS = false;
            LoginService.UserName = user;
            LoginService.Password = password;
            LoginService.IsSSOLogin = Core.Settings.SSOLogin;
            return LoginService.ValidateUser();
        }

        /// <summary>
        /// Each row saves a station with a different scale port and expects the matching scale type
        /// after sign-in; for example, "COM3" gives Serial.
        /// </summary>
        [Theory]
        [InlineData(false, "COM3", (int)Common.ScaleTypes.Serial)]
        [InlineData(true, "TCP/IP", (int)Common.ScaleTypes.TCPIP)]
        [InlineData(false, "USB", (int)Common.ScaleTypes.USB)]
        public void SignInSetsMerchantCookieAndScaleType(bool legacy, string port, int scaleType)
        {
            Assert.True(Validate("alice", "secret", legacy));
            var station = new StationVM
            {
                ClientId = Common.LoggedInMerchant.ClientAPIKey,
                Station = new Station { ComputerName = Environment.MachineName, PlainText = "Packing 1", Scale = new Scale { Port = port } }
            };
            // The station is saved under the merchant's client API key before CommonLogin, so the
            // assertions below can check that the saved station name comes back.
            new API().APIPost(new APIRequestVM { RequestURL = Platform + "/api/v1/Station/SaveStation", ContentType = ContentType.JSON, Message = station.ToJSON() });

            Assert.True(LoginService.CommonLogin());

            Assert.Equal("alice", Common.LoggedInMerchant.UserName);
            Assert.Equal("Packing 1", Common.LoggedInMerchant.Station.PlainText);
            Assert.StartsWith("GalveNexAuth=", Common.SSCookie);
            Assert.Equal((Common.ScaleTypes)scaleType, Common.ScaleType);
        }

        [Fact]
        public void UnknownUserOrWrongPasswordStaysSignedOut()
        {
            // An unknown user is refused at validation, before CommonLogin is ever called.
            Assert.False(Validate("mallory", "secret"));
            Assert.False(Common.LoggedIntoSS);

            // A wrong password still passes ValidateUser; the refusal only surfaces in
            // CommonLogin.
            Assert.True(Validate("alice", "wrong"));
            // The platform's refusal ends in the error window, which only WPF can show.
            Assert.ThrowsAny<Exception>(() => LoginService.CommonLogin());
            Assert.False(Common.LoggedIntoSS);
        }

        [Fact]
        public void SsoSignInUsesTheNameTheDirectoryReturns()
        {
            // With SSO on, the domain-qualified name validates, and LoginService.UserName is
            // replaced by the bare name.
            Assert.True(Validate(@"CORP\alice", "adpass", sso: true));
            Assert.Equal("alice", LoginService.UserName);
            // Under SSO a wrong password fails validation itself, unlike the non-SSO case above.
            Assert.False(Validate(@"CORP\alice", "wrong", sso: true));
        }

        [Fact]
        public void SettingsRoundTripKeepsOverridesBehindTheDefaults()
        {
            StationSetup.Settings(Platform, legacyApi: true);
            Core.Settings.ChatServerPort = 5333;
            Core.Settings.UseDefaultChatSettings = true;
            Core.SaveSettings();
            Core.LoadSettings();

            // With UseDefaultChatSettings saved as true, reading returns the defaults rather than
            // the 5333 port, the legacy flag or the local host.
            Assert.Equal(5222, Core.Settings.ChatServerPort);
            Assert.False(Core.Settings.IsSSLegacyAPI);
            Assert.NotEqual(Platform, Core.Settings.SSHostUrl);

            // Turning the flag off shows the overrides again, which proves the save kept them.
            Core.Settings.UseDefaultChatSettings = false;
            Assert.Equal(5333, Core.Settings.ChatServerPort);
            Assert.True(Core.Settings.IsSSLegacyAPI);
            Assert.Equal(Platform, Core.Settings.SSHostUrl);
            // Removes the temporary settings file that StationSetup created.
            File.Delete(Core.SettingsFile);
        }
    }
}
