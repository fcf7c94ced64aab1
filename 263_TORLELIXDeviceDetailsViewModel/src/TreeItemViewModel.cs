/*
 * Models a node of a tree view: each node holds display text, a name and a category used for
 * lookup, expansion and selection flags that raise change notifications, and a parent link set at
 * construction. Lookups walk the subtree depth-first and return the first match. Expanding any
 * node also expands every ancestor, so a found item can be revealed by setting its IsExpanded.
 */
using System;
using System.Windows;
using System.Collections.ObjectModel;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.DeviceDetailsViewModel
{
	public class TreeItemViewModel : ViewModelBase
	{
		private string text_ = "";
		private ObservableCollection<TreeItemViewModel> children_;
		private bool isExpanded_;
		private bool isSelected_;
		/// <summary>
		/// Created on first read, so callers can add children without a null check;
		/// FindItemByCatagory reads the field instead, so searching does not create empty lists.
		/// </summary>
		public ObservableCollection<TreeItemViewModel> Children
		{
			get
			{
				if (children_ == null)
				{
					children_ = new ObservableCollection<TreeItemViewModel>();
				}
				return children_;
			}
		}

		public TreeItemViewModel Parent { get; set; }
		public String Catagory { get; set; }

		public String Name { get; set; }
		public String HelpTopic { get; set; }

		public String Text
		{
			get
			{
				return text_;
			}
			set
			{
				if (value != text_)
				{
					text_ = value;

					OnPropertyChanged("Text");
				}
			}
		}

		public bool IsExpanded
		{
			get { return isExpanded_; }
			// The ancestor step runs even when the value was already true, so setting true on a
			// leaf walks up to the root each time; setting false never collapses ancestors.
			set
			{
				if (value != isExpanded_)
				{
					isExpanded_ = value;
					OnPropertyChanged("IsExpanded");
				}

				// Expand all the way up to the root.
				if (isExpanded_ && Parent != null)
					Parent.IsExpanded = true;
			}
		}

		/// <summary>
		/// Gets/sets whether the TreeViewItem 
		/// associated with this object is selected.
		/// </summary>
		public bool IsSelected
		{
			get { return isSelected_; }
			set
			{
				if (value != isSelected_)
				{
					isSelected_ = value;
					OnPropertyChanged("IsSelected");
				}
			}
		}

		public TreeItemViewModel()
			: this(null)
		{
		}

		public TreeItemViewModel(TreeItemViewModel parent)
		{
			Parent = parent;
		}

		/// <summary>
		/// Checks this node, then each child before descending into it; a null itemName matches the
		/// first node whose Name is null.
		/// </summary>
		public TreeItemViewModel FindItemByName(string itemName)
		{
			if (itemName == Name)
			{
				return this;
			}

			TreeItemViewModel childItem = null;
			if (Children != null)
			{
				foreach (TreeItemViewModel item in Children)
				{
					if (item.Name == itemName)
					{
						childItem = item;
						break;
					}
					else
					{
						childItem = item.FindItemByName(itemName);
						if (childItem != null)
						{
							break;
						}
					}
				}
			}

			return childItem;
		}

		/// <summary>
		/// String.Equals treats two nulls as equal, so a null category matches the first node that
		/// has none.
		/// </summary>
		public TreeItemViewModel FindItemByCatagory(string itemCatagory)
		{
			if (String.Equals(Catagory, itemCatagory))
			{
				return this;
			}

			TreeItemViewModel childItem = null;
			if (children_ != null)
			{
				foreach (TreeItemViewModel item in children_)
				{
					if (item.Catagory != null)
					{
						if (item.Catagory.Equals(itemCatagory))
						{
							childItem = item;
							break;
						}
					}

					childItem = item.FindItemByCatagory(itemCatagory);
					if (childItem != null)
					{
						break;
					}
				}
			}

			return childItem;
		}

		public override string ToString()
		{
			return Text;
		}
	}


	/// <summary>
	/// Custom TreeViewItem for tracking pages in the plugin module. 
	/// This allow us to match the array index of the part of the top level array nodes.
	/// </summary>
	public class PluginTreeItemViewModel : TreeItemViewModel
	{
		/// <summary>
		/// Index is assigned by the caller after construction; the base class never reads it.
		/// </summary>
		public PluginTreeItemViewModel(TreeItemViewModel parent)
			: base(parent)
		{
		}

		public int Index { get; set; }
	}

}
