using System;
using System.IO;
using GalveNex.Merchant.Settings;
using Xunit;

// The station program keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalveNex.Tests
{
    /// <summary>
    /// Points the station program at the services on this machine through its settings file.
    /// </summary>
    static class StationSetup
    {
        public static void Settings(string siteUrl = "http://127.0.0.1:1", bool legacyApi = false, bool sso = false)
        {
            Core.SettingsFile = Path.Combine(Path.GetTempPath(), $"galvenex-settings-{Guid.NewGuid():N}.json");
            File.WriteAllText(Core.SettingsFile, $@"{{
  ""UseDefaultChatSettings"": false,
  ""SSHostUrl"": ""{siteUrl}"",
  ""IsSSLegacyAPI"": {legacyApi.ToString().ToLower()},
  ""SSOLogin"": {sso.ToString().ToLower()},
  ""ChatHostUrl"": ""127.0.0.1"",
  ""ChatServerName"": ""localhost"",
  ""ChatServerPort"": 5222,
  ""ChatRegistrationPort"": 9090
}}");
            Core.LoadSettings();
        }
    }
}
