/*
 * Models one node in a tree of files offered for import. Each node wraps an IXFile element, links
 * to its parent and children and to the shared ImportedData, and works out where in the
 * destination hierarchy it would land. The IsImporting setter spreads a check up to unchecked
 * ancestors and down to child nodes that have children of their own, and it asks the root to
 * validate again on every real change. Validate works top-down and recomputes the replace,
 * exclude, checkbox and rename flags from each node's destination. Names are matched
 * case-insensitively against what the destination already contains. With MonoDeviceAndResource on,
 * configuration and resource nodes are tied together.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DataImport.Xml.Model;
using ZalveLia.ObviFen.Workbench.ImportExport.GUI.Options;
using ZalveLia.Workbench.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media.Imaging;

namespace ZalveLia.ObviFen.Workbench.ImportExport.GUI.Model
{
    [System.Diagnostics.DebuggerDisplay("{Name}")]
    public class ImportedItem : ObservableObject
    {
        public ImportedItem()
        {
        }

        /// <summary>
        /// Adding a child here does not set the child's Parent or Root; those are separate
        /// properties.
        /// </summary>
        private readonly ObservableCollection<ImportedItem> _children = new ObservableCollection<ImportedItem>();

        public ImportedData Root
        {
            get
            {
                return _root;
            }
            set
            {
                if (_root != value)
                {
                    _root = value;
                    NotifyPropertyChanged(() => Root);
                }
            }
        }

        public ImportedItem Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                if (_parent != value)
                {
                    _parent = value;
                    NotifyPropertyChanged(() => Parent);
                }
            }
        }

        /// <summary>
        /// Follows Parent links to the top. A node with no parent is its own RootItem; this differs
        /// from Root, which is the shared ImportedData.
        /// </summary>
        public ImportedItem RootItem
        {
            get
            {
                ImportedItem item = this;

                while (item.Parent != null)
                {
                    item = item.Parent;
                }

                return item;
            }
        }

        public IXFile Element
        {
            get
            {
                return _element;
            }
            set
            {
                if (_element != value)
                {
                    _element = value;

                    if (_element != null)
                    {
                        // Passes the element's own name back through the Name setter. That writes
                        // the same name again and recomputes IsReplace; a blank name skips this.
                        Name = _element.Name;
                    }

                    NotifyPropertyChanged(() => Element);
                }
            }
        }

        /// <summary>
        /// The name lives on the element. Without an element, reads return empty and writes only
        /// raise notifications. Null or whitespace writes are ignored entirely.
        /// </summary>
        public string Name
        {
            get
            {
                if (Element != null)
                {
                    return Element.Name;
                }

                return string.Empty;
            }
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    if (Element != null)
                    {
                        Element.Name = value;
                    }

                    NotifyPropertyChanged(() => Name);
                    NotifyPropertyChanged(() => NameChoises);
                    NotifyPropertyChanged(() => AutomationName);

                    // && binds tighter than ||, so with MonoDeviceAndResource on a configuration
                    // file is always marked as a replacement; otherwise only a clash with an
                    // existing name marks it.
                    IsReplace = IeOptions.Instance.MonoDeviceAndResource && Element is XConfigurationFile || IsNameTaken(Name);
                }
            }
        }

        /// <summary>
        /// Builds a path joined with '&gt;': an item R1 under Cfg under Proj gives
        /// "Proj&gt;Cfg&gt;R1".
        /// </summary>
        public string AutomationName
        {
            get
            {
                if (Parent != null)
                {
                    return string.Format("{0}>{1}", Parent.AutomationName, Name);
                }

                return Name;
            }
        }

        /// <summary>
        /// Yields nothing unless ShowCanReplace is set. Otherwise it yields the current name,
        /// marked as a replacement if taken, and then, if taken, the first free suffixed name. With
        /// Main and Main_1 taken, the loop tries Main_1, then Main_2, and yields Main_2.
        /// </summary>
        public IEnumerable<NamedItem> NameChoises
        {
            get
            {
                if (ShowCanReplace)
                {
                    var item = new NamedItem();
                    item.Name = Name;
                    item.IsReplace = IsNameTaken(Name);

                    yield return item;

                    if (item.IsReplace)
                    {
                        item = new NamedItem();

                        int i = 1;
                        string newName = Name + "_" + i++;
                        while (IsNameTaken(newName))
                        {
                            newName = Name + "_" + i++;
                        }

                        item.Name = newName;
                        item.IsReplace = false;

                        yield return item;
                    }
                }
            }
        }

        /// <summary>
        /// With MonoDeviceAndResource and a configuration as the root destination, each element
        /// type maps to a level of that configuration. First() throws if the configuration has no
        /// resources. Element types not handled fall through to the general rules below.
        /// </summary>
        public IAcfServiceProviderElement Destination
        {
            get
            {
                // device is the selected destination only when it is a POU; conf comes from the
                // root's separate Destination property.
                var device = Root.SelectedDestination as IAcfPou;
                var conf = Root.Destination as IAcfConfiguration;

                if (conf != null && IeOptions.Instance.MonoDeviceAndResource)
                {
                    if (RootItem.OnlyVariables)
                    {
                        // In variables-only mode, a POU below the root item goes to the
                        // configuration's first resource. A resource file goes there too when no
                        // POU is selected.
                        if (this != RootItem && Element is XPouFile)
                        {
                            return conf.Resources.First();
                        }
                        if (Element is XResourceFile && device == null)
                        {
                            return conf.Resources.First();
                        }

                        return Root.SelectedDestination;
                    }
                    else
                    {
                        if (Element is XConfigurationFile)
                        {
                            return (IAcfServiceProviderElement)conf.Root;
                        }
                        if (Element is XResourceFile)
                        {
                            return conf;
                        }
                        if (Element is XPouFile)
                        {
                            return conf.Resources.First();
                        }
                    }
                }

                // Outside the mono case, a non-root POU in a variables-only tree goes to the
                // selected POU's parent element when a POU is selected. The cast yields null if
                // that parent is not a service provider element.
                if (this != RootItem)
                {
                    if (RootItem.OnlyVariables && Element is XPouFile)
                    {
                        if (device != null)
                        {
                            return device.ParentSymbolicElement as IAcfServiceProviderElement;
                        }
                    }
                }

                return Root.Destination;
            }
        }

        /// <summary>
        /// Checks the name against the destination's existing children: configurations of a library
        /// (only when this element is a configuration file), resources of a configuration, or POUs
        /// of a resource. Case is ignored, so "main" clashes with "Main". Any other destination
        /// never reports a clash.
        /// </summary>
        private bool IsNameTaken(string newName)
        {
            var lib = Destination as IIsa5Library;
            if (lib != null)
            {
                var project = Element as XProjectFile;
                var config = Element as XConfigurationFile;
                if (config != null)
                {
                    if (lib.Configurations.Any(c => c.Name.Equals(newName, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        return true;
                    }
                }
            }

            var device = Destination as IIsa5Configuration;
            if (device != null)
            {
                if (device.Resources.Any(c => c.Name.Equals(newName, StringComparison.InvariantCultureIgnoreCase)))
                {
                    return true;
                }
            }

            var resource = Destination as IIsa5Resource;
            if (resource != null)
            {
                if (resource.Pous.Any(c => c.Name.Equals(newName, StringComparison.InvariantCultureIgnoreCase)))
                {
                    return true;
                }
            }
            return false;
        }

        public BitmapSource ImageSource
        {
            get
            {
                return _imageSource;
            }
            set
            {
                if (_imageSource != value)
                {
                    _imageSource = value;
                    NotifyPropertyChanged(() => ImageSource);
                }
            }
        }

        /// <summary>
        /// Element must be set: its IsImporting is written on every assignment, even an unchanged
        /// one. The propagation and the root's ValidateAll and ValidateDestination run only when
        /// the value actually changes.
        /// </summary>
        public bool IsImporting
        {
            set
            {
                Element.IsImporting = value;

                if (_isImporting != value)
                {
                    _isImporting = value;
                    NotifyPropertyChanged(() => IsImporting);
                    Root.ValidateAll();
                    Root.ValidateDestination();

                    // In mono mode, a resource under a configuration carries its parent along,
                    // both when checked and when unchecked.
                    if (IeOptions.Instance.MonoDeviceAndResource && Element is XResourceFile && Parent != null && Parent.Element is XConfigurationFile)
                    {
                        Parent.IsImporting = IsImporting;
                    }

                    if (_parent != null)
                    {
                        if (value)
                        {
                            // Collects every ancestor from nearest to farthest. lastParentChecked
                            // keeps being overwritten while climbing, so it ends at the highest
                            // checked ancestor. Ancestors below that one are then checked. For
                            // A>B>C>D with only A checked, checking D checks C and then B. If no
                            // ancestor is checked, none change.
                            var parents = new List<ImportedItem>();
                            ImportedItem parentItem = Parent;
                            ImportedItem lastParentChecked = null;
                            while (parentItem != null)
                            {
                                if (parentItem.IsImporting)
                                {
                                    lastParentChecked = parentItem;
                                }
                                parents.Add(parentItem);

                                parentItem = parentItem.Parent;
                            }

                            if (lastParentChecked != null)
                            {
                                foreach (ImportedItem child in parents)
                                {
                                    if (child.Equals(lastParentChecked))
                                    {
                                        break;
                                    }

                                    if (child.IsImporting != true)
                                        child.IsImporting = true;
                                }
                            }
                        }
                    }

                    // Only children that have children of their own are re-evaluated here. When
                    // checking, such a child is forced on under a mono configuration, or otherwise
                    // stays on if it already was or if any leaf beneath it is on.
                    foreach (ImportedItem child in _children)
                    {
                        if (value)
                        {
                            if (child.Children.Count > 0)
                            {
                                if (IeOptions.Instance.MonoDeviceAndResource && Element is XConfigurationFile)
                                {
                                    child.IsImporting = true;
                                }
                                else
                                {
                                    child.IsImporting = child.IsImporting || child.HasChildImporting;
                                }
                            }
                        }
                        else
                        {
                            // When unchecking, such a child is forced off under a mono
                            // configuration, or otherwise stays on only while some leaf beneath it
                            // is on.
                            if (child.Children.Count > 0)
                            {
                                if (IeOptions.Instance.MonoDeviceAndResource && Element is XConfigurationFile)
                                {
                                    child.IsImporting = false;
                                }
                                else
                                {
                                    child.IsImporting = child.HasChildImporting;
                                }
                            }

                            // If any ancestor of this item is still importing, every child is
                            // unchecked, leaves included.
                            if (ParentImporting)
                            {
                                child.IsImporting = false;
                            }
                        }
                    }
                }
            }
            get
            {
                return _isImporting;
            }
        }

        /// <summary>
        /// A leaf reports its own state. An inner node ignores its own flag and is true as soon as
        /// any leaf beneath it is importing.
        /// </summary>
        public bool HasChildImporting
        {
            get
            {
                if (Children.Count == 0)
                {
                    return IsImporting;
                }

                bool isImporting = false;
                foreach (var child in Children)
                {
                    if (child.HasChildImporting)
                    {
                        isImporting = true;
                        break;
                    }
                }
                return isImporting;
            }
        }

        /// <summary>
        /// Recurses upward and is true if any ancestor, however far up, is importing.
        /// </summary>
        public bool ParentImporting
        {
            get
            {
                if (Parent == null) { return false; }

                if (Parent.IsImporting) { return true; }
                else
                {
                    return Parent.ParentImporting;
                }
            }
        }

        public bool CanReplace
        {
            get
            {
                return _canReplace;
            }
            set
            {
                if (_canReplace != value)
                {
                    _canReplace = value;
                    NotifyPropertyChanged(() => CanReplace);
                }
            }
        }

        public bool ShowCanReplace
        {
            get
            {
                return _showCanReplace;
            }
            set
            {
                if (_showCanReplace != value)
                {
                    _showCanReplace = value;
                    NotifyPropertyChanged(() => ShowCanReplace);
                    NotifyPropertyChanged(() => NameChoises);
                    NotifyPropertyChanged(() => Name);
                }
            }
        }

        public bool IsReplace
        {
            get
            {
                return _isReplace;
            }
            set
            {
                if (_isReplace != value)
                {
                    _isReplace = value;
                    NotifyPropertyChanged(() => IsReplace);
                }
            }
        }

        public bool OnlyVariables
        {
            get
            {
                return _onlyVariables;
            }
            set
            {
                if (_onlyVariables != value)
                {
                    _onlyVariables = value;
                    NotifyPropertyChanged(() => OnlyVariables);
                }
            }
        }

        public bool CanExclude
        {
            get
            {
                return _canExclude;
            }
            set
            {
                if (_canExclude != value)
                {
                    _canExclude = value;
                    NotifyPropertyChanged(() => CanExclude);
                }
            }
        }

        public bool AllowRename
        {
            get
            {
                return _allowRename;
            }
            set
            {
                if (_allowRename != value)
                {
                    _allowRename = value;
                    NotifyPropertyChanged(() => AllowRename);
                }
            }
        }

        public bool IsCheckBoxEnabled
        {
            get
            {
                return _isCheckBoxEnabled;
            }
            set
            {
                if (_isCheckBoxEnabled != value)
                {
                    _isCheckBoxEnabled = value;
                    NotifyPropertyChanged(() => IsCheckBoxEnabled);
                }
            }
        }

        public ObservableCollection<ImportedItem> Children
        {
            get
            {
                return _children;
            }
        }

        /// <summary>
        /// CanReplace is set first because ShowCanReplace uses it, and children's CanParentReplace
        /// reads it before they are validated below.
        /// </summary>
        internal void Validate()
        {
            CanReplace = !OnlyVariables && CheckIfCanReplace(Destination);
            ShowCanReplace = CanReplace && CheckShowIfCanReplace(Destination);
            // For the root item itself, this reads the checkbox state left by the previous
            // Validate, because IsCheckBoxEnabled is only reassigned further down.
            if (RootItem.OnlyVariables && !RootItem.IsCheckBoxEnabled)
            {
                CanReplace = false;
                ShowCanReplace = false;
            }

            bool canImportVariable = CheckIfCanImportVariable(Destination);

            // An item can be excluded only when some ancestor can replace.
            CanExclude = CanParentReplace;

            IsCheckBoxEnabled = CanReplace || CanExclude || canImportVariable;

            foreach (var item in Children)
            {
                item.Validate();
            }

            // Recomputed after the children. Renaming is blocked for variables-only items and, in
            // mono mode, for configuration and resource files.
            IsReplace = IeOptions.Instance.MonoDeviceAndResource && Element is XConfigurationFile || IsNameTaken(Name);
            AllowRename = !(OnlyVariables || IeOptions.Instance.MonoDeviceAndResource && (Element is XConfigurationFile || Element is XResourceFile));
        }

        /// <summary>
        /// Recurses upward and is true if any ancestor can replace.
        /// </summary>
        private bool CanParentReplace
        {
            get
            {
                if (Parent == null)
                {
                    return false;
                }

                if (Parent.CanReplace)
                {
                    return true;
                }
                else
                {
                    return Parent.CanParentReplace;
                }
            }
        }

        /// <summary>
        /// Replacement is possible for four pairs only: project or configuration into a library,
        /// resource into a configuration, and POU into a resource.
        /// </summary>
        private bool CheckIfCanReplace(IAcfServiceProviderElement destination)
        {
            if (destination is Isa5Library && Element is XProjectFile)
            {
                return true;
            }
            if (destination is Isa5Library && Element is XConfigurationFile)
            {
                return true;
            }
            if (destination is IAcfConfiguration && Element is XResourceFile)
            {
                return true;
            }
            if (destination is IAcfResource && Element is XPouFile)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same pairs as CheckIfCanReplace, except that a project bound for a library is hidden
        /// while importing. A configuration bound for a library shows only when it has no parent or
        /// an unchecked parent.
        /// </summary>
        private bool CheckShowIfCanReplace(IAcfServiceProviderElement destination)
        {
            if (destination is Isa5Library && Element is XProjectFile && IsImporting)
            {
                return false;
            }
            if (destination is Isa5Library && Element is XConfigurationFile)
            {
                if (Parent == null || Parent.IsImporting == false)
                {
                    return true;
                }
            }
            if (destination is IAcfConfiguration && Element is XResourceFile)
            {
                return true;
            }
            if (destination is IAcfResource && Element is XPouFile)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Applies only in variables-only mode: a resource into a resource, or a POU into a POU.
        /// </summary>
        private bool CheckIfCanImportVariable(IAcfServiceProviderElement destination)
        {
            if (!OnlyVariables)
            {
                return false;
            }

            if (destination is IAcfResource && Element is XResourceFile)
            {
                return true;
            }
            if (destination is IAcfPou && Element is XPouFile)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each assignment runs the full IsImporting propagation and root validation, so unchecking
        /// a large subtree validates many times.
        /// </summary>
        public void UncheckRecursive()
        {
            IsImporting = false;

            foreach (var child in Children)
            {
                child.UncheckRecursive();
            }
        }

        public void CheckRecursive(bool init)
        {
            var rootItem = RootItem;
            // In a variables-only tree, a non-root item that can replace is unchecked rather than
            // checked. The init flag is only passed down.
            if (this != rootItem && rootItem.OnlyVariables && CanReplace)
            {
                IsImporting = false;
            }
            else
            {
                IsImporting = true;
            }

            foreach (var child in Children)
            {
                child.CheckRecursive(init);
            }
        }

        public int DependencyLevel
        {
            get
            {
                // Elements that are not POU files report level 0.
                XPouFile pou = Element as XPouFile;
                if (pou == null)
                {
                    return 0;
                }
                return pou.DependencyLevel;
            }
        }

        private BitmapSource _imageSource;
        private bool _isImporting;
        private bool _canReplace;
        private IXFile _element;
        private ImportedData _root;
        private bool _canExclude;
        private bool _isCheckBoxEnabled;
        private ImportedItem _parent;
        private bool _showCanReplace;
        private bool _isReplace;
        private bool _onlyVariables;
        private bool _allowRename;
    }
}
