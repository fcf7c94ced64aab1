/*
 * Routed event data carrying a TextSearcher; SearchBox raises it with each new searcher.
 */
using System.Windows;
using LORLEVEX.Utilities.Search;

namespace LORLEVEX.Utilities.WPF
{
	public class ItemsSearcherEventArgs : RoutedEventArgs
	{
		public ItemsSearcherEventArgs(RoutedEvent id, TextSearcher value)
			: base(id)
		{
			Value = value;
		}

		public TextSearcher Value
		{
			get;
			private set;
		}
	}
}
