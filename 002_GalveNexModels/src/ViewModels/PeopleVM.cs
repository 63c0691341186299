/*
 * Wraps Person data for transfer, with each class pairing people with a ClientId. PersonVM adds a
 * password and URL for one person, and PeopleVM carries a list. PersonProfileVM and
 * PersonCustomReportsVM attach lists of Profile and CustomReport objects to one Person. All are
 * data contracts with an empty namespace.
 */
using System;
using System.Collections.Generic;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [System.Runtime.Serialization.DataContract(
        Namespace = "")]
    public class PersonVM
    {
        [System.Runtime.Serialization.DataMember]
        public Person Person { get; set; }
        /// <summary>
        /// Password travels next to the Person object rather than inside it.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string Password {get;set;}
        [System.Runtime.Serialization.DataMember]
        public String URL { get; set; }
        /// <summary>
        /// ClientId is a non-nullable Guid in all four classes, so it always holds a value and
        /// cannot be sent as null.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Guid ClientId { get; set; }
    }
    [Serializable]
    [System.Runtime.Serialization.DataContract(
       Namespace = "")]
    public class PeopleVM
    {
        [System.Runtime.Serialization.DataMember]
        public List<Person> People { get; set; }
        [System.Runtime.Serialization.DataMember]
        public Guid ClientId { get; set; }
    }

    [Serializable]
    [System.Runtime.Serialization.DataContract(
       Namespace = "")]
    public class PersonProfileVM
    {
        [System.Runtime.Serialization.DataMember]
        public Person Person { get; set; }
        [System.Runtime.Serialization.DataMember]
        public List<Profile> Profiles { get; set; }
        [System.Runtime.Serialization.DataMember]
        public Guid ClientId { get; set; }
    }

    [Serializable]
    [System.Runtime.Serialization.DataContract(
       Namespace = "")]
    public class PersonCustomReportsVM
    {
        [System.Runtime.Serialization.DataMember]
        public Person Person { get; set; }
        [System.Runtime.Serialization.DataMember]
        public List<CustomReport> CustomReports { get; set; }
        [System.Runtime.Serialization.DataMember]
        public Guid ClientId { get; set; }
    }
}
