/*
 * Abstract data-contract base class that carries only an integer Id.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.BaseClasses
{
    [Serializable, DataContract(Namespace = "")]
    public abstract class BaseFieldDefault
    {
        [DataMember] public int Id { get; set; }
    }
}
