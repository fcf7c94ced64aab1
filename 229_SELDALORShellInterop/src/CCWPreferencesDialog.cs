/*
 * Implements the preferences options page, exposing each setting as a property; several of them
 * read from and write straight to AppRegUtils. The property grid shows localized names and
 * descriptions because GetProperties wraps each property in LocalizedPropertyDescriptor, which
 * reads the LocalizedProperty keys. When the page is shown, Window builds a PreferencesCtrl and
 * keeps it in _page. OnDeactivate then checks the folder text boxes and the timeout field and
 * keeps the page open on the first failure. OnApply copies each control's value into the matching
 * property, only when it changed, so Window must run before either of them can use _page.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using System.ComponentModel;
using System.IO;
using System.Resources;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace SELDALOR.ShellInterop
{
    /// <summary>
    /// CCW Preferences Dialog
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("22013780-A22F-4492-ACB9-C445D51E6F2B")]
    [ComVisible(true)]
    public class CCWPreferencesDialog : DialogPage, ICustomTypeDescriptor
    {
        /// <summary>
        /// Cached project folder; null means not yet loaded, so the next get fetches it from
        /// AppRegUtils.
        /// </summary>
        string _defaultProjectFolder;

        /// <summary>
        /// Initializes the preferences with their default values
        /// </summary>
        public CCWPreferencesDialog()
        {
            // ShowDeviceGraphics is not set here and starts false. The folder, upload, hierarchy
            // and timeout properties are left alone, so constructing the page reads nothing from
            // AppRegUtils.
            LatestFirmwareRevision = false;
            CipSymbolicGlobalVariables = true;
            CipSymbolicIOVariables = true;
            ShowStartPage = true;
            AutomaticReferenceUpdate = true;
        }

        /// <summary>
        /// Default project folder location
        /// </summary>
        [LocalizedProperty("ProjectFolder",
             Description = "PreferencesDescFolders",
             Table = typeof(PreferencesDialogResources))]
        [LocalizedCategory("PreferencesCatFolders")]
        [Editor(typeof(FolderNameEditor), typeof(UITypeEditor))]
        public string DefaultProjectFolder
        {
            get
            {
                // Loaded once: after a non-null path is cached, changes made to AppRegUtils
                // elsewhere are not seen by this instance.
                if (_defaultProjectFolder == null)
                {
                    _defaultProjectFolder = AppRegUtils.DefaultNewProjectFolder;
                }
                return _defaultProjectFolder;
            }
            set
            {
                // The value goes through ReplaceSpecialFolder first, and the same result goes to
                // both the cache and AppRegUtils, keeping the two equal.
                var path = CCWPreferencesDialogUtility.ReplaceSpecialFolder(value);
                this._defaultProjectFolder = path;
                AppRegUtils.DefaultNewProjectFolder = path;
            }
        }

        /// <summary>
        /// Firmware revision type in CCW
        /// </summary>
        [LocalizedCategory("PreferencesCatLatestRevision")]
        [LocalizedProperty("LatestFirmwareRevision",
             Description = "PreferencesDescLatestRevision",
             Table = typeof(PreferencesDialogResources))]
        public bool LatestFirmwareRevision { get; set; }

        /// <summary>
        /// Shows the start page if required
        /// </summary>
        [LocalizedCategory("PreferencesShowStartPage")]
        [LocalizedProperty("PreferencesShowStartPageCaption",
             Description = "PreferencesShowStartPageCaption",
             Table = typeof(PreferencesDialogResources))]
        public bool ShowStartPage { get; set; }

        /// <summary>
        /// Should device graphics be displayed in CCW
        /// </summary>
        public bool ShowDeviceGraphics { get; set; }

        /// <summary>
        /// CIP symbolic access for global variables
        /// </summary>
        [LocalizedCategory("PreferencesCatCipSymbolic")]
        [LocalizedProperty("CipSymbolicGlobalVariables",
             Description = "PreferencesDescCipSymbolicGlobalVariables",
             Table = typeof(PreferencesDialogResources))]
        [Browsable(false)]
        public bool CipSymbolicGlobalVariables { get; set; }

        /// <summary>
        /// CIP symbolic access for IO variables
        /// </summary>
        [LocalizedCategory("PreferencesCatCipSymbolic")]
        [LocalizedProperty("CipSymbolicIOVariables",
             Description = "PreferencesDescCipSymbolicIOVariables",
             Table = typeof(PreferencesDialogResources))]
        [Browsable(false)]
        public bool CipSymbolicIOVariables { get; set; }

        /// <summary>
        /// Holds the last value read or written; the initial true is replaced by the store's value
        /// on the first get.
        /// </summary>
        bool _uploadDatalogFilesToProjectPath = true;
        /// <summary>
        /// Upload Datalog Files to Project file path
        /// </summary>
        [LocalizedCategory("PreferencesDatalog")]
        [LocalizedProperty("PreferencesUploadFileCaption",
             Description = "PreferencesUploadFileCaption",
             Table = typeof(PreferencesDialogResources))]
        public bool UploadDatalogFilesToProject
        {
            get
            {
                // The store is reread on every get, not just the first, so this property follows
                // AppRegUtils even when something else changes it.
                _uploadDatalogFilesToProjectPath = AppRegUtils.UploadDatalogFilesToProject;
                return _uploadDatalogFilesToProjectPath;
            }
            set
            {
                _uploadDatalogFilesToProjectPath = value;
                AppRegUtils.UploadDatalogFilesToProject = value;
            }
        }

        /// <summary>
        /// Cached datalog folder; null until the first get loads it from AppRegUtils.
        /// </summary>
        string _defaultDatalogFolder;
        /// <summary>
        /// Datalog files upload path
        /// </summary>
        [LocalizedCategory("PreferencesDatalog")]
        [LocalizedProperty("PreferencesCustomPath",
             Description = "PreferencesCustomPath",
             Table = typeof(PreferencesDialogResources))]
        [Editor(typeof(FolderNameEditor), typeof(UITypeEditor))]
        public string DatalogFolderPath
        {
            get
            {
                if (_defaultDatalogFolder == null)
                {
                    _defaultDatalogFolder = AppRegUtils.DatalogFolderPath;
                }
                return _defaultDatalogFolder;
            }
            set
            {
                // Same path handling as DefaultProjectFolder: the value from ReplaceSpecialFolder
                // is cached and written to AppRegUtils.
                var path = CCWPreferencesDialogUtility.ReplaceSpecialFolder(value);
                this._defaultDatalogFolder = path;
                AppRegUtils.DatalogFolderPath = path;
            }
        }

        bool _uploadRecipeFilesToProjectPath = true;
        /// <summary>
        /// Upload Receipe Files to Project file path
        /// </summary>
        [LocalizedCategory("PreferencesRecipe")]
        [LocalizedProperty("PreferencesUploadFileCaption",
             Description = "PreferencesUploadFileCaption",
             Table = typeof(PreferencesDialogResources))]
        public bool UploadReceipeFilesToProject
        {
            get
            {
                // Reread from AppRegUtils on every get, like the datalog flag.
                _uploadRecipeFilesToProjectPath = AppRegUtils.UploadRecipeFilesToProject;
                return _uploadRecipeFilesToProjectPath;
            }
            set
            {
                _uploadRecipeFilesToProjectPath = value;
                AppRegUtils.UploadRecipeFilesToProject = value;
            }
        }

        /// <summary>
        /// Cached recipe folder; null until the first get loads it from AppRegUtils.
        /// </summary>
        string _defaultRecipeFolder;
        /// <summary>
        /// Recipe files upload path
        /// </summary>
        [LocalizedCategory("PreferencesRecipe")]
        [LocalizedProperty("PreferencesCustomPath",
             Description = "PreferencesCustomPath",
             Table = typeof(PreferencesDialogResources))]
        [Editor(typeof(FolderNameEditor), typeof(UITypeEditor))]
        public string RecipeFolderPath
        {
            get
            {
                if (_defaultRecipeFolder == null)
                {
                    _defaultRecipeFolder = AppRegUtils.RecipeFolderPath;
                }
                return _defaultRecipeFolder;
            }
            set
            {
                var path = CCWPreferencesDialogUtility.ReplaceSpecialFolder(value);
                _defaultRecipeFolder = path;
                AppRegUtils.RecipeFolderPath = path;
            }
        }

        /// <summary>
        /// Is automatic update for renamed controller tags enabled
        /// </summary>
        [LocalizedCategory("PreferencesAutoRename")]
        [LocalizedProperty("PreferencesAutoRenameCaption",
         Description = "PreferencesAutoRenameCaption",
         Table = typeof(PreferencesDialogResources))]
        public bool AutomaticReferenceUpdate { get; set; }

        /// <summary>
        /// Control created by Window and replaced each time Window is read. OnDeactivate, OnApply
        /// and ShowTimeOutErrorMessage all read it.
        /// </summary>
        PreferencesCtrl _page;
        /// <summary>
        /// -1 marks the hierarchy choice as not yet loaded; any other value is treated as cached.
        /// </summary>
        int _datalogfolderHierarchy = -1;
        /// <summary>
        /// Preferences hierarchial structure for Datalog files in Upload Project Folder
        /// </summary>
        public int DatalogFolderHierarchyStructure
        {
            get
            {
                if (_datalogfolderHierarchy == -1)
                {
                    // The stored enum is cast to its integer value, which OnApply compares with
                    // the hierarchy combo's SelectedIndex; an enum member with value 1 matches
                    // index 1.
                    _datalogfolderHierarchy = (int)AppRegUtils.DatalogFolderHierarchyStructure;
                }
                return _datalogfolderHierarchy;
            }
            set
            {
                _datalogfolderHierarchy = value;
                // Assigning -1 also resets the cache marker, so the next get rereads the store.
                AppRegUtils.DatalogFolderHierarchyStructure = (AppRegUtils.DatalogHierarchyStructurePreference)value;
            }
        }

        /// <summary>
        /// Preferences communication timeout
        /// </summary>
        public int CommunicationTimeout
        {
            get
            {
                // Zero doubles as the not-loaded marker, so a stored timeout of 0 is reread on
                // every get. Values accepted by the page lie between 300 and 15000, so they are
                // never zero.
                if (_communicationTimeout == 0)
                {
                    _communicationTimeout = AppRegUtils.CommunicationTimeout;
                }
                return _communicationTimeout;
            }
            set
            {
                _communicationTimeout = value;
                // The setter checks no range; the 300 to 15000 limit is enforced only in
                // OnDeactivate.
                AppRegUtils.CommunicationTimeout = value;
            }
        }
        /// <summary>
        /// Category type for Preferences Dialog
        /// </summary>
        public const string CategoryName = "CCWApp";

        /// <summary>
        /// Page 1 name for Preferences Dialog
        /// </summary>
        public const string Page1Name = "CCWPreferences";

        /// <summary>
        /// Communication timeout cache; 0 until loaded from AppRegUtils.
        /// </summary>
        int _communicationTimeout;

        /// <summary>
        /// Preferences communication timeout minimum acceptable range.
        /// </summary>
        private const int _communicationTimeoutMinRange = 300;

        /// <summary>
        /// Preferences communication timeout maximum acceptable range.
        /// </summary>
        private const int _communicationTimeoutMaxRange = 15000;

        static CCWPreferencesDialog()
        {

        }

        /// <summary>
        /// A static method to get the resource string for a specified key.
        /// </summary>
        /// <param Name="key">The key value to look for in the resource table</param>
        /// <returns>The string assigned to that Key, or an empty string if the key isn't found</returns>
        public static string LocalizedString(string key)
        {
            // A new ResourceManager is built on every call and looks up the
            // PreferencesDialogResources table in that type's assembly; LocalizedCategoryAttribute
            // calls this for each category name.
            var resMan = new ResourceManager(typeof(PreferencesDialogResources).FullName, typeof(PreferencesDialogResources).Assembly);

            string temp = null;

            // Only a missing resource set is caught; other lookup failures reach the caller.
            try
            {
                temp = (resMan.GetString(key));
            }
            catch (MissingManifestResourceException)
            {
            }

            // Null from a missing key and an empty resource value both come back as string.Empty,
            // so callers test the result with IsNullOrEmpty.
            if (!string.IsNullOrEmpty(temp))
                return temp;
            else
                return string.Empty;
        }

        /// <summary>
        /// Shows a timeout problem, then puts the caret back in the timeout box with its text
        /// selected so the user can retype it; needs _page set by Window.
        /// </summary>
        private void ShowTimeOutErrorMessage(string message)
        {
            if (DialogResult.OK == MessageBox.Show(message, PreferencesDialogResources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error))
            {
                _page.timeoutTxt.Focus();
                _page.timeoutTxt.SelectAll();
            }
        }
		/// <summary>
        /// Check whether specified path in textbox is valid or not
        /// </summary>
        /// <param Name="fileName">path</param>
        /// <param Name="folderCategory">folder category</param>
        /// <returns>True if path is valid or was created, else false</returns>
        private bool Validate(string fileName, string folderCategory)
        {
            // ValidatePath returns string.Empty for a usable path. It returns the not-exist
            // resource text unformatted, so an exact Equals against that resource picks out the
            // one case in which the user is offered to create the folder; the folderCategory
            // placeholder is filled in only here.
            string validatePathErrorMsg = ValidatePath(fileName, folderCategory);
            if (validatePathErrorMsg != String.Empty)
            {
                if (validatePathErrorMsg.Equals(PreferencesDialogResources.PreferencesFolderNotExistErrorMessage))
                {
                    string message = String.Format(validatePathErrorMsg, folderCategory);
                    // OK creates the missing folder and counts as valid; Cancel leaves it missing
                    // and fails validation, so the page stays open.
                    if (DialogResult.OK == MessageBox.Show(message, PreferencesDialogResources.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
                    {
                        try
                        {
                            // CreateDirectory also creates any missing parent folders. An
                            // exception such as access denied is reported and fails validation.
                            Directory.CreateDirectory(fileName);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show(String.Format(PreferencesDialogResources.PreferencesFolderCantCreateErrorMessage, fileName),
                                            PreferencesDialogResources.ApplicationTitle, MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                            return false;
                        }
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Empty, malformed, write-protected and network-path messages are shown as
                    // they are and always fail validation.
                    MessageBox.Show(validatePathErrorMsg, PreferencesDialogResources.ApplicationTitle,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Check whether specified path in textbox is valid or not
        /// </summary>
        /// <param Name="fileName">path</param>
        /// <param Name="folderCategory">folder category</param>
        /// <returns>Empty string if path is valid, else the error message</returns>
        private string ValidatePath(string fileName, string folderCategory)
        {
            // Checks run in this order: empty, malformed, then an existing folder with or without
            // write access, a network path, or a missing folder. A null fileName is not equal to
            // string.Empty and ends in the incorrect-folder message when DirectoryInfo throws on
            // it.
            if (fileName == string.Empty)
            {
                return PreferencesDialogResources.PreferencesFolderEmptyErrorMessage;
            }
            else
            {
                // invalid directory path
                try
                {
                    // A name with no directory part gives an empty directory name and is rejected.
                    // For "Projects" GetDirectoryName returns "", while "C:\Work\Projects" gives
                    // "C:\Work" and passes. Where Path throws on the input, the catch returns the
                    // same message.
                    if (Path.GetDirectoryName(fileName) == string.Empty)
                    {
                        return PreferencesDialogResources.PreferencesFolderIncorrectFolderErrorMessage;
                    }
                }
                catch (Exception)
                {
                    return PreferencesDialogResources.PreferencesFolderIncorrectFolderErrorMessage;
                }

                //Child folder path
                DirectoryInfo di;
                try
                {
                    di = new DirectoryInfo(fileName);
                }
                catch (Exception)
                {
                    return PreferencesDialogResources.PreferencesFolderIncorrectFolderErrorMessage;
                }
                if (di.Exists)
                {
                    // Permission.HasWritePermissions decides whether an existing folder is usable;
                    // folderCategory names the field in the message.
                    if (Permission.HasWritePermissions(di.FullName))
                    {
                        return string.Empty;
                    }
                    else
                    {
                        return String.Format(PreferencesDialogResources.PreferencesFolderWriteProtectErrorMessage, folderCategory);
                    }
                }
                else
                {
                    // A missing folder that Permission.IsDefaultPathOnNetwork flags gets the
                    // network message, which Validate shows without offering to create the folder.
                    // Any other missing folder gets the raw not-exist text, which Validate offers
                    // to create.
                    if (Permission.IsDefaultPathOnNetwork(fileName))
                    {
                        return String.Format(PreferencesDialogResources.PreferencesFolderInaccessibleNetworkMessage, folderCategory);
                    }
                    else
                    {
                        return PreferencesDialogResources.PreferencesFolderNotExistErrorMessage;
                    }
                }
            }
        }


        /// <summary>
        /// Window for Preferences Dialog
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override IWin32Window Window
        {
            get
            {
                // A new control is built on every read and stored in _page, so validation and
                // apply act on the control most recently handed out.
                _page = new PreferencesCtrl(this);

                return _page;
            }
        }

        /// <summary>
        /// OnDeactivate fires when a component is deactivated.
        /// </summary>
        /// <param Name="e">Event Argument for OnDeactivate event.</param>
        protected override void OnDeactivate(CancelEventArgs e)
        {
            // The base runs first, then the checks in order: project folder, datalog path, recipe
            // path, timeout. The first failure focuses its field, sets e.Cancel to keep the page
            // open and returns, so at most one problem is reported per attempt.
            base.OnDeactivate(e);
            // _page is null until Window has been read; in that case nothing is validated.
            if (_page != null)
            {
                if (!Validate(_page.DefaultFolderTextBox.Text, PreferencesDialogResources.ProjectFolder))
                {
                    _page.Focus();
                    _page.DefaultFolderTextBox.Focus();
                    _page.DefaultFolderTextBox.SelectAll();
                    e.Cancel = true;
                    return;
                }
                // The custom path boxes are checked only while visible, so a hidden box holding an
                // invalid path does not block leaving the page.
                if (_page.CustomPathDlTxt.Visible && !Validate(_page.CustomPathDlTxt.Text, PreferencesDialogResources.DataLogCustomPath))
                {
                    _page.CustomPathDlTxt.Focus();
                    _page.CustomPathDlTxt.SelectAll();
                    e.Cancel = true;
                    return;
                }
                if (_page.CustomPathRcTxt.Visible && !Validate(_page.CustomPathRcTxt.Text, PreferencesDialogResources.RecipeCustomPath))
                {
                    _page.CustomPathRcTxt.Focus();
                    _page.CustomPathRcTxt.SelectAll();
                    e.Cancel = true;
                    return;
                }
                string strErrorMessage = null;
                // Timeout examples: "" gives the empty message; "abc" or a number too large for
                // int gives the invalid-value message; "299" or "15001" gives the range message.
                // "300" and "15000" pass because both bounds are inclusive.
                if (_page.timeoutTxt.Text.Equals(string.Empty))
                {
                    strErrorMessage = PreferencesDialogResources.CommunicationTimeoutEmptyMessage;
                }
                else
                {
                    int communicationTimeout = 0;
                    if (int.TryParse(_page.timeoutTxt.Text, out communicationTimeout))
                    {
                        if (communicationTimeout < _communicationTimeoutMinRange || communicationTimeout > _communicationTimeoutMaxRange)
                        {
                            strErrorMessage = PreferencesDialogResources.CommunicationTimeoutRangeMessage;
                        }
                    }
                    else
                    {
                        strErrorMessage = PreferencesDialogResources.CommunicationTimeoutInvalidValue;
                    }
                }
                if (!string.IsNullOrEmpty(strErrorMessage))
                {
                    // Cancel is set before the message box, so the page stays open whatever the
                    // box returns.
                    e.Cancel = true;
                    ShowTimeOutErrorMessage(strErrorMessage);
                    return;
                }
            }
        }

        /// <summary>
        /// OnApply fires when user hits OK button in the Preferences Dialog
        /// </summary>
        /// <param Name="e">Argument for OnApply event		</param>
        protected override void OnApply(PageApplyEventArgs e)
        {
            // Each setting is written only when the control differs from the property, so
            // unchanged values do not reach AppRegUtils. _page is read without a null check here.
            // Folder paths compare case-insensitively, so changing "C:\Work" to "c:\work" writes
            // nothing.
            if (!(DefaultProjectFolder.Equals(_page.DefaultFolderTextBox.Text, StringComparison.OrdinalIgnoreCase)))
            {
                DefaultProjectFolder = _page.DefaultFolderTextBox.Text;
            }

            // Index 0 of each two-way combo means true (latest revision, show, upload to project);
            // any other index, including -1 for no selection, means false.
            var isLatest = _page.FirmwareRevisionCmb.SelectedIndex == 0;

            if (LatestFirmwareRevision != isLatest)
            {
                LatestFirmwareRevision = isLatest;
            }

            int communicationTimeout = 0;
            // Text that does not parse leaves the stored timeout as it is; OnDeactivate normally
            // stops such text before apply.
            if (int.TryParse(_page.timeoutTxt.Text, out communicationTimeout))
            {
                if (CommunicationTimeout != communicationTimeout)
                {
                    CommunicationTimeout = communicationTimeout;
                }
            }

            var showStartPage = _page.QuickTipsCmb.SelectedIndex == 0;

            if (ShowStartPage != showStartPage)
            {
                ShowStartPage = showStartPage;
            }

            // Save Preferences settings Datalog Files Hierarchy
            if (_page.UploadHierarchyDlCmb.SelectedIndex != DatalogFolderHierarchyStructure)
            {
                // The combo index is stored directly as the hierarchy enum value, so the combo's
                // item order must match the enum's values.
                DatalogFolderHierarchyStructure = _page.UploadHierarchyDlCmb.SelectedIndex;
            }

            // Save Preferences settings DataLog UploadToProject
            var uploadToProjectOptionDL = _page.UploadProjectDlCmb.SelectedIndex == 0;

            if (UploadDatalogFilesToProject != uploadToProjectOptionDL)
            {
                UploadDatalogFilesToProject = uploadToProjectOptionDL;
            }

            // Save Preferences settings DataLog Path
            if (!(DatalogFolderPath.Equals(_page.CustomPathDlTxt.Text, StringComparison.OrdinalIgnoreCase)))
            {
                // DatalogFolderPath and RecipeFolderPath are written even while their text boxes
                // are hidden, since only OnDeactivate checks Visible.
                DatalogFolderPath = _page.CustomPathDlTxt.Text;
            }

            // Save Preferences settings Recipe UploadToProject
            var uploadToProjectOptionRc = _page.UploadProjectRcCmb.SelectedIndex == 0;

            if (UploadReceipeFilesToProject != uploadToProjectOptionRc)
            {
                UploadReceipeFilesToProject = uploadToProjectOptionRc;
            }

            // Save Preferences settings Recipe Path
            if (!(RecipeFolderPath.Equals(_page.CustomPathRcTxt.Text, StringComparison.OrdinalIgnoreCase)))
            {
                RecipeFolderPath = _page.CustomPathRcTxt.Text;
            }

            var showDeviceGraphics = _page.DeviceGraphicsCmb.SelectedIndex == 0;

            if (ShowDeviceGraphics != showDeviceGraphics)
            {
                ShowDeviceGraphics = showDeviceGraphics;
            }

            if (AutomaticReferenceUpdate != _page.EnableAutoRenameChkBox.Checked)
            {
                // The checkbox maps straight to the flag, which has no AppRegUtils store.
                AutomaticReferenceUpdate = _page.EnableAutoRenameChkBox.Checked;
            }
            // Called last, so the base class sees every property already updated.
            base.OnApply(e);
        }
            
            #region ICustomTypeDescriptor Members

        public String GetClassName()
        {
            // Each descriptor query passes true for noCustomTypeDesc, so TypeDescriptor reads this
            // type's own metadata instead of calling back into this ICustomTypeDescriptor
            // implementation, which would recurse.
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public String GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Built once and then shared by both GetProperties overloads, so the attribute filter
        /// passed on the first call decides the set that every later call returns, whatever filter
        /// it passes.
        /// </summary>
        PropertyDescriptorCollection localizedProps;
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            if (localizedProps == null)
            {
                PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this, attributes, true);
                localizedProps = new PropertyDescriptorCollection(null);
                foreach (PropertyDescriptor pd in props)
                {
                    // Properties without a LocalizedProperty attribute are wrapped too; their
                    // wrapper falls back to the original name and description.
                    localizedProps.Add(new LocalizedPropertyDescriptor(pd));
                }
            }
            return localizedProps;
        }

        public PropertyDescriptorCollection GetProperties()
        {
            if (localizedProps == null)
            {
                PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this, true);
                localizedProps = new PropertyDescriptorCollection(null);
                foreach (PropertyDescriptor pd in props)
                {
                    localizedProps.Add(new LocalizedPropertyDescriptor(pd));
                }
            }
            return localizedProps;
        }

        public Object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every wrapped descriptor reads and writes its values on this page.
            return this;
        }

        #endregion

    }
}
