using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.IO.Ports;
using System.Threading;

namespace GalveNex.Merchant.Scales
{
    public static class RS232Scale
    {
        #region "Public Properties"
        /// <summary>
        /// This is the RS232 scale implementation.
        ///
        /// All configuration is done using direct properties.
        /// </summary>
        public static event WeightAvailableEventHandler WeightAvailable;
        public delegate void WeightAvailableEventHandler(decimal weight);

        public static event RawMessageAvailableEventHandler RawMessageAvailable;
        public delegate void RawMessageAvailableEventHandler(string rawData);

        public static event ScaleResponseAvailableEventHandler ScaleResponseAvailable;
        public delegate void ScaleResponseAvailableEventHandler(string rawData);

        public static event ScaleErrorEventHandler ScaleError;
        public delegate void ScaleErrorEventHandler(string message);


        public static event LogEventHandler LogMessage;
        public delegate void LogEventHandler(string message);


        private static SerialPort _port = null;
        private static SerialPort port
        {
            get
            {
                return _port;
            }
            set
            {
                if (_port != null)
                {
                    _port.DataReceived -= port_DataReceived;
                    _port.ErrorReceived -= port_ErrorReceived;
                }
                _port = value;
                if (_port != null)
                {
                    _port.DataReceived += port_DataReceived;
                    _port.ErrorReceived += port_ErrorReceived;
                }
            }
        }

        //Regular Port Configuration: Baud, DataBits, Parity, StopBits
        //Example: 9600, 7, O, 2
        public static string PortConfiguration
        {
            get
            {
                // Parity and StopBits are written out as the parser takes them, such as "O" and "2".
                return string.Format("{0},{1},{2},{3}", Baud, DataBits, Parity.ToString().Substring(0, 1), StopBits == StopBits.OnePointFive ? "1.5" : ((int)StopBits).ToString());
            }
            set
            {
                ParsePortConfiguration(value);
                return;
            }
        }

        private static bool _useScale = false;
        public static bool UseScale
        {
            get
            {
                return _useScale;
            }
            set
            {
                _useScale = value;
            }
        }

        private static string _portName;
        public static string PortName
        {
            get
            {
                return _portName;
            }
            set
            {
                _portName = value;
            }
        }

        private static int _baud;
        public static int Baud
        {
            get
            {
                return _baud;
            }
            set
            {
                _baud = value;
            }
        }
        private static int _dataBits;
        public static int DataBits
        {
            get
            {
                return _dataBits;
            }
            set
            {
                _dataBits = value;
            }
        }
        private static Parity _parity;
        public static Parity Parity
        {
            get
            {
                return _parity;
            }
            set
            {
                _parity = value;
            }
        }
        private static StopBits _stopBits;
        public static StopBits StopBits
        {
            get
            {
                return _stopBits;
            }
            set
            {
                _stopBits = value;
            }
        }

        private static string _etxChar = "0D";
        public static string ETXChar
        {
            get
            {
                return _etxChar;
            }
            set
            {
                _etxChar = value;
            }
        }
        private static string _weighCommand = string.Empty;
        public static string WeighCommand
        {
            get
            {
                // A null command reads as empty, so GetWeight converts an empty hex string.
                return _weighCommand == null ? "" : _weighCommand;
            }
            set
            {
                _weighCommand = value;
            }
        }
        private static int _weightStartPosition = 0;
        public static int WeightStartPosition
        {
            get
            {
                return _weightStartPosition;
            }
            set
            {
                _weightStartPosition = value;
            }
        }
        private static int _weightLength = 0;
        public static int WeightLength
        {
            get
            {
                return _weightLength;
            }
            set
            {
                _weightLength = value;
            }
        }
        private static string _tareCommand = string.Empty;
        public static string TareCommand
        {
            get
            {
                return _tareCommand;
            }
            set
            {
                _tareCommand = value;
            }
        }
        private static int _statusPosition = 0;
        public static int StatusPosition
        {
            get
            {
                return _statusPosition;
            }
            set
            {
                _statusPosition = value;
            }
        }
        private static int _statusGoodValue = 0;
        public static int StatusGoodValue
        {
            get
            {
                return _statusGoodValue;
            }
            set
            {
                _statusGoodValue = value;
            }
        }
        private static int _statusGoodMask = 0;
        public static int StatusGoodMask
        {
            get
            {
                return _statusGoodMask;
            }
            set
            {
                _statusGoodMask = value;
            }
        }

