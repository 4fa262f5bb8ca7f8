using System;
namespace Skeleton.Interfaces {
    /// <summary>
    /// This attribute class is to be used with Methods, to mark a method as being exposed to another node
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class NodeMethodAttribute:Attribute {
        /// <summary>
        /// Path of the method, appears like a file path
        /// </summary>
        private string path;
        /// <summary>
        /// Node Method access right Guid; this is not validated by the main Node, but a service who consumes this information
        /// </summary>
        private Guid accessRight;
        private string description;
        /// <summary>
        /// Instantiate the NodeMethod class
        /// </summary>
        /// <param name="path">Path to the method</param>
        public NodeMethodAttribute(string path) {
            this.path = path;
        }
        public NodeMethodAttribute(string path, string accessRight) {
            this.path = path;
            this.accessRight = new Guid(accessRight);
        }
        /// <summary>
        /// Path to the method seen by the network
        /// </summary>
        public string Path { get { return this.path; } }
        /// <summary>
        /// Access Right Guid; this is if the service acting as a wrapper provides controls to the access its parameters
        /// </summary>
        public Guid AccessRight { get { return this.accessRight; } }
        /// <summary>
        /// Description of the method
        /// </summary>
        public string Description { get => description; set => description = value; }
    }
}
