/*
 * Holds the state of a breadcrumb trail over a tree of Presenter nodes: a root, the list of
 * presenters currently shown, and the selected presenter with its folder path. Assigning
 * LastPresenter, resetting or calling SelectPath replaces the shown list. The Presenters setter
 * detaches the old nodes by clearing their Manager and attaches the new ones to this object, which
 * is how each item reaches back to change the selection. SelectPath walks a backslash-separated
 * path child by child from the root, recording each step with SetSelectedChild, and keeps deeper
 * shown nodes when a shallower node on the same trail is chosen.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZalveLia.Workbench.Wpf.Controls
{
    public class BreadCrumbData : ObservableObject
    {
        private Presenter _root;
        private Presenter _lastPresenter;
        private Presenter _selectedPresenter;
        private List<Presenter> _presenters;

        private string _selectedPath;

        public BreadCrumbData(Presenter root)
        {
            _root = root;
            // LastPresenter is set first so that Presenters is already filled when the selection
            // marks nodes in it.
            LastPresenter = Root;
            SelectedPresenter = LastPresenter;
        }

        #region Public Methods

        public Presenter Root
        {
            get
            {
                return _root;
            }
        }

        public Presenter LastPresenter
        {
            get
            {
                return _lastPresenter;
            }
            set
            {
                if (_lastPresenter != value)
                {
                    _lastPresenter = value;
                    // A null last presenter gives an empty list rather than null.
                    Presenters = _lastPresenter != null ? _lastPresenter.FullPath : new List<Presenter>();
                    NotifyPropertyChanged(() => LastPresenter);
                }
            }
        }

        public List<Presenter> Presenters
        {
            get
            {
                // Never returns null; while no list is set, every read gets a fresh empty list.
                return _presenters ?? new List<Presenter>();
            }
            internal set
            {
                if (_presenters != value)
                {
                    //dispose reltation
                    foreach (var p in Presenters)
                    {
                        p.Manager = null;
                    }

                    if (value != null)
                    {
                        //rebuild reltation
                        foreach (var p in value)
                        {
                            p.Manager = this;
                        }
                    }
                    _presenters = value;

                    NotifyPropertyChanged(() => Presenters);
                }
            }
        }

        public Presenter SelectedPresenter
        {
            get
            {
                return _selectedPresenter;
            }
            set
            {
                if (_selectedPresenter != value)
                {
                    _selectedPresenter = value;
                    NotifyPropertyChanged(() => SelectedPresenter);

                    // Every shown presenter is cleared first, so afterwards only the nodes in the
                    // selected presenter's FullPath are marked.
                    foreach (var p in Presenters)
                    {
                        p.IsSelected = false;
                    }

                    if (SelectedPresenter != null)
                    {
                        foreach (var p in SelectedPresenter.FullPath)
                        {
                            p.IsSelected = true;
                        }
                        SelectedPath = SelectedPresenter.FolderPath;
                    }
                    else
                    {
                        // With no selection the path becomes an empty string.
                        SelectedPath = "";
                    }

                }
            }
        }

        public string SelectedPath
        {
            get 
            {
                return _selectedPath;
            }
            private set 
            {
                if (_selectedPath != value)
                {
                    _selectedPath = value;
                    NotifyPropertyChanged(() => SelectedPath);
                }
            }
        }

        public void ResetPresenters()
        {
            // Setting null first detaches every shown presenter before ResetToRoot rebuilds the
            // list with only the root.
            Presenters = null;
            ResetToRoot();
        }

        public void ResetToRoot(Presenter root = null)
        {
            // Passing no root keeps the current one.
            _root = (root == null) ? Root : root;
            Presenters = new List<Presenter> { Root };
            Root.InvalidateChildren();
            Root.SetSelectedChild(null);
            SelectedPresenter = Root;
        }

        public void SelectPath(string folderPath)
        {
            var provider = Root;
            // The walk starts at segment 1 because segment 0 must be the root's name, and Root
            // itself stands for it.
            BuildPresenterRelation(1, folderPath, ref provider);

            //collect presenters
            var newPresenters = provider.FullPath;
            // For example, with A, B, C and D shown and B chosen, the new list A, B matches the
            // first two shown. The walk then resumes from index 2 along D's folder path, so the
            // trail keeps C and D while B becomes selected.
            if (newPresenters.Count <= Presenters.Count)
            {
                var p = newPresenters.Count;
                if (newPresenters.SequenceEqual(Presenters.GetRange(0, p)))
                {
                    var indirect = newPresenters[p - 1];
                    if (indirect != null)
                    {
                        //disable other items except 1st item
                        indirect.SetSelectedChild(null);

                        //continue build provider releation
                        BuildPresenterRelation(p, Presenters[Presenters.Count - 1].FolderPath, ref indirect);

                        if (indirect.FullPath != null)
                        {
                            newPresenters = indirect.FullPath;
                        }
                    }
                }
            }

            Presenters = newPresenters;
            SelectedPresenter = provider;
        }

        #endregion

        #region Private Methods
        /***
         * 
         * enumarte all child presenters with provider
         */
        private void BuildPresenterRelation(int startIndex, string folderPath, ref Presenter provider)
        {
            // If the first segment is not the root's name, only the root's name is kept, so the
            // loop below does not run and provider stays where it was.
            var folders = folderPath.Trim().Split('\\');
            if (folders.Length == 0 || folders[0] != Root.FolderName)
            {
                folders = new[] { Root.FolderName }; //reset folders to default
            }

            //build relation
            for (var i = startIndex; i < folders.Length; i++)
            {
                var folder = folders[i];
                Presenter child = null;
                // A matching selected child is reused without reloading the parent's children;
                // otherwise the children are reloaded and the first one with the same name wins.
                if (provider.SelectedChild != null && provider.SelectedChild.FolderName == folder)
                {
                    child = provider.SelectedChild;
                }
                else
                {
                    provider.InvalidateChildren();
                    foreach (var p in provider.Children)
                    {
                        if (p.FolderName == folder)
                        {
                            child = p;
                            break;
                        }
                    }
                }

                // The walk stops at the first segment with no match, so provider ends at the
                // deepest node found: "Root\A\Missing\B" stops at A.
                if (child == null) break;

                provider.SetSelectedChild(child);
                provider = child;
            }
        }
        #endregion
    }
}