        private static int _statusZeroValue = 0;
        public static int StatusZeroValue
        {
            get
            {
                return _statusZeroValue;
            }
            set
            {
                _statusZeroValue = value;
            }
        }
        private static int _statusZeroMask = 0;
        public static int StatusZeroMask
        {
            get
            {
                return _statusZeroMask;
            }
            set
            {
                _statusZeroMask = value;
            }
        }
        private static int _statusMotionValue = 0;
        public static int StatusMotionValue
        {
            get
            {
                return _statusMotionValue;
            }
            set
            {
                _statusMotionValue = value;
            }
        }
        private static int _statusMotionMask = 0;
        public static int StatusMotionMask
        {
            get
            {
                return _statusMotionMask;
            }
            set
            {
                _statusMotionMask = value;
            }
        }

        //returned weight
        private static decimal _weight;
        public static decimal Weight
        {
            get
            {
                return _weight;
            }
        }

        //the resonse from the scale, whether it is in correct/understandable format or not
        private static string _scaleResponseRaw;
        public static string ScaleResponseRaw
        {
            get
            {
                return _scaleResponseRaw;
            }
        }

        #endregion

        #region "Public Methods"



        /// <summary>
        /// Turns the scale on and if there was a previously connected serial port
        /// it will reconnect using it.
        /// </summary>
        public static void ScaleOn()
        {
            try
            {
                // portCreated starts as true, so SyncScale runs on every call, not only after the
                // port is opened here.
                bool portCreated = true;

                if (UseScale)
                {
                    LogMessage?.Invoke("Use scale is true");

                    // A port opened with other settings than the current ones is closed and
                    // replaced, so a reconfigured scale is used with its new port and settings.
                    if (port != null && (port.PortName != PortName || port.BaudRate != Baud || port.Parity != Parity || port.DataBits != DataBits || port.StopBits != StopBits))
                    {
                        ScaleOff();
                        port = null;
                    }
                    // The port setter moves the DataReceived and ErrorReceived handlers onto the
                    // new instance.
                    if (port == null)
                    {
                        port = new SerialPort(PortName, Baud, Parity, DataBits, StopBits);
                    }
                    LogMessage?.Invoke("Port set...");

                    if (!port.IsOpen)
                    {
                        port.Open();
                        portCreated = true;
                    }

                    LogMessage?.Invoke("Port open...");

                    if (portCreated)
                    {
                        SyncScale();
                    }

                    LogMessage?.Invoke("Port synced...");
                }
                else
                {
                    LogMessage?.Invoke("Use scale is false");
                    // Turning UseScale off closes the port but keeps the instance for the next
                    // ScaleOn.
                    ScaleOff();
                }
            }
            catch (Exception errorException)
            {
                errorHandler(errorException);
            }

        }

        public static void ScaleOff()
        {
            try
            {
                if (port == null)
                {
                    return;
                }
                if (port.IsOpen)
                {
                    port.Close();
                }
            }
            catch (Exception errorException)
            {
                errorHandler(errorException);
            }
        }

        /// <summary>
        /// Get the current weight from the scale
        /// </summary>
        public static void GetWeight()
        {
            try
            {
                LogMessage?.Invoke("weigh command sent: " + WeighCommand);

                //clear out the weight
                _weight = 0;
                _scaleResponseRaw = string.Empty;

                if (UseScale)
                {
                    ScaleOn();

                    if (!port.IsOpen)
                    {
                        // Reached when ScaleOn failed, since ScaleOn reports its own errors
                        // instead of throwing. If the port was never created, the line above
                        // throws a NullReferenceException instead, which is also sent to
                        // errorHandler.
                        throw new Exception(string.Format("Port '{0}' is not open", PortName));
                    }

                    //convert weigh command from Hex representation to binary byte array
                    //and write it out byte by byte
                    byte[] weighArray = Common.HexStringToByteArray(WeighCommand);
                    // The command bytes are written one at a time with a 100 ms pause after each,
                    // so an n-byte command blocks the caller for n times 100 ms.
                    for (int i = 0; i <= weighArray.Length - 1; i++)
                    {
                        port.Write(weighArray, i, 1);
                        Thread.Sleep(100);
                    }
                }

            }
            catch (Exception errorException)
            {
                errorHandler(errorException);
            }

        }

        /// <summary>
        /// Tare the scale - usually weighing zero. However, if no weighing service is avilable, the scale
        /// should be turned on and off so that is syncs up again
        /// </summary>
        public static void TareScale()
        {
            try
            {
                if (UseScale)
                {
                    ScaleOn();
                }
            }
            catch (Exception errorException)
            {
                errorHandler(errorException);
            }
        }

        private static void SyncScale()
        {
            try
            {
                if (UseScale)
                {
                    if (!port.IsOpen)
                    {
                        throw new Exception(string.Format("Port '{0}' not open", PortName));
                    }
                }
            }
            catch (Exception errorException)
            {
                errorHandler(errorException);
            }
        }
        #endregion
        #region "Private Methods"



