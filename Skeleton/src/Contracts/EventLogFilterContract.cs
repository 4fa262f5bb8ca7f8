/*
 * Data contract named Filter that carries a single Date value as its only serialized member.
 */
using System;

namespace Skeleton.Contracts
{
    [
        System.Runtime.Serialization.DataContract(Name="Filter")
    ]
    public class EventLogFilterContract
    {
        [
            System.Runtime.Serialization.DataMember(Name = "Date", Order=0)
        ]
        public DateTime Date { get; set; }
    }
}
