/*
 * Carries out one platform command per call from its JSON. ProcessMessage reads the Type,
 * deserializes the matching message and sends it on to printing, weighing, reading a local file,
 * downloading a file or running database commands. Exceptions from any step are logged, added to
 * the results and reported through DeviceError before ProcessComplete is raised. The constructor
 * subscribes to RS232Scale's static events, and Dispose removes them and turns the scale off.
 * Serial weighing is asynchronous: SerialWeight configures RS232Scale, starts a read and blocks on
 * a ManualResetEvent that the event handlers signal.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using GalveNex.Common.Connections;
using GalveNex.Enums;
using GalveNex.Internal;
using GalveNex.Internal.HIDDevice;
using GalveNex.Internal.StationPrinter.SDK;
using GalveNex.Merchant.Scales;
using GalveNex.Models;
using GalveNex.Models.ViewModels;
using Newtonsoft.Json;

namespace GalveNex.Merchant.Helpers
{
    /// <summary>
    /// The station's command processor: carries out a platform command on the signed-in station's
    /// printers, scale, files and the merchant's own database. Every outcome, a failing device
    /// included, comes back in the VoidResultsVM.
    /// </summary>
    public class MessageHandler : IDisposable
    {
        public delegate void MessageEventHandler(string message);
        /// <summary>The final outcome of a command, as the JSON of its results.</summary>
        public static event MessageEventHandler ProcessComplete;
        public static event MessageEventHandler DeviceError;
        /// <summary>Each step of a command; raised in test mode only.</summary>
        public static event MessageEventHandler LogMessage;
        /// <summary>What the devices report; raised in test mode only.</summary>
        public static event MessageEventHandler DeviceLogMessage;
        /// <summary>A value read from a device, such as the weight parsed from the scale's reply.</summary>
        public static event MessageEventHandler ParsedResponseAvailable;

        readonly bool testMode;
        readonly string tempFolder;
        /// <summary>
        /// Written by the RS232Scale handlers and read by SerialWeight once serialDone is
        /// signalled. They hold the outcome of one weigh at a time.
        /// </summary>
        decimal? serialWeight;
        string serialError;
        /// <summary>
        /// Starts unsignalled, is Reset before each serial weigh and is Set by whichever handler
        /// fires.
        /// </summary>
        readonly ManualResetEvent serialDone = new ManualResetEvent(false);

        /// <param name="testMode">Test Settings: every step is logged</param>
        /// <param name="tempFolder">where a copy of each printed document is kept</param>
        public MessageHandler(bool testMode, string tempFolder)
        {
            this.testMode = testMode;
            this.tempFolder = tempFolder;
            // RS232Scale's events are static, so these subscriptions outlive any reference to this
            // instance until Dispose removes them.
            RS232Scale.WeightAvailable += SerialWeightAvailable;
            RS232Scale.ScaleError += SerialScaleError;
            RS232Scale.LogMessage += DeviceLog;
        }

        public VoidResultsVM ProcessMessage(string json)
        {
            var results = new VoidResultsVM();
            // default is the enum's first member, PRINT, so a failure before the Type is read is
            // logged and reported as PRINT.
            MerchantMessageType type = default;
            try
            {
                // The first pass reads only the Type through IMerchantMessage. The same JSON is
                // then parsed a second time as the concrete message for that command.
                type = HelpersCore.FromJSON<IMerchantMessage>(json, typeof(IMerchantMessage)).Type;
                Log("Processing " + type);
                switch (type)
                {
                    case MerchantMessageType.PRINT:
                        Print(HelpersCore.FromJSON<MerchantPrintMsg>(json, typeof(MerchantPrintMsg)));
                        break;
                    case MerchantMessageType.GETWEIGHT:
                        // The weight is returned as text through decimal.ToString, which uses the
                        // current culture.
                        results.Results.Add(GetWeight().ToString());
                        break;
                    case MerchantMessageType.BROWSE_FILE:
                        results.Results.Add(BrowseFile(HelpersCore.FromJSON<MerchantBrowseFileMsg>(json, typeof(MerchantBrowseFileMsg))));
                        break;
                    case MerchantMessageType.SAVEA_FILE:
                        var save = HelpersCore.FromJSON<MerchantSaveFileMsg>(json, typeof(MerchantSaveFileMsg));
                        // Downloads RemotePath to LocalPath. With ExportPath set, APIGet returns
                        // the path it wrote, and that path becomes the result.
                        results.Results.Add(new API().APIGet(new APIRequestVM { RequestURL = save.RemotePath, ExportPath = save.LocalPath }));
                        break;
                    case MerchantMessageType.GET_INTEGRATION:
                    case MerchantMessageType.UPDATE_INTEGRATION:
                        // Both integration commands take the same path; the flag chooses query,
                        // which returns rows, or execute, which returns nothing.
                        results.Results.AddRange(RunIntegration(HelpersCore.FromJSON<MerchantIntegrationMsg>(json, typeof(MerchantIntegrationMsg)), type == MerchantMessageType.GET_INTEGRATION));
                        break;
                    default:
                        // Reached by a Type value that is none of the six members handled above.
                        throw new Exception("Unknown command " + type);
                }
            }
            catch (Exception ex)
            {
                GalveNex.Common.Common.Log("Error processing " + type, CommonEnums.LogLevels.Error, "Merchant", ex);
                results.Errors.Add(new ErrorVM(ex.Message, ex, "MessageHandler", "Error processing " + type, DateTime.Now, ""));
                DeviceError?.Invoke(type + ": " + ex.Message);
            }
            // Success depends only on Errors, so a command that added no result still counts as a
            // success.
            results.IsSuccess = results.Errors.Count == 0;
            ProcessComplete?.Invoke(results.ToJSON());
            return results;
        }

        void Print(MerchantPrintMsg msg)
        {
            // A null Document becomes an empty byte array, which is still sent once for each copy.
            byte[] document = Encoding.UTF8.GetBytes(msg.Document ?? "");
            if (!string.IsNullOrEmpty(tempFolder))
                File.WriteAllBytes(Path.Combine(tempFolder, $"{DateTime.Now:yyyyMMddHHmmssfff}.{msg.PrintLanguage}"), document);
            // A Copies value of zero or less sends nothing and raises no error.
            for (int copy = 1; copy <= msg.Copies; copy++)
            {
                RawPrinter.SendBytes(msg.PrinterName, document, "GALVENEX " + msg.PrintLanguage);
                Log($"Copy {copy} of {msg.Copies} sent to {msg.PrinterName}");
            }
        }

        decimal GetWeight()
        {
            // A missing signed-in merchant, station or scale gives the same error as having no
            // scale.
            Scale scale = Common.LoggedInMerchant?.Station?.Scale ?? throw new Exception("This station has no scale");
            decimal weight;
            switch (Common.ScaleType)
            {
                case Common.ScaleTypes.Serial:
                    weight = SerialWeight(scale);
                    break;
                case Common.ScaleTypes.TCPIP:
                    var tcp = new TCP(scale.TCPURL, scale.TCPPort) { ReadTimeout = scale.WeighTimeout };
                    try
                    {
                        // The weigh command is stored as a hex string. It is turned into bytes,
                        // then into ASCII text, and that text is sent.
                        string reply = tcp.Send(Encoding.ASCII.GetString(Common.HexStringToByteArray(scale.WeighCommand ?? "")));
                        DeviceLog("Scale replied: " + reply);
                        // With WeightLength of zero or less the whole trimmed reply is parsed.
                        // Example: the reply "  12.50 lb" with start 2 and length 5 gives "12.50",
                        // which parses to 12.50 under the current culture. A reply shorter than
                        // start plus length throws, and ProcessMessage reports it.
                        weight = Convert.ToDecimal((scale.WeightLength > 0 ? reply.Substring(scale.WeightStartPos, scale.WeightLength) : reply).Trim());
                    }
                    finally
                    {
                        // Runs in finally, so a failed send or parse still closes the connection.
                        tcp.Close();
                    }
                    break;
                case Common.ScaleTypes.USB:
                    // HIDScale already converts to pounds, so no scaling is applied here.
                    weight = HIDScale.ReadWeight(scale.HIDVendorID, scale.HIDProductID, scale.WeighTimeout);
                    break;
                default:
                    throw new Exception("This station has no scale");
            }
            ParsedResponseAvailable?.Invoke("Weight: " + weight);
            return weight;
        }

        decimal SerialWeight(Scale scale)
        {
            // Cleared first, so a configuration the scale rejects fails the weigh.
            serialWeight = null;
            serialError = null;
            serialDone.Reset();
            // RS232Scale is static, so these assignments replace whatever configuration it held
            // for any other user.
            RS232Scale.UseScale = true;
            RS232Scale.PortName = scale.Port;
            RS232Scale.PortConfiguration = scale.Parity;
            RS232Scale.ETXChar = scale.ETX;
            RS232Scale.WeighCommand = scale.WeighCommand;
            RS232Scale.TareCommand = scale.TareCommand;
            RS232Scale.WeightStartPosition = scale.WeightStartPos;
            RS232Scale.WeightLength = scale.WeightLength;
            RS232Scale.StatusPosition = scale.StatusPos;
            RS232Scale.StatusGoodValue = GalveNex.Common.Common.EnsureInteger(scale.GoodValue);
            RS232Scale.StatusGoodMask = GalveNex.Common.Common.EnsureInteger(scale.GoodMask);
            RS232Scale.StatusZeroValue = GalveNex.Common.Common.EnsureInteger(scale.ZeroValue);
            RS232Scale.StatusZeroMask = GalveNex.Common.Common.EnsureInteger(scale.ZeroMask);
            RS232Scale.StatusMotionValue = GalveNex.Common.Common.EnsureInteger(scale.MotionValue);
            RS232Scale.StatusMotionMask = GalveNex.Common.Common.EnsureInteger(scale.MotionMask);
            // The outcome arrives through WeightAvailable or ScaleError. If either fires before
            // WaitOne, the event stays signalled and the wait returns at once.
            RS232Scale.GetWeight();
            // After a timeout a late event can still Set serialDone. The Reset at the start of the
            // next weigh clears it.
            if (!serialDone.WaitOne(scale.WeighTimeout))
                throw new TimeoutException($"The scale on {scale.Port} did not answer within {scale.WeighTimeout} ms");
            // A reported error takes precedence over a weight.
            return serialError == null ? serialWeight.Value : throw new Exception(serialError);
        }

        void SerialWeightAvailable(decimal weight)
        {
            serialWeight = weight;
            // The value is stored before Set, so the released waiting thread reads it.
            serialDone.Set();
        }

        void SerialScaleError(string message)
        {
            serialError = message;
            // The message is stored before Set, for the same reason as in SerialWeightAvailable.
            serialDone.Set();
        }

        static string BrowseFile(MerchantBrowseFileMsg msg)
        {
            // The file is deleted only after its text has been read, so a failed read leaves the
            // file in place.
            string content = File.ReadAllText(msg.FilePath);
            if (msg.DeleteFile)
                File.Delete(msg.FilePath);
            return content;
        }

        /// <summary>
        /// Runs the commands in order; a query's rows come back as one JSON array per command.
        /// </summary>
        List<string> RunIntegration(MerchantIntegrationMsg msg, bool query)
        {
            var rows = new List<string>();
            Func<string, DataTable> select;
            Action<string> execute;
            Action disconnect;
            // ToUpper makes the type match without regard to case, and a null type falls to the
            // error. FOXPRO uses the same OleDB connection as OLEDB.
            switch ((msg.IntegrationType ?? "").ToUpper())
            {
                case "MSSQL":
                    var mssql = new MSSQL(msg.ConnectionString);
                    (select, execute, disconnect) = (sql => mssql.SelectQueryBase(sql, "Results"), mssql.ExecuteQuery, mssql.Disconnect);
                    break;
                case "ODBC":
                    var odbc = new Odbc(msg.ConnectionString);
                    (select, execute, disconnect) = (sql => odbc.SelectQueryBase(sql, "Results"), odbc.ExecuteQuery, odbc.Disconnect);
                    break;
                case "OLEDB":
                case "FOXPRO":
                    var oledb = new OleDB(msg.ConnectionString);
                    (select, execute, disconnect) = (sql => oledb.SelectQueryBase(sql, "Results"), oledb.ExecuteQuery, oledb.Disconnect);
                    break;
                default:
                    throw new Exception("Unknown integration type " + msg.IntegrationType);
            }
            try
            {
                // Null Commands runs nothing, and commands are trimmed with empty ones skipped.
                // Example: [" SELECT 1 ", "", "  "] runs only "SELECT 1".
                foreach (string command in (msg.Commands ?? new List<string>()).Select(c => c.Trim()).Where(c => c.Length > 0))
                {
                    Log("Running " + command);
                    if (query)
                        rows.Add(JsonConvert.SerializeObject(select(command)));
                    else
                        execute(command);
                }
            }
            finally
            {
                // Disconnects even when a command throws. The exception still propagates, so rows
                // already read are not returned.
                disconnect();
            }
            return rows;
        }

        void Log(string message)
        {
            if (testMode) LogMessage?.Invoke(message);
        }

        void DeviceLog(string message)
        {
            if (testMode) DeviceLogMessage?.Invoke(message);
        }

        public void Dispose()
        {
            RS232Scale.WeightAvailable -= SerialWeightAvailable;
            RS232Scale.ScaleError -= SerialScaleError;
            RS232Scale.LogMessage -= DeviceLog;
            // Called after the handlers are removed, so the ScaleOff call reaches no handler of
            // this instance.
            RS232Scale.ScaleOff();
        }
    }
}