        private static void ParsePortConfiguration(string configurationString)
        {
            try
            {
                //I'll accept spaces, but will remove them before parsing.
                configurationString = configurationString.Replace(" ", "");

                //it must have 4 parts separated by commas: 9600,7,O,2
                List<string> configurationParts = configurationString.Split(',').ToList();

                // Errors here do not change any setting. Parts that parsed before a later failure
                // keep their new values, so a bad parity still leaves the new Baud in place.
                if (configurationParts.Count != 4)
                {
                    throw new Exception("A configuration string must consist of 4 parts separated by comma: 9600,7,O,2");
                }

                //by now we have 4 parts assume they are in the right format - bad things will happen if the user enters 4 parts in the wrong order
                Baud = GalveNex.Common.Common.EnsureInteger(configurationParts[0]);

                // DataBits and Parity come in either order (9600,7,O,2 or 9600,O,7,2): the number
                // is DataBits.
                int parityPart = int.TryParse(configurationParts[1], out _) ? 2 : 1;

                //Parity
                switch (configurationParts[parityPart].Trim().ToUpper())
                {
                    case "O":
                        Parity = Parity.Odd;
                        break;
                    case "E":
                        Parity = Parity.Even;
                        break;
                    case "N":
                        Parity = Parity.None;
                        break;
                    case "S":
                        Parity = Parity.Space;
                        break;
                    case "M":
                        Parity = Parity.Mark;
                        break;
                    default:
                        throw new Exception(string.Format("Parity '{0}' is unknown, please use: O(dd),E(ven),N(one),S(pace),M(ark)", configurationParts[parityPart]));
                }

                int dataBits;
                if (!int.TryParse(configurationParts[3 - parityPart], out dataBits))
                {
                    throw new Exception("DataBits must be an integer");
                }
                DataBits = dataBits;

                switch (configurationParts[3].Trim().ToUpper())
                {
                    case "NONE":
                    case "0":
                    case "N":
                    // An empty last part, as in "9600,7,O,", maps to StopBits.None.
                    case "":
                        StopBits = StopBits.None;
                        break;
                    case "1":
                        StopBits = StopBits.One;
                        break;
                    case "1.5":
                        StopBits = StopBits.OnePointFive;
                        break;
                    case "2":
                        StopBits = StopBits.Two;
                        break;
                    default:
                        throw new Exception(string.Format("StopBits '{0}' is unknown, please use: (empty string|0), 1, 1.5, 2", configurationParts[3]));
                }

            }
            catch (Exception errorException)
            {
                {
                    errorHandler(errorException);
                }
            }
        }



        private static string ByteArrayToHexString(byte[] data)
        {
            StringBuilder hexDump = new StringBuilder(data.Length * 3);

            foreach (byte b in data)
            {
                // Each byte becomes two hex digits and a space. Example: {0x0D, 0x0A} gives "0D 0A
                // ".
                hexDump.Append((Convert.ToString(b, 16).PadLeft(2, '0') + "").PadRight(3, ' '));
            }
            return hexDump.ToString().ToUpper();
        }

