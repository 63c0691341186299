/*
 * Request body for saving a Provider, with the carrier name, license text, payment details,
 * contact email, user IP, a new-account flag, ten user-defined strings and the client id. The
 * three address classes add nothing to Address. They give billing, mailing and shipping separate
 * concrete types, because the abstract Address cannot be created or deserialized directly.
 */
using GalveNex.Models;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable, DataContract(Namespace = "")]
    public class SaveProviderVM
    {
        [DataMember] public Provider Provider { get; set; }
        /// <summary>
        /// Errors has no initializer, so it stays null until a caller assigns a list.
        /// </summary>
        [DataMember] public List<ErrorVM> Errors { get; set; }
        [DataMember] public string Carrier { get; set; }
        [DataMember] public string LicenseText { get; set; }
        [DataMember] public BillingAddress BillingAddress { get; set; }
        [DataMember] public BillingInfo BillingInfo { get; set; }
        [DataMember] public MailingAddress MailingAddress { get; set; }
        [DataMember] public ShippingAddress ShippingAddress { get; set; }
        [DataMember] public string Email { get; set; }
        [DataMember] public string UserIP { get; set; }
        [DataMember] public bool NewAccount { get; set; }
        [DataMember] public string UDF1 { get; set; }
        [DataMember] public string UDF2 { get; set; }
        [DataMember] public string UDF3 { get; set; }
        [DataMember] public string UDF4 { get; set; }
        [DataMember] public string UDF5 { get; set; }
        [DataMember] public string UDF6 { get; set; }
        [DataMember] public string UDF7 { get; set; }
        [DataMember] public string UDF8 { get; set; }
        [DataMember] public string UDF9 { get; set; }
        [DataMember] public string UDF10 { get; set; }
        [DataMember] public Guid ClientId { get; set; }
    }

    /// <summary>
    /// The DataContract attribute on each subclass lets the serializer handle it as its own
    /// contract while it inherits every Address member.
    /// </summary>
    [Serializable, DataContract(Namespace = "")]
    public class BillingAddress : BaseClasses.Address
    {

    }

    [Serializable, DataContract(Namespace = "")]
    public class MailingAddress : BaseClasses.Address
    {

    }

    [Serializable, DataContract(Namespace = "")]
    public class ShippingAddress : BaseClasses.Address
    {

    }

    /// <summary>
    /// Payment details, with both card fields and bank RoutingNumber/AccountNumber. CardExpMonth
    /// and CardExpYear are plain ints with no range check here.
    /// </summary>
    [Serializable, DataContract(Namespace = "")]
    public class BillingInfo
    {
        [DataMember] public BillingType BillingType { get; set; }
        [DataMember] public string CardNumber { get; set; }
        [DataMember] public string CardCVV { get; set; }
        [DataMember] public CardType CardType { get; set; }
        [DataMember] public int CardExpMonth { get; set; }
        [DataMember] public int CardExpYear { get; set; }
        [DataMember] public string RoutingNumber { get; set; }
        [DataMember] public string AccountNumber { get; set; }
    }
}
