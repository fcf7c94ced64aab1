/*
 * Backs an archive manager window for the open project. It lists saved revisions, lets the user
 * create a new archive from a typed description, and deletes or restores the selected archive. The
 * commands are created lazily and hand off to private methods, and their can-execute checks read
 * SelectedArchive and ArchiveDescription. The constructor, archive and delete paths all refresh
 * the list through LoadArchives, which refills the bound collection from ProjectArchiveHelper and
 * hooks each item so that edits are written back. Delete and archive then reselect an entry, while
 * restore raises CloseWindow before asking the helper to restore.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using SELDALOR.Core.Globalization;
using SELDALOR.UI.Framework;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.Shell.CmdPackage.ArchiveManager.ViewModel
{
    public class ArchiveManagerViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// LoadArchives can already use ArchiveList here because field initializers, including the
        /// empty collection, run before the constructor body.
        /// </summary>
        public ArchiveManagerViewModel()
        {
            LoadArchives();
        }

        #region Fields

        private RelayCommand _archiveProjectCommand;
        private ObservableCollection<RevisionInfo> _archiveList = new ObservableCollection<RevisionInfo>();
        private RevisionInfo _selectedArchive;
        private bool _invalidArchivePresent;
        private RelayCommand _deleteArchiveCommand;
        private RelayCommand _restoreArchiveCommand;

        #endregion // Fields

        #region Properties

        /// <summary>
        /// Starts as an empty string rather than null because the setter and
        /// CanArchiveProjectCommandExecute call methods on the current value.
        /// </summary>
        private string _archiveDescription = String.Empty;
        /// <summary>
        /// Archive revision description.
        /// </summary>
        public string ArchiveDescription
        {
            get { return _archiveDescription; }
            set
            {
                // PropertyChanged is raised only when the text really differs, so setting the same
                // text again sends no notification.
                if (!_archiveDescription.Equals(value))
                {
                    _archiveDescription = value;
                    OnPropertyChanged("ArchiveDescription");
                }
            }
        }

        /// <summary>
        /// ICommand, which archives the project.
        /// </summary>
        public RelayCommand ArchiveProjectCommand
        {
            get
            {
                // Built on first access and reused afterwards; the button stays enabled only while
                // CanArchiveProjectCommandExecute finds non-whitespace text.
                if (_archiveProjectCommand == null)
                {
                    _archiveProjectCommand = new RelayCommand(
                        param => ArchiveProject(),
                        CanArchiveProjectCommandExecute);
                }
                return _archiveProjectCommand;
            }
        }

        /// <summary>
        /// Gets or sets project archive list. 
        /// </summary>
        public ObservableCollection<RevisionInfo> ArchiveList
        {
            get { return _archiveList; }
            set
            {
                // Replaces the instance the view is bound to, so LoadArchives and the delete path
                // then work on the new collection.
                _archiveList = value;
                OnPropertyChanged("ArchiveList");
            }
        }

        /// <summary>
        /// Gets or sets selected archive.
        /// </summary>
        public RevisionInfo SelectedArchive
        {
            get { return _selectedArchive; }
            set
            {
                _selectedArchive = value;
                // The index is remembered so DeleteSelectedArchive can pick a neighbour after a
                // reload. IndexOf gives -1 for an item not in the list, and a null selection
                // leaves the old index in place.
                if (_selectedArchive != null)
                {
                    if (_archiveList != null && _archiveList.Count > 0)
                    {
                        SelectedArchiveIndex = _archiveList.IndexOf(_selectedArchive);
                    }
                }
                OnPropertyChanged("SelectedArchive");
            }
        }

        /// <summary>
        /// Gets or sets selected archive revision number.
        /// </summary>
        private int SelectedArchiveIndex {get; set;}

        /// <summary>
        /// Gets or sets the flag, that notifies if invalid archives are present.
        /// </summary>
        public bool InvalidArchivePresent
        {
            get { return _invalidArchivePresent; }
            set
            {
                _invalidArchivePresent = value;
                OnPropertyChanged("InvalidArchivePresent");
            }
        }

        /// <summary>
        /// Command to delete the selected archive.
        /// </summary>
        public RelayCommand DeleteArchiveCommand
        {
            get
            {
                // Delete is allowed for any selected archive, whereas the restore command below
                // also requires the archive to carry no warning.
                if (_deleteArchiveCommand == null)
                {
                    _deleteArchiveCommand = new RelayCommand(
                        param => DeleteSelectedArchive(),
                        CanCommandExecute);
                }
                return _deleteArchiveCommand;
            }
        }

        /// <summary>
        /// Command to restore the selected archive.
        /// </summary>
        public RelayCommand RestoreArchiveCommand
        {
            get
            {
                if (_restoreArchiveCommand == null)
                {
                    _restoreArchiveCommand = new RelayCommand(
                        param => RestoreSelectedArchive(),
                        CanGoToCommandExecute);
                }
                return _restoreArchiveCommand;
            }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Condition checking method, to enable\disable the Delete button.
        /// </summary>
        /// <param name="parameter">An object (obligatory param).</param>
        private bool CanCommandExecute(object parameter)
        {
            return SelectedArchive != null; 
        }

        /// <summary>
        /// Condition checking method, to enable\disable the Restore button.
        /// </summary>
        /// <param name="parameter">An object (obligatory param).</param>
        private bool CanGoToCommandExecute(object parameter)
        {
            // An empty WarningIconStatus means no warning; any non-empty status keeps the Restore
            // button disabled.
            return SelectedArchive != null && SelectedArchive.WarningIconStatus.Equals(String.Empty);
        }

        /// <summary>
        /// Restores the selected revision.
        /// </summary>
        private void RestoreSelectedArchive()
        {
            string warningMessage = string.Format(ShellRes.ArchiveManagerWarningMessage, Environment.NewLine);
            string windowTitle = ShellRes.ArchiveManagerWarningWindowTitle;

            // Passing false selects the OK/Cancel dialog, and only OK proceeds.
            if (ShowWarning(warningMessage, windowTitle, false))
            {
                // CloseWindow is raised before the helper is asked to restore, so listeners close
                // the window first.
                OnFinished();
                ProjectArchiveHelper.RestoreArchive(SelectedArchive);
            }
        }

        /// <summary>
        /// Deletes the selected archive from the list and also from the disk.
        /// </summary>
        private void DeleteSelectedArchive()
        {
            string warningMessage = ShellRes.ArchiveManagerDeleteArchiveMessage;
            string windowTitle = ShellRes.ArchiveManagerDeleteWarningWindowTitle;

            if(ShowWarning(warningMessage, windowTitle, true))
            {
                ProjectArchiveHelper.DeleteArchive(SelectedArchive);
                // The list is rebuilt from the helper so it shows what is left on disk; the
                // remembered index then chooses the next selection.
                LoadArchives();
                if (_archiveList != null 
                    && _archiveList.Count > 0 
                    && _archiveList.Count >= SelectedArchiveIndex)
                {
                    // When the last entry was deleted, the index equals the new count and steps
                    // back one; otherwise the entry that moved into the old position is selected.
                    // For example, with three archives, deleting index 2 leaves a count of 2, so
                    // index 1 is chosen. Deleting index 0 keeps index 0, which is now the former
                    // second archive.
                    SelectedArchiveIndex = _archiveList.Count == SelectedArchiveIndex ? --SelectedArchiveIndex : SelectedArchiveIndex;
                    SelectedArchive = _archiveList[SelectedArchiveIndex]; 
                }
            }
        }

        /// <summary>
        /// Shows warning message.
        /// </summary>
        private bool ShowWarning(string warningMessage, string windowTitle, bool isDelete)
        {
            // Delete asks a Yes/No question and other callers ask OK/Cancel; the result is true
            // only for Yes or OK respectively.
            if(!isDelete) //validation phase
            {
                return System.Windows.Forms.DialogResult.OK == 
                    System.Windows.Forms.MessageBox.Show(warningMessage, windowTitle, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning);
            }

            return System.Windows.Forms.DialogResult.Yes == 
                System.Windows.Forms.MessageBox.Show(warningMessage, windowTitle, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning);
        }

        private void LoadArchives()
        {
            // Clearing and refilling keeps the same collection instance, so the bound view updates
            // without a new ArchiveList notification.
            ArchiveList.Clear();
            List<RevisionInfo> archiveList = ProjectArchiveHelper.LoadProjectArchives().ToList();

            foreach(RevisionInfo item in archiveList)
            {
                // Any PropertyChanged raised by an item, whatever property it names, leads
                // DescriptionChanged to write that item back through the helper.
                item.PropertyChanged += DescriptionChanged;
                ArchiveList.Add(item);
            }
        }

        /// <summary>
        /// Change the description of the selected restore point. 
        /// </summary>
        private void DescriptionChanged(object sender, PropertyChangedEventArgs e)
        {
            // Edits are saved as soon as they happen, with one helper call for each notification.
            ProjectArchiveHelper.UpdateRevisionDescription(sender as RevisionInfo);
        }

        /// <summary>
        /// Archives the current project.
        /// </summary>
        private void ArchiveProject()
        {            
            // Saving first makes the archive contain the project as currently edited. Only
            // trailing spaces are trimmed from the description; leading spaces are kept.
            SolutionItemsUtil.SaveProject();
            ProjectArchiveHelper.ArchiveProject(ArchiveDescription.TrimEnd());

            LoadArchives();
            // After the reload, the first entry is treated as the archive just created.
            if (ArchiveList != null && ArchiveList.Count > 0)
            {
                SelectedArchive = ArchiveList[0]; //Select to newly added item
            }
            // Clearing the text disables the archive command until new text is typed.
            ArchiveDescription = String.Empty;
        }

        /// <summary>
        /// Condition checking method, to enable\disable the Archive Project button.
        /// </summary>
        /// <param name="parameter">An object (obligatory param).</param>
        private bool CanArchiveProjectCommandExecute(object parameter)
        {
            // Whitespace-only text counts as empty, so a description of "   " keeps the button
            // disabled.
            return !String.IsNullOrEmpty(ArchiveDescription.Trim());
        }

        #endregion // Methods

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Close window event delegate.
        /// </summary>
        public event CloseWindowEventHandler CloseWindow; 
        protected void OnFinished()
        {
            // The null check skips raising the event when no window has subscribed.
            if (CloseWindow != null)
            {
                CloseWindow(this);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed between the check and the call
            // cannot leave the call on null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        } 
        #endregion
    }
}
