/*
 * Describes an axis-aligned box by its origin and size, derives its end coordinates and volume,
 * and tests overlap with a given range on one axis at a time.
 */
using System;
using System.Runtime.Serialization;

namespace GalveNex.Models.ViewModels
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class EmptyCube
    {
        [DataMember]
        public int X { get; set; }

        [DataMember]
        public int Y { get; set; }
        [DataMember]
        public int Z { get; set; }

        [DataMember]
        public int Length { get; set; }
        [DataMember]
        public int Width { get; set; }
        [DataMember]
        public int Height { get; set; }

        /// <summary>
        /// Computed volume, for example 2x3x4 gives 24; the empty setter lets it serialize while
        /// any incoming value is discarded.
        /// </summary>
        [DataMember]
        public int TotalBoxCubes { get { return this.Length * this.Width * this.Height; } private set { } }

        [DataMember]
        public int EndX { get { return this.X + this.Length; } private set { } }
        /// <summary>
        /// Y pairs with Height and Z with Width, so Y=0 with Height=5 gives EndY 5.
        /// </summary>
        [DataMember]
        public int EndY { get { return this.Y + this.Height; } private set { } }
        [DataMember]
        public int EndZ { get { return this.Z + this.Width; } private set { } }

        /// <summary>
        /// Endpoints count as touching: with X=10 and Length=5, a range from 15 to 20 overlaps
        /// because start equals EndX.
        /// </summary>
        public bool IntersectsItemX(int start, int end)
        {
            return start <= this.X && end >= this.EndX || (this.X <= start && start <= this.EndX) || (this.X <= end && end <= this.EndX);
        }
        public bool IntersectsItemY(int start, int end)
        {
            return start <= this.Y && end >= this.EndY || (this.Y <= start && start <= this.EndY) || (this.Y <= end && end <= this.EndY);
        }
        public bool IntersectsItemZ(int start, int end)
        {
            return start <= this.Z && end >= this.EndZ || (this.Z <= start && start <= this.EndZ) || (this.Z <= end && end <= this.EndZ);
        }

        /// <summary>
        /// With X=1, Y=2, Z=3 and Length=4, Height=5, Width=6 this reads "1x2x3 -&gt; 5x7x9".
        /// </summary>
        [DataMember]
        public string ReadableCoordinates { get { return string.Format("{0}x{1}x{2} -> {3}x{4}x{5}", this.X, this.Y, this.Z, this.EndX, this.EndY, this.EndZ); } private set { } }
    }
}
