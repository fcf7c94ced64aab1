/*
 * Handles a resource's password protection, the cleanup of its build outputs, its XML file export
 * and import, and a few path and version helpers. ChangePassword and ValidatePassword show a modal
 * password dialog again and again until the stored password check passes or the user stops, and
 * they keep the _locked flag, which IsLocked combines with IsPasswordProtected. ChangePassword
 * also writes the new password field to the project database and raises PasswordChanging before
 * the change and PasswordChanged after it. Clean deletes output files that match name patterns in
 * the resource folder, removes 61499 binding variables and groups, and then cleans each POU.
 * Serialize and Deserialize work out a file path and pass the data through XResource; any error
 * goes to the UI shell and is not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Xml.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Vsc;
using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.DataAccess;
using ZalveLia.ObviFen.DataImport.Xml;
using ZalveLia.ObviFen.Dialogs;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Legacy;
using static ZalveLia.ObviFen.ProjectStructure;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.Workbench.Wpf.Controls;
using IOPath = System.IO.Path;
using System.Threading;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Control;
using ZalveLia.Acf.DeviceManagement;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    /// <summary>
    /// Represents an ZalveLia 5 resource.
    /// </summary>
    public partial class Isa5Resource : AcfResource, IIsa5Resource
    {
        #region Interface IIsa5Resource

        /// <summary>
        /// Works in two modes. With a non-null conflicts list it only checks: each user system
        /// variable that has no match on the new target adds a formatted warning, and nothing is
        /// changed. With null it rebinds each variable that has a match and leaves the others bound
        /// as they were. A match is a target variable with the same Name and the same DataType. So
        /// a variable bound to a target variable named "X" of type INT finds the new target's "X"
        /// only if that one is also INT.
        /// </summary>
        private void ChangeTargetUserSystemVariable(IIsa5Target newTarget, List<string> conflicts)
        {
            if (newTarget == null)
            throw new ArgumentNullException("newTarget");

            // Proxies stand in for variables here, so the real resource user system variable is
            // taken from the proxy's Remote whenever the direct cast fails.
            foreach (IAcfVariable variable in UserSystemVariables)
            {
                IIsa5ResourceUserSystemVariable instanceOfUserSystemVar = variable as IIsa5ResourceUserSystemVariable;
                
                if(instanceOfUserSystemVar == null && variable is IIsa5Proxy)
                {
                    instanceOfUserSystemVar = ((IIsa5Proxy)variable).Remote as IIsa5ResourceUserSystemVariable;
                }
                
                if (instanceOfUserSystemVar != null)
                {
                    // FirstOrDefault gives null when nothing on the new target matches. That null
                    // is what the check below turns into a conflict message.
                    IIsa5TargetUserSystemVariable targetVariable = newTarget.UserSystemVariables.FirstOrDefault(i => (i.Name == instanceOfUserSystemVar.TargetVariable.Name && i.DataType == instanceOfUserSystemVar.TargetVariable.DataType));
                    if (conflicts != null)
                    {
                        if (targetVariable == null)
                        {
                            conflicts.Add(string.Format(Globalization.Control.WarningInstanceOfUserSysVaWillBeRemoved, instanceOfUserSystemVar.Name, newTarget.Name));
                        }
                    }
                    else
                    {
                        if (targetVariable != null)
                        {
                            instanceOfUserSystemVar.TargetVariable = targetVariable;
                        }
                    }
                }
            }
        }
        #endregion

        #region ChangePassword

        /// <summary>
        /// Changes the password retrieving it in a dialog box.
        /// </summary>
        public void ChangePassword()
        {
            // The dialog is created again on every pass of the loop. The last instance stays in
            // dlg, so the loop condition can read its Settings.Result.
            Isa5PasswordDialog dlg;
            bool firstIteration = true;
            // Set when the password store throws NotSupportedException. It makes the loop run
            // again and show the check-out error message on the next dialog.
            bool errorToCloseOut = false;
            do
            {
                dlg = new Isa5PasswordDialog();

                dlg.Topmost = true;
                dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                
                // The mode depends on whether a password exists. An empty or null Password asks
                // for a new password; any other value asks for old and new.
                if (!IsPasswordProtected)
                {
                    dlg.Settings.Mode = PasswordModes.NewPassword;
                    dlg.Title = String.Format(Globalization.Password.SetPasswordTitleFormat, Isa5Settings.Current.ShowFullNameInPasswordDialogTitle ? FullName : Name);
                }
                else
                {
                    dlg.Settings.Mode = PasswordModes.ChangePassword;
                    dlg.Title = String.Format(Globalization.Password.ChangePasswordTitleFormat, Isa5Settings.Current.ShowFullNameInPasswordDialogTitle ? FullName : Name);
                }

                // On the first pass no error text is shown. After that, the next dialog shows the
                // check-out error once (the flag is reset here), or the wrong-password text if the
                // last old-password check locked the resource.
                if (!firstIteration)
                {
                    if (errorToCloseOut)
                    {
                        dlg.Settings.WrongPasswordMessage = Globalization.Password.CheckOutError;
                        errorToCloseOut = false;
                    }
                    else
                    {
                        if (IsLocked)
                        {
                            dlg.Settings.WrongPasswordMessage = Globalization.Password.WrongPassword;
                        }
                    }
                    dlg.Settings.IsShowingWrongPasswordMessage = true;
                }

                // Work is done only when the dialog returns true and reports Ok. In any other case
                // firstIteration stays true, and the loop condition ends the method unless the
                // result is Ok.
                if (dlg.ShowDialog() == true)
                {
                    if (dlg.Settings.Result == PasswordResult.Ok)
                    {
                        // Accepts the entry when there is no password yet and no old password was
                        // given. Otherwise the stored Password is decrypted and must equal the old
                        // password the user typed. The stored value is therefore kept encrypted,
                        // which is also why ValidatePassword encrypts its input before comparing.
                        if ((!IsPasswordProtected && dlg.Settings.OldPassword == null) ||
                            Isa5PasswordEncryption.DecryptPassword(Password.ToCharArray()).Equals(dlg.Settings.OldPassword))
                        {
                            NotifyPasswordChanging();
                            
                            // The enclosing library supplies the database connection below. When
                            // it is null, only the in-memory Password and lock state change.
                            Isa5Library isa5lib = AcfUtility.SearchInParent<Isa5Library>(this);

                            // A row still in the Added state is not saved yet. The user must agree
                            // to save the project structure, and the whole library is then saved
                            // before the single-field password update. Answering No leaves the
                            // method with the password unchanged, even though PasswordChanging has
                            // already been raised.
                            if (_row.RowState == DataRowState.Added)
                            {
                                var messageBoxResult = System.Windows.Forms.MessageBox.Show(Globalization.Control.WarningMsgProjectStructureChanged,
                                    Name, 
                                    MessageBoxButtons.YesNo, 
                                    MessageBoxIcon.Warning, 
                                    MessageBoxDefaultButton.Button1);

                                if (messageBoxResult == DialogResult.No)
                                {
                                    return;
                                }

                                if (isa5lib != null)
                                {
                                    isa5lib.Save();
                                }
                            }

                            // Recorded before Password is assigned. Assigning it marks the row as
                            // changed, and this value tells whether that mark should be cleared
                            // afterwards.
                            DataRowState rowOriginalState = _row.RowState;
                            try
                            {
                                this.Password = dlg.Settings.Password;
                                // Clearing the lock here, together with errorToCloseOut staying
                                // false, is what lets the loop end after a successful change.
                                _locked = false;

                                if (isa5lib != null)
                                {
                                    using (ProjectDBConnection connection = new ProjectDBConnection(isa5lib))
                                    {
                                        // Writes only the Password column to the database, so
                                        // other pending edits on the row are not saved.
                                        connection.UpdateFieldOnly(_row, "Password");

                                        // If the row had no pending changes before, AcceptChanges
                                        // brings it back to Unchanged, so the password write alone
                                        // does not leave the row marked Modified.
                                        if (rowOriginalState == DataRowState.Unchanged)
                                        {
                                            _row.AcceptChanges();
                                        }
                                    }
                                }
                                NotifyPasswordChanged();
                            }

                            // A Resource password under version control cannot be edited before check-in the version control.
                            catch (NotSupportedException)
                            {
                                // Setting the flag makes the loop show the dialog again with the
                                // check-out error. PasswordChanged is not raised in this case.
                                errorToCloseOut = true;
                            }
                        }
                        else
                        {
                            // A wrong old password locks the resource. With a password in place
                            // IsLocked becomes true, and that keeps the loop asking.
                            this._locked = true;

                            string text = Globalization.DeviceManagement.PasswordError;

                            AcfOutputUtility.OutputService.WriteToStatusBar(text);
                            AcfOutputUtility.OutputService.PrintToOutputWindow(text, true);
                        }
                        // Only set after an Ok result, so retry messages appear only after at
                        // least one attempt was actually submitted.
                        firstIteration = false;
                    }
                }
            }
            while ((IsLocked || errorToCloseOut) && dlg.Settings.Result == PasswordResult.Ok);

            return;
        }
        #endregion
        
        #region IsLocked
        /// <summary>
        /// Gets a value indicating whether this instance is locked by its password.
        /// </summary>
        /// <value><c>true</c> if this instance is password protected and locked; otherwise, <c>false</c>.</value>
        public bool IsLocked
        {
            get
            {
                // Without a password the resource is never locked, whatever _locked holds. An
                // internal set can therefore arm the lock in advance, and it only takes effect
                // once a password exists.
                return IsPasswordProtected && _locked;
            }
            internal set
            {
                _locked = value;
            }
        }
        #endregion
        #region IsPasswordProtected
        /// <summary>
        /// Gets a value indicating whether this instance is password protected.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is password protected; otherwise, <c>false</c>.
        /// </value>
        public bool IsPasswordProtected
        {
            get
            {
                // A null or empty Password counts as unprotected. IsLocked and both password
                // methods depend on this test.
                return !string.IsNullOrEmpty(Password);
            }
        }
        #endregion

        #region ValidatePassword

        /// <summary>
        /// Validates the password retrieving it in a dialog box.
        /// </summary>
        public void ValidatePassword()
        {
            // Don't do anything we aren't compelled to.
            if (IsPasswordSuspended || !IsLocked)
            {
                // The dialog is skipped when checking is suspended or the resource is not locked.
                // Since IsLocked needs a password, an unprotected resource never prompts.
                return;
            }

            Isa5PasswordDialog dlg;
            bool firstIteration = true;

            do
            {
                dlg = new Isa5PasswordDialog();
                
                dlg.Topmost = true;
                dlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;

                dlg.Title = String.Format(Globalization.Password.ValidatePasswordTitleFormat, Isa5Settings.Current.ShowFullNameInPasswordDialogTitle ? FullName : Name);
                dlg.Settings.Mode = PasswordModes.EnterPassword;

                // Retries show only the wrong-password text and hide the normal message. The test
                // of IsLocked stops the text from showing once the resource has been unlocked.
                if (!firstIteration && IsLocked)
                {
                    dlg.Settings.WrongPasswordMessage = Globalization.Password.WrongPassword;
                    dlg.Settings.IsShowingWrongPasswordMessage = true;
                    dlg.Settings.IsShowingMessage = false;
                }

                if (dlg.ShowDialog() == true)
                {
                    if (dlg.Settings.Result == PasswordResult.Ok)
                    {
                        // The typed password is encrypted and compared with the stored encrypted
                        // value. A match clears the lock and ends the loop; a mismatch keeps it
                        // locked and the dialog comes back.
                        _locked = !(Password.Equals(Isa5PasswordEncryption.EncryptPassword(dlg.Settings.Password.ToCharArray())));
                    }

                    firstIteration = false;
                }
            }
            while (IsLocked && dlg.Settings.Result == PasswordResult.Ok);

            // Cancelling is reported to callers as an exception and not as a return value. A
            // caller that needs the resource unlocked must catch
            // Isa5PasswordPromptCanceledByUserException to handle the user giving up.
            if (dlg != null && dlg.Settings.Result == PasswordResult.Cancel)
            {
                throw new Isa5PasswordPromptCanceledByUserException();
            }

            return;
        }
        #endregion
        #region Events

        /// <summary>
        /// Occurs when [password changed].
        /// </summary>
        public event EventHandler PasswordChanged
        {
            add
            {
                // Adds the handler without taking a lock. It builds the combined delegate from a
                // snapshot and stores it only if the field still holds that snapshot. If another
                // thread changed the field in between, CompareExchange returns the newer value and
                // the loop tries again with it.
                EventHandler handler = this._onPasswordChanged;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler newHandler = (EventHandler)Delegate.Combine(comparand, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref this._onPasswordChanged, newHandler, comparand);
                }
                while ((object)handler != comparand);
            }
            remove
            {
                // Removes the handler with the same retry loop as add, so no concurrent
                // subscription is lost.
                EventHandler handler = this._onPasswordChanged;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler newHandler = (EventHandler)Delegate.Remove(comparand, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref this._onPasswordChanged, newHandler, comparand);
                }
                while ((object)handler != comparand);
            }
        }

        /// <summary>
        /// Occurs when [password changing].
        /// </summary>
        public event EventHandler PasswordChanging
        {
            add
            {
                // Adds handlers with the same compare-and-swap retry loop as PasswordChanged.
                EventHandler handler = this._onPasswordChanging;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler newHandler = (EventHandler)Delegate.Combine(comparand, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref this._onPasswordChanging, newHandler, comparand);
                }
                while ((object)handler != comparand);
            }
            remove
            {
                // Removes handlers with the same retry loop as add.
                EventHandler handler = this._onPasswordChanging;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler newHandler = (EventHandler)Delegate.Remove(comparand, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref this._onPasswordChanging, newHandler, comparand);
                }
                while ((object)handler != comparand);
            }
        }
        #endregion
        #region IsPasswordSuspended

        /// <summary>
        /// Gets or sets a value indicating whether this instance is resource password's suspended.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is password checking suspended; otherwise, <c>false</c>.
        /// </value>
        public bool IsPasswordSuspended
        {
            // Only ValidatePassword reads this flag. When it is true, prompts are skipped even for
            // a locked resource.
            get;
            set;
        }
        #endregion

        #region Notification methods

        /// <summary>
        /// Called by ChangePassword after the old password is confirmed and before any field or
        /// database change, so subscribers still see the old state.
        /// </summary>
        private void NotifyPasswordChanging()
        {
            if (_onPasswordChanging != null)
            {
                _onPasswordChanging(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raised only after the new password has been assigned and, when a library exists, written
        /// to the database.
        /// </summary>
        private void NotifyPasswordChanged()
        {
            if (_onPasswordChanged != null)
            {
                _onPasswordChanged(this, new EventArgs());
            }
        }
        #endregion
        
        #region Clean
        /// <summary>
        /// Cleans ZalveLia-5 resource outputs.
        /// </summary>
        /// <param name="cleanOptions">Specifies how to clean the element.</param>
        /// <param name="cleanResults">Collection of elements cleaned.</param>
        public void Clean(Isa5CleanOptions cleanOptions, ICollection<Isa5CleanResult> cleanResults = null)
        {
            // Resources that are not part of the project hierarchy, or that have no name, are
            // skipped and leave no entry in cleanResults.
            if (!this.IsInProjectHierarchy() || string.IsNullOrEmpty(this.Name))
            {
                return;
            }

            // The result entry is added to the collection before any work. The collection
            // therefore shows this resource even when nothing was deleted, and the deletion lists
            // below fill it in place.
            Isa5CleanResult cleaned = new Isa5CleanResult(FullName);

            if (cleanResults != null)
                cleanResults.Add(cleaned);

            if (cleanOptions.CleanFiles)
            {
                // The tombstone queue comes from the library only when the options ask for it.
                // Otherwise null is passed, and the deleted files are only listed in cleaned.
                Isa5FileSystemTombstoneQueue fileSystemTomstone = cleanOptions.AddCleanedFileToFileSystemTombstone ? GetServiceFromProvider<Isa5Library>(this).FileSystemTombstone : null;
                // The patterns are relative file names, looked up in the folder that
                // GetResourceFullPath returns.
                FileSystemUtils.DeleteFiles(GetResourceFullPath(), GetOutputAndIntermediateFilePatterns(), false, cleaned.ListOfDeletedFiles, fileSystemTomstone);
            }

            if (cleanOptions.CleanDatabase)
            {
                // Every list is copied with ToList before anything is removed, because the
                // removals below change the collections these queries read from.
                List<Isa5Symbol> symbolsToClean = Isa5Utility.GetVariablesUsedFor61499Bindings(this).Cast<Isa5Symbol>().ToList();

                // Get the binding groups belonging to this cleaned resource, which are used for 61499 bindings. 
                List<IIsa5ExportedBindingGroup> exportedBindingGroupsToClean = ExportedBindingGroups.Where(group => group.IsFor61499).ToList();
                List<IIsa5ImportedBindingGroup> importedBindingGroupsToClean = this.ImportedBindingGroups.Where(group => group.IsFor61499).ToList();

                // Remove symbols from database.
                foreach (Isa5Symbol variable in symbolsToClean)
                {
                    cleaned.ListOfDeleted61499Variables.Add(variable.FullName);

                    // A symbol with no parent, or one whose parent holds no variable collection,
                    // is logged as an assertion and skipped. Its name is still in the deleted
                    // list.
                    if (variable.Parent == null)
                    {
                        Isa5Logger.AssertAndLogError("Expecting a parent.");
                    }
                    else
                    {
                        IAcfVariableCollectionProvider variableCollectionProvider = variable.Parent as IAcfVariableCollectionProvider;

                        if (variableCollectionProvider == null)
                        {
                            Isa5Logger.AssertAndLogError("Expecting parent to be a variable collection provider.");
                        }
                        else
                        {
                            // The symbol is removed through its proxy, because the parent's
                            // binding list holds proxies and not the symbols themselves.
                            variableCollectionProvider.Variables.BindingList.Remove(variable.GetProxy());
                        }
                    }
                }

                foreach (IIsa5ExportedBindingGroup exportedBindingGroup in exportedBindingGroupsToClean)
                {
                    // Groups are recorded by their numeric id, formatted with the invariant
                    // culture so the text does not depend on the current locale.
                    cleaned.ListOfDeleted61499BindingProducingGroups.Add(exportedBindingGroup.GroupId.ToString(CultureInfo.InvariantCulture));

                    if (exportedBindingGroup.Parent == null)
                    {
                        Isa5Logger.AssertAndLogError("Expecting a parent.");
                    }
                    else
                    {
                        ((Isa5Resource)exportedBindingGroup.Parent).ExportedBindingGroups.BindingList.Remove(exportedBindingGroup);
                    }
                }

                foreach (IIsa5ImportedBindingGroup group in importedBindingGroupsToClean)
                {
                    // Consuming groups are handled the same way as producing ones: recorded by id
                    // and removed from their parent's imported list.
                    cleaned.ListOfDeleted61499BindingConsumingGroups.Add(group.GroupId.ToString(CultureInfo.InvariantCulture));

                    if (group.Parent == null)
                    {
                        Isa5Logger.AssertAndLogError("Expecting a parent.");
                    }
                    else
                    {
                        ((Isa5Resource)group.Parent).ImportedBindingGroups.BindingList.Remove(group);
                    }
                }
            }

            // Clean the POUs.
            foreach (IAcfPou item in Pous)
            {
                ((IIsa5Cleanable)item).Clean(cleanOptions, cleanResults);
            }
        }

        /// <summary>
        /// Gets the list of resource output files patterns.
        /// </summary>
        /// <returns>The list of resource output files patterns.</returns>
        private IEnumerable<string> GetOutputAndIntermediateFilePatterns()
        {
            // The patterns are produced lazily. Most begin with the resource name, so for a
            // resource named R the first one is "R.ain". The rest are fixed names shared by every
            // resource, and some contain wildcard characters for DeleteFiles.
            yield return Name + ".ain";
            yield return Name + ".err";
            yield return Name + ".icp";
            yield return Name + ".brw";
            yield return Name + "_Conf.xtc";
            yield return Name + "_Conf.ttc";
            yield return Name + "_Conf.xcc";
            yield return Name + "_Conf.tcc";
            yield return Name + "_Conf.xws";
            yield return Name + "_Conf.tws";
            yield return Name + "_Constants.xtc";
            yield return Name + "_Constants.ttc";
            yield return Name + "_Constants.xcc";
            yield return Name + "_Constants.tcc";
            yield return Name + "_Constants.xws";
            yield return Name + "_Constants.tws";
            yield return Name + "_DwlOrder.xtc";
            yield return Name + "_DwlOrder.ttc";
            yield return Name + "_DwlOrder.xcc";
            yield return Name + "_DwlOrder.tcc";
            yield return Name + "_DwlOrder.xws";
            yield return Name + "_DwlOrder.tws";
            yield return Name + "_MdfUpdate.xtc";
            yield return Name + "_MdfUpdate.ttc";
            yield return Name + "_MdfUpdate.xcc";
            yield return Name + "_MdfUpdate.tcc";
            yield return Name + "_MdfUpdate.xws";
            yield return Name + "_MdfUpdate.tws";
            yield return Name + "_SymbolsComplement.ttc";
            yield return Name + "_SymbolsComplement.tws";
            yield return Name + "_Dwl.txt";
            yield return Name + "_TC.map";
            yield return Name + "_WS.map";
            // Download order file.
            yield return "DwlOrder.txt";
            yield return "Binding.rtc";
            yield return "Binding.rcc";
            yield return "Binding.rws";
            yield return "CnvFct.rtc";
            yield return "CnvFct.rcc";
            yield return "CnvFct.rws";
            yield return "Header.rtc";
            yield return "Header.rcc";
            yield return "Header.rws";
            yield return "GlobalVariable.rtc";
            yield return "GlobalVariable.rcc";
            yield return "GlobalVariable.rws";
            yield return "Hierarchy.rtc";
            yield return "Hierarchy.rcc";
            yield return "Hierarchy.rws";
            yield return "IO.rtc";
            yield return "IO.rcc";
            yield return "IO.rws";
            yield return "Appli.c";
            yield return "Appli.h";
            yield return "Compile.ict";
            yield return "Compile.ics";
            yield return "DefProg.cnf";
            yield return "FBS_INPUTS_ASSIGNATION.ipa";
            yield return "IDS???03";
            yield return "ResPar.cnf";
            yield return "Compile.ini";
            yield return "MdfConf*.txt";
            yield return Name + "_LinkInfo*.mtc";
            yield return Name + "_MdfLinkReport*.mtc";
            yield return Name + "_SymbolsDebug*.xtc";
            yield return Name + "_SymbolsDebug*.ttc";
            yield return Name + "_SymbolsDebug*.xcc";
            yield return Name + "_SymbolsDebug*.tcc";
            yield return Name + "_SymbolsDebug*.xws";
            yield return Name + "_SymbolsDebug*.tws";
            yield return Name + "_SymbolsTarget*.xtc";
            yield return Name + "_SymbolsTarget*.ttc";
            yield return Name + "_SymbolsTarget*.xcc";
            yield return Name + "_SymbolsTarget*.tcc";
            yield return Name + "_SymbolsTarget*.xws";
            yield return Name + "_SymbolsTarget*.tws";
        }
        #endregion

        #region Serialization

        #region FileDefaultExtension

        /// <summary>
        ///  Gets the default filename's extension for that part.
        /// </summary>
        /// <returns>a string.</returns>
        public override string FileDefaultExtension
        {
            get
            {
                // Used with FileDefaultName by Serialize and GetExportXmlPath to form the
                // resource's file name, for example "Res1.isaxml" for a resource named Res1.
                return ".isaxml";
            }
        }
        #endregion
        #region DefaultFileName

        /// <summary>
        /// Gets the default filename without extensions for that part.
        /// </summary>
        /// <returns>a string.</returns>
        public override string FileDefaultName
        {
            get
            {
                // The resource name is the file name, so renaming the resource changes the path
                // that Serialize and GetExportXmlPath build.
                return Name;
            }
        }

        #endregion

        /// <summary>
        /// Gets the folder path of this instance.
        /// </summary>
        /// <returns>
        /// Returns the folder path, or an empty string if it cannot be determined.
        /// </returns>
        public virtual string GetResourceFullPath()
        {
            // Stays empty unless the resource sits directly under a configuration that sits
            // directly under a library.
            string esmaFilePath = string.Empty;

            IIsa5Library library = Parent.Parent as IIsa5Library;
            IIsa5Configuration configuration = Parent as IIsa5Configuration;

            if (library != null && configuration != null)
            {
                // The library's legacy file gives the base folder. For example, a library file at
                // C:\P\Lib.isaprj with configuration Conf1 and resource Res1 gives
                // C:\P\Conf1\Res1.
                FileSystemInfo ext = library.GetFileSystemPath(AcfFileSystemBindingKind.Legacy);
                if (ext != null)
                {
                    string isaprjPath = IOPath.GetDirectoryName(ext.FullName);
                    if (isaprjPath != null)
                    {
                        string confPath = IOPath.Combine(isaprjPath, configuration.Name);
                        esmaFilePath = IOPath.Combine(confPath, Name);
                    }
                }
            }

            return esmaFilePath;
        }

        [SuppressMessage("Microsoft.Design", "CA1031")]
        public override void Serialize(IAcfCorePortArguments options)
        {
            // There are three ways to get the target path. An empty FilePath uses the resource
            // folder plus the default name. A path without an extension counts as a folder, so
            // D:\Out becomes D:\Out\Res1.isaxml. A path with an extension, such as
            // D:\Out\x.isaxml, is used as it is.
            string filePath = options.FilePath;

            if (string.IsNullOrEmpty(options.FilePath))
            {
                string esmaFilePath = GetResourceFullPath();

                filePath = esmaFilePath + @"\" + FileDefaultName + FileDefaultExtension;
            }
            else
            {
                string fileName = IOPath.GetFileName(options.FilePath);
                string fileNameWithoutExtension = IOPath.GetFileNameWithoutExtension(options.FilePath);
                if (string.IsNullOrEmpty(fileName) || fileNameWithoutExtension == fileName)
                {
                    filePath = options.FilePath + @"\" + FileDefaultName + FileDefaultExtension;
                }
                else
                {
                    filePath = options.FilePath;
                }
            }

            // Creates any missing folder and an empty file before the export. This way the path
            // exists when ExportOptions is built from it and when the document is saved.
            if (!File.Exists(filePath))
            {
                string directory = IOPath.GetDirectoryName(filePath);
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                File.Create(filePath).Close();
            }
 
            ExportOptions exportOptions = new ExportOptions(filePath, options);

            // Any error is reported to the UI shell and written into exportOptions, and it is not
            // thrown again. Callers have to read the options to find out whether the export
            // failed.
            try
            {
                XResource xResourcr = new XResource();
                xResourcr.Export(this, exportOptions);

                XDocument xmlDoc = new XDocument();
                xmlDoc.Add(xResourcr.Element);
                xmlDoc.Save(filePath);
            }
            catch (Exception e)
            {
                // This path asks this element for the UI shell, while Deserialize asks the global
                // shell object.
                IAcfUIShell uIshell = (IAcfUIShell)GetService(typeof(SAcfUIShell));
                uIshell.ReportError(String.Empty, e, GetType(), String.Empty);
                exportOptions.WriteException(e);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031")]
        public override void Deserialize(IAcfCorePortArguments options)
        {
            ImportOptions importOption = new ImportOptions(options.FilePath, options);

            try
            {
                // A missing or zero-length file is recorded in MissingFiles and Messages, and the
                // method returns without importing, so the resource keeps its current contents.
                if (!File.Exists(options.FilePath) || new FileInfo(options.FilePath).Length == 0)
                {
                    importOption.MissingFiles.Add(options.FilePath);
                    importOption.Messages.Add(String.Format("Missing File : {0}", options.FilePath));
                    return;
                }
                XDocument xmlDoc = XDocument.Load(options.FilePath);
                XResource xml = new XResource();
                xml.Element = xmlDoc.Root;
                // XResource reads the root element into this resource. Read and import errors are
                // caught below and recorded like export errors.
                xml.Import(this, importOption);
            }
            catch (Exception e)
            {
                IAcfUIShell uIshell = (IAcfUIShell)((IServiceProvider)AcfShell.Shell).GetService(typeof(SAcfUIShell));
                uIshell.ReportError(String.Empty, e, GetType(), String.Empty);
                importOption.WriteException(e);
            }
        }
        #endregion
        #region Properties

        /// <summary>
        /// Updates the resource compile version.
        /// </summary>
        public void UpdateCompileVersion()
        {
            // The value -1 means no database value was read. In that case NumVersionCompil keeps
            // its current value.
            int newNumVersionCompil = -1;

            DateTime compileDate = GetLastCompilationDate();
            // The database is queried only when the last compilation date is newer than the date
            // of the last query, so repeated calls without a new compilation cost nothing.
            if (lastCompilationVersionUpdateDate < compileDate)
            {
                if (Library != null)
                {
                    using (ProjectDBConnection dbConn = new ProjectDBConnection(Library as Isa5Library))
                    {
                        using (OleDbCommand command = new OleDbCommand("SELECT NumVersionCompil FROM Resources WHERE RefResource=?", dbConn.Mdb))
                        {
                            command.Parameters.AddWithValue("RefResource", _row.RefResource);

                            object value = null;
                            try
                            {
                                // A failed query is ignored and leaves value null, so no new
                                // version number is stored.
                                value = command.ExecuteScalar();
                            }
                            catch (OleDbException)
                            { }

                            newNumVersionCompil = (value != null) ? Convert.ToInt32(value, CultureInfo.InvariantCulture) : Convert.ToInt32(-1, CultureInfo.InvariantCulture);
                            // The date is recorded even when the query failed or found no row, so
                            // the next try waits for a newer compilation. If there is no Library,
                            // this line is never reached and the next call queries again.
                            lastCompilationVersionUpdateDate = compileDate;
                        }
                    }
                }
            }

            if (newNumVersionCompil != -1)
            {
                NumVersionCompil = newNumVersionCompil;
            }
        }

        /// <summary>
        /// Get FileInfo of Source control binding for the part.
        /// </summary>
        public FileInfo FileInfo
        {
            get
            {
                // Comes from the resource's source-control file binding and not from the paths
                // built in this file.
                return this.GetSourceControlFileInfo();
            }
        }
        #endregion

        #region Helper methods

        /// <summary>
        /// Returns the XML export path of the resource, inside its configuration folder.
        /// </summary>
        /// <returns>
        /// The XML export path, or an empty string if it cannot be determined.
        /// </returns>
        public override string GetExportXmlPath()
        {
            //No file name denied.
            if (string.IsNullOrEmpty(FileDefaultName))
                return string.Empty;

            // The path is built from the library's moniker folder plus the configuration's and the
            // resource's default names. For example, moniker C:\P\Lib.x with configuration Conf1
            // and resource Res1 gives C:\P\Conf1\Res1\Res1.isaxml.
            IAcfElement parentElement = GetParentElement<IAcfConfiguration>();
            if (parentElement != null && parentElement is IAcfCorePort && Library != null && Library.Moniker != null)
            {
                string libraryPath = IOPath.GetDirectoryName(Library.Moniker);
                string configurationPath = IOPath.Combine(libraryPath, ((IAcfCorePort)parentElement).FileDefaultName);
                string resourcePath = IOPath.Combine(configurationPath, this.FileDefaultName);
                return IOPath.Combine(resourcePath, this.FileDefaultName) + this.FileDefaultExtension;
            }
            else
                AcfVscLogger.Log("GetExportXmlPath of Resource is Null.", AcfVscLogger.LogLevel.Warning);
            // Reached when there is no configuration parent, the parent is not a core port, or
            // there is no library moniker. A warning is logged in that case.
            return "";
        }
        #endregion
    }
}
