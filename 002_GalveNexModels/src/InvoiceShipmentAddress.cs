/*
 * Stores a corrected ship-to address for one invoice shipment, matched by InvoiceShipmentId. Every
 * field is a plain string marked DataMember, and the class validates none of them, so a null or
 * empty value is kept as given. Because zip and phone are strings, leading zeros and formatting
 * characters survive unchanged.
 */
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    public class InvoiceShipmentAddress
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int InvoiceShipmentId { get; set; }
        [DataMember]
        public string Corrected_ShipTo_Code { get; set; }
        [DataMember]
        public string Corrected_ShipTo_Company { get; set; }
        [DataMember]
        public string Corrected_ShipTo_Contact { get; set; }
        [DataMember]
        public string Corrected_ShipTo_Address1 { get; set; }
        [DataMember]
        public string Corrected_ShipTo_Address2 { get; set; }
        [DataMember]
        public string Corrected_ShipTo_Address3 { get; set; }
        [DataMember]
        public string Corrected_ShipTo_City { get; set; }
        [DataMember]
        public string Corrected_ShipTo_State { get; set; }
        [DataMember]
        public string Corrected_ShipTo_Zip { get; set; }
        [DataMember]
        public string Corrected_ShipTo_Country { get; set; }
        [DataMember]
        public string Corrected_ShipTo_Phone { get; set; }
        [DataMember]
        public string Corrected_ShipTo_EIN { get; set; }
    }
}
