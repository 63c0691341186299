/*
 * Plain address record with no serialization attributes, keyed by an APIKey Guid and an int Id. It
 * holds company, contact, three address lines, city, state, zip, country, phone, EIN and a
 * PlainText string.
 */
using System;

namespace GalveNex.Models.ViewModels
{
    public class ProfileAddressVM
    {
        public Guid APIKey { get; set; }
        public string Code { get; set; }
        public string Company { get; set; }
        public string Contact { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public string EIN { get; set; }
        public int Id { get; set; }
        public String PlainText { get; set; }
    }
}
