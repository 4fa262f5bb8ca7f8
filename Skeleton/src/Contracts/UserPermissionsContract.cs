/*
 * Holds a user's permission tree, where Permissions lists the top-level entries and each entry has
 * Successors. Initialize marks the top-level entries, and ToLinearizedPermissionsList flattens the
 * whole tree depth-first.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Skeleton.Contracts
{
    [DataContract(Name = "Permissions")]
    public class UserPermissionsContract
    {
        /// <summary>
        /// Name of user (userName, login).
        /// </summary>
        [
            DataMember(Order = 0)
        ]
        public string UserName { get; set; }

        /// <summary>
        /// List of permissions.
        /// </summary>
        private List<PermissionContract> permissions;

        /// <summary>
        /// List of permissions.
        /// </summary>
        [
            DataMember(Order = 1, EmitDefaultValue = false)
        ]
        public List<PermissionContract> Permissions
        {
            get
            {
                // Created on first read, so callers never see null. Because the getter is used
                // when serializing, the member is written even when the list is empty.
                if (permissions == null)
                {
                    permissions = new List<PermissionContract>();
                }

                return permissions;
            }

            set
            {
                permissions = value;
            }
        }

        /// <summary>
        /// Initialise object - recalculate <i>AncestorHasPermit</i> for parent permissions.
        /// </summary>
        public void Initialize()
        {
            // Only top-level entries are touched; successors keep their AncestorHasPermit value.
            foreach (PermissionContract parent in Permissions)
            {
                parent.AncestorHasPermit = true;
            }
        }

        /// <summary>
        /// Returns structure of permission as linearized list.
        /// </summary>
        public List<PermissionContract> ToLinearizedPermissionsList()
        {
            // The stack pops the last entry first, so siblings come out in reverse order. Example:
            // top-level A and B, with A having A1 and A2, gives B, A, A2, A1.
            Stack<PermissionContract> stack = new Stack<PermissionContract>(Permissions);
            List<PermissionContract> list = new List<PermissionContract>();

            while (stack.Count > 0) 
            {
                var parent = stack.Pop();
                list.Add(parent);

                foreach (var successor in parent.Successors) 
                {
                    stack.Push(successor);
                }
            }

            return list;
        }
    }
}