        /// <summary>
        /// Performs a bit-wise AND between 2 numbers expressed as Decimal represenations of a binary numbers
        /// </summary>
        /// <param name="DecChar1"></param>
        /// <param name="DecChar2"></param>
        /// <returns></returns>
        private static string DecAND(int DecChar1, int DecChar2)
        {
            string res = string.Empty;
            try
            {
                byte digit1 = Convert.ToByte(DecChar1);
                byte digit2 = Convert.ToByte(DecChar2);

                // The result is the AND of both values as a decimal string padded to three digits.
                // Example: 13 AND 7 gives "005". Inputs outside 0 to 255 throw in Convert.ToByte.
                res = Convert.ToDecimal((digit1 & digit2)).ToString().PadLeft(3, '0');

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return res;
        }

        private static bool ValidMessage(string scaleMessage)
        {
            bool isValid = false;
            try
            {
                // ETXChar is hex text. With the default "0D", a reply counts as complete only when
                // it ends in a carriage return.
                byte[] ETXArray = Common.HexStringToByteArray(ETXChar);
                string ETX = System.Text.Encoding.ASCII.GetString(ETXArray);
                if (scaleMessage.EndsWith(ETX))
                {
                    // RawMessageAvailable is raised only for a complete reply, before it is stored
                    // as the raw response.
                    RawMessageAvailable?.Invoke(scaleMessage);
                    _scaleResponseRaw = scaleMessage;
                    isValid = true;
                }
            }
            catch (Exception ex)
            {
                errorHandler(ex);
            }
            return isValid;
        }

        private static bool CheckIsZero(char statusChar)
        {
            try
            {
                // The status char is ANDed with the mask and then compared to the expected value.
                // Example: status 0x33 (51) with mask 0x03 gives 3, which matches when
                // StatusZeroValue is 3.
                if (Convert.ToDecimal(DecAND(statusChar, _statusZeroMask)) == Convert.ToDecimal(_statusZeroValue))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                errorHandler(ex);
                return false;
            }
        }

        private static bool CheckIsMotion(char statusChar)
        {
            try
            {
                // A status char of 256 or more makes Convert.ToByte throw inside DecAND. That
                // error is reported and the result is false, meaning no motion.
                if (Convert.ToDecimal(DecAND(statusChar, _statusMotionMask)) == Convert.ToDecimal(_statusMotionValue))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                errorHandler(ex);
                return false;
            }
        }

        private static decimal ParseWeight(string scaleMessage)
        {
            decimal resultWeight = 0;
            LogMessage?.Invoke("scale message:" + scaleMessage);
            try
            {

                byte[] ETXArray = Common.HexStringToByteArray(ETXChar);
                string ETX = System.Text.Encoding.ASCII.GetString(ETXArray);

                //if message came in correct
                if (scaleMessage.EndsWith(ETX))
                {
                    //This is the stupid part...
                    //it depends on what the scale is configured to send back in the response
                    //some scales have a status at the beginning, some have it at the end, some don't.
                    //so we have to account for that as well.

                    //check the message is correct, StatusPosition
                    //if the status char position is supplied the lenth of the message should be a
                    //valid candidate for selecting values charactes
                    if (scaleMessage.Length >= StatusPosition + 1)
                    {
                        try
                        {
                            //Z=0 M=0
                            //M=1
                            //Z=1
                            if (CheckIsMotion(scaleMessage.Substring(StatusPosition, 1).ToCharArray().First()))
                            {
                                throw new Exception("Motion error");
                            }

                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }

                    }

                    // The reply must reach the end of the weight. Example: start 2, length 6 needs
                    // at least 8 chars.
                    if (scaleMessage.Length < WeightStartPosition + WeightLength)
                    {
                        throw new Exception("Bad string length for weight extraction");
                    }

                    //for now assume that the status *will be* at the beginning only
                    if (scaleMessage.PadRight(3).Substring(0, 3) == scaleMessage.PadRight(6).Substring(3, 3))
                    {
                        scaleMessage = scaleMessage.Substring(3, scaleMessage.Length - 3);
                    }

                    string weight = scaleMessage.Substring(WeightStartPosition, WeightLength).Trim();
                    // A weight that will not convert is an error, not an empty scale.
                    if (!decimal.TryParse(weight, out resultWeight))
                    {
                        throw new Exception(string.Format("Weight '{0}' is not a number", weight));
                    }

                }
            }
            catch (Exception ex)
            {
                errorHandler(ex);
                // Any failure in parsing returns -1 without setting _weight and without raising
                // WeightAvailable. The failure is only reported through LogMessage and ScaleError.
                return -1;
            }
            _weight = resultWeight;
            WeightAvailable?.Invoke(resultWeight);
            return resultWeight;
        }
        #endregion
        //this is raw and might contain an incomplete response: just hex dump and byte concatenation be made,
        //but the DataReceived event is stupid. Ane you have to enter the sequence until you get an EXT 
        private static void port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Replies can arrive in several DataReceived calls, so the pieces are appended until
            // the ETX ending appears. GetWeight resets the buffer to empty before each weigh
            // command.
            _scaleResponseRaw += port.ReadExisting();
            //to display raw data to the user
            string hexDump = "";
            foreach (char rawChar in _scaleResponseRaw.ToCharArray())
            {
                // Convert.ToByte throws on a char above 255. That exception is not caught here,
                // because this handler has no try block.
                string hex = Convert.ToByte(rawChar).ToString("x2");
                hexDump += hex + " ";

            }
            LogMessage?.Invoke("Raw respnse received: \"" + hexDump);
            // Only a buffer that ends in ETX is parsed. The buffer is not cleared after parsing,
            // so data arriving later is appended to the parsed reply until GetWeight resets it.
            if (ValidMessage(_scaleResponseRaw))
            {
                ParseWeight(_scaleResponseRaw);
            }

        }

        private static void port_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {

        }

        private static void errorHandler(System.Exception ex)
        {
            GalveNex.Common.Common.Log("Error using scale", Enums.CommonEnums.LogLevels.Error, "Merchant", ex);
            // Every error goes to the common log, to LogMessage and to ScaleError, in that order.
            LogMessage?.Invoke("Error: " + ex.Message);
            ScaleError?.Invoke(ex.Message);
        }

    }
}
