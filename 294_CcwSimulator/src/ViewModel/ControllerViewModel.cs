/*
 * Coordinates the simulated controller screen. It holds child view models for the embedded inputs
 * and outputs, the plug-in module slots, the expansions and the switch, and keeps them in step
 * with ControllerModel. InitialConfigurations loads the saved configuration and places plug-in
 * modules through AddUpm, which builds a view model and a UIElement from UpmViewFactory and puts
 * the view on ParentCanvas. Delete, change and reset events remove modules again through
 * DeleteUpm. UpmHolderViewModels and UpmViewModels are both indexed by slot number, and BindEvent
 * subscribes directly to InputsViewModel, OutputsViewModel and ExpansionViewModel, so those must
 * be set before it is called.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ccw.Simulator.Interface;
using Ccw.Simulator.Enum;
using Ccw.Simulator.Factory;
using OptimusWrapper;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Ccw.Simulator.ViewModel
{
    /// <summary>
    /// Controller view model.
    /// </summary>
    public class ControllerViewModel : BaseViewModel, IControllerViewModel
    {
        /// <summary>
        /// Starts as a RegistryManager and can be replaced through RegManager. It is read only
        /// through IsKeepInputs, when the mode changes from Configuration to Run.
        /// </summary>
        private IRegistryManager registryManager = new RegistryManager();
        /// <summary>
        /// Caches the canvas origin in window coordinates. A value of default(Point), that is
        /// (0,0), means the origin has not been computed yet.
        /// </summary>
        private Point offsetPoint;
        private bool isExpandToggleButtonChecked;
        private bool isExpansionViewExpanded;

        /// <summary>
        /// Computes the canvas offset once and then serves it from the cache. If the canvas is not
        /// yet inside a window, it returns (0,0) without caching, so a later read tries again. If
        /// the canvas really sits at (0,0), the cached value equals the default and is simply
        /// recomputed on each read. ParentCanvas must be set first, because Window.GetWindow throws
        /// on null.
        /// </summary>
        private Point OffsetPoint
        {
            get
            {
                if (offsetPoint != default(Point))
                {
                    return offsetPoint;
                }

                Window targetWindow = Window.GetWindow(ParentCanvas);
                if (targetWindow == null)
                {
                    return offsetPoint;
                }

                // Maps the canvas's own (0,0) into window space. For example, a canvas placed 120
                // across and 40 down in the window gives (120,40), which ShowHideWireLine passes
                // to GenerateWireShapes.
                offsetPoint = ParentCanvas.TransformToAncestor(targetWindow).Transform(new Point(0, 0));

                return offsetPoint;
            }
        }

        #region members

        /// <summary>
        /// Occur when on upm expansion updated.
        /// </summary>
        public event EventHandler<EventArgs> OnUpmExpansionUpdated;

        /// <summary>
        /// Reflects the user's expand toggle. Setting the same value does nothing. A new value
        /// first expands or collapses the expansion view, which also updates
        /// IsExpansionViewExpanded, and only then raises the change, so ExpansionViewModel must
        /// already be set.
        /// </summary>
        public bool IsExpandToggleButtonChecked
        {
            get
            {
                return isExpandToggleButtonChecked;
            }

            set
            {
                if (isExpandToggleButtonChecked == value)
                {
                    return;
                }

                isExpandToggleButtonChecked = value;
                ExpandExpansionView(isExpandToggleButtonChecked);
                OnPropertyChanged("IsExpandToggleButtonChecked");
            }
        }

        /// <summary>
        /// Tracks the actual state of the expansion view. It can be true while the toggle is false,
        /// because ShowHideWireLine may open the view to draw a wire.
        /// </summary>
        public bool IsExpansionViewExpanded
        {
            get
            {
                return isExpansionViewExpanded;
            }

            set
            {
                if (isExpansionViewExpanded == value)
                {
                    return;
                }

                isExpansionViewExpanded = value;
                
                OnPropertyChanged("IsExpansionViewExpanded");
            }
        }
        
        /// <summary>
        /// Receives module views in AddUpm and loses them in DeleteUpm. When it is null, modules
        /// are still created and registered but no view is shown.
        /// </summary>
        public Canvas ParentCanvas
        {
            private get;
            set;
        }

        /// <summary>
        /// Gets or sets position top.
        /// </summary>
        public double PositionTop
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets position left.
        /// </summary>
        public double PositionLeft
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the width of the view.
        /// </summary>
        public double ViewWidth
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the height of the view.
        /// </summary>
        public double ViewHeight
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ControllerViewModel"/> is controller power on.
        /// </summary>
        public bool IsControllerPowerOn
        {
            // Reads straight through to the model and raises no property change of its own.
            get { return ControllerModel.IsPowerOn; }
        }

        /// <summary>
        /// Equals the number of holders. ResetUpm indexes UpmViewModels up to this count, so that
        /// list must be at least as long as UpmHolderViewModels.
        /// </summary>
        private int SlotsCount
        {
            get { return UpmHolderViewModels.Count; }
        }

        /// <summary>
        /// Gets or sets upm holder view models.
        /// </summary>
        public List<IHolderViewModel> UpmHolderViewModels
        {
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the controller image.
        /// </summary>
        public BitmapImage ControllerImage
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets led view model.
        /// </summary>
        public ILedViewModel LedViewModel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the inputs' view model.
        /// </summary>
        public IInputsOutputsViewModel InputsViewModel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the outputs' view model.
        /// </summary>
        public IInputsOutputsViewModel OutputsViewModel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets expansion view model.
        /// </summary>
        public IExpansionViewModel ExpansionViewModel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets switch view model.
        /// </summary>
        public ISwitchViewModel SwitchViewModel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets upm view models.
        /// </summary>
        public List<IModuleViewModel> UpmViewModels
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the menu item view models.
        /// </summary>
        public ObservableCollection<IMenuItemViewModel> MenuItemViewModels
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the available ip address List.
        /// </summary>
        public List<IpEntry> IpAddresses
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Wirable CCW wire Shape model
        /// </summary>
        public ObservableCollection<IWireShapeViewModel> WireShapeViewModels
        {
            get;
            set;
        }

        /// <summary>
        /// A flat lookup list filled by ResetAllWireableElements and searched by
        /// GetWireableElementByToolTipContent. It is empty until that method runs.
        /// </summary>
        public List<IWireableElementViewModel> AllWireableElements
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets registry manager.
        /// Used for unit tests.
        /// </summary>
        public IRegistryManager RegManager
        {
            private get
            {
                return registryManager;
            }

            set
            {
                registryManager = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ControllerViewModel"/> is keep inputs.
        /// </summary>
        private bool IsKeepInputs
        {
            // Read at each mode change, so a changed registry setting takes effect at the next
            // switch to Run.
            get { return RegManager.IsKeepInputs; }
        }
        #endregion members

        /// <summary>
        /// Initializes a new instance of the <see cref="ControllerViewModel"/> class.
        /// </summary>
        public ControllerViewModel()
        {
            // Both collections are created here so that ShowHideWireLine and the tooltip lookup
            // never meet a null list before other setup has run.
            WireShapeViewModels = new ObservableCollection<IWireShapeViewModel>();
            AllWireableElements = new List<IWireableElementViewModel>();
            ControllerModel.OnResetUpm += ResetUpm;
            ControllerModel.OnModeChange += OnControllerModeChange;
            ControllerModel.OnSystemReady += OnSystemReady;
            // Model requests to add a module arrive with a slot number and go through the private
            // AddUpm overload, which checks the slot against the holders.
            ControllerModel.OnAddUpm += (sender, e) => { AddUpm(e.Slot, e.Catalog); };
        }
        
        private void OnSystemReady(object sender, SystemReadyEventArgs e)
        {
            // Passes false for keepInputs here, whatever the registry setting is.
            ClearIOs(false);
        }

        private void OnControllerModeChange(object sender, ModeChangeEventArgs e)
        {
            // Only a change from Configuration to Run clears the points; any other pair, such as
            // Run to Configuration, returns at once.
            if (e.NewMode != OperationModeEnum.Run || e.OldMode != OperationModeEnum.Configuration)
            {
                return;
            }

            bool keepInputs = IsKeepInputs;
            ClearIOs(keepInputs);
        }

        /// <summary>
        /// Clears in a fixed order: the embedded points, then the plug-in modules, then the
        /// expansion modules. Each step skips parts that are not set.
        /// </summary>
        private void ClearIOs(bool keepInputs)
        {
            ClearEmbeddedIOs(keepInputs);
            ClearUpmIOs(keepInputs);
            ClearExpansionIOs(keepInputs);
        }

        private void ClearEmbeddedIOs(bool keepInputs)
        {
            if (InputsViewModel != null)
            {
                InputsViewModel.ClearIO(keepInputs);
            }

            if (OutputsViewModel != null)
            {
                OutputsViewModel.ClearIO(keepInputs);
            }
        }

        private void ClearUpmIOs(bool keepInputs)
        {
            if (UpmViewModels == null)
            {
                return;
            }

            foreach (IModuleViewModel upmViewModel in UpmViewModels)
            {
                // Empty slots hold null in UpmViewModels and are skipped.
                if (upmViewModel == null)
                {
                    continue;
                }
                
                upmViewModel.ClearIO(keepInputs);
            }
        }

        private void ClearExpansionIOs(bool keepInputs)
        {
            if (ExpansionViewModel == null || ExpansionViewModel.ExpansionModuleViewModels == null)
            {
                return;
            }

            foreach (IModuleViewModel expansionModuleViewModel in ExpansionViewModel.ExpansionModuleViewModels)
            {
                if (expansionModuleViewModel == null)
                {
                    continue;
                }

                expansionModuleViewModel.ClearIO(keepInputs);
            }
        }

        /// <summary>
        /// Initials the configurations.
        /// </summary>
        public void InitialConfigurations()
        {
            // A null configuration means nothing was loaded. No modules are placed, the IP
            // selection is set to null and the switch falls back to Remote.
            ControllerConfiguration controllerConfiguration = ControllerModel.LoadConfig();
            if (controllerConfiguration == null)
            {
                InitializeIp(null);
                InitializeSwitchMode(ControllerSwitch.Undefined);

                return;
            }

            // Modules and expansions are placed before the IP and switch are set. Null lists are
            // ignored by the helpers.
            InitializeUpm(controllerConfiguration.Plugins);
            InitializeExpansions(controllerConfiguration.Expansions);
            InitializeIp(controllerConfiguration.IpAddress);
            InitializeSwitchMode(controllerConfiguration.Switch);
        }

        private void InitializeSwitchMode(ControllerSwitch mode)
        {
            // Undefined becomes Remote; any other value is kept as loaded.
            ControllerModel.SwitchMode = (mode == ControllerSwitch.Undefined) ? ControllerSwitch.Remote : mode;
        }

        private void InitializeUpm(List<UpmConfiguration> upms)
        {
            if (upms == null)
            {
                return;
            }

            foreach (UpmConfiguration upm in upms)
            {
                // Entries with a null or empty catalog are treated as empty slots and skipped.
                if (string.IsNullOrEmpty(upm.Catalog))
                {
                    continue;
                }

                AddUpm(upm.Slot, upm.Catalog);
            }
        }

        private void InitializeExpansions(List<ExpConfiguration> expansions)
        {
            if (expansions == null)
            {
                return;
            }

            foreach (ExpConfiguration expansion in expansions)
            {
                if (string.IsNullOrEmpty(expansion.Catalog))
                {
                    continue;
                }
                
                // Returns from the whole method, so once ExpansionViewModel is null no later entry
                // is added either.
                if (ExpansionViewModel == null)
                {
                    return;
                }

                ExpansionViewModel.AddModule(expansion.Slot, expansion.Catalog);
            }
        }

        private void InitializeIp(IPAddress targetIp)
        {
            // Takes the model's address list first, then sets the selection; targetIp is null when
            // no configuration was loaded.
            IpAddresses = ControllerModel.IpAddresses;
            ControllerModel.SelectedIp = targetIp;
        }

        /// <summary>
        /// Adds the upm.
        /// and bind (delete) event to view model
        /// </summary>
        /// <param name="holder">The holder.</param>
        /// <param name="catalog">The catalog.</param>
        public void AddUpm(IHolderViewModel holder, string catalog)
        {
            // A null holder adds nothing. The steps run in order: get the factory, create the view
            // model, store it in its slot, build the view, mark the holder filled, register the
            // module in ControllerModel, subscribe to its events, and finally put the view on the
            // canvas.
            if (holder == null)
            {
                return;
            }

            ushort slot = holder.Slot;
            // GetFactory's result is cast back to UpmViewFactory; if that cast gives null, nothing
            // is added.
            var factory = ViewFactoryProducer.GetFactory<UpmViewFactory>() as UpmViewFactory;
            if (factory == null)
            {
                return;
            }

            IModuleViewModel upmViewModel = factory.CreateUpmViewModel(catalog, slot, this);
            // The slot must be a valid index. For example, with three entries, slots 0 to 2 pass
            // and slot 3 returns. The view model is stored before the view is built.
            if (UpmViewModels == null || UpmViewModels.Count <= slot)
            {
                return;
            }

            UpmViewModels[slot] = upmViewModel;

            UIElement moduleView = factory.CreateView(upmViewModel, catalog);
            if (moduleView == null)
            {
                return;
            }
            
            holder.IsEmpty = false;
            
            ControllerModel.AddUpm(slot, catalog);
            // Delete requests come back through DeleteUpm(object, EventArgs) and catalog changes
            // through ChangeUpm.
            upmViewModel.OnDelete += DeleteUpm;
            upmViewModel.OnChange += ChangeUpm;
            upmViewModel.OnShowHideWireLine += (sender, e) =>
            {
                ShowHideWireLine(e.WireableElementViewModel);
            };
            upmViewModel.ModuleView = moduleView;

            if (ParentCanvas != null)
            {
                ParentCanvas.Children.Add(moduleView);
            }
        }

        /// <summary>
        /// Deletes every slot with isReset set to true, which stops each deletion from raising
        /// OnUpmExpansionUpdated. The event is then raised once after the loop. Empty slots are
        /// null and DeleteUpm skips them.
        /// </summary>
        private void ResetUpm(object sender, EventArgs e)
        {
            for (int i = 0; i < SlotsCount; i++)
            {
                DeleteUpm(UpmViewModels[i], true);
            }
            
            UpmExpansionUpdated();
        }

        /// <summary>
        /// Only modules send this. If the new catalog equals the current one, nothing happens.
        /// Otherwise the module in that slot is deleted and a module with the new catalog is added
        /// to the same slot, so one OnUpmExpansionUpdated is raised, by the deletion.
        /// </summary>
        private void ChangeUpm(object sender, CatalogEventArgs args)
        {
            var upmViewModel = sender as IModuleViewModel;
            if (upmViewModel == null)
            {
                return;
            }

            // Catalog must be non-null, because Equals is called on it.
            if (upmViewModel.Catalog.Equals(args.Catalog))
            {
                return;
            }

            DeleteUpm(upmViewModel);
            AddUpm(upmViewModel.Slot, args.Catalog);
        }

        private void DeleteUpm(object sender, EventArgs e)
        {
            var upmViewModel = sender as IModuleViewModel;
            DeleteUpm(upmViewModel);
        }

        /// <summary>
        /// Marks the slot's holder empty, takes the stored module's view off the canvas, clears the
        /// slot and tells ControllerModel. The view is looked up through UpmViewModels[slot], so
        /// that entry must still be set when this runs. isReset suppresses the update event so that
        /// ResetUpm can raise it only once.
        /// </summary>
        private void DeleteUpm(IModuleViewModel upmViewModel, bool isReset = false)
        {
            if (upmViewModel == null)
            {
                return;
            }
            
            ushort slot = upmViewModel.Slot;
            UpmHolderViewModels[slot].IsEmpty = true;

            if (ParentCanvas != null)
            {
                ParentCanvas.Children.Remove(UpmViewModels[slot].ModuleView);
            }

            UpmViewModels[slot] = null;    
            ControllerModel.RemoveUpm(slot);

            if (!isReset)
            {
                UpmExpansionUpdated();
            }
        }

        /// <summary>
        /// Checks the slot against UpmHolderViewModels, not UpmViewModels, then hands over to the
        /// holder overload, which checks UpmViewModels again. The model's add event, InitializeUpm
        /// and ChangeUpm all come through here.
        /// </summary>
        private void AddUpm(ushort slot, string catalog)
        {
            if (UpmHolderViewModels == null || UpmHolderViewModels.Count <= slot)
            {
                return;
            }

            IHolderViewModel holder = UpmHolderViewModels[slot];
            AddUpm(holder, catalog);
        }

        /// <summary>
        /// Save configurations.
        /// </summary>
        public void SaveConfig()
        {
            // Saves the current slot list including its null entries. ExpansionViewModel must be
            // set, because its module list is read directly.
            ControllerModel.SaveConfig(UpmViewModels, ExpansionViewModel.ExpansionModuleViewModels, InputsViewModel, OutputsViewModel);
        }

        /// <summary>
        /// Keeps IsExpansionViewExpanded matched to the call made on ExpansionViewModel, which must
        /// be set.
        /// </summary>
        private void ExpandExpansionView(bool expandView)
        {
            if (expandView)
            {
                ExpansionViewModel.ExpandView();
                IsExpansionViewExpanded = true;
                return;
            }

            ExpansionViewModel.CollapseView();
            IsExpansionViewExpanded = false;
        }

        /// <summary>
        /// Subscribes anonymous handlers, so calling this twice makes every event be handled twice.
        /// It needs InputsViewModel, OutputsViewModel and ExpansionViewModel to be set.
        /// </summary>
        public void BindEvent()
        {
            BindShowHideWireLineEvent();
            BindExpansionUpdatedEvent();
        }

        private void BindExpansionUpdatedEvent()
        {
            ExpansionViewModel.OnExpansionUpdated += (sender, e) => { UpmExpansionUpdated();};
        }

        private void BindShowHideWireLineEvent()
        {
            InputsViewModel.OnShowHideWireLine += (sender, e) =>
            {
                ShowHideWireLine(e.WireableElementViewModel);
            };

            OutputsViewModel.OnShowHideWireLine += (sender, e) =>
            {
                ShowHideWireLine(e.WireableElementViewModel);
            };

            ExpansionViewModel.OnShowHideWireLine += (sender, e) =>
            {
                ShowHideWireLine(e.WireableElementViewModel);
            };
        }

        /// <summary>
        /// Clears every element's links first, so after the call the links come from these records.
        /// </summary>
        public void UpdateWiredIOs(List<IWireTableRecordViewModel> wireTableRecords)
        {
            ClearWiredIOs();
            WireIOs(wireTableRecords);
        }

        private void ClearWiredIOs()
        {
            InputsViewModel.ClearWiredIOs();
            OutputsViewModel.ClearWiredIOs();
            // Unlike ClearUpmIOs, this loop does not check for a null list, so UpmViewModels must
            // be set.
            foreach (IModuleViewModel upmViewModel in UpmViewModels)
            {
                if (upmViewModel == null)
                {
                    continue;
                }

                upmViewModel.ClearWiredIOs();
            }

            ExpansionViewModel.ClearWiredIOs();
        }

        public IWireableElementViewModel GetWireableElementByToolTipContent(string toolTipContent)
        {
            // List.Find returns the first match or null. The result depends on
            // ResetAllWireableElements having run. Where two elements share a tooltip, the first
            // in build order wins: embedded inputs, then outputs, then modules by slot, then
            // expansions.
            IWireableElementViewModel res = AllWireableElements.Find(x => x.ToolTipContent == toolTipContent);

            return res;
        }

        public void ResetAllWireableElements()
        {
            // Rebuilds the list from scratch in a fixed order, skipping empty module slots.
            AllWireableElements.Clear();

            List<IWireableElementViewModel> inputViewModels = InputsViewModel.GetWireableElements();
            AllWireableElements.AddRange(inputViewModels);

            List<IWireableElementViewModel> outputViewModels = OutputsViewModel.GetWireableElements();
            AllWireableElements.AddRange(outputViewModels);
            foreach (IModuleViewModel upmViewModel in UpmViewModels)
            {
                if (upmViewModel == null)
                {
                    continue;
                }

                List<IWireableElementViewModel> ioViewModels = upmViewModel.GetWireableElements();
                AllWireableElements.AddRange(ioViewModels);
            }

            List<IWireableElementViewModel> expansionIOViewModels = ExpansionViewModel.GetWireableElements();
            AllWireableElements.AddRange(expansionIOViewModels);
        }

        private void WireIOs(List<IWireTableRecordViewModel> wireTableRecords)
        {
            // Links each record both ways, so either end can find the other.
            foreach (IWireTableRecordViewModel wireTableRecord in wireTableRecords)
            {
                wireTableRecord.Input.AppendWiredElement(wireTableRecord.Output);
                wireTableRecord.Output.AppendWiredElement(wireTableRecord.Input);
            }
        }

        private void ShowHideWireLine(IWireableElementViewModel wireableElement)
        {
            // Old shapes are always cleared, whether a line is then shown or hidden.
            WireShapeViewModels.Clear();

            // When the line is hidden, the expansion view is collapsed unless the user's toggle
            // holds it open, and no new shapes are made.
            if (!wireableElement.ShowWireLine)
            {
                if (!IsExpandToggleButtonChecked)
                {
                    ExpandExpansionView(false);
                }
                return;
            }

            bool shouldUpdateExpansionView;
            // Shapes are placed relative to the window using the canvas offset. The out flag
            // reports whether the expansion view must be opened to show the line.
            WireShapeViewModels = wireableElement.GenerateWireShapes(OffsetPoint, out shouldUpdateExpansionView);

            if (shouldUpdateExpansionView)
            {
                ExpandExpansionView(true);
            }
           
            // WireShapeViewModels now refers to a new collection, so the binding is told to read
            // the property again.
            OnPropertyChanged("WireShapeViewModels");
        }

        private void UpmExpansionUpdated()
        {
            if (OnUpmExpansionUpdated != null)
            {
                // Passes null as the event arguments, so handlers must not read e.
                OnUpmExpansionUpdated(this, null);
            }
        }
    }
}
