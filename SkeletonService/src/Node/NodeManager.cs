/*
 * Builds the tree of callable nodes by scanning every public method of every type in the
 * assemblies listed by the service's ModuleManager for a NodeMethodAttribute, and places each such
 * method at the attribute's path. Initialize must run after the modules are loaded; it clears the
 * tree first, so calling it again rebuilds from scratch. Callers then look nodes up by path
 * through GetNode or read the whole tree through Nodes.
 */
using System;
using Skeleton.Contracts;
using System.Reflection;
using System.IO;
using Skeleton.Interfaces;

namespace Skeleton.Service.Node
{
    public class NodeManager
    {
        private TreeNode nodes;

        public NodeManager()
        {
            nodes = new TreeNode();
        }

        public void Initialize()
        {
            LoadNodes();
        }

        private void LoadNodes()
        {
            nodes.Clear();

            foreach (Assembly assembly in SkeletonService.SingletonInstance.ModuleManager.Modules)
            {
                // GetTypes is not guarded here, so an assembly whose types cannot be loaded makes
                // Initialize throw with the tree partly filled.
                foreach (Type typeInAssembly in assembly.GetTypes())
                {
                    foreach (MethodInfo methodInfoInType in typeInAssembly.GetMethods())
                    {
                        NodeMethodAttribute nodeMethodAttribute = (NodeMethodAttribute)Attribute.GetCustomAttribute(methodInfoInType, typeof(NodeMethodAttribute));

                        if (nodeMethodAttribute != null)
                        {
                            // AddNode creates any missing items along the path; a Node already
                            // attached there means another method claimed the same path, so the
                            // first one found is kept and this one is only logged.
                            Node node = nodes.AddNode(nodeMethodAttribute.Path).Node;

                            if (node == null)
                            {
                                // Stays null when the method has no NodePermissionAttribute;
                                // TreeNodeItem.Verify then skips this level and looks at
                                // ancestors.
                                NodePermission nodePermission = null;

                                NodePermissionAttribute nodePermissionAttribute = (NodePermissionAttribute)Attribute.GetCustomAttribute(methodInfoInType, typeof(NodePermissionAttribute));

                                if (nodePermissionAttribute != null)
                                {
                                    nodePermission = new NodePermission(nodePermissionAttribute.PermissionID) { Name = nodePermissionAttribute.Name, Description = nodePermissionAttribute.Description };
                                }

                                nodes.AddNode(nodeMethodAttribute.Path).Node = new Node(methodInfoInType, nodePermission) { Description = nodeMethodAttribute.Description };

                            }
                            else
                            {
                                SkeletonService.SingletonInstance.ServiceEventLog.Write(Skeleton.EventSeverity.Error, String.Format("Node '{0}' already exists!", nodeMethodAttribute.Path));
                            }
                        }                        
                    }
                }
            }
        }
      
        public String[] GetPaths()
        {
            return nodes.GetPaths();
        }

        public TreeNode Nodes { get { return nodes; } }

        public TreeNodeItem GetNode(String path)
        {
            // Unlike Nodes.GetNode, which returns null for an unknown path, this throws a
            // SkeletonException with Error severity.
            TreeNodeItem node = Nodes.GetNode(path);

            if (node == null)
            {
                throw new SkeletonException("Neplatný uzel!", EventSeverity.Error);
            }

            return node;
        }
    }
}
