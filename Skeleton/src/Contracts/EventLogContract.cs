/*
 * Describes one event log entry as a data contract with fixed member names and order, and
 * SeverityInt gives the severity as a byte.
 */
using System;
using System.Runtime.Serialization;

namespace Skeleton.Contracts
{
    [DataContract(Name="EventLog")]
    public class EventLogContract
    {
        [DataMember(Name="EventLogID", Order=0)]
        public Guid EventLogID { get; set; }
        [DataMember(Name="TimeStamp", Order=1)]
        public DateTime TimeStamp { get; set; }
        [DataMember(Name="Severity", Order=2)]
        public EventSeverity Severity { get; set; }
        [DataMember(Name="Code", Order=3)]
        public int? Code { get; set; }
        [DataMember(Name="Source", Order=4)]
        public string Source { get; set; }
        [DataMember(Name="Message", Order=5)]
        public string Message { get; set; }
        [DataMember(Name="User", Order=6)]
        public string User { get; set; }
        [DataMember(Name="Host", Order=7)]
        public string Host { get; set; }

        /// <summary>
        /// SeverityInt is not serialized; it converts Severity to its byte value and back, and
        /// Enum.ToObject accepts any byte, so a value of 9 yields an EventSeverity with no named
        /// member.
        /// </summary>
        [IgnoreDataMember]
        public byte SeverityInt
        {
            get
            {
                return Convert.ToByte(Severity);
            }
            set
            {
                Severity = (EventSeverity)Enum.ToObject(
                    typeof(EventSeverity),
                    value
                );
            }
        }
    }
}
