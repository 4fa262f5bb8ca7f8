/*
 * Carries a string for transport as a list of parts, compressing it first by default; Content
 * holds the text in memory and only Parts is serialized. Parts is rebuilt from Content on every
 * read and turns back into Content on write, so Quantity and ContentWeight each compress and split
 * anew whenever they are called.
 */
using System.Linq;
using System.Runtime.Serialization;
using Skeleton.Extensions;

namespace Skeleton.Contracts
{
    [DataContract(Name="SkeletonCrate")]
    public class SkeletonCrate
    {
        [DataMember(Name="Compressed", Order=0)]
        public bool Compressed { get; set; }
        /// <summary>
        /// Compressed comes first in member order, so during deserialization the Parts setter
        /// already knows whether to decompress the joined parts.
        /// </summary>
        [DataMember(Name="PartLength", Order=1)]
        public int PartLength { get; set; }
        [DataMember(Name="Parts", Order=2)]
        public virtual SkeletonCratePartList Parts
        {
            get
            {
                string value = Content;
                if (value == null) return null;

                return new SkeletonCratePartList(
                    (Compressed ? value.Compress() : value).SplitInParts(PartLength)
                );
            }
            set
            {
                if (value == null) Content = null;
                else Content = Compressed ? string.Concat(value).Decompress() : string.Concat(value);
            }
        }

        public int Quantity
        {
            get
            {
                return Parts != null ? Parts.Count : 0;
            }
        }

        public int ContentWeight
        {
            get
            {
                SkeletonCratePartList parts = Parts;
                // Sums the part lengths, which with compression on measures the compressed text
                // rather than Content.
                return parts != null ? parts.Sum(p => p.Length) : 0;
            }
        }

        public static implicit operator string(SkeletonCrate value)
        {
            if (value == null) return null;
            return value.Content;
        }

        public static implicit operator SkeletonCrate(string value)
        {
            return new SkeletonCrate(value);
        }

        public string Content { get; set; }

        public SkeletonCrate()
        {
            PartLength = 8192;
            Compressed = true;
        }
        public SkeletonCrate(string content) : this()
        {
            Content = content;
        }
    }
}
