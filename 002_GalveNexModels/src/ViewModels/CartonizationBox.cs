/*
 * Models a packing box and its items. The box totals are computed from the current dimensions and
 * items on every read, so they always match the latest values. PossibleCarton pairs a box with an
 * item rotation.
 */
using GalveNex.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Web;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class CartonizationBox

    {
        [DataMember]
        public List<CartonizationItem> Items { get; set; }
        [DataMember]
        public double Length { get; set; }
        [DataMember]
        public double Width { get; set; }
        [DataMember]
        public double Height { get; set; }
        /// <summary>
        /// The totals are worked out on every read from the current sizes and items. Nothing is
        /// stored; the empty setters only let a data-contract serializer read a box back.
        /// </summary>
        [DataMember]
        public int TotalBoxCubes { get { return GetTotalCubes(); } private set { } }
        [DataMember]
        public int TotalItemCubes { get { return GetTotalItemCubes(); } private set { } }
        [DataMember]
        public int TotalLGirth { get { return GetTotalLGirth(); } private set { } }
        [DataMember]
        public double TotalWeight { get { return GetTotalWeight(); } private set { } }

        public CartonizationBox()
        {
            Items = new List<CartonizationItem>();
        }
        /// <summary>
        /// The product is cast to int, so fractions are cut off. For example, 10.5 × 4 × 3 = 126.0
        /// gives 126.
        /// </summary>
        private int GetTotalCubes()
        {
            return (int)(Length * Width * Height);
        }
        private int GetTotalItemCubes()
        {
            // Each item's product is a whole number. Quantity is not used here, though weight does
            // use it. Enumerable.Sum over ints throws OverflowException if the total passes the
            // int range.
            return Items.Sum(x => x.Length * x.Width * x.Height);
        }
        private int GetTotalLGirth()
        {
            // The sides are sorted ascending, so the same box gives the same result whichever side
            // is called length.
            List<double> sortedValues = new List<double> { Length, Width, Height };
            sortedValues.Sort();
            // The longest side plus twice each of the other two. For sides 12, 8 and 4, sorted to
            // [4, 8, 12], this is 12 + 16 + 8 = 36. The result is truncated to int.
            return (int)(sortedValues[2] + 2 * sortedValues[1] + 2 * sortedValues[0]);
        }
        private double GetTotalWeight()
        {
            // The sum is 0 when the box has no items.
            return Items.Sum(x => x.Quantity * x.UnitWeight);
        }
    }
	[DataContract(Namespace = "")]
	[Serializable]
	public class PossibleCarton
	{
        [DataMember]
        public CartonizationBox Box { get; set; }
        [DataMember]
        public CommonEnums.ItemRotation Rotation { get; set; }
	}
}
