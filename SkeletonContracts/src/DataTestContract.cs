/*
 * Holds one record as a key plus seven text values for WCF-style data contract serialization; it
 * has no behavior.
 */
using System;
using System.Runtime.Serialization;

namespace Skeleton.Contracts
{
    /// <summary>
    /// Data contract serialization is opt-in, so only the members marked DataMember below are
    /// written, each under its property name.
    /// </summary>
    [DataContract]
    public sealed class DataTestContract
    {
        [DataMember]
        public Guid Key { get; set; }

        [DataMember]
        public String String1 { get; set; }

        [DataMember]
        public String String2 { get; set; }

        [DataMember]
        public String String3 { get; set; }

        [DataMember]
        public String String4 { get; set; }

        [DataMember]
        public String String5 { get; set; }

        [DataMember]
        public String Memo1 { get; set; }

        [DataMember]
        public String Memo2 { get; set; }
    }
}
