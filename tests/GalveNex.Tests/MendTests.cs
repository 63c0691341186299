/*
 * Checks three helpers. It verifies the media type APIPost sends for each ContentType value, that
 * both Common.Log methods reach NLog with their level, folder and message, and that
 * SetPropertyOnObject sets, appends and strips a string property.
 */
using System.Linq;
using GalveNex.Common.Connections;
using GalveNex.Enums;
using GalveNex.Internal;
using GalveNex.Models;
using GalveNex.Models.ViewModels;
using GalveNex.Models.Enums;
using NLog;
using NLog.Config;
using NLog.Targets;
using Xunit;

namespace GalveNex.Tests
{
    public class MendTests
    {
        [Fact]
        public void ContentTypesSendTheirMediaTypes()
        {
            string seen = null;
            // seen starts as null, and appending to a null string in C# behaves like appending to
            // an empty one, so the first request gives "application/json;".
            using var server = new Loopback((request, body) => { seen += request.ContentType + ";"; return (200, "ok"); });
            // JSON and Json are both expected to send application/json.
            foreach (var type in new[] { ContentType.JSON, ContentType.Json, ContentType.FORMDATA })
                new API().APIPost(new APIRequestVM { RequestURL = server.Url, ContentType = type, Message = "{}" });
            Assert.Equal("application/json;application/json;multipart/form-data;", seen);
        }

        [Fact]
        public void EveryLevelCallersPassReachesTheLog()
        {
            // The layout prints the level, the mapped diagnostics context item "foldername" and
            // the message, so the assertion also checks where each call stored its folder.
            var memory = new MemoryTarget("memory") { Layout = "${level}|${mdc:item=foldername}|${message}" };
            // Reusing the existing configuration keeps its other targets, and assigning it back
            // applies the new rule.
            var config = LogManager.Configuration ?? new LoggingConfiguration();
            config.AddRuleForAllLevels(memory);
            LogManager.Configuration = config;

            GalveNex.Common.Common.Log("error", CommonEnums.LogLevels.Error, "Merchant");
            GalveNex.Common.Common.Log("info", CommonEnums.LogLevels.Info, "Default");
            GalveNex.Common.Common.Log("fatal", CommonEnums.LogLevels.FATAL, "Odbc", new System.Exception("x"));
            // The merchant overload takes only a message; it is expected to log at Info under the
            // folder "Merchant".
            GalveNex.Merchant.Common.Log("station");

            // The target is removed before asserting so later tests do not log into it; its
            // captured Logs remain readable.
            config.RemoveTarget(memory.Name);
            LogManager.Configuration = config;
            Assert.Equal(new[] { "Error|Merchant|error", "Info|Default|info", "Fatal|Odbc|fatal", "Info|Merchant|station" }, memory.Logs.ToArray());
        }

        [Fact]
        public void SetPropertyOnObjectReplacesAppendsAndStrips()
        {
            var shipment = new Shipment { PONumber = "PO1" };
            HelpersCore.SetPropertyOnObject(shipment, "PONumber", "PO2");
            // Append adds "-A" to the end, giving "PO2-A". UnAppend then strips that suffix and
            // returns the value to "PO2".
            HelpersCore.SetPropertyOnObject(shipment, "PONumber", "-A", BusinessRules.SetType.Append);
            Assert.Equal("PO2-A", shipment.PONumber);
            HelpersCore.SetPropertyOnObject(shipment, "PONumber", "-A", BusinessRules.SetType.UnAppend);
            Assert.Equal("PO2", shipment.PONumber);
        }
    }
}
