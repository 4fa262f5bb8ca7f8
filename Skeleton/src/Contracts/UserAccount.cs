/*
 * User account contract with names and titles. DisplayName formats them for display and is not
 * serialized, Anonymous builds a fresh placeholder account, and Copy makes an independent clone.
 */
using System;

namespace Skeleton.Contracts
{
    [System.Runtime.Serialization.DataContract]
    public class UserAccount
    {
        public UserAccount()
        {
            // Each new account gets a fresh id. Deserialization does not run this constructor, so
            // received accounts keep the id from the XML.
            UserID = Guid.NewGuid();
        }

        [System.Runtime.Serialization.DataMember(Order=0)]
        public Guid UserID { get; set; }

        [System.Runtime.Serialization.DataMember(Order = 1)]
        public string FirstName { get; set; }

        [System.Runtime.Serialization.DataMember(Order = 2)]
        public string LastName { get; set; }

        [System.Runtime.Serialization.DataMember(Order = 3)]
        public string UserName { get; set; }

        [System.Runtime.Serialization.DataMember(Order = 4)]
        public string TitleBefore {get;set;} 
        
        [System.Runtime.Serialization.DataMember(Order = 5)]
        public string TitleAfter {get;set;}

        [System.Runtime.Serialization.DataMember(Order = 6)]
        public string Salutation { get; set; }

        [System.Runtime.Serialization.IgnoreDataMember]
        public string DisplayName
        {
            get
            {
                // Each separator depends on the previous part being non-null. Example: u, Dr.,
                // First, Last, PhD gives "u (Dr. First Last, PhD)", while only UserName set gives
                // "u ()".
                return string.Format ("{0} ({1}{2}{3}{4})",
                    UserName,
                    TitleBefore,
                    (TitleBefore == null ? "" : " ") + FirstName,
                    (FirstName == null ? "" : " ") + LastName,
                    (TitleAfter == null ? "" : ", ") + TitleAfter);
            }
        }

        /// <summary>
        /// Definition for <i>Anonymous</i> user.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public static UserAccount Anonymous
        {
            get 
            {
                // Returns a new instance on each call, so compare by UserID being Guid.Empty
                // rather than by reference.
                return new UserAccount 
                { 
                    UserID = Guid.Empty,
                    UserName = "Anonymous"
                };
            }
        }

        /// <summary>
        /// Create a copy of current user.
        /// </summary>
        /// <returns>Copy of current user.</returns>
        public UserAccount Copy()
        {
            // The clone is shallow, which is enough because every field is a Guid or an immutable
            // string.
            return (UserAccount)this.MemberwiseClone();
        }
    }
}
