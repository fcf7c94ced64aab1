/*
 * Models a node in a tree of navigable folders: each node has a fixed parent, builds its children
 * lazily, and reports selection changes to a shared BreadCrumbData held in Manager. Derived
 * classes supply children by overriding CalculateChildren; the list is cached until
 * InvalidateChildren, which opening the drop-down triggers. Choosing a child through SelectedChild
 * writes it into Manager as both last and selected presenter, and closing the drop-down can move
 * Manager's selection down to that child. Manager must be assigned before selection or drop-down
 * closing is used.
 */
using System.Collections.Generic;

namespace ZalveLia.Workbench.Wpf.Controls
{

    public abstract class Presenter : ObservableObject
    {
        /// <summary>
        /// Category starts as empty rather than null.
        /// </summary>
        private string _category = string.Empty;

        private string _displayName;
        /// <summary>
        /// A node's parent is fixed at construction, which keeps FolderPath and FullPath stable for
        /// its lifetime.
        /// </summary>
        private readonly Presenter _parent;
        private string _folderName;
        private Presenter _selectedChild;
        private List<Presenter> _children;
        private BreadCrumbData _manager;
        private bool _isSelected;
        private bool _isDropDownOpen;
        private bool _isMouseOver;
        /// <summary>
        /// True only while InvalidateChildren raises its notice; SelectedChild drops writes during
        /// that window.
        /// </summary>
        private bool _isInvalidate;

        /// <summary>
        /// A null parent makes this node a root.
        /// </summary>
        protected Presenter(Presenter parent)
        {
            _parent = parent;
        }

        public BreadCrumbData Manager
        {
            get
            {
                return _manager;
            }
            set
            {
                if (_manager != value)
                {
                    _manager = value;
                    NotifyPropertyChanged(() => Manager);
                }
            }
        }

        public string Category
        {
            get
            {
                return _category;
            }
            set
            {
                if (_category != value)
                {
                    _category = value;
                    NotifyPropertyChanged(() => Category);
                }
            }
        }

        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                if (_displayName != value)
                {
                    _displayName = value;
                    NotifyPropertyChanged(() => DisplayName);
                }
            }
        }

        public string FolderName
        {
            get
            {
                return _folderName;
            }
            set
            {
                if (_folderName != value)
                {
                    _folderName = value;
                    NotifyPropertyChanged(() => FolderName);
                }
            }
        }

        public string FolderPath
        {
            get
            {
                if (Parent == null)
                {
                    return FolderName;
                }
                // Joins folder names from the root down with backslashes, recursing through
                // parents. Example: root "C:", child "Users", grandchild "Docs" gives
                // "C:\Users\Docs"; a null FolderName below the root adds an empty segment.
                return Parent.FolderPath + "\\" + FolderName;
            }
        }

        public Presenter Parent
        {
            get
            {
                return _parent;
            }
        }

        public List<Presenter> FullPath
        {
            get
            {
                var list = new List<Presenter>();
                // Walks up to the root, inserting each node at the front, so the list runs root
                // first and ends with this node; for "Docs" above it is [C:, Users, Docs].
                for (var parent = this; parent != null; parent = parent.Parent)
                {
                    list.Insert(0, parent);
                }
                return list;
            }
        }

        public List<Presenter> Children
        {
            get
            {
                // Built on first read and cached; CalculateChildren runs again only after
                // InvalidateChildren clears the cache.
                if (_children == null)
                {
                    _children = CalculateChildren();
                }
                return _children;
            }
        }

        public void InvalidateChildren()
        {
            _children = null;
            // The notice makes bound consumers read Children again, which rebuilds the list; the
            // flag keeps any SelectedChild writes they make meanwhile from reaching Manager.
            _isInvalidate = true;
            NotifyPropertyChanged(() => Children);
            // Cleared right after, so later selections go through normally.
            _isInvalidate = false;

        }

        /// <summary>
        /// The base node has no children; derived classes override this to list them.
        /// </summary>
        protected virtual List<Presenter> CalculateChildren()
        {
            return new List<Presenter>();
        }

        public bool IsDropDownOpen
        {
            get
            {
                return _isDropDownOpen;
            }
            set
            {
                if (_isDropDownOpen != value)
                {
                    _isDropDownOpen = value;
                    if (!_isDropDownOpen)
                    {
                        // On closing, if a child was chosen and Manager's selection is still this
                        // node (matched by FolderPath), the selection moves down to that child;
                        // Manager and its SelectedPresenter must be non-null here.
                        if (SelectedChild != null)
                        {
                            if (Manager.SelectedPresenter.FolderPath == FolderPath)
                            {
                                Manager.SelectedPresenter = SelectedChild;
                            }
                        }
                    }
                    else
                    {
                        // Opening rebuilds the children so the drop-down lists current entries.
                        InvalidateChildren();
                    }
                }
            }
        }

        public bool IsMouseOver
        {
            get
            {
                return _isMouseOver;
            }
            set
            {
                if (_isMouseOver != value)
                {
                    _isMouseOver = value;
                    NotifyPropertyChanged(() => IsMouseOver);
                }
            }
        }

        public Presenter SelectedChild
        {
            get
            {
                return _selectedChild;
            }
            set
            {
                // Writes during InvalidateChildren are dropped entirely, leaving the previous
                // child selected.
                if (!_isInvalidate)
                {
                    if (value != _selectedChild)
                    {
                        _selectedChild = value;
                        NotifyPropertyChanged(() => SelectedChild);
                        // Both Manager entries take the new child, so Manager must not be null
                        // when a selection is made.
                        Manager.LastPresenter = SelectedChild;
                        Manager.SelectedPresenter = SelectedChild;
                    }
                }
            }
        }

        /// <summary>
        /// Sets and announces the selection without writing to Manager and without checking the
        /// invalidation flag, so the shown selection can be synced without navigating.
        /// </summary>
        internal void SetSelectedChild(Presenter presenter)
        {
            if (_selectedChild != presenter)
            {
                _selectedChild = presenter;
                NotifyPropertyChanged(() => SelectedChild);
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    NotifyPropertyChanged(() => IsSelected);
                }
            }
        }

        public override string ToString()
        {
            // Returns DisplayName, which may be null.
            return DisplayName;
        }


    }
}
