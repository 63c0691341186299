/*
 * An Item under its own contract name, with no added members.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models
{
    [Serializable, DataContract(Namespace = "")]
    public class PacklistItem : Item
    {
    }
}
