/*
 * Implements the password, cleaning, module-information and XML import/export behaviour of an
 * Isa5Library. Password state lives in Password and Locked: IsPasswordProtected counts a non-empty
 * Password as protection unless it equals the encrypted automatic password, and IsLocked combines
 * that with Locked. ChangePassword and both ValidatePassword paths reopen a fresh
 * Isa5PasswordDialog in a loop, updating Locked after each attempt, until the entry is accepted or
 * the user stops confirming with OK. Clean deletes build output beside the Moniker file and then
 * cleans each configuration, while Serialize and Deserialize map the library to and from an XML
 * file through XProject, reporting failures to the UI shell instead of throwing.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using Timer = System.Timers.Timer;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.ObviFen;

using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.Core.Authoring.Vsc;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Vsc;

using ZalveLia.ObviFen.Dialogs;
using ZalveLia.Workbench.Wpf.Controls;
using ZalveLia.Workbench;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.DataImport.Xml;
using ZalveLia.ObviFen.Legacy;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.Acf.Core.Rights;
using log4net;
using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Globalization;
using static ZalveLia.Acf.AcfOutputUtility;

#endregion

namespace ZalveLia.ObviFen.Control.Iec61131
{
    public partial class Isa5Library : AcfLibrary, IIsa5Library, IIsa5TypedElementCollectionProvider, IAcfModuleInfo
    {
        #region <Public Methods>

        /// <summary>
        /// Resets or refreshes every data type reference selected by the predicate, in this order:
        /// array definitions whose element type matches, then structure definitions, then Isa5
        /// configurations. Only Isa5DefinitionType instances and Isa5Configuration instances are
        /// visited, so other implementations are silently skipped.
        /// </summary>
        void IIsa5TypedElementCollectionProvider.UpdateDataTypeReferences(Predicate<IAcfDataType> predicate)
        {
            // update ArrayType.ElementDataType if the newDecl contains the data type
            var arrayTypes =
                (from dataType in this.DataTypes
                where dataType.StandardDataType == AcfStandardDataType.Array
                select dataType).OfType<Isa5DefinitionType>();
            // The predicate is applied to the element type of each array, not to the array itself;
            // for example, an array of a deleted struct matches when the predicate matches that
            // struct.
            var matchingArrayTypes =
                from arrayType in arrayTypes
                where predicate.Invoke(arrayType.ElementDataType)
                select arrayType;
            foreach (var item in matchingArrayTypes)
            {
                // A matching array loses its element type reference and falls back to its initial
                // element type.
                item.SetElementDataTypeToInitialValue();
            }

            // update struct types
            var structTypes =
                (from dataType in this.DataTypes
                where dataType.StandardDataType == AcfStandardDataType.Structure
                select dataType).OfType<Isa5DefinitionType>();
            foreach (var item in structTypes)
            {
                // Structures decide per member which references match, so the predicate is passed
                // through instead of being evaluated here.
                item.UpdateDataTypeReferences(predicate);
            }

            // update configuration
            foreach (var configuration in this.Configurations.OfType<Isa5Configuration>())
            {
                // Configurations receive the same predicate so that variables declared there
                // follow the same rule as the library's own types.
                configuration.UpdateDataTypeReferences(predicate);
            }
        }

        /// <summary>
        /// Shows the set or change password dialog and repeats it while the library stays locked or
        /// the store failed, as long as the user keeps confirming with OK. Answering No to the
        /// structure warning returns at once and leaves Password and Locked untouched.
        /// </summary>
        public void ChangePassword()
        {
            Isa5PasswordDialog _passwordWindow;
            // firstRun suppresses the error banner on the first dialog; changeFailed carries a
            // failed store into the next pass so that pass shows the check-out error.
            bool firstRun = true;
            bool changeFailed = false;

            do
            {
                // A new dialog is built on every pass because a shown window cannot be shown
                // again.
                _passwordWindow = new Isa5PasswordDialog 
                { 
                    Topmost = true,
                    WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen,
                };

                // An unprotected library only asks for a new password (Set), while a protected one
                // also asks for the old one (Change).
                _passwordWindow.Settings.Mode = !this.IsPasswordProtected
                    ? PasswordModes.Set
                    : PasswordModes.Change;

                if (_passwordWindow.Settings.Mode == PasswordModes.Set)
                {
                    // The title shows either the full name or the short name, depending on the
                    // current Isa5Settings flag.
                    _passwordWindow.Title = string.Format(ZalveLia.ObviFen.Globalization.Password.SetPasswordTitleFormat, Isa5Settings.Current.ShowFullNameInPasswordDialogTitle ? base.FullName : base.Name);
                }
                else
                {
                    _passwordWindow.Title = string.Format(ZalveLia.ObviFen.Globalization.Password.ChangePasswordTitleFormat, Isa5Settings.Current.ShowFullNameInPasswordDialogTitle ? base.FullName : base.Name);
                }

                // On a repeat, a failed store takes precedence over a wrong password; changeFailed
                // is cleared here so only a new failure in this pass keeps the loop running.
                if (!firstRun)
                {
                    if (changeFailed)
                    {
                        _passwordWindow.Settings.WrongPasswordMessage = ZalveLia.ObviFen.Globalization.Password.CheckOutError;
                        changeFailed = false;
                    }
                    else if (this.IsLocked)
                    {
                        _passwordWindow.Settings.WrongPasswordMessage = ZalveLia.ObviFen.Globalization.Password.WrongPassword;
                    }
                    _passwordWindow.Settings.IsShowingWrongPasswordMessage = true;
                }

                // A dialog closed without a true result skips all checks, and the loop condition
                // then decides from the dialog's Result whether to ask again.
                if (_passwordWindow.ShowDialog() == true)
                {
                    if (_passwordWindow.Settings.Result == PasswordResult.OK)
                    {
                        string oldPassword = _passwordWindow.Settings.OldPassword;
                        string newPassword = _passwordWindow.Settings.Password;

                        // The old password is accepted if the library has no protection and no old
                        // password was entered, or if it equals the decrypted stored Password.
                        if ((!this.IsPasswordProtected && _passwordWindow.Settings.OldPassword == null)
                            || Isa5PasswordEncryption.DecryptPassword(this.Password.ToCharArray()).Equals(oldPassword))
                        {   
                            // The change must be confirmed against the structure-change warning
                            // before anything is written.
                            System.Windows.Forms.DialogResult StatusFlag = System.Windows.Forms.MessageBox.Show(ZalveLia.ObviFen.Globalization.Control.WarningMsgProjectStructureChanged,
                               base.Name, System.Windows.Forms.MessageBoxButtons.YesNo,
                                    System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                            if (StatusFlag == System.Windows.Forms.DialogResult.No)
                            {
                                return;
                            }
                            try
                            {
                                // Unlocking comes before the new password is stored; if storing
                                // throws NotSupportedException, changeFailed reopens the dialog
                                // with the check-out error.
                                this.Locked = false;
                                this.Password = newPassword;
                            }
                            catch (NotSupportedException)
                            {
                                changeFailed = true;
                            }
                        }
                        else
                        {
                            // A wrong old password relocks the library, so the loop asks again
                            // while it is protected, and the error goes to both the status bar and
                            // the output window.
                            this.Locked = true;
                            string statusMessage = ZalveLia.ObviFen.Globalization.DeviceManagement.PasswordError;                          
                            OutputService.WriteToStatusBar(statusMessage);
                            OutputService.PrintToOutputWindow(statusMessage, true);
                        }
                    }

                }
                firstRun = false;
            }while ((this.IsLocked || changeFailed) && _passwordWindow.Settings.Result == PasswordResult.OK);
            
        }

        /// <summary>
        /// True only when a real password is in place and Locked is set; Locked on its own has no
        /// effect on an unprotected library.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                return this.IsPasswordProtected && Locked;
            }
            internal set
            {
                this.Locked = value;
            }
        }

        /// <summary>
        /// Protection needs a non-empty Password that differs from the encrypted automatic
        /// password; when the automatic password is empty, any non-empty Password counts. For
        /// example, a library whose Password equals EncryptPassword(AutomaticPassword) reports
        /// false.
        /// </summary>
        public bool IsPasswordProtected
        {
            get
            {
                bool isProtected = false;

                if (!string.IsNullOrEmpty(this.Password))
                {
                    if (string.IsNullOrEmpty(ZalveLia.ObviFen.Legacy.Isa5PasswordEncryption.AutomaticPassword)
                        || this.Password != ZalveLia.ObviFen.Legacy.Isa5PasswordEncryption.EncryptPassword(ZalveLia.ObviFen.Legacy.Isa5PasswordEncryption.AutomaticPassword.ToCharArray()))
                    {
                        isProtected = true;
                    }
                }

                return isProtected;
            }
        }

        /// <summary>
        /// Asks for the password only when prompting is not suspended and the library is locked;
        /// otherwise it returns without any dialog.
        /// </summary>
        public void ValidatePassword()
        {
            if (this.IsPasswordSuspended || !this.IsLocked)
                return;
            AskPassword();
        }

        // The dialog is asked in a method of its own: Mono loads a method's WPF types when it compiles it.
        private void AskPassword()
        {
            // Loops until the entry matches or the user stops confirming with OK; Cancel ends in
            // Isa5PasswordPromptCanceledByUserException.
            Isa5PasswordDialog _passwordWindow;
            bool firstRun = true;

            do
            {
                _passwordWindow = new Isa5PasswordDialog
                {
                    Topmost = true,
                    WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen,
                    Title = string.Format(ZalveLia.ObviFen.Globalization.Password.ValidatePasswordTitleFormat, Isa5Settings.Current.ShowFullNameInPasswordDialogTitle ? base.FullName : base.Name),
                };
                _passwordWindow.Settings.Mode = PasswordModes.Validate;

                // The wrong-password banner replaces the normal message only on repeats after a
                // failed attempt.
                if (!firstRun && this.IsLocked)
                {
                    _passwordWindow.Settings.WrongPasswordMessage = ZalveLia.ObviFen.Globalization.Password.WrongPassword;
                    _passwordWindow.Settings.IsShowingWrongPasswordMessage = true;
                    _passwordWindow.Settings.IsShowingMessage = false;
                }

                if (_passwordWindow.ShowDialog() == true)
                {
                    if (_passwordWindow.Settings.Result == PasswordResult.OK)
                    {
                        // The entry is encrypted and compared with the stored encrypted Password,
                        // so the stored value is never decrypted here.
                        this.Locked = !this.Password.Equals(ZalveLia.ObviFen.Legacy.Isa5PasswordEncryption.EncryptPassword(_passwordWindow.Settings.Password.ToCharArray()));
                    }
                }

                firstRun = false;
            }while (this.IsLocked && _passwordWindow.Settings.Result == PasswordResult.OK);

            // Only Cancel throws; the dialog is created on every pass, so it is set by the time
            // this check runs.
            if (_passwordWindow != null && _passwordWindow.Settings.Result == PasswordResult.Cancel)
                throw new Isa5PasswordPromptCanceledByUserException();
        }

        /// <summary>
        /// Validates the password entered by the user against the given password.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <exception cref="ZalveLia.ObviFen.Core.Authoring.Isa5PasswordPromptCanceledByUserException">Raised if the user cancels the prompt.</exception>
        public void ValidatePassword(string password)
        {
            // Same loop as AskPassword, but the entry is compared in plain text with the given
            // password instead of with the library's stored one.
            Isa5PasswordDialog _passwordWindow;
            bool firstRun = true;

            do
            {
                _passwordWindow = new Isa5PasswordDialog
                {
                    Topmost = true,
                    WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen,
                    Title = string.Format(ZalveLia.ObviFen.Globalization.Password.ValidatePasswordTitleFormat, Isa5Settings.Current.ShowFullNameInPasswordDialogTitle ? base.FullName : base.Name),
                };
                _passwordWindow.Settings.Mode = PasswordModes.Validate;

                if (!firstRun && this.IsLocked)
                {
                    _passwordWindow.Settings.WrongPasswordMessage = ZalveLia.ObviFen.Globalization.Password.WrongPassword;
                    _passwordWindow.Settings.IsShowingWrongPasswordMessage = true;
                    _passwordWindow.Settings.IsShowingMessage = false;
                }

                if (_passwordWindow.ShowDialog() == true)
                {
                    if (_passwordWindow.Settings.Result == PasswordResult.OK)
                    {
                        // An exact, case-sensitive string match unlocks; any other entry keeps
                        // Locked set, and the loop asks again.
                        this.Locked = !password.Equals(_passwordWindow.Settings.Password);
                    }
                }

                firstRun = false;
            }while (this.IsLocked && _passwordWindow.Settings.Result == PasswordResult.OK);

            if (_passwordWindow != null && _passwordWindow.Settings.Result == PasswordResult.Cancel)
                throw new Isa5PasswordPromptCanceledByUserException();
        }

        /// <summary>
        /// Subscriptions use a compare-and-swap loop: the combined delegate is published only if
        /// the field still holds the delegate it was built from, and otherwise it is rebuilt from
        /// the newer value, so concurrent add and remove calls don't lose handlers.
        /// </summary>
        public event EventHandler PasswordChanged
        {
            add
            {
                EventHandler newHandler;
                EventHandler comparand;
                EventHandler currentHandler = this._onPasswordChanged;
                do
                {
                    comparand = currentHandler;
                    newHandler = (EventHandler)System.Delegate.Combine(comparand, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._onPasswordChanged, newHandler, comparand);
                } while (currentHandler != comparand);
            }
            // Removal uses the same retry loop; removing a handler that was never added leaves the
            // delegate unchanged.
            remove
            {
                EventHandler newHandler;
                EventHandler comparand;
                EventHandler currentHandler = this._onPasswordChanged;
                do
                {
                    comparand = currentHandler;
                    newHandler = (EventHandler)System.Delegate.Remove(comparand, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._onPasswordChanged, newHandler, comparand);
                } while (currentHandler != comparand);
            }
        }

        /// <summary>
        /// Same lock-free add and remove pattern as PasswordChanged, applied to the
        /// _onPasswordChanging field.
        /// </summary>
        public event EventHandler PasswordChanging
        {
            add
            {
                EventHandler newHandler;
                EventHandler comparand;
                EventHandler currentHandler = this._onPasswordChanging;
                do
                {
                    comparand = currentHandler;
                    newHandler = (EventHandler)System.Delegate.Combine(comparand, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._onPasswordChanging, newHandler, comparand);
                } while (currentHandler != comparand);
            }
            remove
            {
                EventHandler newHandler;
                EventHandler comparand;
                EventHandler currentHandler = this._onPasswordChanging;
                do
                {
                    comparand = currentHandler;
                    newHandler = (EventHandler)System.Delegate.Remove(comparand, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._onPasswordChanging, newHandler, comparand);
                } while (currentHandler != comparand);
            }
        }


        /// <summary>
        /// Indicates whether the library password is suspended.
        /// As long as it is <c>true</c>, the password is not queried.
        /// </summary>
        public bool IsPasswordSuspended { get; set; }

        #endregion

        #region <Public Overridable Properties>

        /// <summary>
        /// The module info properties read from _moduleInfo, which must be an AcfModuleInfo, or the
        /// cast throws InvalidCastException.
        /// </summary>
        public virtual string Company
        {
            get
            {
                return ((AcfModuleInfo)_moduleInfo).Company;
            }
        }

        public virtual string Copyright
        {
            get
            {
                return ((AcfModuleInfo)_moduleInfo).Copyright;
            }
        }

        protected override string GetDescriptionCore()
        {
            return ((AcfModuleInfo)_moduleInfo).Description;
        }

        public virtual FileInfo File
        {
            get
            {
                return ((AcfModuleInfo)_moduleInfo).File;
            }
        }

        public virtual Icon Image
        {
            get
            {
                return ((AcfModuleInfo)_moduleInfo).Image;
            }
        }

        public virtual string LicenseKey
        {
            get
            {
                return ((AcfModuleInfo)_moduleInfo).LicenseKey;
            }
        }

        /// <summary>
        /// Product is a constant and does not come from the module info.
        /// </summary>
        public virtual string Product
        {
            get
            {
                return Constants.CAMProductName;
            }
        }

        public virtual string Title
        {
            get
            {
                return ((AcfModuleInfo)_moduleInfo).Title;
            }
        }

        public virtual string Trademark
        {
            get
            {
                return ((AcfModuleInfo)_moduleInfo).Trademark;
            }
        }

        /// <summary>
        /// The explicit interface version is a fixed literal instead of being read from
        /// _moduleInfo.
        /// </summary>
        string IAcfModuleInfo.Version
        {
            get
            {
                return "05.30.27";
            }
        }

        /// <summary>
        /// Cleans the elements in this instance.
        /// </summary>
        /// <param name="cleanOptions">The clean action.</param>
        /// <param name="cleanResults">The clean result.</param>
        public void Clean(Isa5CleanOptions cleanOptions, ICollection<Isa5CleanResult> cleanResults = null)
        {
            //If the element is unnamed or the moniker is empty, nothing is cleaned.
            if (string.IsNullOrEmpty(base.Name) || string.IsNullOrEmpty(this.Moniker))
                return;

            // The result is created and added before any deletion, so callers see an entry for
            // this library even when no file options are set.
            Isa5CleanResult cleanResult = new Isa5CleanResult(base.FullName);

            //Add result of this element to the clean result list
            if (cleanResults != null)
            {
                cleanResults.Add(cleanResult);
            }

            // The setting is read once and passed to the pattern generator, which then leaves out
            // the NetworkConf files.
            var keepNetworkConfFiles = Isa5Settings.Current.KeepProjectNetworkConfFiles;
            //clean file
            if (cleanOptions.CleanFiles)
            {
                //delete file
                ZalveLia.DotNet.Util.FileSystemUtils.DeleteFiles(new FileInfo(this.Moniker).DirectoryName,
                                                                                    GetOutputAndIntermediateFilePatterns(keepNetworkConfFiles), false,
                                                                                    cleanResult.ListOfDeletedFiles,
                                                                                    cleanOptions.AddCleanedFileToFileSystemTombstone ? this.FileSystemTombstone : null);
                //delete sub directory
                ZalveLia.DotNet.Util.FileSystemUtils.DeleteDirectories(new FileInfo(this.Moniker).DirectoryName,
                                                                                    GetOutputAndIntermediateDirectoryPatterns(), false,
                                                                                    tombstone: cleanOptions.AddCleanedFileToFileSystemTombstone ? this.FileSystemTombstone : null);

            }

            //clean configuration
            foreach (IAcfConfiguration configuration in this.Configurations)
            {
                ((IIsa5Cleanable)configuration).Clean(cleanOptions, cleanResults);
            }
        }

        /// <summary>
        /// Lazily yields file patterns relative to the library's directory; the ? wildcards match
        /// single characters, and the DTT entry covers every file in that subfolder.
        /// </summary>
        private IEnumerable<string> GetOutputAndIntermediateFilePatterns(bool keepNetworkConfFiles)
        {
            // Simulator debug files******************************************************************************
            yield return "Conf.mws";
            // This pattern depends on the library's current name; for a library named Lib it
            // yields Lib.err.
            yield return this.Name + ".err";
            yield return "ISP???01";
            yield return "ISP???03";
            yield return "Compile.ic";
            yield return "Conf.mtc";
            yield return System.IO.Path.Combine("DTT", "*.*");
            // Target debug files/output files**********************************************************************
            if (!keepNetworkConfFiles)
            {
                // These nine NetworkConf outputs are deleted only when the
                // KeepProjectNetworkConfFiles setting is off.
                yield return "NetworkConf.rtc";
                yield return "NetworkConf.rcc";
                yield return "NetworkConf.rws";
                yield return "NetworkConf.xws";
                yield return "NetworkConf.tws";
                yield return "NetworkConf.xtc";
                yield return "NetworkConf.ttc";
                yield return "NetworkConf.tcc";
                yield return "NetworkConf.xcc";
            }
        }

        /// <summary>
        /// After its files are removed by the file patterns, the DTT folder itself is deleted
        /// through this directory pattern.
        /// </summary>
        private IEnumerable<string> GetOutputAndIntermediateDirectoryPatterns()
        {
            yield return "DTT";
        }

        /// <summary>
        /// Returns the directory of the source-control file, or an empty string when the library
        /// has no such binding.
        /// </summary>
        public string GetProjectFullPath()
        {
            string fullPath = string.Empty;
            FileSystemInfo fileInfo = this.GetFileSystemPath(AcfFileSystemBindingKind.SourceControl);
            if (fileInfo != null)
            {
                fullPath = Path.GetDirectoryName(fileInfo.FullName);
            }
            return fullPath;
        }

        /// <summary>
        /// Gets a value whether this instance is sharedLibrary.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is sharedLibrary; otherwise, <c>false</c>.
        /// </value>
        public bool IsSharedLibrary
        {
            // True only when LibraryType equals 1; any other value counts as not shared.
            get { return this.LibraryType == 1; }
        }
        
        #endregion

        #region <Internal Methods>

        /// <summary>
        /// Creates the owner collection on first use and adds each owner at most once.
        /// </summary>
        internal void AddLibraryOwner(Isa5Library projectOwner)
        {
            if (LibraryOwners == null)
            {
                LibraryOwners = new AcfCollection<IAcfLibrary>();
            }
            if (!LibraryOwners.Contains(projectOwner))
            {
                LibraryOwners.Add(projectOwner);
            }
        }

        /// <summary>
        /// Does nothing when there is no collection or the owner is not in it.
        /// </summary>
        internal void RemoveLibraryOwner(Isa5Library projectOwner)
        {
            if (LibraryOwners != null && LibraryOwners.Contains(projectOwner))
            {
                LibraryOwners.Remove(projectOwner);
            }
        }
        #endregion

        #region <Private Methods>

        /// <summary>
        /// Raises PasswordChanging with fresh empty EventArgs, only when a handler is attached.
        /// </summary>
        private void NotifyPasswordChanging()
        {
            if (this._onPasswordChanging != null)
                this._onPasswordChanging(this, new EventArgs());
        }

        /// <summary>
        /// Raises PasswordChanged the same way, only when a handler is attached.
        /// </summary>
        private void NotifyPasswordChanged()
        {
            if (this._onPasswordChanged != null)
                this._onPasswordChanged(this, new EventArgs());
        }

        #endregion

        #region <Protected Methods>

        /// <summary>
        /// Syncs the simulator's by-reference input parameter feature with the targets used by the
        /// configurations and reports mixed use once. For example, one target supporting the
        /// feature and one not gives the mixed-mode warning and enables the feature on the
        /// simulator, while only non-supporting targets clear any earlier warning and disable it.
        /// </summary>
        protected void UpdateSimulator()
        {
            bool ifHasSimulator = false;
            bool ifHasOther = false;

            var configurations = this.GetCollectionsItems<Isa5Configuration>();
            foreach (Isa5Configuration configuration in configurations)
            {
                // Configurations whose Info is not an Isa5Target are skipped and count toward
                // neither group.
                Isa5Target target = configuration.Info as Isa5Target;
                if (target != null)
                {
                    //find the ARINPRF feature by name
                    IIsa5TargetFeature aRINPRFFeat = target.TargetFeatures.FirstOrDefault(f => f.Name == Isa5TargetFeatureDefinition.PassageByReferenceInputParams.ToString());
                    if (aRINPRFFeat != null && aRINPRFFeat.IsSupported)
                    {
                        ifHasSimulator = true;
                    }
                    else
                    {
                        ifHasOther = true;
                    }

                    // The scan stops at the first point where both groups have been seen, since
                    // the outcome can no longer change.
                    if (ifHasSimulator)
                    {
                        if (ifHasOther)
                        {
                            // _isPassageByRefMixedMode keeps the warning from being printed again
                            // on every update while the mixed state lasts.
                            if (!_isPassageByRefMixedMode)
                            {
                                OutputService.PrintToOutputWindow(ZalveLia.ObviFen.Globalization.Control.WarningSimulationARINPRFMixedMode, true);
                                _isPassageByRefMixedMode = true;
                            }
                            break;
                        }
                    }
                }
            }

            // With no target configurations at all, the simulator feature and the warning flag
            // stay as they are.
            if (ifHasSimulator || ifHasOther)
            {
                // Only one group is present, so an active mixed-mode warning is cleared with its
                // own message.
                if (ifHasSimulator != ifHasOther)
                {
                    if (_isPassageByRefMixedMode)
                    {
                        OutputService.PrintToOutputWindow(ZalveLia.ObviFen.Globalization.Control.WarningSimulationARINPRFMixedModeClear, true);
                        _isPassageByRefMixedMode = false;
                    }
                }

                //set the simulator ARINPRF feature
                Isa5Target simulatorTarget = this.DeviceInfos.FirstOrDefault(info => info is Isa5Target && ((Isa5Target)info).IsSimulator()) as Isa5Target;
                if (simulatorTarget != null)
                {
                    IIsa5TargetFeature feat = simulatorTarget.TargetFeatures.FirstOrDefault(
                                                                                    f => f.Name == Isa5TargetFeatureDefinition.PassageByReferenceInputParams.ToString());
                    if (feat != null)
                    {
                        // In the mixed case ifHasSimulator is true, so the simulator keeps the
                        // feature enabled.
                        if (ifHasSimulator)
                        {
                            if (!feat.IsSupported)
                            {
                                feat.IsSupported = true;
                            }
                        }
                        else
                        {
                            if (feat.IsSupported)
                            {
                                feat.IsSupported = false;
                            }
                        }
                    }
                }
            }



        }



        #endregion

        #region <IAcfExport>

        /// <summary>
        /// Export file info comes from the source-control binding.
        /// </summary>
        public FileInfo FileInfo
        {
            get
            {
                return this.GetSourceControlFileInfo();
            }

        }

        #region <new extensions>


        /// <summary>
        /// Builds the export path from the directory of the Moniker plus FileDefaultName and
        /// FileDefaultExtension; for example, a Moniker in C:\p and a library named Lib give
        /// C:\p\Lib.isaxml.
        /// </summary>
        public override string GetExportXmlPath()
        {
            string savePath = this.Moniker;

            // An empty string is returned only when there is no Moniker and no parent; a library
            // that has a parent goes on to build a path.
            if (string.IsNullOrEmpty(savePath) && this.Parent == null)
            {
                AcfVscLogger.Log("GetExportXmlPath of Project is Null.", AcfVscLogger.LogLevel.Info);
                return "";
            }

            string fileDirectory = Path.GetDirectoryName(Moniker) ?? string.Empty;
            string path = Path.Combine(fileDirectory, this.FileDefaultName) + this.FileDefaultExtension;

            return path;
        }

        /// <summary>
        /// When the solution service exists and the library has a tree node, special project files
        /// are reported through ProjectSpecialFilesProvider; otherwise the base list is used.
        /// </summary>
        public override IList<IAcfVscInfo> VscInfo
        {
            get
            {
                var solution = GetService(typeof(IAcfSolution)) as IAcfSolution;

                if (solution != null)
                {
                    var node = solution.FindTreeNode(this) as AcfTreeNode;
                    if (node != null)
                    {
                        return new ProjectSpecialFilesProvider(node, this).VscInfo;

                    }
                }
                return base.VscInfo;
            }
        }

        public override string FileDefaultExtension
        {
            get
            {
                return ".isaxml";
            }
        }

        public override string FileDefaultName
        {
            get
            {
                return this.Name;
            }
        }


        /// <summary>
        /// Various XmlSerialize function
        /// </summary>
        /// <param name="options"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031")]
        public override void Serialize(IAcfCorePortArguments options)
        {
            // Resolves the target file: with no FilePath it uses the project directory; a FilePath
            // with no file name or no extension is treated as a directory, for example C:\out
            // giving C:\out\Lib.isaxml, and any other FilePath is used as given.
            string savePath = string.Empty;
            if (string.IsNullOrEmpty(options.FilePath))
            {
                string dir = this.GetProjectFullPath();
                savePath = dir + "\\" + FileDefaultName + FileDefaultExtension;
            }
            else
            {
                string fileName = Path.GetFileName(options.FilePath);
                string dirName = Path.GetFileNameWithoutExtension(options.FilePath);
                if (string.IsNullOrEmpty(fileName) || dirName == fileName)
                {
                    savePath = options.FilePath + "\\" + FileDefaultName + FileDefaultExtension;
                }
                else
                {
                    savePath = options.FilePath;
                }
            }
            // The parent directory is created before export; this runs outside the try, so
            // failures here reach the caller.
            if (!System.IO.File.Exists(savePath))
            {
                string dir = Path.GetDirectoryName(savePath);
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
            }

            ExportOptions exportOptions = new ExportOptions(savePath, options);

            try
            {
                // The library is exported into an XProject element, which becomes the root of a
                // new document that overwrites savePath.
                XProject project = new XProject();
                project.Export(this, exportOptions);

                XDocument xDoc = new XDocument();
                xDoc.Add(project.Element);
                xDoc.Save(savePath);
            }

            //when any exception, will log this information
            catch (Exception ex)
            {
                // Failures during export or save are reported to the UI shell and recorded in
                // exportOptions instead of being rethrown.
                var shell = (IAcfUIShell)this.GetService(typeof(SAcfUIShell));
                shell.ReportError(string.Empty, ex, this.GetType(), string.Empty);
                exportOptions.WriteException(ex);
            }

        }

        /// <summary>
        /// Deserialize from xml file
        /// </summary>
        /// <param name="options"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031")]
        public override void Deserialize(IAcfCorePortArguments options)
        {
            ImportOptions importOptions = new ImportOptions(options.FilePath, options);
            try
            {
                // A missing or empty file is recorded in MissingFiles and Messages and the method
                // returns with no exception and no import.
                if (!System.IO.File.Exists(options.FilePath) || new FileInfo(options.FilePath).Length == 0)
                {
                    importOptions.MissingFiles.Add(options.FilePath);
                    importOptions.Messages.Add(string.Format(@"Missing File : {0}", options.FilePath));
                    return;
                }

                var xDoc = XDocument.Load(options.FilePath);

                // The loaded root element is wrapped in an XProject, which then fills this library
                // from it.
                var xProject = new XProject
                {
                    Element = xDoc.Root,
                };

                xProject.Import(this, importOptions);
            }
            //when any exception, will log this information
            catch (Exception ex)
            {
                // Errors are reported through the global AcfShell service instead of this
                // library's service provider and are also recorded in importOptions.
                var shell = (IAcfUIShell)AcfShell.Shell.GetService(typeof(SAcfUIShell));
                shell.ReportError(string.Empty, ex, this.GetType(), string.Empty);
                importOptions.WriteException(ex);
            }

        }

        #endregion

        #endregion
    }
}
