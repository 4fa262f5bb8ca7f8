/*
 * Pairs a reflected entry method with its permission; both are fixed at construction, and only
 * Description can be changed afterwards.
 */
using System.Reflection;

namespace Skeleton.Service.Node
{
    public class Node
    {
        public Node(MethodInfo entryMethod, NodePermission permission)
        {
            this.EntryMethod = entryMethod;
            this.Permission = permission;
        }

        public MethodInfo EntryMethod { get; private set; }
        public NodePermission Permission { get; private set; }
        public string Description { get; set; }
    }
}
