/*
 * Splits a dotted node path at its first dot into a leading key and the remaining path.
 */
using System;

namespace Skeleton.Service.Node
{
	public class NodePath
	{
		private string key;
		private string restPath;

		public NodePath(string path)
		{
			// For example, "a.b.c" gives Key "a" and RestPath "b.c", while "a" gives RestPath
			// null.
			int dotPos = path.IndexOf('.');
			if (dotPos == -1)
			{
				key = path;
				restPath = null;
			}
			else
			{
				key = path.Substring(0, dotPos);
				restPath = path.Substring(dotPos + 1);
			}
		}

		public string Key
		{
			get { return key; }
		}

		public string RestPath
		{
			get { return restPath; }
		}
	}
}
