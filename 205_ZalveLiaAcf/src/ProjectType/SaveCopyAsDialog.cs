/*
 * Collects a name and a target folder for saving a copy of either a whole solution or a single
 * project, validates the input as it is typed, and on OK performs the copy through the Visual
 * Studio solution interfaces. A caller must run InitSolution or InitProject before ShowDialog,
 * because those set the mode and the solution that every other method reads. The name,
 * solution-name and location boxes feed one another: UpdateTextBoxes builds the location from
 * ParentFolder and the names, and a location typed by the user is parsed back into names and
 * ParentFolder. The three *FromUser flags, set through the Set*Text helpers, keep these change
 * events from re-entering each other. ButtonOk_OnClick backs up each project folder, saves and
 * closes it, clones it into the new place, then restores the original folder from the backup.
 */
namespace ZalveLia.Acf.ProjectType
{
    using Concrete;
    using Core.Authoring;
    using DotNet.Util;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.VisualStudio.VSHelp;
    using Help = Microsoft.VisualStudio.VSHelp.Help;
    using Nodes;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using VsxBase.Extensions;
    using VsxBase.Hierarchy;
    using VsxBase.Utility;

    public sealed partial class SaveCopyAsDialog : Form
    {
        /// <summary>
        /// Chooses which controls are shown and which branch of validation, text syncing and saving
        /// runs. Only InitSolution and InitProject set it.
        /// </summary>
        enum DialogMode
        {
            SaveSolutionAs,
            SaveProjectAs
        }

        /// <summary>
        /// Flag values passed unchanged to SaveSolutionElement and CloseSolutionElement.
        /// CloseSolutionOptions is used only in the error path, where the whole solution is closed.
        /// </summary>
        const uint SaveElementOptions = 32;
        const uint CloseElementOptions = 0;
        const uint CloseSolutionOptions = 30;

        /// <summary>
        /// _manager is assigned only by InitProject, so it stays null in SaveSolutionAs mode and is
        /// read only on project-mode paths. _help and _helpKeyword are used only for F1.
        /// </summary>
        DialogMode _dialogMode;
        AcfSolution _solution;
        AcfProjectManager _manager;
        Help _help;
        string _helpKeyword;

        /// <summary>
        /// Each flag is true while a text change comes from the user. The Set*Text helpers clear it
        /// for the duration of a programmatic write, so the change handler does not rebuild the
        /// other boxes from its own output.
        /// </summary>
        bool _locationFromUser = true;
        bool _projectNameFromUser = true;
        bool _solutionNameFromUser = true;

        /// <summary>
        /// Folder under which the new location is built. It stays null when the solution file has
        /// no grandparent folder, and ValidateDialogAndEnableOkButton then keeps OK disabled.
        /// </summary>
        string ParentFolder { get; set; }

        string ProjectName
        {
            get
            {
                // Base for the generated copy name. For example, C:\Work\Foo\Foo.sln gives "Foo";
                // in project mode the manager's project name is used instead.
                var projectName = Path.GetFileNameWithoutExtension(_solution.FullName);
                if (_dialogMode == DialogMode.SaveProjectAs)
                    projectName = _manager.ProjectName;
                return projectName;
            }
        }

        /// <summary>
        /// Only builds the controls. The dialog cannot be shown meaningfully until InitSolution or
        /// InitProject has supplied _solution.
        /// </summary>
        public SaveCopyAsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shared setup for both modes: it localizes the captions, derives ParentFolder, fills the
        /// solution combo box, and then syncs and validates the boxes.
        /// </summary>
        void InitDialog()
        {
            // Init labels.
            Text = Globalization.Authoring.SaveProjectAs;
            labelName.Text = Globalization.Authoring.Name;
            labelLocation.Text = Globalization.Authoring.Location;
            labelSolution.Text = Globalization.Authoring.Solution;
            labelSolutionName.Text = Globalization.Authoring.SolutionName;
            // Labels and the separator panel are removed from the tab order, so Tab moves only
            // between input controls.
            labelName.TabStop = false;
            labelLocation.TabStop = false;
            labelSolution.TabStop = false;
            labelSolutionName.TabStop = false;
            panel1.TabStop = false;
            checkBoxCreateFolder.Text = Globalization.Authoring.CreateDirectoryForSolution;
            buttonBrowse.Text = Globalization.Authoring.Browse;
            buttonOk.Text = Globalization.Authoring.Ok;
            buttonCancel.Text = Globalization.Authoring.Cancel;

            // We must initialize the text of the browse dialog with the parent of the current solution.
            var solutionfileInfo = new FileInfo(_solution.FullName);
            // Example: for C:\Work\Foo\Foo.sln the directory is C:\Work\Foo, so ParentFolder
            // becomes C:\Work. For C:\Foo.sln the directory is the root, which has no parent, so
            // ParentFolder stays null.
            if (solutionfileInfo != null && solutionfileInfo.Directory != null && solutionfileInfo.Directory.Parent != null)
                // ReSharper disable PossibleNullReferenceException
                this.ParentFolder = solutionfileInfo.Directory.Parent.FullName;
                // ReSharper restore PossibleNullReferenceException

            // Init solution combobox
            this.comboBoxSolution.Items.Add(Globalization.Authoring.CreateNewSolution);
            // The comparisons in OnSolutionSelectedIndexChanged, OnCheckFolderStateChanged,
            // GenerateProjectName and the OK handler match these exact item strings.
            this.comboBoxSolution.Items.Add(Globalization.Authoring.AddToSolution);
            // Moving from no selection to index 0 raises SelectedIndexChanged, so
            // OnSolutionSelectedIndexChanged runs here. It checks checkBoxCreateFolder and
            // generates names, and it needs the ParentFolder set just above. This happens in both
            // modes, so the box is checked even when it is hidden.
            this.comboBoxSolution.SelectedIndex = 0;

            // Updated text boxes.
            UpdateTextBoxes();
            // Colors the boxes and sets buttonOk.Enabled for the initial values.
            ValidateDialogAndEnableOkButton();
        }

