/*
 * One element placed on a label layout, with its MappingType, a position box, text styling,
 * barcode options and an image path. It is owned by a LabelMappingHeader through
 * LabelMappingHeader_Id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace GalveNex.Models
{
    [Serializable]
    [DataContract(Namespace = "")]
    public class LabelMappingItem
    {
        [Key]
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public MappingType Type { get; set; }
        /// <summary>
        /// StartX, EndX, StartY and EndY are plain ints, with no check that each start is at or
        /// below its end or that the values are non-negative.
        /// </summary>
        [DataMember]
        public int StartY { get; set; }
        [DataMember]
        public int EndY { get; set; }
        [DataMember]
        public int StartX { get; set; }
        [DataMember]
        public int EndX { get; set; }
        [DataMember]
        public int FontSize { get; set; }
        [DataMember]
        public bool IsBold { get; set; }
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public BarcodeType BarcodeType { get; set; }
        [DataMember]
        public bool ShowBarcodeValue { get; set; }
        [DataMember]
        public int BarcodeWidth { get; set; }
        [DataMember]
        public bool IsWhite { get; set; }
        [DataMember]
        public string ImagePath { get; set; }
        /// <summary>
        /// Landscape exists both here and on the header, and each is a separate stored value.
        /// </summary>
        [DataMember]
        public bool Landscape { get; set; }
        [DataMember]
        public bool IsFlipped { get; set; }
        /// <summary>
        /// JsonIgnore stops a header's Items from serializing back into the header.
        /// </summary>
        [DataMember]
        [JsonIgnore]
        public virtual LabelMappingHeader LabelMappingHeader { get; set; }
        [ForeignKey("LabelMappingHeader")]
        [DataMember]
        public int LabelMappingHeader_Id { get; set; }
    }
}
