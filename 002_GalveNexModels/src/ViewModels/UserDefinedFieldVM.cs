/*
 * Array of user-defined field strings, with a nullable numeric object type and numeric client and
 * profile ids.
 */
namespace GalveNex.Models.ViewModels
{
    public class UserDefinedFieldVM
    {
        public string[] UserDefinedField { get; set; }
        public int? ObjectType { get; set; }
        public int? ClientId { get; set; }
        public int? ProfileId { get; set; }
    }
}
