// Stand-in for the Sharp.Xmpp client library (not served by NuGet): a small working XMPP client
// with only the members the station program's ChatHelper calls. TCP to the host and port,
// STARTTLS with the caller's certificate callback, SASL PLAIN, resource binding, presence, chat
// messages both ways, roster adds and subscription requests.
using System;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Sharp.Xmpp.Core;
using Sharp.Xmpp.Im;
using ErrorEventArgs = Sharp.Xmpp.Im.ErrorEventArgs;
using XmppMessage = Sharp.Xmpp.Core.Message;

namespace Sharp.Xmpp
{
    /// <summary>
    /// An XMPP address, user@domain/resource.
    /// </summary>
    public class Jid
    {
        readonly string jid;

        public Jid(string jid)
        {
            // Only null is rejected here. The library's Jid parses the text into node, domain and
            // resource and throws an ArgumentException for an invalid address, so a malformed
            // address that fails there passes in this stub.
            this.jid = jid ?? throw new ArgumentNullException(nameof(jid));
        }

        public override string ToString() => jid;
    }
}

namespace Sharp.Xmpp.Core
{
    public class Message
    {
        public Message(Jid to, string body)
        {
            To = to;
            Body = body;
        }

        public Jid To { get; }
        public Jid From { get; internal set; }
        public string Body { get; }
    }
}

namespace Sharp.Xmpp.Im
{
    public enum Availability
    {
        Offline,
        Online,
        Away,
        Dnd,
        Chat,
        ExtendedAway
    }

    public delegate bool SubscriptionRequest(Jid from);

    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(Jid jid, Message message)
        {
            Jid = jid;
            Message = message;
        }

        public Jid Jid { get; }
        public Message Message { get; }
    }

    public class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(Exception e)
        {
            Exception = e;
        }

        public Exception Exception { get; }
    }
}

namespace Sharp.Xmpp.Client
{
    public class XmppClient : IDisposable
    {
        const string StreamNs = "http://etherx.jabber.org/streams";
        static readonly XNamespace Client = "jabber:client";
        static readonly XNamespace Tls = "urn:ietf:params:xml:ns:xmpp-tls";
        static readonly XNamespace Sasl = "urn:ietf:params:xml:ns:xmpp-sasl";
        static readonly XNamespace Bind = "urn:ietf:params:xml:ns:xmpp-bind";

        readonly string address, hostname, username, password;
        readonly int port;
        readonly bool tls;
        readonly RemoteCertificateValidationCallback validate;
        TcpClient tcp;
        Stream stream;
        readonly StringBuilder pending = new StringBuilder();
        readonly Decoder decoder = Encoding.UTF8.GetDecoder();
        readonly object writeLock = new object();
        int nextId;

        public event EventHandler<ErrorEventArgs> Error;
        public event EventHandler<MessageEventArgs> Message;
        public SubscriptionRequest SubscriptionRequest { get; set; }
        public bool Connected { get; private set; }
        public Jid Jid { get; private set; }

        /// <param name="address">host the TCP connection goes to</param>
        /// <param name="hostname">XMPP domain the account belongs to</param>
        public XmppClient(string address, string hostname, string username, string password, int port = 5222, bool tls = true, RemoteCertificateValidationCallback validate = null)
        {
            this.address = address;
            this.hostname = hostname;
            this.username = username;
            this.password = password;
            this.port = port;
            this.tls = tls;
            this.validate = validate;
        }

        /// <summary>
        /// Connects, secures, authenticates and binds a resource; then stanzas are read on a
        /// background thread.
        /// </summary>
        public void Connect()
        {
            tcp = new TcpClient(address, port);
            stream = tcp.GetStream();
            XElement features = OpenStream();
            if (tls)
            {
                if (features.Element(Tls + "starttls") == null)
                    throw new IOException("The server does not offer STARTTLS");
                Send("<starttls xmlns='urn:ietf:params:xml:ns:xmpp-tls'/>");
                if (ReadElement().Name != Tls + "proceed")
                    throw new IOException("STARTTLS refused");
                var ssl = new SslStream(stream, false, validate);
                ssl.AuthenticateAsClient(hostname);
                stream = ssl;
                features = OpenStream();
            }
            // Only SASL PLAIN is tried here, whatever mechanisms the server offers. The library
            // chooses from the offered mechanisms, among them SCRAM-SHA-1 and DIGEST-MD5 as well
            // as PLAIN, so a server that does not offer PLAIN fails here but not with the library.
            string plain = Convert.ToBase64String(Encoding.UTF8.GetBytes("\0" + username + "\0" + password));
            Send($"<auth xmlns='urn:ietf:params:xml:ns:xmpp-sasl' mechanism='PLAIN'>{plain}</auth>");
            XElement auth = ReadElement();
            if (auth.Name != Sasl + "success")
                throw new SecurityException("Authentication failed: " + string.Concat(auth.Elements().Select(e => e.Name.LocalName)));
            OpenStream();
            Send($"<iq type='set' id='bind'><bind xmlns='urn:ietf:params:xml:ns:xmpp-bind'><resource>{Guid.NewGuid():N}</resource></bind></iq>");
            XElement bound = ReadElement();
            var jid = bound.Element(Bind + "bind")?.Element(Bind + "jid")?.Value;
            if ((string)bound.Attribute("type") != "result" || jid == null)
                throw new IOException("Resource binding failed");
            Jid = new Jid(jid);
            Connected = true;
            new Thread(ReadLoop) { IsBackground = true }.Start();
        }

