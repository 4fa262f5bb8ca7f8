/*
 * Carries a user name with the current and the replacement password for a password change.
 */
namespace Skeleton.Contracts
{
    public class UpdatePasswordRequisites
    {
        public string UserName { get; set; }
        public string OriginalPassword { get; set; }
        public string NewPassword { get; set; }
    }
}
