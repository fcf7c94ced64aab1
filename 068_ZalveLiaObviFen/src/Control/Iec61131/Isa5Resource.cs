namespace ZalveLia.ObviFen.Control.Iec61131
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;

  using Microsoft.Win32;

  using ZalveLia.ObviFen.Globalization;
  using ZalveLia.ObviFen.ComponentModel;
  using ZalveLia.ObviFen.DeviceManagement;
  using static ZalveLia.ObviFen.ProjectStructure;
  using ZalveLia.ObviFen.Control;
  using ZalveLia.DotNet.Util;
  using ZalveLia.Acf.Control.Iec61131;
  using ZalveLia.Acf;
  using ZalveLia.Acf.Control;
  using ZalveLia.Acf.Core.Authoring;
  using ZalveLia.Acf.DeviceManagement;
  using ZalveLia.Acf.Fieldbus.Monitor;
  using ZalveLia.Acf.Globalization;

  /// <summary>
  /// The ZalveLia 5 specific implementation of an element representing a resource.
  /// </summary>
  [TypeDescriptionProvider(typeof(TypeDescriptionProviderProxy))]
  [TypeConverter(typeof(ZalveLia.ObviFen.ComponentModel.TypeConverters.ConcreteElementTypeConverter))]
  public partial class Isa5Resource :
    AcfResource,
    IIsa5Resource
  {
    /// <summary>
    /// Extension of the generated linkinfo document.
    /// </summary>
    private const string ENDING_LINKINFO_FILENAME = @"_LinkInfo.mtc";
    /// <summary>
    /// Name of the section in the generated linkinfo document that
    /// describes memory usage.
    /// </summary>
    private const string SECTION_MEMORY = @"MEMORY";
    /// <summary>
    /// The key in the linkinfo section <see cref="SECTION_MEMORY"/>
    /// that specifies code memory usage.
    /// </summary>
    private const string KEY_MEMORY_USAGE_CODE = @"Memory Usage Estimate(Code)";
    /// <summary>
    /// The key in the linkinfo section <see cref="SECTION_MEMORY"/>
    /// that specifies data memory usage.
    /// </summary>
    private const string KEY_MEMORY_USAGE_DATA = @"Memory Usage Estimate(Data)";
    /// <summary>
    /// The key in the linkinfo section <see cref="SECTION_MEMORY"/>
    /// that specifies retain memory usage.
    /// </summary>
    private const string KEY_MEMORY_USAGE_RETAIN = @"Memory Usage Estimate(Retain)";

    /// <summary>
    /// Creates a resource with unknown online status, an empty subscription list, no recorded
    /// on-disk name and the lock set.
    /// </summary>
    public Isa5Resource()
    {
      // The collection is created before subscribing so that any notification handler reached
      // during construction finds a non-null collection of monitoring subscriptions.
      this.MonitoringSubscriptions = new System.Collections.ObjectModel.Collection<Isa5MonitoringSubscription>();
      // Subscription happens in the constructor, so every instance receives notifications from the
      // moment it exists, before any row or name is assigned.
      this.SubscribeToNotifications();

      // (Re-) initialize all properties that are specific to the AAM
      // and have been added later:
      this.status = AcfOnlineStatus.Unknown;
      // Null means no on-disk name has been recorded yet, so it stays distinct from an empty name.
      this._originalResourceName = null;
      // A new resource always starts locked; the lock has to be released explicitly before it
      // counts as unlocked.
      this._locked = true;
    }

    /// <summary>
    /// Mdfconf extension name.
    /// </summary>
    public const string Mdfconf = @"MdfConf";

    /// <summary>
    /// Linkinfo extension name.
    /// </summary>
    public const string Linkinfo = @"_LinkInfo";

    /// <summary>
    /// Mdflinkreport extension name.
    /// </summary>
    public const string Mdflinkreport = @"_MdfLinkReport";

    /// <summary>
    /// The Symbolsdebug extension name.
    /// </summary>
    public const string Symbolsdebug = @"_SymbolsDebug";

    /// <summary>
    /// The Symbolstarget extension name.
    /// </summary>
    public const string Symbolstarget = @"_SymbolsTarget";

    /// <summary>
    /// The Networkconf extension name.
    /// </summary>
    public const string Networkconf = @"NetworkConf.xtc";

    /// <summary>
    /// The Xtc extension name.
    /// </summary>
    public const string Xtc = @".xtc";

    /// <summary>
    /// The Xcc extension name.
    /// </summary>
    public const string Xcc = @".xcc";

    /// <summary>
    /// The Mtc extension name.
    /// </summary>
    public const string Mtc = @".mtc";

    /// <summary>
    /// The Txt extension name.
    /// </summary>
    public const string Txt = @".txt";

    /// <summary>
    /// The BACKUP extension name.
    /// </summary>
    public const string BACKUP = @".s";
    /// <summary>
    /// The SFC extension name.
    /// </summary>
    public const string Sfc = @".sfc";

    #region IIsa5Resource implementation

    /// <summary>
    /// Null until a debug session is assigned; nothing in the constructor creates one.
    /// </summary>
    public Isa5DebugSession DebugSession
    {
      get;
      set;
    }

    /// <summary>
    /// Settable, so the instance created in the constructor may be replaced; the setter accepts
    /// null, after which callers can find no collection here.
    /// </summary>
    public System.Collections.Generic.ICollection<Isa5MonitoringSubscription> MonitoringSubscriptions
    {
      get;
      set;
    }

    #endregion IIsa5Resource implementation

    #region Own Private fields

    /// <summary>
    /// Indicates if online monitoring of any kind is supported by the project.
    /// </summary>
    private bool supportMonitoring = false;

    /// <summary>
    /// Null until first requested, so a resource that never reads its POUs never builds the
    /// collection.
    /// </summary>
    private IAcfCollection<IAcfPou> _pous = null;

    /// <summary>
    /// Row that 'backs' this element, that is un-persisted
    /// data that is associated with the collection.
    /// </summary>
    private ResourcesRow _row;

    /// <summary>
    /// Holds the resource's row in the Resource_properties table, kept apart from the main row.
    /// </summary>
    private Resource_propertiesRow _propertiesRow;

    private ResIXDNetRow _resourceExchangeDispatcherNetwork;

    /// <summary>
    /// The resource name as it is on its file on disk.
    /// </summary>
    protected string _originalResourceName;

    private IAcfCollection<IAcfDataType> _dataTypes;
    /// <summary>
    /// Keeps the data type collection in step with its source in one direction only.
    /// </summary>
    private Isa5CollectionSyncAsym _dataTypesSync;
    private IAcfCollection<IIsa5IODeviceInstance> _resourceIODevices;
    private IAcfCollection<IIsa5ResourceNetworkParameterValue> _resourceNetworkParameterValues;
    private IAcfCollection<IIsa5ResourceNetworkParameter> _resourceNetworkParameter;
    private IAcfCollection<IIsa5ResourceTargetParameterValue> _resourceTargetParameterValues;
    /// <summary>
    /// Null until first needed, like the POU collection.
    /// </summary>
    private IAcfCollection<IIsa5CodeType> _codeTypes = null;
    /// <summary>
    /// Null until a monitoring manager is created for this resource.
    /// </summary>
    private IIsa5ResourceMonitoringManager _monitoringManager = null;
    private IAcfCollection<IAcfVariable> _interrupts;

    /// <summary>
    /// part factory 
    /// </summary>
    protected AcfPartFactory _factory;

    /// <summary>
    /// Starts from the status shared by all Isa5 elements rather than a value of its own.
    /// </summary>
    private AcfElementStatus _status = Isa5Element.DefaultStatus;
    /// <summary>
    /// Empty rather than null, so the name can be read before it is assigned.
    /// </summary>
    private string _name = string.Empty;
    /// <summary>
    /// Guid.Empty marks an element that has no identifier yet.
    /// </summary>
    private Guid _guidId = Guid.Empty;
    #endregion Own Private fields
    #region Own Public Properties

    #region Online state

    /// <summary>
    /// Retrieves or sets time stamp of the last online state query.
    /// </summary>
    private DateTime lastStatusUpdateTime;

    /// <summary>
    /// Remote version of the resource state.
    /// </summary>
    AcfOnlineStatus status;

    /// <summary>
    /// Raised on <see cref="Status"/> change.
    /// </summary>
    System.EventHandler statusChange;

    private EventHandler<AcfDocumentSavingEventArgs> _onSaving;
    private EventHandler<AcfDocumentSavedEventArgs> _onSaved;
    private EventHandler _onPasswordChanging;
    private EventHandler _onPasswordChanged;

    /// <summary>
    /// Retrieves or sets time units in which <see cref="CycleTime"/> is expressed.
    /// </summary>
    private EnumCycleTimeUnits cycleTimeUnits;

    /// <summary>
    /// Retrieves or sets a number of time units defined by <see cref="cycleTimeUnits"/>
    /// in which PLC task is executed.
    /// </summary>
    private int cycleTime;

    #endregion Online state
    #region Un-persisted state

    /// <summary>
    /// Not persisted, so each instance starts from the value set in the constructor, not from
    /// stored data.
    /// </summary>
    private bool _locked;

    /// <summary>
    /// The date of the last successful compilation of the resource.
    /// </summary>
    private DateTime lastCompilationDate;

    /// <summary>
    /// The date the last compilation of the resource
    /// was recorded in the associated database.
    /// </summary>
    private DateTime lastCompilationVersionUpdateDate;

    #endregion Un-persisted state

    #endregion Own Public Properties

    /// <summary>
    /// Imported and exported binding groups are held in separate collections.
    /// </summary>
    private IAcfCollection<IIsa5ImportedBindingGroup> _importedBindingGroups;
    private IAcfCollection<IIsa5ExportedBindingGroup> _exportedBindingGroups;
    /// <summary>
    /// Collects the errors found for this resource's binding variables.
    /// </summary>
    private Isa5BindingVariableErrorCollection _bindingVariableErrors;
  }
}
