/*
 * Sign-up request that combines a Person and a Client with separate first and last names, notes, a
 * role name, a registration key, and a CreateUser flag sent along with the Password.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [Serializable, DataContract(Namespace = "")]
    public class SignupVM
    {
        [DataMember] public Person Person { get; set; } 
        [DataMember] public string FirstName { get; set; }
        [DataMember] public string LastName { get; set; }
        [DataMember] public Client Client { get; set; }
        [DataMember] public string Notes { get; set; }
        [DataMember] public string Role { get; set; }
        [DataMember] public bool CreateUser { get; set; }
        [DataMember] public string Password { get; set; }
        [DataMember] public string RegistrationKey { get; set; }
    }
}