        /// <summary>
        /// Hides the whole solution row and the folder checkbox, then shrinks the form by the
        /// vertical gap between the combo box and the separator panel. With the designer positions
        /// of 121 and 68, that removes 53 pixels.
        /// </summary>
        public void InitSolution(AcfSolution solution, Help help, string helpKeyword)
        {
            _dialogMode = DialogMode.SaveSolutionAs;
            _help = help;
            _helpKeyword = helpKeyword;
            _solution = solution;
            this.labelSolution.Visible = false;
            this.labelSolutionName.Visible = false;
            this.comboBoxSolution.Visible = false;
            this.textBoxSolutionName.Visible = false;
            this.checkBoxCreateFolder.Visible = false;
            var newSize = Height - (panel1.Location.Y - comboBoxSolution.Location.Y);
            // MinimumSize is lowered first; otherwise the smaller Height could be clamped back up
            // by the designer minimum of 200.
            this.MinimumSize = new Size(this.MinimumSize.Width, newSize);
            this.Height = newSize;

            InitDialog();
            // InitDialog always sets the project-style title. It is replaced with the solution
            // wording unless Settings.SaveAsHideSolution is set.
            if (!Settings.SaveAsHideSolution)
                this.Text = Globalization.Authoring.SaveSolutionAs;
            // Runs after InitDialog so ParentFolder is known. Because the names are written
            // through the Set*Text helpers, their change events only revalidate and do not rebuild
            // the location.
            GenerateProjectName();
        }

        /// <summary>
        /// Keeps every control visible. _manager supplies the project name, folder and file that
        /// the OK handler copies.
        /// </summary>
        public void InitProject(AcfSolution solution, AcfProjectManager manager, Help help, string helpKeyword)
        {
            _dialogMode = DialogMode.SaveProjectAs;
            _help = help;
            _helpKeyword = helpKeyword;
            _solution = solution;
            _manager = manager;
            InitDialog();
            GenerateProjectName();
        }

        void OnSolutionNameTextChanged(Object sender, EventArgs e)
        {
            // A user edit rebuilds the location from the names. A programmatic write skips that
            // step but still revalidates, so OK always reflects the current text.
            if (_solutionNameFromUser)
                UpdateTextBoxes();
            ValidateDialogAndEnableOkButton();
        }

        void TextBoxProjectOrSolutionName_OnTextChanged(object sender, EventArgs e)
        {
            // Same pattern as for the solution name: only user typing triggers UpdateTextBoxes.
            if (_projectNameFromUser)
                UpdateTextBoxes();
            ValidateDialogAndEnableOkButton();
        }

