/*
 * Exercises the static helpers in HelpersCore, aliased H, on small hand-built shipments, profiles
 * and strings. They cover address copying and zip formatting, charge apportioning and markups,
 * property paths read by reflection, and text and list tidying. They also cover check digits,
 * service-code parsing, encryption, XML and CSV handling, JSON copies, and consolidation of
 * shipments and packing data. NewProfile supplies the origin address, box type, country
 * translation, rate shop and services that several tests read back. LineConsolidate and the
 * cartonization geometry types are checked too. One test points FuelPriceUrl at a local HTTP
 * listener and restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using GalveNex.Enums;
using GalveNex.Internal;
using GalveNex.Models;
using GalveNex.Models.ViewModels;
using Xunit;

namespace GalveNex.Tests
{
    using H = HelpersCore;

    public class HelpersCoreTests
    {
        /// <summary>
        /// Has float and long properties, so SetObjectPropertiesFromDictionary is checked on
        /// conversions beyond those Shipment's properties exercise.
        /// </summary>
        class Measures
        {
            public float Weight { get; set; }
            public long Count { get; set; }
        }

        /// <summary>
        /// One entry per list: box type SMALL is 10X8X4 with value 1.5, the host code ENGLAND maps
        /// to GB, and rate shop RS.LTL is shown as LTL. A.UPS.GND is a parcel service and L.XPO.STD
        /// an LTL one.
        /// </summary>
        static Profile NewProfile() => new Profile
        {
            OriginAddress = new ProfileAddress { Company = "GALVENEX Warehouse", Address1 = "1 Dock Rd", City = "Austin", State = "TX", Zip = "78701", Country = "US", Phone = "5125550100" },
            BoxTypes = new List<BoxType> { new BoxType { APIKey = "SMALL", Dimensions = "10X8X4", Value = 1.5 } },
            CountryTranslations = new List<CountryTranslation> { new CountryTranslation { HostCountryCode = "ENGLAND", Country = "GB" } },
            Rateshops = new List<Rateshop> { new Rateshop { APIKey = "RS.LTL", DisplayInList = "LTL" } },
            ParcelServices = new List<ProfileServiceParcel> { new ProfileServiceParcel { ServiceCode = "A.UPS.GND" } },
            LTLServices = new List<ProfileServiceLTL> { new ProfileServiceLTL { ServiceCode = "L.XPO.STD" } }
        };

        [Fact]
        public void ShipmentGetsOriginReturnAddressAndZips()
        {
            Profile profile = NewProfile();
            var shipment = new Shipment { ShipFrom = new ShipmentAddress { Company = "Seller" }, PrintReturnLabels = true };
            // SetOriginAddress copies the profile origin into Origin. With PrintReturnLabels set,
            // SetReturnAddress fills ShipFrom's address fields from the profile but keeps its
            // existing company "Seller".
            H.SetOriginAddress(ref shipment, profile);
            H.SetReturnAddress(ref shipment, profile);
            Assert.Equal("GALVENEX Warehouse", shipment.Origin.Company);
            Assert.Equal("Seller", shipment.ShipFrom.Company);
            Assert.Equal("1 Dock Rd", shipment.ShipFrom.Address1);
            // A profile with no origin address makes SetOriginAddress throw a plain Exception.
            Assert.Throws<Exception>(() => H.SetOriginAddress(ref shipment, new Profile()));

            // A return shipment with no ship-from gets its own copy of the origin.
            var returned = new Shipment { PrintReturnLabels = true, Origin = new ShipmentAddress { Id = 7, Company = "Dock 2" } };
            H.SetReturnAddress(ref returned, profile);
            Assert.NotSame(returned.Origin, returned.ShipFrom);
            // ShipFrom is a separate object; it takes the company but its Id is 0 rather than
            // Origin's 7.
            Assert.Equal((7, 0, "Dock 2"), (returned.Origin.Id, returned.ShipFrom.Id, returned.ShipFrom.Company));

            // "1234" is padded to 01234, and nine digits get a dash after the fifth. Zip4 is the
            // part after the dash and Zip3 the first three digits. A null zip becomes 00000.
            Assert.Equal("01234", H.GetZip5("1234", "US"));
            Assert.Equal("12345-6789", H.GetFullZip("123456789", "US"));
            Assert.Equal("6789", H.GetZip4("12345-6789", "US"));
            Assert.Equal("123", H.GetZip3("12345-6789", "US"));
            Assert.Equal("787", H.GetZip3("78701", "US"));
            Assert.Equal("00000", H.GetZip5(null, "US"));
            // For CA the space is removed and no dash is added.
            Assert.Equal("K1A0B1", H.GetFullZip("K1A 0B1", "CA"));

            // "England" matches the profile's ENGLAND without regard to case and becomes GB. The
            // phone keeps only its digits: "(512) 555-01 00" becomes 5125550100.
            var address = H.CheckShipmentAddress(new ShipmentAddress { Address1 = "5 High St", Country = "England", State = "", Phone = "(512) 555-01 00" }, new Client(), profile);
            Assert.Equal("GB", address.Country);
            Assert.Equal("5125550100", address.Phone);
            // An address with nothing filled in returns null rather than an address.
            Assert.Null(H.CheckShipmentAddress(new ShipmentAddress(), new Client(), profile));
        }

        [Fact]
        public void ChargesAreApportionedMarkedUpAndReset()
        {
            Profile profile = NewProfile();
            profile.EnableBoxTypes = true;
            var shipment = new Shipment { TotalCharge = 100, BaseCharge = 80, MarkupPercentage = 10 };
            shipment.Packages.Add(new ShipmentPackage { Weight = 1, BoxType = "SMALL" });
            shipment.Packages.Add(new ShipmentPackage { Weight = 3 });

            // TotalCharge 100 is split by weight over 1 + 3 = 4: 100 × 1/4 = 25 and 100 × 3/4 =
            // 75.
            shipment = H.ApportionPackageCharges(shipment);
            Assert.Equal(new[] { 25.0, 75.0 }, shipment.Packages.Select(p => p.Total));

            H.ApplyMarkups(ref shipment, profile);
            // With no package markups the shipment's 10% gives 100 × 1.1 = 110, plus the SMALL box
            // value 1.5, for 111.5.
            Assert.Equal(111.5, shipment.MarkupTotalCharge);

            // With a package markup the total is every package's, box charges included.
            shipment.Packages[1].MarkupPercentage = 10;
            H.ApplyMarkups(ref shipment, profile);
            // Package 0 has no markup of its own: 25 + 1.5 box value = 26.5. Package 1 takes its
            // 10%: 75 × 1.1 = 82.5.
            Assert.Equal(26.5 + 82.5, shipment.MarkupTotalCharge);
            shipment.Packages[1].MarkupPercentage = 0;

            // With EnableBoxTypes set, the package of box type SMALL takes the profile's 10X8X4
            // dimensions.
            H.CheckBoxTypeDimensions(ref shipment, profile);
            Assert.Equal("10X8X4", shipment.Packages[0].Dimensions);

            shipment.Packages[0].TrackingNumber = "1Z";
            // With true, each package's tracking number and total are cleared along with the
            // shipment's charges.
            H.ResetShipment(ref shipment, true);
            Assert.Equal(0, shipment.TotalCharge);
            Assert.All(shipment.Packages, p => Assert.Equal(("", 0.0), (p.TrackingNumber, p.Total)));
        }

        [Fact]
        public void PropertiesAreSetReadAndFilledFromTemplates()
        {
            var shipment = new Shipment { OrderNumber = "1001", ShipTo = new ShipmentAddress { City = "Dallas" } };
            // The back link to the shipment lets a template read from the package resolve
            // {Shipment.OrderNumber}.
            shipment.Packages.Add(new ShipmentPackage { TrackingNumber = "1Z999", Shipment = shipment });

            // Placeholders are property paths: dots for nesting and [n] for list items.
            // {SHIPTO.City} resolving to ShipTo shows names match without regard to case.
            Assert.Equal("Order 1001 to Dallas, box 1Z999", H.ReplaceTemplatePlaceholders_BR("Order {OrderNumber} to {SHIPTO.City}, box {Packages[0].TrackingNumber}", shipment));
            // With ObjectType.Package the template is read against the package passed in.
            Assert.Equal("1Z999 of 1001", H.ReplaceTemplatePlaceholders_BR("{TrackingNumber} of {Shipment.OrderNumber}", shipment.Packages[0], Models.Enums.BusinessRules.ObjectType.Package));
            // The out parameter reports the property's declared type.
            Assert.Equal("1001", H.GetPropertyFromObject(shipment, "OrderNumber", out Type type));
            Assert.Equal(typeof(string), type);

            // Values are converted to each property's type: "4.5" to the number 4.5 and "Y" to
            // true.
            var loaded = (Shipment)H.SetObjectPropertiesFromDictionary(new Shipment(), new Dictionary<string, string> { ["OrderNumber"] = "2002", ["TotalWeight"] = "4.5", ["ReturnReceipt"] = "Y" });
            Assert.Equal(("2002", 4.5, true), (loaded.OrderNumber, loaded.TotalWeight, loaded.ReturnReceipt));

            var defaults = new Shipment { Status = "OPEN", Zone = "", TotalPalletCount = 2, ShipTo = new ShipmentAddress { Country = "US" } };
            // Only empty values take defaults: Status "" becomes OPEN and TotalPalletCount becomes
            // 2. Zone stays "" because its default is empty. ShipTo is filled with a new object,
            // not the default's own.
            var filled = (Shipment)H.CheckPropertiesAgainstDefaults(new Shipment { Status = "" }, defaults);
            Assert.Equal(("OPEN", "", 2, "US"), (filled.Status, filled.Zone, filled.TotalPalletCount, filled.ShipTo.Country));
            Assert.NotSame(defaults.ShipTo, filled.ShipTo);

            var measures = (Measures)H.SetObjectPropertiesFromDictionary(new Measures(), new Dictionary<string, string> { ["Weight"] = "2.5", ["Count"] = "40" });
            // "2.5" becomes 2.5f and "40" becomes 40L.
            Assert.Equal((2.5f, 40L), (measures.Weight, measures.Count));
        }

        [Fact]
        public void TextIsSpacedAndListsConsolidated()
        {
            // A space goes before each capital after the first: ShipToAddress becomes Ship To
            // Address.
            Assert.Equal("Ship To Address", H.AddSpacesToSentence("ShipToAddress", false));
            // Each run of spaces becomes a single dash.
            Assert.Equal("a-b c", H.ReplaceSpaces("a   b c"));
            // The list is comma-separated with optional spaces. An entry ending in .* matches any
            // code with that prefix, without regard to case, so are_api.ups.gnd matches but
            // ARE_LTL.XPO.STD does not.
            Assert.True(H.ServiceIsInList("ARE_API.*, FX", "are_api.ups.gnd"));
            Assert.False(H.ServiceIsInList("ARE_API.*", "ARE_LTL.XPO.STD"));

            var lines = new List<string> { "", "Suite 5", "", "Dallas" };
            // Non-empty lines move up in order and the blanks go to the end, keeping the count at
            // four.
            H.ConsolidateStringList(ref lines);
            Assert.Equal(new[] { "Suite 5", "Dallas", "", "" }, lines);
            lines = new List<string> { "Suite 5", "", "Dallas", "" };
            // With true the blanks go to the front instead, and non-empty lines keep their order.
            H.ConsolidateStringList(ref lines, 0, true);
            Assert.Equal(new[] { "", "", "Suite 5", "Dallas" }, lines);
            lines = new List<string> { "Building 5", "Dock Road" };
            // A length of 6 splits each line into 6-character pieces: "Building 5" becomes
            // "Buildi" and "ng 5".
            H.ConsolidateStringList(ref lines, 6);
            Assert.Equal(new[] { "Buildi", "ng 5", "Dock R", "oad" }, lines);
        }

        [Fact]
        public void CheckDigitsServiceCodesAndDimensions()
        {
            // Digit sums of 03600029145: odd positions 0+6+0+2+1+5 = 14, even 3+0+0+9+4 = 16. Then
            // 14×3 + 16 = 58 gives 2, and 14 + 16×3 = 62 gives 8, the two results the assertions
            // expect.
            Assert.Equal(2, H.Mod10CheckDigit("03600029145"));
            Assert.Equal(2, H.Mod10CheckDigit_Dynamic("03600029145"));
            Assert.Equal(8, H.Mod10CheckDigit_Dynamic("03600029145", 3, true));

            Profile profile = NewProfile();
            // A code counts as LTL if it is a profile LTL service or a rate shop shown as LTL; the
            // parcel service does not.
            Assert.True(H.CheckIfLTL("L.XPO.STD", profile));
            Assert.True(H.CheckIfLTL("RS.LTL", profile));
            Assert.False(H.CheckIfLTL("A.UPS.GND", profile));

            Assert.Equal(CommonEnums.EngineTypes.OldEngine, H.DetermineEngineType("ARE_ENG.UPS.GND"));
            // The provider is the carrier segment: UPS after the ARE_API.ARE. prefix, and XPO in
            // ARE_LTL.XPO.STD.
            Assert.Equal("UPS", H.GetProviderEngineFromService("ARE_API.ARE.UPS.GND"));
            Assert.Equal("XPO", H.GetProviderEngineFromService("ARE_LTL.XPO.STD"));
            // Part "EC" of are_api.ups.gnd comes back uppercased as ARE_API.UPS. Part "C" of the
            // longer code gives UPS, skipping the ARE segment. A code with no engine prefix throws
            // Error.
            Assert.Equal("ARE_API.UPS", H.GetEngineCarrierServicePartFromServiceCode("are_api.ups.gnd", "EC"));
            Assert.Equal("UPS", H.GetEngineCarrierServicePartFromServiceCode("ARE_API.ARE.UPS.GND", "C"));
            Assert.Throws<Error>(() => H.GetEngineCarrierServicePartFromServiceCode("UPS.GND", "C"));

            // Sides are split on x with spaces allowed, and with true each is rounded up, so 4.2
            // becomes 5; two sides alone give an empty string.
            Assert.Equal("10X5X3", H.DimensionsParse("10 x 4.2 x 3", true));
            Assert.Equal("", H.DimensionsParse("10x4"));
            // The longest side plus twice the other two: 10 + 2 × (4 + 3) = 24.
            Assert.Equal(24, H.GetGirth("10x4x3"));
        }

        [Fact]
        public void MessagesRoundTripAndTheLicenceIsRefusedWithoutAFile()
        {
            // The ciphertext differs from the text and decrypts back to it exactly.
            string encrypted = H.EncryptMsg("{\"Type\":1}");
            Assert.NotEqual("{\"Type\":1}", encrypted);
            Assert.Equal("{\"Type\":1}", H.DecryptMsg(encrypted));
            // The thrown Error's Origin names the helper that failed.
            Assert.Equal("DATABASE.GetClientLicense", Assert.Throws<Error>(() => H.GetClientLicense(Path.GetTempPath())).Origin);
        }

        [Fact]
        public void TranslationsAndCsv()
        {
            // Prefixes and xmlns declarations are removed from elements; ordinary attributes such
            // as b stay.
            XElement clean = H.RemoveAllNamespaces(XElement.Parse("<a:Order xmlns:a='urn:x'><a:Id b='1'>7</a:Id></a:Order>"));
            Assert.Equal("<Order><Id b=\"1\">7</Id></Order>", clean.ToString(SaveOptions.DisableFormatting));
            // Host codes match without regard to case, and a code with no translation comes back
            // unchanged.
            Assert.Equal("GB", H.TranslateCountryCode("england", new Client(), NewProfile()));
            Assert.Equal("DE", H.TranslateCountryCode("DE", new Client(), NewProfile()));
            // Quoted fields keep their commas, a doubled quote becomes one, and an empty field
            // stays an empty string; whitespace-only input gives no fields.
            Assert.Equal(new[] { "a", "b,c", "", "d\"e" }, H.CSVParse("a,\"b,c\",,\"d\"\"e\""));
            Assert.Empty(H.CSVParse("  "));
            // Each freight code maps to plain words: 3PBILL to Third Party, BCWA to Collect, BCNA
            // to Prepaid.
            Assert.Equal(new[] { "Third Party", "Collect", "Prepaid" }, new[] { "3PBILL", "BCWA", "BCNA" }.Select(H.GetPlainTextFreightTerms));
        }

        /// <summary>
        /// One member has a Description and one has none, so both the attribute text and the
        /// fallback to the member name are covered.
        /// </summary>
        enum Terms { [Description("Third party")] ThirdParty, Prepaid }

        [Fact]
        public void JsonCopiesRootExceptionsAndDescriptions()
        {
            var shipment = new Shipment { OrderNumber = "1001" };
            Shipment copy = H.MakeCopy(shipment);
            Assert.NotSame(shipment, copy);
            Assert.Equal("1001", H.FromJSON<Shipment>(shipment.ToJSON(), typeof(Shipment)).OrderNumber);
            // Elements come back as strings, numbers included.
            Assert.Equal(new[] { "1", "x" }, H.ParseJSONArray("[1,\"x\"]"));
            var boxes = new[] { "A", "B", "C" };
            // Through ref, the array is replaced with one a slot shorter, and the later items move
            // down.
            H.RemoveAt(ref boxes, 1);
            Assert.Equal(new[] { "A", "C" }, boxes);
            var root = new InvalidOperationException("root");
            // The innermost InnerException is returned as the same instance, however deep the
            // chain.
            Assert.Same(root, H.GetRootException(new Exception("outer", new Exception("middle", root))));
            Assert.Equal("Third party", Terms.ThirdParty.ToStringDescription());
            Assert.Equal("Prepaid", Terms.Prepaid.ToStringDescription());
        }

        [Fact]
        public void ShipmentsAndPackingDataConsolidate()
        {
            // Builds a one-order shipment with one package on pallet 1 and one pallet.
            Shipment First(string order, double weight)
            {
                var s = new Shipment { OrderNumber = order, PONumber = "PO-" + order, TotalPalletCount = 1 };
                s.Packages.Add(new ShipmentPackage { Weight = weight, PalletNumber = 1 });
                s.Pallets.Add(new Pallet());
                s.Orders.Add(new ShipmentOrder { OrderNumber = order });
                return s;
            }
            // Both packages get BoxM 2. The second shipment's pallet 1 is renumbered to 2, so the
            // merged shipment counts two pallets.
            var result = H.ConsolidateShipments(new List<Shipment> { First("1", 2), First("2", 3) });
            Assert.Empty(result.Errors);
            Assert.Equal(new[] { "1", "2" }, result.Shipment.Orders.Select(o => o.OrderNumber));
            Assert.Equal(new[] { 2, 2 }, result.Shipment.Packages.Select(p => p.BoxM));
            Assert.Equal(new int?[] { 1, 2 }, result.Shipment.Packages.Select(p => p.PalletNumber));
            Assert.Equal(2, result.Shipment.TotalPalletCount);

            Shipment master = First("1", 2);
            // The ref form merges into master: PO numbers are joined with a slash, and orders and
            // packages are appended, giving two packages.
            H.ConsolidateShipments(ref master, First("2", 3));
            Assert.Equal("PO-1/PO-2", master.PONumber);
            Assert.Equal(new[] { "1", "2" }, master.Orders.Select(o => o.OrderNumber));
            Assert.Equal(2, master.TotalPackageCount);

            var packing = new PackingHeader { OrderNumber = "1", AvailableItems = new List<PackingItem>(), BackorderedItems = new List<PackingItem>(), UnpackedItems = new List<PackingItem>(), Packages = new List<PackingPackage>() };
            var other = new PackingHeader
            {
                OrderNumber = "2", AvailableItems = new List<PackingItem> { new PackingItem() }, BackorderedItems = new List<PackingItem>(), UnpackedItems = new List<PackingItem>(),
                Packages = new List<PackingPackage> { new PackingPackage { Items = new List<PackingItem> { new PackingItem() } }, new PackingPackage { Items = new List<PackingItem>() } }
            };
            // Items and packages from other are tagged with its order number "2", and its package
            // with no items is not carried over.
            H.ConsolidatePackingData(ref packing, other);
            Assert.Equal("2", Assert.Single(packing.AvailableItems).ItemOrderNumber);
            Assert.Equal("2", Assert.Single(packing.Packages).PackageOrderNumber);

            Assert.Equal(100, H.StringCompare("abc", "abc"));
            // A match percentage: abcd and abxd agree in 3 of 4 places, 75.
            Assert.Equal(75, H.StringCompare("abcd", "abxd"));
            // Only the candidate with the same zip is returned; a trailing dot on the street still
            // counts as a match.
            var near = H.CheckForOrdersToConsolidate(new ShipmentAddress { Zip = "78701", Address1 = "12 Main St" },
                new List<ConsolidationAddressVM> { new ConsolidationAddressVM { Zip = "78701", Address1 = "12 Main St." }, new ConsolidationAddressVM { Zip = "78702", Address1 = "12 Main St" } });
            Assert.Equal("78701", Assert.Single(near).Zip);
        }

        [Fact]
        public void FuelPriceIsReadFromThePage()
        {
            // A table of class data1 holds 29 empty rows, then a tbody row of class Current2
            // containing 3.875.
            string rows = string.Concat(Enumerable.Repeat("<tr></tr>", 29));
            using var page = new Loopback((request, body) => (200, $"<html><table class='data1'>{rows}<tbody><tr class='Current2'>3.875</tr></tbody></table></html>"));
            // The static URL is swapped for the listener's and restored in finally, so later tests
            // see the previous value.
            string address = H.FuelPriceUrl;
            H.FuelPriceUrl = page.Url;
            try
            {
                Assert.Equal(3.875, H.GetCurrentFuelPrice());
            }
            finally
            {
                H.FuelPriceUrl = address;
            }
        }

        [Fact]
        public void LineConsolidateDropsBlankLines()
        {
            // AddLine skips whitespace-only lines but keeps the others as given, trailing space
            // included.
            var lines = new LineConsolidate();
            lines.AddLine("Suite 5 ");
            lines.AddLine("   ");
            lines.AddLine("Dallas");
            Assert.Equal(new[] { "Suite 5 ", "Dallas" }, lines.Lines);
            lines.Clear();
            Assert.Empty(lines.Lines);
        }

        [Fact]
        public void CartonizationGeometry()
        {
            // A cube at the origin spanning 10 × 4 × 6 = 240.
            var cube = new EmptyCube { X = 0, Y = 0, Z = 0, Length = 10, Height = 4, Width = 6 };
            Assert.Equal(240, cube.TotalBoxCubes);
            // X covers 0–10, so 5–12 overlaps; Y covers the height 0–4, so 5–9 does not.
            Assert.True(cube.IntersectsItemX(5, 12));
            Assert.False(cube.IntersectsItemY(5, 9));
            Assert.Equal("0x0x0 -> 10x4x6", cube.ReadableCoordinates);

            var box = new CartonizationBox { Length = 4, Width = 10, Height = 6 };
            // Box 4 × 10 × 6 = 240, and TotalItemCubes is 6, one unit's 2 × 3 × 1. TotalLGirth is
            // the longest side plus twice the others: 10 + 2 × (4 + 6) = 30. Weight is 3 × 1.5 =
            // 4.5.
            box.Items.Add(new CartonizationItem { Length = 2, Width = 3, Height = 1, Quantity = 3, UnitWeight = 1.5 });
            Assert.Equal((240, 6, 30, 4.5), (box.TotalBoxCubes, box.TotalItemCubes, box.TotalLGirth, box.TotalWeight));

            // The boxes travel through the data-contract serializer their attributes name.
            T RoundTrip<T>(T value)
            {
                var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(T));
                var stream = new MemoryStream();
                serializer.WriteObject(stream, value);
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
            // Totals and coordinates read the same after writing and reading back through the
            // serializer.
            CartonizationBox read = RoundTrip(new PossibleCarton { Box = box }).Box;
            Assert.Equal((240, 6, 4.5), (read.TotalBoxCubes, read.TotalItemCubes, read.TotalWeight));
            Assert.Equal("0x0x0 -> 10x4x6", RoundTrip(cube).ReadableCoordinates);
        }
    }
}
