/*
 * Models item placement in three-dimensional space, and the data for a consolidated shipment.
 * CartonizationItem keeps an item's raw Length, Width and Height plus a Rotation. Rotation picks
 * the rotated dimensions from the raw ones, the end coordinates add those to the X, Y, Z origin,
 * and the Intersects and Touches methods test points and ranges against these bounds on each axis.
 * PostConsolidationVM is a flat record of shipment ids, tracking numbers, package and pallet data
 * and a ship-to address, and its constructor creates its two lists.
 */
using System;
using System.Collections.Generic;

namespace GalveNex.Models.ViewModels
{
    [Serializable]
    [System.Runtime.Serialization.DataContract(
        Namespace = "")]
    public class CartonizationItem
    {
        [System.Runtime.Serialization.DataMember]
        public string ProductCode { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string HostId { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int Quantity { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int Length { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int Width { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int Height { get; set; }
        /// <summary>
        /// Rotation picks which raw dimension becomes each rotated dimension. A value outside the
        /// six handled cases makes all three rotated dimensions 0, so TotalCubes is 0 and each end
        /// equals its origin.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public GalveNex.Enums.CommonEnums.ItemRotation Rotation { get; set; }
        /// <summary>
        /// X, Y and Z are the item's origin. As EndX, EndY and EndZ show, the X axis spans
        /// RotatedLength, Y spans RotatedHeight and Z spans RotatedWidth.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int X { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int Y { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int Z { get; set; }
        [System.Runtime.Serialization.DataMember]
        public bool IsNested { get; set; }
        [System.Runtime.Serialization.DataMember]
        public double NestedIncrement { get; set; }
        [System.Runtime.Serialization.DataMember]
        public double UnitWeight { get; set; }
        /// <summary>
        /// The rotated and end properties are data members with empty private setters. They are
        /// written out on serialization, but any incoming value is dropped, so they are always
        /// recomputed from the raw fields.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int RotatedLength
        {
            get
            {
                return GetRotatedLength();
            }
            private set { }
        }
        [System.Runtime.Serialization.DataMember]
        public int RotatedWidth
        {
            get
            {
                return GetRotatedWidth();
            }
            private set { }
        }
        [System.Runtime.Serialization.DataMember]
        public int RotatedHeight
        {
            get
            {
                return GetRotatedHeight();
            }
            private set { }
        }
        /// <summary>
        /// Volume of the rotated box. With Length 10, Width 4 and Height 2 it is 80 in any
        /// rotation, because each rotation only reorders the same three factors. In the default
        /// unchecked context, a product above int.MaxValue wraps.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int TotalCubes
        {
            get
            {
                return RotatedLength * RotatedWidth * RotatedHeight;
            }
            private set { }
        }
        [System.Runtime.Serialization.DataMember]
        public int EndX
        {
            get
            {
                return X + RotatedLength;
            }
            private set { }
        }
        [System.Runtime.Serialization.DataMember]
        public int EndY
        {
            get
            {
                return Y + RotatedHeight;
            }
            private set { }
        }
        [System.Runtime.Serialization.DataMember]
        public int EndZ
        {
            get
            {
                return Z + RotatedWidth;
            }
            private set { }
        }

        /// <summary>
        /// Half-open test: a point at X counts and a point at EndX does not. Two items that share a
        /// face at that coordinate therefore never both contain it.
        /// </summary>
        public bool IntersectsX(int point)
        {
            return X <= point && point < EndX;
        }

        public bool IntersectsY(int point)
        {
            return Y <= point && point < EndY;
        }

        public bool IntersectsZ(int point)
        {
            return Z <= point && point < EndZ;
        }

        /// <summary>
        /// Closed test: unlike IntersectsX, a point exactly at EndX also counts, so an item that
        /// merely touches the point qualifies.
        /// </summary>
        public bool TouchesX(int point)
        {
            return X <= point && point <= EndX;
        }

        public bool TouchesY(int point)
        {
            return Y <= point && point <= EndY;
        }

        public bool TouchesZ(int point)
        {
            return Z <= point && point <= EndZ;
        }

        /// <summary>
        /// True when [start, end] covers the whole item, or when the range has positive length and
        /// either its start lies in [X, EndX) or its end lies in (X, EndX]. Example: with X 10 and
        /// RotatedLength 5, EndX is 15. The range 12..20 intersects, 11..13 intersects, and 15..20
        /// does not because it only touches. A zero or negative length range can match only through
        /// the covering test. The Y and Z versions apply the same rule to their own bounds.
        /// </summary>
        public bool IntersectsItemX(int start, int end)
        {
            return (start <= X && end >= EndX) || ((end - start) > 0 && ((X <= start && start < EndX) || (X < end && end <= EndX)));
        }

        public bool IntersectsItemY(int start, int end)
        {
            return (start <= Y && end >= EndY) || ((end - start) > 0 && ((Y <= start && start < EndY) || (Y < end && end <= EndY)));
        }

        public bool IntersectsItemZ(int start, int end)
        {
            return (start <= Z && end >= EndZ) || ((end - start) > 0 && ((Z <= start && start < EndZ) || (Z < end && end <= EndZ)));
        }

        /// <summary>
        /// Height for Normal and RotatedNormal, Width for NormalFlipped and RotatedFlipped, and
        /// Length for both Side cases.
        /// </summary>
        private int GetRotatedHeight()
        {
            switch (Rotation)
            {
                case GalveNex.Enums.CommonEnums.ItemRotation.Normal:
                    return Height;
                case GalveNex.Enums.CommonEnums.ItemRotation.NormalFlipped:
                    return Width;
                case GalveNex.Enums.CommonEnums.ItemRotation.RotatedNormal:
                    return Height;
                case GalveNex.Enums.CommonEnums.ItemRotation.RotatedFlipped:
                    return Width;
                case GalveNex.Enums.CommonEnums.ItemRotation.SideNormal:
                    return Length;
                case GalveNex.Enums.CommonEnums.ItemRotation.SideFlipped:
                    return Length;
                default:
                    return 0;
            }

        }


        /// <summary>
        /// Across the six rotations, GetRotatedLength, GetRotatedWidth and GetRotatedHeight give
        /// the six orderings of (Length, Width, Height), each using every raw dimension exactly
        /// once. Example: RotatedNormal with Length 10, Width 4 and Height 2 gives rotated length
        /// 4, width 10 and height 2.
        /// </summary>
        private int GetRotatedWidth()
        {
            switch (Rotation)
            {
                case GalveNex.Enums.CommonEnums.ItemRotation.Normal:
                    return Width;
                case GalveNex.Enums.CommonEnums.ItemRotation.NormalFlipped:
                    return Height;
                case GalveNex.Enums.CommonEnums.ItemRotation.RotatedNormal:
                    return Length;
                case GalveNex.Enums.CommonEnums.ItemRotation.RotatedFlipped:
                    return Length;
                case GalveNex.Enums.CommonEnums.ItemRotation.SideNormal:
                    return Width;
                case GalveNex.Enums.CommonEnums.ItemRotation.SideFlipped:
                    return Height;
                default:
                    return 0;
            }

        }

        private int GetRotatedLength()
        {
            switch (Rotation)
            {
                case GalveNex.Enums.CommonEnums.ItemRotation.Normal:
                    return Length;
                case GalveNex.Enums.CommonEnums.ItemRotation.NormalFlipped:
                    return Length;
                case GalveNex.Enums.CommonEnums.ItemRotation.RotatedNormal:
                    return Width;
                case GalveNex.Enums.CommonEnums.ItemRotation.RotatedFlipped:
                    return Height;
                case GalveNex.Enums.CommonEnums.ItemRotation.SideNormal:
                    return Height;
                case GalveNex.Enums.CommonEnums.ItemRotation.SideFlipped:
                    return Width;
                default:
                    return 0;
            }

        }
    }



    [Serializable]
    [System.Runtime.Serialization.DataContract(
        Namespace = "")]
    public class PostConsolidationVM
    {
        [System.Runtime.Serialization.DataMember]
        public List<int> ShipmentIds { get; set; }
        [System.Runtime.Serialization.DataMember]
        public List<string> TrackingNumbers { get; set; }
        [System.Runtime.Serialization.DataMember]
        public bool IsLTL { get; set; }
        [System.Runtime.Serialization.DataMember]
        public bool IsLineHaul { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string ServiceCode { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int PackageCount { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string Dimensions { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string PackagePackaging { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int PalletCount { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string ProNumber { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string ComClass { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string Description { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string NMFC { get; set; }
        /// <summary>
        /// TotalWeight is an int, so it cannot hold a fractional weight.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int TotalWeight { get; set; }
        [System.Runtime.Serialization.DataMember]
        public Guid ProfileId { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int StationId { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string LabelType { get; set; }
        [System.Runtime.Serialization.DataMember]
        public ShipmentAddress ShipTo { get; set; }
        /// <summary>
        /// Instances built in code can add to these lists at once. DataContractSerializer does not
        /// run constructors, so after deserialization the lists hold whatever the payload gave.
        /// </summary>
        public PostConsolidationVM()
        {
            ShipmentIds = new List<int>();
            TrackingNumbers = new List<string>();
        }
    }
}
