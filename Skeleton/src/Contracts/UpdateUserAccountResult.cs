/*
 * Result contract that carries the updated UserAccount after the base Success and Message.
 */
using System.Runtime.Serialization;

namespace Skeleton.Contracts
{
    [DataContract]
    public class UpdateUserAccountResult : SkeletonResult
    {
        [DataMember(Order = 0)]
        public UserAccount UserAccount { get; set; }
    }
}
