using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DALMELIO.DrvAPI;

namespace ZenmeTro
{
    /// <summary>
    /// Connection methods supported by plugin
    /// </summary>
    public enum SupportedConnections
    {
        /// <summary>
        /// The plugin supports only offline connections
        /// </summary>
        Offline = 1,
        /// <summary>
        /// The plugin supports only online connections
        /// </summary>
        Online = 2,
        /// <summary>
        /// The plugin supports both offline and online connections
        /// </summary>
        OfflineAndOnline = 3
    }

    /// <summary>
    /// Flags for defining which ProtocolTypes are valid for a wizard/plugin 
    /// </summary>
    /// <remarks>If a new ProtocolType item is added it must have the corresponding 2^n value added here.</remarks>
    [Flags]
    public enum ProtocolFlags
    {
        /// <summary>
        /// Zero means no protocol is supported; with [Flags], testing (value &amp; None) is always
        /// zero, so compare with None for equality instead.
        /// </summary>
        None = 0,
        SCANport = 1,
        DPI = 2,
        DSI_Single_Drive = 4,
        DSI_Multi_Drive = 8,
        DC_1395 = 16,
        /// <summary>
        /// Equals the OR of every flag above (1|2|4|8|16); a new protocol flag must also be added
        /// here or it is left out of All.
        /// </summary>
        All = 31,
        /// <summary>
        /// EtherNet/IP (a drive reached over the network; not one of the flags of All)
        /// </summary>
        ENIP = 32,
        /// <summary>
        /// The networks a drive-tools device reports as its protocol (not flags of All): CIP,
        /// DeviceNet, Modbus, a root (super) device, Profibus and Profibus multi-drive.
        /// </summary>
        eCIP = 64,
        eDeviceNet = 128,
        eModbus = 256,
        eRoot = 512,
        eProfibus = 1024,
        eProfibusMultiDrive = 2048,
        /// <summary>
        /// An inline connection: the device is edited through the port of a data endpoint table
        /// entry (the wizard browser switches the active entry port for it; not one of All)
        /// </summary>
        Inline = 4096
    }

    /// <summary>
    /// Flags for defining which Platforms are valid for a wizard/plugin 
    /// </summary>
    [Flags]
    public enum PlatformFlags
    {
        /// <summary>
        /// Values are powers of two so a plugin can combine platforms with bitwise OR; there is no
        /// zero member, so an unset value prints as a bare number.
        /// </summary>
        WinPC = 1,
        VersaViewCE = 2,
        PocketPC = 4,
        /// <summary>
        /// Equals WinPC | VersaViewCE | PocketPC (1|2|4); extend it whenever another platform bit
        /// is added.
        /// </summary>
        All = 7
    }

    public enum WizardTypes
    {
        Startup = 1,
        Application = 2,
        Diagnostic = 3,
        Other = 4
    }

    public enum DisableParameterMode
    {
        /// <summary>
        /// First and Last bracket the usable modes, so a range check is value &gt; First &amp;&amp;
        /// value &lt; Last; new modes must go between them to stay inside that range.
        /// </summary>
        First,
        /// <summary>
        /// The object is always enabled
        /// </summary>
        Never,
        /// <summary>
        /// The object is always disabled
        /// </summary>
        Always,
        /// <summary>
        /// The object is disabled when the specified parameter is equal to a value
        /// </summary>
        ValueEqualTo,
        /// <summary>
        /// The object is disabled when the specified parameter is not equal to a value
        /// </summary>
        ValueNotEqualTo,
        /// <summary>
        /// The object is disabled when the a specific parameter is linked to another parameter
        /// </summary>
        ParamLinkedTo,
        /// <summary>
        /// The object is disabled when the a specific parameter is NOT linked to another parameter
        /// </summary>
        ParamNotLinkedTo,
        /// <summary>
        /// The object is disabled when the a specific parameter-bit is true
        /// </summary>
        BitTrue,
        /// <summary>
        /// The object is disabled when the a specific parameter-bit is false
        /// </summary>
        BitFalse,
        /// <summary>
        /// Keep this member last so it stays one past the final real mode.
        /// </summary>
        Last
    }

    public enum DisplayParameterMode
    {
        /// <summary>
        /// First and Last are range markers, not display modes; only ParameterNumber and BitNumber
        /// select a display.
        /// </summary>
        First,
        ParameterNumber,
        BitNumber,
        Last
    }

    /// <summary>
    /// Positions run clockwise from TopCenter; First and Last are range markers and are not
    /// positions.
    /// </summary>
    public enum DisplayValuePosition
    {
        First,
        TopCenter,
        TopRight,
        BottomRight,
        BottomCenter,
        BottomLeft,
        TopLeft,

