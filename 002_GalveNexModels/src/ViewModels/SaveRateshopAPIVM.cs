/*
 * Request to save a Rateshop under a profile. Errors uses the Error type rather than ErrorVM and
 * starts null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable, DataContract(Namespace = "")]
    public class SaveRateshopAPIVM
    {
        [DataMember] public Rateshop Rateshop { get; set; }
        [DataMember] public Guid ProfileId { get; set; }
        [DataMember] public List<Error> Errors { get; set; }
    }
}
