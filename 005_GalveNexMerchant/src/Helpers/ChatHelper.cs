/*
 * Connects the logged-in merchant to an XMPP chat server through Sharp.Xmpp, registers that chat
 * user over an HTTPS XML API, and passes incoming chat messages to subscribers of the static
 * MessageAvailable event. The constructor builds a client from Core.Settings and the credentials
 * in Common.LoggedInMerchant, but connects nothing. LoginToChat disposes that client, builds a
 * fresh one, connects it and marks the user online. The sender of the latest incoming message is
 * kept in serverUserName, and RespondToServer replies to that address, reconnecting once if the
 * first send throws. Diagnostics go to Common.Log and to the static LogMessage event, which all
 * instances share.
 */
namespace GalveNex.Merchant.Helpers
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;
    using System.Threading.Tasks;
    using System.Xml.Linq;

    using GalveNex.Common.Connections;
    using GalveNex.Enums;
    using GalveNex.Merchant;
    using GalveNex.Merchant.Settings;
    using GalveNex.Models;
    using GalveNex.Models.ViewModels;

    using Sharp.Xmpp;
    using Sharp.Xmpp.Client;
    using Sharp.Xmpp.Core;
    using Sharp.Xmpp.Im;

    /// <summary>
    /// All methods for the ChatHelper Class.
    /// </summary>
    public class ChatHelper : IDisposable
    {
        /// <summary>
        /// Address of whoever sent the most recent incoming message, stored as its string form. It
        /// is set only in SharpXmppClient_Message and is read as the reply target in
        /// RespondToServer, so it stays null until a message arrives.
        /// </summary>
        private string serverUserName;
        /// <summary>
        /// Replaced on every LoginToChat call after the old instance is disposed. This is why
        /// InitializeClient reattaches the Error, Message and SubscriptionRequest handlers to each
        /// new client.
        /// </summary>
        private XmppClient sharpXmppClient;
        public delegate void MessageReceivedEventHandler(string message);
        public delegate void LogEventHandler(string message);
        /// <summary>
        /// Static, so one subscriber hears messages from every ChatHelper instance. Each call
        /// passes the text of the incoming message's body.
        /// </summary>
        public static event MessageReceivedEventHandler MessageAvailable;
        public static event LogEventHandler LogMessage;

        /// <summary>Initializes a new instance of the <see cref="ChatHelper"/> class.</summary>
        public ChatHelper()
        {
            // Only builds the client and wires its handlers. The network connection is first
            // opened by Login, or by the reconnect in RespondToServer.
            InitializeClient();
        }

        // Try to register the output chat user with the server under admin user
        public bool Register()
        {
            bool success = false;
            try
            {
                success = TryRegister();
            }
            catch (Exception ex)
            {
                // Any failure from TryRegister is wrapped in the GalveNex Error type, labelled as
                // a Chat Register failure. This includes the server error that TryRegister
                // rethrows.
                throw new GalveNex.Models.Error(ex.Message, ex, "Chat Register", "Error registering with Merchant server", DateTime.Now, "");
            }

            return success;
        }

        /// <summary>
        /// The login.
        /// </summary>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<bool> Login()
        {
            // LoginToChat runs to completion inside this call, so the returned task is already
            // finished when the caller receives it.
            return this.LoginToChat();
        }

        /// <summary>
        ///     Responds to the server.
        /// </summary>
        /// <param name="outMsg">
        ///     The out msg.
        /// </param>
        public void RespondToServer(string outMsg)
        {
            try
            {
                // The reply goes to the sender of the last received message.
                var targetUser = new Jid(this.serverUserName);
                this.sharpXmppClient.SendMessage(targetUser, outMsg);
            }
            catch (Exception ex)
            {
                // try reconnect
                try
                {
                    // Makes a single retry: LoginToChat rebuilds and reconnects the client, then
                    // the send is repeated. If the reconnect or the second send throws, the error
                    // is logged and raised through LogMessage, and it does not reach the caller.
                    if (this.LoginToChat())
                    {
                        var targetUser = new Jid(this.serverUserName);
                        this.sharpXmppClient.SendMessage(targetUser, outMsg);
                    }
                    else
                    {
                        throw new Exception("Could not re-login to send message back.");
                    }
                }
                catch (Exception ex1)
                {
                    Common.Log("Exception trying to send message back after reconnect", CommonEnums.LogLevels.Error, "Merchant", ex1);
                    ChatHelper.LogMessage.Invoke("Unable to send message back after reconnect, error was: " + ex1.Message);
                }
            }
        }

        /// <summary>
        /// Dispose is used for clean up of resources.
        /// </summary>
        public void Dispose()
        {
            // Close ends the XMPP session before Dispose releases the client.
            if (this.sharpXmppClient != null)
            {
                this.sharpXmppClient.Close();
                this.sharpXmppClient.Dispose();
            }
        }

        private void InitializeClient()
        {
            // Trailing slashes are trimmed so that only the bare host and server names reach the
            // client constructor.
            string chatHost = Core.Settings.ChatHostUrl.TrimEnd('/');
            string chatServer = Core.Settings.ChatServerName.TrimEnd('/');
            int serverPort = Core.Settings.ChatServerPort;
            string userName = Common.LoggedInMerchant.ChatUserName;
            string password = Common.LoggedInMerchant.ChatPassword;

            // A self-signed chat server's certificate must be trusted on the station.
            this.sharpXmppClient = new XmppClient(chatHost, chatServer, userName, password, serverPort, true, ValidateServerCertificate);
            // Handlers are attached here because every reconnect creates a new client object.
            this.sharpXmppClient.Error += this.SharpXmppClient_Error;
            this.sharpXmppClient.Message += this.SharpXmppClient_Message;
            this.sharpXmppClient.SubscriptionRequest += this.OnSubscriptionRequest;
        }

        /// <summary>
        /// Called to add new contact
        /// </summary>
        /// <param name="username">A string value</param>
        /// <returns>Returns the bool value</returns>
        private bool SendBuddyRequest(string username)
        {
            try
            {
                //The request is sent to the server where the request is approved automatically
                this.sharpXmppClient.AddContact(new Jid(username), username);
                return true;
            }
            catch (Exception ex)
            {
                // A failure is reported through LogMessage and the method returns false instead of
                // throwing.
                LogMessage("Error while adding user " + ex.Message);
                return false;
            }
        }

        private void SharpXmppClient_Message(object sender, MessageEventArgs e)
        {
            if (e.Message != null)
            {
                // The sender is stored before subscribers are notified. A reply sent from inside a
                // MessageAvailable handler therefore goes back to this same sender.
                this.serverUserName = e.Message.From.ToString();
                if (MessageAvailable != null)
                {
                    MessageAvailable(e.Message.Body.ToString());
                }
            }
        }

        /// <summary>
        /// Accepts every incoming subscription request, so any contact that asks can add this user.
        /// </summary>
        private bool OnSubscriptionRequest(Jid from)
        {
            return true;
        }

        private void SharpXmppClient_Error(object sender, Sharp.Xmpp.Im.ErrorEventArgs e)
        {
        }

        /// <summary>
        /// Accepts the server certificate only when no SSL policy error is reported. A name
        /// mismatch or an untrusted chain makes the connection fail.
        /// </summary>
        public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        private bool TryRegister()
        {
            try
            {
                Common.Log("Registering chat user...");

                // build URL
                string registerURL = string.Format("https://{0}:{1}/{2}", Core.Settings.ChatHostUrl.TrimEnd('/'), Core.Settings.ChatRegistrationPort, Core.Settings.ChatRegistrationAPIURL.TrimStart('/'));

                // use GalveNex common API
                var request = new APIRequestVM
                {
                    RequestURL = registerURL,
                    ContentType = ContentType.XML,
                    AcceptContentType = ContentType.XML
                };

                request.Headers.Add("Authorization", "CHAT_REGISTRATION_API_KEY");
                var requestXDoc = new XElement("user");
                requestXDoc.Add(new XElement("username", Common.LoggedInMerchant.ChatUserName));
                requestXDoc.Add(new XElement("password", Common.LoggedInMerchant.ChatPassword));
                request.Message = requestXDoc.ToString();

                string result = new API().APIPost(request);
                request = null;
                if (result != null)
                {
                    Common.Log("Registration complete.");
                    return true;
                }
            }
            catch (Exception e)
            {
                try
                {
                    // The exception message is read as the server's XML error body.
                    // UserAlreadyExistsException counts as success because the account is already
                    // present. Any other exception name replaces the error text before the
                    // rethrow. If the message is not XML of that shape, the original exception is
                    // rethrown unchanged.
                    var responseXDoc = XElement.Parse(e.Message);
                    if (responseXDoc.Descendants("exception").First().Value != "UserAlreadyExistsException")
                    {
                        e = new Exception("Error returned from registration: " + responseXDoc.Descendants("exception").First().Value);
                    }
                    else
                    {
                        return true;
                    }
                }
                catch
                {/* do nothing */}

                throw e;
            }

            return false;
        }

        /// <summary>
        /// Disposes any existing client, builds a new one, connects, sets presence to Online and
        /// sets Common.LoggedIntoChat. It returns true or throws, because every failure is wrapped
        /// as an Error and rethrown.
        /// </summary>
        private bool LoginToChat()
        {
            bool success = false;

            try
            {
                Common.Log("(Re)connecting to chat server...");

                if (this.sharpXmppClient != null)
                {
                    if (this.sharpXmppClient.Connected)
                    {
                        this.sharpXmppClient.Close();
                    }

                    this.sharpXmppClient.Dispose();
                }

                this.InitializeClient();
                this.sharpXmppClient.Connect();
                this.sharpXmppClient.SetStatus(Availability.Online, null, 0);
                Common.Log("Connected to chat server.");
                success = true;
                Common.LoggedIntoChat = true;
            }
            catch (Exception e)
            {
                if (LogMessage != null)
                {
                    LogMessage("Error while connecting to chat server: " + e);
                }

                if (e == null)
                {
                    e = new Exception("Generic error connecting to chat server");
                }

                throw new Error(e.Message, e, "Chat Login", "Error while connecting to chat server", DateTime.Now, "");
            }

            return success;
        }
    }
}