        Last

    }

    /// <summary>
    /// First and Last bracket the real energize modes; unlike DisableParameterMode there are no
    /// link-based modes, so the two enums' values do not line up and cannot be cast from one to the
    /// other.
    /// </summary>
    public enum EnergizedContactMode
    {
        First,
        /// <summary>
        /// The contact is never energized
        /// </summary>
        Never,
        /// <summary>
        /// The contact is always energized
        /// </summary>
        Always,
        /// <summary>
        /// The contact is energized when the specified parameter is equal to a value
        /// </summary>
        ValueEqualTo,
        /// <summary>
        /// The contact is energized when the specified parameter is not equal to a value
        /// </summary>
        ValueNotEqualTo,
        /// <summary>
        /// The contact is energized when the a specific parameter-bit is true
        /// </summary>
        BitTrue,
        /// <summary>
        /// The contact is energized when the a specific parameter-bit is false
        /// </summary>
        BitFalse,

        Last
    }

    public enum UpdatePriority
    {
        /// <summary>
        /// The explicit 0 and 10 are the values passed to StartUpdates; keep them fixed if the
        /// numbers are stored or sent elsewhere.
        /// </summary>
        UpdateOnChange = 0,
        UpdateAllAtRate = 10
    }

    /// <summary>
    /// Each property returns an Int32 command value for the named action; None_ is the value that
    /// requests no action.
    /// </summary>
    public interface ICommand
    {
        Int32 Stop_
        {
            get;
        }
        Int32 Start_
        {
            get;
        }
        Int32 Jog_
        {
            get;
        }
        Int32 ClearFault_
        {
            get;
        }
        Int32 Forward_
        {
            get;
        }
        Int32 Reverse_
        {
            get;
        }
        Int32 None_
        {
            get;
        }
    }
    /// <summary>
    /// Snapshot of the drive state flags; CommandedDir and ActualDir can differ, for example while
    /// reversing.
    /// </summary>
    public interface IStatus
    {
        Boolean Ready
        {
            get;
        }
        Boolean Running
        {
            get;
        }
        Boolean CommandedDir
        {
            get;
        }
        Boolean ActualDir
        {
            get;
        }
        Boolean Accelerating
        {
            get;
        }
        Boolean Decelerating
        {
            get;
        }
        Boolean Faulted
        {
            get;
        }
    }

    /// <summary>
    /// Defines access to parameters and parameter meta-data.
    /// </summary>
    public interface IParametersAcquisition
    {
        /// <summary>
        /// Start a procedure to get updates to the specified parameters at a set update rate.
        /// </summary>
        /// <param name="UpdateRate">The change in time between updates in milliseconds.</param>
        /// <param name="Priority">Determine how often a parameter is updated; <see cref="UpdatePriority"/></param>
        /// <returns>Zero indicates no error.</returns>
        /// <remarks>This should be called when the diagram becomes visible.</remarks>
        Int32 StartUpdates(Int32 UpdateRate, UpdatePriority Priority);


        /// <summary>
        /// Stop the procedure to get periodic parameter updates.
        /// </summary>
        /// <returns>Zero indicates no error.</returns>
        Int32 StopUpdates();

        /// <summary>
        /// Add parameters to the collection of parameters to get updates periodically.
        /// </summary>
        /// <param name="ParameterIDs">A collection of parameter IDs.</param>
        /// <returns>Zero indicates no error.</returns>
        Int32 AddUpdate(List<ParameterID> ParameterIDs);


        /// <summary>
        /// Remove parameters to the collection of parameters to get updates periodically.
        /// </summary>
        /// <param name="ParameterIDs">A collection of parameter IDs.</param>
        /// <returns>Zero indicates no error.</returns>
        Int32 RemoveUpdate(List<ParameterID> ParameterIDs);

        /// <summary>
        /// Return the collection of parameter IDs that get updates periodically.
        /// </summary>
        /// <returns>Zero indicates no error.</returns>
        Int32 GetUpdate(out List<ParameterID> ParameterIDs);
    }

    /// <summary>
    /// One polling session: Parameters controls what is polled and how often, and results arrive
    /// through ParametersUpdate. Disposed is raised when the session is released, so holders should
    /// drop their reference.
    /// </summary>
    public interface IRAAcquisitionUpdate : IDisposable
    {
        event EventHandler Disposed;
        IParametersAcquisition Parameters
        {
            get;
        }
        StatusAcquisitionCollection Status
        {
            get;
        }
        ControlAcquisitionCollection Control
        {
            get;
        }
        event Parameters_ValIDEventHandler ParametersUpdate;
        event StatusFeedbackEventHandler StatusFeedbackUpdate;
        event LostControlEventHandler LostControl;
        event CommLostEventHandler CommLost;
    }

