/*
 * Result contract adding a Session Guid, serialized after the base Success and Message members.
 */
using System;
using System.Runtime.Serialization;

namespace Skeleton.Contracts
{
    [DataContract]
    public class LoginResult : SkeletonResult
    {
        [DataMember(Order = 0)]
        public Guid Session { get; set; }
    }
}
