/*
 * Message wrapper with a required Header, followed by optional Data, Error and Trace parts in a
 * fixed order.
 */
using System.Runtime.Serialization;

namespace Skeleton.Contracts
{
    [DataContract(Name = "SkeletonEnvelope")]
    public class SkeletonEnvelope
    {
        #region Properties

        [DataMember(Name = "Header", Order = 0, IsRequired = true)]
        public SkeletonEnvelopeHeader Header { get; set; }

        /// <summary>
        /// A false IsError and a null Data, Error or Trace are left out of the XML. Only a missing
        /// Header fails deserialization, because it is the only required member.
        /// </summary>
        [DataMember(Name = "IsError", Order = 1, EmitDefaultValue = false)]
        public bool IsError { get; set; }

        [DataMember(Name = "Data", Order = 2, EmitDefaultValue = false)]
        public SkeletonCrate Data { get; set; }

        [DataMember(Name="Error", Order=3, IsRequired=false, EmitDefaultValue=false)]
        public SkeletonError Error { get; set; }

        [DataMember(Name="Trace", Order=4, IsRequired=false, EmitDefaultValue=false)]
        public Trace Trace { get; set; }

        #endregion
    }
}
