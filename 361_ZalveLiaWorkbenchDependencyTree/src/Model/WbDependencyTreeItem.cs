/*
 * One node of a dependency tree: it holds a symbolic element, its dependent items and
 * cross-reference locations, and display data such as type, names, scope context and child count.
 * Adding items to Dependencies links them to this item as parent and to the same tree, so items
 * built through the factory join the tree once they are attached. The roots are the tree's
 * backward and forward items, and the layout properties walk up to the root to choose a side.
 * Setting ScopeName, or setting SymbolicElement to a variable, calls into the owning
 * WbDependencyTree, so Tree must be set first.
 */
namespace ZalveLia.Workbench.DependencyTree.Model
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    // using ZalveLia.Workbench.Aam.CommonProperties; -- no part holds this namespace and no type of it is used here
    using ZalveLia.Workbench.Aam.Dependencies;
    // using ZalveLia.Workbench.Aam.PropertiesView; -- no part holds this namespace and no type of it is used here
    using ZalveLia.Workbench.Controls.Monitoring;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows.Controls;

    public class WbDependencyTreeItem : ObservablePart, IWbDependencyItem
    {
        public WbDependencyTreeItem()
        {
            // Subscribing here links every item added later, whatever code adds it.
            _dependencies.CollectionChanged += new NotifyCollectionChangedEventHandler(Dependencies_CollectionChanged);
        }

        private void Dependencies_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add is handled; removed or replaced items keep their Parent and Tree.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Items of other IWbDependencyItem types are skipped and are not linked.
                foreach (WbDependencyTreeItem item in e.NewItems.OfType<WbDependencyTreeItem>())
                {
                    item.Parent = this;
                    item.Tree = this.Tree;
                }
            }
        }

        #region Properties

        private IWbDependencyTree _tree;
        public IWbDependencyTree Tree
        {
            get
            {
                return _tree;
            }

            // Set by the owning tree for the roots and by the collection handler for children.
            internal set
            {
                if (_tree != value)
                {
                    _tree = value;
                    this.NotifyPropertyChanged(() => Tree);
                }
            }
        }

        private IWbDependencyItem _parent;
        public IWbDependencyItem Parent
        {
            get
            {
                return _parent;
            }

            internal set
            {
                if (_parent != value)
                {
                    _parent = value;
                    this.NotifyPropertyChanged(() => Parent);
                }
            }
        }

        IList<IWbDependencyItem> IWbDependencyItem.Dependencies { get { return _dependencies; } }        
        public ObservableCollection<IWbDependencyItem> Dependencies { get { return _dependencies; } }

        IList<ZalveLia.Workbench.Aam.CrossReference.IWbCrossReferenceInfo> IWbDependencyItem.Locations { get { return _locations; } }
        public ObservableCollection<ZalveLia.Workbench.Aam.CrossReference.IWbCrossReferenceInfo> Locations { get { return _locations; } }


        private WbDependencyItemType _type;
        public WbDependencyItemType Type
        {
            get
            {
                return _type;
            }

            set
            {
                if (_type != value)
                {
                    _type = value;
                    this.NotifyPropertyChanged(() => Type);
                }
            }
        }

        private string _fullName;
        public string FullName
        {
            get { return _fullName; }
            set
            {
                if (_fullName != value)
                {
                    _fullName = value;
                    this.NotifyPropertyChanged(() => FullName);
                }
            }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    this.NotifyPropertyChanged(() => Name);
                }
            }
        }

        private string _scopeName;
        public string ScopeName
        {
            get { return _scopeName; }
            set
            {
                if (_scopeName != value)
                {
                    _scopeName = value;
                    this.NotifyPropertyChanged(() => ScopeName);

                    // The tree gets or creates the context for the new scope, so items of one
                    // scope share one ItemContext and its colour.
                    this.Context = ((WbDependencyTree)Tree).GetContext(_scopeName);
                }
            }
        }

        /// <summary>
        /// True for any item that has a parent; false for the two root items and for items not yet
        /// attached.
        /// </summary>
        public bool IsLeafNode
        {
            get
            {
                return !(Parent == null);
            }
        }

        /// <summary>
        /// Walks up to the root: items under the backward root dock right, and all others,
        /// including the forward branch, dock left.
        /// </summary>
        public Dock DockDirection
        {
            get
            {
                var parent = this as IWbDependencyItem;

                while (parent.Parent != null)
                {
                    parent = parent.Parent;
                }
                if (parent == this.Tree.BackwardDependency)
                {
                    return Dock.Right;
                }
                return Dock.Left;
            }
        }

        /// <summary>
        /// Uses the same root walk as DockDirection: right for the backward branch, left otherwise.
        /// </summary>
        public System.Windows.HorizontalAlignment ItemsAlign
        {
            get
            {
                var parent = this as IWbDependencyItem;
                while (parent.Parent != null)
                {
                    parent = parent.Parent;
                }

                if (parent == this.Tree.BackwardDependency)
                {
                    return System.Windows.HorizontalAlignment.Right;
                }
                return System.Windows.HorizontalAlignment.Left;
            }
        }

        /// <summary>
        /// Sets ItemsCount on this item and, recursively, on every descendant to the number of its
        /// direct WbDependencyTreeItem children.
        /// </summary>
        public void ResetHasItem()
        {
            int count = 0;
            this.ResetHasItem(ref count);            
        }

        private void ResetHasItem(ref int count)
        {
            // count is a running total shared with the caller, and subtracting its value on entry
            // leaves only this item's children; for example, three children give count - old = 3.
            // Each child recounts its own subtree from zero through the public overload.
            int old = count;
            foreach (WbDependencyTreeItem item in this.Dependencies.OfType<WbDependencyTreeItem>())
            {
                count++;
                item.ResetHasItem();
            }
            this.ItemsCount = count - old;
        }

        private int _itemsCount;
        public int ItemsCount
        {
            get { return _itemsCount; }
            set
            {
                if (_itemsCount != value)
                {
                    _itemsCount = value;
                    this.NotifyPropertyChanged(() => ItemsCount);
                }
            }
        }

        private ItemContext _context;
        public ItemContext Context
        {
            get { return _context; }
            set
            {
                if (_context != value)
                {
                    _context = value;
                    this.NotifyPropertyChanged(() => Context);
                }
            }
        }

        private readonly ObservableCollection<IWbDependencyItem> _dependencies = new ObservableCollection<IWbDependencyItem>();

        private readonly ObservableCollection<ZalveLia.Workbench.Aam.CrossReference.IWbCrossReferenceInfo> _locations
                        = new ObservableCollection<ZalveLia.Workbench.Aam.CrossReference.IWbCrossReferenceInfo>();

        private IAcfSymbolicElement _symbolicElement;
        public IAcfSymbolicElement SymbolicElement
        {
            get
            {
                return _symbolicElement;
            }
            set
            {
                if (_symbolicElement != value)
                {
                    _symbolicElement = value;
                    this.NotifyPropertyChanged(() => SymbolicElement);

                    // Only variables get a variable instance, which is registered in the tree's
                    // list so it can be monitored; the cast of Tree means Tree must already be
                    // set.
                    if (_symbolicElement is IAcfVariable)
                    {
                        _variableInstance = ((WbDependencyTree)Tree).CreateVariableInstance(_symbolicElement as IAcfVariable);
                    }
                }
            }
        }

        

        /// <summary>
        /// Null when the element is not a variable.
        /// </summary>
        public IAcfVariable Variable { get { return SymbolicElement as IAcfVariable; } }

        private VariableInstance _variableInstance;
        public VariableInstance VariableInstance 
        {
            get
            {
                return _variableInstance;
            }
        }

        /// <summary>
        /// The image is chosen by the numeric value of Type, so each item type needs a matching
        /// DTT_ image in the assembly's Images folder.
        /// </summary>
        public string ImageSource
        {
            get
            {
                return string.Format("/ZalveLia.Workbench.DependencyTree;Component/Images/DTT_{0}.png", (int)this.Type);
            }
        }
        #endregion

        /// <summary>
        /// Returns FullName, which may be null until it is set.
        /// </summary>
        public override string ToString()
        {
            return this.FullName;

        }
    }
}
