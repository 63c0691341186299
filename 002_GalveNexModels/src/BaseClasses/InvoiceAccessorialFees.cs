namespace GalveNex.Models.BaseClasses
{
    /// <summary>
    /// The fee fields of an invoice accessorial line.
    /// </summary>
    public abstract class InvoiceAccessorialFees
    {
        public string Code { get; set; }
        public string Description { get; set; }
        public double Amount { get; set; }
    }
}
