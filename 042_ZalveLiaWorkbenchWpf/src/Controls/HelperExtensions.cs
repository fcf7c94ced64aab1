using System.Collections.Generic;
using System.Linq;

namespace ZalveLia.Workbench.Wpf.Controls
{
	//
	// Summary:
	//     Extension methods used by the internal sorting algorithms.
	internal static class HelperExtensions
	{
		internal static IEnumerable<ITreeListViewItem> Flatten(this IEnumerable<ITreeListViewItem> source)
		{
			// Yields all roots first, then each root's subtree: A{A1{A1a}},B{B1} gives A, B, A1,
			// A1a, B1.
			return source.Concat(source.Where(p => p.Children != null).SelectMany(p => p.Children.OfType<ITreeListViewItem>().Flatten()));
		}
	}
}
