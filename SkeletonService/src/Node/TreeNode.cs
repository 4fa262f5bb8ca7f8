/*
 * Holds a tree of items under one fixed root keyed "Skeleton" and resolves dotted paths against
 * it, whether or not they start with that root key. AddNode and GetNode strip a leading root
 * segment and pass the rest to the root item. Enumeration walks every item depth-first, and
 * GetPaths builds its path strings from that walk. Clear swaps in a fresh root, which drops all
 * existing items.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;


namespace Skeleton.Service.Node
{
	public class TreeNode : IEnumerable<TreeNodeItem>
	{
		private const string rootKey = "Skeleton";
		TreeNodeItem root;

		public TreeNode()
		{
			Clear();
		}

		#region Managing Nodes

		public TreeNodeItem AddNode(string path)
		{
			NodePath node = new NodePath(path);
			// Both "Skeleton.A.B" and "A.B" reach root.AddItem("A.B"), while plain "Skeleton"
			// returns the root itself.
			if (node.Key == rootKey)
			{
				if (node.RestPath == null)
				{
					return root;
				}
				else
				{
					return root.AddItem(node.RestPath);
				}
			}
			else
			{
				return root.AddItem(path);
			}
		}

		public TreeNodeItem GetNode(string path)
		{
			NodePath node = new NodePath(path);
			if (node.Key == rootKey)
			{
				if (node.RestPath == null)
				{
					return root;
				}
				else
				{
					return root.GetNode(node.RestPath);
				}
			}
			else
			{
				return root.GetNode(path);
			}
		}

		#endregion

		public TreeNodeItem Root
		{
			get { return root; }
		}

		public IEnumerator<TreeNodeItem> GetEnumerator()
		{
			yield return root;

			// The stack starts with the root's children and pops the last pushed first, so
			// siblings come out in reverse order of Childs.
			Stack<TreeNodeItem> nodes = new Stack<TreeNodeItem>(root.Childs);
			while (nodes.Count > 0)
			{
				TreeNodeItem node = nodes.Pop();
				yield return node;

				foreach (TreeNodeItem child in node.Childs)
				{
					nodes.Push(child);
				}
			}
		}

		internal string[] GetPaths()
		{
			return GetPaths(false);
		}

		internal string[] GetPaths(bool allTreePaths)
		{
			List<string> paths = new List<string>();

			foreach (TreeNodeItem node in this)
			{
				// By default only items with a non-null Node are listed; allTreePaths includes
				// every item.
				if (node.Node != null || allTreePaths)
				{
					paths.Add(node.GetPath());
				}
			}

			return paths.ToArray();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void Clear()
		{
			root = new TreeNodeItem(null, rootKey);
		}
	}
}
