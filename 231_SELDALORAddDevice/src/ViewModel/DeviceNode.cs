/*
 * Models one node of a device catalog tree for data binding, either a category with child nodes or
 * a leaf built from a single catalog item. Construction pulls the item's keywords into DeviceTags
 * and defaults the selected version to the first one supported. ApplyCriteria walks the tree
 * depth-first, carrying the path of ancestors on a stack, and sets IsMatch and expansion flags so
 * that matching nodes and their ancestors stay visible. Setting IsItemSelected also records the
 * node in SelectedItem, which raises the Selected event. State changes are reported through
 * PropertyChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Collections.ObjectModel;
using System.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.AddDevice;
using SELDALOR.CatalogService;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.AddDevice.ViewModel
{
    /// <summary>
    /// DeviceNode represents a device category from the CCW Device Explorer
    /// </summary>
    /// <remarks>
    /// CCW Device Explorer consists of a tree of one or more DeviceNodes.
    /// Each Device Node represents a device category. Each Device Node can
    /// contain one or more child Device Nodes or individual products.  
    /// </remarks>
    public class DeviceNode : IDeviceNode, INotifyPropertyChanged
    {
        private readonly string _name;
        private readonly Image _image;
        private bool _expanded;
        private bool _match = true;
        private string _connectionPath = string.Empty;
        private string[] _deviceTags;
        private Version _selectedProjectVersion;
        private object _selectedItem;
        private bool _isSelected;
        private bool _isLeafItemSelected;

        /// <summary>
        /// This leaves the name and Children null; the single empty tag gives IsCriteriaMatched a
        /// non-null array, so this node matches only an empty criteria list or tags whose text is
        /// empty.
        /// </summary>
        public DeviceNode()
        {
            DeviceTags = new[]{string.Empty};
        }

        public DeviceNode(string name, IEnumerable<DeviceNode> children, IDeviceCatalogItem deviceItem, int index)
        {
            _name = name;
            Children = new ObservableCollection<DeviceNode>(children);

            // Tags stay null when the item supplies no keywords, and IsCriteriaMatched then fails,
            // so such a node becomes visible in a search only through a matching descendant.
            SetDeviceTags(deviceItem);
            // Defaults to the first supported version, or to null when the item has no versions or
            // is not an IDeviceCatalogItem2.
            SelectedProjectVersion = SupportedVersions != null && SupportedVersions.Capacity > 0 ? SupportedVersions[0] : null;
            Index = index;
        }

        public DeviceNode(string name, IDeviceCatalogItem deviceItem, int index)
            : this(name, Enumerable.Empty<DeviceNode>(), deviceItem, index)
        {
            // Only nodes built through this constructor get a fallback image; nodes built with
            // children have a null CatalogImage.
            _image = deviceItem.Image;
            SetDeviceTags(deviceItem);
            SelectedProjectVersion = SupportedVersions != null && SupportedVersions.Capacity > 0 ? SupportedVersions[0] : null;
        }

        public delegate void SelectedEventHandler(Object sender, EventArgs e);
        public event SelectedEventHandler Selected;

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<DeviceNode> Children { get; set; }

        public IDeviceCatalogItem2 CatalogItem { get; private set; }

        /// <summary>
        /// Gets or sets the index for the collection that contains it.
        /// This is used for comparison of items in same level.
        /// </summary>
        public int Index { get; set; }

        public string AdditionalDescription
        {
            get
            {
                if (CatalogItem == null)
                {
                    return string.Empty;
                }

                return CatalogItem.GetAdditionalDescription(CultureInfo.CurrentUICulture);
            }
        }

        public string Description
        {
            get
            {
                // An empty description string falls back to the fixed default text, the same as a
                // missing catalog item.
                if ((CatalogItem != null) &&
                    !CatalogItem.GetDescription(CultureInfo.CurrentUICulture).Equals(string.Empty))
                {
                    return CatalogItem.GetDescription(CultureInfo.CurrentUICulture);
                }

                return "This is default description.";
            }
        }

        public string ConnectionPath
        {
            get { return _connectionPath; }
            set
            {
                // The comparison ignores case, so a value differing only in case, such as COM1
                // after com1, is not stored and raises nothing; the value must not be null.
                if (!value.Equals(_connectionPath, StringComparison.OrdinalIgnoreCase))
                {
                    _connectionPath = value;
                    OnPropertyChanged("ConnectionPath");
                }
            }
        }

        public Image DeviceImage
        {
            get
            {
                // The first catalog image is preferred; the constructor-supplied image is used
                // only when the catalog item is missing or has no images.
                if (CatalogItem != null && CatalogItem.DeviceImage.Length > 0)
                {
                    return CatalogItem.DeviceImage[0];
                }
                else
                {
                    return this.CatalogImage;
                }
            }
        }

        public string[] DeviceTags
        {
            get { return _deviceTags; }
            set
            {
                // This is a reference comparison, so a new array holding the same tags still
                // raises DeviceTags.
                if (value == _deviceTags) return;

                _deviceTags = value;
                OnPropertyChanged("DeviceTags");
            }
        }

        public List<Version> SupportedVersions
        {
            get
            {
                // A fresh list is built on each read, so editing the returned list does not change
                // the catalog item.
                var ver = CatalogItem != null ? CatalogItem.SupportedProjectVersion : null;
                return ver != null ? ver.ToList() : null;
            }
        }

        public Version SelectedProjectVersion
        {
            get { return _selectedProjectVersion; }
            set
            {
                if (value == _selectedProjectVersion)
                {
                    return;
                }

                _selectedProjectVersion = value;
                OnPropertyChanged("SelectedProjectVersion");
            }
        }

        public string Name
        {
            get { return _name; }
        }

        public string DisplayName
        {
            get
            {
                // Names containing LC20 get the suffix (R) appended directly, without a space; all
                // other names are shown unchanged.
                if (_name.Contains("LC20"))
                {
                    return _name + "(R)";
                }
                else
                {
                    return _name;
                }
            }
        }

        public Image CatalogImage
        {
            get { return _image; }
        }

        /// <summary>
        /// SelectedItem represents the selected DeviceNode in the parent DeviceNode tree.
        /// 
        /// If this node is the selected node, this property will contain the node.
        /// This is the complement to the IsSelected property, which is set on the nodes instead of on the tree view/list/combo 
        /// (where SelectedItem is set)
        /// </summary>
        public object SelectedItem
        {
            get { return _selectedItem; }
            private set
            {
                // There is no equality check, so every assignment raises Selected through
                // OnSelectedItemChanged.
                _selectedItem = value;
                OnSelectedItemChanged();
            }
        }

        public bool IsItemSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value) return;

                _isSelected = value;
                // Only leaves report IsLeafItemSelected; selecting a node that has children leaves
                // it false.
                IsLeafItemSelected = value && IsLeaf;
                OnPropertyChanged("IsItemSelected");

                // Only selection raises Selected; deselecting keeps SelectedItem pointing at this
                // node.
                if (_isSelected)
                {
                    SelectedItem = this;
                }
            }
        }

        public bool IsExpanded
        {
            get { return _expanded; }
            set
            {
                if (value == _expanded) return;

                _expanded = value;

                // Expanding clears any search filter on the direct children, making all of them
                // visible again; collapsing leaves IsMatch untouched.
                if (_expanded && Children != null)
                {
                    foreach (var child in Children)
                    {
                        child.IsMatch = true;
                    }
                }

                OnPropertyChanged("IsExpanded");
            }
        }

        public bool IsMatch
        {
            get { return _match; }
            set
            {
                if (value == _match) return;

                _match = value;
                OnPropertyChanged("IsMatch");
            }
        }

        public bool IsLeafItemSelected
        {
            get { return _isLeafItemSelected; }
            set
            {
                if (value == _isLeafItemSelected) return;

                _isLeafItemSelected = value;
                OnPropertyChanged("IsLeafItemSelected");
            }
        }

        public bool IsLeaf
        {
            // A node whose Children collection is null, as after the parameterless constructor,
            // does not count as a leaf.
            get { return (Children != null) && !Children.Any(); }
        }

        public bool IsSupportVersioning
        {
            get { return SupportedVersions != null && SupportedVersions.Count > 0; }
        }

        public override string ToString()
        {
            return _name;
        }

        public void OnSelectedItemChanged()
        {
            if (Selected != null)
            {
                Selected(this, new EventArgs());
            }
        }

        /// <summary>
        /// This is a depth-first search filter: ancestors holds the path from the root to this
        /// node's parent and is pushed and popped around the child loop, so it is balanced on
        /// return. Because a parent is evaluated before its children, a later matching descendant
        /// overrides the parent's earlier IsMatch = false. Example: in root &gt; A &gt; B with only
        /// B matching, root and A are first set false, then B sets both true and expands them.
        /// </summary>
        public void ApplyCriteria(IList criteria, Stack<DeviceNode> ancestors)
        {
            if (IsCriteriaMatched(criteria))
            {
                // This item matches, so it and all of its ancestors should match
                // Also, make sure that all of them are expanded.
                IsMatch = true;
                // A matching descendant marks every node on its path as matched and expanded.
                // Ancestors are expanded here without re-matching their children, so siblings that
                // failed the search stay hidden.
                foreach (var node in ancestors)
                {
                    // Enumerating the stack runs from the nearest ancestor up to the root.
                    node.IsMatch = true;
                    if (!node._expanded)
                    {
                        node._expanded = true;
                        node.OnPropertyChanged("IsExpanded");
                    }
                }
            }
            else
            {
                // Criteria doesn't match.
                IsMatch = false;
            }

            // Make sure all children are evaluated.
            ancestors.Push(this);
            foreach (var child in Children)
            {
                child.ApplyCriteria(criteria, ancestors);
            }
            ancestors.Pop();
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Criteria are combined with AND: each tag's DisplayText must exactly equal one device
        /// tag, case-sensitively. Tags {Drive, AC} pass [Drive] and fail [Drive, DC]; an empty
        /// criteria list passes whenever tags exist.
        /// </summary>
        private bool IsCriteriaMatched(IList criteria)
        {
            if (DeviceTags == null)
            {
                return false;
            }

            // Each entry is cast to SearchTag, and any other element type throws
            // InvalidCastException.
            foreach (SearchTag criterion in criteria)
            {
                if (!DeviceTags.Any(x => x.Equals(criterion.DisplayText)))
                {
                    return false;
                }
            }

            return true;
        }

        private void SetDeviceTags(IDeviceCatalogItem deviceCatalogItem)
        {
            if (deviceCatalogItem == null) return;

            // Items that are not IDeviceCatalogItem2 leave CatalogItem null, so the description,
            // versions and image use their fallbacks.
            var catalogItem = deviceCatalogItem as IDeviceCatalogItem2;
            if (catalogItem != null)
            {
                CatalogItem = catalogItem;

                string catalogKeywords = null;
                try
                {
                    // The keyword provider is read through ReflectionUtility from a member named
                    // catalogDetailsProvider on the catalog item; any exception here or in the
                    // keyword lookup is swallowed and leaves the tags unchanged.
                    var catalogDetailsProvider = ReflectionUtility.GetMemberValue(CatalogItem, "catalogDetailsProvider") as CatalogDetailsProvider; 
                    if (catalogDetailsProvider != null)
                    {
                        catalogKeywords = catalogDetailsProvider.GetDeviceKeywordById(((IDeviceCatalogItem)CatalogItem).Name, CultureInfo.CurrentUICulture);
                    }
                }
                catch
                {
                    // ignore
                }

                if (catalogKeywords != null)
                {
                    // Keywords are comma-separated and trimmed, so "Drive, AC ,Motor" becomes
                    // {Drive, AC, Motor}; empty segments remain as empty tags.
                    DeviceTags = Array.ConvertAll(catalogKeywords.Split(','), p => p.Trim());  
                }
            }
        }
    }
}
