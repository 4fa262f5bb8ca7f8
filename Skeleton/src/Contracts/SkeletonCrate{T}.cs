/*
 * Wraps a value of type T for data-contract transfer. Reading Parts serializes Content with
 * ContractSerializer, compresses the text when the inherited Compressed flag is set, and splits it
 * with SplitInParts using PartLength. Assigning Parts reverses those steps. Implicit conversions
 * let T and the crate stand in for each other, mapping a null value to a null crate and a null
 * crate to default(T).
 */
using System.Linq;
using System.Runtime.Serialization;
using Skeleton.Extensions;

namespace Skeleton.Contracts
{
    [DataContract(Name="SkeletonCrate")]
    public sealed class SkeletonCrate<T> : SkeletonCrate
    {
        [DataMember(Name="Parts", Order=1)]
        public override SkeletonCratePartList Parts
        {
            get
            {
                T value = Content;
                if (value == null) return null;

                string s = ContractSerializer.Serialize(typeof(T), value);
                return new SkeletonCratePartList(
                    (Compressed ? s.Compress() : s).SplitInParts(PartLength)
                );
            }
            set
            {
                if (value == null) Content = default(T);
                else
                {
                    // The parts are joined back in order before decompression. The current
                    // Compressed value must match the one used when the parts were produced.
                    string s = Compressed ? string.Concat(value).Decompress() : string.Concat(value);
                    Content = (T)ContractSerializer.Deserialize(
                        typeof(T), s
                    );
                }
            }
        }

        public static implicit operator SkeletonCrate<T>(T value)
        {
            return value == null ? null : new SkeletonCrate<T>(value);
        }

        public static implicit operator T(SkeletonCrate<T> value)
        {
            return value == null ? default(T) : value.Content;
        }

        public T Content { get; set; }

        public SkeletonCrate(T content)
        {
            Content = content;
        }
    }
}
