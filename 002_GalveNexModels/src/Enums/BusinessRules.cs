/*
 * Groups the enums behind configurable business rules: document generation and EOD events, process
 * kinds, the object, set, action and prompt types used by DynamicAction, and comparers and
 * conjunctions for rule conditions. Each enum takes implicit values from 0 in declared order, so
 * inserting or reordering members changes the number of every later one.
 */
namespace GalveNex.Models.Enums
{
    public class BusinessRules
    {
        public enum DocumentGenerationType
        {
            PromptOnly,
            Print,
            ExportNetworkFolder,
            ExportFTP,
            ExportEmail
        }

        public enum EODEventType
        {
            None,
            GenerateDocument,
            UpdateHost,
            SendEmails,
            Closeout,
            SendASN
        }

        /// <summary>
        /// DynamicAction.Object uses these. The Return_ members repeat ShipTo, Origin, ReturnTo and
        /// BillTo as a separate set; counting from Header as 0, IntlCommodity is 13.
        /// </summary>
        public enum ObjectType
        {
            Header, ShipTo, Origin, ReturnTo, BillTo, Return_ShipTo, Return_Origin, Return_ReturnTo, Return_BillTo,
            Importer, Exporter, Producer, Package, IntlCommodity, LTLCommodity, PackageItem, Pallet, EmailNotification, Trailer, CustomEmail, Closeout, PackingHeader, PackingPackingHeader, PackingItem
        }

        public enum ProcessType
        {
            None,
            Shipping,
            Packing,
            BatchProcessing,
            OrderEntry,
            Trailer,
            Invoice
        }

        /// <summary>
        /// DynamicAction.SetType takes these values. ToObject, the last one with value 7, is the
        /// case tied to SetObjectMethod.
        /// </summary>
        public enum SetType
        {
            ToValue,
            Append,
            UnAppend,
            Add,
            Subtract,
            Multiply,
            Divide,
            ToObject
        }

        public enum ActionType
        {
            None,
            SetValue,
            PromptUser,
            GenerateDocument,
            GenerateLabel
        }

        public enum UDFObjectType
        {
            Shipment, ShipmentPackage, ShipmentPackageItem, Order, OrderPackage, OrderPackageItem
        }

        public enum ReportEventType
        {
            None, SetCopies, SendToPrinter, SendToFolder, SendToFTP, SendEmail
        }

        public enum PromptType
        {
            Message,
            SetField,
            ThrowError
        }

        /// <summary>
        /// The string tests come in positive and negated pairs, from Is/IsNot through
        /// EndsWith/DoesNotEndWith. Four ordering tests follow, then the regex pair at 12 and 13.
        /// </summary>
        public enum RuleComparer
        {
            Is,
            IsNot,
            Contains,
            DoesNotContain,
            StartsWith,
            DoesNotStartWith,
            EndsWith,
            DoesNotEndWith,
            GreaterThan,
            GreaterThanOrEqualTo,
            LessThan,
            LessThanOrEqualTo,
            MatchesRegex,
            DoesNotMatchRegex
        }

        public enum RuleConjunction
        {
            None,
            And,
            Or
        }
    }
}