        void OnLocationTextChanged(Object sender, EventArgs e)
        {
            // Returns early for writes made by SetLocationTextBoxText, so a location computed by
            // UpdateTextBoxes is not parsed back into the boxes that produced it.
            if (!_locationFromUser)
                return;

            // Validation runs before parsing, so OK is updated even when the text cannot be parsed
            // into a path below.
            ValidateDialogAndEnableOkButton();

            // Parse location text
            DirectoryInfo directoryInfo;
            
            // A half-typed or malformed path makes DirectoryInfo throw. Those cases end quietly,
            // leaving the names and ParentFolder unchanged.
            try
            {
                directoryInfo = new DirectoryInfo(textBoxLocation.Text);
            }
            catch (NotSupportedException)
            {
                return;
            }
            catch (System.Security.SecurityException)
            {
                return;
            }
            catch (ArgumentException)
            {
                return;
            }
            catch (PathTooLongException)
            {
                return;
            }

            // At least two ancestors are required. "C:\a" stops here because C:\ has no parent,
            // while "C:\a\b" continues.
            if (directoryInfo.Parent == null || directoryInfo.Parent.Parent == null)
                return;

            // Always update project name.
            SetProjectNameTextBoxText(directoryInfo.Name);
            // Examples: in project mode with the folder box checked, C:\Work\Sol\Proj gives the
            // project "Proj", the solution "Sol" and ParentFolder C:\Work; unchecked, ParentFolder
            // becomes C:\Work\Sol. In solution mode, C:\Work\Copy gives the name "Copy" and
            // ParentFolder C:\Work.
            switch (_dialogMode)
            {
                case DialogMode.SaveProjectAs:
                    if (checkBoxCreateFolder.Checked)
                    {
                        SetSolutionNameText(directoryInfo.Parent.Name);
                        ParentFolder = directoryInfo.Parent.Parent.FullName;
                    }
                    else
                        ParentFolder = directoryInfo.Parent.FullName;
                    break;
                case DialogMode.SaveSolutionAs:
                    SetSolutionNameText(directoryInfo.Name);
                    ParentFolder = directoryInfo.Parent.FullName;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        void OnLocationValidating(Object sender, CancelEventArgs e)
        {
            // Raised when focus leaves the location box. Blank text returns without cancelling, so
            // focus may leave.
            if (textBoxLocation.Text.Trim() == string.Empty)
                return;

            var cancel = false;
            try
            {
                var directoryInfo = new DirectoryInfo(textBoxLocation.Text);
                // Solution mode only: if the last folder of the location differs from the name
                // box, and the name holds no separator, the name is appended. For example,
                // "C:\Work" with the name "Copy" becomes "C:\Work\Copy".
                if (_dialogMode == DialogMode.SaveSolutionAs &&
                    directoryInfo.Parent != null &&
                    !string.Equals(directoryInfo.Name, textBoxProjectOrSolutionName.Text.Trim(), StringComparison.InvariantCultureIgnoreCase) &&
                        !StringContainsDirectorySeperatorCharacter(textBoxProjectOrSolutionName.Text))
                {
                    // Written through the helper, so OnLocationTextChanged does not parse the
                    // appended path back into the boxes.
                    SetLocationTextBoxText(Path.Combine(directoryInfo.FullName, textBoxProjectOrSolutionName.Text));
                }
            }
            catch (NullReferenceException)
            {
                // No more parent exists.
            }
            catch (NotSupportedException)
            {
                // Only NotSupportedException and PathTooLongException set e.Cancel, which keeps
                // focus in the box. The other caught exceptions let focus leave.
                cancel = true;
            }
            catch (ArgumentException)
            {
                // No Project Name Section In Project Location
            }
            catch (PathTooLongException)
            {
                cancel = true;
            }
            catch (System.Security.SecurityException)
            {
            }
            e.Cancel = cancel;
        }

        void ButtonBrowse_OnClick(Object sender, EventArgs e)
        {
            // The browser starts at the current ParentFolder. Cancelling it changes nothing.
            var folderDialog = new FolderBrowserDialog {SelectedPath = ParentFolder};
            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                // The chosen folder becomes the new parent, and the location is rebuilt under it
                // with the current names.
                ParentFolder = folderDialog.SelectedPath;
                UpdateTextBoxes();
            }
        }


        void OnSolutionSelectedIndexChanged(Object sender, EventArgs e)
        {
            // New solution: the folder checkbox becomes editable and starts checked.
            if (comboBoxSolution.SelectedItem.ToString() == Globalization.Authoring.CreateNewSolution)
            {
                checkBoxCreateFolder.Enabled = true;
                checkBoxCreateFolder.Checked = true;
            }
            else if (comboBoxSolution.SelectedItem.ToString() == Globalization.Authoring.AddToSolution)
            {
                // Adding to the existing solution forces the folder layout and locks the solution
                // name to the current solution's name, for example "Foo" from "Foo.sln".
                checkBoxCreateFolder.Enabled = false;
                textBoxSolutionName.Enabled = false;
                checkBoxCreateFolder.Checked = true;
                SetSolutionNameText(Path.GetFileNameWithoutExtension(_solution.Name));
            }
            // Called directly because setting Checked to a value it already has raises no
            // CheckedChanged. The enabled state of the solution-name box must still be recomputed
            // for the new combo selection.
            OnCheckFolderStateChanged(null, new EventArgs());

            UpdateTextBoxes();
            // Regenerates the copy name after the layout change. In add mode the solution name
            // just set is kept.
            GenerateProjectName();
        }

        void OnCheckFolderStateChanged(Object sender, EventArgs e)
        {
            // The solution name is editable only for a new solution that gets its own folder.
            this.textBoxSolutionName.Enabled = checkBoxCreateFolder.Checked && comboBoxSolution.SelectedItem.ToString() == Globalization.Authoring.CreateNewSolution;
            UpdateTextBoxes();
        }

        void SaveCopyAsDialog_OnKeyDown(Object sender, KeyEventArgs e)
        {
            // The designer sets KeyPreview, so F1 reaches this handler whichever control has
            // focus. Help opens only when both a Help object and a keyword were supplied.
            if (e.KeyCode == Keys.F1 && _help != null && _helpKeyword != null)
                _help.DisplayTopicFromF1Keyword(_helpKeyword);
        }
// Entry point. All exception must be catched for diplaying a message.
#pragma warning disable 1634, 1691 // Disable "SuppressMessageAttribute" attribute with bad justification.
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031", Justification = "Entry point.")]
#pragma warning restore 1634, 1691
        void ButtonOk_OnClick(Object sender, EventArgs eventArgs)
        {
            // message stays empty on success. A non-empty value is what tells the finally block
            // that an exception occurred and that it must report and clean up.
            var message = string.Empty;
            var projectFolderToDelete = string.Empty;
            // Captured before persist.Save renames the solution, so the error path can tell
            // whether the solution was already moved.
            var currentSolutionFullName = _solution.FullName;
            // Set when CreateProject fails. Together with an empty project list, it makes the
            // error path close the half-built solution.
            var createWorking = false;
            try
            {
                // NotifyLocationChanged is reached only when every step below succeeds.
                _solution.NotifyLocationChanging();

                switch (_dialogMode)
                {
                    case DialogMode.SaveProjectAs:

                        if (comboBoxSolution.SelectedItem.ToString() == Globalization.Authoring.CreateNewSolution)
                        {
                            // Test if directory is containing something
                            var directory = textBoxLocation.Text.Trim();
                            // With the folder box checked, the location is
                            // <parent>\<solution>\<project>, so the solution folder is its parent.
                            // For example, C:\Work\Sol\Proj gives C:\Work\Sol. Unchecked, the
                            // location itself is the solution folder.
                            if (this.checkBoxCreateFolder.Checked)
                            {
                                directory = Path.GetDirectoryName(textBoxLocation.Text.Trim());
                                if (Directory.Exists(directory))
                                {
                                    var directoryInfo = new DirectoryInfo(directory);
                                    var filesInDirectory =
                                        directoryInfo.GetFiles("*.*", SearchOption.AllDirectories);
                                    // Any file at any depth counts as content. OK deletes the
                                    // whole folder; Cancel returns before anything has been
                                    // changed.
                                    if (filesInDirectory.Any())
                                    {
                                        var result = MessageBox.Show(Globalization.Acf.WarningDirectoryNotEmpty,
                                                                     Globalization.Authoring.SaveProjectAs,
                                                                     MessageBoxButtons.OKCancel,
                                                                     MessageBoxIcon.Exclamation);
                                        if (result == DialogResult.Cancel)
                                            return;
                                        FileSystemUtils.DeleteDirectory(directory);
                                    }
                                }
                                Directory.CreateDirectory(directory);
                            }
                            
                            // Remembered so the error path can remove the target folder it
                            // created.
                            projectFolderToDelete = directory;
                            // Close the current Project
                            //
                            var vsSolution = _solution.VsSolution;
                            var extension = Path.GetExtension(_solution.FullName);
                            // The solution name plus the current solution's extension, for example
                            // C:\Work\Sol\Sol.sln.
                            var solutionFile = Path.Combine(directory, textBoxSolutionName.Text.Trim() + extension);
                            // A randomly named folder inside the target, used to hold a backup of
                            // the current project folder.
                            var workingFolder = Path.Combine(directory, Path.GetRandomFileName());

                            // The backup is taken before saving and cloning. The finally block
                            // below deletes the original project folder and refills it from this
                            // copy, so the original ends with its pre-save content.
                            Utilities.RecursivelyCopyDirectory(_manager.ProjectFolder, workingFolder);
                            var persist = vsSolution as IPersistFileFormat;
                            // A nonzero second argument makes the solution adopt solutionFile as
                            // its own file name, which is what the check of _solution.FullName in
                            // the error path relies on.
                            var instanceHr = persist.Save(solutionFile, 1, 0);
                            // Turns a failing HRESULT into an exception that the outer catch
                            // reports.
                            Marshal.ThrowExceptionForHR(instanceHr);
                            vsSolution.SaveSolutionElement(SaveElementOptions, _manager, 0);

                            // ToArray snapshots the projects, because closing them changes the
                            // solution's project list while it would otherwise be enumerated.
                            foreach (var ownedProjectManager in ((IVsSolution)vsSolution).GetProjects().ToArray())
                            {
                                // Close project.
                                vsSolution.CloseSolutionElement(CloseElementOptions, ownedProjectManager, 0);
                            }

                            // Create New Project into new Solution
                            var newDirectoryInfo = new DirectoryInfo(textBoxLocation.Text.Trim());
                            var projectFileName = _manager.FileName;
                            var projectTypeGuid = GuidList.guidProjectTypeProjectFactory;
                            var project = new Guid();
                            try
                            {
                                // CPF_CLONEFILE creates a copy of the existing project file under
                                // the typed location. The project's name is taken from the last
                                // folder of that location.
                                int hr = vsSolution.CreateProject(ref projectTypeGuid, projectFileName, textBoxLocation.Text.Trim(), newDirectoryInfo.Name, (uint)__VSCREATEPROJFLAGS.CPF_CLONEFILE, ref project, out _);
                                Marshal.ThrowExceptionForHR(hr);
                            }
                            catch (Exception)
                            {
                                // Flag the failed creation for the error path, then rethrow so the
                                // outer catch still runs.
                                createWorking = true;
                                throw;
                            }
                            finally
                            {
                                // This runs on success and on failure alike. A failed delete is
                                // only reported, and the copy back from the backup still happens.
                                try
                                {
                                    FileSystemUtils.DeleteDirectory(_manager.ProjectFolder);
                                }
                                catch (SystemException)
                                {
                                    MessageBox.Show(string.Format(Globalization.Acf.AccesPathDenied, _manager.ProjectFolder),
                                                    Globalization.Authoring.SaveProjectAs, MessageBoxButtons.OK,
                                                    MessageBoxIcon.Hand);
                                }


                                Utilities.RecursivelyCopyDirectory(workingFolder, _manager.ProjectFolder);
                                // Removes the backup folder once its content has been copied back.
                                FileSystemUtils.DeleteDirectory(workingFolder);
                            }
                            

                            // Switch to Solution View
                            vsSolution.SaveSolutionElement(SaveElementOptions, null, 0);
                        }
                        else if (comboBoxSolution.SelectedItem.ToString() == Globalization.Authoring.AddToSolution)
                        {
                            // Add-to-solution path: the backup folder sits next to the current
                            // solution file instead of inside the target.
                            var vsSolution = _solution.VsSolution;

                            // Backup the Solution
                            var directory = Path.GetDirectoryName(_solution.FullName);
                            var workingFolder = Path.Combine(directory, Path.GetRandomFileName());
                            Utilities.RecursivelyCopyDirectory(_manager.ProjectFolder, workingFolder);
                            vsSolution.SaveSolutionElement(SaveElementOptions, _manager, 0);
                            // Only this project is saved and closed; the other projects stay open.
                            vsSolution.CloseSolutionElement(CloseElementOptions, _manager, 0);

                            var projectTypeGuid = GuidList.guidProjectTypeProjectFactory;
                            var project = new Guid();
                            try
                            {
                                // Clones the project into the location under the name from the
                                // name box, for example C:\Work\Sol\Proj named "Proj".
                                var hr = vsSolution.CreateProject(ref projectTypeGuid, _manager.FileName, textBoxLocation.Text.Trim(), textBoxProjectOrSolutionName.Text.Trim(), (uint)__VSCREATEPROJFLAGS.CPF_CLONEFILE, ref project, out _);
                                Marshal.ThrowExceptionForHR(hr);
                            }
                            catch (Exception)
                            {
                                createWorking = true;
                                throw;
                            }
                            finally
                            {
                                try
                                {
                                    FileSystemUtils.DeleteDirectory(_manager.ProjectFolder);
                                } catch (SystemException) {
                                    MessageBox.Show(string.Format(Globalization.Acf.AccesPathDenied, _manager.ProjectFolder),
                                                    Globalization.Authoring.SaveProjectAs, MessageBoxButtons.OK,
                                                    MessageBoxIcon.Hand);
                                }
                                Utilities.RecursivelyCopyDirectory(workingFolder, _manager.ProjectFolder);
                                FileSystemUtils.DeleteDirectory(workingFolder);
                            }

                            // Switch to Solution View
                            var hrNext = vsSolution.CreateProject(ref projectTypeGuid, _manager.FileName, null, null, (uint)__VSCREATEPROJFLAGS.CPF_OPENFILE, ref project, out _);
                            // CPF_OPENFILE reopens the file named by _manager.FileName, so the
                            // solution ends with both the original and the copy.
                            Marshal.ThrowExceptionForHR(hrNext);
                        }

                        break;
                    case DialogMode.SaveSolutionAs:
                        {
                            // Test if directory is containing something
                            var directory = textBoxLocation.Text.Trim();
                            // Solution mode: the location itself is the new solution folder.
                            // Non-empty content is confirmed and deleted exactly as in the project
                            // branch.
                            if (Directory.Exists(directory))
                            {
                                var directoryInfo = new DirectoryInfo(directory);
                                var filesInDirectory =
                                    directoryInfo.GetFiles("*.*", SearchOption.AllDirectories);
                                if (filesInDirectory.Any())
                                {
                                    var result = MessageBox.Show(Globalization.Acf.WarningDirectoryNotEmpty,
                                                                 Globalization.Authoring.SaveProjectAs,
                                                                 MessageBoxButtons.OKCancel,
                                                                 MessageBoxIcon.Exclamation);
                                    if (result == DialogResult.Cancel)
                                        return;
                                    FileSystemUtils.DeleteDirectory(directory);
                                }
                            }

                            Directory.CreateDirectory(directory);
                            projectFolderToDelete = directory;

                            // Close the current Project
                            //
                            var vsSolution = _solution.VsSolution;
                            var extension = Path.GetExtension(_solution.FullName);
                            // The name box supplies the solution file name, for example
                            // C:\Work\Copy\Copy.sln.
                            var solutionFile = Path.Combine(directory, textBoxProjectOrSolutionName.Text.Trim() + extension);

                            var persist = vsSolution as IPersistFileFormat;
                            var instanceHr = persist.Save(solutionFile, 1, 0);
                            Marshal.ThrowExceptionForHR(instanceHr);
                            int hr;
                            foreach (var ownedProjectManager in ((IVsSolution)vsSolution).GetProjects().ToArray())
                            {
                                // Each project gets its own random backup folder inside the target
                                // before it is saved and closed.
                                var workingFolder = Path.Combine(directory, Path.GetRandomFileName());
                                Utilities.RecursivelyCopyDirectory(ownedProjectManager.ProjectFolder, workingFolder);
                                vsSolution.SaveSolutionElement(SaveElementOptions, ownedProjectManager, 0);
                                vsSolution.CloseSolutionElement(CloseElementOptions, ownedProjectManager, 0);

                                // Create New Project into new Solution
                                var projectFolder = ownedProjectManager.ProjectFolder;
                                // Each project goes into a subfolder named after its project file.
                                // For example, location C:\Work\Copy and Proj.xxx give
                                // C:\Work\Copy\Proj, named "Proj".
                                var newLocation = Path.Combine(textBoxLocation.Text.Trim(),
                                                               Path.GetFileNameWithoutExtension(ownedProjectManager.FileName));
                                var newName =
                                    Path.GetFileNameWithoutExtension(ownedProjectManager.FileName);
                                new DirectoryInfo(textBoxLocation.Text.Trim());
                                var projectTypeGuid = GuidList.guidProjectTypeProjectFactory;
                                var project = new Guid();
                                try
                                {
                                    hr = vsSolution.CreateProject(ref projectTypeGuid,
                                     ownedProjectManager.FileName,
                                                              newLocation,
                                                              newName,
                                                              (uint)__VSCREATEPROJFLAGS.CPF_CLONEFILE, ref project,
                                                              out _);
                                    Marshal.ThrowExceptionForHR(hr);
                                }
                                catch (Exception)
                                {
                                    createWorking = true;
                                    throw;
                                }
                                finally
                                {
                                    // Unlike the project branches, a failed delete here is not
                                    // caught. It propagates to the outer catch and is reported as
                                    // a failed save.
                                    FileSystemUtils.DeleteDirectory(projectFolder);
                                    Utilities.RecursivelyCopyDirectory(workingFolder, projectFolder);
                                    FileSystemUtils.DeleteDirectory(workingFolder);
                                }
                            }

                            // A null element is passed instead of a project for the final save of
                            // the solution.
                            vsSolution.SaveSolutionElement(SaveElementOptions, null, 0);
                            break;
                        }
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                // Reached only after the mode's whole save path succeeded.
                _solution.NotifyLocationChanged();
            }
            catch (Exception)
            {
                // Choosing a message is the only work done in the catch. Reporting and cleanup
                // happen in finally, so an early return on the overwrite prompt skips both.
                switch (_dialogMode)
                {
                    case DialogMode.SaveProjectAs:
                        message = Globalization.Acf.ProjectNotSave;
                        break;
                    case DialogMode.SaveSolutionAs:
                        message = Globalization.Acf.SolutionNotSave;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            finally
            {
                if (message != string.Empty)
                {
                    // The message is formatted with the folder containing the location, for
                    // example C:\Work for C:\Work\Copy.
                    MessageBox.Show(string.Format(message, Path.GetDirectoryName(textBoxLocation.Text.Trim())), Globalization.Authoring.SaveProjectAs, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    // buttonOk carries DialogResult.OK, so without this reset the form would close
                    // after a failed save.
                    DialogResult = DialogResult.None;

                    // Restore Previous Solution
                    if (_solution.FullName != currentSolutionFullName)
                    {
                        if (createWorking && !_solution.Projects.Any())
                        {
                            _solution.VsSolution.CloseSolutionElement(CloseSolutionOptions, null, 0);
                            DialogResult = DialogResult.Cancel;
                        }
                    }

                    // Delete created folder in case of error.
                    if (!string.IsNullOrEmpty(projectFolderToDelete) && Directory.Exists(projectFolderToDelete))
                    {
                        try
                        {
                            FileSystemUtils.DeleteDirectory(projectFolderToDelete);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The finally block restores the flag even if a change handler throws, so later typing is
        /// again treated as user input.
        /// </summary>
        void SetLocationTextBoxText(string newLocation)
        {
            try
            {
                _locationFromUser = false;
                textBoxLocation.Text = newLocation;
            }
            finally
            {
                _locationFromUser = true;
            }
        }

        /// <summary>
        /// Same guard as SetLocationTextBoxText, for the name box.
        /// </summary>
        public void SetProjectNameTextBoxText(string newName)
        {
            try
            {
                _projectNameFromUser = false;
                textBoxProjectOrSolutionName.Text = newName;
            }
            finally
            {
                _projectNameFromUser = true;
            }
        }

        /// <summary>
        /// Same guard again, for the solution-name box.
        /// </summary>
        public void SetSolutionNameText(string newName)
        {
            try
            {
                _solutionNameFromUser = false;
                textBoxSolutionName.Text = newName;
            }
            finally
            {
                _solutionNameFromUser = true;
            }
        }

        bool ValidateTextInProjectOrSolutionNameTextBox()
        {
            // The name box holds a project name in project mode and a solution name in solution
            // mode. Both rules currently check for non-blank text without invalid file-name
            // characters.
            Func<string, bool> validateName =
                _dialogMode == DialogMode.SaveProjectAs ? IsProjectNameValid : (Func<string, bool>) IsSolutionNameValid;
            if (!validateName(textBoxProjectOrSolutionName.Text))
            {
                // Red text marks the invalid box; the caller combines the results to enable OK.
                textBoxProjectOrSolutionName.ForeColor = Color.Red;
                return false;
            }
            
            textBoxProjectOrSolutionName.ForeColor = Color.Black;
            return true;
        }

        bool ValidateTextInLocationTextBox()
        {
            // Colors the location box the same way, using IsLocationValid.
            if (!IsLocationValid(textBoxLocation.Text))
            {
                textBoxLocation.ForeColor = Color.Red;
                return false;
            }
            
            textBoxLocation.ForeColor = Color.Black;
            return true;
        }

        bool ValidateTextInSolutionNameTextBox()
        {
            // Colors the solution-name box even while it is hidden in solution mode.
            // GenerateProjectName fills it there as well.
            if (!IsSolutionNameValid(textBoxSolutionName.Text))
            {
                textBoxSolutionName.ForeColor = Color.Red;
                return false;
            }
            
            textBoxSolutionName.ForeColor = Color.Black;
            return true;
        }

        bool IsProjectNameValid(string projectName)
        {
            // For example, "Proj:1" is rejected because ':' is an invalid file-name character, and
            // "   " is rejected as blank.
            return projectName.Trim() != string.Empty && projectName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        bool IsLocationValid(string location)
        {
            // Blank text is rejected before any path parsing.
            if (location.Trim() == string.Empty)
                return false;
            // Only drive-letter paths pass this check. "C:\Work" passes, while "C:Work" and
            // "\\server\share" fail.
            if (location.Length < 3 || location.Substring(1,2) != ":\\")
                return false;
            try
            {
                if (string.IsNullOrEmpty(Path.GetPathRoot(location)))
                    return false;

                var directoryInfo = new DirectoryInfo(location);
                // With the folder box checked, two ancestors are required, so "C:\Work\P" passes
                // and "C:\P" fails. Otherwise one is enough, so "C:\P" passes and "C:\" fails. In
                // solution mode the hidden box is still checked by InitDialog's combo selection.
                if (checkBoxCreateFolder.Checked)
                {
                    if (directoryInfo.Parent == null || directoryInfo.Parent.Parent == null)
                        return false;
                }
                else
                {
                    if (directoryInfo.Parent == null)
                        return false;
                }
            }
            catch (NotSupportedException)
            {
                return false;
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (PathTooLongException)
            {
                return false;
            }

            return true;
        }

        bool IsSolutionNameValid(string solutionName)
        {
            // The same rule as IsProjectNameValid, with the two checks in the other order.
            return solutionName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && solutionName.Trim() != string.Empty;
        }

        bool StringContainsDirectorySeperatorCharacter(string stringToVerify)
        {
            // Both separators are tested, so "a\b" and "a/b" both count as paths rather than
            // single names.
            return stringToVerify.Contains(Path.DirectorySeparatorChar) || stringToVerify.Contains(Path.AltDirectorySeparatorChar);
        }

        bool ValidateDialogAndEnableOkButton()
        {
            // All three validators run before they are combined, so every box gets recolored
            // rather than only the first invalid one.
            var solutionNameValid = ValidateTextInSolutionNameTextBox();
            var projectNameValid = ValidateTextInProjectOrSolutionNameTextBox();
            var locationValid = ValidateTextInLocationTextBox();
            var valid = solutionNameValid && projectNameValid && locationValid && ParentFolder != null;

            if (valid)
            {
                string destinationPath;
                string solutionPath;
                switch (_dialogMode)
                {
                    case DialogMode.SaveProjectAs:
                        {
                            // A new solution must not overwrite an existing solution file at its
                            // computed path.
                            if (comboBoxSolution.SelectedItem.ToString() == Globalization.Authoring.CreateNewSolution)
                            {
                                destinationPath = textBoxLocation.Text.Trim();

                                if (checkBoxCreateFolder.Checked)
                                    destinationPath = Path.GetDirectoryName(destinationPath);
                                var extension = Path.GetExtension(_solution.FullName);
                                if (!string.IsNullOrEmpty(destinationPath))
                                {
                                    solutionPath = Path.Combine(destinationPath, textBoxSolutionName.Text.Trim() + extension);
                                    valid &= !File.Exists(solutionPath);
                                }
                            }
                            // In project mode the location folder itself must not exist yet,
                            // whichever combo item is chosen.
                            valid &= !Directory.Exists(textBoxLocation.Text);
                            break;
                        }
                    case DialogMode.SaveSolutionAs:
                        {
                            destinationPath = textBoxLocation.Text.Trim();

                            var extension = Path.GetExtension(_solution.FullName);
                            solutionPath = Path.Combine(destinationPath, textBoxProjectOrSolutionName.Text.Trim() + extension);
                            // In solution mode an existing folder is allowed, and the OK handler
                            // asks before clearing it. Saving onto the current solution file,
                            // compared case-insensitively, is refused.
                            valid &= !string.Equals(_solution.FullName, solutionPath, StringComparison.InvariantCultureIgnoreCase);
                            break;
                        }
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            // This is the only place where OK is enabled or disabled.
            buttonOk.Enabled = valid;
            return valid;
        }

        ///<summary>
        /// Shows the dialog using the shell owner.
        ///</summary>
        public new DialogResult ShowDialog()
        {
            // Hides Form.ShowDialog so the dialog is owned by the shell's dialog owner window. The
            // UI shell comes from the tree's service provider or, without one, from the package's
            // global services. When no shell is found, the dialog is shown without an owner.
            StartPosition = FormStartPosition.CenterParent;

            IVsUIShell uiShell = null;
            var provider = TreeSingleton.Instance.ServiceProvider;
            if (provider == null)
            {
                uiShell = ZalveLia.Acf.VsxBase.Shell.AcfPackage.GetGlobalService(typeof(SVsUIShell)) as IVsUIShell;
            }
            else
            {
                uiShell = provider.GetService(typeof(SVsUIShell)) as IVsUIShell;
            }
            if (uiShell != null)
            {
                IntPtr owner;
                uiShell.GetDialogOwnerHwnd(out owner);
                return this.ShowDialog(owner);
            }

            return base.ShowDialog();
        }

        // ReSharper disable SuggestBaseTypeForParameter
        DialogResult ShowDialog(IntPtr handle)
        {
            try
            {
                // NativeWindow wraps the raw handle so it can be passed as the IWin32Window owner.
                var owner = new NativeWindow();
                owner.AssignHandle(handle);
                return base.ShowDialog(owner);
            }
            finally
            {
                handle = IntPtr.Zero;
            }
        }
        // ReSharper restore SuggestBaseTypeForParameter

        void GenerateProjectName()
        {
            // Counts up from 1 until the formatted name is not an existing folder under
            // ParentFolder. For example, if the names for 1 and 2 exist, the name for 3 is used.
            int i = 1;
            var trialName = string.Format(Globalization.Authoring.Copy2Of, ProjectName, i++);
            while (Directory.Exists(Path.Combine(ParentFolder, trialName)))
            {
                trialName = string.Format(Globalization.Authoring.Copy2Of, ProjectName, i++);
            }

            // A new solution takes the generated name for both the project and the solution.
            // Adding to the solution keeps the solution name set by the combo handler.
            if (comboBoxSolution.SelectedItem.ToString() == Globalization.Authoring.CreateNewSolution)
            {
                SetProjectNameTextBoxText(trialName);
                SetSolutionNameText(trialName);
            }
            else if (comboBoxSolution.SelectedItem.ToString() == Globalization.Authoring.AddToSolution)
            {
                SetProjectNameTextBoxText(trialName);
            }
        }

        void UpdateTextBoxes()
        {
            DirectoryInfo parent;
            // An unusable ParentFolder makes DirectoryInfo throw, and the boxes are left
            // unchanged. A null value throws ArgumentNullException, which is caught as an
            // ArgumentException.
            try
            {
                parent = new DirectoryInfo(ParentFolder);
            }
            catch (NotSupportedException)
            {
                return;
            }
            catch (System.Security.SecurityException)
            {
                return;
            }
            catch (ArgumentException)
            {
                return;
            }
            catch (PathTooLongException)
            {
                return;
            }
            var appendedFolder = parent.FullName;
            switch (_dialogMode)
            {
                case DialogMode.SaveProjectAs:
                    {

                        // Example: C:\Work with the solution "Sol" and the project "Proj" gives
                        // C:\Work\Sol\Proj; unchecked, it gives C:\Work\Proj. A solution name
                        // containing a separator is left out of the path.
                        if (checkBoxCreateFolder.Checked && !StringContainsDirectorySeperatorCharacter(textBoxSolutionName.Text))
                            appendedFolder = Path.Combine(appendedFolder, textBoxSolutionName.Text.Trim());

                        if (!StringContainsDirectorySeperatorCharacter(textBoxProjectOrSolutionName.Text))
                            SetLocationTextBoxText(Path.Combine(appendedFolder, textBoxProjectOrSolutionName.Text.Trim()));
                        break;
                    }
                case DialogMode.SaveSolutionAs:
                    {
                        // Solution mode builds parent plus name, for example C:\Work\Copy. A name
                        // containing a separator leaves the location unchanged.
                        if (!StringContainsDirectorySeperatorCharacter(textBoxProjectOrSolutionName.Text))
                            SetLocationTextBoxText(Path.Combine(appendedFolder, textBoxProjectOrSolutionName.Text.Trim()));
                        break;
                    }
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
