/*
 * Runs ChatHelper against a live XMPP server on localhost and checks three things: registration, a
 * full command round trip, and a failed login. Each ChatHelper is created only after
 * Common.LoggedInMerchant is set to the account it should use. In the round trip, a bare
 * XmppClient logged in as a second account plays the platform and sends an encrypted BROWSE_FILE
 * command. The station side decrypts the command, carries it out through MessageHandler and
 * answers through RespondToServer. The handler is added to the static ChatHelper.MessageAvailable
 * event and removed in finally, so it cannot fire in later tests.
 */
using System;
using System.IO;
using System.Threading;
using GalveNex.Internal;
using GalveNex.Merchant;
using GalveNex.Merchant.Helpers;
using GalveNex.Models.ViewModels;
using GalveNex.Merchant.Settings;
using Sharp.Xmpp;
using Sharp.Xmpp.Client;
using Xunit;

namespace GalveNex.Tests
{
    using Common = GalveNex.Merchant.Common;

    /// <summary>
    /// The chat link against prosody and the registration stand-in that stubs/chat/start runs.
    /// </summary>
    public class ChatTests
    {
        /// <summary>
        /// Name and password both take fresh GUID text, so each call gives an account that no
        /// earlier run registered. The name keeps ten hex digits after the "station" prefix.
        /// </summary>
        static MerchantVM NewChatUser() => new MerchantVM { ChatUserName = "station" + Guid.NewGuid().ToString("N").Substring(0, 10), ChatPassword = "pw" + Guid.NewGuid().ToString("N") };

        [Fact]
        public void RegisterCreatesTheUserAndAcceptsOneThatExists()
        {
            StationSetup.Settings();
            Common.LoggedInMerchant = NewChatUser();
            using var chat = new ChatHelper();
            Assert.True(chat.Register());
            Assert.True(chat.Register());
        }

        [Fact]
        public void PlatformCommandIsCarriedOutAndAnswered()
        {
            StationSetup.Settings();
            MerchantVM platform = NewChatUser();
            Common.LoggedInMerchant = platform;
            // The platform account is registered through its own ChatHelper, which is disposed at
            // once. Only its credentials are then used, by the bare XmppClient below.
            using (var register = new ChatHelper()) register.Register();
            Common.LoggedInMerchant = NewChatUser();

            string file = Path.GetTempFileName();
            File.WriteAllText(file, "ORDER-1001,2 boxes");
            using var chat = new ChatHelper();
            using var handler = new MessageHandler(false, Path.GetTempPath());
            ChatHelper.MessageReceivedEventHandler station = inMsg =>
            {
                // Joined as MainWindow.ProcessChatRequest joins it.
                var model = handler.ProcessMessage(HelpersCore.DecryptMsg(inMsg));
                // The reply is built the same way as the station's: decrypt, process, serialize to
                // JSON, then encrypt. So the client below hears back only if the whole station
                // path works.
                chat.RespondToServer(HelpersCore.EncryptMsg(HelpersCore.ToJSON(model, false)));
            };
            ChatHelper.MessageAvailable += station;
            try
            {
                Assert.True(chat.Register());
                Assert.True(chat.Login().Result);
                Assert.True(Common.LoggedIntoChat);

                string reply = null;
                var answered = new ManualResetEvent(false);
                // This client is the platform. It connects with the platform account and the same
                // certificate check the station uses.
                using var client = new XmppClient("127.0.0.1", "localhost", platform.ChatUserName, platform.ChatPassword, 5222, true, ChatHelper.ValidateServerCertificate);
                client.Message += (s, e) => { reply = e.Message.Body; answered.Set(); };
                client.Connect();
                var command = new MerchantBrowseFileMsg { FilePath = file, Type = GalveNex.Enums.MerchantMessageType.BROWSE_FILE };
                // The command goes to the station account's bare name at the localhost domain. It
                // is encrypted so the station's DecryptMsg can read it.
                client.SendMessage(new Jid(Common.LoggedInMerchant.ChatUserName + "@localhost"), HelpersCore.EncryptMsg(command.ToJSON()));

                // Waits up to ten seconds for the Message handler, which runs on the client's
                // reading thread, to set the event.
                Assert.True(answered.WaitOne(10000));
                var result = HelpersCore.FromJSON<VoidResultsVM>(HelpersCore.DecryptMsg(reply), typeof(VoidResultsVM));
                Assert.True(result.IsSuccess);
                Assert.Equal("ORDER-1001,2 boxes", Assert.Single(result.Results));
            }
            finally
            {
                ChatHelper.MessageAvailable -= station;
                File.Delete(file);
            }
        }

        [Fact]
        public void FailedConnectionEndsInTheLoginError()
        {
            StationSetup.Settings();
            // Port 1 sends the chat link to a port where no chat server is expected, so Login
            // fails. Reading Result wraps the Task's error in an AggregateException.
            Core.Settings.ChatServerPort = 1;
            Common.LoggedInMerchant = NewChatUser();
            using var chat = new ChatHelper();
            var error = Assert.Throws<AggregateException>(() => chat.Login().Result).InnerException;
            Assert.Equal("Chat Login", Assert.IsType<GalveNex.Models.Error>(error).Origin);
            // A certificate this station does not trust is refused.
            Assert.False(ChatHelper.ValidateServerCertificate(null, null, null, System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors));
        }
    }
}
