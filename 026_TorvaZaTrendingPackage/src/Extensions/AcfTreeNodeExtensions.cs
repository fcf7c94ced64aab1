/*
 * Finds the TrendingLib behind a tree node's selection and picks the first free "TrendN" caption
 * among sibling nodes.
 */
using System.Collections.ObjectModel;
using System.Linq;
using ZalveLia.Acf.Core.Authoring;

namespace TorvaZa.TrendingPackage.Extensions
{
    public static class AcfTreeNodeExtensions
    {
        public static TrendingLib GetTrendProject(this IAcfTreeNode treeNode)
        {
            return treeNode.Selection.CamProject as TrendingLib;
        }

        public static string FindAvaliableName(this ReadOnlyCollection<IAcfTreeNode> treeNodes)
        {
            // The search starts at the node count, or 1 when there are none, and counts up. With
            // captions Trend1 and Trend2*, the count 2 gives Trend2, which is taken, so Trend3 is
            // returned.
            var index = treeNodes.Count > 0 ? treeNodes.Count : 1;
            var name = "Trend" + index;
            // Trailing asterisks are stripped, so a caption ending in * still blocks its base
            // name.
            while (treeNodes.Select(n => n.Caption.TrimEnd('*')).Contains(name))
            {
                index++;
                name = "Trend" + index;
            }
            return name;
        }
    }
}
