/*
 * Describes one integration field with FieldName, PlainText, DataType and LEVEL, all held as
 * strings.
 */
namespace GalveNex.Models.ViewModels
{
    public class UDFIntegrationVM
    {
        public string FieldName { get; set; }
        public string PlainText { get; set; }
        public string DataType { get; set; }
        public string LEVEL { get; set; }
    }
}