    public interface IRADeviceDataAcquisition 
    {
        /// <summary>
        /// Each call returns a new session; the handler is given at creation so a communication
        /// loss can be reported before the caller subscribes to CommLost. The caller owns the
        /// returned object and must dispose it.
        /// </summary>
        IRAAcquisitionUpdate GetNewAcquisitionUpdate(CommLostEventHandler commLossEventHandler);
    }

    /// <summary>
    /// Holds one diagram of a device port; disposing it also ends use of its AcquisitionUpdate.
    /// </summary>
    public interface IDiagramDoc : IDisposable
    {
        DiagramID DiagramID { get; }
        String DiagramName { get; }
        IDiagramSet DiagramSet { get; }
        List<DiagramObjectID> GetObjectsUsingParameter(ParameterID parameter);

        List<ParameterID> GetUsedParameters(Boolean IncludeSubObjects);
        System.IO.MemoryStream UnscaledBackgroundStream { get; }
        event EventHandler<EventArgs> UnscaledBackgroundChanged;
        DeviceAccess DeviceAccess { get; }
        IRAAcquisitionUpdate AcquisitionUpdate{get;}

        Int32 DiagramNumber { get; }
        Int32 Port { get; }

        List<IShowDiagramButtonDoc>ShowDiagramDocs{get;}

        List<IContactDoc> ContactDiagramDocs { get; }
        List<ILinkParameterDoc> LinkParameterDiagramDocs { get; }

        /// <summary>
        /// Indicates whether value updates should be handled by display controls
        /// on this diagram.
        /// </summary>
        bool HandleUpdates { get; set; }

        /// <summary>
        /// Diagram numbers of the child diagrams, the same numbers GetDiagramChildren returns.
        /// </summary>
        List<Int32> ChildDiagrams { get; }
    }

    /// <summary>
    /// Every call but Port and Create_Load takes the schema number from Create_Load and returns
    /// false on failure, in which case the out values cannot be relied on. Release with the same
    /// number when finished.
    /// </summary>
    public interface IDiagramCOMWrapper
    {
        Int32 Port { get; }
        Boolean Create_Load( out Int32 nSchemaNumber);
        Boolean Release(Int32 nSchemaNumber);
        Boolean GetDiagramChildren(Int32 nSchemaNumber, Int32 nParentDiagram,out List<Int32>nChildDiagrams);
        Boolean GetDiagramName(Int32 nSchemaNumber, Int32 nDiagramNumber, out String strDiagramName);
        Boolean GetBackgroundImage(Int32 nSchemaNumber, Int32 nDiagramNumber, out System.IO.Stream backgroundImage);
        Boolean GetDrawObjParameterIndicies(Int32 nSchemaNumber, Int32 nDiagramNumber, out List<Int32> indicies);
        Boolean GetDrawObjContactorIndicies(Int32 nSchemaNumber, Int32 nDiagramNumber, out List<Int32> indicies);
        Boolean GetDrawObjShowBtnIndicies(Int32 nSchemaNumber, Int32 nDiagramNumber, out List<Int32> indicies);
        /// <summary>
        /// Fields that the chosen disableMode does not use, such as ParameterLink outside the
        /// linked modes or nParamBit outside the bit modes, carry no meaning.
        /// </summary>
        Boolean GetDrawObjDisableInfo(Int32 nSchemaNumber, Int32 nDiagramNumber, Int32 nDrawObj, out DisableParameterMode disableMode, out ParameterID Parameter, out Int32 nParamInternalValue, out ParameterID ParameterLink, out Int32 nParamBit);
        Boolean GetDrawObjPosition(Int32 nSchemaNumber, Int32 nDiagramNumber, Int32 nDrawObj, out Point location);
        Boolean GetDrvObjShowButtonTarget(Int32 nSchemaNumber, Int32 nDiagramNumber,Int32 nShowButton, out Int32 nDiagramTarget);
        Boolean GetDrawObjParameter_ContactUsesConditional(Int32 nSchemaNumber, Int32 nDiagramNumber, Int32 nParamContact,out Boolean UsesConditionalParam);
        /// <summary>
        /// Gives the count for ConditionalIndex in GetDrawObjParameter_ContactConditionalInfo.
        /// </summary>
        Boolean GetDrawObjParameter_ContactConditionalCount(Int32 nSchemaNumber, Int32 nDiagramNumber, Int32 nParamContact, out Int32 ConditionalCount);
        Boolean GetDrawObjParameter_ContactConditionalInfo(Int32 nSchemaNumber, Int32 nDiagramNumber, Int32 nParamContact,Int32 ConditionalIndex, out Boolean ConditionUsed, out ParameterID DisplayParameter, out List<ConditionalCheck> ConditionalInfo);
        /// <summary>
        /// Draw object indices in drawing order, used to fill ZIndex.
        /// </summary>
        Boolean GetDrawObj_ZOrder(Int32 nSchemaNumber, Int32 nDiagramNumber, out List<Int32>DrawobjZOrder);
        /// <summary>
        /// Given a parameterdoc id return its relevant information
        /// </summary>
        Boolean GetDrawObjParameterInfo(Int32 nSchemaNumber, Int32 nDiagramNumber, Int32 nParamIndex, out ParameterID DisplayParameter, out Boolean ShowLinkData, out DisplayParameterMode DisplayMode, out Int32 DisplayBit);
        /// <summary>
        /// Given a contact id return its relevant information
        /// </summary>
        Boolean GetDrawObjContactInfo(Int32 nSchemaNumber, Int32 nDiagramNumber, Int32 nContactIndex, out ParameterID DisplayParameter, out Boolean NormallyOpen, out Boolean ToggleImageWhenEnergized, out DisplayValuePosition DisplayValuePosition, out Boolean DisplayBitOnly, out EnergizedContactMode EnergizedMode, out Int32 CompareValue, out Int32 CompareBit);
    }

