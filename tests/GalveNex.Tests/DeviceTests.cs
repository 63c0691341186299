/*
 * Drives station commands end to end: each test builds a merchant message and hands it to Run,
 * which serializes it to JSON, gives it to a new MessageHandler and returns the VoidResultsVM. Run
 * also gathers the log and error text the handler raises through its static events. Scale tests
 * first put a merchant with a scale into the static Common sign-in state and write the weight file
 * under ScaleFolder. Printing, file browse and save, and ODBC integration tests work through a
 * spool folder, temp files and a local HTTP listener. Because Common and RS232Scale settings are
 * static, each test sets them itself before weighing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using GalveNex.Enums;
using GalveNex.Internal;
using GalveNex.Merchant.Helpers;
using GalveNex.Merchant.Scales;
using GalveNex.Models;
using GalveNex.Models.ViewModels;
using Xunit;

namespace GalveNex.Tests
{
    using Common = GalveNex.Merchant.Common;

    /// <summary>
    /// Station commands on the device stand-ins: the spooler (stubs/printer), the scales that
    /// stubs/scale/start runs, local files, and SQLite through unixODBC.
    /// </summary>
    public class DeviceTests
    {
        /// <summary>
        /// Holds the scale port paths and the weight file; paths are built by plain concatenation,
        /// so the trailing slash is required.
        /// </summary>
        const string ScaleFolder = "/tmp/galvenex-scale/";

        /// <summary>
        /// log gathers LogMessage, ProcessComplete and ParsedResponseAvailable text and errors
        /// gathers DeviceError text. xUnit makes a new class instance per test, so each test starts
        /// with both empty, but they keep growing across several Run calls within one test.
        /// </summary>
        readonly List<string> log = new List<string>(), errors = new List<string>();

        VoidResultsVM Run(IMerchantMessage message, MerchantMessageType type)
        {
            // The type is set before serialization so that it travels in the JSON the handler
            // parses.
            message.Type = type;
            MessageHandler.MessageEventHandler onLog = m => log.Add(m), onError = m => errors.Add(m);
            // Subscribing before the handler is constructed means messages raised during
            // construction are gathered too.
            MessageHandler.LogMessage += onLog;
            MessageHandler.ProcessComplete += onLog;
            MessageHandler.ParsedResponseAvailable += onLog;
            MessageHandler.DeviceError += onError;
            try
            {
                // A new handler per call, disposed as soon as the message is processed.
                using var handler = new MessageHandler(true, Path.GetTempPath());
                return handler.ProcessMessage(HelpersCore.ToJSON<object>(message));
            }
            finally
            {
                // Unsubscribing in finally keeps the static events from holding this instance's
                // lists after the call, even when processing throws; otherwise later calls would
                // write into them.
                MessageHandler.LogMessage -= onLog;
                MessageHandler.ProcessComplete -= onLog;
                MessageHandler.ParsedResponseAvailable -= onLog;
                MessageHandler.DeviceError -= onError;
            }
        }

        /// <summary>
        /// Makes the scale the logged-in merchant's station scale and resets the reading the weigh
        /// tests expect back.
        /// </summary>
        static void SignInWithScale(Scale scale)
        {
            Common.LoggedInMerchant = new MerchantVM { Station = new Station { Scale = scale } };
            // As LoginService sets it from the scale's port.
            Common.ScaleType = scale.Port.StartsWith("TCP") ? Common.ScaleTypes.TCPIP : Common.ScaleTypes.Serial;
            // Every sign-in rewrites the weight file with 12.5, the value the weigh tests expect
            // in Results.
            File.WriteAllText(ScaleFolder + "weight", "12.5");
        }

        /// <summary>
        /// The serial settings the weigh tests use. The port is a path under ScaleFolder, COM7 by
        /// default. The status is read at position 0 and the weight as 8 characters from position
        /// 1, with a 3000 ms WeighTimeout. Passing another port or command models a reconfigured or
        /// unanswering scale.
        /// </summary>
        static Scale SerialScale(string port = ScaleFolder + "COM7", string command = "570D") => new Scale
        {
            Port = port, Parity = "9600,N,8,1", ETX = "0D", WeighCommand = command, WeighTimeout = 3000,
            StatusPos = 0, WeightStartPos = 1, WeightLength = 8, MotionMask = "1", MotionValue = "1"
        };

        [Fact]
        public void PrintSendsTheDocumentOncePerCopy()
        {
            // A unique printer name gives each run an empty spool folder, so the count of exactly
            // two files holds.
            string printer = "Zebra-" + Guid.NewGuid().ToString("N");
            // The folder is named after the printer; the test expects one numbered .prn file per
            // copy to appear in it.
            string spool = Directory.CreateDirectory("/tmp/galvenex-spool/" + printer).FullName;
            const string zpl = "^XA^FO50,50^ADN,36,20^FDORDER 1001^FS^XZ";

            // Copies = 2 should yield 1.prn and 2.prn, each holding the ZPL text unchanged.
            var result = Run(new MerchantPrintMsg { PrinterName = printer, PrintLanguage = "ZPL", Document = zpl, Copies = 2 }, MerchantMessageType.PRINT);

            Assert.True(result.IsSuccess);
            Assert.Equal(zpl, File.ReadAllText(Path.Combine(spool, "1.prn")));
            Assert.Equal(zpl, File.ReadAllText(Path.Combine(spool, "2.prn")));
            Assert.Equal(2, Directory.GetFiles(spool).Length);
            // The handler logs the message type it processes as "Processing PRINT".
            Assert.Contains("Processing PRINT", log);
        }

        [Fact]
        public void PrintOnAPrinterThatIsNotThereIsAnError()
        {
            // No spool folder exists for this name, so the command fails and exactly one
            // DeviceError names the printer.
            var result = Run(new MerchantPrintMsg { PrinterName = "No such printer", Document = "^XA^XZ", Copies = 1 }, MerchantMessageType.PRINT);
            Assert.False(result.IsSuccess);
            Assert.Contains("No such printer", Assert.Single(errors));
        }

        [Fact]
        public void WeighReadsTheSerialScale()
        {
            SignInWithScale(SerialScale());
            var result = Run(new MerchantActionMsg(), MerchantMessageType.GETWEIGHT);
            // The gathered errors become the assertion message, so a failure shows why the weigh
            // failed.
            Assert.True(result.IsSuccess, string.Join("; ", errors));
            // The weight file holds 12.5, so Results holds one value parsing to 12.5, and the log
            // shows it with two decimals, "Weight: 12.50".
            Assert.Equal(12.5m, decimal.Parse(Assert.Single(result.Results)));
            Assert.Contains("Weight: 12.50", log);
        }

        [Fact]
        public void WeighReadsTheTcpScale()
        {
            SignInWithScale(new Scale { Port = "TCP/IP", TCPURL = "127.0.0.1", TCPPort = 9101, WeighCommand = "570D", WeighTimeout = 3000, WeightStartPos = 1, WeightLength = 8 });
            var result = Run(new MerchantActionMsg(), MerchantMessageType.GETWEIGHT);
            Assert.True(result.IsSuccess, string.Join("; ", errors));
            Assert.Equal(12.5m, decimal.Parse(Assert.Single(result.Results)));
        }

        [Fact]
        public void ScaleThatDoesNotAnswerIsAnErrorWithinItsTimeout()
        {
            // A weigh command other than the default, to which the test expects no reply, so the
            // read has to give up.
            SignInWithScale(SerialScale(command: "5A0D"));
            var clock = Stopwatch.StartNew();
            var result = Run(new MerchantActionMsg(), MerchantMessageType.GETWEIGHT);
            Assert.False(result.IsSuccess);
            // With WeighTimeout at 3000 ms, the failure may come no sooner than that and no later
            // than twice it.
            Assert.InRange(clock.ElapsedMilliseconds, 3000, 6000);
            Assert.Contains("did not answer", Assert.Single(errors));
        }

        [Fact]
        public void ReconfiguredSerialScaleUsesItsNewPort()
        {
            // COM9 is a port the test expects weighing to fail on.
            SignInWithScale(SerialScale(ScaleFolder + "COM9"));
            Assert.False(Run(new MerchantActionMsg(), MerchantMessageType.GETWEIGHT).IsSuccess);

            // Signing in again with COM7 must make the next weigh use the new port rather than one
            // kept from the previous call; the reading comes back as "12.50".
            SignInWithScale(SerialScale());
            var result = Run(new MerchantActionMsg(), MerchantMessageType.GETWEIGHT);
            Assert.Equal("12.50", Assert.Single(result.Results));
        }

        [Fact]
        public void ReadingWhoseWeightDoesNotConvertIsAnErrorNotZero()
        {
            Scale scale = SerialScale();
            // Start 0 and length 9 pull the status character at position 0 into the weight text.
            // That text can't parse as a number, so the handler must report an error and return no
            // results rather than a zero weight.
            scale.WeightStartPos = 0;
            scale.WeightLength = 9;
            SignInWithScale(scale);
            var result = Run(new MerchantActionMsg(), MerchantMessageType.GETWEIGHT);
            Assert.False(result.IsSuccess);
            Assert.Empty(result.Results);
            Assert.Contains("is not a number", Assert.Single(errors));
        }

        [Fact]
        public void SerialScaleWeighsWithoutListenersInItsDocumentedConfiguration()
        {
            // Weighs through RS232Scale directly, with no MessageHandler and no event subscriber,
            // using a 7.25 reading.
            File.WriteAllText(ScaleFolder + "weight", "7.25");
            RS232Scale.UseScale = true;
            RS232Scale.PortName = ScaleFolder + "COM7";
            // Baud, DataBits, Parity, StopBits, as the configuration is documented.
            RS232Scale.PortConfiguration = "9600,8,E,2";
            // Setting PortConfiguration parses the string into fields: E becomes Parity.Even and 2
            // becomes StopBits.Two.
            Assert.Equal((8, System.IO.Ports.Parity.Even, System.IO.Ports.StopBits.Two), (RS232Scale.DataBits, RS232Scale.Parity, RS232Scale.StopBits));
            (RS232Scale.ETXChar, RS232Scale.WeighCommand, RS232Scale.StatusPosition, RS232Scale.WeightStartPosition, RS232Scale.WeightLength) = ("0D", "570D", 0, 1, 8);
            try
            {
                // The test does not rely on Weight being set when GetWeight returns; it polls
                // every 50 ms for up to 3000 ms.
                RS232Scale.GetWeight();
                var clock = Stopwatch.StartNew();
                while (RS232Scale.Weight != 7.25m && clock.ElapsedMilliseconds < 3000) System.Threading.Thread.Sleep(50);
                Assert.Equal(7.25m, RS232Scale.Weight);
            }
            finally
            {
                // In finally, so the scale is turned off even when the assertion fails.
                RS232Scale.ScaleOff();
            }
        }

        [Fact]
        public void BrowseReturnsTheFileAndDeletesItOnlyWhenAsked()
        {
            // GetTempFileName creates the file, so the first browse finds it.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "PO-77");

            Assert.Equal("PO-77", Assert.Single(Run(new MerchantBrowseFileMsg { FilePath = file }, MerchantMessageType.BROWSE_FILE).Results));
            // Without DeleteFile the file stays; with it the content is still returned and the
            // file is then removed.
            Assert.True(File.Exists(file));
            Assert.Equal("PO-77", Assert.Single(Run(new MerchantBrowseFileMsg { FilePath = file, DeleteFile = true }, MerchantMessageType.BROWSE_FILE).Results));
            Assert.False(File.Exists(file));

            // Browsing the now-deleted file fails with exactly one entry in Errors.
            var missing = Run(new MerchantBrowseFileMsg { FilePath = file }, MerchantMessageType.BROWSE_FILE);
            Assert.False(missing.IsSuccess);
            Assert.Single(missing.Errors);
        }

        [Fact]
        public void SaveFetchesTheRemoteFileToTheLocalPath()
        {
            // Every request is answered with status 200 and a body naming the requested path, so
            // the saved file shows which URL was fetched.
            using var server = new Loopback((request, body) => (200, "label for " + request.Url.AbsolutePath));
            string local = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zpl");

            var result = Run(new MerchantSaveFileMsg { RemotePath = server.Url + "labels/1001", LocalPath = local }, MerchantMessageType.SAVEA_FILE);

            Assert.True(result.IsSuccess);
            // The expected path /labels/1001 shows that server.Url ends with a slash.
            Assert.Equal("label for /labels/1001", File.ReadAllText(local));
            File.Delete(local);
        }

        [Fact]
        public void IntegrationUpdatesAndQueriesThroughOdbc()
        {
            // A new SQLite database file per run, reached through the SQLite3 ODBC driver.
            string database = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            string odbc = "Driver=SQLite3;Database=" + database;
            var update = Run(new MerchantIntegrationMsg
            {
                IntegrationType = "ODBC", ConnectionString = odbc,
                Commands = new List<string> { "CREATE TABLE orders (number TEXT, weight REAL)\r", "INSERT INTO orders VALUES ('1001', 2.5)", "", "UPDATE orders SET weight = 3.5 WHERE number = '1001'" }
            }, MerchantMessageType.UPDATE_INTEGRATION);
            // The first command ends in a carriage return and the third is empty, yet the update
            // has to succeed, so both are tolerated.
            Assert.True(update.IsSuccess, string.Join("; ", errors));

            // The lowercase "odbc" is accepted, so the integration type is matched without regard
            // to case. The query returns one JSON array of row objects keyed by column name, with
            // the REAL column as a number.
            var query = Run(new MerchantIntegrationMsg { IntegrationType = "odbc", ConnectionString = odbc, Commands = new List<string> { "SELECT number, weight FROM orders" } }, MerchantMessageType.GET_INTEGRATION);
            Assert.Equal("[{\"number\":\"1001\",\"weight\":3.5}]", Assert.Single(query.Results));

            var unknown = Run(new MerchantIntegrationMsg { IntegrationType = "ORACLE", ConnectionString = odbc, Commands = new List<string> { "SELECT 1" } }, MerchantMessageType.GET_INTEGRATION);
            Assert.False(unknown.IsSuccess);
            // errors has gathered all three calls in this test, so only this one may have raised a
            // DeviceError.
            Assert.Contains("Unknown integration type ORACLE", Assert.Single(errors));
            File.Delete(database);
        }
    }
}
