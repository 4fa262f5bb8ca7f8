/*
 * One permission entry of a user or role; Verify checks Deny before Allow, so both set means deny
 * and neither set leaves the decision to an ancestor node.
 */
using System;

namespace Skeleton.Service.User
{
    public class Permission
    {
        private Guid permissionID;
        public Guid PermissionID { get { return permissionID; } set { permissionID = value; } }

        private bool allow;
        public bool Allow { get { return allow; } set { allow = value; } }

        private bool deny;
        public bool Deny { get { return deny; } set { deny = value; } }
    }
}
