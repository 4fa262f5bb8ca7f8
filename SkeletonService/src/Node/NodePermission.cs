/*
 * Describes the permission guarding a node: an ID fixed at construction plus an editable name and
 * description. TreeNodeItem.Verify matches a user's permission entries against this ID.
 */
using System;

namespace Skeleton.Service.Node
{
    public class NodePermission
    {
        private Guid permissionID;

        public Guid PermissionID { get { return permissionID; } private set { permissionID = value; } }

        private string name;
        public string Name { get { return name; } set { name = value; } }

        private string description;
        public string Description { get { return description; } set { description = value; } }

        public NodePermission(Guid permissionID)
        {
            PermissionID = permissionID;
        }
    }
}
