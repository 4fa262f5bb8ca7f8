/*
 * String list serialized as SkeletonCrateParts, with one part element per item. The IList
 * constructor wraps the given list, so later changes to that list show through.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Skeleton.Contracts
{
    [CollectionDataContract(
        Name = "SkeletonCrateParts",
        ItemName = "part")
    ]
    public sealed class SkeletonCratePartList : Collection<string>
    {
        public SkeletonCratePartList()
            :base() { }

        public SkeletonCratePartList(IList<string> list)
            :base(list) { }
    }
}
