/*
 * Carries a user name and password as a data contract, with UserName first.
 */
using System.Runtime.Serialization;

namespace Skeleton.Contracts
{
    [DataContract]
    public sealed class LoginRequisites
    {
        [DataMember(Order=0)]
        public string UserName { get; set; }
        [DataMember(Order=1)]
        public string Password { get; set; }
    }
}
