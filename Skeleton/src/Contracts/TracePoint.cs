/*
 * One timestamped step of a trace, recording the layer it was taken in and its direction.
 */
using System;
using System.Runtime.Serialization;
using Skeleton.Service.Tracing;

namespace Skeleton.Contracts
{

    [
        DataContract]
    public sealed class TracePoint
    {
        public TracePoint()
        {
            // Deserialization does not run this constructor, so a received point keeps the
            // sender's timestamp.
            TimeStamp = DateTime.UtcNow;
        }

        [
            DataMember(Name = "Layer", Order = 1)]
        public TraceLayer Layer { get; set; }

        [
            DataMember(Name = "Direction", Order = 2)]
        public TraceDirection Direction { get; set; }

        [
            DataMember(Name = "TimeStamp", Order = 3)]
        public DateTime TimeStamp { get; set; }
    }
}
