/*
 * Holds the display state shared by every dependency item of one scope: a name, a background
 * colour, a visibility flag and an enabled flag. Each setter stores the new value and raises a
 * change notification only when the value really differs, so bindings are not refreshed for
 * repeated assignments. Changing visibility also makes the owning tree recount the child items of
 * both of its roots.
 */
namespace ZalveLia.Workbench.DependencyTree.Model
{
    using ZalveLia.Workbench.Wpf;
    using System.Windows.Media;

    public class ItemContext : ObservableObject
    {
        
        /// <summary>
        /// The tree is kept for the Visible setter, which reaches both of the tree's root items
        /// through it.
        /// </summary>
        public ItemContext(WbDependencyTree tree)
        {
            _tree = tree;
        }

        private readonly WbDependencyTree _tree;

        public WbDependencyTree Tree { get { return _tree; } }

        #region Name
        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    base.NotifyPropertyChanged(() => Name);
                }
            }
        }
        #endregion

        #region BackgroundColor
        private Color _backgroundColor;

        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set
            {
                if (_backgroundColor != value)
                {
                    _backgroundColor = value;
                    base.NotifyPropertyChanged(() => BackgroundColor);
                }
            }
        }
        #endregion

        #region Visible
        private bool _visible = true;
        public bool Visible
        {
            get
            {
                return _visible;
            }

            set
            {
                if (_visible != value)
                {
                    // After the flag changes, both roots of the tree recount their child items, so
                    // Tree must not be null and both of its roots must be WbDependencyTreeItem
                    // instances for the casts to succeed.
                    _visible = value;
                    base.NotifyPropertyChanged(() =>Visible);

                    ((WbDependencyTreeItem)Tree.BackwardDependency).ResetHasItem();
                    ((WbDependencyTreeItem)Tree.ForwardDependency).ResetHasItem();
                }
            }
        }
        #endregion

        #region IsEnable
        private bool _isEnable = true;
        public bool IsEnable
        {
            get { return _isEnable; }
            set
            {
                if (_isEnable != value)
                {
                    _isEnable = value;
                    base.NotifyPropertyChanged(() => IsEnable);
                }
            }
        }
        #endregion
    }
}
