/*
 * One item of the node tree, holding one path segment as its key, an optional Node with the method
 * to run, its children kept sorted, and a link to its parent. Paths are resolved one segment at a
 * time through NodePath, recursing into the matching child, and GetPath rebuilds a dotted path by
 * walking back up. Execute checks the user's permissions against this item and its ancestors,
 * deserializes arguments from XML, invokes the method by reflection and serializes the result,
 * wrapping each failing step in a SkeletonException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Skeleton.Extensions;
using Skeleton.Contracts;
using System.Reflection;
using System.ServiceModel;

namespace Skeleton.Service.Node
{
    public class TreeNodeItem
    {
        private TreeNodeItem parent;
        private string key;
        private List<TreeNodeItem> childs;
        private Node node;

        public TreeNodeItem(TreeNodeItem parent, string key)
        {
            this.parent = parent;
            this.key = key;
        }

        public string Key { get { return key; } }

        public List<TreeNodeItem> Childs
        {
            get
            {
                if (childs == null)
                {
                    childs = new List<TreeNodeItem>();
                }

                return childs;
            }
        }

        public TreeNodeItem Parent { get { return parent; } }
      
        /// <summary>
        /// Linear scan with ordinal, case-sensitive string equality; null when no child has the
        /// key.
        /// </summary>
        private TreeNodeItem GetChild(string key)
        {
            foreach (TreeNodeItem child in Childs)
            {
                if (child.Key == key)
                {
                    return child;
                }
            }

            return null;
        }

        /// <summary>
        /// NodePath splits off the first segment as Key and leaves the remainder in RestPath, null
        /// when nothing is left. A missing segment at any depth returns null; the item found may
        /// have no Node attached.
        /// </summary>
        public TreeNodeItem GetNode(string path)
        {
            NodePath nodePath = new NodePath(path);

            TreeNodeItem childNode = GetChild(nodePath.Key);

            if (childNode == null)
            {
                return null;
            }

            if (nodePath.RestPath != null)
            {
                return childNode.GetNode(nodePath.RestPath);
            }
            else
            {
                return childNode;
            }
        }

        /// <summary>
        /// Like GetNode but creates each missing segment, so it always returns an item; the child
        /// list is re-sorted with TreeNodeItemComparer after each insert.
        /// </summary>
        internal TreeNodeItem AddItem(string path)
        {
            NodePath nodePath = new NodePath(path);

            TreeNodeItem childNode = GetChild(nodePath.Key);

            if (childNode == null)
            {
                childNode = new TreeNodeItem(this, nodePath.Key);
                Childs.Add(childNode);
                Childs.Sort(new TreeNodeItemComparer());
            }

            if (nodePath.RestPath != null)
            {
                return childNode.AddItem(nodePath.RestPath);
            }
            else
            {
                return childNode;
            }
        }

        /// <summary>
        /// An item without a parent returns its own key; otherwise each level appends a dot and its
        /// key, so key c under a parent whose path is a.b gives a.b.c.
        /// </summary>
        public String GetPath()
        {
            if (parent != null)
            {
                return parent.GetPath() + '.' + key;
            }

            return key;
        }

        public Node Node { get { return node; } set { node = value; } }

        /// <summary>
        /// Expects Node to be set; the permission check runs before any argument parsing, so a
        /// refused user gets only the Information-level exception.
        /// </summary>
        internal string Execute(User.User user , String xmlParametersData)
        {
            MethodInfo methodInfo = Node.EntryMethod;

            var parameters = methodInfo.GetParameters();

            object[] parametersData = new object[parameters.Count()];

            if (!Verify(user.Permissions))
            {
                throw new SkeletonException(string.Format("Uživatel '{0}' nemá dostatečné oprávnění k provedení operace uzlu '{1}'.", user.UserName, GetPath()), EventSeverity.Information );
            }


            try
            {
                if (xmlParametersData != null)
                {
                    for (int i = 0; i < parameters.Count(); i++)
                    {
                        // Every parameter is deserialized from the same whole XML string, each
                        // time as that parameter's type; with null XML every argument stays null.
                        parametersData[i] = ContractSerializer.Deserialize(parameters[i].ParameterType, xmlParametersData);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new SkeletonException(string.Format("Nastala chyba při deserializaci vstupních parametrů metody uzlu '{0}'.", GetPath()), EventSeverity.Warning, ex);
            }

            object instance = null;
            try
            {
                if (!methodInfo.IsStatic)
                {
                    // Non-static methods get a fresh instance of the declaring type on every call,
                    // through its parameterless constructor, so no instance state carries over
                    // between calls.
                    instance = Activator.CreateInstance(methodInfo.DeclaringType);
                }
            }
            catch (TargetInvocationException ex)
            {
                throw new SkeletonException(string.Format("Nastala chyba při vytváření instance třídy metody uzlu '{0}'.", GetPath()), EventSeverity.Warning, ex.InnerException , true );

            }
            catch (Exception ex)
            {
                throw new SkeletonException(string.Format("Nastala chyba při vytváření instance třídy metody uzlu '{0}'.", GetPath()), EventSeverity.Warning, ex, true);

            }

            object ret = null;
            try
            {
                ret = methodInfo.Invoke(instance, parametersData);                
            }
            catch (TargetInvocationException ex)
            {
                // Reflection wraps exceptions thrown inside the invoked method in
                // TargetInvocationException; passing InnerException keeps the method's own error
                // as the cause.
                throw new SkeletonException(string.Format("Nastala chyba při volání metody uzlu '{0}'.", GetPath()), EventSeverity.Warning, ex.InnerException, true);


            }
            catch (Exception ex)
            {
                throw new SkeletonException(string.Format("Nastala chyba při volání metody uzlu '{0}'.", GetPath()), EventSeverity.Warning, ex, true);

            }

            try
            {
                return ContractSerializer.Serialize(methodInfo.ReturnType, ret);
            }
            catch (Exception ex)
            {
                throw new SkeletonException(string.Format("Nastala chyba při serializaci návratové hodnoty metody uzlu '{0}'.", GetPath()), EventSeverity.Warning, ex);
            }
        }

        /// <summary>
        /// Walks from this item up to the root; the first level whose node permission the user
        /// holds an entry for, with Deny or Allow set, decides. Levels without a permission and
        /// entries with neither flag are passed over, and reaching the top undecided allows the
        /// call. Example: a.b guarded by P2 and a by P1, user with P2 Allow and P1 Deny: allowed at
        /// a.b, and P1 is never checked.
        /// </summary>
        private bool Verify(List<User.Permission> permissions)
        {
            User.Permission permission = null;

            TreeNodeItem treeNodeItem = this;

            while (treeNodeItem != null)
            {
                if (treeNodeItem.Node != null && treeNodeItem.Node.Permission != null)
                {
                    permission = permissions.FirstOrDefault(p => p.PermissionID == treeNodeItem.Node.Permission.PermissionID);

                    if (permission != null)
                    {
                        if (permission.Deny)
                        {
                            return false;
                        }
                        else if (permission.Allow)
                        {
                            return true;
                        }
                    }
                }

                treeNodeItem = treeNodeItem.Parent;
            }

            return true;
        }
    }
}
