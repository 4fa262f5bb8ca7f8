/*
 * Base result contract: Success and Message, serialized ahead of any derived result's members.
 */
using System.Runtime.Serialization;

namespace Skeleton.Contracts
{
    [DataContract]
    public class SkeletonResult
    {
        [DataMember(Order = 0)]
        public bool Success { get; set; }

        [DataMember(Order = 1)]
        public string Message { get; set; }
    }
}
