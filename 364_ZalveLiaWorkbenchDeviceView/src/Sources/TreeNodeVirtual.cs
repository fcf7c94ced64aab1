/*
 * Base class for a synthetic tree entry that has no hierarchy item of its own and is tied to a
 * TreeNodeInfo. Subclasses supply Nodes, and NotifyNodesChanged tells bindings to read it again.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace ZalveLia.Workbench.DeviceView.Sources
{
	public abstract class TreeNodeVirtual : ObservablePart
	{
		#region Variables

		private readonly TreeNodeInfo _nodeInfo;
		private bool _isSection;
		private bool? _isExpanded;

		#endregion

		protected TreeNodeVirtual(TreeNodeInfo nodeInfo)
		{
			_nodeInfo = nodeInfo;
		}

		public abstract IEnumerable<object> Nodes { get; }

		public TreeNodeInfo NodeInfo
		{
			get { return _nodeInfo; }
		}

		public bool IsSection
		{
			get { return _isSection; }
			set 
			{
				if (_isSection != value)
				{
					_isSection = value; 
					NotifyPropertyChanged(() => IsSection);
				}
			}
		}

		public bool IsExpanded
		{
			get
			{
				// Read lazily from an attribute on the view state's root element, not per path, so
				// virtual nodes of the same composite view share it. If nothing valid is stored,
				// it reads as false.
				if (!_isExpanded.HasValue && NodeInfo != null)
				{
					XAttribute xIsExpanded = NodeInfo.CompositeView.ViewState.Attribute("IsExpanded");
					if (xIsExpanded != null)
					{
						bool val;
						if (bool.TryParse(xIsExpanded.Value, out val))
							_isExpanded = val;
					}
				}
				return _isExpanded ?? false;
			}
			set
			{
				// The HasValue test makes the first assignment always store and notify, even when
				// it equals the false the getter would report.
				if (_isExpanded != value || !_isExpanded.HasValue)
				{
					_isExpanded = value;
					if (NodeInfo != null)
						NodeInfo.CompositeView.ViewState.SetAttributeValue("IsExpanded", value);
					NotifyPropertyChanged(() => IsExpanded);
				}
			}
		}

		public void NotifyNodesChanged()
		{
			NotifyPropertyChanged(() => Nodes);
		}
	}
}
