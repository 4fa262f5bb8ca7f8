using System;
namespace Skeleton.Interfaces {
    /// <summary>
    /// Attribute to be used by classes to define a new permission in the system; this should be used to grant access to functionality while defining the security measure
    /// itself in the class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class NodePermissionAttribute:Attribute {
        private Guid permissionID;
        /// <summary>
        /// Permission's name; defaults to ClassName_MethodName, if it is a node method, it will default to NodeClassName.MethodPath; it must be provided if the information is not provided
        /// </summary>
        private string name;
        /// <summary>
        /// Permission's Description, defaults to ClassName_MethodName with spaces, if it is a node method; it must be provided if not being used through a node, and the name must then be provided as well
        /// </summary>
        private string description;
        public NodePermissionAttribute(System.Guid permissionID) {
            this.PermissionID = permissionID;
        }
        public NodePermissionAttribute(string id) {
            this.PermissionID = new System.Guid(id);
        }
        /// <summary>
        /// Permission ID for this method call when invoked through the node
        /// </summary>
        public System.Guid PermissionID { get => permissionID; private set => permissionID = value; }
        /// <summary>
        /// Permission's name; defaults to ClassName_MethodName, if it is a node method, it will default to NodeClassName.MethodPath; it must be provided if the information is not provided
        /// </summary>
        public string Name { get => name; set => name = value; }
        /// <summary>
        /// Permission's Description, defaults to ClassName_MethodName with spaces, if it is a node method; it must be provided if not being used through a node, and the name must then be provided as well
        /// </summary>
        public string Description { get => description; set => description = value; }
    }
}
