/*
 * Orders tree items by Key in descending order, because it compares y's key against x's.
 */
using System;
using System.Collections.Generic;

namespace Skeleton.Service.Node
{
    public class TreeNodeItemComparer : IComparer<TreeNodeItem>
    {
        public int Compare(TreeNodeItem x, TreeNodeItem y)
        {
            return y.Key.CompareTo(x.Key);
        }
    }
}
