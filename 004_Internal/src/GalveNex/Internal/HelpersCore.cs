/*
 * Static helpers for shipment handling. They fill blank shipment fields with defaults, normalise
 * addresses, postal, country and state codes, spread shipment charges and markups across packages
 * by weight, and merge several shipments or packing lists into one. Most shipment helpers take the
 * Shipment by ref and change it in place, and several call each other: SetReturnAddress falls back
 * to SetOriginAddress, CheckShipmentProperties sends each address through CheckShipmentAddress and
 * TranslateCountryCode, and ApplyMarkups hands weight-based spreading to GetSinglePackageMarkup. A
 * reflection layer reads and writes properties by name, and the template functions use
 * GetPropertyFromObject to resolve {Property} and {Parent[i].Property} tokens. The static state is
 * the key, IV and cipher object behind EncryptMsg and DecryptMsg, plus the fuel price page
 * address; failures are mostly rethrown as the project's Error type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using HtmlAgilityPack;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Net;

using GalveNex.Models;
using GalveNex.Common;
using static GalveNex.Models.Enums.BusinessRules;
using GalveNex.Models.ViewModels;
using static GalveNex.Enums.CommonEnums;

namespace GalveNex.Internal
{
    /// <summary>
    /// Declared static because it holds the extension methods ToJSON and ToStringDescription, which
    /// C# only allows in a non-generic, non-nested static class.
    /// </summary>
    public static class HelpersCore
    {
        #region Propreties

        /// <summary>
        /// Builds a label from the running assembly's version, recomputed on every read because
        /// nothing caches it.
        /// </summary>
        public static string EngineTag
        {
            get
            {
                // An assembly full name reads "Name, Version=…, Culture=…, PublicKeyToken=…", so
                // element 1 of the comma split is the version part, and stripping "Version=" and
                // trimming leaves only the version digits.
                string assemblyVersion = System.Reflection.Assembly.GetExecutingAssembly().FullName.Split(',')[1].Replace("Version=", "").Trim();
                return $"ARE HBLS {assemblyVersion}";
            }
        }

        #endregion

        #region General Functions

        /// <summary>
        /// Reads the license file from extrasPath, decrypts it with DecryptMsg and deserialises the
        /// resulting JSON into a Client. Any failure in reading, decrypting or parsing is logged
        /// and rethrown as an Error carrying the deepest inner exception's message, so callers
        /// never receive a null Client from a failed read.
        /// </summary>
        public static Client GetClientLicense(string extrasPath)
        {
            Client c = null;
            try
            {
                // The folder and file name are joined with a literal backslash, so extrasPath
                // should not end in a separator. The file must hold the Base64 text that
                // EncryptMsg produces from a Client's JSON.
                string licensePath = extrasPath + "\\license.sslic";
                string file = File.ReadAllText(licensePath);
                string uc = DecryptMsg(file);
                c = FromJSON<Client>(uc, typeof(Client));
            }
            catch (Exception ex)
            {
                Common.Common.Log("Error getting client from license client", LogLevels.Error, ex: ex);
                // GetRootException walks to the innermost exception, so the message shows the
                // underlying cause (for example a bad Base64 string) rather than a wrapper's text.
                throw new Error(GetRootException(ex).Message, ex, "DATABASE.GetClientLicense", "Error getting client license", DateTime.Now);
            }
            return c;
        }

        /// <summary>
        /// Maps a service code to an engine type by its prefix, using ServiceIsInList, which
        /// compares case-insensitively. For example "ARE_ENG.UPS.GROUND" gives OldEngine and
        /// "ARE_GENERIC.X.Y" gives Generic.
        /// </summary>
        public static EngineTypes DetermineEngineType(string service_code)
        {
            // API is both the answer for an "ARE_API." prefix and the fallback, so a code matching
            // none of the three prefixes, such as one starting "ARE_LTL.", is also reported as
            // API.
            EngineTypes Engine_Type = EngineTypes.API;
            try
            {
                if (ServiceIsInList("ARE_API.*", service_code))
                {
                    Engine_Type = EngineTypes.API;
                }
                else if (ServiceIsInList("ARE_ENG.*", service_code))
                {
                    Engine_Type = EngineTypes.OldEngine;
                }
                else if (ServiceIsInList("ARE_GENERIC.*", service_code))
                {
                    Engine_Type = EngineTypes.Generic;
                }
            }
            catch (Error ex)
            {
                // Errors already raised in the project's own type pass through unchanged so they
                // are not wrapped a second time; only other exceptions are wrapped below.
                throw ex;
            }
            catch (Exception ex)
            {
                throw new Error(ex.Message, ex, "COMMON", "Error determining engine type", DateTime.Now);
            }
            return Engine_Type;
        }

        /// <summary>
        /// Fills the shipment's ShipFrom from the profile's origin address, or from the shipment's
        /// own Origin when return labels are printed, in the same style as SetOriginAddress. An
        /// existing ShipFrom keeps every non-blank field and only takes blank ones from the source;
        /// a missing ShipFrom becomes a whole copy.
        /// </summary>
        public static void SetReturnAddress(ref Shipment s, Profile ProfileSettings)
        {
            // duplicate so original address isn't tampered with
            ShipmentAddress OriginInfo = FromJSON<ShipmentAddress>(ToJSON(ProfileSettings.OriginAddress), typeof(ShipmentAddress));

            // For return labels the sender is the shipment's Origin, so SetOriginAddress runs
            // first when Origin is missing, and that copy replaces the profile copy made above.
            if (s.PrintReturnLabels)
            {
                if (s.Origin == null)
                    SetOriginAddress(ref s, ProfileSettings);

                // MakeCopy gives ShipFrom its own object, so later edits to ShipFrom do not change
                // Origin.
                OriginInfo = MakeCopy(s.Origin);
            }

            if (s.ShipFrom == null)
            {
                // The copy is a fresh object, and its Id is zeroed because it is a new address row
                // for this shipment, not the one the copy came from.
                s.ShipFrom = OriginInfo;
                s.ShipFrom.Id = 0;
            }
            else
            {
                // Each field here and below uses the same rule: a value that is null, empty or
                // whitespace is replaced from OriginInfo, and any other value is kept. For example
                // a ShipFrom with only Contact set ends up with the origin's company, street and
                // phone and its own contact.
                s.ShipFrom.Company = (!string.IsNullOrWhiteSpace(s.ShipFrom.Company)) ? s.ShipFrom.Company : OriginInfo.Company;
                s.ShipFrom.Contact = (!string.IsNullOrWhiteSpace(s.ShipFrom.Contact)) ? s.ShipFrom.Contact : OriginInfo.Contact;
                s.ShipFrom.Address1 = (!string.IsNullOrWhiteSpace(s.ShipFrom.Address1)) ? s.ShipFrom.Address1 : OriginInfo.Address1;
                s.ShipFrom.Address2 = (!string.IsNullOrWhiteSpace(s.ShipFrom.Address2)) ? s.ShipFrom.Address2 : OriginInfo.Address2;
                s.ShipFrom.Address3 = (!string.IsNullOrWhiteSpace(s.ShipFrom.Address3)) ? s.ShipFrom.Address3 : OriginInfo.Address3;
                s.ShipFrom.City = (!string.IsNullOrWhiteSpace(s.ShipFrom.City)) ? s.ShipFrom.City : OriginInfo.City;
                s.ShipFrom.State = (!string.IsNullOrWhiteSpace(s.ShipFrom.State)) ? s.ShipFrom.State : OriginInfo.State;
                s.ShipFrom.Zip = (!string.IsNullOrWhiteSpace(s.ShipFrom.Zip)) ? s.ShipFrom.Zip : OriginInfo.Zip;
                s.ShipFrom.Country = (!string.IsNullOrWhiteSpace(s.ShipFrom.Country)) ? s.ShipFrom.Country : OriginInfo.Country;
                s.ShipFrom.Phone = (!string.IsNullOrWhiteSpace(s.ShipFrom.Phone)) ? s.ShipFrom.Phone : OriginInfo.Phone;
            }
        }

        /// <summary>
        /// Makes sure the shipment has an Origin address based on the profile's origin. It throws
        /// when the profile or its origin address is null, because both branches below read
        /// ProfileSettings.OriginAddress.
        /// </summary>
        public static void SetOriginAddress(ref Shipment s, Profile ProfileSettings)
        {
            if (ProfileSettings == null)
                throw new Exception("Profile settings invalid");
            if (ProfileSettings.OriginAddress == null)
                throw new Exception("Profile address invalid");

            if (s.Origin == null)
            {
                // The JSON round trip makes a separate ShipmentAddress, so the profile's address
                // object is never shared with or changed through the shipment. Id is zeroed so the
                // copy counts as a new address.
                s.Origin = FromJSON<ShipmentAddress>(ToJSON(ProfileSettings.OriginAddress), typeof(ShipmentAddress));
                s.Origin.Id = 0;
            }
            else
            {
                // An existing Origin keeps every field that is not null or whitespace and takes
                // the profile value for the rest, field by field.
                s.Origin.Company = (!string.IsNullOrWhiteSpace(s.Origin.Company)) ? s.Origin.Company : ProfileSettings.OriginAddress.Company;
                s.Origin.Contact = (!string.IsNullOrWhiteSpace(s.Origin.Contact)) ? s.Origin.Contact : ProfileSettings.OriginAddress.Contact;
                s.Origin.Address1 = (!string.IsNullOrWhiteSpace(s.Origin.Address1)) ? s.Origin.Address1 : ProfileSettings.OriginAddress.Address1;
                s.Origin.Address2 = (!string.IsNullOrWhiteSpace(s.Origin.Address2)) ? s.Origin.Address2 : ProfileSettings.OriginAddress.Address2;
                s.Origin.Address3 = (!string.IsNullOrWhiteSpace(s.Origin.Address3)) ? s.Origin.Address3 : ProfileSettings.OriginAddress.Address3;
                s.Origin.City = (!string.IsNullOrWhiteSpace(s.Origin.City)) ? s.Origin.City : ProfileSettings.OriginAddress.City;
                s.Origin.State = (!string.IsNullOrWhiteSpace(s.Origin.State)) ? s.Origin.State : ProfileSettings.OriginAddress.State;
                s.Origin.Zip = (!string.IsNullOrWhiteSpace(s.Origin.Zip)) ? s.Origin.Zip : ProfileSettings.OriginAddress.Zip;
                s.Origin.Country = (!string.IsNullOrWhiteSpace(s.Origin.Country)) ? s.Origin.Country : ProfileSettings.OriginAddress.Country;
                s.Origin.Phone = (!string.IsNullOrWhiteSpace(s.Origin.Phone)) ? s.Origin.Phone : ProfileSettings.OriginAddress.Phone;
            }
        }

        /// <summary>
        /// Returns the five-digit US ZIP, or for other countries the postal code with every
        /// character that is not a letter or digit removed. Null input is treated as empty.
        /// </summary>
        public static string GetZip5(string sZip, string sCountry)
        {
            //Put USA specific checks in SZip if country is USA else return full zip.

            string sOutZip = System.Text.RegularExpressions.Regex.Replace(sZip ?? "", "[^a-zA-Z0-9]", "").Trim();

            if (sCountry == "US")
            {
                // Short US codes are left-padded with zeros, so "501" becomes "00501".
                sOutZip = sOutZip.PadLeft(5, '0');

                // A ZIP+4 such as "12345-6789" is recomputed from the raw input: the hyphen is
                // removed, the value is padded to nine digits and the first five are kept, giving
                // "12345". The test reads the raw sZip, so a hyphen is still seen here even though
                // it was stripped from sOutZip above.
                if ((sZip ?? "").Contains("-") || (sZip ?? "").Length > 5)
                    sOutZip = sZip.Replace("-", "").PadLeft(9, '0').Substring(0, 5);
            }

            return sOutZip;
        }

        /// <summary>
        /// Returns the four-digit ZIP+4 extension for US codes and an empty string otherwise. For a
        /// US code, sZip must be non-null, since it is trimmed without a null check.
        /// </summary>
        public static string GetZip4(string sZip, string sCountry)
        {
            string sOutZip = "";

            if (sCountry == "US")
            {
                sZip = sZip.Trim().PadLeft(5, '0');

                // "12345-6789" becomes "123456789" and characters 5 to 8 give "6789". A plain
                // five-digit ZIP has no extension and returns an empty string, and so does a short
                // code such as "1234", which pads to "01234".
                if (sZip.Contains("-") || sZip.Length > 5)
                    sOutZip = sZip.Trim().Replace("-", "").PadLeft(9, '0').Substring(5, 4);
            }

            return sOutZip;
        }

        /// <summary>
        /// Returns the first three digits of a US ZIP and an empty string for other countries. Like
        /// GetZip4, a US call needs a non-null sZip.
        /// </summary>
        public static string GetZip3(string sZip, string sCountry)
        {
            string sOutZip = "";

            if (sCountry == "US")
            {
                sZip = sZip.Trim().PadLeft(5, '0');

                // Both branches give the same prefix for normal input: "12345-6789" and "12345"
                // both return "123", and "501" pads to "00501" and returns "005".
                if (sZip.Contains("-") || sZip.Length > 5)
                    sOutZip = sZip.Trim().Replace("-", "").PadLeft(9, '0').Substring(0, 3);
                else
                    sOutZip = sZip.Substring(0, 3);
            }

            return sOutZip;
        }

        /// <summary>
        /// Returns the US ZIP as "12345" or "12345-6789", and any other country's code with
        /// characters that are not letters or digits removed (for example "K1A 0B1" gives
        /// "K1A0B1").
        /// </summary>
        public static string GetFullZip(string sZip, string sCountry)
        {
            string sOutZip = System.Text.RegularExpressions.Regex.Replace(sZip ?? "", "[^a-zA-Z0-9]", "").Trim();

            //Put USA specific checks in SZip if country is USA else return full zip.
            if (sCountry == "US")
            {
                //Reduce the postal code to 5-digit to verify it's a US Destination
                //Clean string in case users enter spaces
                sOutZip = GetZip5(sZip, sCountry);
                // The length test reads the raw input, so "123456789" (nine characters) gives
                // "12345-6789" and "12345-6789" gives the same. A bare five-digit ZIP gets no
                // suffix.
                if (sZip.Length > 5 && sCountry == "US")
                    sOutZip = sOutZip + "-" + GetZip4(sZip, sCountry);
            }

            return sOutZip;
        }

        /// <summary>
        /// Prepares a shipment for processing by turning null text fields into empty strings or
        /// fixed defaults, moving a past ship date to today, and normalising each address and
        /// commodity country code. Every change is made in place on s.
        /// </summary>
        public static void CheckShipmentProperties(ref Shipment s, Client ClientSettings, Profile ProfileSettings)
        {
            if (s.PONumber == null)
            {
                s.PONumber = "";
            }

            if (s.CONumber == null)
            {
                s.CONumber = "";
            }

            if (s.Department == null)
            {
                s.Department = "";
            }

            // Only the date is compared, against today's midnight. A ship date earlier today is
            // kept, and any date before today becomes today.
            if (s.ShipDate < DateTime.Today)
            {
                s.ShipDate = DateTime.Today;
            }

            if (s.ShipTo != null)
            {
                // ShipTo and ShipFrom are checked with returnNullIfEmpty false, so they are
                // normalised but never dropped even when every field is blank.
                s.ShipTo = CheckShipmentAddress(s.ShipTo, ClientSettings, ProfileSettings, false);

                if (s.ShipTo == null)
                    throw new Exception("Blank ship to entered, please enter a valid ship to address.");
            }

            if (s.ShipFrom != null)
            {
                s.ShipFrom = CheckShipmentAddress(s.ShipFrom, ClientSettings, ProfileSettings, false);
            }

            if (s.BillTo != null)
            {
                // BillTo, Importer and Exporter use the default returnNullIfEmpty true, so an
                // address holding nothing but a country is replaced by null on the shipment.
                s.BillTo = CheckShipmentAddress(s.BillTo, ClientSettings, ProfileSettings);
            }

            if (s.Importer != null)
            {
                s.Importer = CheckShipmentAddress(s.Importer, ClientSettings, ProfileSettings);
            }

            if (s.Exporter != null)
            {
                s.Exporter = CheckShipmentAddress(s.Exporter, ClientSettings, ProfileSettings);
            }

            if (s.FreightAccount == null)
            {
                s.FreightAccount = "";
            }

            if (s.ReturnDeliveryMethod == null)
            {
                s.ReturnDeliveryMethod = "";
            }

            if (s.ReturnPaymentTerms == null)
            {
                s.ReturnPaymentTerms = "";
            }

            if (s.WaybillNumber == null)
            {
                s.WaybillNumber = "";
            }

            if (s.Description == null)
            {
                s.Description = "";
            }

            if (s.TermsOfSale == null)
            {
                s.TermsOfSale = "";
            }

            // Unlike the other text fields, a missing export reason gets the default "SALES"
            // instead of an empty string. An empty string that is already set is left as it is.
            if (s.ExportReason == null)
            {
                s.ExportReason = "SALES";
            }

            if (s.ref1 == null)
            {
                s.ref1 = "";
            }

            if (s.ref2 == null)
            {
                s.ref2 = "";
            }

            if (s.ref3 == null)
            {
                s.ref3 = "";
            }

            if (s.ref4 == null)
            {
                s.ref4 = "";
            }

            if (s.Picker == null)
                s.Picker = "";

            if (s.Packer == null)
                s.Packer = "";

            if (s.Verifier == null)
                s.Verifier = "";

            // Each package gets the same null-to-default treatment. Packaging defaults to
            // "CUSTOM", and POD becomes "NONE" when it is null or empty, not only when it is null.
            if (s.Packages != null)
            {
                int iPackages = 0;
                foreach (ShipmentPackage p in s.Packages)
                {
                    iPackages += 1;
                    if (p.Dimensions == null)
                    {
                        p.Dimensions = "";
                    }

                    if (p.Packaging == null)
                    {
                        p.Packaging = "CUSTOM";
                    }

                    if (p.Description == null)
                    {
                        p.Description = "";
                    }

                    if ((p.POD ?? "").Length == 0)
                        p.POD = "NONE";

                    if (p.ref1 == null)
                    {
                        p.ref1 = "";
                    }

                    if (p.ref2 == null)
                    {
                        p.ref2 = "";
                    }

                    if (p.ref3 == null)
                    {
                        p.ref3 = "";
                    }

                    if (p.ref4 == null)
                    {
                        p.ref4 = "";
                    }
                }
            }

            if (s.IntlCommodities != null)
            {
                foreach (ShipmentIntlCommodity sic in s.IntlCommodities)
                {
                    if (sic.CountryOfManufacture != null)
                    {
                        // Commodity countries go through the same profile-then-client translation
                        // table as address countries. Null values are skipped, and anything
                        // without a translation is upper-cased.
                        sic.CountryOfManufacture = TranslateCountryCode(sic.CountryOfManufacture, ClientSettings, ProfileSettings);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the results of an earlier ship so the shipment can be processed again. With
        /// includeRates true, every shipment and package charge, markup and accessorial fee is also
        /// reset; tracking numbers and labels are always cleared.
        /// </summary>
        public static void ResetShipment(ref Shipment s, bool includeRates)
        {
            // The shipment's AccessorialFees and each package's AccessorialFees and Labels are
            // cleared in place, so these collections must be non-null.
            if (includeRates)
            {
                s.TotalCharge = 0;
                s.BaseCharge = 0;
                s.DiscountCharge = 0;
                s.SpecialCharge = 0;

                s.ListTotalCharge = 0;
                s.ListBaseCharge = 0;
                s.ListDiscountCharge = 0;
                s.ListSpecialCharge = 0;

                s.MarkupTotalCharge = 0;
                s.MarkupBaseCharge = 0;
                s.MarkupDiscountCharge = 0;
                s.MarkupSpecialCharge = 0;

                s.CommitmentTime = 0;
                s.AccessorialFees.Clear();
            }

            // Without rebundling, the shipment-level status flags are always reset. With
            // rebundling, they are reset only when the first package is box 1, and then Packages
            // must hold at least one entry because Packages[0] is read.
            if (!s.RebundleEnabled ||
                s.RebundleEnabled && s.Packages[0].BoxN == 1)
            {
                s.ElectronicCISuccess = false;

                // The master tracking number is cleared only for a rebundled shipment whose first
                // package is box 1. Otherwise the existing master number is kept.
                if (s.RebundleEnabled && s.Packages[0].BoxN == 1)
                    s.MasterTrackingNumber = "";

                s.ClosedOut = false;
                s.CloseoutId = null;
                s.EODSent = false;
                s.EmailSent = false;
            }

            foreach (ShipmentPackage p in s.Packages)
            {
                if (includeRates)
                {
                    p.Total = 0;
                    p.Base = 0;
                    p.Discount = 0;
                    p.Special = 0;

                    p.ListTotal = 0;
                    p.ListBase = 0;
                    p.ListDiscount = 0;
                    p.ListSpecial = 0;

                    p.MarkupTotal = 0;
                    p.MarkupBase = 0;
                    p.MarkupDiscount = 0;
                    p.MarkupSpecial = 0;

                    p.AccessorialFees.Clear();
                }

                // Package tracking numbers, return tracking numbers and labels are cleared for
                // every package whatever includeRates is, so a reset shipment never keeps old
                // label output.
                p.TrackingNumber = "";
                p.ReturnTrackingNumber = "";
                p.Labels.Clear();
            }
        }

        /// <summary>
        /// Normalises one address in place and returns it, or returns null when returnNullIfEmpty
        /// is true and nothing but the country is filled. Text fields are made non-null, the
        /// country is defaulted or translated and reduced to a code, the state is reduced to a
        /// code, and the phone is stripped of formatting.
        /// </summary>
        public static ShipmentAddress CheckShipmentAddress(ShipmentAddress add, Client ClientSettings, Profile ProfileSettings, bool returnNullIfEmpty = true)
        {
            if (add.Company == null)
            {
                add.Company = "";
            }

            if (add.Contact == null)
            {
                add.Contact = "";
            }

            if (add.Address1 == null)
            {
                add.Address1 = "";
            }

            if (add.Address2 == null)
            {
                add.Address2 = "";
            }

            if (add.Address3 == null)
            {
                add.Address3 = "";
            }

            if (add.City == null)
            {
                add.City = "";
            }

            if (add.State == null)
            {
                add.State = "";
            }

            if (add.Zip == null)
            {
                add.Zip = "";
            }

            // A missing country takes the profile origin's country, so ProfileSettings and its
            // OriginAddress must be non-null for such an address. A given country is passed
            // through TranslateCountryCode, which also upper-cases it.
            if (add.Country == null || add.Country.Length == 0)
            {
                add.Country = ProfileSettings.OriginAddress.Country;
            }
            else
            {
                add.Country = TranslateCountryCode(add.Country, ClientSettings, ProfileSettings);
            }

            // A value longer than two characters is taken to be a full country name and turned
            // into a code by Common.GetCountryCodeFromName. This runs after translation, so a
            // translation may return either a code or a name.
            if ((add.Country ?? "").Length > 2)
                add.Country = Common.Common.GetCountryCodeFromName(add.Country);

            // The state is converted with the final country code, so the country must already be
            // resolved at this point.
            if ((add.State ?? "").Length > 2)
                add.State = Common.Common.GetProvinceCodeFromName(add.State, add.Country);

            if (add.Phone == null)
            {
                add.Phone = "";
            }

            // Cleans the phone number (removes spaces and hyphens)
            add.Phone = add.Phone.Replace(" ", "").Replace("(", "").Replace(")", "").Replace("-", "").Replace("/", "");

            if (returnNullIfEmpty)
            {
                // Return null if the address does not contain any information in the fields EXCEPT th Country code.
                if (add.GetType().GetProperties().Where(x => (x.Name != "Country") && (x.Name != "Shipment") && (x.Name != "Id")).Any(x => ((x.GetValue(add) ?? "").ToString().Length > 0)))
                    return add;
                else
                    return null;
            }
            else
                return add;
        }

        /// <summary>
        /// Computes markup figures on every package and on the shipment. Each package starts from
        /// its own charges plus its profile box type charge. If any package has its own markup
        /// amount or percentage, the shipment markup total becomes the sum of the package totals.
        /// Otherwise the shipment markup is spread by weight through GetSinglePackageMarkup and the
        /// box charges are added to the shipment total.
        /// </summary>
        public static void ApplyMarkups(ref Shipment s, Profile ProfileSettings)
        {
            // Markup fields start as copies of the raw charges, so a shipment with no markups ends
            // with markup totals equal to its charges, plus any box charges.
            s.MarkupTotalCharge = s.TotalCharge;
            s.MarkupBaseCharge = s.BaseCharge;
            s.MarkupSpecialCharge = s.SpecialCharge;
            s.MarkupDiscountCharge = s.DiscountCharge;

            double totalPkgCharges = 0;
            bool packageMarkups = false;
            double boxTypes = 0;
            // first, see if all packages support the markup, or if this will be a package markup
            foreach (ShipmentPackage p in s.Packages)
            {
                double boxCharge = 0;
                // only apply markups if the profile setting is enabled
                if (ProfileSettings.EnableBoxTypes && p.BoxType != null)
                {
                    // Box types are matched on APIKey with a case-sensitive comparison here,
                    // unlike CheckBoxTypeDimensions, which ignores case. An unknown key adds
                    // nothing.
                    BoxType bt = ProfileSettings.BoxTypes.Where(x => x.APIKey == p.BoxType).FirstOrDefault();

                    if (bt != null)
                    {
                        boxCharge = bt.Value;
                        boxTypes += boxCharge;
                    }
                }

                p.MarkupTotal = p.Total;
                p.MarkupBase = p.Base;
                p.MarkupDiscount = p.Discount;
                p.MarkupSpecial = p.Special;

                // The percentage step replaces MarkupTotal with Total scaled by (MarkupPercentage
                // + 100) / 100 and rounded to two places, and the fixed amount is then added on
                // top. For example, with no percentage, Total 10 and MarkupAmount 2 give 12.
                if (p.MarkupAmount != 0 || p.MarkupPercentage != 0)
                {
                    if (p.MarkupPercentage != 0)
                    {
                        p.MarkupTotal = Math.Round(Common.Common.EnsureDouble(p.Total * ((p.MarkupPercentage + 100) / 100), 0), 2);
                    }
                    if (p.MarkupAmount != 0)
                    {
                        p.MarkupTotal = p.MarkupTotal + p.MarkupAmount;
                    }

                    packageMarkups = true;
                }

                // The box charge is added whether or not the package has a markup. Two packages
                // with totals 6 and 4, box charges 1 and 0 and no markups end with 7 and 4.
                p.MarkupTotal += boxCharge;
                totalPkgCharges += p.MarkupTotal;
            }

            if (s.MarkupTotalCharge == 0)
            {
                s.MarkupTotalCharge = s.TotalCharge;
            }

            // The shipment-level percentage and amount are computed from TotalCharge the same way
            // as for packages, but this result is kept only when no package has its own markup.
            if (s.MarkupPercentage != 0)
            {
                s.MarkupTotalCharge = Math.Round(Common.Common.EnsureDouble(s.TotalCharge * ((s.MarkupPercentage + 100) / 100), 0), 2);
            }
            if (s.MarkupAmount != 0)
            {
                s.MarkupTotalCharge = s.MarkupTotalCharge + s.MarkupAmount;
            }

            // only apply package markups to apportioned package weights, if found all are still on total order weight, then it's order level markup
            if (packageMarkups)
            {
                // Package-level markups win: the shipment total becomes the sum of the package
                // totals, box charges included, and any shipment-level percentage or amount is
                // dropped. For example, packages 6 with amount 1 and 4 with none give 7 + 4 = 11.
                s.MarkupTotalCharge = totalPkgCharges;
            }
            else
            {
                // Spreading happens only when the shipment itself has a markup. Otherwise each
                // package keeps Total plus its box charge from the loop above.
                if (s.MarkupAmount != 0 || s.MarkupPercentage != 0)
                    GetSinglePackageMarkup(ref s, ProfileSettings);

                // account for box types
                s.MarkupTotalCharge += boxTypes;
            }
        }

        /// <summary>
        /// Splits the shipment's markup charges across packages in proportion to weight, adds each
        /// package's box charge, and puts any rounding remainder on the first package. It expects
        /// s.MarkupTotalCharge to exclude box charges at this point; ApplyMarkups adds them to the
        /// shipment total only after this call.
        /// </summary>
        private static void GetSinglePackageMarkup(ref Shipment s, Profile ProfileSettings)
        {
            double totalWeight = s.Packages.Sum(x => x.Weight);
            int PackagesCount = Common.Common.EnsureInteger(s.Packages.Count);
            double TotalWeight = Common.Common.EnsureDouble(totalWeight);
            double MarkupTotalCharge = Common.Common.EnsureDouble(s.MarkupTotalCharge);
            double MarkupSpecial = Common.Common.EnsureDouble(s.MarkupSpecialCharge);
            double MarkupDiscount = Common.Common.EnsureDouble(s.MarkupDiscountCharge);
            double MarkupBaseCharge = Common.Common.EnsureDouble(s.MarkupBaseCharge);
            double ThisWeight;
            double ThisRatio;
            double BoxTypeTotal = 0;
            double LastMarkupTotal;
            double LastMarkupSpecial;
            double LastMarkupDiscount;
            double LastMarkupBaseCharge;

            // if we have a total weight, proceed, otherwise, we're spreading even charges across all packages
            if (s.Packages.Any() && s.Packages.All(x => x.Weight > 0))
            {
                // Runs only when every package has a positive weight, so the division below never
                // divides by zero. If any package has no weight, the package markup fields keep
                // the values ApplyMarkups gave them.
                for (int i = 1; i <= s.Packages.Count; i++)
                {
                    ThisWeight = Common.Common.EnsureDouble(s.Packages[i - 1].Weight);
                    // ThisRatio is the package's share of the total weight. Weights 2 and 1 give
                    // shares of 2/3 and 1/3.
                    ThisRatio = ThisWeight / TotalWeight;
                    double boxCharge = 0;

                    // only apply markups if the profile setting is enabled
                    if (ProfileSettings.EnableBoxTypes && s.Packages[i - 1].BoxType != null)
                    {
                        string boxType = s.Packages[i - 1].BoxType;
                        BoxType bt = ProfileSettings.BoxTypes.Where(x => x.APIKey == boxType).FirstOrDefault();

                        if (bt != null)
                        {
                            boxCharge = bt.Value;
                        }
                    }

                    // The shares come from shipment figures read before the loop. A markup total
                    // of 12 over weights 2 and 1 gives 8 and 4, and a box charge of 1 on the first
                    // package makes its total 9.
                    LastMarkupTotal = Common.Common.EnsureDouble(MarkupTotalCharge * ThisRatio);
                    LastMarkupSpecial = Common.Common.EnsureDouble(MarkupSpecial * ThisRatio);
                    LastMarkupDiscount = Common.Common.EnsureDouble(MarkupDiscount * ThisRatio);
                    LastMarkupBaseCharge = Common.Common.EnsureDouble(MarkupBaseCharge * ThisRatio);
                    BoxTypeTotal += boxCharge;
                    s.Packages[i - 1].MarkupTotal = Math.Round(LastMarkupTotal, 2) + boxCharge;
                    s.Packages[i - 1].MarkupSpecial = Math.Round(LastMarkupSpecial, 2);
                    s.Packages[i - 1].MarkupDiscount = Math.Round(LastMarkupDiscount, 2);
                    s.Packages[i - 1].MarkupBase = Math.Round(LastMarkupBaseCharge, 2);
                }

                double MarkupTotal = s.Packages.Sum(x => x.MarkupTotal);
                // Box charges are subtracted back out, so diff is only the rounding remainder.
                // Spreading 10 over three equal weights gives 3.33 each, the sum is 9.99, and diff
                // is -0.01.
                double diff = MarkupTotal - s.MarkupTotalCharge - BoxTypeTotal;
                if (diff != 0)
                {
                    // The remainder is taken off the first package's base and total, so in the
                    // example above it becomes 3.34 and the package totals again add up to the
                    // shipment figure.
                    s.Packages[0].MarkupBase = Math.Round(s.Packages[0].MarkupBase - diff, 2);
                    s.Packages[0].MarkupTotal = Math.Round(s.Packages[0].MarkupTotal - diff, 2);
                }
            }
        }

        /// <summary>
        /// Computes a marked-up total from the shipment's markup base, special and discount
        /// charges: base + special − discount, then plus that subtotal scaled by MarkupPercentage /
        /// 100 (rounded to cents), then plus MarkupAmount. For example base 100, special 5,
        /// discount 15, no percentage and amount 5 give 95.
        /// </summary>
        public static double GetMarkupTotal(Shipment s)
        {
            double markupTotal = 0;
            try
            {
                markupTotal += s.MarkupBaseCharge;
                markupTotal += s.MarkupSpecialCharge;
                markupTotal -= s.MarkupDiscountCharge;
                // The percentage is applied to the net subtotal after the discount, before the
                // fixed amount is added, so the fixed amount is never scaled.
                markupTotal += Math.Round(markupTotal * (s.MarkupPercentage / 100), 2);
                markupTotal += s.MarkupAmount;
            }
            catch (Exception ex)
            {
                throw new Error(ex.Message, ex, "BLLCore.GetMarkupTotal", "Error calculating markup total", DateTime.Now);
            }
            return Math.Round(markupTotal, 2);
        }

        private static double GetMarkupTotal_Rateshop(Shipment s, RateshopResult rr)
        {
            double markupTotal = 0;
            try
            {
            }
            catch (Exception ex)
            {
                throw new Error(ex.Message, ex, "BLLCore.GetMarkupTotal", "Error calculating markup total", DateTime.Now);
            }
            return markupTotal;
        }
        #endregion

        #region Application Specific Functions

        /// <summary>
        /// Fills in package-level charges from the shipment totals by weight, for both the billed
        /// and the list figures. It returns the same shipment object it was given, changed in
        /// place.
        /// </summary>
        public static Shipment ApportionPackageCharges(Shipment s)
        {
            try
            {
                // Runs only when every package has a positive weight and at least one package has
                // no positive Total, so packages that were all already priced by the carrier are
                // left alone. With an empty Packages list the second test fails and nothing
                // changes.
                if (s.Packages.All(x => x.Weight > 0) && !s.Packages.All(x => x.Total > 0))
                {
                    int count = s.Packages.Count;
                    double totalWeight = s.Packages.Sum(x => x.Weight);
                    double TotalCharge = s.TotalCharge;
                    double SpecialCharge = s.SpecialCharge;
                    double DiscountCharge = s.DiscountCharge;
                    double BaseCharge = s.BaseCharge;
                    double ListTotalCharge = s.ListTotalCharge;
                    double ListSpecialCharge = s.ListSpecialCharge;
                    double ListDiscountCharge = s.ListDiscountCharge;
                    double ListBaseCharge = s.ListBaseCharge;


                    for (int i = 0; i < count; i++)
                    {
                        double ThisWeight = s.Packages[i].Weight;
                        double ThisRatio = ThisWeight / totalWeight;
                        // Each figure is rounded to cents on its own with no remainder adjustment.
                        // A TotalCharge of 30 over weights 10 and 5 gives 20 and 10, but 10 over
                        // three equal weights gives 3.33 each.
                        double TotalP = Math.Round(TotalCharge * ThisRatio, 2);
                        double SpecP = Math.Round(SpecialCharge * ThisRatio, 2);
                        double DiscP = Math.Round(DiscountCharge * ThisRatio, 2);
                        double BaseP = Math.Round(BaseCharge * ThisRatio, 2);

                        double ListTotalP = Math.Round(ListTotalCharge * ThisRatio, 2);
                        double ListSpecP = Math.Round(ListSpecialCharge * ThisRatio, 2);
                        double ListDiscP = Math.Round(ListDiscountCharge * ThisRatio, 2);
                        double ListBaseP = Math.Round(ListBaseCharge * ThisRatio, 2);

                        s.Packages[i].Base = BaseP;
                        s.Packages[i].Total = TotalP;
                        s.Packages[i].Special = SpecP;
                        s.Packages[i].Discount = DiscP;

                        s.Packages[i].ListBase = ListBaseP;
                        s.Packages[i].ListTotal = ListTotalP;
                        s.Packages[i].ListSpecial = ListSpecP;
                        s.Packages[i].ListDiscount = ListDiscP;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Error(ex.Message, ex, "BLL.ApportionPackageWeights", "Exception setting package level charges", DateTime.Now);
            }

            return s;
        }

        #endregion

        #region Langauge Translations & Reflection Functions

        /// <summary>
        /// Fills gaps in loadedObj from defaultObj, matching properties by name and recursing into
        /// nested objects, and returns loadedObj. Strings and numbers that are empty or zero in the
        /// loaded object take the default's value, and nested objects that are null take a JSON
        /// copy of the default's object.
        /// </summary>
        public static object CheckPropertiesAgainstDefaults(object loadedObj, object defaultObj)
        {
            List<PropertyInfo> defaultObjProperties = defaultObj.GetType().GetProperties().ToList();
            List<PropertyInfo> loadedObjProperties = loadedObj.GetType().GetProperties().ToList();

            foreach (PropertyInfo p in defaultObjProperties)
            {
                try
                {
                    // Types outside the core library's module, meaning the project's own classes,
                    // are handled as nested objects. Everything from the same module as object
                    // reaches the else branch, where only string and the four numeric types are
                    // acted on and others such as DateTime or bool are left as loaded.
                    if (p.PropertyType.Module != typeof(object).Module)
                    {
                        dynamic loadedObj_value = loadedObj.GetType().GetProperty(p.Name).GetValue(loadedObj, null);
                        dynamic defaultObj_value = p.GetValue(defaultObj, null);

                        if (loadedObj_value != null && defaultObj_value != null)
                        {
                            // The recursion changes the nested loaded object in place; its return
                            // value only updates the local variable.
                            loadedObj_value = CheckPropertiesAgainstDefaults(loadedObj_value, defaultObj_value);
                        }
                        else if (defaultObj_value != null && loadedObj_value == null)
                        {
                            // A missing nested object is replaced with a JSON copy of the default,
                            // so later changes to the loaded object never reach the default
                            // instance.
                            loadedObj.GetType().GetProperty(p.Name).SetValue(loadedObj, MakeCopy(defaultObj_value), null);
                        }
                    }
                    else
                    {
                        // BELOW CODE IS USED FOR STRING TYPES
                        if (p.PropertyType == typeof(string))
                        {
                            string defaultValStr = (p.GetValue(defaultObj, null) ?? "").ToString(); // convert to string
                            dynamic thisPropertyInfo = loadedObjProperties.Where(x => x.Name == p.Name).FirstOrDefault();

                            // A non-empty default string replaces a loaded value that is null or
                            // empty, but a loaded value that is only whitespace is kept, because
                            // its length is not zero.
                            if ((defaultValStr ?? "").Length > 0)
                            {
                                if (thisPropertyInfo != null)
                                {
                                    string valToSet = (thisPropertyInfo.GetValue(loadedObj, null) ?? "").ToString(); // convert to string

                                    if ((valToSet ?? "").Length == 0)
                                        thisPropertyInfo.SetValue(loadedObj, defaultValStr, null);
                                }
                            }
                            else
                            {
                                // When the default string is empty, a null loaded value still
                                // becomes "", so string properties come out non-null. This branch
                                // reads the loaded property without a null check, so loadedObj
                                // must have a property of the same name.
                                string loadedValStr = thisPropertyInfo.GetValue(loadedObj, null);

                                if (loadedValStr == null)
                                    thisPropertyInfo.SetValue(loadedObj, "", null);
                            }
                        } // END IF FOR STRING TYPE

                        // BELOW CODE IS USED FOR NUMERIC TYPES
                        if (p.PropertyType == typeof(int) || p.PropertyType == typeof(double) || p.PropertyType == typeof(float) || p.PropertyType == typeof(long))
                        {
                            double defaultVal = Common.Common.EnsureDouble(p.GetValue(defaultObj, null).ToString());

                            // Numbers are defaulted only when the default is positive and the
                            // loaded value is exactly zero. A default of 5 fills a loaded 0 but
                            // not a loaded -1 or 3.
                            if (defaultVal > 0)
                            {
                                dynamic thisPropertyInfo = loadedObjProperties.Where(x => x.Name == p.Name).FirstOrDefault();

                                if (thisPropertyInfo != null)
                                {
                                    double valToSet = Common.Common.EnsureDouble(thisPropertyInfo.GetValue(loadedObj, null));

                                    if (valToSet == 0)
                                    {
                                        thisPropertyInfo.SetValue(loadedObj, Convert.ChangeType(defaultVal, p.PropertyType), null);
                                    }
                                }
                            }
                        } // END IF FOR NUMERIC TYPE
                    }
                }
                catch (Error ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    throw new Error(ex.Message, ex, "COMMON", "Error checking property against default", DateTime.Now);
                }
            }
            return loadedObj;
        }

        /// <summary>
        /// Writes dictionary values onto the matching properties of defaultObj and returns it. Keys
        /// are matched to property names through the dictionary's own comparer, and properties of
        /// the project's own types, or with no key, keep their current values.
        /// </summary>
        public static object SetObjectPropertiesFromDictionary(object defaultObj, Dictionary<string, string> loadedFields)
        {
            PropertyInfo[] defaultObjProperties = defaultObj.GetType().GetProperties();

            foreach (PropertyInfo p in defaultObjProperties)
            {
                try
                {
                    // Only properties whose types come from the core library are set; nested
                    // project objects are skipped entirely.
                    if (p.PropertyType.Module != typeof(object).Module)
                    {
                        // do nothing
                    }
                    else
                    {
                        if (loadedFields.ContainsKey(p.Name))
                        {
                            if (p.PropertyType == typeof(string))
                            {
                                string defaultValStr = $"{p.GetValue(defaultObj, null) ?? ""}"; // convert to string
                                dynamic loadedStr = loadedFields[p.Name];

                                // An empty or null string in the dictionary does not overwrite the
                                // current value.
                                if (loadedStr != null && loadedStr.Length > 0)
                                {
                                    dynamic thisPropertyInfo = defaultObjProperties.Where(x => x.Name == p.Name).First();
                                    thisPropertyInfo.SetValue(defaultObj, loadedStr);
                                }
                            }

                            // Numeric properties are always overwritten when their key is present,
                            // even with an empty string, which is converted by
                            // Common.EnsureInteger or Common.EnsureDouble. For long and float the
                            // value is converted as a double and then by Convert.ChangeType, so
                            // "12.7" on a long property is stored as 13.
                            if (p.PropertyType == typeof(int) || p.PropertyType == typeof(double) || p.PropertyType == typeof(float) || p.PropertyType == typeof(long))
                            {
                                double defaultVal = Common.Common.EnsureDouble(p.GetValue(defaultObj, null));
                                dynamic loadedVal = null;

                                if (p.PropertyType == typeof(int))
                                {
                                    loadedVal = Common.Common.EnsureInteger(loadedFields[p.Name]);
                                }
                                else
                                {
                                    loadedVal = Common.Common.EnsureDouble(loadedFields[p.Name]);
                                }

                                dynamic thisPropertyInfo = defaultObjProperties.Where(x => x.Name == p.Name).First();
                                thisPropertyInfo.SetValue(defaultObj, Convert.ChangeType(loadedVal, p.PropertyType));
                            }

                            if (p.PropertyType == typeof(DateTime) || p.PropertyType == typeof(DateTime?))
                            {
                                string defaultValDateStr = $"{p.GetValue(defaultObj, null) ?? ""}"; // convert to string
                                dynamic loadedValDate = loadedFields[p.Name];
                                DateTime parsedDate = DateTime.Today;

                                // Dates are set only when the text parses under the current
                                // culture. A value that fails to parse leaves the property
                                // unchanged.
                                if (loadedValDate != null && loadedValDate.Length > 0 && DateTime.TryParse(loadedValDate, out parsedDate))
                                {
                                    dynamic thisPropertyInfo = defaultObjProperties.Where(x => x.Name == p.Name).First();
                                    thisPropertyInfo.SetValue(defaultObj, parsedDate);
                                }
                            }

                            // IF FOR BOOL TYPE
                            if (p.PropertyType == typeof(bool))
                            {
                                string loadedStr = loadedFields[p.Name];

                                // Booleans are converted by Common.EnsureBoolean only when the
                                // text is non-empty; an empty value keeps the current setting.
                                if (loadedStr != null && loadedStr.Length > 0)
                                {
                                    bool strVal = Common.Common.EnsureBoolean(loadedStr);
                                    dynamic thisPropertyInfo = defaultObjProperties.Where(x => x.Name == p.Name).First();
                                    thisPropertyInfo.SetValue(defaultObj, strVal);
                                }
                            }
                        }
                    }
                }
                catch (Error ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    throw new Error(ex.Message, ex, "COMMON", "Error setting perperties from dictionary", DateTime.Now);
                }
            }
            return defaultObj;
        }

        /// <summary>
        /// Changes one named property on parentObject according to setType and returns the same
        /// object. The new value is built from the current value and value, then converted to the
        /// property's type: string, Guid, int, double, bool or DateTime. Any other property type
        /// throws.
        /// </summary>
        public static object SetPropertyOnObject(object parentObject, string propertyName, string value, SetType setType = SetType.ToValue)
        {
            var properties = parentObject.GetType().GetProperties();
            // Names must match exactly, including case. A missing property throws before anything
            // is changed.
            var prop = properties.Where(x => x.Name == propertyName).SingleOrDefault();
            if (prop == null) throw new Exception("Unable to find property " + propertyName);
            dynamic set = "";

            Type t = null;
            switch (setType)
            {
                case SetType.ToValue:
                    set = value;
                    break;
                case SetType.Append:
                    // Append reads the current value's string form and adds value after it, so
                    // "AB" with value "C" becomes "ABC". A DateTime ShipDate is read in its
                    // MM/dd/yyyy form.
                    set = GetPropertyFromObject(parentObject, propertyName, out t).ToString() + value;
                    break;
                case SetType.UnAppend:
                    // UnAppend removes every occurrence of value, not just a trailing one, so
                    // "A-B-C" with value "-" becomes "ABC".
                    set = GetPropertyFromObject(parentObject, propertyName, out t).ToString().Replace(value, "");
                    break;
                case SetType.Add:
                    // Arithmetic modes convert both sides through Common.EnsureDouble with 0 as
                    // the second argument, so a current value of 5 and value "2.5" give 7.5 before
                    // the type conversion below.
                    set = Common.Common.EnsureDouble(GetPropertyFromObject(parentObject, propertyName, out t), 0) + Common.Common.EnsureDouble(value, 0);
                    break;
                case SetType.Subtract:
                    set = Common.Common.EnsureDouble(GetPropertyFromObject(parentObject, propertyName, out t), 0) - Common.Common.EnsureDouble(value, 0);
                    break;
                case SetType.Multiply:
                    set = Common.Common.EnsureDouble(GetPropertyFromObject(parentObject, propertyName, out t), 0) * Common.Common.EnsureDouble(value, 0);
                    break;
                case SetType.Divide:
                    // This is double division, so a divisor of 0 gives infinity or NaN instead of
                    // an exception, and that result is then passed to the type conversion.
                    set = Common.Common.EnsureDouble(GetPropertyFromObject(parentObject, propertyName, out t), 0) / Common.Common.EnsureDouble(value, 0);
                    break;
            }

            // The property type, not setType, decides how the result is stored. For example,
            // Append on an int property stores the concatenated text converted through
            // Common.EnsureInteger.
            if (prop.PropertyType == typeof(string))
            {
                prop.SetValue(parentObject, set.ToString());
            }
            else if (prop.PropertyType == typeof(Guid))
            {
                Guid guid;
                // Guid and DateTime values that do not parse are skipped without an error, so the
                // property keeps its old value.
                var success = Guid.TryParse(set.ToString(), out guid);
                if (success)
                    prop.SetValue(parentObject, guid);
            }
            else if (prop.PropertyType == typeof(int))
            {
                // Int, double and bool conversions use the Common helpers with 0 or false as the
                // second argument.
                int val = Common.Common.EnsureInteger(set, 0);
                prop.SetValue(parentObject, val);
            }
            else if (prop.PropertyType == typeof(double))
            {
                double val = Common.Common.EnsureDouble(set, 0);
                prop.SetValue(parentObject, val);
            }
            else if (prop.PropertyType == typeof(bool))
            {
                bool val = Common.Common.EnsureBoolean(set, false);
                prop.SetValue(parentObject, val);
            }
            else if (prop.PropertyType == typeof(DateTime))
            {
                DateTime val;
                if (DateTime.TryParse(set.ToString(), out val))
                    prop.SetValue(parentObject, val);
            }
            else
            {
                // Any type without a branch above, such as decimal or a nullable type, raises an
                // exception after the value has been computed but before anything is written.
                throw new Exception("Object Type " + prop.PropertyType.ToString() + " not supported for this function");
            }
            return parentObject;
        }

        /// <summary>
        /// Reads a property by exact name and also reports its declared type. An unknown name
        /// returns "" with dataType set to string, and a null value returns "" while dataType stays
        /// the property's real type. The template functions and SetPropertyOnObject build on this.
        /// </summary>
        public static object GetPropertyFromObject(object parentObject, string propertyName, out Type dataType, object[] index = null)
        {
            var properties = parentObject.GetType().GetProperties();
            var prop = properties.Where(x => x.Name == propertyName).SingleOrDefault();
            dynamic val = "";
            dataType = typeof(string);

            if (prop != null)
            {
                // index is passed to the getter for indexed properties and is null for ordinary
                // ones.
                val = prop.GetValue(parentObject, index) ?? "";
                dataType = prop.PropertyType;
            }

            if (dataType == typeof(DateTime))
            {
                // Only a non-nullable DateTime property named ShipDate is formatted as text. In
                // the MM/dd/yyyy pattern "/" stands for the current culture's date separator, and
                // other DateTime properties return the DateTime value itself.
                if (propertyName == "ShipDate")
                {
                    val = val.ToString("MM/dd/yyyy");
                }
            }

            return val;
        }

        /// <summary>
        /// Puts a space before each capital letter that follows a lower-case letter or other
        /// non-space, non-capital character, so "ShipDate" becomes "Ship Date". Null or whitespace
        /// input returns an empty string.
        /// </summary>
        public static string AddSpacesToSentence(string text, bool preserveAcronyms)
        {
            if (String.IsNullOrWhiteSpace(text))
            {
                return String.Empty;
            }

            StringBuilder newText = new StringBuilder(text.Length * 2);
            newText.Append(text[0]);

            for (int i = 1; i <= (text.Length - 1); i++)
            {
                if (Char.IsUpper(text[i]))
                {
                    // The second test handles runs of capitals. With preserveAcronyms, "UPSGround"
                    // becomes "UPS Ground" because the space goes before the last capital of the
                    // run when a lower-case letter follows it; without it the result stays
                    // "UPSGround".
                    if ((text[i - 1] != ' ' && !Char.IsUpper(text[i - 1]))
                    || (preserveAcronyms && Char.IsUpper(text[i - 1]) && (i < text.Length - 1) && !Char.IsUpper(text[i + 1])))
                    {
                        newText.Append(' ');
                    }
                }

                newText.Append(text[i]);
            }

            return newText.ToString();
        }

        /// <summary>
        /// Replaces each run of two or more spaces with replace_string and leaves single spaces
        /// alone, so "A  B C" becomes "A-B C". s must be non-null, because it is read before the
        /// try block.
        /// </summary>
        public static string ReplaceSpaces(string s, string replace_string = "-")
        {
            string returnString = s.Replace(" ", "");

            try
            {
                RegexOptions options = RegexOptions.None;
                // The pattern only matches runs of at least two literal space characters; tabs and
                // single spaces are not touched.
                Regex regex = new Regex("[ ]{2,}", options);
                returnString = regex.Replace(s, replace_string);
                regex = null;
            }
            catch (Error ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new Error(ex.Message, ex, "COMMON", "Error replacing spaces", DateTime.Now);
            }

            return returnString;
        }

        /// <summary>
        /// Tests whether ParseValue starts with any entry in a comma-separated list. Both sides are
        /// trimmed and upper-cased, so the match ignores case. A "*" in an entry ends the prefix at
        /// that point, so "ARE_API.*" matches "are_api.ups.ground".
        /// </summary>
        public static bool ServiceIsInList(string ParseList, string ParseValue)
        {
            bool returnBool = false;
            try
            {
                string[] split = ParseList.Trim().ToUpper().Split(',');
                foreach (string split_i in split)
                {

                    int index = split_i.Length;

                    if (split_i.Contains("*")) index = split_i.IndexOf("*");

                    // An entry without "*" is still a prefix test, so "ARE" matches "ARE_LTL.X".
                    // An empty entry, such as one left by a trailing comma, has an empty prefix
                    // and matches every value.
                    string data = split_i.Substring(0, index).Trim();

                    if (ParseValue.Trim().ToUpper().StartsWith(data))
                    {
                        returnBool = true;
                        break;
                    }
                }
            }
            catch (Error ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new Error(ex.Message, ex, "COMMON", "Error finding if service was in list", DateTime.Now);
            }
            return returnBool;
        }

        /// <summary>
        /// Tidies a list of label lines in place. Lines at or above WrapLength are split into
        /// pieces of that length, and then blank lines are moved to the end of the list, or to the
        /// start when BottomUp is true, keeping the order of the non-blank lines.
        /// </summary>
        public static void ConsolidateStringList(ref List<string> stringList, int WrapLength = 0, bool BottomUp = false)
        {
            if (WrapLength > 0)
            {
                for (int i = 0; i <= stringList.Count - 1; i++)
                {
                    // The length test uses the trimmed line but the split uses the raw one.
                    // Because Count grows on each insert, the loop visits the inserted remainder
                    // next, so with WrapLength 5 "ABCDEFGHIJK" becomes "ABCDE", "FGHIJ", "K". A
                    // line exactly 5 long is followed by an inserted empty line.
                    if (stringList[i].Trim().Length >= WrapLength)
                    {
                        string hold = stringList[i];
                        stringList[i] = hold.Substring(0, WrapLength);
                        stringList.Insert(i + 1, hold.Substring(WrapLength));
                    }
                }
            }

            //Consolidate string list
            int count = stringList.Count;
            // count is taken after wrapping, so the passes below cover the inserted lines too.
            // Blank means null, empty or whitespace only, and a blank line that is moved is
            // replaced by "".
            if (!BottomUp)
            {
                // Works like a bubble sort that moves non-blank lines up one slot each time they
                // sit below a blank one. For example "", "A", "", "B" becomes "A", "B", "", "".
                for (int i = 0; i <= count - 2; i++)
                {
                    for (int j = 0; j <= count - i - 2; j++)
                    {
                        if ((stringList[j] ?? "").Trim().Length == 0)
                        {
                            stringList[j] = stringList[j + 1];
                            stringList[j + 1] = "";
                        }
                    }
                }
            }
            else
            {
                // some labels print from the bottom up, so need to consolidate from bottom up (not vice versa)
                for (int i = 0; i <= count - 2; i++)
                {
                    // The mirror pass moves non-blank lines toward the end, so "A", "", "B", ""
                    // becomes "", "", "A", "B", which keeps the text next to the bottom of a label
                    // that prints upward.
                    for (int j = count - 2; j >= i; j += -1)
                    {
                        if ((stringList[j + 1] ?? "").Trim().Length == 0)
                        {
                            stringList[j + 1] = stringList[j];
                            stringList[j] = "";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces each {Name} token with that property of obj, and each {Parent[i].Name} token
        /// with that property of a related object such as a package, address or commodity list
        /// entry. Tokens that cannot be resolved become empty strings. For example "PO {PONumber}"
        /// on a shipment whose PONumber is "123" gives "PO 123".
        /// </summary>
        public static string ReplaceTemplatePlaceholders_BR(string sOrigField, object obj)
        {
            string returnString = "";

            if (sOrigField.Contains("{") && sOrigField.Contains("}"))
            {
                while (sOrigField.Contains("{") && sOrigField.Contains("}"))
                {
                    int iStFind = sOrigField.IndexOf("{");
                    // The closing brace is searched from the opening one. If no "}" follows the
                    // first "{", as in "}{", the loop stops and the rest of the text is returned
                    // unchanged.
                    int iEndFind = sOrigField.IndexOf("}", iStFind) + 1;
                    if (iEndFind == 0)
                        break;

                    // sTrans is the whole token including braces. Because it is later replaced
                    // everywhere with String.Replace, a token that appears several times is
                    // resolved once.
                    string sTrans = sOrigField.Substring(iStFind, iEndFind - iStFind);
                    string sReplace = sTrans.Replace("}", "").Replace("{", "");

                    dynamic objValue = null;
                    Type objType = null;

                    if (sReplace.Contains("."))
                    {
                        dynamic currObj = null;
                        string[] nested = sReplace.Split('.');
                        string parentType = nested[0];
                        // Only the first two dot segments are used: "{ShipTo.City}" reads City
                        // from ShipTo, and in a longer path such as "{A.B.C}" only B is read from
                        // A.
                        sReplace = nested[1];

                        int i = 0;

                        if (parentType.Contains("[") && parentType.Contains("]"))
                        {
                            int iStFind_Type = parentType.IndexOf("[");
                            int iEndFind_Type = parentType.IndexOf("]", iStFind_Type) + 1;

                            string sTrans_Type = parentType.Substring(iStFind_Type, iEndFind_Type - iStFind_Type);

                            // The bracket number chooses the list entry, and negative numbers are
                            // clamped to 0. "{Packages[1].Weight}" reads the second package; with
                            // no brackets the first entry is used.
                            i = Common.Common.EnsureInteger(sTrans_Type.Replace("[", "").Replace("]", ""));

                            if (i < 0)
                                i = 0;

                            parentType = parentType.Substring(0, iStFind_Type);
                        }

                        switch (parentType.ToUpper())
                        {
                            case "SHIPMENT":
                                // Types are compared exactly with GetType(), so a subclass or
                                // proxy of ShipmentPackage takes the else branch and is used as
                                // the shipment itself.
                                if (obj.GetType() == typeof(ShipmentPackage))
                                {
                                    ShipmentPackage pkg = (ShipmentPackage)obj;
                                    currObj = pkg.Shipment;
                                }
                                else
                                {
                                    currObj = obj;
                                }
                                break;
                            case "ORDER":
                                if (obj.GetType() == typeof(OrderPackage))
                                {
                                    OrderPackage pkg = (OrderPackage)obj;
                                    currObj = pkg.Order;
                                }
                                else
                                {
                                    currObj = obj;
                                }
                                break;
                            case "PACKAGES":
                                if (obj.GetType() == typeof(Shipment))
                                {
                                    Shipment shp = (Shipment)obj;
                                    // An index past the end of the list leaves currObj null, and
                                    // the token is then replaced with an empty string. A parent
                                    // name not listed in this switch also leaves currObj null.
                                    if (shp.Packages.Count > i)
                                        currObj = shp.Packages[i];
                                }
                                else if (obj.GetType() == typeof(PackingHeader))
                                {
                                    PackingHeader ph = (PackingHeader)obj;
                                    if (ph.Packages.Count > i)
                                        currObj = ph.Packages[i];
                                }
                                else if (obj.GetType() == typeof(Order))
                                {
                                    Order shp = (Order)obj;
                                    if (shp.Packages.Count > i)
                                        currObj = shp.Packages[i];
                                }
                                break;
                            case "ITEMS":
                                if (obj.GetType() == typeof(ShipmentPackage))
                                {
                                    ShipmentPackage pkg = (ShipmentPackage)obj;
                                    if (pkg.Items.Count > i)
                                        currObj = pkg.Items[i];
                                }
                                else if (obj.GetType() == typeof(PackingPackage))
                                {
                                    PackingPackage pkg = (PackingPackage)obj;
                                    if (pkg.Items.Count > i)
                                        currObj = pkg.Items[i];
                                }
                                else if (obj.GetType() == typeof(OrderPackage))
                                {
                                    OrderPackage pkg = (OrderPackage)obj;
                                    if (pkg.Items.Count > i)
                                        currObj = pkg.Items[i];
                                }
                                break;
                            case "LTLCOMMODITIES":
                                if (obj.GetType() == typeof(Shipment))
                                {
                                    Shipment shp = (Shipment)obj;
                                    if (shp.LTLCommodities.Count > i)
                                        currObj = shp.LTLCommodities[i];
                                }
                                else if (obj.GetType() == typeof(Order))
                                {
                                    Order shp = (Order)obj;
                                    if (shp.LTLCommodities.Count > i)
                                        currObj = shp.LTLCommodities[i];
                                }
                                break;
                            case "INTLCOMMODITIES":
                                if (obj.GetType() == typeof(Shipment))
                                {
                                    Shipment shp = (Shipment)obj;
                                    if (shp.IntlCommodities.Count > i)
                                        currObj = shp.IntlCommodities[i];
                                }
                                else if (obj.GetType() == typeof(Order))
                                {
                                    Order shp = (Order)obj;
                                    if (shp.IntlCommodities.Count > i)
                                        currObj = shp.IntlCommodities[i];
                                }
                                break;
                            case "SHIPTO":
                                if (obj.GetType() == typeof(Shipment))
                                {
                                    Shipment shp = (Shipment)obj;
                                    currObj = shp.ShipTo;
                                }
                                else if (obj.GetType() == typeof(Order))
                                {
                                    Order shp = (Order)obj;
                                    currObj = shp.ShipTo;
                                }
                                break;
                            case "SHIPFROM":
                                if (obj.GetType() == typeof(Shipment))
                                {
                                    Shipment shp = (Shipment)obj;
                                    currObj = shp.ShipFrom;
                                }
                                else if (obj.GetType() == typeof(Order))
                                {
                                    Order shp = (Order)obj;
                                    currObj = shp.ShipFrom;
                                }
                                break;
                            case "BILLTO":
                                if (obj.GetType() == typeof(Shipment))
                                {
                                    Shipment shp = (Shipment)obj;
                                    currObj = shp.BillTo;
                                }
                                else if (obj.GetType() == typeof(Order))
                                {
                                    Order shp = (Order)obj;
                                    currObj = shp.BillTo;
                                }
                                break;
                            case "ORIGIN":
                                if (obj.GetType() == typeof(Shipment))
                                {
                                    Shipment shp = (Shipment)obj;
                                    currObj = shp.Origin;
                                }
                                else if (obj.GetType() == typeof(Order))
                                {
                                    Order shp = (Order)obj;
                                    currObj = shp.Origin;
                                }
                                break;
                        }

                        if (currObj != null)
                            objValue = GetPropertyFromObject(currObj, sReplace, out objType);
                    }
                    else
                        objValue = GetPropertyFromObject(obj, sReplace, out objType);

                    // Every occurrence of the token is replaced, with "" when nothing resolved.
                    // This shortens the text, so each pass of the while loop removes at least one
                    // brace pair.
                    sOrigField = sOrigField.Replace(sTrans, (objValue ?? "").ToString());
                }
            }

            returnString = sOrigField;

            return returnString;
        }

        /// <summary>
        /// Like the two-argument overload, but it follows a dotted path of any length from obj, one
        /// segment at a time, using objType to read SHIPMENT and ITEMS segments and parentIndex to
        /// pick the package whose items are listed. For example "{Shipment.ShipTo.City}" with
        /// objType Package goes from the package to its shipment, to ShipTo, and reads City.
        /// </summary>
        public static string ReplaceTemplatePlaceholders_BR(string sOrigField, object obj, ObjectType objType, int parentIndex = 0)
        {
            string returnString = "";

            if (sOrigField.Contains("{") && sOrigField.Contains("}"))
            {
                while (sOrigField.Contains("{") && sOrigField.Contains("}"))
                {
                    int iStFind = sOrigField.IndexOf("{");
                    int iEndFind = sOrigField.IndexOf("}", iStFind) + 1;
                    if (iEndFind == 0)
                        break;

                    string sTrans = sOrigField.Substring(iStFind, iEndFind - iStFind);
                    string sReplace = sTrans.Replace("}", "").Replace("{", "");

                    dynamic objValue = null;
                    Type sReplaceType = null;

                    if (sReplace.Contains("."))
                    {
                        dynamic currObject = obj;
                        Type currTypeObj;

                        string[] nested = sReplace.Split('.');
                        // The last segment is the property to read; every earlier segment is a
                        // step in the path.
                        sReplace = nested[nested.Length - 1];

                        // Each step starts from the object reached by the previous one. A segment
                        // name not in the switch, such as "{Foo.PONumber}", leaves the current
                        // object unchanged instead of clearing it.
                        for (int j = 0; j < nested.Length - 1; j++)
                        {
                            string parentType = nested[j];
                            int i = 0;

                            if (parentType.Contains("[") && parentType.Contains("]"))
                            {
                                int iStFind_Type = parentType.IndexOf("[");
                                int iEndFind_Type = parentType.IndexOf("]", iStFind_Type) + 1;

                                string sTrans_Type = parentType.Substring(iStFind_Type, iEndFind_Type - iStFind_Type);

                                i = Common.Common.EnsureInteger(sTrans_Type.Replace("[", "").Replace("]", ""));

                                if (i < 0)
                                    i = 0;

                                parentType = parentType.Substring(0, iStFind_Type);
                            }

                            currTypeObj = currObject.GetType();

                            // Entity Framework proxy objects are subclasses generated at run time;
                            // taking the base type once lets the exact type comparisons below
                            // recognise them.
                            if (currTypeObj.Namespace == "System.Data.Entity.DynamicProxies")
                                currTypeObj = currTypeObj.BaseType;

                            switch (parentType.ToUpper())
                            {
                                case "SHIPMENT":
                                    // With objType Package the current object must be a
                                    // ShipmentPackage here, since it is cast without a check. For
                                    // any other objType the segment keeps the current object.
                                    if (objType == ObjectType.Package)
                                    {
                                        ShipmentPackage pkg = (ShipmentPackage)currObject;
                                        currObject = pkg.Shipment;
                                    }
                                    else
                                    {
                                        currObject = currObject;
                                    }
                                    break;
                                case "ORDER":
                                    // ORDER is accepted as a segment name but does not move
                                    // anywhere.
                                    currObject = currObject;
                                    break;
                                case "PACKAGES":
                                    if (currTypeObj == typeof(Shipment))
                                    {
                                        Shipment shp = (Shipment)currObject;
                                        if (shp.Packages.Count > i)
                                            currObject = shp.Packages[i];
                                        else
                                            currObject = null;
                                    }
                                    else if (currTypeObj == typeof(PackingHeader))
                                    {
                                        PackingHeader ph = (PackingHeader)currObject;
                                        if (ph.Packages.Count > i)
                                            currObject = ph.Packages[i];
                                        else
                                            currObject = null;
                                    }
                                    else if (currTypeObj == typeof(Order))
                                    {
                                        Order shp = (Order)currObject;
                                        if (shp.Packages.Count > i)
                                            currObject = shp.Packages[i];
                                        else
                                            currObject = null;
                                    }
                                    break;
                                case "ITEMS":
                                    // ITEMS works only when objType is Package and the current
                                    // object is still the Shipment, PackingHeader or Order.
                                    // parentIndex picks the package and the bracket number picks
                                    // the item, so "{Items[2].Description}" with parentIndex 1
                                    // reads the third item of the second package. parentIndex must
                                    // be inside the package list.
                                    if (objType == ObjectType.Package)
                                    {
                                        if (currTypeObj == typeof(Shipment))
                                        {
                                            Shipment shp = (Shipment)currObject;
                                            ShipmentPackage pkg = shp.Packages[parentIndex];

                                            if (pkg.Items.Count > i)
                                                currObject = pkg.Items[i];
                                            else
                                                currObject = null;
                                        }
                                        else if (currTypeObj == typeof(PackingHeader))
                                        {
                                            PackingHeader ph = (PackingHeader)currObject;
                                            PackingPackage pkg = ph.Packages[parentIndex];

                                            if (pkg.Items.Count > i)
                                                currObject = pkg.Items[i];
                                            else
                                                currObject = null;
                                        }
                                        else if (currTypeObj == typeof(Order))
                                        {
                                            Order shp = (Order)currObject;
                                            OrderPackage pkg = shp.Packages[parentIndex];

                                            if (pkg.Items.Count > i)
                                                currObject = pkg.Items[i];
                                            else
                                                currObject = null;
                                        }
                                    }
                                    break;
                                case "PALLETS":
                                    if (currTypeObj == typeof(Shipment))
                                    {
                                        Shipment shp = (Shipment)currObject;
                                        if (shp.Pallets.Count > i)
                                            currObject = shp.Pallets[i];
                                        else
                                            currObject = null;
                                    }
                                    break;
                                case "LTLCOMMODITIES":
                                    if (currTypeObj == typeof(Shipment))
                                    {
                                        Shipment shp = (Shipment)currObject;
                                        if (shp.LTLCommodities.Count > i)
                                            currObject = shp.LTLCommodities[i];
                                        else
                                            currObject = null;
                                    }
                                    else if (currTypeObj == typeof(Order))
                                    {
                                        Order shp = (Order)currObject;
                                        if (shp.LTLCommodities.Count > i)
                                            currObject = shp.LTLCommodities[i];
                                        else
                                            currObject = null;
                                    }
                                    break;
                                case "INTLCOMMODITIES":
                                    if (currTypeObj == typeof(Shipment))
                                    {
                                        Shipment shp = (Shipment)currObject;
                                        if (shp.IntlCommodities.Count > i)
                                            currObject = shp.IntlCommodities[i];
                                        else
                                            currObject = null;
                                    }
                                    else if (currTypeObj == typeof(Order))
                                    {
                                        Order shp = (Order)currObject;
                                        if (shp.IntlCommodities.Count > i)
                                            currObject = shp.IntlCommodities[i];
                                        else
                                            currObject = null;
                                    }
                                    break;
                                case "SHIPTO":
                                    if (currTypeObj == typeof(Shipment))
                                    {
                                        Shipment shp = (Shipment)currObject;
                                        currObject = shp.ShipTo;
                                    }
                                    else if (currTypeObj == typeof(Order))
                                    {
                                        Order shp = (Order)currObject;
                                        currObject = shp.ShipTo;
                                    }
                                    break;
                                case "SHIPFROM":
                                    if (currTypeObj == typeof(Shipment))
                                    {
                                        Shipment shp = (Shipment)currObject;
                                        currObject = shp.ShipFrom;
                                    }
                                    else if (currTypeObj == typeof(Order))
                                    {
                                        Order shp = (Order)currObject;
                                        currObject = shp.ShipFrom;
                                    }
                                    break;
                                case "BILLTO":
                                    if (currTypeObj == typeof(Shipment))
                                    {
                                        Shipment shp = (Shipment)currObject;
                                        currObject = shp.BillTo;
                                    }
                                    else if (currTypeObj == typeof(Order))
                                    {
                                        Order shp = (Order)currObject;
                                        currObject = shp.BillTo;
                                    }
                                    break;
                                case "ORIGIN":
                                    if (currTypeObj == typeof(Shipment))
                                    {
                                        Shipment shp = (Shipment)currObject;
                                        currObject = shp.Origin;
                                    }
                                    else if (currTypeObj == typeof(Order))
                                    {
                                        Order shp = (Order)currObject;
                                        currObject = shp.Origin;
                                    }
                                    break;
                            }
                        }

                        // When the last step gives null, for example an index past the end, the
                        // token is replaced with an empty string.
                        if (currObject != null)
                            objValue = GetPropertyFromObject(currObject, sReplace, out sReplaceType);
                    }
                    else
                        objValue = GetPropertyFromObject(obj, sReplace, out sReplaceType);

                    sOrigField = sOrigField.Replace(sTrans, (objValue ?? "").ToString());
                }
            }

            returnString = sOrigField;

            return returnString;
        }

        #endregion

        #region Functions to format/change text/numbers/data types

        /// <summary>
        /// Removes every character that is not an ASCII letter or digit, so "A-1 b" becomes "A1b".
        /// Accented letters are removed too, and the input must be non-null.
        /// </summary>
        public static string RemoveNonAlphanumeric(string sInput)
        {
            var reg = new Regex("[^A-Za-z0-9]+");
            string sReturn = reg.Replace(sInput, "");
            return sReturn;
        }

        /// <summary>
        /// Computes a weight-3 mod-10 check digit over a string of digits after trimming. Worked
        /// example for "1234": positions 1 and 3 give (1+3)×3 = 12, positions 2 and 4 give 2+4 = 6,
        /// the sum 18 ends in 8, and the check digit is 10−8 = 2.
        /// </summary>
        public static int Mod10CheckDigit(string Barcode)
        {
            int i = 0;
            int checknum = 0;
            int checkhold = 0;
            string checkans = "";

            Barcode = Barcode.Trim();

            // First step is to add all the DIGITS in the odd positions (for example 1st, 3rd, 5th ect)
            // So for example, below we are adding the 1st, 3rd, 5th, 7th, 9th, 11th, 13th, 15th and 17th digits
            checknum = 0;
            // Every character must be a digit; int.Parse throws on anything else, including inner
            // spaces.
            for (i = 0; i <= Barcode.Length - 1; i += 2)
            {
                checknum += int.Parse(Barcode.Substring(i, 1));
            }

            //First step also (see Is there an issue with the UPU's standard S10 check digit calculation method?) 
            // Is to multiply this figure (see total above) by THREE
            checknum *= 3;

            //Second step is to add all the DIGITS in the even positions (for example 2nd, 4th, 6th ect) 
            // So for example, below we are adding the 2nd, 4th, 6th, 8th, 10th, 12th, 14th, 16th and 18th digits
            checkhold = 0;
            i = 0;
            i = 1;
            for (; i <= Barcode.Length - 1; i += 2)
            {
                checkhold += int.Parse(Barcode.Substring(i, 1));
            }

            //Third steps is to add the number from above to the number before (number A) 
            // The multiple by THREE that was calculated early in the first step (number B).
            checkans = (checknum + checkhold).ToString();

            // Now in this, the last digit is important and is what will be used in the final step.
            // and this digit is used to carry out one last and final calculation

            int checkhold2 = int.Parse(checkans.Substring(checkans.Length - 1));
            // A sum ending in 0 gives a check digit of 0, not 10, so the result is always in 0 to
            // 9.
            int checkfinal = 10 - (checkhold2 == 0 ? 10 : checkhold2); // If 0 default to 10, if not 0, or NULL it does not matter

            return checkfinal;
        }

        /// <summary>
        /// Implements the modulus 10 check digit algorithm, used mostly by the UPU on serial numbers / barcodes
        /// </summary>
        /// <param name="Barcode">Serial/Barcode to get check digit from</param>
        /// <param name="multiplier">
        /// Value to use as the weighted multiplier in the check alogrithm. This function is used in the HELPERS class
        /// above, but the multiplier portion is hardcoded. this function improves on it by allowing you to use a multiplier
        /// other than hardcoded. If you do not change anything here, the same logic will apply
        /// </param>
        /// <param name="reverse">
        /// Standard logic here is to traverse the string from left 2 right, starting on the left, digit is odd = allowed to the weighted multiplier,
        /// digit is even = no multiplier. This function allows you to traverse the digits right 2 left.
        /// </param>
        /// <returns></returns>
        public static int Mod10CheckDigit_Dynamic(string Barcode, int multiplier = 3, bool reverse = false)
        {
            int i = 0;
            int checknum = 0;
            int checkhold = 0;
            string checkans = "";

            Barcode = Barcode.Trim();

            // add this logic to be able to read the string backwards...some postal regulations
            // require traversing the string backwards (starting 3 rather than starting 1)
            if (reverse)
            {
                // Reversing the string means weighting starts from the right-most character. For
                // "1234" the reversed "4321" gives (4+2)×3 = 18 plus 3+1 = 4, a sum of 22.
                char[] charArray = Barcode.ToCharArray();
                Array.Reverse(charArray);
                Barcode = new string(charArray);
            }

            // First step is to add all the DIGITS in the odd positions (for example 1st, 3rd, 5th ect)
            // So for example, below we are adding the 1st, 3rd, 5th, 7th, 9th, 11th, 13th, 15th and 17th digits
            checknum = 0;
            for (i = 0; i <= Barcode.Length - 1; i += 2)
            {
                checknum += int.Parse(Barcode.Substring(i, 1));
            }

            //First step also (see Is there an issue with the UPU's standard S10 check digit calculation method?) 
            // Is to multiply this figure (see total above) by THREE
            checknum *= multiplier;

            //Second step is to add all the DIGITS in the even positions (for example 2nd, 4th, 6th ect) 
            // So for example, below we are adding the 2nd, 4th, 6th, 8th, 10th, 12th, 14th, 16th and 18th digits
            checkhold = 0;
            i = 0;
            i = 1;
            for (; i <= Barcode.Length - 1; i += 2)
            {
                checkhold += int.Parse(Barcode.Substring(i, 1));
            }

            //Third steps is to add the number from above to the number before (number A) 
            // The multiple by THREE that was calculated early in the first step (number B).
            checkans = (checknum + checkhold).ToString();

            // Now in this, the last digit is important and is what will be used in the final step.
            // and this digit is used to carry out one last and final calculation

            int checkfinal = 0;

            int checkhold2 = int.Parse(checkans.Substring(checkans.Length - 1));
            // The reverse mode returns the last digit of the sum itself rather than its
            // complement, so the "1234" example above returns 2 because 22 ends in 2.
            if (!reverse)
                checkfinal = 10 - (checkhold2 == 0 ? 10 : checkhold2); // If 0 default to 10, if not 0, or NULL it does not matter
            else
                checkfinal = checkhold2;

            return checkfinal;
        }

        /// <summary>
        /// A service counts as LTL when it is in the profile's LTL list and not in its parcel list,
        /// or when a rate shop with that API key is shown in the "LTL" list. All comparisons are
        /// exact and case-sensitive.
        /// </summary>
        public static bool CheckIfLTL(string servicecode, Profile ProfileSettings)
        {
            return (ProfileSettings.LTLServices.Any(x => x.ServiceCode == servicecode) &&
                   !ProfileSettings.ParcelServices.Any(x => x.ServiceCode == servicecode)) ||
                   ProfileSettings.Rateshops.Any(x => x.APIKey == servicecode && x.DisplayInList == "LTL");
        }

        /// <summary>
        /// Returns the provider part of a dotted service code. "ARE_API.UPS.GROUND" gives "UPS",
        /// "ARE_API.ARE.GROUND" gives "GROUND", and "ARE_LTL.CARRIER.X" gives "CARRIER". Any other
        /// first segment returns "".
        /// </summary>
        public static string GetProviderEngineFromService(string id)
        {
            string retService = "";

            // PIECES OF API KEYS
            string sKeyS = id;

            string[] sKeys;

            sKeys = sKeyS.Split('.');
            string sType = sKeys[0];

            switch (sType)
            {
                case "ARE_API":
                case "ARE_ENG":
                    // The first segment is matched with case, but the second is compared in upper
                    // case, so "ARE_API.are.X" also skips to the third segment. The code must have
                    // enough segments for the index read, or it throws.
                    if (sKeys[1].ToUpper() == "ARE")
                    {
                        switch (sType)
                        {
                            case "ARE_API":
                                retService = sKeys[2];
                                break;
                            case "ARE_ENG":
                                retService = sKeys[2];
                                break;
                        }
                    }
                    else
                    {
                        retService = sKeys[1];
                    }
                    break;

                case "ARE_LTL":
                    retService = sKeys[1];
                    break;
            }

            return retService;
        }

        /// <summary>
        /// Extracts the engine (E), carrier (C), service (S) or engine.carrier (EC) part of a
        /// service code after upper-casing it. For example "are_api.ups.ground" with "EC" gives
        /// "ARE_API.UPS". An unknown part_format returns service_code unchanged, in its original
        /// case.
        /// </summary>
        public static string GetEngineCarrierServicePartFromServiceCode(string service_code, string part_format)
        {
            string retKey = service_code;

            try
            {
                string[] ks = service_code.ToUpper().Split('.');

                // Only three- or four-part codes are accepted; anything else throws an Error
                // before a part is chosen.
                if (ks.Count() != 3 && ks.Count() != 4)
                {
                    Exception ex = new Exception($"3 parts joined by '.' required. '{service_code}' does not meet this requirement.");
                    throw new Error(ex.Message, ex, "COMMON", "Error getting Engine/Carrier from service", DateTime.Now);
                }

                // determine the provider and type of rating engine
                string e = "";
                string c = "";
                string s = "";
                switch (ks.Count())
                {
                    case 3:
                        e = ks[0];
                        c = ks[1];
                        s = ks[2];
                        break;
                    // In a four-part code the second segment is skipped, so
                    // "ARE_API.ARE.UPS.GROUND" has carrier "UPS" and service "GROUND".
                    case 4:
                        e = ks[0];
                        c = ks[2];
                        s = ks[3];
                        break;
                }

                switch (part_format.ToUpper())
                {
                    case "E":
                        retKey = e;
                        break;
                    case "C":
                        retKey = c;
                        break;
                    case "S":
                        retKey = s;
                        break;
                    case "EC":
                        retKey = $"{e}.{c}";
                        break;
                }
            }
            catch (Error ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new Error(ex.Message, ex, "COMMON", "Error getting Engine/Carrier from service", DateTime.Now);
            }

            return retKey;
        }

        /// <summary>
        /// Parses an "LxWxH" string into the three ref outputs and returns retVal. The outputs are
        /// reset to 0 first, so an empty or malformed string leaves all three at 0 without an
        /// error.
        /// </summary>
        public static double DimensionsParse(string dimensions_string, ref double return_length, ref double return_width, ref double return_height, bool return_ceiling = false)
        {
            double retVal = 0;
            try
            {
                return_length = 0;
                return_width = 0;
                return_height = 0;

                if ((dimensions_string ?? "").Length > 0)
                {
                    dimensions_string = dimensions_string.Replace(" ", "");
                    dimensions_string = dimensions_string.ToUpper();

                    // Spaces are removed and the text upper-cased before splitting on "X", so "10
                    // x 12x 8.5" gives 10, 12 and 8.5. Any count other than three parts leaves all
                    // three at 0, and each part goes through Common.EnsureDouble with 0 as its
                    // second argument.
                    string[] a = dimensions_string.Split('X');
                    double[] b = new double[3];

                    if (a.Length == 3)
                    {
                        b[0] = Common.Common.EnsureDouble(a[0], 0);
                        b[1] = Common.Common.EnsureDouble(a[1], 0);
                        b[2] = Common.Common.EnsureDouble(a[2], 0);

                        // Ceiling rounds each side up on its own, so 8.5 becomes 9 and 12.01
                        // becomes 13.
                        if (return_ceiling)
                        {
                            b[0] = Math.Ceiling(b[0]);
                            b[1] = Math.Ceiling(b[1]);
                            b[2] = Math.Ceiling(b[2]);
                        }

                        return_length = b[0];
                        return_width = b[1];
                        return_height = b[2];
                    }
                    else
                    {
                        // if this occurse, no dimensions on a non-empty string, aka exceptionu
                    }
                }
                else
                {
                    // no dimensions string, this is fine (not ever package is going to have a dim string)
                }
            }
            catch (Error ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new Error(ex.Message, ex, "COMMON", "Error parsing dimensions", DateTime.Now);
            }

            return retVal;
        }

        /// <summary>
        /// resturns the girth of a dimensions string
        /// </summary>
        /// <param name="dims"></param>
        /// <returns></returns>
        public static double GetGirth(string dims)
        {
            double l = 0;
            double w = 0;
            double h = 0;
            DimensionsParse(dims, ref l, ref w, ref h);

            // Girth is length plus twice the sum of width and height: "10X12X8" gives 10 +
            // (8+12)×2 = 50. An unparseable string gives 0.
            return l + (h + w) * 2;
        }

        /// <summary>
        /// Normalises a dimensions string to "LXWXH" form, for example "10x12x8.5" with rounding up
        /// gives "10X12X9". By default the result is "" when any side is 0, which includes every
        /// malformed input.
        /// </summary>
        public static string DimensionsParse(string dimensions_string, bool return_cieling = false, bool ReturnEmptyWhen0 = true)
        {
            string retVal = "";

            try
            {
                double l1 = 0;
                double w1 = 0;
                double h1 = 0;
                DimensionsParse(dimensions_string, ref l1, ref w1, ref h1, return_cieling);
                // The numbers are written with the current culture, so a fractional side may use a
                // comma as its decimal separator.
                retVal = $"{ l1}X{w1}X{h1}";
                if (ReturnEmptyWhen0)
                {
                    // Turning ReturnEmptyWhen0 off returns "0X0X0" for a string that could not be
                    // parsed instead of "".
                    if (l1 == 0 | w1 == 0 | h1 == 0)
                        retVal = "";
                }
            }
            catch (Error ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new Error(ex.Message, ex, "COMMON", "Error parsing dimensions", DateTime.Now);
            }

            return retVal;
        }

        /// <summary>
        /// Function to Check Boxes that use boxtypes, and for each box, use the dimensions of the boxtype
        /// </summary>
        /// <param name="s"></param>
        /// <param name="ProfileSettings"></param>
        public static void CheckBoxTypeDimensions(ref Shipment s, Profile ProfileSettings)
        {
            // loop through each package
            foreach (ShipmentPackage p in s.Packages)
            {
                // When a package has a box type, that box type's dimensions replace the package's,
                // with APIKey compared ignoring case. An unknown box type leaves the dimensions as
                // they were.
                if ($"{p.BoxType ?? ""}".Length > 0)
                {
                    // let's check to see if the box type is actually a valid box type in profile settings
                    BoxType bt = ProfileSettings.BoxTypes.FirstOrDefault(x => (x.APIKey ?? "").ToUpper() == (p.BoxType ?? "").ToUpper());

                    // if the box type is found, not null
                    if (bt != null)
                        p.Dimensions = bt.Dimensions;
                }
                else if ($"{p.Dimensions ?? ""}".Length > 0)
                {
                    // we check the box types in hand with the dimensions given from customer
                    BoxType bt = ProfileSettings.BoxTypes.FirstOrDefault(x => (x.Dimensions ?? "").ToUpper() == (p.Dimensions ?? "").ToUpper());

                    // Going the other way, a package without a box type takes the first profile
                    // box type whose dimensions string matches its own ignoring case. The match is
                    // on the text, so "10X12X8" does not match "10 x 12 x 8".
                    if (bt != null)
                        p.BoxType = bt.APIKey;
                }
            }
        }

        #endregion

        #region Encryption & Decryption

        /// <summary>
        /// The key and IV bytes are the UTF-8 encoding of these two strings, so each must encode to
        /// a length the cipher accepts: 16, 24 or 32 bytes for the key and 16 bytes, the block
        /// size, for the IV. EncryptMsg and DecryptMsg must use the same pair for a round trip.
        /// </summary>
        private static string encKey = "<ENCRYPTION-KEY>";
        private static string encIV = "<ENCRYPTION__IV>";

        /// <summary>
        /// One cipher object serves both methods. Only CreateEncryptor and CreateDecryptor are
        /// called on it, with the key and IV passed in, so its mode and padding stay at the class
        /// defaults of CBC and PKCS7.
        /// </summary>
        private static RijndaelManaged enc = new RijndaelManaged();

        /// <summary>
        /// Reverses EncryptMsg: Base64 text is decoded, decrypted and read back as UTF-8. Text that
        /// is not valid Base64, or that was made with a different key or IV, raises an exception
        /// instead of returning text.
        /// </summary>
        public static string DecryptMsg(string encryptedMsg)
        {
            byte[] key = UTF8Encoding.UTF8.GetBytes(encKey);
            byte[] iv = UTF8Encoding.UTF8.GetBytes(encIV);

            var decryptor = enc.CreateDecryptor(key, iv);
            MemoryStream msDecrypt = new MemoryStream();

            var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write);
            // The Base64 text is decoded twice, once for the bytes and once for their length; both
            // give the same array.
            csDecrypt.Write(Convert.FromBase64String(encryptedMsg), 0, Convert.FromBase64String(encryptedMsg).Length);

            // FlushFinalBlock processes the last block and checks the padding, so the output is
            // complete only after this call.
            csDecrypt.FlushFinalBlock();

            csDecrypt.Close();
            msDecrypt.Close();

            // ToArray still works after the stream is closed, which is why the bytes are read
            // after Close.
            return UTF8Encoding.UTF8.GetString(msDecrypt.ToArray());
        }

        /// <summary>
        /// Encrypts the UTF-8 bytes of msg with the shared key and IV and returns Base64 text.
        /// Because the IV is fixed, the same message always gives the same output, and DecryptMsg
        /// recovers it exactly.
        /// </summary>
        public static string EncryptMsg(string msg)
        {
            byte[] key = UTF8Encoding.UTF8.GetBytes(encKey);
            byte[] iv = UTF8Encoding.UTF8.GetBytes(encIV);

            var encryptor = enc.CreateEncryptor(key, iv);
            MemoryStream msEncrypt = new MemoryStream();

            var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
            csEncrypt.Write(UTF8Encoding.UTF8.GetBytes(msg), 0, UTF8Encoding.UTF8.GetBytes(msg).Length);

            csEncrypt.FlushFinalBlock();

            csEncrypt.Close();
            msEncrypt.Close();

            return Convert.ToBase64String(msEncrypt.ToArray());
        }

        #endregion

        #region Translation Functions

        /// <summary>
        /// Returns a new element tree in which every element name keeps only its local name,
        /// dropping namespaces. Leaf elements keep their text and all their attributes; elements
        /// with children keep only the rebuilt children, so their attributes and any text between
        /// child elements are not carried over.
        /// </summary>
        public static XElement RemoveAllNamespaces(XElement xmlDocument)
        {
            // A leaf is an element with no child elements; its Value is its full text content.
            if (!xmlDocument.HasElements)
            {
                XElement xElement = new XElement(xmlDocument.Name.LocalName);
                xElement.Value = xmlDocument.Value;

                foreach (XAttribute attribute in xmlDocument.Attributes())
                    xElement.Add(attribute);

                return xElement;
            }

            // The recursion rebuilds each child the same way, so the whole subtree is copied and
            // the input tree is left unchanged.
            return new XElement(xmlDocument.Name.LocalName, xmlDocument.Elements().Select(el => RemoveAllNamespaces(el)));
        }

        /// <summary>
        /// Converts a country code through the profile's country translation table, and then the
        /// client's if the profile has no match. It returns the translated Country as stored, or
        /// the upper-cased input when neither table matches; null input returns "".
        /// </summary>
        public static string TranslateCountryCode(string inCountry, Client ClientSettings, Profile ProfileSettings)
        {
            string hostCountry = (inCountry ?? "").ToUpper();

            // Host codes are compared in upper case and null entries are skipped. The first
            // matching entry wins, so with duplicate host codes only the first is used.
            CountryTranslation found = ProfileSettings.CountryTranslations.Where(x => (x.HostCountryCode != null && x.HostCountryCode.ToUpper() == hostCountry)).FirstOrDefault();

            if (found == null)
                found = ClientSettings.CountryTranslations.Where(x => (x.HostCountryCode != null && x.HostCountryCode.ToUpper() == hostCountry)).FirstOrDefault();

            // If the profile maps "UK" to "GB", for example, then "uk" returns "GB" even when the
            // client table maps it differently, because the profile is searched first.
            if (found != null)
                hostCountry = found.Country;

            return hostCountry;
        }

        /// <summary>
        /// Splits one CSV line into fields. Commas inside double quotes do not split, and a field
        /// that starts with a quote loses its outer quotes and has doubled quotes turned into
        /// single ones. For example a,"b,c","d""e", gives four fields: a, b,c, d"e and an empty
        /// last field.
        /// </summary>
        public static string[] CSVParse(string strLine)
        {
            // This function returns an array containing strings
            string[] ret = new string[] { };
            // Store if field is between " "
            bool inQuote = false;
            // to store the number of the element in the array
            int nbChp = 0;
            // i = counter for the while, posit = position of the last "," + 1
            int i = 0, posit = 0;
            // strtmp = string being added, valstr = char at position i
            string valStr = string.Empty, strTmp = string.Empty;

            // Quick Exit if there is no data to analyse
            if (strLine.Trim().Length == 0)
            {
                // A blank or whitespace-only line returns an empty array; a null line throws here.
                return ret;
            }
            // Add "," at EOL so there is no need to test if EOL
            strLine += ",";
            // Loop all the string
            for (i = 0; i < strLine.Length; i++)
            {
                // Store i character in valstr
                valStr = strLine.Substring(i, 1);
                // Quote tracking only toggles a flag, so a quote in the middle of an unquoted
                // field also stops later commas from splitting until another quote appears.
                switch (valStr) // Check what is it
                {
                    // If this is "
                    case "\"":
                        // inverse the inQuote value
                        inQuote = !inQuote;
                        break;
                    // If this is ,
                    case ",":
                        // check inQuote
                        if (!inQuote)
                        {
                            // resize the result array (only size just above what is needed)
                            Array.Resize(ref ret, nbChp + 1);
                            // only in case that there is data in the field
                            if (i - posit > 0)
                            {
                                // extract the string between the last "," and the new one
                                strTmp = strLine.Substring(posit, i - posit);
                                // check if there is a " at the begining
                                if (strTmp.Substring(0, 1) == "\"")
                                {
                                    // This value is between "", strip them and replace """" by "
                                    ret[nbChp] = strTmp.Substring(1, strTmp.Length - 2).Replace("\"\"", "\"");
                                }
                                else
                                {
                                    // Otherwise a clean copy to the array
                                    ret[nbChp] = strTmp;
                                }
                            }
                            else
                            {
                                // If there is nothing to copy simply clean this array field
                                ret[nbChp] = string.Empty;
                            }
                            // Increase the size of the array
                            nbChp += 1;
                            // Record the position of the "," that is the start of the next element
                            posit = i + 1;
                        }
                        break;
                }
            }
            return ret;
        }


        /// <summary>
        /// Turns a freight terms code into display text: "3PBILL" gives "Third Party", "BCWA" gives
        /// "Collect", and every other value, including null and "BCNA", gives "Prepaid". Matching
        /// is case-sensitive.
        /// </summary>
        public static string GetPlainTextFreightTerms(string terms)
        {
            string retVal = "Prepaid";

            switch (terms)
            {
                case "3PBILL":
                    retVal = "Third Party";
                    break;
                case "BCWA":
                    retVal = "Collect";
                    break;
                case "BCNA":
                    // do nothing, matches default
                    break;
            }

            return retVal;
        }
        #endregion

        #region ToSpacing

        /// <summary>
        /// Extension method that returns an enum value's Description attribute text, or its name
        /// when it has none.
        /// </summary>
        public static string ToStringDescription(this Enum enumValue)
        {
            FieldInfo field = enumValue.GetType().GetField(enumValue.ToString());
            DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            // Only the first Description attribute is used. inherit is false, which has no effect
            // for enum fields.
            return attributes.Length != 0 ? attributes[0].Description : enumValue.ToString();
        }

        #endregion

        #region Application Specific Logic - JSON Parses - Lists

        /// <summary>
        /// Follows InnerException links to the deepest exception and returns it; an exception with
        /// no inner one is returned itself.
        /// </summary>
        public static Exception GetRootException(Exception ex)
        {
            try
            {
                if (ex.InnerException != null)
                    return GetRootException(ex.InnerException);

                return ex;
            }
            catch
            {
                return ex;
            }
        }

        /// <summary>
        /// https://stackoverflow.com/questions/457453/remove-element-of-a-regular-array
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="arr"></param>
        /// <param name="index"></param>
        public static void RemoveAt<T>(ref T[] arr, int index)
        {
            // Builds a new array one element shorter without the element at index and replaces the
            // caller's reference. Other references to the old array still see all its elements.
            // For example {a, b, c} with index 1 becomes {a, c}.
            int upperBound = arr.GetUpperBound(0);
            int lowerBound = arr.GetLowerBound(0);
            if (index < lowerBound || index > upperBound) /*index is not in the array range*/
                throw new ArgumentOutOfRangeException(string.Format("Index must be from {0} to {1}.", lowerBound, upperBound));
            // upperBound − lowerBound is one less than the length for an ordinary zero-based
            // array, which is the size needed after removing one element.
            T[] arrTemp = new T[upperBound - lowerBound]; /*upperBound should be one less than length of array*/
            Array.Copy(arr, 0, arrTemp, 0, index);//copy elements from index 0 : index-1
            Array.Copy(arr, index + 1, arrTemp, index, upperBound - index);//copy elements from index+1 : end
            arr = arrTemp; /*Copy the temp array into original array*/
        }

        /// <summary>
        /// Deep-copies an object by serialising it to JSON and back with Json.NET defaults. Only
        /// members Json.NET serialises are copied, and an object graph that refers back to itself
        /// makes the serialiser throw.
        /// </summary>
        public static T MakeCopy<T>(T obj)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(obj));
        }

        /// <summary>
        /// Extension method that serialises any value with Json.NET, indented when bFormat is true.
        /// </summary>
        public static string ToJSON<T>(this T obj, bool bFormat = false)
        {
            if (bFormat)
                return JsonConvert.SerializeObject(obj, Formatting.Indented);
            else
                return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// Deserialises into the runtime type passed in and casts the result to T, so type must be
        /// T or a subtype of it. JSON "null" gives null.
        /// </summary>
        public static T FromJSON<T>(string json, Type type)
        {
            return (T)JsonConvert.DeserializeObject(json, type);
        }

        /// <summary>
        /// Each top-level array element becomes a string: plain values give their text without
        /// quotes, so ["a",1] gives "a" and "1", and objects or arrays give their JSON. Input that
        /// is not a JSON array throws.
        /// </summary>
        public static List<string> ParseJSONArray(string json)
        {
            return JArray.Parse(json)
            .Select(x => x.ToString())
            .ToList();
        }
        #endregion

        #region CONSOLIDATE SHIPMENTS/PACKING LISTS

        /// <summary>
        /// Picks the candidates that can be combined with the master address: same postal code
        /// after removing punctuation and ignoring case, and a position-by-position Address1
        /// similarity of at least 80 percent. A null master throws; null candidates are skipped.
        /// </summary>
        public static List<ConsolidationAddressVM> CheckForOrdersToConsolidate(Models.BaseClasses.Address masterAdd, List<ConsolidationAddressVM> tempResults)
        {
            List<ConsolidationAddressVM> returnResults = new List<ConsolidationAddressVM>();

            if (masterAdd == null)
                throw new Exception("No master address supplied for consolidation");

            foreach (ConsolidationAddressVM s in tempResults.Cast<ConsolidationAddressVM>())
            {
                if (s != null)
                {
                    // compare zip
                    if (RemoveNonAlphanumeric((s.Zip ?? "").ToUpper()) == RemoveNonAlphanumeric((masterAdd.Zip ?? "").ToUpper()))
                    {
                        // Street lines are compared after removing punctuation and spaces and
                        // lower-casing. "123 Main St" against "123 Main Str" gives "123mainst"
                        // against "123mainstr", a score of 90, so the candidate is kept.
                        if (StringCompare(RemoveNonAlphanumeric(s.Address1).ToLower(), RemoveNonAlphanumeric(masterAdd.Address1).ToLower()) >= 80)
                            returnResults.Add(s);
                    }
                }
            }

            return returnResults;
        }

        /// <summary>
        /// https://stackoverflow.com/questions/6944056/compare-string-similarity
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static double StringCompare(string a, string b)
        {
            // Equal strings score 100 even when both are empty. Otherwise an empty string on
            // either side scores 0.
            if (a == b)
            {
                return 100;
            }

            if (a.Length == 0 || b.Length == 0)
            {
                return 0;
            }

            // maxLen is a double so the division at the end is not integer division.
            double maxLen = a.Length > b.Length ? a.Length : b.Length;
            int minLen = a.Length < b.Length ? a.Length : b.Length;
            int sameCnt = 0;

            // Characters are compared only at the same positions, so one inserted character shifts
            // everything after it: "123mainst" against "12mainst" matches only the first two
            // characters and scores about 22.
            for (int i = 0; i < minLen; i++)
            {
                if (a[i] == b[i])
                {
                    sameCnt++;
                }

            }

            // The score is the share of matching positions in the longer string, from 0 to 100.
            // "123mainst" against "123mainstreet" gives 9 / 13 × 100 ≈ 69.2.
            return sameCnt / maxLen * 100;
        }

        /// <summary>
        /// Appends the available, back-ordered and unpacked items and the packages of one packing
        /// list to another, tagging each with the source order number. The items and packages are
        /// changed and added as they are; nothing is renumbered or copied.
        /// </summary>
        public static void ConsolidatePackingData(ref PackingHeader originalShipment, PackingHeader shipmentToConsolidate)
        {
            // first, the easy ones - commodities, total package count, origin pallet count
            if (shipmentToConsolidate.AvailableItems.Count() > 0)
            {
                for (int i = 0; i < shipmentToConsolidate.AvailableItems.Count(); i++)
                {
                    var sic = shipmentToConsolidate.AvailableItems[i];
                    sic.ItemOrderNumber = shipmentToConsolidate.OrderNumber;
                    originalShipment.AvailableItems.Add(sic);
                }
            }

            if (shipmentToConsolidate.BackorderedItems.Count > 0)
            {
                for (int i = 0; i < shipmentToConsolidate.BackorderedItems.Count(); i++)
                {
                    var sic = shipmentToConsolidate.BackorderedItems[i];
                    sic.ItemOrderNumber = shipmentToConsolidate.OrderNumber;
                    originalShipment.BackorderedItems.Add(sic);
                }
            }

            if (shipmentToConsolidate.UnpackedItems.Count > 0)
            {
                for (int i = 0; i < shipmentToConsolidate.UnpackedItems.Count(); i++)
                {
                    var sic = shipmentToConsolidate.UnpackedItems[i];
                    sic.ItemOrderNumber = shipmentToConsolidate.OrderNumber;
                    originalShipment.UnpackedItems.Add(sic);
                }
            }

            // now bring over the packages, maintain the axle relations

            if (shipmentToConsolidate.Packages.Count() > 0)
            {
                for (int i = 0; i < shipmentToConsolidate.Packages.Count(); i++)
                {
                    // loop through each package in the new shipment
                    PackingPackage p = shipmentToConsolidate.Packages[i];

                    // do not add pallets that do not contain items
                    if (!p.Items.Any())
                        continue;

                    // Packages with no items are skipped before tagging, so only packages with
                    // items are moved, and they are tagged with their order number.
                    p.PackageOrderNumber = shipmentToConsolidate.OrderNumber;
                    
                    originalShipment.Packages.Add(p);
                }
            }
        }

        /// <summary>
        /// Merges one shipment into another: the order is recorded or updated in Orders,
        /// commodities, packages and pallets are appended with their order number set, counts are
        /// updated, and the PO numbers are joined. Box and pallet numbers are not renumbered here,
        /// unlike the list overload below.
        /// </summary>
        public static void ConsolidateShipments(ref Shipment originalShipment, Shipment shipmentToConsolidate)
        {
            //first, add the order number from the consolidated shipment, it's new, so it hasn't been added yet
            ShipmentOrder so = originalShipment.Orders.FirstOrDefault(x => x.OrderNumber == shipmentToConsolidate.OrderNumber);

            // An order already listed is reused rather than added twice; its PO, store name and
            // store number are overwritten with the incoming shipment's values either way.
            if (so == null)
            {
                so = new ShipmentOrder() { OrderNumber = shipmentToConsolidate.OrderNumber };
                originalShipment.Orders.Add(so);
            }

            so.PONumber = shipmentToConsolidate.PONumber;
            so.StoreName = shipmentToConsolidate.StoreName;
            so.StoreNumber = shipmentToConsolidate.StoreNumber;

            // first, the easy ones - commodities, total package count, origin pallet count
            if (shipmentToConsolidate.IntlCommodities.Count() > 0)
            {
                for (int i = 0; i < shipmentToConsolidate.IntlCommodities.Count(); i++)
                {
                    var sic = shipmentToConsolidate.IntlCommodities[i];
                    sic.ItemOrderNumber = shipmentToConsolidate.OrderNumber;
                    originalShipment.IntlCommodities.Add(sic);
                }
            }

            if (shipmentToConsolidate.LTLCommodities.Count > 0)
            {
                for (int i = 0; i < shipmentToConsolidate.LTLCommodities.Count(); i++)
                {
                    var sic = shipmentToConsolidate.LTLCommodities[i];
                    sic.ItemOrderNumber = shipmentToConsolidate.OrderNumber;
                    originalShipment.LTLCommodities.Add(sic);
                }
            }

            // now bring over the packages, maintain the axle relations

            if (shipmentToConsolidate.Packages.Count() > 0)
            {
                for (int i = 0; i < shipmentToConsolidate.Packages.Count(); i++)
                {
                    // loop through each package in the new shipment
                    ShipmentPackage p = shipmentToConsolidate.Packages[i];
                    p.PackageOrderNumber = shipmentToConsolidate.OrderNumber;

                    originalShipment.Packages.Add(p);
                }
            }

            // add the pallets, we'll need to repair the box ID axels
            if (shipmentToConsolidate.Pallets.Count() > 0)
            {
                for (int i = 0; i < shipmentToConsolidate.Pallets.Count(); i++)
                {
                    Pallet p = shipmentToConsolidate.Pallets[i];
                    p.PalletOrderNumber = shipmentToConsolidate.OrderNumber;

                    originalShipment.Pallets.Add(p);
                }
            }

            // The package count is recomputed from the merged list, but the pallet count is added
            // from the incoming shipment's own TotalPalletCount.
            if (originalShipment.Packages.Count() > 0)
                originalShipment.TotalPackageCount = originalShipment.Packages.Count();

            if (shipmentToConsolidate.TotalPalletCount > 0)
                originalShipment.TotalPalletCount += shipmentToConsolidate.TotalPalletCount;

            // next, combine the PO Numbers
            if ((originalShipment.PONumber ?? "").Length > 0 && ((shipmentToConsolidate.PONumber ?? "").Length > 0))
                originalShipment.PONumber += "/";
            // PO numbers are joined with "/" only when both are non-empty, so "A" and "B" give
            // "A/B", and an empty original simply takes "B".
            originalShipment.PONumber += shipmentToConsolidate.PONumber;
        }

        /// <summary>
        /// Merges a list of shipments into its first one and returns it in a ShipmentResultsVM.
        /// Later shipments' commodities, packages, pallets and orders are appended with their order
        /// numbers, packages and pallets are numbered in sequence, and the box and pallet counts
        /// are set on every entry. The first shipment is changed in place.
        /// </summary>
        public static ShipmentResultsVM ConsolidateShipments(List<Shipment> shipmentsToConsolidate)
        {
            ShipmentResultsVM returnResult = new ShipmentResultsVM();

            try
            {
                // An empty list makes First throw, which the catch below turns into a result with
                // one error and no shipment.
                Shipment masterShipment = shipmentsToConsolidate.First();

                for (int j = 1; j < shipmentsToConsolidate.Count; j++)
                {
                    // loop through each shipment to consolidate into the master shipment
                    Shipment s = shipmentsToConsolidate[j];

                    if (s.IntlCommodities.Count() > 0)
                    {
                        for (int i = 0; i < s.IntlCommodities.Count(); i++)
                        {
                            var sic = s.IntlCommodities[i];
                            sic.ItemOrderNumber = s.OrderNumber;
                            masterShipment.IntlCommodities.Add(sic);
                        }
                    }

                    if (s.LTLCommodities.Count > 0)
                    {
                        for (int i = 0; i < s.LTLCommodities.Count(); i++)
                        {
                            var ltlCom = s.LTLCommodities[i];
                            ltlCom.ItemOrderNumber = s.OrderNumber;
                            masterShipment.LTLCommodities.Add(ltlCom);
                        }
                    }

                    if (s.Packages.Count() > 0)
                    {
                        // The pallet offset is the master's pallet count before this shipment's
                        // pallets are appended; it stays 0 when this shipment has no pallets.
                        int existingPalletCount = 0;
                        if (s.Pallets.Any())
                            existingPalletCount = masterShipment.Pallets.Count();

                        for (int i = 0; i < s.Packages.Count(); i++)
                        {
                            // loop through each package in the new shipment
                            ShipmentPackage p = s.Packages[i];
                            p.PackageOrderNumber = s.OrderNumber;
                            // BoxN continues from the master's current package count, so three
                            // master packages make the next incoming package box 4. The master's
                            // own packages keep their numbers.
                            p.BoxN = masterShipment.Packages.Count() + 1;

                            // Shifting PalletNumber by the same offset that the pallets get below
                            // keeps each package linked to its pallet. With two master pallets, an
                            // incoming package on pallet 1 moves to pallet 3, which is the new
                            // number of that shipment's first pallet.
                            if (p.PalletNumber > 0)
                                p.PalletNumber = p.PalletNumber + existingPalletCount;

                            masterShipment.Packages.Add(p);
                        }
                    }

                    if (s.Pallets.Count() > 0)
                    {
                        for (int i = 0; i < s.Pallets.Count(); i++)
                        {
                            Pallet p = s.Pallets[i];
                            p.PalletOrderNumber = s.OrderNumber;
                            // Pallets are renumbered in the order they are appended, which matches
                            // the package offset only when the incoming pallets were numbered 1,
                            // 2, … in list order.
                            p.PalletN = masterShipment.Pallets.Count() + 1;

                            masterShipment.Pallets.Add(p);
                        }
                    }

                    masterShipment.Orders.AddRange(s.Orders);
                }

                if (masterShipment.Packages.Count() > 0)
                    masterShipment.TotalPackageCount = masterShipment.Packages.Count();

                if (masterShipment.Pallets.Count() > 0)
                    masterShipment.TotalPalletCount = masterShipment.Pallets.Count();

                // Every pallet and package gets the final totals as its M count, so a merged
                // shipment with five packages reads box n of 5 on each one.
                masterShipment.Pallets.ForEach(x => x.PalletM = masterShipment.Pallets.Count());
                masterShipment.Packages.ForEach(x => x.BoxM = masterShipment.Packages.Count());

                returnResult.Shipment = masterShipment;
            }
            catch (Exception ex)
            {
                // A failure replaces the result with an empty one holding a single error. Changes
                // already made to the first shipment before the failure are not undone.
                returnResult = new ShipmentResultsVM();
                returnResult.Errors.Add(new ErrorVM(ex.Message, ex, "ConsolidateShipments", "Exception consolidating shipments", DateTime.Now));
            }

            return returnResult;
        }
        #endregion


        #region Dynamic Fuel Price Value

        /// <summary>
        /// The page GetCurrentFuelPrice reads the current price from.
        /// </summary>
        public static string FuelPriceUrl { get; set; } = "http://www.eia.gov/dnav/pet/pet_pri_gnd_dcus_nus_w.htm";

        /// <summary>
        /// Downloads the page at FuelPriceUrl and reads a price from a table cell at a fixed place
        /// in its HTML, returning 0 when nothing positive is found. Network, parsing or layout
        /// failures are rethrown as an Error.
        /// </summary>
        public static double GetCurrentFuelPrice()
        {
            double RetRate = 0;
            try
            {
                string fuelClass = string.Empty;
                string url = FuelPriceUrl;

                // The request is synchronous and blocks the calling thread until the whole page
                // has been read.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                using HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                using StreamReader sr = new StreamReader(response.GetResponseStream());
                string responseFromServer = sr.ReadToEnd();

                HtmlAgilityPack.HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(responseFromServer);

                // SelectNodes returns null when the page has no tables, so that case reaches the
                // catch as an exception instead of returning 0.
                HtmlNodeCollection tags = doc.DocumentNode.SelectNodes("//table");
                foreach (HtmlNode tag in tags)
                {
                    if (tag.Attributes["class"] != null)
                    {
                        if (tag.Attributes["class"].Value == "data1")
                        {
                            // The table's child at a fixed index is taken as the row container.
                            // HtmlAgilityPack counts whitespace text nodes as children, so the
                            // index depends on the page's exact markup.
                            HtmlNode newTable = tag.ChildNodes[29];
                            foreach (HtmlNode tr in newTable.ChildNodes)
                            {
                                if (tr.Attributes["class"] != null)
                                {
                                    if (tr.Attributes["class"].Value == "Current2")
                                    {
                                        // If several rows carry the class, the last one wins
                                        // because each match overwrites fuelClass. InnerText
                                        // includes all of the row's cell text.
                                        fuelClass = tr.InnerText;
                                    }
                                }
                            }
                        }
                    }
                }
                // Text that does not parse to a positive number leaves the result at 0, so callers
                // cannot tell a missing price from a failed parse.
                if (Common.Common.EnsureDouble(fuelClass, 0) > 0)
                {
                    RetRate = Common.Common.EnsureDouble(fuelClass, 0);
                }
            }
            catch (Exception ex)
            {
                throw new Error(ex.Message, ex, "Common.GetCurrentFuelPrice", "Exception getting current fuel surcharge rate", DateTime.Now);
            }
            return RetRate;
        }
        #endregion
    }
}
