/*
 * Enums for label formats, mapping kinds, barcodes, import kinds and, in the ViewModels namespace,
 * billing and card types. No member sets a value, so each member's number follows its order.
 */
namespace GalveNex.Models
{
    public enum LabelType
    {
        ZPL,
        EPL,
        PNG,
        PDF
    }

    public enum MappingType
    {
        Text,
        Barcode,
        Line,
        Box
    }

    public enum BarcodeType
    {
        Code128,
        Code39,
        QRCode,
        DataMatrix
    }

    public enum ImportType
    {
        Orders,
        Items,
        Addresses
    }
}

namespace GalveNex.Models.ViewModels
{
    public enum BillingType
    {
        CreditCard,
        ACH
    }

    public enum CardType
    {
        Visa,
        MasterCard,
        Amex,
        Discover
    }
}