    public interface IDiagramObjDoc
    {
        /// <summary>
        /// The z-index of the object in relation to the other objects in the diagram.
        /// </summary>
        /// <remarks>
        /// Diagrams/tabs/wizards are not objects and do not have one of these.
        /// </remarks>
        Int32 ZIndex { get; set; }

        /// <summary>
        /// Id to identifiy the diagram draw object within the diagram
        /// </summary>
        Int32 DrawObjectID { get; }

        /// <summary>
        /// Returns the diagram document object to which this display object is on.
        /// </summary>
        IDiagramDoc DiagramDocOwner { get; } //This is to later determine if an object is disposed

        /// <summary>
        /// Parameters used in the Object and its sub-objects.
        /// </summary>
        /// <param name="IncludeSubObjects">true includes sub objects</param>
        /// <returns>The parameter IDs.</returns>
        List<ParameterID> GetUsedParameters(Boolean IncludeSubObjects);

        /// <summary>
        /// Set by the owning diagram; while false the object does not act on parameter updates.
        /// </summary>
        Boolean HandleUpdates { get; set; }

        Boolean ParametersUpdated_Handled{get;}

        event EventHandler<EventArgs> ParametersRead_HandledChanged;
        event EventHandler<EventArgs> UpdatingParametersChanged;
    }

    /// <summary>
    /// Navigation runs through SetSelectedDiagramID; BeforeSelect can cancel a change, and
    /// AfterSelect fires only once the change is made.
    /// </summary>
    public interface IDiagramSet : System.ComponentModel.IComponent
    {
        IDiagramDoc SelectedDiagram { get; }
        void GetSelectedDiagramID(out DiagramID diagramID);
        bool SetSelectedDiagramID(DiagramID diagramID);
        event EventHandler<DiagramSetCancelEventArgs> BeforeSelect;
        event EventHandler<DiagramSetEventArgs> AfterSelect;
        event EventHandler<DiagramSetCollectionChange> DiagramsAdded;
        event EventHandler<DiagramSetCollectionChange> DiagramsRemoved;
        IDiagramRootCollection DiagramRoots { get; }
        ToolTip ToolTip { get; }
        /// <summary>
        /// Set from a DiagramsAdded handler to reject the diagrams being added.
        /// </summary>
        Boolean CancelDiagramAdd { set; get; }
        /// <summary>
        /// Raise events and touch controls through this context or ThreadInvoker, because updates
        /// can arrive on other threads.
        /// </summary>
        System.Threading.SynchronizationContext Context { get; }
        Boolean DiagramExists(DeviceAccess deviceAccess, Int32 port);
        structFullParameterInfo GetNonValueFullInfo(IDiagramControl control, ParameterID parameter);
        ThreadInvoker ThreadInvoker { get; }
    }

