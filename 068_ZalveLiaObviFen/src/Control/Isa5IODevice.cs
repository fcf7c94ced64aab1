using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZalveLia.Acf;
using System.Windows.Media.Imaging;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// Implements the ZalveLia 5 I/O device
    /// </summary>
    public class Isa5IODevice : AcfSymbolicElement, IIsa5IODevice, IIsa5DatabaseWrapper, IAcfIoDeviceInfo
    {
        #region private attributes

        /// <summary>
        /// The wrapped typed DataSet row; every property reads and writes through it, so the
        /// wrapper holds no copy of the stored values.
        /// </summary>
        private readonly ProjectStructure._I_O_deviceRow _row;

        private IAcfCollection<IIsa5BoardList> _boardLists = null;
        private IAcfCollection<IIsa5OemParameter> _oemParameters = null;

        private string _HelpLink = null;
        private AcfHelpLinkFormat _HelpLinkFormat;
        #endregion

        #region constructors & destuctors

        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5IODevice"/> class.
        /// </summary>
        /// <param name="row"></param>
        public Isa5IODevice(ProjectStructure._I_O_deviceRow row)
        {
            // A wrapper without a row has nothing to read, so a null row is rejected at
            // construction rather than failing later on first access.
            if (row == null)
            {
                throw new System.ArgumentNullException("row");
            }

            _row = row;
        }

        /// <summary>
        /// Get the row related to the wrapper
        /// </summary>
        /// <returns></returns>
        internal ProjectStructure._I_O_deviceRow GetRow()
        {
            return _row;
        }


        /// <summary>
        /// Used to dispose all resources
        /// </summary>
        /// <param name="disposing">If True, the generic part of the objewct must be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // Child collections are disposed only on an explicit dispose; on finalization they are
            // just dropped, since they may already be finalized themselves.
            if (disposing)
            {
                Isa5Element.DisposePart(_boardLists);
                Isa5Element.DisposePart(_oemParameters);
            }

            // Clearing the fields lets a later access rebuild the collections lazily instead of
            // handing out disposed ones.
            _boardLists = null;
            _oemParameters = null;

            base.Dispose(disposing);
        }
        #endregion

        #region public properties - override

        /// <summary>
        /// Provides the persistent unique identifier
        /// </summary>
        /// <returns></returns>
        protected override AcfPersistId CreateIdCore()
        {
            return _row.PersistId;
        }

        #region Overrided properties - status

        private AcfElementStatus _status = Isa5Element.DefaultStatus;


        /// <summary>
        /// Status of the element
        /// </summary>
        protected override AcfElementStatus GetStatusCore()
        {
            // Deny-access flags inherited from the parent are merged first, then the row state
            // adds its own status bits on top.
            _status = Isa5Element.FollowParentDenyAccesses(this, ref _status);
            return (Isa5RowWrapper.UpdateStatus(_row, ref _status));
        }

        /// <summary>
        /// Sets the parent.
        /// </summary>
        /// <param name="newParent">The new parent.</param>
        protected override void SetParentCore(IAcfElement newParent)
        {
            // A null parent means removal: the row is marked deleted in the DataSet before the
            // base class records the new parent.
            if (newParent == null)
            {
                DetachFromTarget();
            }
            else
            {
                // The new parent must be an Isa5Target; any other element type throws an invalid
                // cast here.
                AttachToTarget((Isa5Target)newParent);
            }

            // The deleted flag is set only when an existing parent is removed, not for an element
            // that never had one.
            if ((base.Parent != null) && (newParent == null))
            {
                Isa5RowWrapper.UpdateDeletedStatus(ref _status);
            }

            base.SetParentCore(newParent);
        }


        /// <summary>
        /// attach the current element to the target pointed by the parent
        /// </summary>
        /// <param name="target"></param>
        private void AttachToTarget(Isa5Target target)
        {
            // Only a detached row is added to the table; a row already in the DataSet is left in
            // place so it is never added twice.
            if (_row.RowState != DataRowState.Detached)
            {
                return;
            }
            ProjectStructure db = ((IIsa5DatabaseWrapper)target).GetDatabase();
            // The target reference is copied before the row is added, so the row enters the table
            // already linked to its target.
            _row.RefTarget = target.GetRow().RefTarget;
            db._I_O_device.Add_I_O_deviceRow(_row);
        }

        /// <summary>
        /// Detach the element from the target pointed by the parent
        /// </summary>
        private void DetachFromTarget()
        {
            // The target link is cleared before Delete, so a deleted row keeps no reference to the
            // target.
            _row.SetRefTargetNull();
            _row.Delete();
        }

        #endregion
        #region overrided properties - name


        /// <summary>
        /// Getter of the Name
        /// </summary>
        /// <returns></returns>
        protected override string GetNameCore()
        {
            if (!_row.IsNameNull())
            {
                return _row.Name;
            }
            
            return string.Empty;
        }

        /// <summary>
        /// setter of the Name
        /// </summary>
        /// <param name="newName">the new name</param>
        protected override void SetNameCore(string newName)
        {
            _row.Name = newName;
        }
        #endregion
        #region overrided properties - comment

        /// <summary>
        /// Getter of the Comment
        /// </summary>
        /// <returns></returns>
        protected override string GetCommentCore()
        {
            if (!_row.IsSingleTextLineNull())
            {
                return _row.SingleTextLine;
            }
            
            return string.Empty;
        }

        #endregion


        #region overrided inner collections


        /// <summary>
        /// Board lists and OEM parameters are appended after the base collections, and reading them
        /// here forces their lazy creation.
        /// </summary>
        protected override IEnumerable<IAcfCollection> GetCollectionsCore()
        {
            return base.GetCollectionsCore().Concat(GetInnerCollections());
        }

        private IEnumerable<IAcfCollection> GetInnerCollections()
        {
            yield return BoardLists;
            yield return OemParameters;
        }
        #endregion

        #endregion

        #region public properties - interface implementation

        /// <summary>
        /// The HelpLink of the var (without the '@' character)
        /// </summary>
        public string HelpLink
        {
            get
            {
                // The parsed help link is cached; an empty result is not cached and is parsed
                // again on every access.
                if (string.IsNullOrEmpty(_HelpLink))
                {
                    IAcfHelpLinkedPart helpLinkedPart = Isa5HelpLinkConverter.GetAcfHelpLink(_row.IsHelpNull() ? string.Empty : _row.Help);
                    _HelpLink = helpLinkedPart.HelpLink;
                    // The format is only filled in as a side effect of reading HelpLink, so
                    // HelpLinkFormat holds its default until HelpLink has been read once.
                    _HelpLinkFormat = helpLinkedPart.HelpLinkFormat;
                }
                return _HelpLink;
            }
        }

        /// <summary>
        /// Gets the help link format.
        /// </summary>
        /// <value>The help link format.</value>
        public AcfHelpLinkFormat HelpLinkFormat
        {
            get { return _HelpLinkFormat; }
        }

        /// <summary>
        /// Min number of channels
        /// </summary>
        public int NbMinChannel
        {
            get
            {
                // A null column reads as 0, so 0 here also means "no limit stored".
                return _row.IsNbMinChannelNull() ? 0 : _row.NbMinChannel;
            }
        }

        /// <summary>
        /// Max number of channels
        /// </summary>
        public int NbMaxChannel
        {
            get
            {
                return _row.IsNbMaxChannelNull() ? 0 : _row.NbMaxChannel;
            }
        }

        /// <summary>
        /// True if it is a simple device
        /// </summary>
        public bool IsSimple
        {
            get
            {
                return !_row.IsIsSimpleNull() && _row.IsSimple;
            }
        }

        /// <summary>
        /// Name of the driver associated with the I/O device
        /// </summary>
        public string DriverName
        {
            get
            {
                return _row.IsDriverNameNull() ? string.Empty : _row.DriverName;
            }
        }

        /// <summary>
        /// Name of the package associated with the driver
        /// </summary>
        public string PackageName
        {
            get
            {
                return _row.IsPackageNameNull() ? string.Empty : _row.PackageName;
            }
        }

        /// <summary>
        /// Indicates if the device is a Input Device (Direction.Input), an Output device (Direction.Output) or an bi-directional (Direction.Both) device
        /// </summary>
        public Isa5Direction Direction
        {
            get
            {
                // A null RefDirection yields the default direction.
                return _row.IsRefDirectionNull() ? default(Isa5Direction) : (Isa5Direction)_row.RefDirection;
            }
        }

        /// <summary>
        /// The variable kind of the device's channels, from its direction (the I/O wiring editor's device info)
        /// </summary>
        public AcfVariableKind ChannelKind
        {
            get
            {
                switch (Direction)
                {
                    case Isa5Direction.Input:
                        return AcfVariableKind.InputVariable;
                    case Isa5Direction.Output:
                        return AcfVariableKind.OutputVariable;
                }
                return AcfVariableKind.Internal;
            }
        }

        /// <summary>
        /// An I/O device keeps no byte order, alignment or picture of its own: as for a target, these are
        /// little endian, no alignment and no picture.
        /// </summary>
        public bool IsBigEndian
        {
            get { return false; }
            set { }
        }

        public int Alignment
        {
            get { return 0; }
            set { }
        }

        public BitmapSource Image
        {
            get { return null; }
        }

        /// <summary>
        /// True if the device must be hidden in the 'add' list
        /// </summary>
        public bool IsHidden
        {
            get
            {
                return _row.IsHidden;
            }
        }

        /// <summary>
        /// Complex option for format of channel's reference 
        /// </summary>
        public Isa5IODeviceComplexOption ComplexOption
        {
            get
            {
                // Stored codes 0 to 3 map to the four options in order; any other code falls back
                // to ChannelOnly.
                switch (_row.ComplexOption)
                {
                    case 0:
                        return Isa5IODeviceComplexOption.None;
                    case 1:
                        return Isa5IODeviceComplexOption.PresetSize;
                    case 2:
                        return Isa5IODeviceComplexOption.FirstDefinedSize;
                    case 3:
                        return Isa5IODeviceComplexOption.AllDefinedSize;
                }
                return Isa5IODeviceComplexOption.None;
            }
        }
        #endregion

        #region private methods - interface implementation

        /// <summary>
        /// Function to be called to return the GetDatabase associated to the wrapper
        /// </summary>
        /// <returns></returns>
        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            return (ProjectStructure)_row.Table.DataSet;
        }
        #endregion

        /// <summary>
        /// Board Lists
        /// </summary>
        public IAcfCollection<IIsa5BoardList> BoardLists
        {
            get
            {
                // The lock makes the lazy creation run once, so concurrent callers share one
                // collection instance.
                lock (base.SyncRoot)
                {
                    return GetBoardList();
                }
            }
        }

        /// <summary>
        /// Create a Board List
        /// </summary>
        /// <returns>The newly created board list</returns>
        public IIsa5BoardList CreateBoardList()
        {
            return (IIsa5BoardList)CreatePart(typeof(IIsa5BoardList));
        }


        private IAcfCollection<IIsa5BoardList> CreateInitialBoardLists()
        {
            return new Isa5IoDeviceReferenceCollection(GetInitialBoardLists());
        }

        IAcfCollection<IIsa5BoardList> InitializeBoardLists()
        {
            _boardLists = CreateInitialBoardLists();
            // The collection is assigned to the field before post-initialization, so a nested
            // access during that call sees it and does not recurse.
            PostInitializeChild(_boardLists);
            return _boardLists;
        }

        private IAcfCollection<IIsa5BoardList> GetBoardList()
        {
            return _boardLists ?? InitializeBoardLists();
        }

        private IEnumerable<IIsa5BoardList> GetInitialBoardLists()
        {
            ProjectStructure db = ((IIsa5DatabaseWrapper)this).GetDatabase();
            // Boards are matched by RefCpxDevice against this device's RefDevice and sorted by
            // Order; deleted rows are skipped because reading their columns throws.
            IEnumerable<IIsa5BoardList> boardLists = db.BoardList.Where(boardRow => boardRow.RowState != DataRowState.Deleted && boardRow.RefCpxDevice == GetRow().RefDevice).OrderBy(boardRow => boardRow.Order).Select(boardRow => boardRow.GetWrapper());
            return boardLists;
        }


        /// <summary>
        /// The Type of the device - could be null if not defined
        /// </summary>
        public IAcfDataType DataType
        {
            get
            {
                if (_row.IsRefDefTypeNull())
                {
                    return null;
                }

                ProjectStructure db = ((IIsa5DatabaseWrapper)this).GetDatabase();
                // Looks up the definition row on every read; returns null if no live row matches
                // the reference.
                Isa5DefinitionType dataType = db.Definition_type.Where(defRow => (defRow.RowState != DataRowState.Deleted) && (defRow.RefDefType == GetRow().RefDefType)).Select(defRow => defRow.GetWrapper()).FirstOrDefault();
                return dataType;
            }

            set
            {
                // Only an Isa5DefinitionType is accepted; a null value or another type throws
                // here.
                _row.RefDefType = ((Isa5DefinitionType)value).GetRow().RefDefType;
            }
        }

        #region IAcfDocumentedPart implementation

        /// <summary>
        /// The RTF formatted Documentation of the part
        /// </summary>
        public string Documentation
        {
            get
            {
                return _row.IsCommentNull() ? string.Empty : _row.Comment;
            }

            set
            {
                _row.Comment = value;
            }
        }

        /// <summary>
        /// True if the part accepts rtf format
        /// </summary>
        public bool IsRtfAccepted
        {
            get { return true; }
        }
        #endregion


        /// <summary>
        /// OEM Parameters
        /// </summary>
        public IAcfCollection<IIsa5OemParameter> OemParameters
        {
            get
            {
                lock (SyncRoot)
                {
                    return _oemParameters ?? InitializeOemParameters();
                }
            }
        }


        private IEnumerable<IIsa5OemParameter> GetInitialOemParameters()
        {
            // Parameters come from the row's child relation, without deleted rows, ordered by
            // their RefOemParameter key.
            return _row.GetOEM_parameterRows().Where(parameterRow => (parameterRow.RowState != DataRowState.Deleted)).OrderBy(parameterRow => parameterRow.RefOemParameter).Select(parameterRow => parameterRow.GetWrapper());
        }

        /// <summary>
        /// Makes a new OEM parameter on a fresh row of this device's project data set; the caller adds it to
        /// <see cref="OemParameters"/>.
        /// </summary>
        public IIsa5OemParameter CreateOemParameter()
        {
            ProjectStructure database = ((IIsa5DatabaseWrapper)this).GetDatabase();
            return database.OEM_parameter.NewOEM_parameterRow().GetWrapper();
        }

        private IAcfCollection<IIsa5OemParameter> InitializeOemParameters()
        {
            _oemParameters = new Isa5OEMParameterCollection(GetInitialOemParameters());
            PostInitializeChild(_oemParameters);
            return _oemParameters;
        }
    }
}
