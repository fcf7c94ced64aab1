/*
 * Backs a block-selection dialog. It builds a sorted list of callable POUs visible from the
 * context POU, then tracks the chosen block, the variable provider (a resource, or the context POU
 * itself) and the instance variable, and recomputes validity flags as these change. The
 * constructor runs Init, which fills Blocks, selects the block named by the POU call and picks a
 * provider. Assigning CurrentBlock then cascades into resource locking, provider filtering,
 * instance listing, hidden parameters and EN/ENO state, and assigning CurrentProvider rebuilds the
 * instance list. DoOK commits the choice: it records hidden parameter values, then either attaches
 * an instance variable or rebuilds a variable-input operator, and rolls back if the user cancels
 * or access is denied.
 */
namespace ZalveLia.Workbench.Controls.BlockSelector
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Aam.Util;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Imperative;
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Acf.Control.Network;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Core.Rights;
    using ZalveLia.Acf.VsxBase.Utility;
    using ZalveLia.Workbench.PluginUtilities.Expressions;
    using ZalveLia.Workbench.Aam.BlockSelector;
    using ZalveLia.Workbench.Aam.Core.DeviceManagement;
    using ZalveLia.Workbench.PluginUtilities;
    using ZalveLia.Workbench.Wpf;
    using ZalveLia.Workbench.Globalization;

    /// <summary>
    /// Most setters raise NotifyPropertyChanged only when the value really changes, and several
    /// setters call each other, so assignment order inside a setter matters.
    /// </summary>
    public class BlockSelectorContext : ObservableObject
    {
        /// <summary>
        /// Static, so one width of 450 is shared by every dialog until a caller changes it.
        /// </summary>
        private static double _parameterWidth = 450;

        private readonly ObservableCollection<WbBlockInfo> _blocks = new ObservableCollection<WbBlockInfo>();
        private readonly ObservableCollection<VariableProviderInfo> _providers = new ObservableCollection<VariableProviderInfo>();
        private readonly ObservableCollection<VariableInfo> _instances = new ObservableCollection<VariableInfo>();
        private readonly IAcfLanguageContainer _context;
        private readonly IAcfPouCall _selectedPouCall;
        /// <summary>
        /// The NbInputs setter clamps this to zero or more; ProcessOkFunctionBlock creates that
        /// many derived inputs.
        /// </summary>
        private int _nbInputs;
        private WbBlockInfo _currentBlock;
        /// <summary>
        /// Holds the first block ever assigned to CurrentBlock; InitHiddenParameters compares
        /// against it to choose between the manager's Checked and Default EN/ENO values.
        /// </summary>
        private WbBlockInfo _initialBlock;
        private VariableProviderInfo _currentProvider;
        private VariableInfo _currentInstance;
        private string _instanceState = string.Empty;
        private bool _isShowingInstances;
        /// <summary>
        /// The unattached variable that AddDefaultInstance appends last to Instances;
        /// ProcessOkInstanceBlock names it and adds it to the provider when a new instance is
        /// needed.
        /// </summary>
        private VariableInfo _defaultVariableInfo;
        private string _instanceName;
        private string _filter = string.Empty;
        private IAcfLibrary _library;
        private readonly IAcfPou _contextPou;
        private bool _isShowingResources;
        private bool _isOK;
        private bool _isValid;
        private bool _isBlockValid;
        private bool _isInstanceNameValid;
        private bool _isNbInputsValid;
        private string _errorMessage;
        private ICollectionView _blockViewSource;
        private bool _isResourceEnabled;
        private bool _isExpanded;
        private readonly IWbBlockSelectorManager _manager;
        private string _defaultF1KeyWord;
        private string _currentBlockTitle;
        private ICollectionView _providersView;
        private bool _isEnEno;
        private bool _isEnEnoEnabled;
        /// <summary>
        /// Static, like _parameterWidth, so the value is shared across all dialog instances.
        /// </summary>
        private static bool _showParameters;
        /// <summary>
        /// Filled by DoOK, keyed by hidden variable name, and emptied again by OkExceptionRollBack.
        /// </summary>
        private readonly Dictionary<string, IAcfElementaryValue> _hiddenParameterValues = new Dictionary<string, IAcfElementaryValue>();
        private readonly ObservableCollection<HiddenParameter> _parameters = new ObservableCollection<HiddenParameter>();
        private bool _showHiddenParameters;

        /// <summary>
        /// Wraps the bare names in a DummyPouCall so InitBlockList can later resolve the called POU
        /// from the instance name.
        /// </summary>
        public BlockSelectorContext(IAcfLanguageContainer context, string calledPouName, string instanceName, bool isExpanded, IWbBlockSelectorManager manager)
            : this(context, new DummyPouCall(calledPouName, instanceName), isExpanded, manager)
        {
        }

        /// <summary>
        /// _nbInputs and the manager must be set before Init, because Init copies NbInputs into the
        /// matched block and the CurrentBlock setter reads the manager for EN/ENO.
        /// </summary>
        public BlockSelectorContext(IAcfLanguageContainer context, IAcfPouCall pouCall, bool isExpanded, IWbBlockSelectorManager manager)
        {
            _context = context;
            _manager = manager;
            _contextPou = (IAcfPou)context.GetService(typeof(IAcfPou));
            _nbInputs = manager.NbInputs;
            _selectedPouCall = pouCall;
            _isExpanded = isExpanded;
            // Seeds EN/ENO from the manager's last checked state; selecting a block in Init can
            // override it through InitHiddenParameters.
            IsEnEno = manager.EnEno.Checked;
            Init();
        }

        private void Init()
        {
            // The library can be null; DefaultF1KeyWord checks for that before using it.
            _library = ((IAcfElement)ContextPou).GetThreadElements<IAcfLibrary>().FirstOrDefault();

            // Blocks must be filled before the lookups below, and InitBlockList may also resolve
            // CalledPou for a DummyPouCall, so the CalledPou test has to come after it.
            InitBlockList();

            // A resolved call is matched by POU reference. Before selection, NbInputs is written
            // into the block so the setter's NbInputs = CurrentBlock.NbInputs keeps the manager's
            // count.
            if (_selectedPouCall.CalledPou != null)
            {
                var currentBlock = Blocks.FirstOrDefault(b => b.Pou == _selectedPouCall.CalledPou);
                if (currentBlock != null)
                {
                    currentBlock.NbInputs = NbInputs;
                    CurrentBlock = currentBlock;
                }
            }
            else
            {
                // An unresolved call is matched by short name; Blocks is sorted by Name, so when
                // several POUs share a name, the first in that order wins.
                var currentBlock = Blocks.FirstOrDefault(b => b.Pou.Name == _selectedPouCall.CalledPouName);
                if (currentBlock != null)
                {
                    currentBlock.NbInputs = NbInputs;
                    CurrentBlock = currentBlock;
                }
            }

            // A configuration program lists every resource of every configuration as a provider
            // and defaults to the first. Other programs, function blocks and functions use the
            // context POU itself. CurrentBlock is already set here, so its setter ran against an
            // empty Providers list.
            if (ContextPou is IAcfProgram)
            {
                if (ContextPou.Kind == AcfPouKind.Configuration)
                {
                    // We need to show the resource
                    _isShowingResources = true;

                    var configurationProvider = Library as IAcfConfigurationCollectionProvider;
                    if (configurationProvider != null)
                    {
                        // Resources that are not variable collection providers are dropped by
                        // OfType.
                        var resources = configurationProvider.Configurations.SelectMany(c => c.Resources).OfType<IAcfVariableCollectionProvider>();
                        var variableProviders = new List<VariableProviderInfo>();
                        foreach (var variableCollectionProvider in resources)
                        {
                            variableProviders.Add(new VariableProviderInfo(this, variableCollectionProvider));
                        }

                        // Providers are added in Name order, so Providers.FirstOrDefault is the
                        // alphabetically first resource.
                        foreach (var providerInfo in variableProviders.OrderBy(p => p.Name))
                        {
                            Providers.Add(providerInfo);
                        }

                        CurrentProvider = Providers.FirstOrDefault();
                    }
                }
                else
                {
                    CurrentProvider = new VariableProviderInfo(this, ContextPou);
                }
            }
            else if (ContextPou is IAcfFunctionBlock || ContextPou is IAcfFunction)
            {
                CurrentProvider = new VariableProviderInfo(this, ContextPou);
            }

            // A distributed call bound to a resource overrides the choice above; if no listed
            // provider matches, CurrentProvider becomes null and the instance list is cleared.
            if (_selectedPouCall is IAcfDistributedPouCall)
            {
                var distributedPouCall = _selectedPouCall as IAcfDistributedPouCall;
                if (distributedPouCall.Resource != null)
                {
                    CurrentProvider = Providers.FirstOrDefault(p => p.Provider == distributedPouCall.Resource);
                }
            }
            
            // The CurrentProvider setter already rebuilt Instances and selected the default entry;
            // here the call's existing instance is selected instead, or null if it is not listed.
            if (_selectedPouCall.Instance != null)
            {
                CurrentInstance = Instances.FirstOrDefault(i => i.Variable == _selectedPouCall.Instance);
            }
        }

        public static double ParameterWidth
        {
            get { return _parameterWidth; }
            set { _parameterWidth = value; }
        }

        public static bool ShowParameters
        {
            get { return _showParameters; }
            set { _showParameters = value; }
        }

        public IWbBlockSelectorManager Manager
        {
            get { return _manager; }
        }

        /// <summary>
        /// Looked up lazily from the library's help link provider and cached once found. When no
        /// link exists it returns empty without caching, so the lookup repeats on every read; with
        /// no library or provider it returns the cached field, which may be null.
        /// </summary>
        public string DefaultF1KeyWord
        {
            get
            {
                if (string.IsNullOrEmpty(_defaultF1KeyWord) && _library != null)
                {
                    var hlp = this._library.GetService(typeof(IAcfHelpLinkProvider)) as IAcfHelpLinkProvider;
                    if (hlp != null)
                    {
                        IAcfHelpLinkedPart hlInfo = hlp.GetHelpLink(typeof(IWbBlockSelectorManager), null);
                        if (hlInfo == null)
                        {
                            return string.Empty;
                        }

                        return _defaultF1KeyWord = hlInfo.HelpLink;
                    }
                }

                return _defaultF1KeyWord;
            }
        }

        /// <summary>
        /// Set true at the end of a successful DoOK and false when DoOK handles an exception;
        /// raises no change notification.
        /// </summary>
        public bool IsOK
        {
            get { return _isOK; }
            set { _isOK = value; }
        }

        public IAcfLibrary Library
        {
            get { return _library; }
        }

        public IAcfLanguageContainer Context
        {
            get { return _context; }
        }

        /// <summary>
        /// Created in InitBlockList and used there to find every POU and to resolve a
        /// DummyPouCall's instance.
        /// </summary>
        public IAcfSymbolicElementTable ContextSymbolicElementTable
        {
            get;
            set;
        }

        public IAcfPou ContextPou
        {
            get { return _contextPou; }
        }

        /// <summary>
        /// Starts from the default resource title and lets a configuration parameter name another
        /// resource key, which is used only if it resolves to a non-empty string. The context POU
        /// name is then appended, e.g. title T and POU Main give "T (Main)".
        /// </summary>
        public string Title
        {
            get
            {
                string title = ResBlockSelector.Title_BlockSelector;
                var titleKeyObj = ParsingUtilities.GetConfigParameter(ParsingUtilitiesConstants.APP_SETTING_BLOCKSELECTOR_NAME, title);
                string titleKey = titleKeyObj.ToString();
                var titleFromResources = ResBlockSelector.ResourceManager.GetString(titleKey);
                if (!string.IsNullOrEmpty(titleFromResources))
                {
                    title = titleFromResources;
                }

                return string.Format("{0} ({1})", title, ContextPou.Name);
            }
        }

        public int NbInputs
        {
            get
            {
                return _nbInputs;
            }

            set
            {
                if (_nbInputs != value)
                {
                    // The comparison happens before clamping, so setting -3 while the value is 0
                    // stores 0 and still raises a notification.
                    _nbInputs = Math.Max(0, value);
                    this.NotifyPropertyChanged(() => NbInputs);
                }
            }
        }

        public bool IsEnEno
        {
            get
            {
                return _isEnEno;
            }

            set
            {
                if (_isEnEno != value)
                {
                    _isEnEno = value;
                    this.NotifyPropertyChanged(() => IsEnEno);
                }
            }
        }

        /// <summary>
        /// Turned off by InitHiddenParameters when the block itself provides both EN and ENO, so
        /// the user cannot untick them.
        /// </summary>
        public bool IsEnEnoEnabled
        {
            get
            {
                return _isEnEnoEnabled;
            }

            set
            {
                if (_isEnEnoEnabled != value)
                {
                    _isEnEnoEnabled = value;
                    this.NotifyPropertyChanged(() => IsEnEnoEnabled);
                }
            }
        }

        public Dictionary<string, IAcfElementaryValue> HiddenParameterValues
        {
            get { return _hiddenParameterValues; }
        }

        public ObservableCollection<HiddenParameter> Parameters
        {
            get { return _parameters; }
        }

        /// <summary>
        /// True when the current block has at least one hidden variable.
        /// </summary>
        public bool ShowHiddenParameters
        {
            get
            {
                return _showHiddenParameters;
            }

            set
            {
                if (_showHiddenParameters != value)
                {
                    _showHiddenParameters = value;
                    this.NotifyPropertyChanged(() => ShowHiddenParameters);
                }
            }
        }

        /// <summary>
        /// Runs from the CurrentBlock setter only for a non-null block. It lists the block's Hidden
        /// variables with their initial values, overrides each value with the existing call's
        /// argument when the call already targets this POU, then settles the EN/ENO state.
        /// </summary>
        private void InitHiddenParameters()
        {
            Parameters.Clear();
            ShowHiddenParameters = false;
            if (_selectedPouCall == null)
            {
                return;
            }

            for (int i = 0; i < CurrentBlock.Pou.Variables.Count; i++)
            {
                var variable = CurrentBlock.Pou.Variables[i];
                // Bit test on the status flags, so variables carrying other flags besides Hidden
                // are included too.
                if ((variable.Status & AcfElementStatus.Hidden) == AcfElementStatus.Hidden)
                {
                    var p = new HiddenParameter();
                    p.Variable = variable;
                    p.Factory = CurrentBlock.Pou;
                    // OriginalValue is kept separately so DoOK can revert a parameter whose edited
                    // text is invalid.
                    p.OriginalValue = p.StringValue = variable.InitialValue.ToString();
                    this.Parameters.Add(p);

                    // Set the actual value, if the current pou call has this parameter
                    if (_selectedPouCall.CalledPou == CurrentBlock.Pou)
                    {
                        // Arguments are matched by variable name, and only an element access with
                        // a non-null Value replaces the initial value.
                        var arg = _selectedPouCall.Arguments.FirstOrDefault(a => (a.Variable != null) && (a.Variable.Name == variable.Name));
                        if (arg != null && arg.Right is IAcfElementAccess)
                        {
                            var oldValue = (IAcfElementAccess)arg.Right;
                            if (oldValue.Value != null)
                            {
                                p.OriginalValue = p.StringValue = oldValue.Reference;
                            }
                        }
                    }
                }
            }

            // Computed after the loop, so the flag reflects the full list rather than each
            // addition.
            ShowHiddenParameters = this.Parameters.Count > 0;

            //- EnEno is added when needed, if it is provided by the manufacturer, it is displayed as an hidden parameter
            if (Manager != null && Manager.EnEno.Visible)
            {
                bool hasEn = false, hasEno = false;
                // A temporary call expression is built on the context POU's first language
                // container, so the block's actual arguments can be checked for EN and ENO.
                var p = this.ContextPou as IAcfLanguageContainerCollectionProvider;
                if (p != null && p.LangageContainers != null && p.LangageContainers.Any())
                {
                    var first = p.LangageContainers.First();
                    var q = this.ContextPou as IAcfSuspendableQueryEditPart;
                    // Query-edit is suspended during creation, and the finally block ends the
                    // suspension even if creation throws.
                    IDisposable iddq = null;
                    if (q != null)
                    {
                        iddq = q.SuspendQueryEdit(false);
                    }
                    
                    IAcfPouCall temp;
                    try
                    {
                        temp = ExpressionFactory.CreateTemporaryExpression(CurrentBlock.Pou, first);
                    }
                    finally
                    {
                        if (iddq != null)
                        {
                            iddq.Dispose();
                        }
                    }

                    // If the context POU has no language containers, this call is skipped and
                    // hasEn and hasEno stay false.
                    HasEnEnoProvidedByManufacturer(temp, out hasEn, out hasEno);
                }

                // Only when both EN and ENO come from the block is the option locked on; the
                // return skips the manager's defaults below.
                if (hasEn)
                {
                    if (hasEno)
                    {
                        IsEnEnoEnabled = false;
                        IsEnEno = true;
                        return;
                    }
                }

                // EN/ENO are optional
                IsEnEnoEnabled = Manager.EnEno.Enabled;
                // Keeping the block the dialog opened with restores the user's last choice, while
                // switching to another block uses the manager's default.
                IsEnEno = (this._initialBlock == CurrentBlock) ? Manager.EnEno.Checked : Manager.EnEno.Default;
            }
        }

        /// <summary>
        /// Determines whether 'EN' and/or 'ENO' variables are provided by the manufacturer.
        /// </summary>
        public static void HasEnEnoProvidedByManufacturer(IAcfPouCall pouCall, out bool hasEn, out bool hasEno)
        {
            hasEn = false;
            hasEno = false;
            if (pouCall != null)
            {
                // Each argument's Reference is compared case-insensitively with the invariant
                // culture, so "en" or "Eno" also match; the loop stops as soon as both are found.
                foreach (var arg in pouCall.Arguments)
                {
                    if (arg != null)
                    {
                        string s = arg.Reference;
                        if (String.Compare("EN", s, true, CultureInfo.InvariantCulture) == 0)
                        {
                            hasEn = true;
                        }
                        else if (String.Compare("ENO", s, true, CultureInfo.InvariantCulture) == 0)
                        {
                            hasEno = true;
                        }
                    }

                    if (hasEn && hasEno)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Selecting a block resets the validity flags, locks the provider to the block's own
        /// resource when needed, decides whether instances are shown, copies the block's input
        /// count, reloads hidden parameters, rebuilds instances, updates the title and refilters
        /// providers, in that order.
        /// </summary>
        public WbBlockInfo CurrentBlock
        {
            get { return _currentBlock; }
            set
            {
                if (_currentBlock != value)
                {
                    _currentBlock = value;
                    this.NotifyPropertyChanged(() => CurrentBlock);
                    if (_initialBlock == null)
                    {
                        _initialBlock = value;
                    }

                    if (CurrentBlock != null)
                    {
                        // A new block starts out fully valid; the InstanceName setter revalidates
                        // the name afterwards.
                        IsBlockValid = true;
                        IsInstanceNameValid = true;
                        IsNbInputsValid = true;

                        var currentLibrary = (IAcfLibrary)ContextPou.GetService(typeof(IAcfLibrary));
                        var currentLibraryDevice = (IAcfLibrary)this.CurrentBlock.Pou.GetService(typeof(IAcfLibrary));

                        var service = CurrentBlock.Pou.GetService(typeof(IAcfResource));
                        // The provider stays selectable when the block comes from another library
                        // than the context POU, or has no resource. For example, with the same
                        // library and a resource present, the choice is disabled and the provider
                        // is forced to that resource below.
                        IsResourceEnabled = currentLibrary != currentLibraryDevice || service == null;
                        if (IsShowingResources && !IsResourceEnabled)
                        {
                            var resource = (IAcfResource)this.CurrentBlock.Pou.GetService(typeof(IAcfResource));
                            // If the block's resource is not among Providers, CurrentProvider
                            // becomes null, and the fallback at the end of this setter picks the
                            // first visible provider.
                            this.CurrentProvider = this.Providers.FirstOrDefault(p => p.Provider == resource);
                        }

                        IsShowingInstances = IsPouInstanciable();
                        // Copied from the block, so each block remembers its own input count
                        // across selections.
                        NbInputs = CurrentBlock.NbInputs;
                        InitHiddenParameters();
                    }
                    else
                    {
                        IsBlockValid = false;
                        IsShowingInstances = false;
                    }

                    // Runs for a null block too, which clears the instance list.
                    ResetInstances();

                    if (CurrentBlock == null)
                    {
                        CurrentBlockTitle = ResBlockSelector.NoBlockSelected;
                    }
                    else
                    {
                        string deviceName = string.Empty;
                        // The title is the block name plus the parent's name, replaced by its
                        // "CatalogId" custom value when that is non-empty; e.g. block ADD under
                        // node Dev1 gives "ADD (Dev1)".
                        var node = this.CurrentBlock.Pou.Parent as IAcfSymbolicElement;
                        if (node != null)
                        {
                            deviceName = node.Name;
                            var devCust = node as IWbDeviceCustomInfo;
                            if (devCust != null)
                            {
                                var cust = devCust.GetDeviceCustomInfoValue("CatalogId");
                                if (!string.IsNullOrEmpty(cust))
                                {
                                    deviceName = cust;
                                }
                            }
                        }

                        CurrentBlockTitle = string.IsNullOrEmpty(deviceName) ? this.CurrentBlock.Name : string.Format("{0} ({1})", this.CurrentBlock.Name, deviceName);
                    }

                    // Refresh reapplies DoFilterProviders against the new block before the
                    // fallback picks the first visible provider.
                    ProvidersViewSource.Refresh();
                    if (CurrentProvider == null)
                    {
                        this.CurrentProvider = ProvidersViewSource.OfType<VariableProviderInfo>().FirstOrDefault<VariableProviderInfo>();
                    }
                }
            }
        }

        public string CurrentBlockTitle
        {
            get { return _currentBlockTitle; }
            set
            {
                if (_currentBlockTitle != value)
                {
                    _currentBlockTitle = value;
                    this.NotifyPropertyChanged(() => CurrentBlockTitle);
                }
            }
        }

        public ObservableCollection<WbBlockInfo> Blocks
        {
            get { return _blocks; }
        }

        public string Filter
        {
            get { return _filter; }
            set
            {
                // After each change the view is refiltered and the first matching block is
                // selected, or null if nothing matches, which marks the block invalid.
                if (_filter != value)
                {
                    _filter = value;
                    this.NotifyPropertyChanged(() => Filter);
                    BlockViewSource.Refresh();
                    var first = BlockViewSource.OfType<WbBlockInfo>().FirstOrDefault<WbBlockInfo>();
                    CurrentBlock = first;
                }
            }
        }

        public ICollectionView BlockViewSource
        {
            get
            {
                if (_blockViewSource == null)
                {
                    // The default view is shared by any control bound directly to Blocks, so this
                    // filter applies to those controls too.
                    _blockViewSource = CollectionViewSource.GetDefaultView(this.Blocks);
                    _blockViewSource.Filter = new Predicate<object>(this.DoFilter);
                }

                return _blockViewSource;
            }
        }

        private bool DoFilter(object obj)
        {
            var block = (WbBlockInfo)obj;
            // Case-insensitive substring match; an empty Filter matches every block because
            // IndexOf of an empty string returns 0.
            return block.Name.IndexOf(Filter, 0, StringComparison.InvariantCultureIgnoreCase) >= 0;
        }

        public bool IsShowingResources
        {
            get { return _isShowingResources; }
        }

        public bool IsResourceEnabled
        {
            get { return _isResourceEnabled; }
            set
            {
                if (_isResourceEnabled != value)
                {
                    _isResourceEnabled = value;
                    this.NotifyPropertyChanged(() => IsResourceEnabled);
                }
            }
        }

        /// <summary>
        /// True when the block can be instantiated in the context POU, which also makes IsValid
        /// require a valid instance name.
        /// </summary>
        public bool IsShowingInstances
        {
            get { return _isShowingInstances; }
            set
            {
                if (_isShowingInstances != value)
                {
                    _isShowingInstances = value;
                    this.NotifyPropertyChanged(() => IsShowingInstances);
                }
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    this.NotifyPropertyChanged(() => IsExpanded);
                }
            }
        }

        public bool IsEditable
        {
            get { return true; }
        }

        public VariableProviderInfo CurrentProvider
        {
            get
            {
                return _currentProvider;
            }

            set
            {
                // The provider's symbolic table is rebuilt before notifying, so handlers see a
                // matching table; instances are then rebuilt for the new scope.
                if (_currentProvider != value)
                {
                    _currentProvider = value;
                    CurrentProviderSymbolicElementTable = CurrentProvider != null ? CurrentProvider.Provider.CreateSymbolicElementTable() : null;
                    this.NotifyPropertyChanged(() => CurrentProvider);
                    ResetInstances();
                }
            }
        }

        public IAcfSymbolicElementTable CurrentProviderSymbolicElementTable
        {
            get;
            set;
        }

        public ObservableCollection<VariableProviderInfo> Providers
        {
            get { return _providers; }
        }

        public ICollectionView ProvidersViewSource
        {
            get
            {
                if (_providersView == null)
                {
                    _providersView = CollectionViewSource.GetDefaultView(this.Providers);
                    _providersView.Filter = new Predicate<object>(this.DoFilterProviders);
                }

                return _providersView;
            }
        }

        /// <summary>
        /// With no block every provider is hidden. A block tied to a resource shows all providers.
        /// A block carrying device info hides providers whose device node points at different info,
        /// and keeps providers that have no device node.
        /// </summary>
        private bool DoFilterProviders(object obj)
        {
            var p = (VariableProviderInfo)obj;

            if (CurrentBlock == null)
            {
                return false;
            }

            var pou = CurrentBlock.Pou;

            var interlockedResourceInfo = pou.GetService(typeof(IAcfResource)) as IAcfResource;
            if (interlockedResourceInfo != null)
            {
                return true;
            }

            var networkDeviceInfo = pou.GetService(typeof(IAcfDeviceInfo)) as IAcfDeviceInfo;
            var node = p.Provider.GetService(typeof(IAcfDeviceNode)) as IAcfDeviceNode;
            if (networkDeviceInfo != null && node != null && node.Info != networkDeviceInfo)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A name matching a listed instance takes that instance's state. Otherwise a throwaway
        /// variable is named and parented to the provider so the validator checks it in that scope,
        /// and the finally block always detaches it again.
        /// </summary>
        public string InstanceName
        {
            get
            {
                return _instanceName;
            }

            set
            {
                if (_instanceName != value)
                {
                    _instanceName = value;
                    // String == is an ordinal, case-sensitive comparison, so "fb1" does not find
                    // "FB1".
                    var found = Instances.FirstOrDefault(i => i.Name == this.InstanceName);
                    if (found != null)
                    {
                        InstanceState = found.InstanceState;
                        IsInstanceNameValid = true;
                    }
                    else if (!string.IsNullOrEmpty(this.InstanceName) && CurrentProvider != null)
                    {
                        var variable = CurrentProvider.Provider.CreateVariable();
                        try
                        {
                            variable.Parent = CurrentProvider.Provider;
                            variable.Name = this.InstanceName;
                            var validator = variable.Validator;
                            var result = validator.Validate(variable);
                            // Only the first validation message is shown, even when several are
                            // reported.
                            if (result.Count > 0)
                            {
                                IsInstanceNameValid = false;
                                InstanceState = "(" + ResBlockSelector.StateError + ")";
                                ErrorMessage = result.First().Message;
                            }
                            else
                            {
                                IsInstanceNameValid = true;
                                InstanceState = "(" + ResBlockSelector.StateNew + ")";
                            }
                        }
                        catch (ArgumentException x)
                        {
                            IsInstanceNameValid = false;
                            InstanceState = "(" + ResBlockSelector.StateError + ")";
                            ErrorMessage = x.Message;
                        }
                        catch (AcfElementAccessDeniedException x)
                        {
                            IsInstanceNameValid = false;
                            InstanceState = "(" + ResBlockSelector.StateError + ")";
                            ErrorMessage = x.Message;
                        }
                        finally
                        {
                            variable.Parent = null;
                        }
                    }
                    else
                    {
                        // An empty name, or a name with no provider to hold it, is invalid.
                        IsInstanceNameValid = false;
                    }

                    this.NotifyPropertyChanged(() => InstanceName);
                    // IsValid depends on the name flag, so bindings are told to re-read it.
                    this.NotifyPropertyChanged(() => IsValid);
                }
            }
        }

        public string InstanceState
        {
            get
            {
                return _instanceState;
            }

            set
            {
                if (_instanceState != value)
                {
                    _instanceState = value;
                    this.NotifyPropertyChanged(() => InstanceState);
                }
            }
        }

        public VariableInfo CurrentInstance
        {
            get
            {
                return _currentInstance;
            }

            set
            {
                if (_currentInstance != value)
                {
                    _currentInstance = value;
                    this.NotifyPropertyChanged(() => CurrentInstance);
                    // The IsValid and IsEnEnoEnabled notifications only prompt bindings to re-read
                    // those values; neither is changed here.
                    this.NotifyPropertyChanged(() => IsValid);
                    this.NotifyPropertyChanged(() => IsEnEnoEnabled);
                    
                    // Reset is called on every listed instance after the selection changes, not
                    // only on the old and new one.
                    foreach (var inst in Instances)
                    {
                        inst.Reset();
                    }
                }
            }
        }

        public ObservableCollection<VariableInfo> Instances
        {
            get { return _instances; }
        }

        /// <summary>
        /// Recomputed on every read. It is false when the context is not editable online; otherwise
        /// it needs both the block and input-count flags, plus the name flag only while instances
        /// are shown.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (!OnlineBehavior.IsElementEditable(this._context))
                {
                    _isValid = false;
                }
                else
                {
                    _isValid = _isBlockValid && _isNbInputsValid;

                    if (_isValid && IsShowingInstances)
                    {
                        _isValid = _isInstanceNameValid;
                    }
                }

                return _isValid;
            }

            // The assigned value is ignored, so statements like IsValid = false only raise
            // notifications and make bindings re-read the getter.
            set
            {
                this.NotifyPropertyChanged(() => IsValid);
                this.NotifyPropertyChanged(() => IsEnEnoEnabled);
            }
        }

        public bool IsBlockValid
        {
            get
            {
                return _isBlockValid;
            }

            set
            {
                if (_isBlockValid != value)
                {
                    _isBlockValid = value;
                    this.NotifyPropertyChanged(() => IsBlockValid);
                    // Goes through the IsValid setter only to raise notifications; the getter
                    // derives the real result.
                    IsValid = _isBlockValid;
                }
            }
        }

        public bool IsInstanceNameValid
        {
            get
            {
                return _isInstanceNameValid;
            }

            set
            {
                if (_isInstanceNameValid != value)
                {
                    _isInstanceNameValid = value;
                    this.NotifyPropertyChanged(() => IsInstanceNameValid);
                    IsValid = _isInstanceNameValid;
                }
            }
        }

        public bool IsNbInputsValid
        {
            get
            {
                return _isNbInputsValid;
            }

            set
            {
                if (_isNbInputsValid != value)
                {
                    _isNbInputsValid = value;
                    this.NotifyPropertyChanged(() => IsNbInputsValid);
                    IsValid = _isNbInputsValid;
                }
            }
        }

        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }

            set
            {
                if (_errorMessage != value)
                {
                    _errorMessage = value;
                    this.NotifyPropertyChanged(() => ErrorMessage);
                }
            }
        }

        /// <summary>
        /// Lists every variable typed as the current block's POU, starting in the current provider
        /// and walking up through each parent that is a POU. For example, a function block provider
        /// nested in a program yields the block's variables first, then the program's, and the
        /// default instance is appended last and selected.
        /// </summary>
        private void ResetInstances()
        {
            Instances.Clear();

            // These early exits leave Instances empty and skip the default entry.
            if (CurrentBlock == null || CurrentProvider == null)
            {
                IsValid = false;
                return;
            }

            if (!IsPouInstanciable())
            {
                IsValid = false;
                return;
            }

            var provider = CurrentProvider.Provider;
            while (provider != null)
            {
                var found = provider.Variables.Where(v => v.DataType == CurrentBlock.Pou);
                foreach (var v in found)
                {
                    Instances.Add(new VariableInfo(v));
                }

                // The walk ends at the first provider that is not a POU, or whose parent is not a
                // variable collection provider.
                var pTmp = provider as IAcfPou;
                if (pTmp != null)
                {
                    provider = pTmp.Parent as IAcfVariableCollectionProvider;
                }
                else
                {
                    provider = null;
                }
            }

            AddDefaultInstance();
            // LastOrDefault picks the default instance that was just appended.
            CurrentInstance = Instances.LastOrDefault();
            IsValid = false;
        }

        /// <summary>
        /// The default variable's name is the existing call's instance name if the call targets
        /// this block and that name is not already listed. Otherwise the block's instance type
        /// generates one from the provider's symbol table; failing both, it stays empty. The
        /// variable is not attached to the provider here.
        /// </summary>
        private void AddDefaultInstance()
        {
            var instanceState = string.Empty;
            var defaultVariable = CurrentProvider.Provider.CreateVariable();
            if (_selectedPouCall != null && _selectedPouCall.Instance != null && !string.IsNullOrEmpty(_selectedPouCall.InstanceName))
            {
                if (_selectedPouCall.CalledPou == CurrentBlock.Pou)
                {
                    // String.Equals is ordinal and case-sensitive, so a listed name differing only
                    // in case does not block reuse.
                    if (!Instances.Any(i => i.Name.Equals(_selectedPouCall.InstanceName)))
                    {
                        defaultVariable.Name = _selectedPouCall.InstanceName;
                    }
                }
            }

            if (string.IsNullOrEmpty(defaultVariable.Name))
            {
                var deviceInstance = CurrentBlock.Pou.GetService(typeof(IAcfPouInstanceType)) as IAcfPouInstanceType;
                if (deviceInstance != null)
                {
                    defaultVariable.Name = deviceInstance.GenerateInstanceName(this.CurrentProviderSymbolicElementTable, instanceState);
                }
            }

            _defaultVariableInfo = new VariableInfo(defaultVariable);
            Instances.Add(_defaultVariableInfo);
        }

        private bool IsPouInstanciable()
        {
            var result = ZalveLia.Acf.Aam.Util.PouUtils.IsInstanciable(ContextPou, CurrentBlock.Pou);
            // Both tuple conditions must hold: the first item true and the second non-null.
            return result.Item1 && (result.Item2 != null);
        }

        /// <summary>
        /// For a DummyPouCall that carries only an instance name, the instance is first resolved in
        /// the context's symbol table to fill in the called POU, its name and the instance. All
        /// POUs are then deduplicated, sorted and passed through AddBlock.
        /// </summary>
        private void InitBlockList()
        {
            ContextSymbolicElementTable = this.Context.CreateSymbolicElementTable();

            if (_selectedPouCall is DummyPouCall)
            {
                if (!string.IsNullOrEmpty(_selectedPouCall.InstanceName))
                {
                    if (string.IsNullOrEmpty(_selectedPouCall.CalledPouName))
                    {
                        var found = ContextSymbolicElementTable.Find<IAcfVariable>(_selectedPouCall.InstanceName);
                        // Find may return null here, in which case the call is left unresolved.
                        if (found != null && found.DataType is IAcfPou)
                        {
                            _selectedPouCall.CalledPou = (IAcfPou)found.DataType;
                            _selectedPouCall.CalledPouName = found.DataType.Name;
                            _selectedPouCall.Instance = found;
                        }
                    }
                }
            }

            var all = ContextSymbolicElementTable.FindAll<IAcfPou>(null).ToList();

            // Do not try to circumvent the following line and do not try to use a more efficient 
            // collection. It is required to keep the previous sorting at full and partial name 
            // level (we need the fully qualified named of the pou)
            var set = new HashSet<IAcfPou>();
            var ascendingSortPouWithFullName = all.OrderBy(b => b.FullName);
            foreach (var acfPou in ascendingSortPouWithFullName)
            {
                // The set drops duplicate references. The later OrderBy on Name is stable, so POUs
                // with equal names keep the order in which the set enumerates them.
                set.Add(acfPou);
            }
                
            var asc = set.OrderBy(b => b.Name);

            foreach (var pou in asc)
            {
                AddBlock(ContextPou, pou);
            }
        }

        /// <summary>
        /// The context POU itself, corners and programs are never offered. A configuration or
        /// resource context offers only function blocks and resources; any other context offers
        /// everything except those, provided the candidate does not contain the context POU among
        /// its descendant types. For example, function G containing function F is skipped while
        /// editing F.
        /// </summary>
        private void AddBlock(IAcfPou contextPou, IAcfPou pou)
        {
            if (contextPou == pou || pou is IAcfCorner || pou is IAcfProgram)
            {
                return;
            }

            if (contextPou.Kind == AcfPouKind.Configuration || contextPou.Kind == AcfPouKind.Resource)
            {
                if (pou.Kind == AcfPouKind.FunctionBlock || pou.Kind == AcfPouKind.Resource)
                {
                    Blocks.Add(new WbBlockInfo(pou, null));
                }
            }
            else if (pou.Kind != AcfPouKind.FunctionBlock && pou.Kind != AcfPouKind.Resource)
            {
                // Testing whether 'pou' has 'contextPou' in its descendants should suffice
                // to avoid cyclic references (but the other two tests are also needed)
                if (!DataTypeUtils.HasDescendantOfType(pou, contextPou as IAcfDataType))
                {
                    Blocks.Add(new WbBlockInfo(pou, null));
                }
            }
        }

        public void DoOK()
        {
            // The EN/ENO choice is written to the manager first and is not undone by the rollback
            // paths below.
            Manager.EnEno.Checked = IsEnEno;

            try
            {
                foreach (var p in this.Parameters)
                {
                    // An invalid edit is reverted to OriginalValue, so every hidden parameter
                    // still gets an entry.
                    if (p.IsValid)
                    {
                        HiddenParameterValues.Add(p.Variable.Name, p.Value);
                    }
                    else
                    {
                        p.StringValue = p.OriginalValue;
                        HiddenParameterValues.Add(p.Variable.Name, p.Value);
                    }
                }

                // Instances shown with a name commit an instance, and instances not shown commit a
                // function. When instances are shown but the name is empty, neither runs.
                if (IsShowingInstances && !string.IsNullOrEmpty(InstanceName))
                {
                    ProcessOkInstanceBlock();
                }
                else if (!IsShowingInstances)
                {
                    ProcessOkFunctionBlock();
                }

                IsOK = true;
            }
            catch (AcfOperationCanceledByUserException)
            {
                OkExceptionRollBack();
                IsOK = false;
                throw;
            }
            catch (AcfElementAccessDeniedException)
            {
                System.Windows.MessageBox.Show(Common.WarningMsgActionNotAllowed, Common.WarningMsgTitle, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                OkExceptionRollBack();
                IsOK = false;
                throw;
            }
        }
        
        private void ProcessOkInstanceBlock()
        {
            // A new variable is needed when nothing is selected, the selection is the unattached
            // default entry, or the typed name differs. The default variable is then renamed,
            // parented and added to the provider, and becomes the current instance.
            if (CurrentInstance == null || CurrentInstance.Variable.Parent == null || CurrentInstance.Variable.Name != InstanceName)
            {
                _defaultVariableInfo.Variable.Name = InstanceName;
                _defaultVariableInfo.Variable.Parent = CurrentProvider.Provider;

                // The block's instance type service, when present, is used as the data type in
                // place of the POU itself.
                var instance = CurrentBlock.Pou.GetService(typeof(IAcfPouInstanceType)) as IAcfPouInstanceType;
                if (instance != null)
                {
                    _defaultVariableInfo.Variable.DataType = instance;
                }
                else
                {
                    _defaultVariableInfo.Variable.DataType = (IAcfDataType)CurrentBlock.Pou;
                }

                CurrentProvider.Provider.Variables.Add(_defaultVariableInfo.Variable);
                CurrentInstance = _defaultVariableInfo;
            }

            var di = CurrentInstance.Variable.DataType;
            if (di != null)
            {
                // The instance's initial value is reset from its data type, as a clone when the
                // value is ICloneable and otherwise as the same object.
                var clonable = di.InitialValue as ICloneable;
                CurrentInstance.Variable.InitialValue = clonable != null ? clonable.Clone() as IAcfValue : di.InitialValue;
            }
        }

        /// <summary>
        /// Used for blocks with a variable number of inputs. It clones the POU's operator, removes
        /// its InputDerived variables and inserts NbInputs new ones at the front, all of the first
        /// removed variable's type; e.g. NbInputs 3 yields i1, i2 and i3 at positions 0 to 2.
        /// </summary>
        private void ProcessOkFunctionBlock()
        {
            if (CurrentBlock.IsInputs)
            {
                var initialOperator = AcfPart.FindSubpart<IAcfOperator>(CurrentBlock.Pou);
                var block = initialOperator != null ? initialOperator.Clone() as IAcfOperator : null;
                if (block != null)
                {
                    var current = block.Variables.Where(v => v.Kind == AcfVariableKind.InputDerived).ToList();
                    // If the operator has no derived inputs, there is no type to copy, so the
                    // block is left unchanged.
                    if (current.Count > 0)
                    {
                        var initialType = current.First().DataType;
                        foreach (var v in current)
                        {
                            block.Variables.Remove(v);
                        }

                        for (int i = 1; i <= NbInputs; i++)
                        {
                            var input = block.CreateVariable();
                            input.Name = string.Format("i{0}", i);
                            input.DataType = initialType;
                            input.Kind = AcfVariableKind.InputDerived;
                            block.Variables.Insert(i - 1, input);
                        }

                        // Assigning a new wrapper runs the whole CurrentBlock cascade again, with
                        // the cloned operator as the block.
                        CurrentBlock = new WbBlockInfo(block, null);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the collected parameter values, detaches the last instance (the default variable
        /// that ProcessOkInstanceBlock may have attached), and rebuilds the list from the provider.
        /// </summary>
        private void OkExceptionRollBack()
        {
            _hiddenParameterValues.Clear();
            var last = Instances.Last();
            last.Variable.Parent = null;
            ResetInstances();
        }

        /// <summary>
        /// Carries only the called POU name and instance name for the name-based constructor, and
        /// reports no EN or ENO variables.
        /// </summary>
        private class DummyPouCall : AcfPouCall
        {
            public DummyPouCall(string calledPouName, string instanceName)
            {
                base.CalledPouName = calledPouName;
                base.InstanceName = instanceName;
            }

            protected override IAcfVariable GetCalledPouEN()
            {
                return null;
            }

            protected override IAcfVariable GetCalledPouENO()
            {
                return null;
            }
        }
    }
}
