using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using GalveNex.Models;
using GalveNex.Models.ViewModels;

namespace GalveNex.Common.Connections
{
    /// <summary>
    /// Keeps one TcpClient per instance, connected on the first Send and reused by later sends. A
    /// failed Send or a Close drops it, so the next Send connects again. Each message and each
    /// reply ends with TerminationChar, which defaults to 0x03.
    /// </summary>
    public class TCP
    {
        #region| Init |
        /// <summary>
        /// Url of the server
        /// </summary>
        private string _url;
        /// <summary>
        /// Port of the terminal which will work as a server
        /// </summary>
        private int _port;
        /// <summary>
        /// End character on the string to send (end of the transmition)
        /// </summary>
        private int _termChar = 0x03;
        private long _lastSendExecuteTime = 0;
        private int _readTimeout = 30000;

        /// <summary>
        /// Url of the server
        /// </summary>
        public string Url { get => _url; set => _url = value; }
        /// <summary>
        /// Port of the terminal which will work as a server
        /// </summary>
        public int Port { get => _port; set => _port = value; }
        /// <summary>
        /// End character on the string to send (end of the transmition)
        /// </summary>
        public int TerminationChar { get => _termChar; set => _termChar = value; }
        public long LastSendExecuteTime { get => _lastSendExecuteTime; }
        public int ReadTimeout { get => _readTimeout; set => _readTimeout = value; }

        private TcpClient tcpClient = null;
        private NetworkStream netStream = null;

        public TCP(string url, int port)
        {
            _url = url;
            _port = port;
            tcpClient = null;
            netStream = null;
        }
        #endregion

        #region| Methods |
        /// <summary>
        /// Appends the terminator, writes the message, then reads until the terminator arrives. Any
        /// failure that is not already an Error is wrapped in one tagged "COMMON.SYNC".
        /// </summary>
        public string Send(string message)
        {
            string retVal = string.Empty;
            try
            {
                if (tcpClient == null)
                {
                    tcpClient = new TcpClient(_url, _port);
                    netStream = tcpClient.GetStream();
                }

                StringBuilder dataReceived = new StringBuilder();

                if (netStream.CanWrite & netStream.CanRead)
                {
                    // On .NET Framework, Encoding.Default is the machine's ANSI code page, so both
                    // ends must agree on it. TerminationChar is compared against single bytes, so
                    // it must be 255 or less to ever match.
                    byte[] messageBytes = System.Text.Encoding.Default.GetBytes(message + Convert.ToChar(_termChar).ToString()); //end of the transmition character
                    netStream.Write(messageBytes, 0, messageBytes.Length);

                    //set timeout
                    netStream.ReadTimeout = _readTimeout;

                    //Read the stream, char by char, until we get the termination character, else a timeout exception will be thrown
                    byte[] singleByte = new byte[1];
                    string oneCharString = string.Empty;
                    bool end = false;
                    while (end == false)
                    {
                        // ReadTimeout, in milliseconds, applies to each one-byte read, so a reply
                        // that arrives slowly can take longer in total than ReadTimeout. A read of
                        // 0 bytes means the peer has closed the connection.
                        if (netStream.Read(singleByte, 0, 1) == 0)
                            throw new IOException("Connection closed before the termination character was received");
                        // Decoding each byte on its own assumes a single-byte code page.
                        if (singleByte[0] == _termChar)
                            end = true;
                        else
                            oneCharString = oneCharString + System.Text.Encoding.Default.GetString(singleByte);
                    }
                    //Set the return value removing the termination character
                    retVal = oneCharString.Trim().Replace(Convert.ToChar(_termChar), '\0').TrimEnd();
                }
                else
                {
                    throw new Exception("Cannot read or write to netwrok stream");
                }
            }
            catch (Error exc) { throw exc; }
            catch (Exception exc) { Close(); throw new Error(exc.Message, exc, "COMMON.SYNC", "", DateTime.Now, ""); }

            return retVal;
        }

        /// <summary>
        /// Does nothing before the first Send has connected.
        /// </summary>
        public void Close()
        {
            if (tcpClient == null) return;
            else
            {
                tcpClient.Close();
                netStream.Close();
                tcpClient = null;
                netStream = null;
            }
        }
        #endregion
    }
}
