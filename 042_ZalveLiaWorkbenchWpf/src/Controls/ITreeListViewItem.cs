using System.ComponentModel;
using System.Xml.Serialization;

namespace ZalveLia.Workbench.Wpf.Controls
{
	/// <summary>
	/// Provides functionality required by TreeListView control implementation.
	/// </summary>
	public interface ITreeListViewItem
	{
		/// <summary>
		/// Gets a view over collection of child nodes.
		/// </summary>
		ICollectionView Children { get; }
		
		/// <summary>
		/// Gets a value indicating whether item has some child nodes.
		/// </summary>
		bool CanExpand { get; set; }
		
		/// <summary>
		/// Gets or sets a value indicating whether item is expaned.
		/// </summary>
		bool IsExpanded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the item is selected.
        /// </summary>
        bool IsSelected { get; set; }
    }
}
