/*
 * Tests the shared connection classes and the static helpers of GalveNex.Common.Common. API is
 * tested against a local HTTP server that echoes each request, and TCP against a listener task.
 * Odbc is tested against a new SQLite database file. The remaining tests call the helpers
 * directly: value parsing and encoding, XML and URL escaping, country and province codes, service
 * codes and carrier names, business-day arithmetic, file writing and the per-queue batch-process
 * settings. The batch-process test sets the static IsBatchProessOperation flag and resets it in
 * finally, because the other tests rely on its default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GalveNex.Common.Connections;
using GalveNex.Models;
using GalveNex.Models.ViewModels;
using Xunit;

namespace GalveNex.Tests
{
    using C = GalveNex.Common.Common;

    public class CommonTests
    {
        [Fact]
        public void ApiSendsEachVerbAndReturnsTheReply()
        {
            // The handler answers 200 with method, path and query, the X-Key header, the content
            // type and the body. TrimEnd removes the trailing space when there is no body.
            using var server = new Loopback((request, body) => (200, $"{request.HttpMethod} {request.Url.PathAndQuery} {request.Headers["X-Key"]} {request.ContentType} {body}".TrimEnd()));
            var api = new API();
            APIRequestVM Request(string path, string message = null) => new APIRequestVM { RequestURL = server.Url + path, ContentType = ContentType.XML, Message = message, Headers = { ["X-Key"] = "k1" } };

            // ContentType.XML reaches the server as application/xml, and the X-Key header from
            // APIRequestVM.Headers arrives unchanged.
            Assert.Equal("GET /orders?id=1 k1 application/xml", api.APIGet(Request("orders?id=1")));
            Assert.Equal("POST /orders k1 application/xml <o/>", api.APIPost(Request("orders", "<o/>")));
            Assert.Equal("PATCH /orders k1 application/xml <p/>", api.APIPatch(Request("orders", "<p/>")));
            Assert.Equal("PUT /orders k1 application/xml <u/>", api.APIPut(Request("orders", "<u/>")));
            Assert.Equal("DELETE /orders/1 k1 application/xml", api.APIDelete(Request("orders/1")));
            var withHeaders = api.APIGetWithHeaders(Request("h"));
            Assert.Equal("GET /h k1 application/xml", withHeaders.Response);
            Assert.NotEmpty(withHeaders.Headers.AllKeys);

            string file = Path.GetTempFileName();
            var toFile = Request("label");
            toFile.ExportPath = file;
            // With ExportPath set, APIGet returns that path and writes the reply body to the file.
            Assert.Equal(file, api.APIGet(toFile));
            Assert.Equal("GET /label k1 application/xml", File.ReadAllText(file));
            File.Delete(file);
        }

        [Fact]
        public void ApiErrorBodyBecomesTheExceptionMessage()
        {
            // GET answers 404 and every other verb 500. Only DELETE gets an empty body, so the
            // other verbs see the XML error text.
            using var server = new Loopback((request, body) => (request.HttpMethod == "GET" ? 404 : 500, request.HttpMethod == "DELETE" ? "" : "<error>no such order</error>"));
            var api = new API();
            var request = new APIRequestVM { RequestURL = server.Url + "orders/9" };
            Assert.Equal("<error>no such order</error>", Assert.Throws<Exception>(() => api.APIGet(request)).Message);
            Assert.Equal("<error>no such order</error>", Assert.Throws<Exception>(() => api.APIPost(request)).Message);
            // An empty error body keeps the transport's own exception, except for DELETE.
            Assert.Equal("", Assert.Throws<Exception>(() => api.APIDelete(request)).Message);
        }

        [Fact]
        public void TcpSendsWithTheTerminationCharacterAndReadsTheReply()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Task.Run(() =>
            {
                // The first connection is closed unanswered, each later one answers one message.
                listener.AcceptTcpClient().Close();
                for (int answered = 0; answered < 2; answered++)
                {
                    using var client = listener.AcceptTcpClient();
                    var stream = client.GetStream();
                    var request = new StringBuilder();
                    int b;
                    while ((b = stream.ReadByte()) != 0x03) request.Append((char)b);
                    byte[] reply = Encoding.ASCII.GetBytes("ACK " + request + "\x03");
                    stream.Write(reply, 0, reply.Length);
                }
            });
            var tcp = new TCP("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            // The first connection is closed without an answer, so Send throws an Error with
            // origin COMMON.SYNC.
            Assert.Equal("COMMON.SYNC", Assert.Throws<Error>(() => tcp.Send("PING")).Origin);
            // A failed send, like Close, drops the connection: the next Send connects again.
            Assert.Equal("ACK PING", tcp.Send("PING"));
            tcp.Close();
            Assert.Equal("ACK PONG", tcp.Send("PONG"));
            tcp.Close();
            listener.Stop();

            // After listener.Stop nothing accepts on that port, and the failed connect surfaces
            // with the same COMMON.SYNC origin.
            var closed = new TCP("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            Assert.Equal("COMMON.SYNC", Assert.Throws<Error>(() => closed.Send("PING")).Origin);
        }

        [Fact]
        public void OdbcSelectsAndExecutes()
        {
            string database = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            // The connection string names the SQLite3 ODBC driver and a new database file under
            // the temp folder.
            var odbc = new Odbc("Driver=SQLite3;Database=" + database);
            odbc.ExecuteQuery("CREATE TABLE items (sku TEXT, qty INTEGER)");
            odbc.ExecuteQuery("INSERT INTO items VALUES ('A-1', 3)");
            var table = odbc.SelectQueryBase("SELECT sku, qty FROM items", "Items");
            Assert.Equal("Items", table.TableName);
            Assert.Equal("A-1", table.Rows[0]["sku"]);
            Assert.Throws<System.Data.Odbc.OdbcException>(() => odbc.SelectQueryBase("SELECT * FROM missing", "x"));
            // With false as the third argument, the missing table gives an empty table instead of
            // the OdbcException from the call above.
            Assert.Equal(0, odbc.SelectQueryBase("SELECT * FROM missing", "x", false).Rows.Count);
            odbc.Disconnect();
            File.Delete(database);
        }

        [Fact]
        public void ValueHelpersParseEncodeAndCheck()
        {
            // "12.9" gives 12, so the fraction is cut off, not rounded. Text that does not parse,
            // such as "x", gives the default 7.
            Assert.Equal(12, C.EnsureInteger("12.9"));
            Assert.Equal(7, C.EnsureInteger("x", 7));
            Assert.Equal(2.5m, C.EnsureDecimal("2.5"));
            Assert.True(C.EnsureBoolean("Y"));
            // EnsureBoolean accepts "Y", but EnsureStringBoolean does not take "yes" as true.
            Assert.False(C.EnsureStringBoolean("yes"));
            Assert.Equal("héllo", C.FromBase64(C.ToBase64("héllo")));
            Assert.Equal(new byte[] { 1, 2 }, C.Decode64ToByte(C.Encode64Byte(new byte[] { 1, 2 })));
            // Each single quote is doubled for SQL text, so it's becomes it''s.
            Assert.Equal("it''s", C.ParseSQLInjection("it's"));
            // A nine-digit zip is cut to its first five characters. ProfileKey joins its two parts
            // with a dot.
            Assert.Equal("12345", C.EnsureZipLength("123456789", 5));
            Assert.Equal("a@b.c", C.CheckEmailAddress(" a@b.c "));
            Assert.Throws<Exception>(() => C.CheckEmailAddress("not an address"));
            Assert.Equal("12.3", C.ProfileKey("12", "3"));
            Assert.Equal("TX", C.EnsureStateLength("TX", "US", 2, "ShipTo"));
            // A five-letter state for US, with 2 as the allowed length, throws an Error instead of
            // being shortened.
            Assert.Throws<Error>(() => C.EnsureStateLength("TEXAS", "US", 2, "ShipTo"));
        }

        [Fact]
        public void PslrCodeGivesEachPiece()
        {
            const string code = "SYM|PRN|STK|DST";
            // The piece name is matched regardless of case and surrounding spaces, in the order
            // symbol, printer, stock, destination. An unknown name gives an empty string.
            Assert.Equal(new[] { "SYM", "PRN", "STK", "DST" }, new[] { "Symbol", "printer", "STOCK", " Destination " }.Select(p => C.Parse_PSLR_Code(code, p)));
            Assert.Equal("", C.Parse_PSLR_Code(code, "weight"));
        }

        [Fact]
        public void XmlAndUrlEncodingRoundTrip()
        {
            // & becomes the numeric reference &#38;, < becomes &lt;, and > is left as it is.
            // URLEncode percent-encodes %, & and /.
            Assert.Equal("A &#38; B &lt;C>", C.XMLEncode("A & B <C>"));
            Assert.Equal("A & B <C>", C.XMLDecode(C.XMLEncode("A & B <C>")));
            Assert.Equal("a%25b%26c%2Fd", C.URLEncode("a%b&c/d"));

            var shipment = new Shipment { PONumber = "P&G", ShipTo = new ShipmentAddress { Company = "Smith & Sons" } };
            shipment.Packages.Add(new ShipmentPackage { Description = "<box>" });
            // The shipment is passed by ref. The asserts show that the PO number, the ShipTo
            // company and each package description are all escaped and later restored.
            C.XMLEncodeShipment(ref shipment);
            Assert.Equal("Smith &#38; Sons", shipment.ShipTo.Company);
            C.XMLDecodeShipment(ref shipment);
            Assert.Equal("P&G", shipment.PONumber);
            Assert.Equal("Smith & Sons", shipment.ShipTo.Company);
            Assert.Equal("<box>", shipment.Packages[0].Description);
        }

        [Fact]
        public void CountriesAndProvincesRoundTrip()
        {
            // GetCountryName accepts the lower-case "gb", but Get3DigitCountryCode throws for
            // "us", so that lookup is case-sensitive.
            Assert.Equal("GB", C.GetCountryCodeFromName(C.GetCountryName("gb")));
            Assert.Equal("USA", C.Get3DigitCountryCode("US"));
            Assert.Equal("GB", C.Get2DigitCountryCodeFrom3Digit("gbr"));
            Assert.Throws<Error>(() => C.Get3DigitCountryCode("us"));
            Assert.Equal("ON", C.GetProvinceCodeFromName(C.GetProvinceName("ON", "CA"), "CA"));
            // A value that is already a code, such as "TX", is returned as the code.
            Assert.Equal("TX", C.GetProvinceCodeFromName("TX", "US"));
            Assert.True(C.IsUSTerritory("PR"));
            Assert.False(C.IsUSTerritory("TX"));
            Assert.True(C.CountryAllowsPaperlessCI("GB"));
            Assert.False(C.CountryAllowsPaperlessCI("BR"));

            var shipment = new Shipment { ShipTo = new ShipmentAddress { Address1 = "1 Main", Country = "US", State = "TEXAS" } };
            // For a US address with the state "TEXAS", the Error message names the ShipTo block.
            Assert.Contains("ShipTo", Assert.Throws<Error>(() => C.VerifyStateForCountry(shipment)).Message);
        }

        [Fact]
        public void CarrierServiceAndProviderComeFromTheServiceCode()
        {
            // A service code splits on dots as engine.carrier.service, so "A.UPS.GND" gives A, UPS
            // and GND. The carrier FX is named FedEx.
            Assert.Equal("A", C.GetEngineFromService("A.UPS.GND"));
            Assert.Equal("UPS", C.GetCarrierFromService("A.UPS.GND"));
            Assert.Equal("GND", C.GetServiceFromService("A.UPS.GND"));
            Assert.Equal("FedEx", C.GetCarrierNameFromService("A.FX.2DAY"));
            Assert.Equal("B", C.GetProviderFromService("A.B.C.D"));
            // The provider is the second piece, unless that piece is ARE; then it is the third.
            Assert.Equal("C", C.GetProviderFromService("A.ARE.C.D"));
            Assert.StartsWith("http://www.fedex.com/fedextrack/?trknbr=7946", C.GetTrackingLink("A.FX.2DAY", "7946"));
            Assert.Equal("http://webtrack.dhlglobalmail.com/?trackingnumber=42", C.GetTrackingLink("A.DHL.GM", "1234567842"));
            // An unknown carrier such as ZZ gives an empty tracking link.
            Assert.Equal("", C.GetTrackingLink("A.ZZ.X", "1"));

            var profile = new Profile
            {
                Rateshops = new List<Rateshop> { new Rateshop { APIKey = "RS1" } },
                ParcelServices = new List<ProfileServiceParcel> { new ProfileServiceParcel { ServiceCode = "A.UPS.GND", PlainText = "UPS Ground" } },
                LTLServices = new List<ProfileServiceLTL> { new ProfileServiceLTL { ServiceCode = "L.GEN.LTL", PlainText = "Generic LTL" } }
            };
            // A parcel code found in the profile gives that service's PlainText. With the LTL flag
            // set, the carrier name passed in ("Estes") is returned instead.
            Assert.Equal("UPS Ground", C.GetCarrierName("A.UPS.GND", false, "UPS", profile));
            Assert.Equal("Estes", C.GetCarrierName("L.GEN.LTL", true, "Estes", profile));
            // A code equal to a rateshop APIKey, or a code missing from the profile, gives an
            // empty name.
            Assert.Equal("", C.GetCarrierName("RS1", false, "UPS", profile));
            Assert.Equal("", C.GetCarrierName("A.UPS.NONE", false, "UPS", profile));
        }

        [Fact]
        public void BusinessDaysSkipWeekendsAndHolidays()
        {
            var friday = new DateTime(2026, 8, 28, 15, 30, 0);
            // Friday 28 August 2026 plus one business day is Monday the 31st, and the time of day
            // is kept.
            Assert.Equal(new DateTime(2026, 8, 31, 15, 30, 0), C.AddBusinessDaysToDate(friday, 1));
            // Friday 4 September plus one business day skips the weekend and Labor Day on Monday
            // the 7th, giving Tuesday the 8th.
            Assert.Equal(new DateTime(2026, 9, 8, 15, 30, 0), C.AddBusinessDaysToDate(new DateTime(2026, 9, 4, 15, 30, 0), 1));
            Assert.Equal(5, C.BusinessDaysUntil(new DateTime(2026, 8, 24), new DateTime(2026, 8, 31), false, false, false));
            // From Monday 24 to Monday 31 August there are 5 business days. Setting the first flag
            // raises the count to 6 for the same span.
            Assert.Equal(6, C.BusinessDaysUntil(new DateTime(2026, 8, 24), new DateTime(2026, 8, 31), true, false, false));
            // Thanksgiving, Thursday 26 November 2026, is skipped, so that week gives 4.
            Assert.Equal(4, C.BusinessDaysUntil(new DateTime(2026, 11, 23), new DateTime(2026, 11, 30), false, false, false));
            // An end date before the start date throws an ArgumentException.
            Assert.Throws<ArgumentException>(() => C.BusinessDaysUntil(new DateTime(2026, 8, 31), new DateTime(2026, 8, 24), false, false, false));
        }

        [Fact]
        public void FilesAndCarrierDownloadsAreWritten()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // WriteFile creates the missing folders root and x before writing.
            C.WriteFile("a,b", Path.Combine(root, "x", "file.csv"));
            Assert.Equal("a,b", File.ReadAllText(Path.Combine(root, "x", "file.csv")));
            string virtualPath = C.SaveCarrierDownload(new byte[] { 7 }, "labels", "PDF", "UPS", new DateTime(2026, 12, 1), root);
            // The returned virtual path is /downloads/type/carrier/yyyy-MM-dd/ followed by a
            // generated file name, and the format PDF becomes the lower-case extension .pdf.
            Assert.StartsWith("/downloads/labels/UPS/2026-12-01/", virtualPath);
            Assert.EndsWith(".pdf", virtualPath);
            Assert.Equal(new byte[] { 7 }, File.ReadAllBytes(Path.Combine(root, "labels", "UPS", "2026-12-01", Path.GetFileName(virtualPath))));
            Directory.Delete(root, true);
        }

        [Fact]
        public void BatchProcessSettingsComeFromTheQueue()
        {
            // The settings file sits next to the test binaries, with one entry per queue name.
            File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "batchprocess-settings.json"),
                "{ \"Queues\": { \"east\": { \"GalveNexContext\": \"Server=db1\", \"IsEnterpriseApplication\": \"true\", \"Label\": \"ZPL\" } } }");
            C.IsBatchProessOperation = true;
            try
            {
                Assert.Equal("Server=db1", C.ConnectionStringForBatchProcess("east"));
                Assert.True(C.IsEnterprise("east"));
                Assert.False(C.IsPrivateCloud("east"));
                Assert.Equal("ZPL", C.GetAppSetting("Label", "east"));
                // A queue not in the file, such as west, gives null.
                Assert.Null(C.GetAppSetting("Label", "west"));
            }
            finally
            {
                C.IsBatchProessOperation = false;
            }
            // With the batch-process flag off, the queue file is not used and the same lookup
            // gives an empty string.
            Assert.Equal("", C.GetAppSetting("Label", "east"));
        }
    }
}
