using System;
using System.IO;
using Newtonsoft.Json;

namespace GalveNex.Merchant.Settings
{
    /// <summary>
    /// Settings shared by the station program and the settings editor: one JSON file in the folder
    /// both programs run from.
    /// </summary>
    public static class Core
    {
        public static string SettingsFile { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GalveNex.Merchant.settings.json");

        public static MerchantSettings Settings { get; private set; } = new MerchantSettings();

        /// <summary>
        /// A missing file gives the defaults.
        /// </summary>
        public static void LoadSettings()
        {
            Settings = File.Exists(SettingsFile) ? JsonConvert.DeserializeObject<MerchantSettings>(File.ReadAllText(SettingsFile)) ?? new MerchantSettings() : new MerchantSettings();
        }

        public static void SaveSettings()
        {
            File.WriteAllText(SettingsFile, JsonConvert.SerializeObject(Settings, Formatting.Indented));
        }
    }

    /// <summary>
    /// With UseDefaultChatSettings the connection values read are the platform's defaults; the
    /// override values stored in the file stay as they were and come back once it is cleared.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class MerchantSettings
    {
        [JsonProperty] public bool OpenSSPortalAfterLogin { get; set; }
        [JsonProperty] public bool UseDefaultChatSettings { get; set; } = true;
        [JsonProperty] public string ChatRegistrationAPIURL { get; set; } = "plugins/restapi/v1/users";

        [JsonProperty("SSHostUrl")] string ssHostUrl;
        [JsonProperty("ChatHostUrl")] string chatHostUrl;
        [JsonProperty("ChatServerName")] string chatServerName;
        [JsonProperty("ChatServerPort")] int chatServerPort = 5222;
        [JsonProperty("ChatRegistrationPort")] int chatRegistrationPort = 9090;
        [JsonProperty("SSOLogin")] bool ssoLogin;
        [JsonProperty("IsSSLegacyAPI")] bool? isSSLegacyAPI;

        public string SSHostUrl { get => UseDefaultChatSettings ? "https://www.galvenex.com" : ssHostUrl; set => ssHostUrl = value; }
        public string ChatHostUrl { get => UseDefaultChatSettings ? "chat.galvenex.com" : chatHostUrl; set => chatHostUrl = value; }
        public string ChatServerName { get => UseDefaultChatSettings ? "chat.galvenex.com" : chatServerName; set => chatServerName = value; }
        public int ChatServerPort { get => UseDefaultChatSettings ? 5222 : chatServerPort; set => chatServerPort = value; }
        public int ChatRegistrationPort { get => UseDefaultChatSettings ? 9090 : chatRegistrationPort; set => chatRegistrationPort = value; }
        public bool SSOLogin { get => !UseDefaultChatSettings && ssoLogin; set => ssoLogin = value; }
        public bool? IsSSLegacyAPI { get => UseDefaultChatSettings ? false : isSSLegacyAPI; set => isSSLegacyAPI = value; }
    }
}