        public void SetStatus(Availability availability, string message = null, sbyte priority = 0)
        {
            var presence = new XElement(Client + "presence");
            if (availability == Availability.Offline)
                presence.SetAttributeValue("type", "unavailable");
            else if (availability != Availability.Online)
                presence.Add(new XElement(Client + "show", availability == Availability.ExtendedAway ? "xa" : availability.ToString().ToLower()));
            if (message != null)
                presence.Add(new XElement(Client + "status", message));
            presence.Add(new XElement(Client + "priority", priority));
            Send(presence);
        }

        public void SendMessage(Jid to, string body)
        {
            Send(new XElement(Client + "message", new XAttribute("to", to), new XAttribute("type", "chat"), new XElement(Client + "body", body)));
        }

        /// <summary>
        /// Adds the contact to the roster and asks for its presence.
        /// </summary>
        public void AddContact(Jid jid, string name = null)
        {
            XNamespace roster = "jabber:iq:roster";
            var item = new XElement(roster + "item", new XAttribute("jid", jid));
            if (name != null)
                item.SetAttributeValue("name", name);
            Send(new XElement(Client + "iq", new XAttribute("type", "set"), new XAttribute("id", "roster" + Interlocked.Increment(ref nextId)), new XElement(roster + "query", item)));
            Send(new XElement(Client + "presence", new XAttribute("to", jid), new XAttribute("type", "subscribe")));
        }

        public void Close()
        {
            if (tcp == null)
                return;
            try
            {
                if (Connected)
                    Send("</stream:stream>");
            }
            catch (IOException) { }
            Connected = false;
            tcp.Close();
            tcp = null;
        }

        public void Dispose()
        {
            Close();
        }

        XElement OpenStream()
        {
            Send($"<?xml version='1.0'?><stream:stream to='{hostname}' xmlns='jabber:client' xmlns:stream='{StreamNs}' version='1.0'>");
            XElement features = ReadElement();
            if (features.Name.LocalName != "features")
                throw new IOException("Unexpected stream element: " + features.Name.LocalName);
            return features;
        }

        void ReadLoop()
        {
            try
            {
                while (Connected)
                    Handle(ReadElement());
            }
            catch (Exception e) when (Connected)
            {
                Connected = false;
                Error?.Invoke(this, new ErrorEventArgs(e));
            }
            catch (Exception) { }
        }

        void Handle(XElement stanza)
        {
            string from = (string)stanza.Attribute("from");
            string type = (string)stanza.Attribute("type");
            if (stanza.Name == Client + "message")
            {
                string body = stanza.Element(Client + "body")?.Value;
                if (body != null && type != "error")
                    Message?.Invoke(this, new MessageEventArgs(new Jid(from), new XmppMessage(Jid, body) { From = new Jid(from) }));
            }
            else if (stanza.Name == Client + "presence" && type == "subscribe")
            {
                bool approve = SubscriptionRequest != null && SubscriptionRequest(new Jid(from));
                Send(new XElement(Client + "presence", new XAttribute("to", from), new XAttribute("type", approve ? "subscribed" : "unsubscribed")));
            }
            else if (stanza.Name == Client + "iq" && type == "get")
            {
                Send(new XElement(Client + "iq", new XAttribute("type", "result"), new XAttribute("id", (string)stanza.Attribute("id") ?? ""), new XAttribute("to", from ?? hostname)));
            }
            else if (stanza.Name.LocalName == "error" && stanza.Name.NamespaceName == StreamNs)
            {
                throw new IOException("Stream error: " + string.Concat(stanza.Elements().Select(e => e.Name.LocalName)));
            }
        }

        void Send(XElement element)
        {
            Send(element.ToString(SaveOptions.DisableFormatting).Replace(" xmlns=\"jabber:client\"", ""));
        }

        void Send(string xml)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(xml);
            lock (writeLock)
            {
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
            }
        }

        /// <summary>
        /// Reads the next whole child element of the stream, skipping the XML declaration and the
        /// stream's own opening tag.
        /// </summary>
        XElement ReadElement()
        {
            var buffer = new byte[4096];
            var chars = new char[4097];
            while (true)
            {
                string element = TakeElement();
                if (element != null)
                    return XElement.Parse($"<w xmlns='jabber:client' xmlns:stream='{StreamNs}'>{element}</w>").Elements().First();
                int read = stream.Read(buffer, 0, buffer.Length);
                if (read == 0)
                    throw new IOException("The server closed the stream");
                pending.Append(chars, 0, decoder.GetChars(buffer, 0, read, chars, 0));
            }
        }

        string TakeElement()
        {
            string text = pending.ToString();
            int depth = 0, start = -1, i = 0;
            while (i < text.Length)
            {
                int open = text.IndexOf('<', i);
                if (open < 0)
                    break;
                int close = TagEnd(text, open);
                if (close < 0)
                    break;
                string tag = text.Substring(open, close - open + 1);
                i = close + 1;
                if (tag.StartsWith("<?") || tag.StartsWith("<stream:stream"))
                {
                    pending.Remove(0, i);
                    return TakeElement();
                }
                if (tag.StartsWith("</stream:stream"))
                    throw new IOException("The server closed the stream");
                if (start < 0)
                    start = open;
                if (tag.StartsWith("</"))
                    depth--;
                else if (!tag.EndsWith("/>"))
                    depth++;
                if (depth == 0)
                {
                    pending.Remove(0, i);
                    return text.Substring(start, i - start);
                }
            }
            return null;
        }

        static int TagEnd(string text, int open)
        {
            char quote = '\0';
            for (int i = open + 1; i < text.Length; i++)
            {
                char c = text[i];
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                }
                else if (c == '"' || c == '\'')
                    quote = c;
                else if (c == '>')
                    return i;
            }
            return -1;
        }
    }
}
