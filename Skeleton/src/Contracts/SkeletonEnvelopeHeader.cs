using System;
using System.Runtime.Serialization;

namespace Skeleton.Contracts
{
    [DataContract(Name = "SkeletonEnvelopeHeader")]
    public class SkeletonEnvelopeHeader
    {
        /// <summary>
        /// Path of request.
        /// </summary>
        [DataMember(Name="Path", Order=0, IsRequired=true)]
        public string Path { get; set; }

        /// <summary>
        /// Session uid
        /// </summary>
        [DataMember(Name = "Session", Order = 1)]
        public Guid Session { get; set; }

        /// <summary>
        /// Request will compress data
        /// </summary>
        [DataMember(Name = "CompressData", Order = 2, IsRequired = false)]
        public bool CompressData { get; set; }
    }
}
