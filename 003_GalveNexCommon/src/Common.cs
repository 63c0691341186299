/*
 * Static helpers used across the program. They cover lenient conversion of strings and objects
 * into booleans, numbers and strings with a fallback value, two-way lookups between country or
 * province names and codes, and splitting of dot-separated service codes into engine, provider,
 * carrier and service parts. They also cover business-day arithmetic against a built-in holiday
 * list, XML and URL escaping of shipment text, Base64, file writing, logging through NLog and
 * tracking link building. The configuration readers pick their source from the process-wide
 * IsBatchProessOperation flag on every call. When the flag is set, values come from the Queues
 * section of the batch settings file plus environment variables; otherwise they come from the
 * application's ConfigurationManager settings. The flag must therefore be set before any of them
 * runs, and many helpers either absorb a failure into a default value or rethrow it as the Error
 * type.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Configuration;
using System.IO;
using GalveNex.Models;
using System.Collections.Generic;
using Microsoft.Extensions.Configuration;
using System.Linq;
using System.Reflection;
using ConfigurationManager = System.Configuration.ConfigurationManager;

namespace GalveNex.Common
{
    /// <summary>
    /// Every member is static, so the flags below are shared by the whole process rather than held
    /// per request or per queue. A process that serves several queues has one
    /// IsBatchProessOperation value for all of them and tells the queues apart only through the
    /// batchProcessQueueName arguments passed to the readers.
    /// </summary>
    public static class Common
    {
        #region Environment Variables 

        /// <summary>
        /// Builds a new configuration on every access, reading batchprocess-settings.json from the
        /// application base directory again each time. Environment variables are added after the
        /// file, so a key set in both takes the environment value. Returns null if the build
        /// throws, for example when the file is absent; its readers then find no keys.
        /// </summary>
        public static Microsoft.Extensions.Configuration.IConfiguration BatchProcessConfiguration
        {
            get
            {
                try
                {
                    var builder = new Microsoft.Extensions.Configuration.ConfigurationBuilder()
                            .SetBasePath(AppDomain.CurrentDomain.BaseDirectory)
                            .AddJsonFile("batchprocess-settings.json")
                            .AddEnvironmentVariables();
                    return builder.Build();
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Works like BatchProcessConfiguration but reads appsettings.json from the application
        /// base directory, again building a fresh configuration on each access, with environment
        /// variables added after the file so they win on a shared key. A missing or malformed file
        /// makes the getter return null instead of throwing, so every reader must null-check it or
        /// use the ?. operator before asking for a section.
        /// </summary>
        public static Microsoft.Extensions.Configuration.IConfiguration BillingPortalConfiguration
        {
            get
            {
                try
                {
                    var builder = new Microsoft.Extensions.Configuration.ConfigurationBuilder()
                            .SetBasePath(AppDomain.CurrentDomain.BaseDirectory)
                            .AddJsonFile("appsettings.json")
                            .AddEnvironmentVariables();
                    return builder.Build();
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }


        #endregion


        static Profile _mtProfileSettings { get; set; }
        static Client _mtClientSettings { get; set; }
        public static bool IsMTOperation { get { return (_mtClientSettings != null); } }

        /// <summary>
        /// Switch that selects the configuration source. When true,
        /// ConnectionStringForBatchProcess, IsEnterprise, IsPrivateCloud and GetAppSetting read
        /// keys under Queues:&lt;queue&gt;: in BatchProcessConfiguration; when false they read
        /// ConfigurationManager and ignore the queue name. It is a plain settable static property
        /// with no locking, so it should be assigned once at start-up before any of those readers
        /// run.
        /// </summary>
        public static bool IsBatchProessOperation { get; set; }

        public static bool IsBillingPortalOperation { get; set; }

        /// <summary>
        /// Only mirrors IsBatchProessOperation, so the two names can never disagree;
        /// ConnectionStringForBatchProcess tests this one.
        /// </summary>
        public static bool OverrideConnectionStringForBatchProcess { get { return IsBatchProessOperation; } }

        /// <summary>
        /// Returns the database connection string for a queue. On the batch path the value is read
        /// from Queues:&lt;queue&gt;:GalveNexContext and is null when that key is absent or the
        /// settings file could not be loaded, because ?. stops on a null configuration. On the
        /// other path the queue name is ignored and the GalveNexContext entry of the
        /// connectionStrings section is used. If that entry is missing, the indexer returns null
        /// and reading ConnectionString throws NullReferenceException.
        /// </summary>
        public static string ConnectionStringForBatchProcess(string batchProcessQueueName)
        {
            // Null becomes the queue named default, so a caller without a queue reads
            // Queues:default:GalveNexContext. An empty string is not replaced and produces the key
            // Queues::GalveNexContext.
            if (batchProcessQueueName == null) batchProcessQueueName = "default";
            // ':' separates configuration sections, so queue 'default' reads
            // Queues:default:GalveNexContext.
            if (OverrideConnectionStringForBatchProcess) return BatchProcessConfiguration?.GetSection("Queues:" + batchProcessQueueName + ":GalveNexContext").Value;
            else return ConfigurationManager.ConnectionStrings["GalveNexContext"].ConnectionString.ToString();
        }

        // Is this an enterprise operation?
        public static Boolean IsEnterprise(string batchProcessQueueName)
        {
            // On the batch path the queue's IsEnterpriseApplication value goes through
            // EnsureBoolean with its false default, so a missing key, a null configuration or
            // unrecognised text such as enabled all give false, while Y, yes, T, true or 1 give
            // true. A null queue name is not turned into default here and yields the key
            // Queues::IsEnterpriseApplication. The non-batch path reads the
            // IsEnterpriseApplication app setting with the same false default.
            if (IsBatchProessOperation) return EnsureBoolean(BatchProcessConfiguration?.GetSection("Queues:" + batchProcessQueueName + ":IsEnterpriseApplication").Value);
            else return EnsureBoolean(ConfigurationManager.AppSettings["IsEnterpriseApplication"], false);
        }
        // Is this an private cloud operation?
        public static Boolean IsPrivateCloud(string batchProcessQueueName)
        {
            // Same rules as IsEnterprise, using the IsPrivateCloudApplication key: the result is
            // false unless the stored text is one of the true tokens EnsureBoolean accepts, and a
            // null queue name is used as it stands.
            if (IsBatchProessOperation) return EnsureBoolean(BatchProcessConfiguration?.GetSection("Queues:" + batchProcessQueueName + ":IsPrivateCloudApplication").Value);
            else return EnsureBoolean(ConfigurationManager.AppSettings["IsPrivateCloudApplication"], false);
        }


        /// <summary>
        /// Narrow text-to-boolean conversion that knows only the words true and false, in any
        /// letter case. Null, empty and every other text, such as yes, Y or 1, return false. So
        /// unlike EnsureBoolean, a caller cannot tell an unrecognised value from an explicit false.
        /// </summary>
        public static Boolean EnsureStringBoolean(string inValue)
        {
            Boolean returnValue = false;
            try
            {
                // The ?? guard lets a null value through as length zero, so the ToString calls
                // inside the branch only run on a non-null string.
                if ((inValue ?? "").ToString().Length > 0)
                {

                    // Both sides are lower-cased before comparing: TRUE and True give true, FALSE
                    // gives false, and T reaches the empty else branch and keeps the initial
                    // false.
                    if (inValue.ToString().ToLower() == "true")
                    {
                        returnValue = true;
                    }
                    else if (inValue.ToString().ToLower() == "false")
                    {
                        returnValue = false;
                    }
                    else
                    {
                    }
                }
            } 
            catch (Error cex)
            {
                // An Error thrown inside the try is passed on as it is; any other exception is
                // replaced by a new Error built from that exception and its message, so callers
                // can catch one type.
                throw cex;
            }
            catch (Exception ex)
            {
                throw new Error(ex.Message, ex, "COMMON", "Error ensuring string boolean", DateTime.Now, "");
            }
            
            return returnValue;
        }

        /// <summary>
        /// Maps an integer flag to a boolean: 1 gives true, while 0 and every other value, for
        /// example 2 or -1, give false. There is no separate default for values outside 0 and 1, so
        /// they cannot be told apart from 0 by the result.
        /// </summary>
        public static Boolean EnsureIntegerBoolean(Int32 inValue)
        {
            Boolean returnValue = false;
            try
            {
                int intTest;
                if (Int32.TryParse(inValue.ToString(), out intTest))
                {

                    if (inValue.ToString().Length > 0)
                    {
                        // intTest holds the parsed value, which is the same number as inValue;
                        // only 1 switches the result to true.
                        if (intTest == 1)
                        {
                            returnValue = true;
                        }
                        else if (intTest == 0)
                        {
                            returnValue = false;
                        }
                        else
                        {
                        }
                    }
                }
            }
            catch (Error cex)
            {
                // Same rethrow rule as EnsureStringBoolean: an Error passes through unchanged and
                // any other exception is wrapped in a new Error.
                throw cex;
            }
            catch (Exception ex)
            {
                throw new Error(ex.Message, ex, "COMMON", "Error ensuring integer boolean", DateTime.Now, "");
            }

            return returnValue;
        }


        /// <summary>
        /// Parses text as a double using the current culture's number format and falls back to
        /// defaultValue when parsing fails; null is treated as empty and so also gives the default.
        /// Under a culture whose decimal point is a dot, 3.5 gives 3.5 and 2E3 gives 2000. The
        /// default style of Double.TryParse accepts thousands separators and exponents, so 1,234
        /// gives 1234 there, while abc gives defaultValue.
        /// </summary>
        public static double EnsureDouble(String invalue, Double defaultValue = 0)
        {
            try
            {
                // TryParse sets outValue to 0 when it fails, so the fallback has to be assigned
                // explicitly; without this line a failed parse would return 0 instead of
                // defaultValue.
                if (!Double.TryParse(invalue ?? "", out Double outValue))
                {
                    outValue = defaultValue;
                };
                return outValue;
            }
            catch (Exception ex)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Object overload: the value is first turned into text with ToString, so a boxed number
        /// round-trips through its current-culture text, and any object whose text is not a number
        /// yields defaultValue. For a string argument C# chooses the string overload above, so this
        /// one handles everything else, including a null held in a variable typed as object.
        /// </summary>
        public static double EnsureDouble(Object invalue, Double defaultValue = 0)
        {
            try
            {
                if (!Double.TryParse((invalue ?? "").ToString(), out Double outValue))
                {
                    outValue = defaultValue;
                };
                return outValue;
            }
            catch (Exception ex)
            {
                return defaultValue;
            }
        }



        /// <summary>
        /// Returns DefaultValue only for null. Any other value goes through Convert.ToString, so an
        /// empty string stays empty and does not get the default. For example, EnsureString(null,
        /// "n/a") gives n/a, EnsureString("", "n/a") gives the empty string, and a boxed 42 gives
        /// the text 42 formatted for the current culture.
        /// </summary>
        public static String EnsureString(Object Value, string DefaultValue = "")
        {
            String rtnValue = DefaultValue;

            try
            {             
                // The null check is the only test; DBNull and other non-null placeholders are
                // converted by Convert.ToString like any other object.
                if (Value != null)
                {
                    rtnValue = Convert.ToString(Value);
                }
            }
            finally
            {
            }

            return rtnValue;
        }

        /// <summary>
        /// Checks a state or province code on one address and returns it unchanged, or the empty
        /// string when pState is null. pAddressType only feeds the error text so the caller can see
        /// which address failed. Digits are rejected for every country. The exact-length rule
        /// applies only to the four countries named below, and their codes are compared
        /// case-sensitively, so a lower-case us skips the length check.
        /// </summary>
        public static String EnsureStateLength(string pState, string pCountry, int stateLength, string pAddressType)
        {
            string rtnValue = "";
            try
            {
                // A null state skips every check and yields the empty string. An empty string is
                // not null, so it goes on to the checks and fails the length rule for the four
                // listed countries.
                if (pState != null)
                {

                    // A single digit anywhere rejects the value, so N1 and 12 both throw. The
                    // thrown Error is built from an Exception whose message names the state and
                    // the address type.
                    if (pState.Any(char.IsDigit))
                    {
                        Exception err = new Exception("Invalid State: " + pState + " for " + pAddressType + " address.");
                        throw new Error(err.Message, err, "Common", "Exception EnsureStateLength", DateTime.Now);
                    }
                    //Exception for States with no abbreviations.CHecking specifically for these countries at this point.
                    if (pCountry == "US" || pCountry == "CA" || pCountry == "MX" || pCountry == "AU")
                    {
                        // For these countries the length must equal stateLength exactly. With the
                        // 2 passed by VerifyStateForCountry, CA passes while CAL or C throws.
                        // Letters are not checked against any list of real codes, so ZZ also
                        // passes.
                        if (pState.Length != stateLength)
                        {
                            Exception err = new Exception("Invalid State length: " + pState + " for " + pAddressType + " address.");
                            throw new Error(err.Message, err, "Common", "Exception Invalid State length", DateTime.Now);
                        }
                        else
                        {
                            rtnValue = pState;
                        }
                    }
                    else
                    {
                        // Every other country accepts any digit-free text of any length, including
                        // the empty string, and returns it as given.
                        rtnValue = pState;
                    }
                }
            }
            finally
            {
            }
            return rtnValue;
        }


        public static Boolean EnsureBoolean(Object value, Boolean @default = false)
        {
            Boolean rtnValue = @default;

            try
            {
                if (value != null)
                {
                    // The switch has no default branch, so text that matches none of the tokens
                    // leaves rtnValue at @default; surrounding spaces are not trimmed, so " yes"
                    // with a leading space also falls back.
                    switch (value.ToString().ToUpper())
                    {
                        case "Y":
                        case "YES":
                        case "T":
                        case "TRUE":
                        case "1":
                            rtnValue = true;
                            break;
                        case "N":
                        case "NO":
                        case "F":
                        case "FALSE":
                        case "0":
                            rtnValue = false;
                            break;
                    }
                }                
            }
            finally
            {
            }

            return rtnValue;
        }

        /// <summary>
        /// Same pattern as EnsureDouble, but into decimal, which keeps exact base-10 digits, so 0.1
        /// is held exactly. Decimal.TryParse uses NumberStyles.Number by default, which does not
        /// allow exponents. So 1E5, accepted by EnsureDouble, fails here and returns defaultValue,
        /// as does any number beyond decimal's range.
        /// </summary>
        public static Decimal EnsureDecimal(Object invalue, Decimal defaultValue = 0)
        {
            try
            {
                // Null becomes the empty string, which fails to parse and so reaches the fallback
                // below.
                if (!Decimal.TryParse((invalue ?? "").ToString(), out Decimal outValue))
                {
                    outValue = defaultValue;
                }
                return outValue;
            }
            catch (Exception ex)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Converts to int in two stages: a direct Int32 parse, then a decimal parse whose value is
        /// truncated toward zero. So 42 gives 42, 12.7 gives 12, -3.9 gives -3, and abc or null
        /// give defaultValue.
        /// </summary>
        public static Int32 EnsureInteger(Object invalue, Int32 defaultValue = 0)
        {
            Int32 returnValue = defaultValue;
            try
            {
                Int32 testInt = 0;
                // The Int32 parse comes first so that whole numbers never go through the slower
                // decimal path; text with a fraction or thousands separators fails it and falls to
                // the decimal parse.
                if (Int32.TryParse((invalue ?? "").ToString(), out testInt))
                {
                    returnValue = testInt;
                }
                else
                {
                    decimal testDec;
                    // The explicit decimal-to-int cast drops the fraction and throws
                    // OverflowException outside int range, and the empty catch turns that into
                    // defaultValue. For example, 3000000000 fails the Int32 parse, parses as a
                    // decimal, overflows on the cast and returns defaultValue rather than a
                    // clipped number.
                    if (Decimal.TryParse((invalue ?? "").ToString(), out testDec))
                    {
                        returnValue = (Int32) testDec;
                    }
                }
            }
            catch { }
            return returnValue;

        }

        /// <summary>
        /// Same two-stage conversion as EnsureInteger, but into long: 9.99 gives 9, -0.5 gives 0,
        /// and only values beyond long's range overflow on the cast and fall back to defaultValue
        /// through the empty catch.
        /// </summary>
        public static Int64 EnsureLong(Object invalue, Int64 defaultValue = 0)
        {
            Int64 returnValue = defaultValue;
            try
            {
                Int64 testLong = 0;
                if (Int64.TryParse((invalue ?? "").ToString(), out testLong))
                {
                    returnValue = testLong;
                }
                else
                {
                    // The decimal fallback catches values with a fraction or a thousands
                    // separator, e.g. 1,000.75 under a dot-decimal culture gives 1000.
                    decimal testDec;
                    if (Decimal.TryParse((invalue ?? "").ToString(), out testDec))
                    {
                        returnValue = (Int64)testDec;
                    }
                }
            }
            catch { }
            return returnValue;

        }



        #region "Carrier Functions"

        /// <summary>
        /// Service codes are dot-separated, and the engine is the first segment: ENG.PRV.CAR.SVC
        /// gives ENG, a code with no dot comes back whole, and null gives the empty string because
        /// splitting an empty string yields one empty segment.
        /// </summary>
        public static String GetEngineFromService(string servicecode)
        {
            String[] strServices;
            strServices = (servicecode ?? "").Split('.');
            return strServices[0];
        }

        /// <summary>
        /// Returns the second-to-last dot-separated segment. GetUpperBound(0) is Length - 1, so for
        /// A.B.C (upper bound 2) it picks index 1, B, and for A.B it picks A. A code with no dot is
        /// returned unchanged, and null comes back as null rather than empty, because rtn is taken
        /// from inService before the segment test.
        /// </summary>
        public static String GetCarrierFromService(string inService)
        {
            string rtn = "";
            String[] strServices;
            strServices = (inService ?? "").Split('.');
            rtn = inService;
            if (strServices.Length > 1)
            {
                // With at least two segments, upper bound minus one is always a valid index, so
                // this line cannot go out of range.
                rtn = strServices[strServices.GetUpperBound(0) - 1];
            }
            return rtn;
        }

        /// <summary>
        /// Turns the carrier segment into a display name. FX has its own name; every other carrier
        /// code is returned as GetCarrierFromService gives it, which means null for a null service
        /// code.
        /// </summary>
        public static String GetCarrierNameFromService(string serviceCode)
        {
            switch(GetCarrierFromService(serviceCode))
            {
                case "FX":
                    return "FedEx";
                default:
                    return GetCarrierFromService(serviceCode);
            }
        }

        /// <summary>
        /// The provider is the second segment (index 1) when there are at least two, except that a
        /// second segment of ARE is skipped and the carrier is kept. Examples: E.P.C.S gives P,
        /// E.ARE.C.S gives C, and A.B gives B, because index 1 is also the last segment there. A
        /// code without a dot gives the carrier, which is the whole code.
        /// </summary>
        public static String GetProviderFromService(string inService)
        {
            string rtn = "";
            rtn = GetCarrierFromService(inService);
            String[] strServices;
            strServices = (inService ?? "").Split('.');
            if (strServices.Length > 1)
            {
                // Only an exact, case-sensitive ARE is skipped; any other second segment,
                // including an empty one from a code such as A..C, replaces the carrier.
                if (strServices[1] != "ARE") // Updated to support Stamps UPSR
                    rtn = strServices[1];
            }
            return rtn;
        }

        /// <summary>
        /// Looks up the display name for a service code in a profile. A code that is a rate shop's
        /// APIKey returns the empty string at once. Otherwise it uses the PlainText of the first
        /// ParcelServices entry, or the first LTLServices entry when isLTL is set, whose
        /// ServiceCode matches. When that text is UNRATED LTL or GENERIC LTL, in any case,
        /// inCarrier is returned instead.
        /// </summary>
        public static String GetCarrierName(string servicecode, Boolean isLTL, string inCarrier, Profile p)
        {
            string rtn = "";
            // This test runs before the try, so p and its Rateshops list must be non-null; a null
            // there throws to the caller instead of producing the empty string.
            if (p.Rateshops.Any(x => x.APIKey == servicecode))
                return rtn;
            try
            {
                // Null and empty service codes skip every lookup and return the empty string.
                if ((servicecode ?? "").Length > 0)
                {
                    bool bIsRateShop = p.Rateshops.Any(x => x.APIKey == servicecode);
                    string cName = "";
                    if (bIsRateShop== false)
                    { 
                        if (isLTL == false)
                        {
                            // First throws InvalidOperationException when no service has this
                            // code; the empty catch below absorbs it, so an unknown code returns
                            // the empty string.
                            cName = p.ParcelServices.Where(x => x.ServiceCode == servicecode).First().PlainText;
                        }
                        else
                        {
                            cName = p.LTLServices.Where(x => x.ServiceCode == servicecode).First().PlainText;
                        }
                    }
                    else cName = p.Rateshops.Where(x => x.APIKey == servicecode).First().PlainText;

                    // Both placeholder names are compared upper-cased, so Generic LTL also
                    // matches. A null PlainText counts as empty, matches neither placeholder and
                    // so gives the empty string.
                    if ((cName ?? "").ToString().ToUpper() != "UNRATED LTL" && (cName ?? "").ToString().ToUpper() != "GENERIC LTL")
                        rtn = (cName ?? "").ToString();
                    else
                    {
                        if (rtn != null)
                            rtn = inCarrier;
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return rtn;
        }

        /// <summary>
        /// Returns the last dot-separated segment: A.B.C gives C, a code with no dot comes back
        /// whole, and null gives the empty string. Split always returns at least one element, so
        /// Last never fails. GetTrackingLink uses this segment to choose between link formats.
        /// </summary>
        public static String GetServiceFromService(string inService)
        {
            string rtn = "";
            String[] strServices;
            strServices = (inService ?? "").Split('.');
            rtn = strServices.Last();
            return rtn;
        }

        /// <summary>
        /// Moves forward one calendar day at a time and counts a day only when it is a weekday that
        /// DateIsHoliday does not flag; the result is the day on which the count reaches numDays.
        /// Starting on a Friday with numDays 1 skips Saturday and Sunday and returns Monday, or
        /// Tuesday if that Monday is flagged. A numDays of zero or less returns inDate unchanged,
        /// even on a weekend, and the time of day is kept.
        /// </summary>
        public static DateTime AddBusinessDaysToDate(DateTime inDate, int numDays)
        {
            DateTime rtnDate = inDate;
            int daysToAdd = 0;
            for (int i = 1; i <= numDays; ++i)
            {
                bool dDone = false;
                // The inner loop advances until it lands on a business day, so each pass of the
                // outer loop uses up exactly one business day and i counts only accepted days.
                do
                {
                    rtnDate = rtnDate.AddDays(1);
                    // Weekends are tested before holidays. The holiday test gets the date as
                    // yyyy-MM-dd text, an ISO 8601 form that DateTime.Parse reads back to the same
                    // date.
                    if (rtnDate.DayOfWeek == DayOfWeek.Sunday || rtnDate.DayOfWeek == DayOfWeek.Saturday)
                    {
                        //  no change to i
                        daysToAdd++;
                    }
                    else if (DateIsHoliday(rtnDate.ToString("yyyy-MM-dd"))) //check is a holiday - no change to i - don't move i yet
                    {
                        daysToAdd++;
                    }
                    else
                    {
                        daysToAdd++;
                        dDone = true;//go to next day
                    }
                } while (!dDone);
            }
            return rtnDate;
        }

        /// <summary>
        /// Counts allowed days in the half-open range from firstDay up to but not including
        /// lastDay, after dropping the time of day from both. A day is left out when it is a
        /// Saturday or Sunday whose flag is false, or a DateIsHoliday day while allowHoliday is
        /// false. From one Monday to the next, with no flags set and no holiday that week, the loop
        /// checks seven days and returns 5; equal dates return 0.
        /// </summary>
        public static int BusinessDaysUntil(DateTime firstDay, DateTime lastDay, Boolean allowSaturday, Boolean allowSunday, Boolean allowHoliday)
        {
            // extract the date part of the input parameters
            firstDay = firstDay.Date;
            lastDay = lastDay.Date;
            // the last day must not be before the first day
            if (firstDay > lastDay)
                throw new ArgumentException("Incorrect last day " + lastDay.ToString());
            // Both values are at midnight, so span.Days is the exact number of calendar days to
            // check, with no partial day to round.
            TimeSpan span = lastDay - firstDay;
            int businessDays = span.Days;
            int iAllowedDays = 0;
            for (int i = 0; i < businessDays; i++)
            {
                DateTime currentDay = firstDay.AddDays(i);
                Boolean yDay = true;
                if (currentDay.DayOfWeek == DayOfWeek.Sunday && allowSunday == false)
                    yDay = false;
                if (currentDay.DayOfWeek == DayOfWeek.Saturday && allowSaturday == false)
                    yDay = false; 
                // The date goes to DateIsHoliday as ToShortDateString text and is parsed back with
                // DateTime.Parse; both use the current culture, so the round trip gives the same
                // day as long as that culture does not change between the calls.
                if (DateIsHoliday(currentDay.ToShortDateString()) && allowHoliday == false)
                    yDay = false;
                if(yDay== true) iAllowedDays++;
            }
            return iAllowedDays;
        }

        /// <summary>
        /// Flags a built-in set of days: five fixed month-and-day pairs, matched on their calendar
        /// day even when it falls on a weekend, and three floating days found by weekday and
        /// day-of-month range. The input is text parsed with DateTime.Parse, so an unreadable
        /// string throws FormatException. Any time part in the text is ignored.
        /// </summary>
        private static Boolean DateIsHoliday(string sDate)
        {
            Boolean bReturn = false;
            DateTime dDate = DateTime.Parse(sDate);
            if (dDate.Month == 1 && dDate.Day == 1)
            {
                bReturn = true;
            }
            if (dDate.Month == 7 && dDate.Day == 4)
            {
                bReturn = true;
            }
            if (dDate.Month == 12 && dDate.Day == 24)
            {
                bReturn = true;
            }
            if (dDate.Month == 12 && dDate.Day == 25)
            {
                bReturn = true;
            }
            if (dDate.Month == 12 && dDate.Day == 31)
            {
                bReturn = true;
            }
            // The last seven days of May run from 25 to 31 and contain exactly one Monday, which
            // is therefore the last Monday of the month.
            if (dDate.Month == 5 && dDate.Day >= 25 && dDate.DayOfWeek == DayOfWeek.Monday)//memorial day
            {
                bReturn = true;
            }
            // Days 1 to 7 of September contain exactly one Monday, the first of the month.
            if (dDate.Month == 9 && dDate.Day <= 7 && dDate.DayOfWeek == DayOfWeek.Monday)//labor day
            {
                bReturn = true;
            }
            // The first Thursday falls on day 1 to 7, so the fourth lies in 22 to 28, the only
            // range this test accepts.
            if (dDate.Month == 11 && dDate.Day >= 22 && dDate.Day <= 28 && dDate.DayOfWeek == DayOfWeek.Thursday)//thanksgiving
            {
                bReturn = true;
            }
            return bReturn;
        }


        #endregion

        #region xmlEncode 
        /// <summary>
        /// Reverses XMLEncode for the entities listed here; other entities, such as &amp;amp; or
        /// &amp;quot;, are left as they are.
        /// </summary>
        public static string XMLDecode(string instr)
        {
            // Null is returned as null, unlike XMLEncode, which turns null into the empty string.
            if (instr == null) return instr;
            instr = instr.Replace("&lt;", "<");
            instr = instr.Replace("&gt;", ">");
            // '&#38;' is replaced last so that a '&' it produces cannot start another entity. With
            // this order '&#38;lt;' decodes to '&lt;', not to '<'.
            instr = instr.Replace("&#38;", "&");
            return instr;
        }

        public static String XMLEncode(string inStr)
        {
            // The ampersand is replaced before '<' so that the '&' inside the '&lt;' added next is
            // not encoded again. An ampersand becomes '&#38;', which XMLDecode turns back, so
            // 'A & B' comes back as 'A & B' after decoding. Null input comes back as an empty
            // string, not null.
            inStr = (inStr ?? "").ToString().Replace("&", "&#38;");
            // '>' and quote characters are left as they are; only '&' and '<' are rewritten.
            inStr = (inStr ?? "").ToString().Replace("<", "&lt;");
            return inStr;
        }

        /// <summary>
        /// Encodes six text fields of the address with XMLEncode, so any of them that was null
        /// becomes the empty string. Only these six fields are touched, and the address itself must
        /// be non-null.
        /// </summary>
        public static void XMLEncodeAddress(ref GalveNex.Models.BaseClasses.Address address)
        {
            address.Company = XMLEncode(address.Company);
            address.Contact = XMLEncode(address.Contact);
            address.Address1 = XMLEncode(address.Address1);
            address.Address2 = XMLEncode(address.Address2);
            address.Address3 = XMLEncode(address.Address3);
            address.Phone = XMLEncode(address.Phone);
        }

        /// <summary>
        /// Mirror of XMLEncodeAddress over the same six fields; a null field stays null here,
        /// because XMLDecode returns null for null input.
        /// </summary>
        public static void XMLDecodeAddress(ref GalveNex.Models.BaseClasses.Address address)
        {
            address.Company = XMLDecode(address.Company);
            address.Contact = XMLDecode(address.Contact);
            address.Address1 = XMLDecode(address.Address1);
            address.Address2 = XMLDecode(address.Address2);
            address.Address3 = XMLDecode(address.Address3);
            address.Phone = XMLDecode(address.Phone);
        }

        /// <summary>
        /// Encodes the text fields of the shipment, its four addresses, packages, items and both
        /// commodity lists in place. A null address is skipped. Packages, each package's Items,
        /// LTLCommodities and IntlCommodities are iterated directly, so they must be non-null.
        /// Encoding twice changes the text again, because '&amp;lt;' becomes '&amp;#38;lt;'.
        /// </summary>
        public static void XMLEncodeShipment(ref Shipment s)
        {
            s.OrderNumber = XMLEncode(s.OrderNumber);
            s.PONumber = XMLEncode(s.PONumber);
            s.CONumber = XMLEncode(s.CONumber);
            s.Department = XMLEncode(s.Department);
            if (s.ShipTo != null)
            {
                // A property cannot be passed by ref, so the address is first copied into a local
                // variable for the call.
                GalveNex.Models.BaseClasses.Address address = s.ShipTo;
                XMLEncodeAddress(ref address);
            }
            if (s.ShipFrom != null)
            {
                GalveNex.Models.BaseClasses.Address address = s.ShipFrom;
                XMLEncodeAddress(ref address);
            }
            if (s.BillTo != null)
            {
                GalveNex.Models.BaseClasses.Address address = s.BillTo;
                XMLEncodeAddress(ref address);
            }
            if (s.ShipFor != null)
            {
                GalveNex.Models.BaseClasses.Address address = s.ShipFor;
                XMLEncodeAddress(ref address);
            }
            s.FreightAccount = XMLEncode(s.FreightAccount);
            s.WaybillNumber = XMLEncode(s.WaybillNumber);
            s.Description = XMLEncode(s.Description);
            s.SenderEIN = XMLEncode(s.SenderEIN);
            s.ref1 = XMLEncode(s.ref1);
            s.ref2 = XMLEncode(s.ref2);
            s.ref3 = XMLEncode(s.ref3);
            s.ref4 = XMLEncode(s.ref4);
            s.VendorNumber = XMLEncode(s.VendorNumber);
            s.StoreNumber = XMLEncode(s.StoreNumber);
            // Packages is enumerated without a null check, so a shipment with no Packages list
            // throws NullReferenceException here after the fields above have already been encoded,
            // leaving the shipment half encoded.
            foreach (var pkg in s.Packages)
            {
                pkg.Description = XMLEncode(pkg.Description);
                pkg.ref1 = XMLEncode(pkg.ref1);
                pkg.ref2 = XMLEncode(pkg.ref2);
                pkg.ref3 = XMLEncode(pkg.ref3);
                pkg.ref4 = XMLEncode(pkg.ref4);
                // Each package's Items list is enumerated the same way and must also be non-null,
                // even for a package with nothing in it.
                foreach (var item in pkg.Items)
                {
                    item.Description = XMLEncode(item.Description);
                    item.HazmatDescription = XMLEncode(item.HazmatDescription);
                    item.udf1 = XMLEncode(item.udf1);
                    item.udf2 = XMLEncode(item.udf2);
                    item.udf3 = XMLEncode(item.udf3);
                    item.udf4 = XMLEncode(item.udf4);
                    item.udf5 = XMLEncode(item.udf5);
                    item.udf6 = XMLEncode(item.udf6);
                    item.udf7 = XMLEncode(item.udf7);
                    item.udf8 = XMLEncode(item.udf8);
                }
            }
            // LTL and international commodities get the same ten text fields encoded as package
            // items: description, hazmat description and the eight udf fields.
            foreach (var commodity in s.LTLCommodities)
            {
                commodity.Description = XMLEncode(commodity.Description);
                commodity.HazmatDescription = XMLEncode(commodity.HazmatDescription);
                commodity.udf1 = XMLEncode(commodity.udf1);
                commodity.udf2 = XMLEncode(commodity.udf2);
                commodity.udf3 = XMLEncode(commodity.udf3);
                commodity.udf4 = XMLEncode(commodity.udf4);
                commodity.udf5 = XMLEncode(commodity.udf5);
                commodity.udf6 = XMLEncode(commodity.udf6);
                commodity.udf7 = XMLEncode(commodity.udf7);
                commodity.udf8 = XMLEncode(commodity.udf8);
            }
            foreach (var commodity in s.IntlCommodities)
            {
                commodity.Description = XMLEncode(commodity.Description);
                commodity.HazmatDescription = XMLEncode(commodity.HazmatDescription);
                commodity.udf1 = XMLEncode(commodity.udf1);
                commodity.udf2 = XMLEncode(commodity.udf2);
                commodity.udf3 = XMLEncode(commodity.udf3);
                commodity.udf4 = XMLEncode(commodity.udf4);
                commodity.udf5 = XMLEncode(commodity.udf5);
                commodity.udf6 = XMLEncode(commodity.udf6);
                commodity.udf7 = XMLEncode(commodity.udf7);
                commodity.udf8 = XMLEncode(commodity.udf8);
            }
        }

        /// <summary>
        /// Reverses XMLEncodeShipment over the same fields in the same order. It has the same rule
        /// that Packages, every Items list, LTLCommodities and IntlCommodities must be non-null.
        /// Fields that were null before encoding come back as empty strings, since XMLEncode turned
        /// them into empty text and XMLDecode keeps empty text empty.
        /// </summary>
        public static void XMLDecodeShipment(ref Shipment s)
        {
            s.OrderNumber = XMLDecode(s.OrderNumber);
            s.PONumber = XMLDecode(s.PONumber);
            s.CONumber = XMLDecode(s.CONumber);
            s.Department = XMLDecode(s.Department);
            if (s.ShipTo != null)
            {
                // Copied to a local for the same reason as in XMLEncodeShipment: a property cannot
                // be passed by ref.
                GalveNex.Models.BaseClasses.Address address = s.ShipTo;
                XMLDecodeAddress(ref address);
            }
            if (s.ShipFrom != null)
            {
                GalveNex.Models.BaseClasses.Address address = s.ShipFrom;
                XMLDecodeAddress(ref address);
            }
            if (s.BillTo != null)
            {
                GalveNex.Models.BaseClasses.Address address = s.BillTo;
                XMLDecodeAddress(ref address);
            }
            if (s.ShipFor != null)
            {
                GalveNex.Models.BaseClasses.Address address = s.ShipFor;
                XMLDecodeAddress(ref address);
            }
            s.FreightAccount = XMLDecode(s.FreightAccount);
            s.WaybillNumber = XMLDecode(s.WaybillNumber);
            s.Description = XMLDecode(s.Description);
            s.SenderEIN = XMLDecode(s.SenderEIN);
            s.ref1 = XMLDecode(s.ref1);
            s.ref2 = XMLDecode(s.ref2);
            s.ref3 = XMLDecode(s.ref3);
            s.ref4 = XMLDecode(s.ref4);
            s.VendorNumber = XMLDecode(s.VendorNumber);
            s.StoreNumber = XMLDecode(s.StoreNumber);
            // A null Packages list throws here after the fields above have already been decoded.
            foreach (var pkg in s.Packages)
            {
                pkg.Description = XMLDecode(pkg.Description);
                pkg.ref1 = XMLDecode(pkg.ref1);
                pkg.ref2 = XMLDecode(pkg.ref2);
                pkg.ref3 = XMLDecode(pkg.ref3);
                pkg.ref4 = XMLDecode(pkg.ref4);
                foreach (var item in pkg.Items)
                {
                    item.Description = XMLDecode(item.Description);
                    item.HazmatDescription = XMLDecode(item.HazmatDescription);
                    item.udf1 = XMLDecode(item.udf1);
                    item.udf2 = XMLDecode(item.udf2);
                    item.udf3 = XMLDecode(item.udf3);
                    item.udf4 = XMLDecode(item.udf4);
                    item.udf5 = XMLDecode(item.udf5);
                    item.udf6 = XMLDecode(item.udf6);
                    item.udf7 = XMLDecode(item.udf7);
                    item.udf8 = XMLDecode(item.udf8);
                }
            }
            foreach (var commodity in s.LTLCommodities)
            {
                commodity.Description = XMLDecode(commodity.Description);
                commodity.HazmatDescription = XMLDecode(commodity.HazmatDescription);
                commodity.udf1 = XMLDecode(commodity.udf1);
                commodity.udf2 = XMLDecode(commodity.udf2);
                commodity.udf3 = XMLDecode(commodity.udf3);
                commodity.udf4 = XMLDecode(commodity.udf4);
                commodity.udf5 = XMLDecode(commodity.udf5);
                commodity.udf6 = XMLDecode(commodity.udf6);
                commodity.udf7 = XMLDecode(commodity.udf7);
                commodity.udf8 = XMLDecode(commodity.udf8);
            }
            foreach (var commodity in s.IntlCommodities)
            {
                commodity.Description = XMLDecode(commodity.Description);
                commodity.HazmatDescription = XMLDecode(commodity.HazmatDescription);
                commodity.udf1 = XMLDecode(commodity.udf1);
                commodity.udf2 = XMLDecode(commodity.udf2);
                commodity.udf3 = XMLDecode(commodity.udf3);
                commodity.udf4 = XMLDecode(commodity.udf4);
                commodity.udf5 = XMLDecode(commodity.udf5);
                commodity.udf6 = XMLDecode(commodity.udf6);
                commodity.udf7 = XMLDecode(commodity.udf7);
                commodity.udf8 = XMLDecode(commodity.udf8);
            }
        }

        /// <summary>
        /// Percent-encodes a fixed list of punctuation characters with chained Replace calls.
        /// Letters, digits, spaces, ':', ';', '@', '-', '.', '_' and any non-ASCII character pass
        /// through unchanged, and null becomes the empty string.
        /// </summary>
        public static string URLEncode(string inStr)
        {
            // '%' must be replaced first: every later Replace inserts a '%', and escaping '%'
            // afterwards would turn %26 into %2526. With this order a&b becomes a%26b and 50%
            // becomes 50%25.
            inStr = (inStr ?? "").Replace("%", "%25");
            inStr = (inStr ?? "").Replace("!", "%21");
            inStr = (inStr ?? "").Replace("\"", "%22");
            inStr = (inStr ?? "").Replace("#", "%23");
            inStr = (inStr ?? "").Replace("$", "%24");
            inStr = (inStr ?? "").Replace("&", "%26");
            inStr = (inStr ?? "").Replace("'", "%27");
            inStr = (inStr ?? "").Replace("(", "%28");
            inStr = (inStr ?? "").Replace(")", "%29");
            inStr = (inStr ?? "").Replace("*", "%2A");
            inStr = (inStr ?? "").Replace("+", "%2B");
            inStr = (inStr ?? "").Replace(",", "%2C");
            inStr = (inStr ?? "").Replace("/", "%2F");
            inStr = (inStr ?? "").Replace("<", "%3C");
            inStr = (inStr ?? "").Replace("=", "%3D");
            inStr = (inStr ?? "").Replace(">", "%3E");
            inStr = (inStr ?? "").Replace("?", "%3F");
            inStr = (inStr ?? "").Replace("[", "%5B");
            inStr = (inStr ?? "").Replace("\\", "%5C");
            inStr = (inStr ?? "").Replace("]", "%5D");
            inStr = (inStr ?? "").Replace("^", "%5E");
            inStr = (inStr ?? "").Replace("{", "%7B");
            inStr = (inStr ?? "").Replace("|", "%7C");
            inStr = (inStr ?? "").Replace("}", "%7D");
            inStr = (inStr ?? "").Replace("~", "%7E");
            return inStr;
        }

        #endregion


        /// <summary>
        /// Thin wrapper over Convert.ToBase64String; a null array throws ArgumentNullException from
        /// that call.
        /// </summary>
        public static string Encode64Byte(Byte[] bt)
        {
            return Convert.ToBase64String(bt);
        }


        /// <summary>
        /// Convert.FromBase64String throws ArgumentNullException for null and FormatException when
        /// the text has the wrong length or characters outside the Base64 alphabet.
        /// </summary>
        public static byte[] Decode64ToByte(string enc)
        {
            return Convert.FromBase64String(enc);
        }

        /// <summary>
        /// Encodes the text as UTF-8 bytes and then as Base64, so hi becomes aGk=, and FromBase64
        /// reverses it. A null argument throws ArgumentNullException from Encoding.UTF8.GetBytes.
        /// </summary>
        public static string ToBase64(string data)
        {
            byte[] dataAsBytes = Encoding.UTF8.GetBytes(data);
            if (dataAsBytes == null) throw new ArgumentNullException("data");
            return Convert.ToBase64String(dataAsBytes);
        }
        /// <summary>
        /// Reverses ToBase64: Base64 text to bytes, then bytes read as UTF-8. Bytes that are not
        /// valid UTF-8 are not rejected; Encoding.UTF8 replaces them with the replacement character
        /// U+FFFD.
        /// </summary>
        public static string FromBase64(string base64)
        {
            if (base64 == null) throw new ArgumentNullException("base64");
            byte[] asBytes = Convert.FromBase64String(base64);
            return Encoding.UTF8.GetString(asBytes);
        }

        /// <summary>
        /// Reads a named setting from the source that IsBatchProessOperation selects. On the batch
        /// path the key is Queues:&lt;queue&gt;:&lt;settingName&gt;. On the other path the queue
        /// name is ignored and a missing appSettings key returns the empty string. Each mention of
        /// BatchProcessConfiguration builds a new configuration, so a batch lookup reads the
        /// settings file up to three times.
        /// </summary>
        public static String GetAppSetting(string settingName, string batchProcessQueueName)
        {
            if (IsBatchProessOperation)
            {
                // GetSection in Microsoft.Extensions.Configuration returns an empty section rather
                // than null for a missing key, so this test passes whenever the file loaded and a
                // missing setting returns a null Value. Only an unreadable settings file falls
                // through to the empty string.
                if (BatchProcessConfiguration != null && BatchProcessConfiguration.GetSection("Queues:" + batchProcessQueueName + ":" + settingName) != null)
                    return BatchProcessConfiguration.GetSection("Queues:" + batchProcessQueueName + ":" + settingName).Value;
            }
            else
            {
                // A key present with an empty value returns the empty string from the next line,
                // the same result as a missing key.
                if (ConfigurationManager.AppSettings[settingName] != null)
                {
                    return ConfigurationManager.AppSettings[settingName].ToString();
                }
            }

            return "";
        }


        /// <summary>
        /// Returns the folder that holds the assembly containing this code, with a trailing
        /// backslash; a Location of ...\bin\x.dll gives ...\bin\. Only backslash is treated as a
        /// separator.
        /// </summary>
        public static string GetAppPath()
        {
            string rtn = "";
            rtn = System.Reflection.Assembly.GetExecutingAssembly().Location;
            if (rtn.EndsWith("\\"))
            {
                rtn = rtn.Substring(0, (rtn.Length) - 1);
                rtn = rtn.Substring(0, rtn.LastIndexOf("\\"));
                return rtn + "\\";
            }
            else
            {
                // A Location with no backslash makes LastIndexOf return -1, and Substring then
                // throws ArgumentOutOfRangeException.
                rtn = rtn.Substring(0, rtn.LastIndexOf("\\"));
                return rtn + "\\";
            }

        }

        /// <summary>
        /// Maps a two-letter country code to an English country name, mostly in upper case. The
        /// code is upper-cased first, so us and US both give UNITED STATES. An unknown code gives
        /// the empty string, and null throws NullReferenceException on ToUpper.
        /// GetCountryCodeFromName is the reverse lookup.
        /// </summary>
        public static string GetCountryName(string inSymbol)
        {
            string rtn = "";
            // Upper-casing the input makes the lookup case-insensitive.
            switch (inSymbol.ToUpper())
            {
                case "AF":
                    rtn = "AFGHANISTAN";
                    break;
                case "AX":
                    rtn = "ALAND";
                    break;
                case "AL":
                    rtn = "ALBANIA";
                    break;
                case "DZ":
                    rtn = "ALGERIA";
                    break;
                case "AS":
                    rtn = "AMERICAN SAMOA";
                    break;
                case "AD":
                    rtn = "ANDORRA";
                    break;
                case "AO":
                    rtn = "ANGOLA";
                    break;
                case "AI":
                    rtn = "ANGUILLA";
                    break;
                case "AQ":
                    rtn = "ANTARCTICA";
                    break;
                case "AG":
                    rtn = "ANTIGUA AND BARBUDA";
                    break;
                case "AR":
                    rtn = "ARGENTINA";
                    break;
                case "AM":
                    rtn = "ARMENIA";
                    break;
                case "AW":
                    rtn = "ARUBA";
                    break;
                case "AU":
                    rtn = "AUSTRALIA";
                    break;
                case "AT":
                    rtn = "AUSTRIA";
                    break;
                case "AZ":
                    rtn = "AZERBAIJAN";
                    break;
                case "BS":
                    rtn = "BAHAMAS";
                    break;
                case "BH":
                    rtn = "BAHRAIN";
                    break;
                case "BD":
                    rtn = "BANGLADESH";
                    break;
                case "BB":
                    rtn = "BARBADOS";
                    break;
                case "BY":
                    rtn = "BELARUS";
                    break;
                case "BE":
                    rtn = "BELGIUM";
                    break;
                case "BZ":
                    rtn = "BELIZE";
                    break;
                case "BJ":
                    rtn = "BENIN";
                    break;
                case "BM":
                    rtn = "BERMUDA";
                    break;
                case "BT":
                    rtn = "BHUTAN";
                    break;
                case "BO":
                    rtn = "BOLIVIA";
                    break;
                case "BA":
                    rtn = "BOSNIA AND HERZEGOVINA";
                    break;
                case "BW":
                    rtn = "BOTSWANA";
                    break;
                case "BV":
                    rtn = "BOUVET ISLAND";
                    break;
                case "BR":
                    rtn = "BRAZIL";
                    break;
                case "IO":
                    rtn = "BRITISH INDIAN OCEAN TERRITORY";
                    break;
                case "BN":
                    rtn = "BRUNEI DARUSSALAM";
                    break;
                case "BG":
                    rtn = "BULGARIA";
                    break;
                case "BF":
                    rtn = "BURKINA FASO";
                    break;
                case "BI":
                    rtn = "BURUNDI";
                    break;
                case "KH":
                    rtn = "CAMBODIA";
                    break;
                case "CM":
                    rtn = "CAMEROON";
                    break;
                case "CA":
                    rtn = "CANADA";
                    break;
                // GetCountryCodeFromName upper-cases its input before matching CANARY ISLANDS, so
                // the mixed-case name returned here still maps back to IC.
                case "IC":
                    rtn = "Canary Islands";
                    break;
                case "CV":
                    rtn = "CAPE VERDE";
                    break;
                case "KY":
                    rtn = "CAYMAN ISLANDS";
                    break;
                case "CF":
                    rtn = "CENTRAL AFRICAN REPUBLIC";
                    break;
                case "TD":
                    rtn = "CHAD";
                    break;
                case "CL":
                    rtn = "CHILE";
                    break;
                case "CN":
                    rtn = "CHINA";
                    break;
                case "CX":
                    rtn = "CHRISTMAS ISLAND";
                    break;
                case "CC":
                    rtn = "COCOS (KEELING) ISLANDS";
                    break;
                case "CO":
                    rtn = "COLOMBIA";
                    break;
                case "KM":
                    rtn = "COMOROS";
                    break;
                case "CG":
                    rtn = "CONGO";
                    break;
                case "CD":
                    rtn = "CONGO, THE DEMOCRATIC REPUBLIC OF THE";
                    break;
                case "CK":
                    rtn = "COOK ISLANDS";
                    break;
                case "CR":
                    rtn = "COSTA RICA";
                    break;
                case "CI":
                    rtn = "COTE D'IVOIRE";
                    break;
                case "HR":
                    rtn = "CROATIA";
                    break;
                case "CU":
                    rtn = "CUBA";
                    break;
                case "CY":
                    rtn = "CYPRUS";
                    break;
                case "CZ":
                    rtn = "CZECH REPUBLIC";
                    break;
                case "DK":
                    rtn = "DENMARK";
                    break;
                case "DJ":
                    rtn = "DJIBOUTI";
                    break;
                case "DM":
                    rtn = "DOMINICA";
                    break;
                case "DO":
                    rtn = "DOMINICAN REPUBLIC";
                    break;
                case "EC":
                    rtn = "ECUADOR";
                    break;
                case "EG":
                    rtn = "EGYPT";
                    break;
                case "SV":
                    rtn = "EL SALVADOR";
                    break;
                case "GQ":
                    rtn = "EQUATORIAL GUINEA";
                    break;
                case "ER":
                    rtn = "ERITREA";
                    break;
                case "EE":
                    rtn = "ESTONIA";
                    break;
                case "ET":
                    rtn = "ETHIOPIA";
                    break;
                case "FK":
                    rtn = "FALKLAND ISLANDS (MALVINAS)";
                    break;
                case "FO":
                    rtn = "FAROE ISLANDS";
                    break;
                case "FJ":
                    rtn = "FIJI";
                    break;
                case "FI":
                    rtn = "FINLAND";
                    break;
                case "FR":
                    rtn = "FRANCE";
                    break;
                case "GF":
                    rtn = "FRENCH GUIANA";
                    break;
                case "PF":
                    rtn = "FRENCH POLYNESIA";
                    break;
                case "TF":
                    rtn = "FRENCH SOUTHERN TERRITORIES";
                    break;
                case "GA":
                    rtn = "GABON";
                    break;
                case "GM":
                    rtn = "GAMBIA";
                    break;
                case "GE":
                    rtn = "GEORGIA";
                    break;
                case "DE":
                    rtn = "GERMANY";
                    break;
                case "GH":
                    rtn = "GHANA";
                    break;
                case "GI":
                    rtn = "GIBRALTAR";
                    break;
                case "GR":
                    rtn = "GREECE";
                    break;
                case "GL":
                    rtn = "GREENLAND";
                    break;
                case "GD":
                    rtn = "GRENADA";
                    break;
                case "GP":
                    rtn = "GUADELOUPE";
                    break;
                case "GU":
                    rtn = "GUAM";
                    break;
                case "GT":
                    rtn = "GUATEMALA";
                    break;
                case "GG":
                    rtn = "GUERNSEY";
                    break;
                case "GN":
                    rtn = "GUINEA";
                    break;
                case "GW":
                    rtn = "GUINEA-BISSAU";
                    break;
                case "GY":
                    rtn = "GUYANA";
                    break;
                case "HT":
                    rtn = "HAITI";
                    break;
                case "HM":
                    rtn = "HEARD ISLAND AND MCDONALD ISLANDS";
                    break;
                case "VA":
                    rtn = "HOLY SEE (VATICAN CITY STATE)";
                    break;
                case "HN":
                    rtn = "HONDURAS";
                    break;
                case "HK":
                    rtn = "HONG KONG";
                    break;
                case "HU":
                    rtn = "HUNGARY";
                    break;
                case "IS":
                    rtn = "ICELAND";
                    break;
                case "IN":
                    rtn = "INDIA";
                    break;
                case "ID":
                    rtn = "INDONESIA";
                    break;
                case "IR":
                    rtn = "IRAN, ISLAMIC REPUBLIC OF";
                    break;
                case "IQ":
                    rtn = "IRAQ";
                    break;
                case "IE":
                    rtn = "IRELAND";
                    break;
                case "IM":
                    rtn = "ISLE OF MAN";
                    break;
                case "IL":
                    rtn = "ISRAEL";
                    break;
                case "IT":
                    rtn = "ITALY";
                    break;
                case "JM":
                    rtn = "JAMAICA";
                    break;
                case "JP":
                    rtn = "JAPAN";
                    break;
                case "JE":
                    rtn = "JERSEY";
                    break;
                case "JO":
                    rtn = "JORDAN";
                    break;
                case "KZ":
                    rtn = "KAZAKHSTAN";
                    break;
                case "KE":
                    rtn = "KENYA";
                    break;
                case "KI":
                    rtn = "KIRIBATI";
                    break;
                case "KP":
                    rtn = "KOREA, DEMOCRATIC PEOPLE'S REPUBLIC OF";
                    break;
                case "KR":
                    rtn = "KOREA, REPUBLIC OF";
                    break;
                case "KW":
                    rtn = "KUWAIT";
                    break;
                case "KG":
                    rtn = "KYRGYZSTAN";
                    break;
                case "LA":
                    rtn = "LAO PEOPLE'S DEMOCRATIC REPUBLIC";
                    break;
                case "LV":
                    rtn = "LATVIA";
                    break;
                case "LB":
                    rtn = "LEBANON";
                    break;
                case "LS":
                    rtn = "LESOTHO";
                    break;
                case "LR":
                    rtn = "LIBERIA";
                    break;
                case "LY":
                    rtn = "LIBYAN ARAB JAMAHIRIYA";
                    break;
                case "LI":
                    rtn = "LIECHTENSTEIN";
                    break;
                case "LT":
                    rtn = "LITHUANIA";
                    break;
                case "LU":
                    rtn = "LUXEMBOURG";
                    break;
                case "MO":
                    rtn = "MACAO";
                    break;
                case "MK":
                    rtn = "MACEDONIA, THE FORMER YUGOSLAV REPUBLIC OF";
                    break;
                case "MG":
                    rtn = "MADAGASCAR";
                    break;
                case "MW":
                    rtn = "MALAWI";
                    break;
                case "MY":
                    rtn = "MALAYSIA";
                    break;
                case "MV":
                    rtn = "MALDIVES";
                    break;
                case "ML":
                    rtn = "MALI";
                    break;
                case "MT":
                    rtn = "MALTA";
                    break;
                case "MH":
                    rtn = "MARSHALL ISLANDS";
                    break;
                case "MQ":
                    rtn = "MARTINIQUE";
                    break;
                case "MR":
                    rtn = "MAURITANIA";
                    break;
                case "MU":
                    rtn = "MAURITIUS";
                    break;
                case "YT":
                    rtn = "MAYOTTE";
                    break;
                case "MX":
                    rtn = "MEXICO";
                    break;
                case "FM":
                    rtn = "MICRONESIA, FEDERATED STATES OF";
                    break;
                case "MD":
                    rtn = "MOLDOVA, REPUBLIC OF";
                    break;
                case "MC":
                    rtn = "MONACO";
                    break;
                case "MN":
                    rtn = "MONGOLIA";
                    break;
                case "ME":
                    rtn = "MONTENEGRO";
                    break;
                case "MS":
                    rtn = "MONTSERRAT";
                    break;
                case "MA":
                    rtn = "MOROCCO";
                    break;
                case "MZ":
                    rtn = "MOZAMBIQUE";
                    break;
                case "MM":
                    rtn = "MYANMAR";
                    break;
                case "NA":
                    rtn = "NAMIBIA";
                    break;
                case "NR":
                    rtn = "NAURU";
                    break;
                case "NP":
                    rtn = "NEPAL";
                    break;
                case "NL":
                    rtn = "NETHERLANDS";
                    break;
                case "AN":
                    rtn = "NETHERLANDS ANTILLES";
                    break;
                case "NC":
                    rtn = "NEW CALEDONIA";
                    break;
                case "NZ":
                    rtn = "NEW ZEALAND";
                    break;
                case "NI":
                    rtn = "NICARAGUA";
                    break;
                case "NE":
                    rtn = "NIGER";
                    break;
                case "NG":
                    rtn = "NIGERIA";
                    break;
                case "NU":
                    rtn = "NIUE";
                    break;
                case "NF":
                    rtn = "NORFOLK ISLAND";
                    break;
                case "MP":
                    rtn = "NORTHERN MARIANA ISLANDS";
                    break;
                case "NO":
                    rtn = "NORWAY";
                    break;
                case "OM":
                    rtn = "OMAN";
                    break;
                case "PK":
                    rtn = "PAKISTAN";
                    break;
                case "PW":
                    rtn = "PALAU";
                    break;
                case "PS":
                    rtn = "PALESTINIAN TERRITORY, OCCUPIED";
                    break;
                case "PA":
                    rtn = "PANAMA";
                    break;
                case "PG":
                    rtn = "PAPUA NEW GUINEA";
                    break;
                case "PY":
                    rtn = "PARAGUAY";
                    break;
                case "PE":
                    rtn = "PERU";
                    break;
                case "PH":
                    rtn = "PHILIPPINES";
                    break;
                case "PN":
                    rtn = "PITCAIRN";
                    break;
                case "PL":
                    rtn = "POLAND";
                    break;
                case "PT":
                    rtn = "PORTUGAL";
                    break;
                case "PR":
                    rtn = "PUERTO RICO";
                    break;
                case "QA":
                    rtn = "QATAR";
                    break;
                case "RE":
                    rtn = "REUNION";
                    break;
                case "RO":
                    rtn = "ROMANIA";
                    break;
                case "RU":
                    rtn = "RUSSIAN FEDERATION";
                    break;
                case "RW":
                    rtn = "RWANDA";
                    break;
                case "BL":
                    rtn = "SAINT BARTHELEMY";
                    break;
                case "SH":
                    rtn = "SAINT HELENA";
                    break;
                case "KN":
                    rtn = "SAINT KITTS AND NEVIS";
                    break;
                case "LC":
                    rtn = "SAINT LUCIA";
                    break;
                case "MF":
                    rtn = "SAINT MARTIN (FRENCH)";
                    break;
                case "PM":
                    rtn = "SAINT PIERRE AND MIQUELON";
                    break;
                case "VC":
                    rtn = "SAINT VINCENT AND THE GRENADINES";
                    break;
                case "WS":
                    rtn = "SAMOA";
                    break;
                case "SM":
                    rtn = "SAN MARINO";
                    break;
                case "ST":
                    rtn = "SAO TOME AND PRINCIPE";
                    break;
                case "SA":
                    rtn = "SAUDI ARABIA";
                    break;
                case "SN":
                    rtn = "SENEGAL";
                    break;
                case "RS":
                    rtn = "SERBIA";
                    break;
                case "SC":
                    rtn = "SEYCHELLES";
                    break;
                case "SL":
                    rtn = "SIERRA LEONE";
                    break;
                case "SG":
                    rtn = "SINGAPORE";
                    break;
                case "SK":
                    rtn = "SLOVAKIA";
                    break;
                case "SI":
                    rtn = "SLOVENIA";
                    break;
                case "SB":
                    rtn = "SOLOMON ISLANDS";
                    break;
                case "SO":
                    rtn = "SOMALIA";
                    break;
                case "ZA":
                    rtn = "SOUTH AFRICA";
                    break;
                case "GS":
                    rtn = "SOUTH GEORGIA AND THE SOUTH SANDWICH ISLANDS";
                    break;
                case "ES":
                    rtn = "SPAIN";
                    break;
                case "LK":
                    rtn = "SRI LANKA";
                    break;
                case "SD":
                    rtn = "SUDAN";
                    break;
                case "SR":
                    rtn = "SURINAME";
                    break;
                case "SJ":
                    rtn = "SVALBARD AND JAN MAYEN";
                    break;
                case "SZ":
                    rtn = "SWAZILAND";
                    break;
                case "SE":
                    rtn = "SWEDEN";
                    break;
                case "CH":
                    rtn = "SWITZERLAND";
                    break;
                case "SY":
                    rtn = "SYRIAN ARAB REPUBLIC";
                    break;
                case "TW":
                    rtn = "TAIWAN, PROVINCE OF CHINA";
                    break;
                case "TJ":
                    rtn = "TAJIKISTAN";
                    break;
                case "TZ":
                    rtn = "TANZANIA, UNITED REPUBLIC OF";
                    break;
                case "TH":
                    rtn = "THAILAND";
                    break;
                case "TL":
                    rtn = "TIMOR-LESTE";
                    break;
                case "TG":
                    rtn = "TOGO";
                    break;
                case "TK":
                    rtn = "TOKELAU";
                    break;
                case "TO":
                    rtn = "TONGA";
                    break;
                case "TT":
                    rtn = "TRINIDAD AND TOBAGO";
                    break;
                case "TN":
                    rtn = "TUNISIA";
                    break;
                case "TR":
                    rtn = "TURKEY";
                    break;
                case "TM":
                    rtn = "TURKMENISTAN";
                    break;
                case "TC":
                    rtn = "TURKS CAICOS ISLANDS";
                    break;
                case "TV":
                    rtn = "TUVALU";
                    break;
                case "UG":
                    rtn = "UGANDA";
                    break;
                case "UA":
                    rtn = "UKRAINE";
                    break;
                case "AE":
                    rtn = "UNITED ARAB EMIRATES";
                    break;
                case "GB":
                    rtn = "UNITED KINGDOM";
                    break;
                case "US":
                    rtn = "UNITED STATES";
                    break;
                case "UM":
                    rtn = "UNITED STATES MINOR OUTLYING ISLANDS";
                    break;
                case "UY":
                    rtn = "URUGUAY";
                    break;
                case "UZ":
                    rtn = "UZBEKISTAN";
                    break;
                case "VU":
                    rtn = "VANUATU";
                    break;
                case "VE":
                    rtn = "VENEZUELA";
                    break;
                case "VN":
                    rtn = "VIET NAM";
                    break;
                case "VG":
                    rtn = "VIRGIN ISLANDS, BRITISH";
                    break;
                case "VI":
                    rtn = "VIRGIN ISLANDS, US";
                    break;
                case "WF":
                    rtn = "WALLIS AND FUTUNA";
                    break;
                case "EH":
                    rtn = "WESTERN SAHARA";
                    break;
                case "YE":
                    rtn = "YEMEN";
                    break;
                case "ZM":
                    rtn = "ZAMBIA";
                    break;
                case "ZW":
                    rtn = "ZIMBABWE";
                    break;
            }
            // When no case matched, the result is still the empty string, so an unknown code and a
            // code with no name look the same to the caller.
            return rtn;
        }

        /// <summary>
        /// Reverse of GetCountryName. The name is upper-cased and matched against the same names
        /// plus some shorter aliases, such as BOSNIA, IRAN or NORTH KOREA. Names with other
        /// spelling or punctuation do not match, and null throws on ToUpper.
        /// </summary>
        public static string GetCountryCodeFromName(string inName)
        {
            // An unmatched name is returned unchanged, so a value that is already a code passes
            // through (US gives US). A caller that needs a code must check the result, because an
            // unknown name comes back as the name.
            string rtn = inName;
            switch (inName.ToUpper())
            {
                case "AFGHANISTAN":
                    rtn = "AF";
                    break;
                case "ALAND":
                    rtn = "AX";
                    break;
                case "ALBANIA":
                    rtn = "AL";
                    break;
                case "ALGERIA":
                    rtn = "DZ";
                    break;
                case "AMERICAN SAMOA":
                    rtn = "AS";
                    break;
                case "ANDORRA":
                    rtn = "AD";
                    break;
                case "ANGOLA":
                    rtn = "AO";
                    break;
                case "ANGUILLA":
                    rtn = "AI";
                    break;
                case "ANTARCTICA":
                    rtn = "AQ";
                    break;
                // Several cases share one result so that a short form and the full name map alike:
                // ANTIGUA and ANTIGUA AND BARBUDA both give AG.
                case "ANTIGUA AND BARBUDA":
                case "ANTIGUA":
                    rtn = "AG";
                    break;
                case "ARGENTINA":
                    rtn = "AR";
                    break;
                case "ARMENIA":
                    rtn = "AM";
                    break;
                case "ARUBA":
                    rtn = "AW";
                    break;
                case "AUSTRALIA":
                    rtn = "AU";
                    break;
                case "AUSTRIA":
                    rtn = "AT";
                    break;
                case "AZERBAIJAN":
                    rtn = "AZ";
                    break;
                case "BAHAMAS":
                    rtn = "BS";
                    break;
                case "BAHRAIN":
                    rtn = "BH";
                    break;
                case "BANGLADESH":
                    rtn = "BD";
                    break;
                case "BARBADOS":
                    rtn = "BB";
                    break;
                case "BELARUS":
                    rtn = "BY";
                    break;
                case "BELGIUM":
                    rtn = "BE";
                    break;
                case "BELIZE":
                    rtn = "BZ";
                    break;
                case "BENIN":
                    rtn = "BJ";
                    break;
                case "BERMUDA":
                    rtn = "BM";
                    break;
                case "BHUTAN":
                    rtn = "BT";
                    break;
                case "BOLIVIA":
                    rtn = "BO";
                    break;
                case "BOSNIA AND HERZEGOVINA":
                case "BOSNIA":
                    rtn = "BA";
                    break;
                case "BOTSWANA":
                    rtn = "BW";
                    break;
                case "BOUVET ISLAND":
                    rtn = "BV";
                    break;
                case "BRAZIL":
                    rtn = "BR";
                    break;
                case "BRITISH INDIAN OCEAN TERRITORY":
                    rtn = "IO";
                    break;
                case "BRUNEI DARUSSALAM":
                    rtn = "BN";
                    break;
                case "BULGARIA":
                    rtn = "BG";
                    break;
                case "BURKINA FASO":
                    rtn = "BF";
                    break;
                case "BURUNDI":
                    rtn = "BI";
                    break;
                case "CAMBODIA":
                    rtn = "KH";
                    break;
                case "CAMEROON":
                    rtn = "CM";
                    break;
                case "CANADA":
                    rtn = "CA";
                    break;
                case "CANARY ISLANDS":
                    rtn = "IC";
                    break;
                case "CAPE VERDE":
                    rtn = "CV";
                    break;
                case "CAYMAN ISLANDS":
                    rtn = "KY";
                    break;
                case "CENTRAL AFRICAN REPUBLIC":
                    rtn = "CF";
                    break;
                case "CHAD":
                    rtn = "TD";
                    break;
                case "CHILE":
                    rtn = "CL";
                    break;
                case "CHINA":
                    rtn = "CN";
                    break;
                case "CHRISTMAS ISLAND":
                    rtn = "CX";
                    break;
                case "COCOS (KEELING) ISLANDS":
                case "COCOS ISLANDS":
                    rtn = "CC";
                    break;
                case "COLOMBIA":
                    rtn = "CO";
                    break;
                case "COMOROS":
                    rtn = "KM";
                    break;
                case "CONGO":
                    rtn = "CG";
                    break;
                case "CONGO, THE DEMOCRATIC REPUBLIC OF THE":
                    rtn = "CD";
                    break;
                case "COOK ISLANDS":
                    rtn = "CK";
                    break;
                case "COSTA RICA":
                    rtn = "CR";
                    break;
                case "COTE D'IVOIRE":
                    rtn = "CI";
                    break;
                case "CROATIA":
                    rtn = "HR";
                    break;
                case "CUBA":
                    rtn = "CU";
                    break;
                case "CYPRUS":
                    rtn = "CY";
                    break;
                case "CZECH REPUBLIC":
                    rtn = "CZ";
                    break;
                case "DENMARK":
                    rtn = "DK";
                    break;
                case "DJIBOUTI":
                    rtn = "DJ";
                    break;
                case "DOMINICA":
                    rtn = "DM";
                    break;
                case "DOMINICAN REPUBLIC":
                    rtn = "DO";
                    break;
                case "ECUADOR":
                    rtn = "EC";
                    break;
                case "EGYPT":
                    rtn = "EG";
                    break;
                case "EL SALVADOR":
                    rtn = "SV";
                    break;
                case "EQUATORIAL GUINEA":
                    rtn = "GQ";
                    break;
                case "ERITREA":
                    rtn = "ER";
                    break;
                case "ESTONIA":
                    rtn = "EE";
                    break;
                case "ETHIOPIA":
                    rtn = "ET";
                    break;
                case "FALKLAND ISLANDS (MALVINAS)":
                case "FALKLAND ISLANDS":
                    rtn = "FK";
                    break;
                case "FAROE ISLANDS":
                    rtn = "FO";
                    break;
                case "FIJI":
                    rtn = "FJ";
                    break;
                case "FINLAND":
                    rtn = "FI";
                    break;
                case "FRANCE":
                    rtn = "FR";
                    break;
                case "FRENCH GUIANA":
                    rtn = "GF";
                    break;
                case "FRENCH POLYNESIA":
                    rtn = "PF";
                    break;
                case "FRENCH SOUTHERN TERRITORIES":
                    rtn = "TF";
                    break;
                case "GABON":
                    rtn = "GA";
                    break;
                case "GAMBIA":
                    rtn = "GM";
                    break;
                case "GEORGIA":
                    rtn = "GE";
                    break;
                case "GERMANY":
                    rtn = "DE";
                    break;
                case "GHANA":
                    rtn = "GH";
                    break;
                case "GIBRALTAR":
                    rtn = "GI";
                    break;
                case "GREECE":
                    rtn = "GR";
                    break;
                case "GREENLAND":
                    rtn = "GL";
                    break;
                case "GRENADA":
                    rtn = "GD";
                    break;
                case "GUADELOUPE":
                    rtn = "GP";
                    break;
                case "GUAM":
                    rtn = "GU";
                    break;
                case "GUATEMALA":
                    rtn = "GT";
                    break;
                case "GUERNSEY":
                    rtn = "GG";
                    break;
                case "GUINEA":
                    rtn = "GN";
                    break;
                case "GUINEA-BISSAU":
                    rtn = "GW";
                    break;
                case "GUYANA":
                    rtn = "GY";
                    break;
                case "HAITI":
                    rtn = "HT";
                    break;
                case "HEARD ISLAND AND MCDONALD ISLANDS":
                case "HEARD ISLAND":
                case "MCDONALD ISLANDS":
                    rtn = "HM";
                    break;
                case "HOLY SEE (VATICAN CITY STATE)":
                case "HOLY SEE":
                case "VATICAN CITY STATE":
                    rtn = "VA";
                    break;
                case "HONDURAS":
                    rtn = "HN";
                    break;
                case "HONG KONG":
                    rtn = "HK";
                    break;
                case "HUNGARY":
                    rtn = "HU";
                    break;
                case "ICELAND":
                    rtn = "IS";
                    break;
                case "INDIA":
                    rtn = "IN";
                    break;
                case "INDONESIA":
                    rtn = "ID";
                    break;
                case "IRAN, ISLAMIC REPUBLIC OF":
                case "IRAN":
                    rtn = "IR";
                    break;
                case "IRAQ":
                    rtn = "IQ";
                    break;
                case "IRELAND":
                    rtn = "IE";
                    break;
                case "ISLE OF MAN":
                    rtn = "IM";
                    break;
                case "ISRAEL":
                    rtn = "IL";
                    break;
                case "ITALY":
                    rtn = "IT";
                    break;
                case "JAMAICA":
                    rtn = "JM";
                    break;
                case "JAPAN":
                    rtn = "JP";
                    break;
                case "JERSEY":
                    rtn = "JE";
                    break;
                case "JORDAN":
                    rtn = "JO";
                    break;
                case "KAZAKHSTAN":
                    rtn = "KZ";
                    break;
                case "KENYA":
                    rtn = "KE";
                    break;
                case "KIRIBATI":
                    rtn = "KI";
                    break;
                case "KOREA, DEMOCRATIC PEOPLE'S REPUBLIC OF":
                case "NORTH KOREA":
                    rtn = "KP";
                    break;
                case "KOREA, REPUBLIC OF":
                case "SOUTH KOREA":
                    rtn = "KR";
                    break;
                case "KUWAIT":
                    rtn = "KW";
                    break;
                case "KYRGYZSTAN":
                    rtn = "KG";
                    break;
                case "LAO PEOPLE'S DEMOCRATIC REPUBLIC":
                case "LAO":
                    rtn = "LA";
                    break;
                case "LATVIA":
                    rtn = "LV";
                    break;
                case "LEBANON":
                    rtn = "LB";
                    break;
                case "LESOTHO":
                    rtn = "LS";
                    break;
                case "LIBERIA":
                    rtn = "LR";
                    break;
                case "LIBYAN ARAB JAMAHIRIYA":
                    rtn = "LY";
                    break;
                case "LIECHTENSTEIN":
                    rtn = "LI";
                    break;
                case "LITHUANIA":
                    rtn = "LT";
                    break;
                case "LUXEMBOURG":
                    rtn = "LU";
                    break;
                case "MACAO":
                    rtn = "MO";
                    break;
                case "MACEDONIA, THE FORMER YUGOSLAV REPUBLIC OF":
                case "MACEDONIA":
                    rtn = "MK";
                    break;
                case "MADAGASCAR":
                    rtn = "MG";
                    break;
                case "MALAWI":
                    rtn = "MW";
                    break;
                case "MALAYSIA":
                    rtn = "MY";
                    break;
                case "MALDIVES":
                    rtn = "MV";
                    break;
                case "MALI":
                    rtn = "ML";
                    break;
                case "MALTA":
                    rtn = "MT";
                    break;
                case "MARSHALL ISLANDS":
                    rtn = "MH";
                    break;
                case "MARTINIQUE":
                    rtn = "MQ";
                    break;
                case "MAURITANIA":
                    rtn = "MR";
                    break;
                case "MAURITIUS":
                    rtn = "MU";
                    break;
                case "MAYOTTE":
                    rtn = "YT";
                    break;
                case "MEXICO":
                    rtn = "MX";
                    break;
                case "MICRONESIA, FEDERATED STATES OF":
                case "MICRONESIA":
                    rtn = "FM";
                    break;
                case "MOLDOVA, REPUBLIC OF":
                case "MOLDOVA":
                    rtn = "MD";
                    break;
                case "MONACO":
                    rtn = "MC";
                    break;
                case "MONGOLIA":
                    rtn = "MN";
                    break;
                case "MONTENEGRO":
                    rtn = "ME";
                    break;
                case "MONTSERRAT":
                    rtn = "MS";
                    break;
                case "MOROCCO":
                    rtn = "MA";
                    break;
                case "MOZAMBIQUE":
                    rtn = "MZ";
                    break;
                case "MYANMAR":
                    rtn = "MM";
                    break;
                case "NAMIBIA":
                    rtn = "NA";
                    break;
                case "NAURU":
                    rtn = "NR";
                    break;
                case "NEPAL":
                    rtn = "NP";
                    break;
                case "NETHERLANDS":
                    rtn = "NL";
                    break;
                case "NETHERLANDS ANTILLES":
                    rtn = "AN";
                    break;
                case "NEW CALEDONIA":
                    rtn = "NC";
                    break;
                case "NEW ZEALAND":
                    rtn = "NZ";
                    break;
                case "NICARAGUA":
                    rtn = "NI";
                    break;
                case "NIGER":
                    rtn = "NE";
                    break;
                case "NIGERIA":
                    rtn = "NG";
                    break;
                case "NIUE":
                    rtn = "NU";
                    break;
                case "NORFOLK ISLAND":
                    rtn = "NF";
                    break;
                case "NORTHERN MARIANA ISLANDS":
                    rtn = "MP";
                    break;
                case "NORWAY":
                    rtn = "NO";
                    break;
                case "OMAN":
                    rtn = "OM";
                    break;
                case "PAKISTAN":
                    rtn = "PK";
                    break;
                case "PALAU":
                    rtn = "PW";
                    break;
                case "PALESTINIAN TERRITORY, OCCUPIED":
                case "PALESTINE":
                    rtn = "PS";
                    break;
                case "PANAMA":
                    rtn = "PA";
                    break;
                case "PAPUA NEW GUINEA":
                    rtn = "PG";
                    break;
                case "PARAGUAY":
                    rtn = "PY";
                    break;
                case "PERU":
                    rtn = "PE";
                    break;
                case "PHILIPPINES":
                    rtn = "PH";
                    break;
                case "PITCAIRN":
                    rtn = "PN";
                    break;
                case "POLAND":
                    rtn = "PL";
                    break;
                case "PORTUGAL":
                    rtn = "PT";
                    break;
                case "PUERTO RICO":
                    rtn = "PR";
                    break;
                case "QATAR":
                    rtn = "QA";
                    break;
                case "REUNION":
                    rtn = "RE";
                    break;
                case "ROMANIA":
                    rtn = "RO";
                    break;
                case "RUSSIAN FEDERATION":
                    rtn = "RU";
                    break;
                case "RWANDA":
                    rtn = "RW";
                    break;
                case "SAINT BARTHELEMY":
                    rtn = "BL";
                    break;
                case "SAINT HELENA":
                    rtn = "SH";
                    break;
                case "SAINT KITTS AND NEVIS":
                    rtn = "KN";
                    break;
                case "SAINT LUCIA":
                    rtn = "LC";
                    break;
                case "SAINT MARTIN (FRENCH)":
                case "SAINT MARTIN":
                    rtn = "MF";
                    break;
                case "SAINT PIERRE AND MIQUELON":
                case "SAINT PIERRE":
                case "MIQUELON":
                    rtn = "PM";
                    break;
                case "SAINT VINCENT AND THE GRENADINES":
                case "SAINT VINCENT":
                case "GRENADINES":
                    rtn = "VC";
                    break;
                case "SAMOA":
                    rtn = "WS";
                    break;
                case "SAN MARINO":
                    rtn = "SM";
                    break;
                case "SAO TOME AND PRINCIPE":
                    rtn = "ST";
                    break;
                case "SAUDI ARABIA":
                    rtn = "SA";
                    break;
                case "SENEGAL":
                    rtn = "SN";
                    break;
                case "SERBIA":
                    rtn = "RS";
                    break;
                case "SEYCHELLES":
                    rtn = "SC";
                    break;
                case "SIERRA LEONE":
                    rtn = "SL";
                    break;
                case "SINGAPORE":
                    rtn = "SG";
                    break;
                case "SLOVAKIA":
                    rtn = "SK";
                    break;
                case "SLOVENIA":
                    rtn = "SI";
                    break;
                case "SOLOMON ISLANDS":
                    rtn = "SB";
                    break;
                case "SOMALIA":
                    rtn = "SO";
                    break;
                case "SOUTH AFRICA":
                    rtn = "ZA";
                    break;
                case "SOUTH GEORGIA AND THE SOUTH SANDWICH ISLANDS":
                case "SOUTH GEORGIA":
                case "SOUTH SANDWICH ISLANDS":
                    rtn = "GS";
                    break;
                case "SPAIN":
                    rtn = "ES";
                    break;
                case "SRI LANKA":
                    rtn = "LK";
                    break;
                case "SUDAN":
                    rtn = "SD";
                    break;
                case "SURINAME":
                    rtn = "SR";
                    break;
                case "SVALBARD AND JAN MAYEN":
                    rtn = "SJ";
                    break;
                case "SWAZILAND":
                    rtn = "SZ";
                    break;
                case "SWEDEN":
                    rtn = "SE";
                    break;
                case "SWITZERLAND":
                    rtn = "CH";
                    break;
                case "SYRIAN ARAB REPUBLIC":
                    rtn = "SY";
                    break;
                case "TAIWAN, PROVINCE OF CHINA":
                case "TAIWAN":
                    rtn = "TW";
                    break;
                case "TAJIKISTAN":
                    rtn = "TJ";
                    break;
                case "TANZANIA, UNITED REPUBLIC OF":
                case "TANZANIA":
                    rtn = "TZ";
                    break;
                case "THAILAND":
                    rtn = "TH";
                    break;
                case "TIMOR-LESTE":
                    rtn = "TL";
                    break;
                case "TOGO":
                    rtn = "TG";
                    break;
                case "TOKELAU":
                    rtn = "TK";
                    break;
                case "TONGA":
                    rtn = "TO";
                    break;
                case "TRINIDAD AND TOBAGO":
                    rtn = "TT";
                    break;
                case "TUNISIA":
                    rtn = "TN";
                    break;
                case "TURKEY":
                    rtn = "TR";
                    break;
                case "TURKMENISTAN":
                    rtn = "TM";
                    break;
                case "TURKS CAICOS ISLANDS":
                    rtn = "TC";
                    break;
                case "TUVALU":
                    rtn = "TV";
                    break;
                case "UGANDA":
                    rtn = "UG";
                    break;
                case "UKRAINE":
                    rtn = "UA";
                    break;
                case "UNITED ARAB EMIRATES":
                    rtn = "AE";
                    break;
                case "UNITED KINGDOM":
                    rtn = "GB";
                    break;
                // Both the name GetCountryName produces and the longer form give US.
                case "UNITED STATES":
                case "UNITED STATES OF AMERICA":
                    rtn = "US";
                    break;
                case "UNITED STATES MINOR OUTLYING ISLANDS":
                    rtn = "UM";
                    break;
                case "URUGUAY":
                    rtn = "UY";
                    break;
                case "UZBEKISTAN":
                    rtn = "UZ";
                    break;
                case "VANUATU":
                    rtn = "VU";
                    break;
                case "VENEZUELA":
                    rtn = "VE";
                    break;
                case "VIET NAM":
                    rtn = "VN";
                    break;
                case "VIRGIN ISLANDS, BRITISH":
                    rtn = "VG";
                    break;
                case "VIRGIN ISLANDS, US":
                    rtn = "VI";
                    break;
                case "WALLIS AND FUTUNA":
                    rtn = "WF";
                    break;
                case "WESTERN SAHARA":
                    rtn = "EH";
                    break;
                case "YEMEN":
                    rtn = "YE";
                    break;
                case "ZAMBIA":
                    rtn = "ZM";
                    break;
                case "ZIMBABWE":
                    rtn = "ZW";
                    break;
            }
            return rtn;
        }

        /// <summary>
        /// Maps a two-letter code to its three-letter form. Any code without a case, including null
        /// and the empty string, throws an Error built from an Exception whose message names the
        /// code.
        /// </summary>
        public static string Get3DigitCountryCode(string inCode)
        {
            // No ToUpper here, so the match is exact and case-sensitive: US gives USA, but us
            // throws.
            switch (inCode)
            {
                case "AF":
                    return "AFG";
                case "AX":
                    return "ALA";
                case "AL":
                    return "ALB";
                case "DZ":
                    return "DZA";
                case "AS":
                    return "ASM";
                case "AD":
                    return "AND";
                case "AO":
                    return "AGO";
                case "AI":
                    return "AIA";
                case "AQ":
                    return "ATA";
                case "AG":
                    return "ATG";
                case "AR":
                    return "ARG";
                case "AM":
                    return "ARM";
                case "AW":
                    return "ABW";
                case "AU":
                    return "AUS";
                case "AT":
                    return "AUT";
                case "AZ":
                    return "AZE";
                case "BS":
                    return "BHS";
                case "BH":
                    return "BHR";
                case "BD":
                    return "BGD";
                case "BB":
                    return "BRB";
                case "BY":
                    return "BLR";
                case "BE":
                    return "BEL";
                case "BZ":
                    return "BLZ";
                case "BJ":
                    return "BEN";
                case "BM":
                    return "BMU";
                case "BT":
                    return "BTN";
                case "BO":
                    return "BOL";
                // BQ, CW and SX have cases here but not in GetCountryName, while IC and AN, which
                // GetCountryName knows, have none here and so throw.
                case "BQ":
                    return "BES";
                case "BA":
                    return "BIH";
                case "BW":
                    return "BWA";
                case "BV":
                    return "BVT";
                case "BR":
                    return "BRA";
                case "IO":
                    return "IOT";
                case "BN":
                    return "BRN";
                case "BG":
                    return "BGR";
                case "BF":
                    return "BFA";
                case "BI":
                    return "BDI";
                case "KH":
                    return "KHM";
                case "CM":
                    return "CMR";
                case "CA":
                    return "CAN";
                case "CV":
                    return "CPV";
                case "KY":
                    return "CYM";
                case "CF":
                    return "CAF";
                case "TD":
                    return "TCD";
                case "CL":
                    return "CHL";
                case "CN":
                    return "CHN";
                case "CX":
                    return "CXR";
                case "CC":
                    return "CCK";
                case "CO":
                    return "COL";
                case "KM":
                    return "COM";
                case "CG":
                    return "COG";
                case "CD":
                    return "COD";
                case "CK":
                    return "COK";
                case "CR":
                    return "CRI";
                case "CI":
                    return "CIV";
                case "HR":
                    return "HRV";
                case "CU":
                    return "CUB";
                case "CW":
                    return "CUW";
                case "CY":
                    return "CYP";
                case "CZ":
                    return "CZE";
                case "DK":
                    return "DNK";
                case "DJ":
                    return "DJI";
                case "DM":
                    return "DMA";
                case "DO":
                    return "DOM";
                case "EC":
                    return "ECU";
                case "EG":
                    return "EGY";
                case "SV":
                    return "SLV";
                case "GQ":
                    return "GNQ";
                case "ER":
                    return "ERI";
                case "EE":
                    return "EST";
                case "ET":
                    return "ETH";
                case "FK":
                    return "FLK";
                case "FO":
                    return "FRO";
                case "FJ":
                    return "FJI";
                case "FI":
                    return "FIN";
                case "FR":
                    return "FRA";
                case "GF":
                    return "GUF";
                case "PF":
                    return "PYF";
                case "TF":
                    return "ATF";
                case "GA":
                    return "GAB";
                case "GM":
                    return "GMB";
                case "GE":
                    return "GEO";
                case "DE":
                    return "DEU";
                case "GH":
                    return "GHA";
                case "GI":
                    return "GIB";
                case "GR":
                    return "GRC";
                case "GL":
                    return "GRL";
                case "GD":
                    return "GRD";
                case "GP":
                    return "GLP";
                case "GU":
                    return "GUM";
                case "GT":
                    return "GTM";
                case "GG":
                    return "GGY";
                case "GN":
                    return "GIN";
                case "GW":
                    return "GNB";
                case "GY":
                    return "GUY";
                case "HT":
                    return "HTI";
                case "HM":
                    return "HMD";
                case "VA":
                    return "VAT";
                case "HN":
                    return "HND";
                case "HK":
                    return "HKG";
                case "HU":
                    return "HUN";
                case "IS":
                    return "ISL";
                case "IN":
                    return "IND";
                case "ID":
                    return "IDN";
                case "IR":
                    return "IRN";
                case "IQ":
                    return "IRQ";
                case "IE":
                    return "IRL";
                case "IM":
                    return "IMN";
                case "IL":
                    return "ISR";
                case "IT":
                    return "ITA";
                case "JM":
                    return "JAM";
                case "JP":
                    return "JPN";
                case "JE":
                    return "JEY";
                case "JO":
                    return "JOR";
                case "KZ":
                    return "KAZ";
                case "KE":
                    return "KEN";
                case "KI":
                    return "KIR";
                case "KP":
                    return "PRK";
                case "KR":
                    return "KOR";
                case "KW":
                    return "KWT";
                case "KG":
                    return "KGZ";
                case "LA":
                    return "LAO";
                case "LV":
                    return "LVA";
                case "LB":
                    return "LBN";
                case "LS":
                    return "LSO";
                case "LR":
                    return "LBR";
                case "LY":
                    return "LBY";
                case "LI":
                    return "LIE";
                case "LT":
                    return "LTU";
                case "LU":
                    return "LUX";
                case "MO":
                    return "MAC";
                case "MK":
                    return "MKD";
                case "MG":
                    return "MDG";
                case "MW":
                    return "MWI";
                case "MY":
                    return "MYS";
                case "MV":
                    return "MDV";
                case "ML":
                    return "MLI";
                case "MT":
                    return "MLT";
                case "MH":
                    return "MHL";
                case "MQ":
                    return "MTQ";
                case "MR":
                    return "MRT";
                case "MU":
                    return "MUS";
                case "YT":
                    return "MYT";
                case "MX":
                    return "MEX";
                case "FM":
                    return "FSM";
                case "MD":
                    return "MDA";
                case "MC":
                    return "MCO";
                case "MN":
                    return "MNG";
                case "ME":
                    return "MNE";
                case "MS":
                    return "MSR";
                case "MA":
                    return "MAR";
                case "MZ":
                    return "MOZ";
                case "MM":
                    return "MMR";
                case "NA":
                    return "NAM";
                case "NR":
                    return "NRU";
                case "NP":
                    return "NPL";
                case "NL":
                    return "NLD";
                case "NC":
                    return "NCL";
                case "NZ":
                    return "NZL";
                case "NI":
                    return "NIC";
                case "NE":
                    return "NER";
                case "NG":
                    return "NGA";
                case "NU":
                    return "NIU";
                case "NF":
                    return "NFK";
                case "MP":
                    return "MNP";
                case "NO":
                    return "NOR";
                case "OM":
                    return "OMN";
                case "PK":
                    return "PAK";
                case "PW":
                    return "PLW";
                case "PS":
                    return "PSE";
                case "PA":
                    return "PAN";
                case "PG":
                    return "PNG";
                case "PY":
                    return "PRY";
                case "PE":
                    return "PER";
                case "PH":
                    return "PHL";
                case "PN":
                    return "PCN";
                case "PL":
                    return "POL";
                case "PT":
                    return "PRT";
                case "PR":
                    return "PRI";
                case "QA":
                    return "QAT";
                case "RE":
                    return "REU";
                case "RO":
                    return "ROU";
                case "RU":
                    return "RUS";
                case "RW":
                    return "RWA";
                case "BL":
                    return "BLM";
                case "SH":
                    return "SHN";
                case "KN":
                    return "KNA";
                case "LC":
                    return "LCA";
                case "MF":
                    return "MAF";
                case "PM":
                    return "SPM";
                case "VC":
                    return "VCT";
                case "WS":
                    return "WSM";
                case "SM":
                    return "SMR";
                case "ST":
                    return "STP";
                case "SA":
                    return "SAU";
                case "SN":
                    return "SEN";
                case "RS":
                    return "SRB";
                case "SC":
                    return "SYC";
                case "SL":
                    return "SLE";
                case "SG":
                    return "SGP";
                case "SX":
                    return "SXM";
                case "SK":
                    return "SVK";
                case "SI":
                    return "SVN";
                case "SB":
                    return "SLB";
                case "SO":
                    return "SOM";
                case "ZA":
                    return "ZAF";
                case "GS":
                    return "SGS";
                case "ES":
                    return "ESP";
                case "LK":
                    return "LKA";
                case "SD":
                    return "SDN";
                case "SR":
                    return "SUR";
                case "SJ":
                    return "SJM";
                case "SZ":
                    return "SWZ";
                case "SE":
                    return "SWE";
                case "CH":
                    return "CHE";
                case "SY":
                    return "SYR";
                case "TW":
                    return "TWN";
                case "TJ":
                    return "TJK";
                case "TZ":
                    return "TZA";
                case "TH":
                    return "THA";
                case "TL":
                    return "TLS";
                case "TG":
                    return "TGO";
                case "TK":
                    return "TKL";
                case "TO":
                    return "TON";
                case "TT":
                    return "TTO";
                case "TN":
                    return "TUN";
                case "TR":
                    return "TUR";
                case "TM":
                    return "TKM";
                case "TC":
                    return "TCA";
                case "TV":
                    return "TUV";
                case "UG":
                    return "UGA";
                case "UA":
                    return "UKR";
                case "AE":
                    return "ARE";
                case "GB":
                    return "GBR";
                case "US":
                    return "USA";
                case "UM":
                    return "UMI";
                case "UY":
                    return "URY";
                case "UZ":
                    return "UZB";
                case "VU":
                    return "VUT";
                case "VE":
                    return "VEN";
                case "VN":
                    return "VNM";
                case "VG":
                    return "VGB";
                case "VI":
                    return "VIR";
                case "WF":
                    return "WLF";
                case "EH":
                    return "ESH";
                case "YE":
                    return "YEM";
                case "ZM":
                    return "ZMB";
                case "ZW":
                    return "ZWE";
                default:
                    Exception err = new Exception("Unable to find 3 digit country code for code " + inCode);
                    throw new Error(err.Message, err, "COMMON", "Error searching for 3 digit country code", DateTime.Now);

            }
        }

        /// <summary>
        /// Finds the two-letter code for a three-letter code through .NET's region data instead of
        /// a table. Each specific culture installed on the machine is turned into a RegionInfo, and
        /// the first whose ThreeLetterISORegionName matches, ignoring case, wins, so usa gives US.
        /// The result depends on the culture data present on the machine.
        /// </summary>
        public static string Get2DigitCountryCodeFrom3Digit(string name)
        {
            // The length check runs before ToUpper, so null throws NullReferenceException here
            // rather than ArgumentException.
            if (name.Length != 3)
            {
                throw new ArgumentException("name must be three letters.");
            }

            name = name.ToUpper();

            // Each call walks the whole culture list and builds one RegionInfo per culture until a
            // match is found.
            foreach (var ci in System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.SpecificCultures))
            {
                // The region comes from the culture name, e.g. en-US gives the US region. Several
                // cultures share a region, so one region may be checked many times before a match.
                var ri = new System.Globalization.RegionInfo(ci.Name);
                if (ri.ThreeLetterISORegionName.ToUpper() == name)
                {
                    return ri.TwoLetterISORegionName;
                }
            }
            // Null, not an exception, signals that no installed culture has this region, unlike
            // Get3DigitCountryCode, which throws.
            return null;
        }


        /// <summary>
        /// Maps a state or province code to a name for US, AU, CA and MX only; any other country
        /// gives the empty string. The same code means different places by country: NS gives New
        /// South Wales for AU and Nova Scotia for CA. An unknown code within a listed country also
        /// gives the empty string.
        /// </summary>
        public static string GetProvinceName(string inSymbol, string inCountry)
        {
            string rtn = "";
            // The country is upper-cased first, so a null country throws. The code is upper-cased
            // only inside a matching country branch, so a null code throws only for the four
            // listed countries.
            switch (inCountry.ToUpper())
            {
                case "US":
                    switch (inSymbol.ToUpper())
                    {
                        case "AL":
                            rtn = "ALABAMA";
                            break;
                        case "AK":
                            rtn = "ALASKA";
                            break;
                        case "AZ":
                            rtn = "ARIZONA";
                            break;
                        case "AR":
                            rtn = "ARKANSAS";
                            break;
                        case "CA":
                            rtn = "CALIFORNIA";
                            break;
                        case "CO":
                            rtn = "COLORADO";
                            break;
                        case "CT":
                            rtn = "CONNECTICUT";
                            break;
                        case "DE":
                            rtn = "DELAWARE";
                            break;
                        case "DC":
                            rtn = "DISTRICT OF COLUMBIA";
                            break;
                        case "FL":
                            rtn = "FLORIDA";
                            break;
                        case "GA":
                            rtn = "GEORGIA";
                            break;
                        case "GU":
                            rtn = "GUAM";
                            break;
                        case "HI":
                            rtn = "HAWAII";
                            break;
                        case "ID":
                            rtn = "IDAHO";
                            break;
                        case "IL":
                            rtn = "ILLINOIS";
                            break;
                        case "IN":
                            rtn = "INDIANA";
                            break;
                        case "IA":
                            rtn = "IOWA";
                            break;
                        case "KS":
                            rtn = "KANSAS";
                            break;
                        case "KY":
                            rtn = "KENTUCKY";
                            break;
                        case "LA":
                            rtn = "LOUISIANA";
                            break;
                        case "ME":
                            rtn = "MAINE";
                            break;
                        case "MD":
                            rtn = "MARYLAND";
                            break;
                        case "MA":
                            rtn = "MASSACHUSETTS";
                            break;
                        case "MI":
                            rtn = "MICHIGAN";
                            break;
                        case "MN":
                            rtn = "MINNESOTA";
                            break;
                        case "MS":
                            rtn = "MISSISSIPPI";
                            break;
                        case "MO":
                            rtn = "MISSOURI";
                            break;
                        case "MT":
                            rtn = "MONTANA";
                            break;
                        case "NE":
                            rtn = "NEBRASKA";
                            break;
                        case "NV":
                            rtn = "NEVADA";
                            break;
                        case "NH":
                            rtn = "NEW HAMPSHIRE";
                            break;
                        case "NJ":
                            rtn = "NEW JERSEY";
                            break;
                        case "NM":
                            rtn = "NEW MEXICO";
                            break;
                        case "NY":
                            rtn = "NEW YORK";
                            break;
                        case "NC":
                            rtn = "NORTH CAROLINA";
                            break;
                        case "ND":
                            rtn = "NORTH DAKOTA";
                            break;
                        case "OH":
                            rtn = "OHIO";
                            break;
                        case "OK":
                            rtn = "OKLAHOMA";
                            break;
                        case "OR":
                            rtn = "OREGON";
                            break;
                        case "PA":
                            rtn = "PENNSYLVANIA";
                            break;
                        case "RI":
                            rtn = "RHODE ISLAND";
                            break;
                        case "SC":
                            rtn = "SOUTH CAROLINA";
                            break;
                        case "SD":
                            rtn = "SOUTH DAKOTA";
                            break;
                        case "TN":
                            rtn = "TENNESSEE";
                            break;
                        case "TX":
                            rtn = "TEXAS";
                            break;
                        case "UT":
                            rtn = "UTAH";
                            break;
                        case "VT":
                            rtn = "VERMONT";
                            break;
                        case "VA":
                            rtn = "VIRGINIA";
                            break;
                        case "WA":
                            rtn = "WASHINGTON";
                            break;
                        case "WV":
                            rtn = "WEST VIRGINIA";
                            break;
                        case "WI":
                            rtn = "WISCONSIN";
                            break;
                        case "WY":
                            rtn = "WYOMING";
                            break;
                        // Military postal codes are listed with the US states, and
                        // GetProvinceCodeFromName turns their names back into AA, AE and AP.
                        case "AA":
                            rtn = "Armed Forces Americas";
                            break;
                        case "AE":
                            rtn = "Armed Forces Europe";
                            break;
                        case "AP":
                            rtn = "Armed Forces Pacific";
                            break;
                    }
                    break;

                // These Australian codes are all two letters, so they pass the length rule that
                // EnsureStateLength applies to AU when VerifyStateForCountry calls it with a
                // length of 2.
                case "AU":
                    switch (inSymbol.ToUpper())
                    {
                        case "CT":
                            rtn = "Capital Territory";
                            break;
                        case "NS":
                            rtn = "New South Wales";
                            break;
                        case "NT":
                            rtn = "Northern Territory";
                            break;
                        case "QL":
                            rtn = "Queensland";
                            break;
                        case "SA":
                            rtn = "South Australia";
                            break;
                        case "TS":
                            rtn = "Tasmania";
                            break;
                        case "VI":
                            rtn = "Victoria";
                            break;
                        case "WA":
                            rtn = "Western Australia";
                            break;
                    }
                    break;

                // Canadian names are stored in mixed case; GetProvinceCodeFromName upper-cases its
                // input, so the reverse lookup still finds them.
                case "CA":
                    switch (inSymbol.ToUpper())
                    {
                        case "AB":
                            rtn = "Alberta";
                            break;
                        case "BC":
                            rtn = "British Columbia";
                            break;
                        case "MB":
                            rtn = "Manitoba";
                            break;
                        case "NB":
                            rtn = "New Brunswick";
                            break;
                        case "NL":
                            rtn = "Newfoundland";
                            break;
                        case "NT":
                            rtn = "Northwest Territories";
                            break;
                        case "NS":
                            rtn = "Nova Scotia";
                            break;
                        case "NU":
                            rtn = "Nunavut";
                            break;
                        case "ON":
                            rtn = "Ontario";
                            break;
                        case "PE":
                            rtn = "Prince Edward Island";
                            break;
                        case "QC":
                            rtn = "Quebec";
                            break;
                        case "SK":
                            rtn = "Saskatchewan";
                            break;
                        case "YT":
                            rtn = "Yukon Territory";
                            break;
                    }
                    break;

                case "MX":
                    switch (inSymbol.ToUpper())
                    {
                        case "AG":
                            rtn = "AGUASCALIENTES";
                            break;
                        case "BC":
                            rtn = "BAJA CALIFORNIA";
                            break;
                        case "BN":
                            rtn = "BAJA CALIFORNIA NORTH";
                            break;
                        case "CH":
                            rtn = "CHIHUAHUA";
                            break;
                        case "CL":
                            rtn = "COLIMA";
                            break;
                        case "CM":
                            rtn = "CAMPECHE";
                            break;
                        case "CO":
                            rtn = "COAHUILA";
                            break;
                        case "CS":
                            rtn = "CHIAPAS";
                            break;
                        case "DF":
                            rtn = "DISTRITO FEDERAL";
                            break;
                        case "DG":
                            rtn = "DURANGO";
                            break;
                        case "GR":
                            rtn = "GUERRERO";
                            break;
                        case "GT":
                            rtn = "GUANAJUATO";
                            break;
                        case "HG":
                            rtn = "HIDALGO";
                            break;
                        case "JA":
                            rtn = "JALISCO";
                            break;
                        case "MI":
                            rtn = "MICHOACAN";
                            break;
                        case "MO":
                            rtn = "MORELOS";
                            break;
                        case "MX":
                            rtn = "MEXICO";
                            break;
                        case "NA":
                            rtn = "NAYARIT";
                            break;
                        case "NL":
                            rtn = "NUEVO LEON";
                            break;
                        case "OA":
                            rtn = "OAXACA";
                            break;
                        case "PU":
                            rtn = "PUEBLA";
                            break;
                        case "QR":
                            rtn = "QUINTANA ROO";
                            break;
                        case "QT":
                            rtn = "QUERETARO";
                            break;
                        case "SI":
                            rtn = "SINALOA";
                            break;
                        case "SL":
                            rtn = "SAN LUIS POTOSI";
                            break;
                        case "SO":
                            rtn = "SONORA";
                            break;
                        case "TB":
                            rtn = "TABASCO";
                            break;
                        case "TL":
                            rtn = "TLAXCALA";
                            break;
                        case "TM":
                            rtn = "TAMAULIPAS";
                            break;
                        case "VE":
                            rtn = "VERACRUZ";
                            break;
                        case "YU":
                            rtn = "YUCATAN";
                            break;
                        case "ZA":
                            rtn = "ZACATECAS";
                            break;
                        case "PR":
                            rtn = "PUERTO RICO";
                            break;
                    }
                    break;
            }
            return rtn;
        }

        /// <summary>
        /// Reverse of GetProvinceName for the same four countries. The name is upper-cased before
        /// matching, so mixed-case names from the AU and CA tables map back to their codes: nova
        /// scotia with ca gives NS. A null country throws, and a null name throws only for the four
        /// listed countries.
        /// </summary>
        public static string GetProvinceCodeFromName(string inName, string inCountry)
        {
            // An unmatched name, or any name for another country, is returned unchanged, so a
            // value that is already a code passes through: ON with CA gives ON.
            string rtn = inName;
            switch (inCountry.ToUpper())
            {
                case "US":
                    switch (inName.ToUpper())
                    {
                        case "ALABAMA":
                            rtn = "AL";
                            break;
                        case "ALASKA":
                            rtn = "AK";
                            break;
                        case "ARIZONA":
                            rtn = "AZ";
                            break;
                        case "ARKANSAS":
                            rtn = "AR";
                            break;
                        case "CALIFORNIA":
                            rtn = "CA";
                            break;
                        case "COLORADO":
                            rtn = "CO";
                            break;
                        case "CONNECTICUT":
                            rtn = "CT";
                            break;
                        case "DELAWARE":
                            rtn = "DE";
                            break;
                        case "DISTRICT OF COLUMBIA":
                            rtn = "DC";
                            break;
                        case "FLORIDA":
                            rtn = "FL";
                            break;
                        case "GEORGIA":
                            rtn = "GA";
                            break;
                        case "GUAM":
                            rtn = "GU";
                            break;
                        case "HAWAII":
                            rtn = "HI";
                            break;
                        case "IDAHO":
                            rtn = "ID";
                            break;
                        case "ILLINOIS":
                            rtn = "IL";
                            break;
                        case "INDIANA":
                            rtn = "IN";
                            break;
                        case "IOWA":
                            rtn = "IA";
                            break;
                        case "KANSAS":
                            rtn = "KS";
                            break;
                        case "KENTUCKY":
                            rtn = "KY";
                            break;
                        case "LOUISIANA":
                            rtn = "LA";
                            break;
                        case "MAINE":
                            rtn = "ME";
                            break;
                        case "MARYLAND":
                            rtn = "MD";
                            break;
                        case "MASSACHUSETTS":
                            rtn = "MA";
                            break;
                        case "MICHIGAN":
                            rtn = "MI";
                            break;
                        case "MINNESOTA":
                            rtn = "MN";
                            break;
                        case "MISSISSIPPI":
                            rtn = "MS";
                            break;
                        case "MISSOURI":
                            rtn = "MO";
                            break;
                        case "MONTANA":
                            rtn = "MT";
                            break;
                        case "NEBRASKA":
                            rtn = "NE";
                            break;
                        case "NEVADA":
                            rtn = "NV";
                            break;
                        case "NEW HAMPSHIRE":
                            rtn = "NH";
                            break;
                        case "NEW JERSEY":
                            rtn = "NJ";
                            break;
                        case "NEW MEXICO":
                            rtn = "NM";
                            break;
                        case "NEW YORK":
                            rtn = "NY";
                            break;
                        case "NORTH CAROLINA":
                            rtn = "NC";
                            break;
                        case "NORTH DAKOTA":
                            rtn = "ND";
                            break;
                        case "OHIO":
                            rtn = "OH";
                            break;
                        case "OKLAHOMA":
                            rtn = "OK";
                            break;
                        case "OREGON":
                            rtn = "OR";
                            break;
                        case "PENNSYLVANIA":
                            rtn = "PA";
                            break;
                        case "RHODE ISLAND":
                            rtn = "RI";
                            break;
                        case "SOUTH CAROLINA":
                            rtn = "SC";
                            break;
                        case "SOUTH DAKOTA":
                            rtn = "SD";
                            break;
                        case "TENNESSEE":
                            rtn = "TN";
                            break;
                        case "TEXAS":
                            rtn = "TX";
                            break;
                        case "UTAH":
                            rtn = "UT";
                            break;
                        case "VERMONT":
                            rtn = "VT";
                            break;
                        case "VIRGINIA":
                            rtn = "VA";
                            break;
                        case "WASHINGTON":
                            rtn = "WA";
                            break;
                        case "WEST VIRGINIA":
                            rtn = "WV";
                            break;
                        case "WISCONSIN":
                            rtn = "WI";
                            break;
                        case "WYOMING":
                            rtn = "WY";
                            break;
                        case "ARMED FORCES AMERICAS":
                            rtn = "AA";
                            break;
                        case "ARMED FORCES EUROPE":
                            rtn = "AE";
                            break;
                        case "ARMED FORCES PACIFIC":
                            rtn = "AP";
                            break;
                    }
                    break;

                case "AU":
                    switch (inName.ToUpper())
                    {
                        case "CAPITAL TERRITORY":
                            rtn = "CT";
                            break;
                        case "NEW SOUTH WALES":
                            rtn = "NS";
                            break;
                        case "NORTHERN TERRITORY":
                            rtn = "NT";
                            break;
                        case "QUEENSLAND":
                            rtn = "QL";
                            break;
                        case "SOUTH AUSTRALIA":
                            rtn = "SA";
                            break;
                        case "TASMANIA":
                            rtn = "TS";
                            break;
                        case "VICTORIA":
                            rtn = "VI";
                            break;
                        case "WESTERN AUSTRALIA":
                            rtn = "WA";
                            break;
                    }
                    break;

                case "CA":
                    switch (inName.ToUpper())
                    {
                        case "ALBERTA":
                            rtn = "AB";
                            break;
                        case "BRITISH COLUMBIA":
                            rtn = "BC";
                            break;
                        case "MANITOBA":
                            rtn = "MB";
                            break;
                        case "NEW BRUNSWICK":
                            rtn = "NB";
                            break;
                        case "NEWFOUNDLAND":
                            rtn = "NL";
                            break;
                        case "NORTHWEST TERRITORIES":
                            rtn = "NT";
                            break;
                        case "NOVA SCOTIA":
                            rtn = "NS";
                            break;
                        case "NUNAVUT":
                            rtn = "NU";
                            break;
                        case "ONTARIO":
                            rtn = "ON";
                            break;
                        case "PRINCE EDWARD ISLAND":
                            rtn = "PE";
                            break;
                        case "QUEBEC":
                            rtn = "QC";
                            break;
                        case "SASKATCHEWAN":
                            rtn = "SK";
                            break;
                        case "YUKON TERRITORY":
                            rtn = "YT";
                            break;
                    }
                    break;

                case "MX":
                    switch (inName.ToUpper())
                    {
                        case "AGUASCALIENTES":
                            rtn = "AG";
                            break;
                        case "BAJA CALIFORNIA":
                            rtn = "BC";
                            break;
                        case "BAJA CALIFORNIA NORTH":
                            rtn = "BN";
                            break;
                        case "CHIHUAHUA":
                            rtn = "CH";
                            break;
                        case "COLIMA":
                            rtn = "CL";
                            break;
                        case "CAMPECHE":
                            rtn = "CM";
                            break;
                        case "COAHUILA":
                            rtn = "CO";
                            break;
                        case "CHIAPAS":
                            rtn = "CS";
                            break;
                        case "DISTRITO FEDERAL":
                            rtn = "DF";
                            break;
                        case "DURANGO":
                            rtn = "DG";
                            break;
                        case "GUERRERO":
                            rtn = "GR";
                            break;
                        case "GUANAJUATO":
                            rtn = "GT";
                            break;
                        case "HIDALGO":
                            rtn = "HG";
                            break;
                        case "JALISCO":
                            rtn = "JA";
                            break;
                        case "MICHOACAN":
                            rtn = "MI";
                            break;
                        case "MORELOS":
                            rtn = "MO";
                            break;
                        case "MEXICO":
                            rtn = "MX";
                            break;
                        case "NAYARIT":
                            rtn = "NA";
                            break;
                        case "NUEVO LEON":
                            rtn = "NL";
                            break;
                        case "OAXACA":
                            rtn = "OA";
                            break;
                        case "PUEBLA":
                            rtn = "PU";
                            break;
                        case "QUINTANA ROO":
                            rtn = "QR";
                            break;
                        case "QUERETARO":
                            rtn = "QT";
                            break;
                        case "SINALOA":
                            rtn = "SI";
                            break;
                        case "SAN LUIS POTOSI":
                            rtn = "SL";
                            break;
                        case "SONORA":
                            rtn = "SO";
                            break;
                        case "TABASCO":
                            rtn = "TB";
                            break;
                        case "TLAXCALA":
                            rtn = "TL";
                            break;
                        case "TAMAULIPAS":
                            rtn = "TM";
                            break;
                        case "VERACRUZ":
                            rtn = "VE";
                            break;
                        case "YUCATAN":
                            rtn = "YU";
                            break;
                        case "ZACATECAS":
                            rtn = "ZA";
                            break;
                        case "PUERTO RICO":
                            rtn = "PR";
                            break;
                    }
                    break;
            }
            return rtn;
        }



        /// <summary>
        /// Based on specific Country, ensures that State exists and is correct length
        /// </summary>
        /// <param name="s"></param>
        public static void VerifyStateForCountry(Shipment s)
        {
            // Every address is held to a two-character state for the countries whose length
            // EnsureStateLength checks.
            int iStateLength = 2;
            // Reflection picks each public property whose declared type is exactly
            // ShipmentAddress. Properties declared as a base or derived type do not match, so
            // which addresses are checked depends on how Shipment declares them.
            PropertyInfo[] sAddressProperties = s.GetType().GetProperties().Where(x => x.PropertyType == typeof(ShipmentAddress)).ToArray();
            if (sAddressProperties.Length > 0)
            {
                for (int i = 0; i < sAddressProperties.Length; i++)
                {
                    if (sAddressProperties[i].GetValue(s) != null)
                    {
                        // An address is validated only when both Country and Address1 are
                        // non-empty, so a partly filled address is skipped. The property's own
                        // name is passed as the address type, so the error text names the address
                        // that failed. EnsureStateLength throws Error on a bad state and its
                        // return value is discarded, so the shipment itself is never changed.
                        if ((((ShipmentAddress)sAddressProperties[i].GetValue(s)).Country ?? "").Length > 0 && (((ShipmentAddress)sAddressProperties[i].GetValue(s)).Address1 ?? "").Length > 0)
                        {
                            EnsureStateLength(((ShipmentAddress)sAddressProperties[i].GetValue(s)).State, ((ShipmentAddress)sAddressProperties[i].GetValue(s)).Country, iStateLength, sAddressProperties[i].Name);
                        }
                    }                    
                }
            }  
        }

            /// <summary>
            /// Returns true only for the country codes listed below, matched exactly and
            /// case-sensitively; lower-case codes, unlisted codes and null give false. A switch on
            /// a null string matches no case, so null does not throw.
            /// </summary>
            public static Boolean CountryAllowsPaperlessCI(string inCountry)
        {
            Boolean rtn = false;
            switch (inCountry)
            {
                case "AT":
                case "AU":
                case "BE":
                case "CA":
                case "CN":
                case "CZ":
                case "DK":
                case "EE":
                case "FI":
                case "FR":
                case "DE":
                case "GG":
                case "GB":
                case "HK":
                case "HU":
                case "IN":
                case "ID":
                case "IE":
                case "IL":
                case "IT":
                case "JP":
                case "JE":
                case "LV":
                case "LT":
                case "LU":
                case "MO":
                case "MY":
                case "MT":
                case "NL":
                case "NZ":
                case "NO":
                case "PH":
                case "PL":
                case "PT":
                case "PR":
                case "RO":
                case "SG":
                case "SI":
                case "KR":
                case "ES":
                case "SE":
                case "CH":
                case "TW":
                case "TH":
                case "US":
                case "VN":
                    rtn = true;
                    break;
            }
            return rtn;
        }

        /// <summary>
        /// Checks the value against five US territory codes: PR, VI, GU, AS and MP give true, and
        /// anything else, lower-case forms and null give false.
        /// </summary>
        public static Boolean IsUSTerritory(string inState)
        {
            Boolean rtn = false;
            switch (inState)
            {
                case "PR":
                case "VI":
                case "GU":
                case "AS":
                case "MP":
                    rtn = true;
                    break;
            }
            return rtn;
        }

        /// <summary>
        /// Writes text to path, replacing any existing file. File.WriteAllText writes UTF-8 without
        /// a byte order mark. Any failure, such as an invalid path or denied access, is rethrown as
        /// Error.
        /// </summary>
        public static void WriteFile(string content, string path)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(path);
                // For a bare file name, Directory is the current working directory.
                // DirectoryInfo.Create also creates any missing parent folders, so a path several
                // levels below an existing root works.
                if (!fileInfo.Directory.Exists)
                {
                    fileInfo.Directory.Create();
                }

                // The whole file is written in one call; if it fails partway, the exception is
                // wrapped below and what was already written stays on disk.
                System.IO.File.WriteAllText(path, content);
            }
            catch (Error cex)
            {
                throw cex;
            }
            catch (Exception ex)
            {
                throw new Error(ex.Message, ex, "COMMON", "Error writing file", DateTime.Now);
            }
        }

        /// <summary>
        /// Byte-array overload with the same folder creation, overwrite and error wrapping; the
        /// bytes are written exactly as given.
        /// </summary>
        public static void WriteFile(byte[] content, string path)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(path);
                if (!fileInfo.Directory.Exists)
                {
                    fileInfo.Directory.Create();
                }

                System.IO.File.WriteAllBytes(path, content);
            }
            catch (Error cex)
            {
                throw cex;
            }
            catch (Exception ex)
            {
                throw new Error(ex.Message, ex, "COMMON", "Error writing file", DateTime.Now);
            }
        }

        /// <summary>
        /// Stores carrier output under
        /// downloadsPath/&lt;downloadType&gt;/&lt;carrier&gt;/&lt;yyyy-MM-dd&gt;/ and returns the
        /// matching site-relative path under /downloads. The file name is a new GUID, a dash, the
        /// managed thread id and the lower-cased fileType, so a PDF written on thread 12 becomes
        /// &lt;guid&gt;-12.pdf. The new GUID keeps names distinct when the same thread saves
        /// several files into one folder.
        /// </summary>
        public static string SaveCarrierDownload(string content, string downloadType, string fileType, string carrier, DateTime date, string downloadsPath = "")
        {
            // fileType is lower-cased here, so a null fileType throws NullReferenceException
            // before anything is written.
            string fileName = string.Format("{0}-{1}.{2}", Guid.NewGuid().ToString(), System.Threading.Thread.CurrentThread.ManagedThreadId, fileType.ToLower());
            string virtualPath = string.Format("/downloads/{0}/{1}/{2}/{3}", downloadType, carrier, date.Date.ToString("yyyy-MM-dd"), fileName);
            // Only the date part of date is used, so every save on the same calendar day lands in
            // one folder. Path.Combine uses the platform separator, while the virtual path above
            // always uses '/'. With the default empty downloadsPath the result is relative to the
            // current working directory.
            String physicalPath = System.IO.Path.Combine(downloadsPath, downloadType, carrier, date.Date.ToString("yyyy-MM-dd"), fileName);

            Common.WriteFile(content, physicalPath);
            return virtualPath;
        }

        /// <summary>
        /// Same folder layout, naming and returned path as the text overload, writing raw bytes
        /// instead.
        /// </summary>
        public static string SaveCarrierDownload(byte[] content, string downloadType, string fileType, string carrier, DateTime date, string downloadsPath = "")
        {
            string fileName = string.Format("{0}-{1}.{2}", Guid.NewGuid().ToString(), System.Threading.Thread.CurrentThread.ManagedThreadId, fileType.ToLower());
            string virtualPath = string.Format("/downloads/{0}/{1}/{2}/{3}", downloadType, carrier, date.Date.ToString("yyyy-MM-dd"), fileName);
            String physicalPath = System.IO.Path.Combine(downloadsPath, downloadType, carrier, date.Date.ToString("yyyy-MM-dd"), fileName);

            Common.WriteFile(content, physicalPath);
            return virtualPath;
        }

        /// <summary>
        /// Writes msg through the NLog logger named Default and puts folderName under the key
        /// foldername in the mapped diagnostic context for the duration of the call. A target
        /// layout that reads that key sees the folder for this message only. The MDC is per thread,
        /// so concurrent calls on different threads do not see each other's folder.
        /// </summary>
        public static void Log(string msg, Enums.CommonEnums.LogLevels level, string folderName = ("Default"), Exception ex = null)
        {

            // NLog caches loggers by name, so calling GetLogger on every log call returns the same
            // logger rather than creating a new one.
            NLog.Logger logger = NLog.LogManager.GetLogger("Default");
            // Set before the logger call so that any layout rendered during that call can read it.
            NLog.MDC.Set("foldername", folderName);
            // Every level reaches the log: INFO and Info as Info, EXCEPTION and Error as Error.
            switch (level)
            {
                case Enums.CommonEnums.LogLevels.INFO:
                case Enums.CommonEnums.LogLevels.Info:
                    logger.Info(msg);
                    break;
                case Enums.CommonEnums.LogLevels.DEBUG:
                    logger.Debug(msg);
                    break;
                case Enums.CommonEnums.LogLevels.FATAL:
                    logger.Fatal(ex, msg);
                    break;
                case Enums.CommonEnums.LogLevels.EXCEPTION:
                case Enums.CommonEnums.LogLevels.Error:
                    // Without an exception only the message is logged; with one, the exception is
                    // passed along so that targets can render its details.
                    if (ex == null)
                    {
                        logger.Error(msg);
                    }
                    else
                    {
                        logger.Error(ex, msg);
                    }
                    break;
            }
            // Cleared after logging so that other NLog calls on this thread that do not go through
            // this method do not carry the folder.
            NLog.MDC.Remove("foldername");
        }

        public static string ParseSQLInjection(string strQuery)
        {
            string strParsedString = String.Empty;
            try
            {
                if (String.IsNullOrEmpty(strQuery))
                {
                    strParsedString = String.Empty;
                }
                else
                {
                    strParsedString = strQuery.Replace("'", "''");
                }
            }
            catch (Exception)
            {
                return String.Empty;
            }
            return strParsedString;
        }

        /// <summary>
        /// Builds a tracking page link from the carrier segment of the service code (the
        /// second-to-last segment, as in GetCarrierFromService) and, for two carriers, from the
        /// last segment as well. An unrecognised carrier returns the empty string. The tracking
        /// number is inserted as given, without URL encoding.
        /// </summary>
        public static string GetTrackingLink(string inService, string trackingNumber)
        {
            string rtn = "";
            string inCarrier = Common.GetCarrierFromService(inService);
            string inServiceNoPrefix = Common.GetServiceFromService(inService);
            // Carrier codes are matched exactly and case-sensitively, as GetCarrierFromService
            // returns them.
            switch (inCarrier)
            {
                case "UPS":
                    rtn = string.Format("http://wwwapps.ups.com/etracking/tracking.cgi?TypeOfInquiryNumber=T&HTMLVersion=4.0&InquiryNumber1={0}&track.x=43&track.y=11&loc=en_us%20target=_new", trackingNumber);
                    break;
                case "FX":
                    rtn = string.Format("http://www.fedex.com/fedextrack/?trknbr={0}&action=track&language=english&cntry_code=us", trackingNumber);
                    break;
                case "DHL":
                    // Services other than WPX and D use the tracking number without its first
                    // eight characters, so a number shorter than eight characters throws
                    // ArgumentOutOfRangeException.
                    if (inServiceNoPrefix == "WPX" | inServiceNoPrefix == "D")
                        rtn = string.Format("http://www.dhl.com/content/g0/en/express/tracking.shtml?brand=DHL&AWB={0}", trackingNumber);
                    else
                        rtn = string.Format("http://webtrack.dhlglobalmail.com/?trackingnumber={0}", trackingNumber.Substring(8));
                    break;
                // Three carrier codes share one link format.
                case "USPS": case "ELS": case "STAMPS":
                    rtn = string.Format("http://trkcnfrm1.smi.usps.com/PTSInternetWeb/InterLabelInquiry.do?origTrackNum={0}", trackingNumber);
                    break;
                case "APC":
                    rtn = string.Format("https://us.mytracking.net/APC/track/TrackDetails.aspx?t={0}", trackingNumber);
                    break;
                case "OSM":
                    rtn = string.Format("http://osmart.osmworldwide.us/tracking/results?trackingNumbers={0}", trackingNumber);
                    break;
                case "RRD":
                    rtn = string.Format("http://www.ppxtrack.com/t/parceltracking/{0}", trackingNumber);
                    break;
                case "FM":
                    // For this carrier, a service segment starting with X selects the first link
                    // format; anything else, including an empty segment, selects the second.
                    if (inServiceNoPrefix.StartsWith("X"))
                        rtn = string.Format("http://trkcnfrm1.smi.usps.com/PTSInternetWeb/InterLabelInquiry.do?origTrackNum={0}", trackingNumber);
                    else
                        rtn = string.Format("http://webtrack.dhlglobalmail.com/?trackingnumber={0}", trackingNumber);
                    break;
                case "PB":
                    rtn = string.Format("https://pitneybowes.shipment.co/track/{0}", trackingNumber);
                    break;
            }
            return rtn;
        }

        /// <summary>
        ///     Allow the use of CC; attachment and fallback email
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public static string CheckEmailAddress(string email)
        {
            // Surrounding whitespace is trimmed and null becomes empty; an empty result returns
            // the empty string without any validation.
            email = (email ?? "").Trim();
            if (email.Length > 0)
            {
                // The pattern only requires the whole trimmed value to be one run of
                // non-whitespace characters with an @ somewhere in it: a@b passes and a b@c fails.
                // A semicolon-separated list with no spaces, such as a@b;c@d, also passes. A
                // failing value throws a plain Exception, not Error.
                string pattern = @"^\S+@\S+$";
                System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(email, pattern);
                if (!match.Success)
                {
                    throw new Exception(string.Format("Email address '{0}' invalid, aborting email.", email));
                }
                return email;
            }
            return "";
        }

        /// <summary>
        /// Truncates a postal code to at most length characters: 123456789 with length 5 gives
        /// 12345. Shorter values and empty strings are returned unchanged, and null stays null.
        /// </summary>
        public static string EnsureZipLength(string zip, int length)
        {
            string rtn = "";
            if (zip != null && zip.Length > length)
                rtn = zip.Substring(0, length);
            else rtn = zip;
            return rtn;
        }

        /// <summary>
        /// Splits a pipe-separated code and returns one field by name: SYMBOL is field 0, PRINTER
        /// 1, STOCK 2 and DESTINATION 3. For A|B|C|D, printer gives B. An unknown name returns the
        /// empty string. A code with too few fields, a null code or a null name throws inside the
        /// try and reaches the caller as Error.
        /// </summary>
        public static string Parse_PSLR_Code(string PSLR_Code, string PieceToExtract)
        {
            string sReturn = String.Empty;
            try
            {
                // The field name is trimmed and upper-cased, so " stock " selects STOCK.
                switch (PieceToExtract.Trim().ToUpper())
                {
                    case "SYMBOL":
                        // Split always yields at least one element, so SYMBOL never fails on a
                        // non-null code; it returns the whole code when there is no pipe.
                        sReturn = PSLR_Code.Split('|')[0].ToString();
                        break;
                    case "PRINTER":
                        sReturn = PSLR_Code.Split('|')[1].ToString();
                        break;
                    case "STOCK":
                        sReturn = PSLR_Code.Split('|')[2].ToString();
                        break;
                    case "DESTINATION":
                        sReturn = PSLR_Code.Split('|')[3].ToString();
                        break;
                }
            }
            catch (Error cex)
            {
                throw cex;
            }
            catch (Exception ex)
            {
                throw new Error(ex.Message, ex, "COMMON", "Error parsing PSLR code", DateTime.Now);
            }
            return sReturn;
        }

        /// <summary>
        /// Joins the two ids with a dot: C1 and P2 give C1.P2. A null id becomes an empty part, so
        /// null and P2 give .P2.
        /// </summary>
        public static string ProfileKey(string ClientId, string ProfileId)
        {
            return string.Format("{0}.{1}", ClientId, ProfileId);
        }
        // multi tenant
        public enum GetClientCallTypes { GetAll, GetProfiles, GetClientAPI, GetClientId, CheckClientObj, GetClientShipTransaction, GetProviders };

    }
}