    public interface IDiagramRootCollection : IDictionary<DiagramRootID, IDiagramTreeNode>, IDisposable
    {
        /// <summary>
        /// Adds the diagrams of a device/port combination.
        /// </summary>
        /// <param name="key">Uniquely identifies the device/port combination</param>
        Boolean Add(DiagramRootID key);
        /// <summary>
        /// Adds every port of the device; the overload below adds a single port. Both return false
        /// when nothing is added.
        /// </summary>
        Boolean Add(DeviceAccess deviceAccess);
        Boolean Add(DeviceAccess deviceAccess,Int32 port);
        /// <summary>
        /// Asynchronous form of Add; watch DiagramsAdded for the result.
        /// </summary>
        void BeginAdd(DeviceAccess deviceAccess);
        void BeginAdd(DeviceAccess deviceAccess, Int32 port);
        void BeginAdd(DiagramRootID key);
        List<DiagramObjectID> FindObjects(DeviceAccess deviceAccess, ParameterID parameter);
        IDiagramDoc FindDiagram(DiagramID diagramID);
        /// <summary>
        /// Lookup by a single diagram, as opposed to the dictionary indexer keyed by root.
        /// </summary>
        IDiagramTreeNode this[DiagramID key]{get;}
    }

    public interface IDiagramControl
    {
        /// <summary>
        /// Smallest scale at which the control stays readable with this font; SetZoomScale may
        /// refuse a scale below it by returning false.
        /// </summary>
        SizeF GetMinimumScaling(Font font, Graphics g);
        Rectangle Bounds { get;}
        Boolean SetZoomScale(SizeF scale, Font font);
        event MouseEventHandler MouseClick;
        event MouseEventHandler MouseWheel;
        event MouseEventHandler MouseMove;
        void SetUseParamAwareControl(Boolean UseParamAwareControl);
        IDiagramObjDoc Document { get; }
        /// <summary>
        /// Call before first use; false means the control could not set itself up.
        /// </summary>
        bool Initialize();
    }

    public delegate void LostControlEventHandler(Object sender, LostControlEventArgs e);
    public delegate void Parameters_ValIDEventHandler(Object sender, Parameters_ValIDEventArgs e);
    public delegate void StatusFeedbackEventHandler(Object sender, StatusFeedbackEventArgs e);

    /// <summary>
    /// The child diagrams are the list items; Parent is null at a root.
    /// </summary>
    public interface IDiagramTreeNode : IList<IDiagramTreeNode>
    {
        IDiagramTreeNode Parent { get; }
        IDiagramDoc DiagramDoc { get; }
    }

    public interface IShowDiagramButtonDoc:IDisableObjDoc
    {
        Size ShowDiag_UnscaledSize { get; }
        DiagramID ShowDiag_DiagramTarget { get; set; }
        event EventHandler<DiagramTargetEventArgs> ShowDiag_DiagramTargetChanged;
    }
    public interface IDisableObjDoc:IDiagramObjDoc, IDisposable
    {
        event EventHandler<EventArgs> LocationChanged;
        event EventHandler<EnableChangeEventArgs> EnabledChanged;
        /// <summary>
        /// Position before zoom scaling; the control applies the scale itself.
        /// </summary>
        Point UnscaledLocation{set;get;}
        Boolean Enabled{ get; }
        DiagramObjectID DiagramObjectID{get;}
    }
    public interface IParameterDoc : DisableConditionalDoc
    {
        ParameterID DefaultParameter { get; set; }
        ParameterID Active_Parameter { get; }
        ParameterValue_ID Active_ParameterValue { get; }

        event EventHandler<EventArgs> Active_ParameterChanged;
        event EventHandler<EventArgs> Active_ParameterValueChanged;
    }
    public interface IContactDoc : IParameterDoc
    {
        event EventHandler<EventArgs> Contact_InfoChanged;
        /// <summary>
        /// The active, closed and energized states are worked out from the live value using the
        /// energize mode, NormallyOpen and the compare settings; a change to any of them raises
        /// Contact_InfoChanged.
        /// </summary>
        Boolean Contact_IsActive { get; }
        Boolean Contact_IsClosed { get; }
        Boolean Contact_IsEnergized { get; }
        Boolean Contact_NormallyOpen { get; set; }
        Boolean Contact_ToggleWhenEnergized { get; set; }
        Boolean Contact_ShowBitNumberOnly { get; set; }
        Int32 Contact_CompareValue { get; set; }
        Int32 Contact_CompareBit { get; set; }
        DisplayValuePosition Contact_DisplayValuePosition { get; set; }
        EnergizedContactMode Contact_EnergizeMode { get; set; }
        System.Drawing.Color Contact_ActiveBackColor { get; }
    }
    public interface ILinkParameterDoc : IParameterDoc
    {
        Boolean LinkParam_ShowLinkData { get; set; }
        DisplayParameterMode LinkParam_DisplayMode { get; set; }
        Int32 LinkParam_DisplayBit { get; set; }
        event EventHandler<EventArgs> LinkParam_InfoChanged;
    }

}
