/*
 * Holds a role's ID and name, plus a permission list that callers fill through the getter because
 * the class offers no setter.
 */
using System;
using System.Collections.Generic;
using Skeleton.Service.Data;

namespace Skeleton.Service.User
{
    public class Role
    {
        private List<Permission> permissions;

        public Role(Guid roleID)
        {
            this.RoleID = roleID;
        }

        public Guid RoleID { get; set; }
        public string Name { get; set; }

        public List<Permission> Permissions
        {
            get 
            {
                // Created on first read, so the getter never returns null.
                if (permissions == null)
                {
                    permissions = new List<Permission>();
                }

                return permissions;
            }
        }
    }
}
