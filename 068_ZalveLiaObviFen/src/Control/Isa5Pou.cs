using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring.Vsc;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.DataImport;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Vsc;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen.Dialogs;
using ZalveLia.ObviFen.DataAccess;
using ZalveLia.ObviFen.DataImport;
using ZalveLia.ObviFen.DataImport.Xml;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Legacy;
using ZalveLia.Workbench.Wpf.Controls;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.ObviFen.Build;
using System.Xml.Linq;
using ZalveLia.ObviFen.Control.Iec61131;
using static ZalveLia.Acf.AcfOutputUtility;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// Represents a generalized ZalveLia 5.x POU.
    /// </summary>
    /// <remarks>
    /// If <see cref="IsIec61499"/> is <c>false</c>, it can only be one
    /// of the IEC 61131 POU kinds, ie, Program, Function, or FunctionBlock.
    ///
    /// If <see cref="IsIec61499"/> is <c>true</c>, it can only be an IEC 61499
    /// function block, either Service or Composite.
    /// </remarks>
    public abstract class Isa5Pou : AcfPou,
        ZalveLia.Acf.Core.Rights.IAcfSuspendableQueryEditPart,
        IIsa5Pou,
        IIsa5DatabaseWrapper,
        IIsa5Cleanable,
        IAcfVscInfo,
        IAcfFileSystemBound,
        ZalveLia.ObviFen.Core.Rights.IIsa5PasswordProvider
    {
        /// <summary>
        /// Gets or sets the pou body. The pou body is a <see cref="ZalveLia.ObviFen.Core.Authoring.Isa5PouBodyDocument"/>.
        /// </summary>
        protected ZalveLia.ObviFen.Core.Authoring.Isa5PouBodyDocument _pouBodyDocument = null;

        private ZalveLia.Acf.AcfElementStatus _status = Isa5Element.DefaultStatus;

        private int _tempOrder = -1;

        private bool _locked = true;

        private ZalveLia.ObviFen.ProjectStructure.POUsRow _row = null;

        private string _name = string.Empty;

        private ZalveLia.Acf.AcfElementStatus _pouSavingStatus;

        private string _pouSavingFileName;

        private string _originalPOUName;

        private ZalveLia.ObviFen.Core.Authoring.Isa5DocumentFactory _documentFactory;

        protected AcfPartFactory _factory = null;

        private System.Guid _guidId = System.Guid.Empty;


        /// <summary>
        /// Initializes the <see cref="Isa5Pou"/>.
        /// </summary>
        protected Isa5Pou()
            : base()
        {
            // hooks change notifications.
            this.PropertyChanged += this.OnPouPropertyChanged;
            _originalPOUName = null;
            this.ListChanged += OnListChanged;
        }

        /// <summary>
        /// Gets a value indicating whether this POU supports interrupts.
        /// </summary>
        public abstract bool SupportsInterrupts { get; }

        internal void SetPouRow(ZalveLia.ObviFen.ProjectStructure.POUsRow pouRow)
        {
            lock (SyncRoot)
            {
                _row = pouRow;
            }
        }

        internal ZalveLia.ObviFen.ProjectStructure.POUsRow GetPouRow()
        {
            return _row;
        }

        /// <summary>
        /// Gets the POU name prior to the last Save.
        /// </summary>
        public string OriginalName
        {
            get
            {
                if (_row == null) return _originalPOUName;

                if (!_row.HasVersion(DataRowVersion.Original))
                {
                    if (_originalPOUName == null)
                    {
                        _originalPOUName = base.Name;
                    }

                    return _originalPOUName;
                }


                object val = _row["Name", DataRowVersion.Original];
                if (val is DBNull)
                {
                    return string.Empty;
                }
                else
                {
                    return val.ToString();
                }
            }
        }


        /// <summary>
        /// Gets or sets the password in order to encrypt or decrypt the POU.
        /// </summary>
        internal virtual string Password
        {
            get { return this.GetPasswordCore(); }
            set { this.SetPasswordCore(value); }
        }

        /// <summary>
        /// Implements the setting of the POU password..
        /// </summary>
        /// <param name="value">The password to set.</param>
        protected virtual void SetPasswordCore(string value)
        {
            // Without a row there is nowhere to store the password, and a deleted row must not be
            // written, so both cases are silently ignored.
            if (_row == null || this.IsDeleted)
            {
                return;
            }

            // The library is required to open the database connection below. It is looked up
            // before the value is checked, so even an unchanged password throws when the POU is
            // not yet under a library.
            Isa5Library library = ZalveLia.Acf.AcfUtility.SearchInParent<Isa5Library>(this);
            if (library == null)
            {
                throw new System.NotSupportedException("Isa5Library not set yet.");
            }


            // Null and empty both mean no user password. When an automatic password is configured,
            // it replaces them, so a user-defined POU is never stored unencrypted in that case.
            if (value == null)
            {
                value = string.Empty;
            }
            if (string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(Isa5PasswordEncryption.AutomaticPassword))
            {
                value = Isa5PasswordEncryption.AutomaticPassword;
            }
            // The row always holds the encrypted form of the password. The comparison below and
            // IsPasswordProtected both compare encrypted strings.
            value = Isa5PasswordEncryption.EncryptPassword(value.ToCharArray());

            // The comparison happens after encryption. Setting the same password again returns
            // before the rights demand and raises no change notification.
            if (String.Equals(this.Password, value, StringComparison.CurrentCulture))
            {
                return;
            }

            if (!this.DemandFeature("SetPassword", AcfControlFeatures.EditPou, AcfFeatureArgs.Empty))
            {
                return;
            }

            // The row state is taken before the assignment, because the assignment turns an
            // Unchanged row into Modified.
            DataRowState old = _row.RowState;
            _row.Password = value;
            // For a row already saved and otherwise unchanged, only the Password field is written
            // to the database and the row is accepted. The password change is then persisted at
            // once without dragging along any other pending edits. A row that is Added or Modified
            // keeps the change pending until the next full save.
            if (old == DataRowState.Unchanged)
            {
                using (var dbConnection = new ProjectDBConnection(library))
                {
                    dbConnection.UpdateFieldOnly(_row, "Password");
                    _row.AcceptChanges();
                }
            }

            // PasswordChanged is raised even when the value is only kept in the pending row.
            this.NotifyPasswordChanged();
        }

        /// <summary>
        /// Implements the getting of the POU password.
        /// </summary>
        /// <returns>The POU password.</returns>
        protected virtual string GetPasswordCore()
        {
            string password = string.Empty;
            if (_row != null && !this.IsDeleted)
            {
                // Returns the stored encrypted string, or empty; never null.
                password = !_row.IsPasswordNull() ? _row.Password : string.Empty;
            }

            return password;
        }

        /// <summary>
        /// Applies the automatic password if required.
        /// </summary>
        /// <remarks>
        /// If <see cref="Isa5Pou.IsPasswordSuspended"/> is set to <c>true</c> we can force to
        /// contain an empty password by calling <see cref="Isa5Pou.SetPasswordCore(String)"/>
        /// with value <c>null</c>.
        /// </remarks>
        private void ApplyAutomaticPasswordIfRequired()
        {
            // The automatic password is applied only to user-defined POUs that have a parent and
            // no password yet, and only while password handling is not suspended. SetParentCore
            // and the saved handler both call this after the point where a file may exist.
            if (!this.IsPasswordSuspended
                &&
                Parent != null
                &&
                this.Category == AcfPouCategory.UserDefined
                &&
                String.IsNullOrEmpty(Password)
                &&
                !String.IsNullOrEmpty(Isa5PasswordEncryption.AutomaticPassword)
                )
            {
                // For a saved, unchanged row, SavePasswordChange persists the password immediately
                // and encrypts the POU file. Otherwise only the pending row value is set, and the
                // file is left as is.
                bool updateDb = (_row != null && _row.RowState == DataRowState.Unchanged);
                if (updateDb)
                {
                    // An empty string is passed on purpose; SetPasswordCore turns it into the
                    // automatic password.
                    this.SavePasswordChange(String.Empty);
                }
                else
                {
                    Password = String.Empty;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the resource password is used.
        /// </summary>
        public bool UseResPassword
        {
            get
            {
                // A read-only POU always reports false, whatever the row holds.
                if ((this._status & AcfElementStatus.IsReadOnly) == AcfElementStatus.IsReadOnly)
                    return false;
                // A null column reads as false; otherwise the stored value is returned.
                if (!_row.IsUseResPasswordNull())
                    return _row.UseResPassword;
                return false;
            }
            set
            {
                // The check reads the getter, so on a read-only POU it compares against false
                // rather than the row value.
                if (UseResPassword == value)
                {
                    return;
                }

                if (!this.DemandFeature("SetUseResPassword", AcfControlFeatures.EditPou, AcfFeatureArgs.Empty))
                {
                    return;
                }

                _row.UseResPassword = value;
            }
        }


        private System.EventHandler<AcfDocumentSavingEventArgs> _documentSaving;


        /// <summary>
        /// Called when this POU is saving its document.
        /// </summary>
        public event System.EventHandler<AcfDocumentSavingEventArgs> DocumentSaving
        {
            // Lock-free add: the combined delegate is published only if the field still holds the
            // value it was built from; otherwise the loop retries. A concurrent add or remove
            // therefore cannot be lost.
            add
            {
                EventHandler<AcfDocumentSavingEventArgs> oldValue;
                EventHandler<AcfDocumentSavingEventArgs> newValue;
                do
                {
                    oldValue = _documentSaving;
                    newValue = (EventHandler<AcfDocumentSavingEventArgs>)Delegate.Combine(oldValue, value);
                }
                while (System.Threading.Interlocked.CompareExchange<EventHandler<AcfDocumentSavingEventArgs>>(ref _documentSaving, newValue, oldValue) != oldValue);
            }

            // Same compare-and-swap retry as add, using Delegate.Remove.
            remove
            {
                EventHandler<AcfDocumentSavingEventArgs> oldValue;
                EventHandler<AcfDocumentSavingEventArgs> newValue;
                do
                {
                    oldValue = _documentSaving;
                    newValue = (EventHandler<AcfDocumentSavingEventArgs>)Delegate.Remove(oldValue, value);
                }
                while (System.Threading.Interlocked.CompareExchange<EventHandler<AcfDocumentSavingEventArgs>>(ref _documentSaving, newValue, oldValue) != oldValue);
            }
        }


        private System.EventHandler<AcfDocumentSavedEventArgs> _documentSaved;

        /// <summary>
        /// Called when this POU has saved its document.
        /// </summary>
        public event EventHandler<AcfDocumentSavedEventArgs> DocumentSaved
        {
            add
            {
                EventHandler<AcfDocumentSavedEventArgs> oldValue;
                EventHandler<AcfDocumentSavedEventArgs> newValue;
                do
                {
                    oldValue = _documentSaved;
                    newValue = (EventHandler<AcfDocumentSavedEventArgs>)Delegate.Combine(oldValue, value);
                }
                while (System.Threading.Interlocked.CompareExchange<EventHandler<AcfDocumentSavedEventArgs>>(ref _documentSaved, newValue, oldValue) != oldValue);
            }

            remove
            {
                EventHandler<AcfDocumentSavedEventArgs> oldValue;
                EventHandler<AcfDocumentSavedEventArgs> newValue;
                do
                {
                    oldValue = _documentSaved;
                    newValue = (EventHandler<AcfDocumentSavedEventArgs>)Delegate.Remove(oldValue, value);
                }
                while (System.Threading.Interlocked.CompareExchange<EventHandler<AcfDocumentSavedEventArgs>>(ref _documentSaved, newValue, oldValue) != oldValue);
            }
        }

        /// <summary>
        /// Gets an already initialized, or initialize if required, <see cref="ZalveLia.ObviFen.Core.Authoring.Isa5PouBodyDocument"/>.
        /// </summary>
        /// <returns>
        /// Returns an already initialized, or initialize if required, <see cref="ZalveLia.ObviFen.Core.Authoring.Isa5PouBodyDocument"/>.
        /// </returns>
        public ZalveLia.ObviFen.Core.Authoring.Isa5PouBodyDocument InitializePouBodyDocumentIfNecessary()
        {
            ZalveLia.ObviFen.Core.Authoring.Isa5PouBodyDocument result;
            // Taking SyncRoot makes the lazy creation in GetPouBodyDocument happen once per POU
            // when called through this method.
            lock (SyncRoot)
            {
                result = this.GetPouBodyDocument();
            }

            return result;
        }

        /// <summary>
        /// Gets an already initialized, or initialize if required, collection of variables.
        /// </summary>
        /// <returns>
        /// Returns an already initialized, or initialize if required, collection of variables.
        /// </returns>
        public IAcfCollection<ZalveLia.Acf.Control.IAcfVariable> InitializeVariablesIfNecessary()
        {
            ZalveLia.Acf.IAcfCollection<ZalveLia.Acf.Control.IAcfVariable> result;
            lock (SyncRoot)
            {
                result = this.Variables;
            }

            return result;
        }

        /// <summary>
        /// Gets an already initialized, or initialize if required, collection of OuterCollection.
        /// </summary>
        /// <returns>
        /// Returns an already initialized, or initialize if required, collection of OuterCollection.
        /// </returns>
        public IAcfCollection InitializeOuterCollectionIfNecessary()
        {
            IAcfCollection result;
            lock (this.SyncRoot)
            {
                // The outer collection is the collection that holds this POU in its owner row. The
                // owner may be another POU, a resource, a target or the project.
                DataRow pou = this.GetPouRow().GetOwner();

                if (pou is ProjectStructure.POUsRow)
                {
                    Isa5Pou sp = ((ProjectStructure.POUsRow)pou).GetWrapper();

                    // Function blocks, composite blocks and SFC programs hold sub function blocks;
                    // programs and service blocks hold sub programs. Any other kind of owner POU,
                    // or an unknown owner row type, throws.
                    switch (sp.Kind)
                    {
                        case AcfPouKind.FunctionBlock:
                        case AcfPouKind.CompositeFunctionBlock:
                        case AcfPouKind.SfcProgram:
                            result = ((Isa5FunctionBlock)sp).InitializeSubFunctionBlocksIfNecessary();
                            break;

                        case AcfPouKind.Program:
                        case AcfPouKind.ServiceInterface:
                            result = ((Isa5Program)sp).InitializeSubProgramsIfNecessary();
                            break;

                        default:
                            throw new InvalidOperationException();
                    }
                }
                else if (pou is ProjectStructure.ResourcesRow)
                {
                    Isa5Resource sp = ((ProjectStructure.ResourcesRow)pou).GetWrapper();
                    result = sp.InitializePousIfNecessary();
                }
                else if (pou is ProjectStructure.TargetRow)
                {
                    Isa5Target sp = ((ProjectStructure.TargetRow)pou).GetWrapper();
                    result = sp.InitializePousIfNecessary();
                }
                else if (pou is ProjectStructure.ProjectRow)
                {
                    Isa5Library sp = ((ProjectStructure.ProjectRow)pou).GetWrapper();
                    result = sp.InitializePousIfNecessary();
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }

            return result;
        }

        private void SubscribeToParentNotifications(IAcfElement owner)
        {
            // Clears registrations (if any).
            this.UnsubscribeFromParentNotifications(owner);

            var ownerChange = owner as IAcfNotifyDocumentChange;
            // Only user-defined POUs follow their owner's save, because only they have a body file
            // of their own. Unsubscribing is not filtered, so it is safe for every category.
            if (ownerChange != null && this.Category == AcfPouCategory.UserDefined)
            {
                ownerChange.DocumentSaving += this.OnResourceOrParentPouSaving;
                ownerChange.DocumentSaved += this.OnResourceOrParentPouSaved;
            }
        }

        private void UnsubscribeFromParentNotifications(IAcfElement owner)
        {
            var ownerChange = owner as IAcfNotifyDocumentChange;
            if (ownerChange != null)
            {
                ownerChange.DocumentSaving -= this.OnResourceOrParentPouSaving;
                ownerChange.DocumentSaved -= this.OnResourceOrParentPouSaved;
            }
        }


        /// <summary>
        /// Gets the POU implementation language.
        /// </summary>
        /// <returns>
        /// The POU implementation language.
        /// </returns>
        private ZalveLia.ObviFen.Isa5Language GetLanguage()
        {
            if (_row == null)
            {
                return Isa5Language.None;
            }

            if (_row.IsRefLanguageNull())
            {
                return Isa5Language.None;
            }
            else
            {
                // The row stores the language as its integer value; null maps to Undefined.
                return (Isa5Language)_row.RefLanguage;
            }
        }

        /// <summary>
        /// Implements the setting of the POU implementation language.
        /// </summary>
        /// <param name="language">The POU implementation language to set.</param>
        private void SetLanguage(ZalveLia.ObviFen.Isa5Language language)
        {
            if (!this.DemandFeature("SetLanguage", AcfControlFeatures.EditPou, AcfFeatureArgs.Empty))
            {
                return;
            }

            // The change notifications wrap the row write so listeners see the old value in
            // Changing and the new one in Changed.
            this.NotifyPropertyChanging("Language");
            _row.RefLanguage = (int)language;
            this.NotifyPropertyChanged("Language");
        }

        /// <summary>
        /// Finds the POU definition that owns the specified element.
        /// </summary>
        /// <param name="element">The element for which to find the POU/TEXT.</param>
        /// <returns>The POU element owning the specified element; else, <c>null</c>.</returns>
        public static IIsa5Pou FindPouDefinition(IAcfElement element)
        {
            // Climbs the symbolic parent chain until an IIsa5Pou is found. An element with no POU
            // ancestor ends with a null element in the next call, which throws.
            IAcfSymbolicElement parent = element.ParentSymbolicElement;
            IIsa5Pou pouParent = parent as IIsa5Pou;
            if (pouParent == null)
                return FindPouDefinition(parent);
            return pouParent;
        }

        /// <summary>
        /// Determines if involved dependencies are shared.
        /// </summary>
        /// <remarks>
        /// This method is called if a copy operation has already been initiated for the POU.
        /// It ought to be called to determine if the dependencies need to be copied.
        /// </remarks>
        /// <returns>
        /// Returns <c>true</c> if the dependencies are shared with other POUs, <c>false</c> otherwise.
        /// </returns>
        public virtual bool AreDependenciesShared()
        {
            return false;
        }

        private void TrySaveAnnexedDocuments(string pouBodyFileName)
        {
            var documentFactory = (Isa5DocumentFactory)this.DocumentFactory;
            string newAnnexedFileName;

            // Locks the annexed document store.
            lock (((ZalveLia.Acf.IAcfPart)documentFactory.AnnexedDocuments).SyncRoot)
            {
                // The annexed document store stays locked for the whole loop, so the set of
                // documents cannot change while each is saved next to the body file.
                foreach (Isa5AnnexedDocument annexedText in documentFactory.AnnexedDocuments)
                {
                    // Calculates the new full annexed save path.
                    newAnnexedFileName = Path.ChangeExtension(pouBodyFileName, annexedText.DocumentType);
                    annexedText.TrySaveAs(newAnnexedFileName);
                }
            } // unlocks the annexed document store.
        }

        /// <summary>
        /// Moves all the linked document file to a new full file system save path.
        /// </summary>
        /// <param name="fileName">The current full file system save path.</param>
        /// <param name="newFileName">The new full file system save path.</param>
        private void TryMoveLinkedDocumentTo(string fileName, string newFileName)
        {
            // Moving a file onto itself would delete it in the loop below, because the target is
            // deleted when it exists. The names are compared ignoring case, matching the Windows
            // file system.
            if (fileName.Equals(newFileName, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // Sets up a list with all extensions.
            var linkedDocumentExtensions = new List<string>(this.GetLinkedDocumentExtensions());
            // The body file extension must be among the annexed document types; otherwise the body
            // would not move with the others and the POU name would no longer match its file.
            var hasStfFile = linkedDocumentExtensions.Any(extension => extension.Equals(".stf"
                                                                                      , StringComparison.OrdinalIgnoreCase));
            if (!hasStfFile)
            {
                throw new InvalidOperationException("Pou body file extension is not registered");
            }

            foreach (var extension in linkedDocumentExtensions)
            {
                try
                {
                    string file = Path.ChangeExtension(fileName, extension);
                    var fileInfo = new FileInfo(file);

                    string newFile = Path.ChangeExtension(newFileName, extension);
                    var newFileInfo = new FileInfo(newFile);
                    // An existing target is deleted first because FileInfo.MoveTo fails when the
                    // target exists. This happens even when the source is missing, so a stale
                    // target file is removed in every case.
                    if (newFileInfo.Exists)
                    {
                        newFileInfo.Delete();
                    }

                    // If the file exists, moves it to the new location.
                    if (fileInfo.Exists)
                    {
                        fileInfo.MoveTo(newFile);
                    }

                    // A problem creating the FileInfo wrapper, or moving the file, is not fatal, however the pou name is
                    // out of sync.
                }
                catch (IOException)
                {
                }
            }
        }


        /// <summary>
        /// Gets all the linked document extensions, including this one, useful compared to FileDefaultExtension.
        /// </summary>
        /// <returns>An enumeration of all the linked document extensions.</returns>
        public IEnumerable<string> GetLinkedDocumentExtensions()
        {
            // Sets up a list with all extensions.
            return ((Isa5DocumentFactory)this.DocumentFactory).AnnexedDocuments
                                       .Select(doc => doc.DocumentType);
        }

        /// <summary>
        /// Gets all the linked document extensions with stf and ast file extensions excluded, useful when constructing path to stf file compared to FileDefaultExtension.
        /// </summary>
        /// <returns>An enumeration of all but the essential linked document extensions.</returns>
        public IEnumerable<string> GetEssentialLinkedDocumentExtensions()
        {
            // Sets up a list of extensions that must be excluded.
            var excludedExtensions =
                new List<string>
                    {
                        ".stf",
                        ".ast"
                    };

            // Gets all the linked document extensions with automatic parser extension excluded.
            IEnumerable<string> standardLinkedDoc = this
                .GetLinkedDocumentExtensions()
                .Except(excludedExtensions, StringComparer.OrdinalIgnoreCase);

            return standardLinkedDoc;
        }

        private IIsa5SourceCodeParser GetStfFrameParserService()
        {
            // A new parser is built on each request from the current symbol table and language, so
            // it reflects renames and language changes.
            var source = new Isa5StfFrameParser(this.CreateSymbolicElementTable(), this.Language);
            return source;
        }

        /// <summary>
        /// Releases the unmanaged resources used by this object and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooks notifications.
                this.PropertyChanged -= this.OnPouPropertyChanged;
                this.ListChanged -= OnListChanged;

                // Disposes owned resources.
                Isa5Element.DisposePart(_pouBodyDocument);
                Isa5Element.DisposePart(_documentFactory);
                Isa5Element.DisposePart(_factory);
            }

            // Fields are cleared on both paths so a finalizer call drops the references too. Only
            // the dispose path unhooks events and disposes owned parts.
            _pouBodyDocument = null;
            _documentFactory = null;
            _factory = null;
            _documentSaved = null;
            _documentSaving = null;
            _row = null;

            // Calls base class disposal.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns a collection of known collections, including self referenced.
        /// </summary>
        /// <returns>
        /// An enumeration of known collections.
        /// </returns>
        protected override IEnumerable<IAcfCollection> GetCollectionsCore()
        {
            return base.GetCollectionsCore().Concat(this.GetLanguageContainerCollections());
        }

        private IEnumerable<IAcfCollection> GetLanguageContainerCollections()
        {
            // Protects against lazy initialization of the language containers when it is not already initialized.
            if (!this.IsLanguageContainersInitialized())
            {
                return Enumerable.Empty<IAcfCollection>();
            }

            // Converts the sfc statements to generic collection implementation.
            return LangageContainers.OfType<IAcfSfcLanguageContainer>()
                .Select(container => container.SfcStatements)
                .Cast<IAcfCollection>();
        }

        /// <summary>
        /// Sets the parent element.
        /// If the parent is null, this element is also being removed.
        /// </summary>
        /// <param name="newParent">The new parent to be set.</param>
        protected override void SetParentCore(IAcfElement newParent)
        {
            if (this.Parent != null)
            {
                this.UnsubscribeFromParentNotifications(this.Parent);
            }

            if (newParent != null)
            {
                // Subscribing must happen before base.SetParentCore so the POU already follows the
                // new owner's saves when the parent change becomes visible.
                this.SubscribeToParentNotifications(newParent);

                // to compensate copy of POU/UDFB to resource or ...
                if (_guidId != System.Guid.Empty && !Isa5SymbolicElementValidator.IsGuidUnique(_guidId, this, this.Library))
                {
                    this.ElementGuid = Guid.NewGuid();
                }
            }
            // Detaching from a parent marks the element status as deleted before the base class
            // clears the parent.
            if (this.Parent != null && newParent == null)
            {
                // POU is being removed.
                Isa5RowWrapper.UpdateDeletedStatus(ref _status);
            }
            base.SetParentCore(newParent);

            // Must be applied after the parent has been set, for simplicity...
            this.ApplyAutomaticPasswordIfRequired();
        }

        /// <summary>
        /// Creates a factory instance.
        /// </summary>
        /// <remarks>
        /// Override this method once. Subclasses can then return or call directly their own factory instance.
        /// </remarks>
        /// <returns>
        /// Returns a factory instance.
        /// </returns>
        protected override ZalveLia.Acf.IAcfPartFactory CreateFactoryCore()
        {
            // Any previous factory is disposed, so each call leaves only one live factory owned by
            // this POU.
            Isa5Element.DisposePart(_factory);
            _factory = new Isa5LibraryFactory(this);
            return _factory;
        }

        /// <summary>
        /// Gets the status.
        /// </summary>
        /// <returns>The element status.</returns>
        protected override AcfElementStatus GetStatusCore()
        {
            // The status is recomputed from the row and the parent on every call, and _status also
            // caches it for UseResPassword.
            Isa5Element.EvaluateStatus(this, _row, this.Parent, ref _status);

            // AllowUpdate forces edit and delete rights so an owning POU can assign this one to a
            // cycle. Otherwise protected, non user-defined POUs lose both rights.
            if (AllowUpdate)
            {
                _status |= AcfElementStatus.Modifiable | AcfElementStatus.Deletable;
            }
            else if (((_status & AcfElementStatus.Protected) == AcfElementStatus.Protected)
                && this.Category != AcfPouCategory.UserDefined)
            {
                _status &= ~(ZalveLia.Acf.AcfElementStatus.Modifiable | ZalveLia.Acf.AcfElementStatus.Deletable);
            }

            return _status;
        }

        /// <summary>
        /// Checks if a feature is supported.
        /// </summary>
        /// <param name="featureId">Represents the feature to be checked for.</param>
        /// <param name="args">Arguments that can optionally be used by the control.</param>
        /// <returns>
        /// Returns <c>true</c> if the feature is supported, <c>false</c>
        /// otherwise.
        /// </returns>
        protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
        {
            // A missing or empty argument is replaced by one naming this element, so rights checks
            // always know which POU is concerned.
            return Isa5Element.ProcessDemandFeature(featureId, AcfFeatureArgs.IsNullOrEmpty(args) ? new ZalveLia.Acf.Core.Rights.AcfElementFeatureArg(this) : args);
        }

        /// <summary>
        /// Determines if the POU can be modified in its configuration.
        /// In the configuration, a POU can be assigned to a cycle.
        /// This flag is required in class Isa5Pou to force the update.
        /// A POU that is a parent in the POU list that owns the cycle must allow this update.
        /// </summary>
        internal bool AllowUpdate { get; set; }

        /// <summary>
        /// Gets or sets the name of the element.
        /// </summary>
        protected override string GetNameCore()
        {
            if (_row != null)
            {
                // The cached name is refreshed from the row whenever a row exists. Without a row,
                // the last cached name is kept.
                _name = !_row.IsNameNull() ? _row.Name : string.Empty;
            }

            return _name;
        }

        /// <summary>
        /// Implements the setting of the POU name.
        /// </summary>
        /// <param name="newName">The POU name to set.</param>
        protected override void SetNameCore(string newName)
        {
            // Throws an exception on length validation error.
            Isa5LengthValidator.Validate(this, Globalization.Viewpoints.Name, newName, 0, _row.Table.Columns["Name"].MaxLength);

            // Cleaning runs before the name changes, because the generated file names are built
            // from the current name.
            this.OnNameChanging();

            // Update all referenced @variable with the appropriate name.
            var oldName = this.Name;
            _name = newName;
            if (_row != null)
            {
                _row.Name = newName;
            }

            this.UpdateImportedBindingVariables(oldName, newName);
        }

        // When changing a Pou name, we must also update all referenced @variable by a name coherent with the new name.
        private void UpdateImportedBindingVariables(string oldName, string newName)
        {
            // A POU that had no name cannot be referenced by imported bindings, so there is
            // nothing to rename.
            if (string.IsNullOrEmpty(oldName))
            {
                return;
            }

            oldName = "@" + oldName;

            // search the Library
            var library = this.GetThreadElements<IIsa5Library>().First();

            // Candidates are imported binding variables in any resource of the library whose
            // source symbol contains "@" plus the old name.
            var importedVariables = library
                                    .Configurations
                                    .SelectMany(config => config.Resources)
                                    .Cast<Isa5Resource>()
                                    .SelectMany(res => res.ImportedBindingGroups)
                                    .SelectMany(group => group.BindingVariables)
                                    .Cast<Isa5ImportedBindingVariable>()
                                    .Where(importedVar => importedVar.SourceSymbol != null && importedVar.SourceSymbol.Contains(oldName));

            // Only the imported variables owned by another resource than the pou's parent are updated.
            string source;
            int index;
            foreach (var item in importedVariables)
            {
                // Bindings in this POU's own resource are skipped. Only cross-resource references
                // carry the POU name.
                if (((IAcfElement)item.Variable).Parent.Parent != this.Parent)
                {
                    source = item.SourceSymbol;
                    index = source.IndexOf('@');
                    if (index != -1)
                    {
                        // Everything from the first '@' onward is replaced, so "Var@OldPou"
                        // becomes "Var@NewPou".
                        source = source.Substring(0, index);
                        item.SourceSymbol = source + "@" + newName;
                    }
                }
            }
        }


        /// <summary>
        /// Creates a validator instance.
        /// </summary>
        /// <remarks>
        /// Override this method once. Subclasses can then return or call directly their own validator instance.
        /// </remarks>
        /// <returns>
        /// Returns a validator instance.
        /// </returns>
        protected override IAcfValidator CreateValidatorCore()
        {
            return _validator;
        }

        /// <summary>
        /// Gets the viewpoint.
        /// </summary>
        /// <remarks>
        /// Use this method to access any viewpoint.
        /// When implementing a class, you ought to call this implementation and return if not <c>null</c>,
        ///  otherwise proceed normally.
        /// </remarks>
        /// <param name="viewpoint">The viewpoint type.</param>
        /// <returns>
        /// Returns the viewpoint interface, if supported; otherwise, returns null.
        /// </returns>
        protected override object GetViewpointCore(Guid viewpoint)
        {
            return Isa5Utility.GetViewpointFromFactory(this, viewpoint);
        }

        /// <summary>
        /// Indicates whether the element has a given viewpoint or not.
        /// </summary>
        /// <remarks>
        /// This method must be overridden in the case that an element
        /// has customized viewpoints. Simply use it to include the
        /// viewpoints that are not supported through the factory.
        /// If the viewpoint is supported, however the subclass must
        /// still call the base implementation (which covers for the factory).
        /// </remarks>
        /// <param name="viewpoint">The unique id of the viewpoint.</param>
        /// <returns>A value indicating whether the viewpoint is supported.</returns>
        protected override bool HasViewpointCore(Guid viewpoint)
        {
            if (viewpoint == AcfViewpoint.DictionaryEditor)
            {
                return true;
            }

            return base.HasViewpointCore(viewpoint);
        }

        /// <summary>
        /// Gets the document implementation associated with this element.
        /// </summary>
        /// <remarks>
        /// This is overridable.
        /// </remarks>
        /// <returns>
        /// Returns the document implementation or <c>null</c> if not applicable.
        /// </returns>
        protected override IAcfDocument GetDocumentCore()
        {
            return this.GetPouBodyDocument();
        }

        /// <summary>
        /// Creates the identifier of this element.
        /// </summary>
        /// <returns>
        /// Returns the persist id not initialized. (It will be initialized in GetId method).
        /// </returns>
        protected override AcfPersistId CreateIdCore()
        {
            if (_row == null)
            {
                return null;
            }
            else
            {
                return _row.PersistId;
            }
        }

        /// <summary>
        /// Gets the comment.
        /// </summary>
        /// <returns>
        /// Returns the old single line Comment of the POU.
        /// </returns>
        protected override string GetCommentCore()
        {
            if (this.GetPouRow() == null || this.GetPouRow().IsSingleTextLineNull())
            {
                return string.Empty;
            }

            return this.GetPouRow().SingleTextLine;
        }

        /// <summary>
        /// Sets the comment.
        /// </summary>
        /// <param name="comment">
        /// The new comment.
        /// </param>
        protected override void SetCommentCore(string comment)
        {
            this.GetPouRow().SingleTextLine = comment;
        }

        /// <summary>
        /// Creates a new table that represents accessible symbolic elements by this symbolic element.
        /// </summary>
        /// <remarks>
        /// This method is called by GetSymbolicElementTable.
        /// </remarks>
        /// <returns>
        /// Returns a new dictionary that represents accessible symbolic elements by this symbolic element.
        /// </returns>
        public override ZalveLia.Acf.IAcfSymbolicElementTable CreateSymbolicElementTable()
        {
            return new ZalveLia.ObviFen.Isa5SymbolicElementTable(this);
        }

        /// <summary>
        /// Called to get a (temporary) service provided by a custom type.
        ///
        /// If the default implementation does not know about the requested service, it will
        /// call this method.
        /// </summary>
        /// <remarks>
        /// This method is used to implement additional services other than
        /// the default ones.
        /// </remarks>
        /// <param name="serviceType">The type of service requested.</param>
        /// <returns>Returns an instance of the service; else, <c>null</c>.</returns>
        protected override object GetServiceCustomCore(Type serviceType)
        {
            if (serviceType == typeof(IIsa5SourceCodeGenerator))
            {
                return _stfGenerator;
            }
            else if (serviceType == typeof(IAcfEncryption))
            {
                // An encryption service is returned only while a password is set, and it is built
                // on the current stored, encrypted password.
                if (!this.IsEncrypted) return null;
                return new Isa5Encryption(this.Password);
            }
            else if (serviceType == typeof(IIsa5SourceCodeParser))
            {
                return this.GetStfFrameParserService();
            }
            else if (serviceType == typeof(IAcfDocumentFactory))
            {
                return this.DocumentFactory;
            }
            else
            {
                return base.GetServiceCustomCore(serviceType);
            }
        }

        /// <summary>
        /// Gets the documentation.
        /// </summary>
        /// <returns>
        /// Returns the POU documentation.
        /// </returns>
        protected override string GetDocumentationCore()
        {
            if (this.GetPouRow() == null || this.GetPouRow().IsCommentNull())
            {
                return string.Empty;
            }

            return this.GetPouRow().Comment;
        }

        /// <summary>
        /// Sets the documentation.
        /// </summary>
        /// <param name="documentation">
        /// The new documentation.
        /// </param>
        protected override void SetDocumentationCore(string documentation)
        {
            if (!this.DemandFeature("SetDocumentation", AcfControlFeatures.EditPou, AcfFeatureArgs.Empty))
            {
                return;
            }

            this.NotifyPropertyChanging("Documentation");
            // Null is stored as an empty string, so the documentation getter never sees null from
            // this path.
            this.GetPouRow().Comment = documentation ?? string.Empty;
            this.NotifyPropertyChanged("Documentation");
        }

        /// <summary>
        /// Gets a collection of variables.
        /// </summary>
        /// <returns>
        /// Returns the collection of variables.
        /// </returns>
        protected override IAcfCollection<IAcfVariable> CreateInitialVariables()
        {
            return new Isa5VariableCollection(GetInitialVariables());
        }

        protected virtual IEnumerable<IAcfVariable> GetInitialVariables()
        {
            if (GetPouRow() == null)
            {
                return Enumerable.Empty<IAcfVariable>();
            }

            var project = ((IIsa5DatabaseWrapper)this).GetDatabase();
            // The local variables of this POU are the Local-scope symbol rows that reference this
            // POU's key and are not deleted, in stored order. The query is lazy and runs when
            // enumerated.
            return project.Symbols.Where(row => row.RowState != DataRowState.Deleted
                                                && row.RefScope == (int)Isa5Scope.Local
                                                && row.RefResourcePOU == GetPouRow().RefPOUs)
                                  .OrderBy(row => row.Order)
                                  .Select(row => row.GetWrapper().GetProxy());
        }

        /// <summary>
        /// Gets a non changeable value indicating the category of the pou.
        /// </summary>
        public override AcfPouCategory Category
        {
            get
            {
                // The category comes from the localization code of the row. An unknown code makes
                // the dictionary lookup throw.
                return (_row != null)
                        ? Isa5ToAcfAssociations.FunctionLocalizations[_row.RefLocalization]
                        : default(AcfPouCategory);
            }
        }

        /// <summary>
        /// Gets a non changeable value indicating the kind of the pou.
        /// </summary>
        public override AcfPouKind Kind
        {
            get
            {
                if (_row == null)
                {
                    return default(AcfPouKind);
                }

                try
                {
                    // IEC 61499 kinds are keyed by both POU type and language; IEC 61131 kinds
                    // only by POU type. An unknown combination is rethrown with the values in the
                    // message.
                    return _row.Is1499
                        ? Isa5ToAcfAssociations.Iec61499PouTypes[
                            Tuple.Create((int)_row.RefPOUtype, (int)_row.RefLanguage)]
                        : Isa5ToAcfAssociations.Iec61131PouTypes[
                            _row.RefPOUtype];
                }
                catch (KeyNotFoundException exception)
                {
                    string message = _row.Is1499
                        ? "Cannot find 61499 POU kind. Unsupported RefPOUtype (" + _row.RefPOUtype
                          + ") and RefLanguage (" + _row.RefLanguage + ") combination."
                        : "Cannot find POU kind. Unsupported RefPOUtype (" + _row.RefPOUtype + ").";
                    throw new ApplicationException(message, exception);
                }
            }
        }

        /// <summary>
        /// Initializes the pou body document.
        /// </summary>
        /// <returns>
        /// Returns the pou body document previously set.
        /// </returns>
        protected virtual ZalveLia.ObviFen.Core.Authoring.Isa5PouBodyDocument InitializePouBodyDocument()
        {
            // A new document replaces any existing one without disposing it.
            _pouBodyDocument = new Isa5PouBodyDocument();

            ((AcfNotifyChange)_pouBodyDocument).PostInitialize(this, null, null, null);

            return _pouBodyDocument;
        }

        /// <summary>
        /// Specifying the pou body document.
        /// </summary>
        /// <returns>
        /// Returns the pou body document previously set.
        /// </returns>
        public ZalveLia.ObviFen.Core.Authoring.Isa5PouBodyDocument InitializePouBodyDocument(string documentContent)
        {
            // Creates a fresh document, fills it from the given text, and marks it as in memory
            // only, so it is not tied to the body file.
            this.InitializePouBodyDocument();
            _pouBodyDocument.SetDocumentContent(documentContent);
            _pouBodyDocument.IsInMemoryOnly = true;
            return _pouBodyDocument;
        }


        /// <summary>
        /// Determines if the POU Body Document is initialized or not.
        /// </summary>
        /// <returns>
        /// Returns a value indicating whether the POU Body Document is initialized or not.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// When category is not user-defined.
        /// </exception>
        public bool IsPouBodyDocumentInitialized()
        {
            // Only user-defined POUs have a body, and asking about any other category throws.
            if (this.Category != AcfPouCategory.UserDefined)
            {
                throw new InvalidOperationException("Pou body document not applicable for non user-defined pous.");
            }

            if (_pouBodyDocument == null)
                return false;
            return _pouBodyDocument.IsPouBodyInitialized();
        }

        /// <summary>
        /// Gets the pou body document.
        /// </summary>
        /// <returns>
        /// Returns the already instantiated pou body document; else, <c>null</c>.
        /// </returns>
        public ZalveLia.ObviFen.Core.Authoring.Isa5PouBodyDocument GetPouBodyDocument()
        {
            // The first call creates the document. Callers that need this to happen only once must
            // hold SyncRoot, as InitializePouBodyDocumentIfNecessary does.
            return _pouBodyDocument ?? InitializePouBodyDocument();
        }

        /// <summary>
        /// Initializes the collection of <see cref="ZalveLia.Acf.Control.IAcfLanguageContainer"/> specific to
        /// the <see cref="Isa5Pou"/>, not applicable to Textstructured and Textinstances.
        /// </summary>
        /// <remarks>
        /// Overidable.
        /// </remarks>
        /// <returns>
        /// An enumeration of <see cref="ZalveLia.Acf.Control.IAcfLanguageContainer"/>.
        /// </returns>
        protected override IAcfCollection<IAcfLanguageContainer> InitializeLanguageContainersCore()
        {
            // Non user-defined POUs share a single empty collection instead of loading a body.
            if (this.Category != AcfPouCategory.UserDefined)
            {
                return _emptyLanguageContainers;
            }

            // No need for the cast, ie, GetPouBodyDocument().LangageContainers is an IEnumerable<IAcfLanguageContainer>.
            return GetPouBodyDocument().LangageContainers;
        }

        /// <summary>
        /// Gets the prototype database.
        /// </summary>
        /// <returns>
        /// Returns the prototype database.
        /// </returns>
        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            lock (this.SyncRoot)
            {
                if (_row == null)
                {
                    return null;
                }

                return (ProjectStructure)_row.Table.DataSet;
            }
        }

        /// <summary>
        /// Gets or Sets the custom FBD Type (SAMA or No Custom SAMA) of the Pou for Uploading
        /// </summary>
        public int CustomFBD
        {
            get
            {
                if (_row == null || _row.IsCustomFBDNull())
                {
                    return 0;
                }

                return _row.CustomFBD;
            }
            set
            {
                // Unlike the getter, the setter requires a row; it throws without one.
                if (!this.DemandFeature("SetCustomFBD", AcfControlFeatures.EditPou, AcfFeatureArgs.Empty))
                {
                    return;
                }
                _row.CustomFBD = value;
            }
        }

        /// <summary>
        /// Gets or sets the group name of this POU.
        /// </summary>
        /// <remarks>
        /// User defined pous always return 'UserDefinedFamily'.
        /// </remarks>
        public string GroupName
        {
            get
            {
                if (_row == null)
                {
                    return String.Empty;
                }

                if (this.Category == AcfPouCategory.UserDefined)
                {
                    return Globalization.Control.UserDefinedPouFamily;
                }

                return !_row.IsGroupNameNull()
                        ? _row.GroupName
                        : String.Empty;
            }

            set
            {
                if (!this.DemandFeature("SetGroupName", AcfControlFeatures.EditPou, AcfFeatureArgs.Empty))
                {
                    return;
                }

                // User-defined POUs always report the fixed family name, so a value given for them
                // is dropped after the rights check.
                if (this.Category != AcfPouCategory.UserDefined)
                {
                    _row.GroupName = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Symbols are generated.
        /// </summary>
        public bool IsGeneratingMonitoringSymbols
        {
            get
            {
                if (this.GetPouRow() == null)
                {
                    return false;
                }

                return (!this.GetPouRow().IsGenerateSymbMonNull()) ? this.GetPouRow().GenerateSymbMon : false;
            }

            set
            {
                lock (this.SyncRoot)
                {
                    if (!this.DemandFeature("SetIsGeneratingMonitoringSymbols", AcfControlFeatures.EditPou, AcfFeatureArgs.Empty))
                    {
                        return;
                    }
                    this.NotifyPropertyChanging("IsGeneratingMonitoringSymbols");
                    this.GetPouRow().GenerateSymbMon = value;
                    this.NotifyPropertyChanged("IsGeneratingMonitoringSymbols");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether debug info is genrated.
        /// </summary>
        public bool IsGenerateDebugInfo
        {
            get
            {
                if (this.GetPouRow() == null)
                {
                    return false;
                }

                return !this.GetPouRow().IsGenerateDebugInfoNull() ? this.GetPouRow().GenerateDebugInfo : false;
            }

            set
            {
                lock (this.SyncRoot)
                {
                    // A null column never counts as equal, so the value is stored.
                    if (!this.GetPouRow().IsGenerateDebugInfoNull() && this.GetPouRow().GenerateDebugInfo == value)
                    {
                        return;
                    }

                    if (!this.DemandFeature("SetIsGenerateDebugInfo", AcfControlFeatures.EditPou, AcfFeatureArgs.Empty))
                    {
                        return;
                    }

                    this.NotifyPropertyChanging("IsGenerateDebugInfo");
                    this.GetPouRow().GenerateDebugInfo = value;
                    this.NotifyPropertyChanged("IsGenerateDebugInfo");

                    // The resource flag is the OR of its POUs' flags: turning it on here turns the
                    // resource on, and turning it off turns the resource off only if no other POU
                    // still wants debug info.
                    var resource = this.GetService(typeof(Isa5Resource)) as Isa5Resource;
                    if (resource != null)
                    {
                        if (value)
                        {
                            resource.IsGeneratingDebugInfo = true;
                        }
                        else if (!resource.Pous.Where(x => ((Isa5Pou)x).IsGenerateDebugInfo)
                            .Any())
                        {
                            resource.IsGeneratingDebugInfo = false;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether this element uses an IEC 61499 notation.
        /// </summary>
        public bool IsIec61499
        {
            get
            {
                if (_row == null || _row.IsIs1499Null())
                {
                    return false;
                }

                return _row.Is1499;
            }
            set
            {
                if (this.IsIec61499 == value)
                {
                    return;
                }

                if (!this.DemandFeature("SetIsIec61499", AcfControlFeatures.EditPou, AcfFeatureArgs.Empty))
                {
                    return;
                }

                _row.Is1499 = value;
            }
        }


        /// <summary>
        /// Gets or sets the implementation language.
        /// </summary>
        public ZalveLia.ObviFen.Isa5Language Language
        {
            get
            {
                return this.GetLanguage();
            }
            set
            {
                this.SetLanguage(value);
            }
        }

        /// <summary>
        /// Gets or sets a boolean indicating whether the Isa5 pou is an interrupt.
        /// </summary>
        public bool IsInterrupt
        {
            get
            {
                if (_row == null || _row.IsIsInterruptNull())
                {
                    return false;
                }

                return _row.IsInterrupt;
            }
            set
            {
                // A null column is always written, even when the value is false. The write only
                // happens for POU types that support interrupts; otherwise the set is ignored.
                if (_row.IsIsInterruptNull() || _row.IsInterrupt != value)
                {
                    if (this.SupportsInterrupts)
                    {
                        this.NotifyPropertyChanging("IsInterrupt");
                        _row.IsInterrupt = value;
                        this.NotifyPropertyChanged("IsInterrupt");
                    }
                }
            }
        }

        /// <summary>
        /// Gets a boolean indicating whether this POU is encrypted or not.
        /// </summary>
        public bool IsEncrypted
        {
            get
            {
                // Any stored password, including the automatic one, counts as encrypted.
                return !string.IsNullOrEmpty(this.Password);
            }
        }

        /// <summary>
        /// Gets the persistence source path.
        /// </summary>
        /// <remarks>
        /// This method only applies to user defined pous.
        /// </remarks>
        /// <param name="bindingKind">Represents the kind of binding,
        /// either fully resolved or not.</param>
        /// <returns>
        /// Returns the file system path; else, <c>null</c>.
        /// </returns>
        public FileSystemInfo GetFileSystemPath(AcfFileSystemBindingKind bindingKind)
        {
            if (this.Category != AcfPouCategory.UserDefined)
            {
                return null;
            }

            FileSystemInfo path = GetFileSystemPathCore(bindingKind);

            return path;
        }

        public string TemporaryGetPouRealFullyQualifiedPath()
        {
            // The parent must be file system bound; the parent path, or its directory when it is a
            // file, is the POU folder.
            var directory = ((IAcfFileSystemBound)this.Parent).GetFileSystemPath(AcfFileSystemBindingKind.Active);

            string pouPath;
            if (directory is FileInfo)
            {
                pouPath = ((FileInfo)directory).Directory.FullName;
            }
            else
            {
                pouPath = directory.FullName;
            }

            return pouPath;
        }

        public FileSystemInfo TemporaryGetRealFileSystemPath(AcfFileSystemBindingKind bindingKind)
        {
            if (this.Category != AcfPouCategory.UserDefined)
            {
                return null;
            }

            string pouPath = TemporaryGetPouRealFullyQualifiedPath();
            // NotResolved uses the name before the last save, so the file still on disk is found.
            string pouName = bindingKind == AcfFileSystemBindingKind.NotResolved
                                    ? this.OriginalName
                                    : this.Name;
            var directory = new FileInfo(Path.Combine(pouPath, Path.ChangeExtension(pouName, ".stf")));
            return directory;
        }

        protected virtual FileSystemInfo GetFileSystemPathCore(AcfFileSystemBindingKind bindingKind)
        {
            var owner = this.Parent;
            // A POU without a parent, for example during import, finds its owner through its row.
            if (owner == null && this.GetPouRow() != null)
            {
                owner = Isa5DataImportCollectionSync.GetRowCollectionProvider(this.GetPouRow());
            }

            if (owner == null || !(owner is IAcfFileSystemBound))
            {
                return null;
            }

            // IEC 61499 service blocks are stored under the library, in the DATA_IEC61499 folder,
            // rather than next to their owner.
            IAcfFileSystemBound parent = (this.Kind == AcfPouKind.ServiceInterface) ? this.GetThreadElements<Isa5Library>().FirstOrDefault() : (IAcfFileSystemBound)owner;
            // NotResolved falls back to the current name when no original name is known.
            string pouName = (bindingKind == AcfFileSystemBindingKind.NotResolved) && !string.IsNullOrEmpty(this.OriginalName)
                                    ? this.OriginalName
                                    : this.Name;

            var directory = parent.GetFileSystemPath(bindingKind);
            string path;
            if (directory is FileInfo)
            {
                path = ((FileInfo)directory).Directory.FullName;
            }
            else
            {
                path = directory.FullName;
            }

            if (this.Kind == AcfPouKind.ServiceInterface)
            {
                // add a specific directory for 61499 block.
                path = Path.Combine(path, "DATA_IEC61499");
            }

            // The body path is always the folder plus the name with ".stf", for example Pump.stf.
            return new FileInfo(Path.Combine(path, Path.ChangeExtension(pouName, ".stf")));
        }


        /// <summary>
        /// Gets or sets the order of the POU.
        /// </summary>
        public virtual int Order
        {
            get
            { 
                return _row == null ? 0 : _row.Order;
            }
            set
            {
                // The early return happens before the rights demand, so setting the current value
                // never prompts or fails.
                if (this.Order == value)
                {
                    return;
                }

                // The property-specific feature argument lets rights checks tell an order change
                // apart from other POU edits.
                var feature = new AcfElementAndPropertyFeatureArgs(this, "Order");
                if (!this.DemandFeature("SetOrder", AcfControlFeatures.EditPou, feature))
                {
                    return;
                }

                var provider = this.Parent as IAcfPouCollectionProvider;
                if (provider != null)
                {
                    // Only siblings of the same concrete kind (program, function or function
                    // block) share an order sequence. For any other subclass, siblings stays null
                    // and the sort below receives a null array.
                    Isa5Pou[] siblings = null;
                    if (this is Isa5Program)
                    {
                        siblings = provider.Pous.OfType<Isa5Program>().ToArray();
                    }
                    else if (this is Isa5Function)
                    {
                        siblings = provider.Pous.OfType<Isa5Function>().ToArray();
                    }
                    else if (this is Isa5FunctionBlock)
                    {
                        siblings = provider.Pous.OfType<Isa5FunctionBlock>().ToArray();
                    }

                    // Checks the current stored order, not the requested value.
                    if (this.Order < 0)
                    {
                        // Shifts the following pous that collide with the restored order.
                        _tempOrder = Math.Abs(this.Order);
                        // When the stored order is negative, it marks a position to restore, and
                        // its absolute value is the target. Siblings are visited in ascending
                        // order, and each one that sits on the running target is pushed up by one.
                        // For example, with a stored order of -3 and siblings at 1, 2, 3 and 4,
                        // the sibling at 3 moves to 4 and the one at 4 moves to 5. This POU then
                        // takes 3. Note that the requested value is not used on this path.
                        var reordered = new Dictionary<Isa5Pou, int>();
                        var others = siblings
                            .Where(p => !ReferenceEquals(this, p))
                            .OrderBy(p => p.Order)
                            .ToArray();
                        for (int i = 0; i < others.Length; i++)
                        {
                            if (others[i].Order == _tempOrder)
                            {
                                _tempOrder++;
                                reordered[others[i]] = _tempOrder;
                            }
                        }

                        // The new orders are collected first and written afterwards, so the loop
                        // above keeps reading the unshifted Order values of the siblings it has
                        // already passed.
                        foreach (var pou in reordered.Keys)
                        {
                            pou.SetOrder(reordered[pou]);
                        }

                        this.SetOrder(Math.Abs(this.Order));
                    }
                    else
                    {
                        // Sorts the pous with this pou placed at the new order, then renumbers them from 1.
                        _tempOrder = value;
                        // Example of moving up: siblings at 1, 2, 3 and this POU at 4 moved to 2
                        // sort as A(1), this, B(2), C(3), and are renumbered 1, 2, 3, 4. Example
                        // of moving down: this POU at 1 moved to 3 among B(2), C(3), D(4) sorts as
                        // B, C, this, D, and becomes 1, 2, 3, 4. Only POUs whose number actually
                        // changes are written.
                        Array.Sort(siblings, new Comparison<Isa5Pou>(this.ComparePouOrder));
                        var reordered = new Dictionary<Isa5Pou, int>();
                        // Renumbering always runs from 1 with no gaps, so any gaps or duplicates
                        // among same-kind siblings are removed by every reorder.
                        for (int i = 0; i < siblings.Length; i++)
                        {
                            if (siblings[i].Order != i + 1)
                            {
                                reordered[siblings[i]] = i + 1;
                            }
                        }

                        foreach (var pou in reordered.Keys)
                        {
                            pou.SetOrder(reordered[pou]);
                        }
                    }
                }
                else
                {
                    this.SetOrder(value);
                }

                // Sends notification to update icon for folded pous and fb folders.
                var solution = this.GetService(typeof(IAcfSolution)) as IAcfSolution;
                if (solution == null)
                {
                    return;
                }

                var treeNode = solution.FindTreeNode(this) as AcfTreeNode;
                if (treeNode != null)
                {
                    treeNode.RefreshParentChildren(true);
                }
            }
        }

        /// <summary>
        /// Sort comparison in which this POU is compared using _tempOrder, the requested position,
        /// instead of its stored order.
        /// </summary>
        private int ComparePouOrder(Isa5Pou a, Isa5Pou b)
        {
            if (ReferenceEquals(a, b))
            {
                return 0;
            }

            var orderA = a.Order;
            var orderB = b.Order;

            if (ReferenceEquals(this, a))
            {
                orderA = _tempOrder;
            }
            else if (ReferenceEquals(this, b))
            {
                orderB = _tempOrder;
            }

            var comparison = orderA.CompareTo(orderB);
            if (comparison != 0)
            {
                return comparison;
            }

            // On a tie with the sibling already at the requested position, a POU moving up (old
            // order greater than the target) goes before that sibling, and a POU moving down goes
            // after it. This is what makes a move in either direction land exactly on the
            // requested index.
            if (ReferenceEquals(this, a))
            {
                if (this.Order > _tempOrder)
                {
                    return -1;
                }

                return 1;
            }

            if (ReferenceEquals(this, b))
            {
                if (this.Order > _tempOrder)
                {
                    return 1;
                }

                return -1;
            }

            // Two distinct siblings that are not this POU and have equal orders compare as 0.
            // Array.Sort is not stable, so their relative order afterwards is unspecified.
            return comparison;
        }

        /// <summary>
        /// Writes the row directly, bypassing the rights demand and the sibling shifting done by
        /// Order; use it only when the whole sequence is being rewritten.
        /// </summary>
        private void SetOrder(int order)
        {
            this.NotifyPropertyChanging("Order");
            _row.Order = order;
            this.NotifyPropertyChanged("Order");
        }

        /// <summary>
        /// Called to get the document factory of this element, ie,
        /// the factory implementation that can initialize a document.
        /// </summary>
        /// <returns>
        /// The document factory for this element.
        /// </returns>
        /// <remarks>
        /// Overidable.
        /// </remarks>
        protected override IAcfDocumentFactory GetDocumentFactoryCore()
        {
            IAcfDocumentFactory result = _documentFactory;
            if (result == null)
            {
                result = this.InitializeDocumentFactory();
            }

            return result;
        }

        private IAcfDocumentFactory InitializeDocumentFactory()
        {
            _documentFactory = new Isa5DocumentFactory();
            this.PostInitializeChild(_documentFactory);
            return _documentFactory;
        }

        internal ZalveLia.Acf.Core.Authoring.AcfHelpLinkFormat _HelpLinkFormat;

        /// <summary>
        /// Id of any help associated with the pou.
        /// </summary>
        internal string _HelpLink = string.Empty;

        /// <summary>
        /// Gets the HelpLink. 
        /// </summary>
        public virtual string HelpLink
        {
            get
            {
                // The format is reset to Html on each read of HelpLink, so HelpLinkFormat reads
                // its default value until HelpLink has been read once.
                _HelpLinkFormat = (AcfHelpLinkFormat)Enum.Parse(typeof(AcfHelpLinkFormat), AcfHelpLinkFormat.URL.ToString("g"));
                return _HelpLink;
            }
        }

        /// <summary>
        /// Gets the format of the HelpLink.
        /// </summary>
        public virtual AcfHelpLinkFormat HelpLinkFormat
        {
            get
            {
                return _HelpLinkFormat;
            }
        }

        /// <summary>
        /// Gets the online behavior of this POU, ie, specification for the run time.
        /// </summary>
        public virtual AcfOnlineBehavior OnlineBehavior
        {
            get
            {
                if (_row == null || _row.IsOnlineBehaviorNull())
                {
                    return AcfOnlineBehavior.Default;
                }
                return (AcfOnlineBehavior)_row.OnlineBehavior;
            }
            set
            {
                _row.OnlineBehavior = (int)value;
            }
        }

        public bool SupportMonitoring
        {
            get
            {
                return this.IsGeneratingMonitoringSymbols;
            }
            set
            {
            }
        }

        /// <summary>
        /// Called to update all references to the given data type.
        /// </summary>
        /// <remarks>
        /// It is expected to return references that require updating the target location.
        /// For example, consider a POU body; this method must ensure that the POU body has no
        /// references whatsoever to the given data type before returning that precise document.
        /// It is not expected to return that POU (even though data type, itself, appear in variables)
        /// since the element is not required to be saved, since data type (and derived) have no
        /// relation to IDE layer (location of elements).
        /// </remarks>
        /// <param name="predicate">Determines where to update data type.</param>
        public void UpdateDataTypeReferences(Predicate<IAcfDataType> predicate)
        {
            // Update variables.
            if (this.IsVariablesInitialized())
            {
                // Checks symbol based types..
                IEnumerable<Isa5Variable> affected =
                    this.Variables
                        .Where(var => predicate(var.DataType))
                        .OfType<Isa5VariableProxy>()
                        .Select(proxy => (Isa5Variable)proxy.GetVariable());
                foreach (var var in affected)
                {
                    var.SetDataTypeToInitialValue();
                }

                // Checks anonymous based types..
                affected =
                    this.Variables
                        .Where(var => var.DataType is Isa5AnonymousArrayType)
                        .Where(var => predicate(((Isa5AnonymousArrayType)var.DataType).ElementDataType))
                        .OfType<Isa5VariableProxy>()
                        .Select(proxy => (Isa5Variable)proxy.GetVariable());
                foreach (var var in affected)
                {
                    var.SetDataTypeToInitialValue();
                }
            }
        }

        /// <summary>
        /// This event handler was created to ensure that a POU stf is not saved when the container resource is saved.
        /// However, the POU stf is to be rewironted to a different file name when the container resource is edited (rename operation for example).
        /// When this happens, the POU stf is transfered automatically onto the new file name, by change on the resource configuration file.
        /// It may appear that the POU stf is saved under a different file name along with the resource, but it is not. It is moved along the configuration file.
        /// </summary>
        /// <param name="sender">The parent resource</param>
        /// <param name="e"></param>
        private void OnResourceOrParentPouSaved(object sender, AcfDocumentSavedEventArgs e)
        {
            // Skips...
            if ((this._pouSavingStatus & AcfElementStatus.IsReadOnly) == AcfElementStatus.IsReadOnly)
                return;

            // Do not proceed if saving was not for a POU...
            if (String.IsNullOrEmpty(this._pouSavingFileName))
                return;

            // Searches the resource...
            IIsa5Resource rParent = this.GetThreadElements<IIsa5Resource>().First();

            // Uses the not resolved path (old name); for IEC 61499 blocks the directory of the POU file is used.
            string resourceFileSystemPath = Kind == AcfPouKind.ServiceInterface
                                    ? Path.GetDirectoryName(this.GetFileSystemPath(AcfFileSystemBindingKind.NotResolved).FullName)
                                    : ((IAcfFileSystemBound)rParent).GetFileSystemPath(AcfFileSystemBindingKind.NotResolved).FullName;

            // Calculates the new full save path.
            string newFileName = Path.Combine(resourceFileSystemPath, this._pouSavingFileName);
            // The moniker must point to the target file before Save, because the document saves to
            // and tracks that name.
            base.Document.Moniker = newFileName;

            // Issues the save request.
            bool forceSave = !GetFileSystemPath(AcfFileSystemBindingKind.NotResolved).Name.Equals(this._pouSavingFileName);
            if (base.Document.IsDirty || forceSave)
            {
                base.Document.Save(newFileName);
                // On a forced save (a rename), annexed documents such as cross references are not
                // rewritten. They are moved below with the other linked files instead.
                if (!forceSave)
                // Must not save the annexed documents (xrefs) if the file has only been renamed
                {
                    // Also saves any annexed documents currently being edited..
                    TrySaveAnnexedDocuments(newFileName);
                }
            }

            // Gets the new full file system save path related to the POU.
            FileSystemInfo fileSystem = GetFileSystemPath(AcfFileSystemBindingKind.NotResolved);
            // newFileName2 is where the linked files must end up. TryMoveLinkedDocumentTo does
            // nothing when it equals newFileName, ignoring case.
            string newFileName2 = Path.Combine(resourceFileSystemPath, fileSystem.Name);

            // Changes the moniker to point to the POU file.
            base.Document.Moniker = fileSystem.FullName;

            // Updates linked documents save paths with the new extension.
            this.TryMoveLinkedDocumentTo(newFileName, newFileName2);
            // Clearing the name marks the save as finished. A second saved notification without a
            // new saving notification then returns early.
            _pouSavingFileName = null;

            // Must be applied after save of POU has completed.
            this.ApplyAutomaticPasswordIfRequired();

            this.NotifyPouSaved();

            // A forced save only happened because of the rename, so the dirty flag is cleared
            // here. It is cleared after DocumentSaved has been raised, so handlers still see the
            // flag set.
            if (forceSave)
            {
                base.Document.IsDirty = false;
            }
        }

        /// <summary>
        /// Called when this POU handles a parent's saving notification.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="AcfDocumentSavingEventArgs"/> instance containing the event data.</param>
        public virtual void OnResourceOrParentPouSaving(object sender, AcfDocumentSavingEventArgs e)
        {
            // Listeners of this POU are told first, with the fully resolved path, so child POUs
            // subscribed to this POU can capture their own state in turn.
            this.NotifyPouSaving(this.GetFileSystemPath(AcfFileSystemBindingKind.Active));

            // Just to ensure that the Pou Body document is initialized.
            // If the editor did not open the Pou body, it does not exist and can't be saved
            this.InitializePouBodyDocumentIfNecessary();

            // Stores the state of the current POU..
            this._pouSavingFileName = Path.GetFileName(base.Document.Moniker);
            // Status is captured now because it may change during the owner's save.
            this._pouSavingStatus = this.Status;
        }


        /// <summary>
        /// Handles the saving notification.
        /// </summary>
        /// <param name="fileSystemInfo"></param>
        private void NotifyPouSaving(FileSystemInfo fileSystemInfo)
        {
            var handler = _documentSaving;
            if (handler != null)
            {
                handler(this, new AcfDocumentSavingEventArgs(fileSystemInfo.FullName));
            }
        }

        /// <summary>
        /// Handles the saved notification.
        /// </summary>
        private void NotifyPouSaved()
        {
            var handler = _documentSaved;
            if (handler != null)
            {
                handler(this, new AcfDocumentSavedEventArgs());
            }
        }


        /// <summary>
        /// Handles a property changed notification.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnPouPropertyChanged(
                object sender, PropertyChangedEventArgs e
                )
        {
            // Looks for the 'Name' property having changed so that we save its original value before it changed.
            if (String.Compare(e.PropertyName, "Name") == 0)
            {
                if (this._originalPOUName == null)
                {
                    this._originalPOUName = base.Name;
                }
            }
        }

        internal void OnPouVariableKindPropertyChanged()
        {
            var categories = new[]
            {
                AcfPouKind.Function, AcfPouKind.FunctionBlock, AcfPouKind.CompositeFunctionBlock,
                AcfPouKind.SfcProgram
            };
            if (!categories.Contains(this.Kind))
            {
                return;
            }

            var variables = this.GetInitialVariables().ToList();
            // Only for kinds whose variable order matters is the variable collection re-sorted to
            // the stored row order.
            Isa5Collection.SortItems(base.Variables, variables);
        }

        /// <summary>
        /// Cleans the generated files of the POU before it is renamed.
        /// </summary>
        private void OnNameChanging()
        {
            // Cleaned files are also recorded in the tombstone, so later file system handling
            // knows they were removed on purpose.
            this.Clean(new Isa5CleanOptions { CleanFiles = true, AddCleanedFileToFileSystemTombstone = true }, null);
        }

        /// <summary>
        /// Prompts the user to set or change the password of this POU.
        /// </summary>
        public void ChangePassword()
        {
            Isa5PasswordDialog dialog;
            bool isFirstAttempt = true;
            bool saveFailed = false;
            // The dialog repeats while the POU stays locked after an OK. Cancel, or a successful
            // change that leaves it unlocked, ends the loop.
            do
            {
                dialog = new Isa5PasswordDialog
                {
                    Topmost = true,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen
                };
                // Set mode is used when only the automatic password (or none) is stored, and
                // Change mode when a user password exists.
                dialog.Settings.Mode = !this.IsPasswordProtected ? PasswordModes.Set : PasswordModes.Change;

                string title = Isa5Settings.Current.ShowFullNameInPasswordDialogTitle ? this.FullName : this.Name;
                if (dialog.Settings.Mode == PasswordModes.Set)
                {
                    dialog.Title = string.Format(Globalization.Password.SetPasswordTitleFormat, title);
                }
                else
                {
                    dialog.Title = string.Format(Globalization.Password.ChangePasswordTitleFormat, title);
                }

                if (!isFirstAttempt)
                {
                    // A failed save is reported once, then the flag is reset so the next retry
                    // shows the normal message.
                    if (saveFailed)
                    {
                        dialog.Settings.WrongPasswordMessage = Globalization.Password.CheckOutError;
                        saveFailed = false;
                    }
                    else if (this.IsLocked)
                    {
                        dialog.Settings.WrongPasswordMessage = Globalization.Password.WrongPassword;
                    }

                    dialog.Settings.IsShowingWrongPasswordMessage = true;
                }

                bool? dialogResult = dialog.ShowDialog();
                if (dialogResult == true && dialog.Settings.Result == PasswordResult.Ok)
                {
                    // With no user password and no old password given, the change is accepted;
                    // otherwise the old password must match the decrypted stored one.
                    if (!this.IsPasswordProtected && dialog.Settings.OldPassword == null
                        || Isa5PasswordEncryption.DecryptPassword(this.Password.ToCharArray()).Equals(dialog.Settings.OldPassword))
                    {
                        this.NotifyPasswordChanging();
                        Isa5Library library = ZalveLia.Acf.AcfUtility.SearchInParent<Isa5Library>(this);
                        // A POU row that has never been saved has no file yet. After a warning,
                        // the project is saved first so there is a file to encrypt; answering No
                        // aborts without changes.
                        if (this.IsRowStateAdded)
                        {
                            var answer = System.Windows.Forms.MessageBox.Show(
                                Globalization.Control.WarningMsgProjectStructureChanged,
                                this.Name,
                                System.Windows.Forms.MessageBoxButtons.YesNo,
                                System.Windows.Forms.MessageBoxIcon.Exclamation,
                                System.Windows.Forms.MessageBoxDefaultButton.Button1);
                            if (answer == System.Windows.Forms.DialogResult.No)
                            {
                                return;
                            }

                            if (library != null)
                            {
                                library.Save();
                            }
                        }

                        // The file is decrypted with the old password before the new one is
                        // stored, because it cannot be decrypted afterwards.
                        if (this.IsEncrypted)
                        {
                            this.Encrypt(false);
                        }

                        this.IsLocked = false;
                        // Setting the new password re-encrypts the file when a password remains. A
                        // missing library makes SetPasswordCore throw NotSupportedException, which
                        // reports as a failed save.
                        if (!this.SavePasswordChange(dialog.Settings.Password))
                        {
                            saveFailed = true;
                        }
                    }
                    else
                    {
                        // A wrong old password locks the POU, so the loop prompts again.
                        this.IsLocked = true;
                        string message = Globalization.DeviceManagement.PasswordError;
                        OutputService.WriteToStatusBar(message);
                        OutputService.PrintToOutputWindow(message, true);
                    }

                    isFirstAttempt = false;
                }
            }
            while ((this.IsLocked || saveFailed) && dialog.Settings.Result == PasswordResult.Ok);
        }

        /// <summary>
        /// Gets a value indicating whether the POU row has been added and not yet saved.
        /// </summary>
        protected virtual bool IsRowStateAdded
        {
            get
            {
                return _row.RowState == DataRowState.Added;
            }
        }

        private bool SavePasswordChange(string newPassword)
        {
            bool saved = true;
            try
            {
                this.Password = newPassword;
                if (this.IsEncrypted)
                {
                    this.Encrypt(true);
                }
            }
            catch (NotSupportedException)
            {
                saved = false;
            }

            return saved;
        }

        private bool QueryEditQuerySave()
        {
            string pouFile = this.GetFileSystemPath(AcfFileSystemBindingKind.NotResolved).FullName;
            // The POU file, its .acfmlge companion and the export XML file are checked out
            // together before any of them is rewritten; missing files are skipped.
            string mlgeFile = Path.ChangeExtension(pouFile, "acfmlge");
            string exportFile = this.GetExportXmlPath();
            var candidates = new List<string> { pouFile, mlgeFile, exportFile };
            var files = new List<string>();
            foreach (var file in candidates)
            {
                if (!string.IsNullOrEmpty(file) && File.Exists(file))
                {
                    files.Add(file);
                }
            }

            if (files.Count > 0)
            {
                if (!AcfVscUtility.QueryEditVscFiles(files.ToArray(), 42u, null))
                {
                    AcfVscLogger.Log("QueryEditQuerySave do not have access to file:" + exportFile, AcfVscLogger.LogLevel.Warning);
                    return false;
                }

                if (!AcfVscUtility.QuerySaveVscFiles(files.ToArray()))
                {
                    AcfVscLogger.Log("QueryEditQuerySave can't save file:" + exportFile, AcfVscLogger.LogLevel.Warning);
                    return false;
                }
            }

            return true;
        }

        private void Encrypt(bool encrypt = true)
        {
            string pouFile = this.GetFileSystemPath(AcfFileSystemBindingKind.NotResolved).FullName;
            string mlgeFile = Path.ChangeExtension(pouFile, "acfmlge");
            // File watching is suspended during the rewrite, so the encryption itself is not
            // reported as an outside change to the files.
            var watcher = this.GetService(typeof(SAcfFileWatcher)) as IAcfFileWatcher;
            if (watcher != null)
            {
                watcher.SuspendFileToWatch(pouFile);
                watcher.SuspendFileToWatch(mlgeFile);
            }

            // The result is not checked; encryption proceeds even when checkout or save is
            // refused.
            this.QueryEditQuerySave();
            if (encrypt)
            {
                // The .acfmlge file is optional and handled only when present.
                Isa5PasswordEncryption.EncryptFile(pouFile, this.Password);
                if (File.Exists(mlgeFile))
                {
                    Isa5PasswordEncryption.EncryptFile(mlgeFile, this.Password);
                }
            }
            else
            {
                Isa5PasswordEncryption.DecryptFile(pouFile, this.Password);
                if (File.Exists(mlgeFile))
                {
                    Isa5PasswordEncryption.DecryptFile(Path.ChangeExtension(pouFile, "acfmlge"), this.Password);
                }
            }

            if (watcher != null)
            {
                watcher.ResumeFileToWatch(pouFile);
                watcher.ResumeFileToWatch(mlgeFile);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this POU is locked by its password.
        /// </summary>
        public virtual bool IsLocked
        {
            get { return this.GetLockedCore(); }
            internal set { this.SetLockedCore(value); }
        }

        protected virtual bool GetLockedCore()
        {
            // Only a user password can lock the POU; the automatic password never does.
            return this.IsPasswordProtected && _locked;
        }

        protected virtual void SetLockedCore(bool value)
        {
            _locked = value;
        }

        /// <summary>
        /// Gets a value indicating whether this POU is protected by a user password.
        /// </summary>
        public bool IsPasswordProtected
        {
            get
            {
                bool isProtected = false;
                if (!string.IsNullOrEmpty(this.Password))
                {
                    // A password equal to the encrypted automatic password is not user protection.
                    if (string.IsNullOrEmpty(Isa5PasswordEncryption.AutomaticPassword)
                        || this.Password != Isa5PasswordEncryption.EncryptPassword(Isa5PasswordEncryption.AutomaticPassword.ToCharArray()))
                    {
                        isProtected = true;
                    }
                }

                return isProtected;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the POU row is deleted.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return _row.RowState == DataRowState.Deleted;
            }
        }

        /// <summary>
        /// Prompts the user for the password until the POU is unlocked or the prompt is cancelled.
        /// </summary>
        public void ValidatePassword()
        {
            // Nothing is asked while suspended or when already unlocked.
            if (this.IsPasswordSuspended || !this.IsLocked)
            {
                return;
            }

            Isa5PasswordDialog dialog;
            bool isFirstAttempt = true;
            do
            {
                dialog = new Isa5PasswordDialog
                {
                    Topmost = true,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    Title = string.Format(
                        Globalization.Password.ValidatePasswordTitleFormat,
                        Isa5Settings.Current.ShowFullNameInPasswordDialogTitle ? this.FullName : this.Name)
                };
                dialog.Settings.Mode = PasswordModes.Validate;
                if (!isFirstAttempt && this.IsLocked)
                {
                    dialog.Settings.WrongPasswordMessage = Globalization.Password.WrongPassword;
                    dialog.Settings.IsShowingWrongPasswordMessage = true;
                    dialog.Settings.IsShowingMessage = false;
                }

                bool? dialogResult = dialog.ShowDialog();
                if (dialogResult == true && dialog.Settings.Result == PasswordResult.Ok)
                {
                    // The entered password is encrypted and compared with the stored encrypted
                    // value; a match unlocks.
                    this.IsLocked = !this.Password.Equals(Isa5PasswordEncryption.EncryptPassword(dialog.Settings.Password.ToCharArray()));
                }

                isFirstAttempt = false;
            }
            while (this.IsLocked && dialog.Settings.Result == PasswordResult.Ok);

            // Cancel is reported by throwing, so callers stop the operation that needed the
            // password.
            if (dialog != null && dialog.Settings.Result == PasswordResult.Cancel)
            {
                throw new Isa5PasswordPromptCanceledByUserException();
            }
        }

        /// <summary>
        /// Called when the password has changed.
        /// </summary>
        public event EventHandler PasswordChanged;

        /// <summary>
        /// Called when the password is about to change.
        /// </summary>
        public event EventHandler PasswordChanging;

        /// <summary>
        /// Gets or sets a value indicating whether password handling is suspended.
        /// </summary>
        public bool IsPasswordSuspended { get; set; }

        private void NotifyPasswordChanging()
        {
            var handler = this.PasswordChanging;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        private void NotifyPasswordChanged()
        {
            var handler = this.PasswordChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Deletes the output and intermediate files generated for this POU.
        /// </summary>
        /// <param name="cleanOptions">The clean options.</param>
        /// <param name="cleanResults">Receives the result of the clean, if not <c>null</c>.</param>
        public virtual void Clean(Isa5CleanOptions cleanOptions, ICollection<Isa5CleanResult> cleanResults = null)
        {
            // Only named, user-defined POUs that are inside the project hierarchy have generated
            // files.
            if (string.IsNullOrEmpty(this.Name)
                || this.Category != AcfPouCategory.UserDefined
                || !this.IsInProjectHierarchy())
            {
                return;
            }

            var result = new Isa5CleanResult(this.FullName);
            // The result is added before files are deleted, so the caller sees it even if deletion
            // throws.
            if (cleanResults != null)
            {
                cleanResults.Add(result);
            }

            if (cleanOptions.CleanFiles)
            {
                Isa5FileSystemTombstoneQueue tombstone = cleanOptions.AddCleanedFileToFileSystemTombstone
                    ? AcfPart.GetServiceFromProvider<Isa5Library>(this).FileSystemTombstone
                    : null;
                FileSystemUtils.DeleteFiles(
                    this.GetPouFullPath(AcfFileSystemBindingKind.Active),
                    this.GetOutputAndIntermediateFilePatterns(),
                    false,
                    result.ListOfDeletedFiles,
                    tombstone);
            }
        }

        /// <summary>
        /// Gets the file patterns of the output and intermediate files generated for this POU.
        /// </summary>
        /// <returns>An enumeration of file patterns.</returns>
        protected virtual IEnumerable<string> GetOutputAndIntermediateFilePatterns()
        {
            string resourceName = string.Empty;
            var resource = ZalveLia.Acf.AcfUtility.SearchInParent<IAcfResource>(this);
            if (resource != null)
            {
                resourceName = ((IAcfNamedPart)resource).Name;
            }

            string name = this.Name;
            foreach (var extension in new[] { ".ast", ".c", ".dop", ".exo", ".fmo", ".h" })
            {
                yield return name + extension;
            }

            // Patterns starting with "*" match files of other POUs in the same folder as well.
            yield return "*.ic";
            yield return "*.lst";
            yield return name + ".map";
            yield return "*.rtc";
            yield return name + ".rcc";
            yield return "*.rws";

            foreach (var extension in new[] { ".sfc", "._ST", ".stp", ".txt" })
            {
                yield return name + extension;
            }

            yield return "*.unc";
            yield return "*.unc_rcc";
            yield return "Compile_*.ics";
            yield return "Compile_*.ict";

            // Resource-level files for POUs follow the pattern resource name + "_Pou_*".
            foreach (var extension in new[] { ".ipa", ".xtc", ".ttc", ".xcc", ".tcc", ".xws", ".tws" })
            {
                yield return resourceName + "_Pou_*" + extension;
            }

            // For a service block, the .stf body itself is among the cleaned files.
            if (this.Kind == AcfPouKind.ServiceInterface)
            {
                yield return name + ".stf";
            }

            if (this.IsInterrupt)
            {
                // Interrupt pous are duplicated at compile time.
                string duplicatedPousNamePattern = "__" + name + "__*";
                foreach (var extension in new[] { ".fmo", ".ic", ".rtc", ".stp", ".txt" })
                {
                    yield return duplicatedPousNamePattern + extension;
                }

                foreach (var extension in new[] { ".xtc", ".ttc", ".xcc", ".tcc", ".xws", ".tws" })
                {
                    yield return resourceName + "_Pou_" + duplicatedPousNamePattern + extension;
                }

                yield return "Compile_" + duplicatedPousNamePattern + ".ics";
                yield return "Compile_" + duplicatedPousNamePattern + ".ict";
                yield return name + "__POUsToDuplicate.dop";
            }
        }

        /// <summary>
        /// Gets the default extension of the exported file.
        /// </summary>
        public override string FileDefaultExtension
        {
            get { return ".isaxml"; }
        }

        /// <summary>
        /// Gets the default name of the exported file.
        /// </summary>
        public override string FileDefaultName
        {
            get { return this.Name; }
        }

        /// <summary>
        /// Called when this element is to be saved for production.
        /// The implementations might ignore or do whatever it wants with the arguments.
        /// Any eventual error should be raised as exception; return value is ignored.
        /// </summary>
        /// <param name="options">A class that contains additional port arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        public override void Serialize(IAcfCorePortArguments options)
        {
            string xmlFile = options.FilePath;
            if (String.IsNullOrEmpty(options.FilePath))
            {
                string path = this.GetPouFullPath();
                xmlFile = path + "\\" + this.FileDefaultName + this.FileDefaultExtension;
            }
            else
            {
                var fileNameAndExt = Path.GetFileName(options.FilePath);
                var fileNameOnly = Path.GetFileNameWithoutExtension(options.FilePath);
                // A path without an extension is treated as a folder. For example, "exports\Pump"
                // becomes "exports\Pump\<FileDefaultName>.isaxml".
                if (String.IsNullOrEmpty(fileNameAndExt) || fileNameOnly == fileNameAndExt)
                {
                    xmlFile = options.FilePath + "\\" + this.FileDefaultName + this.FileDefaultExtension;
                }
                else
                {
                    xmlFile = options.FilePath;
                }
            }

            // It should already exist.. but lets ensure..
            if (!File.Exists(xmlFile))
            {
                var dir = Path.GetDirectoryName(xmlFile);
                if (!String.IsNullOrEmpty(dir) &&!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                // An empty file is created so the export options can be built on an existing path.
                using (File.Create(xmlFile))
                {
                }
            }

            // divert xml output
            var xmlOptions = new ExportOptions(xmlFile, options);
            try
            {
                var pou = new XPou();
                pou.Export(this, xmlOptions);
                var doc = new XDocument();
                doc.Add(pou.Element);
                doc.Save(xmlFile);
            }
            catch (Exception ex)
            {
                OutputService.PrintToOutputWindow(
                    string.Format(
                        "Exception in {0}{1} " + "Serialize, Message={2}"
                        , this.FileDefaultName, this.FileDefaultExtension, ex.Message), true);
                xmlOptions.WriteException(ex);
            }
        }

        /// <summary>
        /// Called when this element is to be loaded.
        /// The implementations might ignore or do whatever it wants with the arguments.
        /// Any eventual error should be raised as exception; return value is ignored.
        /// </summary>
        /// <param name="options">A class that contains additional port arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        public override void Deserialize(IAcfCorePortArguments options)
        {
            // Initializes the import option.
            var importOptions = new ImportOptions(options.FilePath, options);

            try
            {
                // Checks if file exists.
                if (!File.Exists(options.FilePath) || new FileInfo(options.FilePath).Length == 0)
                {
                    if (!importOptions.DeclareOnly)
                    {
                        importOptions.MissingFiles.Add(options.FilePath);
                        importOptions.Messages.Add(string.Format("Missing File : {0}", options.FilePath));
                    }

                    return;
                }

                // Loads the xml file.
                XDocument doc = XDocument.Load(options.FilePath);

                // Creates the element.
                var pou = new XPou { Element = doc.Root };

                // The import assumes the root is an Isa5Library; any other root fails the cast and
                // is reported as an error.
                pou.Import((Isa5Library)this.Root, this, importOptions);
            }
            catch (Exception ex)
            {
                var shell = (IAcfUIShell)AcfShell.Shell.GetService(typeof(SAcfUIShell));
                shell.ReportError(String.Empty, ex, this.GetType(), String.Empty);

                importOptions.WriteException(ex);
            }
        }

        public enum EnumCustomFBDType
        {
            SAMA = 1,
        };

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            var variables = this.Variables;
            if (sender == variables)
            {
                this.OnVariablesListChanged(variables, e);
            }
        }

        private void OnVariablesListChanged(IAcfCollection<IAcfVariable> sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemChanged:
                    var syncRoot = sender.SyncRoot;
                    // Added or changed variables get their order rewritten from their index in the
                    // binding list.
                    Isa5OrderedElement.SetOrder(((ZalveLia.Acf.IAcfCollection)sender).BindingList, e.NewIndex, syncRoot);
                    break;
            }
        }

        protected static readonly Isa5PouValidator _validator = new Isa5PouValidator();
        private static readonly IIsa5SourceCodeGenerator _stfGenerator = new Isa5StfFrameGenerator();
        private static readonly Isa5Collection<IAcfLanguageContainer> _emptyLanguageContainers = new Isa5Collection<IAcfLanguageContainer>();

        internal string DecryptFile(string cryptFile)
        {
            var filepath = string.Empty;
            // A locked POU prompts for the password first, and still-locked after the prompt
            // raises a SecurityException.
            if (!this.IsLocked)
            {
                Isa5PasswordEncryption.DecryptFile(cryptFile, this.Password, ref filepath);
            }
            else
            {
                this.ValidatePassword();
                if (!this.IsLocked)
                {
                    Isa5PasswordEncryption.DecryptFile(cryptFile, this.Password, ref filepath);
                }
                else
                {
                    throw new System.Security.SecurityException("Must supply a valid password to access this Pou");
                }
            }

            return filepath;
        }
        internal bool EncryptFile(string fullName)
        {
            return Isa5PasswordEncryption.EncryptFile(fullName, this.Password);
        }

        /// <summary>
        /// Returns the filepath of the current POU.
        /// </summary>
        /// <returns></returns>
        public string GetPouFullPath(AcfFileSystemBindingKind fileSystemBindingKind = AcfFileSystemBindingKind.Active)
        {
            var path = this.GetFileSystemPath(fileSystemBindingKind);
            return path == null ? String.Empty : Path.GetDirectoryName(path.FullName);
        }

        /// <summary>
        /// Clears the internal dependencies; does nothing by default.
        /// </summary>
        public virtual void InternalDependenciesClear()
        {
        }

        public IIsa5Library Library
        {
            get
            {
                var parent = base.Root as Isa5Library;
                return parent;
            }
        }

        public FileInfo FileInfo
        {
            get
            {
                return this.GetSourceControlFileInfo();
            }
        }

        public override string GetExportXmlPath()
        {
            if (String.IsNullOrEmpty(this.FileDefaultName))
                return String.Empty;

            var resourceSave = this.GetParentElement<IAcfResource>();
            var configSave = this.GetParentElement<IAcfConfiguration>();
            // The export path is library folder / configuration / resource / POU name + ".isaxml",
            // and it can only be built when both a resource and a configuration are above this
            // POU.
            if (resourceSave != null && resourceSave is IAcfCorePort && configSave != null && configSave is IAcfCorePort && this.Library != null && ((IAcfDocument)this.Library).Moniker != null)
            {
                string filepath = Path.GetDirectoryName(((IAcfDocument)this.Library).Moniker); //Gets the directory containing the xml file
                string filename = Path.Combine(filepath, (configSave as IAcfCorePort).FileDefaultName); //add the Config name
                string filename2 = Path.Combine(filename, (resourceSave as IAcfCorePort).FileDefaultName); //add the Resource name
                return Path.Combine(filename2, this.FileDefaultName) + this.FileDefaultExtension;
            }

            AcfVscLogger.Log("GetExportXmlPath of Pou is Null.", AcfVscLogger.LogLevel.Error);
            return String.Empty;
        }

        internal void InitiliazeLangageContainersWithoutPassword()
        {
            // Password prompts are suspended while the containers load, and the POU is left locked
            // afterwards whatever its previous lock state.
            this.IsPasswordSuspended = true;
            this.IsLocked = false;
            // force initialization...
            this.LangageContainers.Any();
            this.IsPasswordSuspended = false;
            this.IsLocked = true;
        }

        /// <summary>
        /// Gets or sets an GUID identifier that is unique per pou.
        /// </summary>
        public System.Guid ElementGuid
        {
            get
            {
                if (_row == null) return _guidId;
                // A missing or empty GUID is replaced on first read, so reading this property can
                // modify the row.
                if (_row.IsGUIDNull() || _row.GUID == System.Guid.Empty)
                {
                    _row.GUID = System.Guid.NewGuid();
                }
                _guidId = _row.GUID;
                return _row.GUID;
            }
            set
            {
                if (_row == null)
                    return;

                // validates uniqueness in the library and sub levels
                if (Isa5SymbolicElementValidator.IsGuidUnique(value, this, this.Library))
                {
                    this._guidId = value;
                    _row.GUID = value;
                }
            }
        }

        System.IDisposable IAcfSuspendableQueryEditPart.SuspendQueryEdit(bool suspend)
        {
            return base.SuspendQueryEdit(suspend);
        }
    }
}
