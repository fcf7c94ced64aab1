/*
 * Holds the variables shown in an LCD display pane. OpenWindowPane attaches a variable provider.
 * Each provider variable gets a VariableWrapper at the same index in _wrapperSource, which feeds a
 * BindingListView. That view's predicate hides wrappers by LCD or communication-access visibility
 * while IsFiltering is on. Debugger mode changes drive Status, and MaxLCDVar comes from the
 * target's custom fields. CloseWindowPane detaches by opening with null.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.DebugEngine;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Workbench.LCDDisplay.Aam;
using ZalveLia.Workbench;
using Microsoft.VisualStudio.Shell.Interop;
namespace ZalveLia.ObviFen.Workbench.LCDDisplay.Model{
    public class LCDDisplayDocument : ObservablePart{
        private readonly ObservableCollection<VariableWrapper> _wrapperSource;

        /// <summary>
        /// This view's source is _wrapperSource while a provider is attached. It is what the pane
        /// shows and what NbLCDVar counts.
        /// </summary>
        private readonly BindingListView<VariableWrapper> _variables;
        private bool _isFiltering = true;
        private IVsWindowFrame _frame;
        private IAcfVariableCollectionProvider _variableProvider;
        private int? _maxLCDVar;
        private int _nbLCDVar;
        private OnlineStatus _status;
        private IWbLCDDisplayService _lcdDisplayService;

        public bool IsLcdDisplay{
            get { return _isLcdDisplay; }
            set { _isLcdDisplay = value; }
        }
        private bool _isLcdDisplay = true;

        public LCDDisplayDocument(){
           _wrapperSource = new ObservableCollection<VariableWrapper>();
        _variables = new BindingListView<VariableWrapper>(Filter);

            // The call right after subscribing sets Status from the current debug mode rather than
            // waiting for the first change.
            DebuggerListener.Instance.OnDebugModeChanged += Instance_OnDebugModeChanged;
            Instance_OnDebugModeChanged(DebuggerListener.Instance.DebugMode);
        }

        public IWbLCDDisplayService LCDDisplayService{
            get { return _lcdDisplayService; }
        }

        public bool IsFiltering{
            get { return _isFiltering; }
            set
            {
                if (_isFiltering != value)
                {
                    _isFiltering = value;
                    // _isFiltering is set before the reset because Filter reads it while the view
                    // is rebuilt.
                    Variables.CallReset();

                    if (_isFiltering)
                    {
                        // Items hidden by the newly enabled filter are collapsed and have their
                        // variables reset.
                        var filteredItems = Variables.GetFilteredItems();
                        foreach (var filteredItem in filteredItems)
                        {
                            filteredItem.IsExpanded = false;
                            filteredItem.ResetVariables(true);
                        }
                    }
                }
            }
        }

        public int? MaxLCDVar{
            get { return _maxLCDVar; }
            private set{
                // The setter raises a property change and recounts NbLCDVar after storing the
                // value.
                _maxLCDVar = value;
                NotifyPropertyChanged(() => NbLCDVar);
                UpdateNbLCDDisplay();
            }
        }

        public int NbLCDVar{
            get { return _nbLCDVar; }
            set{
                if (_nbLCDVar != value){
                    _nbLCDVar = value;
                    NotifyPropertyChanged(() => NbLCDVar);
                }
            }
        }

        public OnlineStatus Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    _status = value;
                    NotifyPropertyChanged(() => Status);
                }
            }
        }

        public void UpdateNbLCDDisplay(){
            // Counts only wrappers currently in the filtered view, so hidden ones with LCDDisplay
            // set are not included.
            NbLCDVar = Variables.Count(v => v.LCDDisplay); 
        }

        /// <summary>
        /// True means hide. With filtering off nothing is hidden. Otherwise IsLcdDisplay picks
        /// which visibility flag decides.
        /// </summary>
        private bool Filter(VariableWrapper wrapper){
            if (IsFiltering){
                if (_isLcdDisplay){
                    return (!wrapper.IsLCDVisible);
                }

                return (!wrapper.IsCommunicationAccessVisible);
            }

            return false;
        }

        #pragma warning disable 1591
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly")]
        public event Action BeforeAddVariables;
        
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly")]
        public event Action AfterAddVariables;

        public IVsWindowFrame Frame{
            get { return _frame; }
            set { _frame = value; }
        }

        public BindingListView<VariableWrapper> Variables{
            get { return _variables; }
        }

        private void Instance_OnDebugModeChanged(AcfDBGMODE dbgMode){
            // Both simulation modes map to Run, and every other mode maps to Offline.
            if (dbgMode == AcfDBGMODE.ACF_BM_SIMULATION || dbgMode == AcfDBGMODE.ACF_BM_SIMU_ONLINE)
            {
                Status = OnlineStatus.Run;
            }else{
                Status = OnlineStatus.Offline;
            }
        }

        public bool OpenWindowPane(IAcfVariableCollectionProvider variableProvider){
            // Passing the already attached provider, or null when none is attached, changes
            // nothing and returns false.
            if (ReferenceEquals(_variableProvider, variableProvider)){
                return false;
            }

            // The display service is looked up only when the provider is also an IServiceProvider.
            // Otherwise the earlier value is kept.
            var serviceProvider = variableProvider as IServiceProvider;
            if (serviceProvider != null)
            {
                _lcdDisplayService = serviceProvider.GetService(typeof(IWbLCDDisplayService)) as IWbLCDDisplayService;
            }

            if (_variableProvider != null){
                _variableProvider.Variables.CollectionChanged -= Variables_CollectionChanged;
                // Wrappers are copied out first so they can be unloaded after leaving the
                // collection that the view watches.
                var tmp = _wrapperSource.ToList();
                _wrapperSource.Clear();
                foreach (VariableWrapper t in tmp){
                    t.Unload(true);
                }
                _variables.SourceCollection = null;
                // The view is empty by now, so the recount this triggers sets NbLCDVar to 0.
                MaxLCDVar = null;
            }

            _variableProvider = variableProvider;

            if (_variableProvider != null){
                _variableProvider.Variables.CollectionChanged += Variables_CollectionChanged;
                // The replayed Reset builds one wrapper per variable before the view is attached,
                // and attaching then rebuilds the view from the full list.
                Variables_CollectionChanged(_variableProvider.Variables,
                                            new NotifyCollectionChangedEventArgs(
                                                NotifyCollectionChangedAction.Reset));
                _variables.SourceCollection = _wrapperSource;
                // This is set last so that the recount sees the newly populated view.
                MaxLCDVar = GetMaxLCDVar();
            }

            return true;
        }

        private int? GetMaxLCDVar()
        {
            int? result = null;
            var resource = _variableProvider as IIsa5Resource;
            if (resource != null)
            {
                var configuration = resource.Parent as IIsa5Configuration;
                var target = configuration.Info as IIsa5Target;
                // The field name is matched ignoring case. Example: value "12" gives 12, while a
                // missing field or a non-numeric value gives null.
                var maxCustomField = target.CustomFields.FirstOrDefault(c => c.Name.Equals("MaxLCDVar", StringComparison.CurrentCultureIgnoreCase));
                int val;
                if (maxCustomField != null && Int32.TryParse(maxCustomField.Value, out val))
                {
                    result = val;
                }
            }

            return result;
        }

        /// <summary>
        /// Mirrors provider changes into _wrapperSource index by index, and the view follows
        /// through its own subscription.
        /// </summary>
        private void Variables_CollectionChanged(object sender,NotifyCollectionChangedEventArgs e){
            switch (e.Action){
                case NotifyCollectionChangedAction.Add:
                    OnAdd(e);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    OnRemove(e);
                    break;

                case NotifyCollectionChangedAction.Replace:
                    // Existing wrappers are kept and only their variable is swapped.
                    for (int i = 0; i < e.NewItems.Count; i++){
                        VariableWrapper wrapper = _wrapperSource[i + e.NewStartingIndex];
                        wrapper.AamVariable = _variableProvider.Variables[i + e.NewStartingIndex];
                    }
                    break;
                case NotifyCollectionChangedAction.Move:
                    OnRemove(e);
                    OnAdd(e);
                    break;

                case NotifyCollectionChangedAction.Reset:
                    {
                        // Existing wrappers are unloaded, then one new wrapper per provider
                        // variable is appended in order.
                        var tmp = _wrapperSource.ToList();
                        _wrapperSource.Clear();
                        foreach (VariableWrapper t in tmp)
                        {
                            t.Unload(true);
                        }

                        _wrapperSource.Clear();
                        foreach (IAcfVariable variable in _variableProvider.Variables)
                        {
                            var wrapper = new VariableWrapper();
                            wrapper.AamVariable = variable;
                            _wrapperSource.Add(wrapper);
                            wrapper.Document = this;
                        }

                        break;
                    }
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public virtual bool IsCommunicationAccessDependencyOverriden
        {
            get { return _isCommunicationAccessDependencyOverriden; }
            set { _isCommunicationAccessDependencyOverriden = value; }
        }
        private bool _isCommunicationAccessDependencyOverriden;

        private void OnAdd(NotifyCollectionChangedEventArgs e){
            // BeforeAddVariables and AfterAddVariables bracket a whole batch of insertions, not
            // each variable.
            if (BeforeAddVariables != null){
                BeforeAddVariables();
            }

            for (int i = 0; i < e.NewItems.Count; i++){
                var wrapper = new VariableWrapper();
                wrapper.AamVariable = _variableProvider.Variables[i + e.NewStartingIndex];
                // Inserted at NewStartingIndex, so alignment holds for additions anywhere in the
                // collection.
                _wrapperSource.Insert(i + e.NewStartingIndex, wrapper);
                wrapper.Document = this;
            }

            if (AfterAddVariables != null){
                AfterAddVariables();
            }
        }

        private void OnRemove(NotifyCollectionChangedEventArgs e){
            // Removal runs from the last old index down, so earlier indices stay valid while later
            // wrappers are removed.
            for (int i = e.OldItems.Count - 1; i >= 0; i--){
                var wrapper = _wrapperSource[i + e.OldStartingIndex];
                wrapper.Unload(true);
                _wrapperSource.RemoveAt(i + e.OldStartingIndex);
            }
        }

        public void CloseWindowPane(){
            // Closing runs the detach path of OpenWindowPane and leaves no provider attached.
            OpenWindowPane(null);
        }
    }
}
