/*
 * Abstract base for a module view model placed on a holder. The constructor copies the holder's
 * position and size, builds a context menu of cloned catalog items plus a delete item, records the
 * channel counts and creates one WireableElementViewModel per channel. Order matters: Slot and
 * HolderViewModel are assigned before SetLayout and GenerateIOViewModels read them, and the counts
 * are set before the elements are generated. Delete and change run only while the controller is
 * powered off, and the context menu is disabled while the system reports ready. Wire-line events
 * from the child elements are re-raised through OnShowHideWireLine.
 */
using System;
using Ccw.Simulator.Interface;
using System.Collections.ObjectModel;
using System.Windows.Input;
using ZalveLia.Workbench.Wpf.Core;
using System.Collections.Generic;
using Ccw.Simulator.Resources;
using Ccw.Simulator.Enum;
using System.Text;
using System.Windows;


namespace Ccw.Simulator.ViewModel
{
    public abstract class ModuleViewModel : BaseViewModel, IModuleViewModel
    {
        /// <summary>
        /// Starts enabled; OnSystemReady turns it off while the system is ready and back on when it
        /// is not.
        /// </summary>
        private bool isContextMenuEnabled = true;

        protected ModuleViewModel(ushort slot, string catalog,
            string toolTip, 
            int analogInputCount, int analogOutputCount, int digitalInputCount, int digitalOutputCount,
            IHolderViewModel holderViewModel,
            ObservableCollection<IMenuItemViewModel> menuItemViewModels)
        {
            IOViewModels = new List<IWireableElementViewModel>();
            Slot = slot;
            Catalog = catalog;
            this.toolTip = toolTip;
            this.HolderViewModel = holderViewModel;

            SetLayout();
            GenerateMenuItemViewModels(menuItemViewModels);
            SetIOCount(analogInputCount, analogOutputCount, digitalInputCount, digitalOutputCount);
            GenerateIOViewModels();

            // From here on, every system-ready notification toggles IsContextMenuEnabled for this
            // module.
            ControllerModel.OnSystemReady += OnSystemReady;
        }

        public abstract UIElement ModuleView { get; set; }

        public abstract void UpdateInput(bool data, int index);

        public IHolderViewModel HolderViewModel { get; set; }

        /// <summary>
        /// Determine whether on/off the context menu enable
        /// </summary>
        public bool IsContextMenuEnabled
        {
            get { return isContextMenuEnabled; }
            set
            {
                if (isContextMenuEnabled == value) { return; }
                isContextMenuEnabled = value;
                this.OnPropertyChanged("IsContextMenuEnabled");
            }
        }

        public List<IWireableElementViewModel> IOViewModels { get; set; }

        public string Catalog { get; set; }

        public ushort Slot { get; set; }

        public int AnalogInputCount { get; private set; }

        public int AnalogOutputCount { get; private set; }

        public int DigitalInputCount { get; private set; }

        /// <summary>
        /// Digital output count
        /// </summary>
        public int DigitalOutputCount { get; private set; }

        public string ToolTip
        {
            get { return toolTip; }
        }

        public double PositionLeft
        {
            get { return positionLeft; }
            set
            {
                // The layout setters notify on every assignment, even when the value is unchanged.
                positionLeft = value;
                OnPropertyChanged("PositionLeft");
            }
        }

        public double PositionTop
        {
            get { return positionTop; }
            set
            {
                positionTop = value;
                OnPropertyChanged("PositionTop");
            }
        }

        public double ViewWidth
        {
            get { return viewWidth; }
            set
            {
                viewWidth = value;
                OnPropertyChanged("ViewWidth");
            }
        }

        public double ViewHeight
        {
            get { return viewHeight; }
            set
            {
                viewHeight = value;
                OnPropertyChanged("ViewHeight");
            }
        }

        public ObservableCollection<IMenuItemViewModel> MenuItemViewModels { get; set; }

        public ICommand DeleteCommand { get; set; }

        public event EventHandler OnDelete;

        public event EventHandler<CatalogEventArgs> OnChange;

        public event EventHandler<ShowWireLineEventArgs> OnShowHideWireLine;

        private void SetLayout()
        {
            // HolderViewModel must be non-null here, and the module takes exactly the holder's
            // rectangle.
            PositionLeft = HolderViewModel.PositionLeft;
            PositionTop = HolderViewModel.PositionTop;
            ViewWidth = HolderViewModel.ViewWidth;
            ViewHeight = HolderViewModel.ViewHeight;
        }

        private void OnSystemReady(object sender, SystemReadyEventArgs args)
        {
            // Ready true disables the menu; ready false enables it.
            this.IsContextMenuEnabled = !args.IsReady;
        }

        private void GenerateMenuItemViewModels(ObservableCollection<IMenuItemViewModel> menuItemViewModels)
        {
            // Delete and change share CanExecuteDeleteOrChange, so both are disabled while power
            // is on.
            DeleteCommand = new RelayCommand(DeleteModule, CanExecuteDeleteOrChange);

            MenuItemViewModels = new ObservableCollection<IMenuItemViewModel>();

            ObservableCollection<IMenuItemViewModel> moduleMenuItemViewModels = CloneMenuItems(menuItemViewModels);
            IMenuItemViewModel deleteMenuItemViewModel = new MenuItemViewModel(ResourceTexts.DeleteMenuItemCaption, DeleteCommand);
            MenuItemViewModels = moduleMenuItemViewModels;
            // The delete item is appended after the cloned items, so it ends up last in the menu.
            MenuItemViewModels.Add(deleteMenuItemViewModel);
        }

        private ObservableCollection<IMenuItemViewModel> CloneMenuItems(ObservableCollection<IMenuItemViewModel> suppertedModuleMenuItemViewModels)
        {
            // One change command is shared by every clone, and ChangeModule reads the chosen
            // catalog from its command parameter.
            var changeCommand = new RelayCommand(ChangeModule, CanExecuteDeleteOrChange);
            var result = new ObservableCollection<IMenuItemViewModel>();
            // A null list yields an empty collection, which leaves only the delete item in the
            // menu.
            if (suppertedModuleMenuItemViewModels != null)
            {
                foreach (IMenuItemViewModel vm in suppertedModuleMenuItemViewModels)
                {
                    IMenuItemViewModel menuItem = vm.Clone(changeCommand);
                    result.Add(menuItem);
                }
            }

            return result;
        }

        private void ClearInput()
        {
            foreach (IWireableElementViewModel wEleVM in IOViewModels)
            {
                if (wEleVM.IOType == IOType.Input)
                {
                    wEleVM.ClearValue();
                }
            }
        }

        private void ClearOutput()
        {
            foreach (IWireableElementViewModel wEleVM in IOViewModels)
            {
                if (wEleVM.IOType == IOType.Output)
                {
                    wEleVM.ClearValue();
                }
            }
        }

        public void ClearIO(bool keepInputs)
        {
            // keepInputs true clears only the outputs; false clears both, inputs first.
            if (!keepInputs)
            {
                ClearInput();
            }
            ClearOutput();
        }

        private void DeleteModule(object parameter)
        {
            // Raised with this module as sender and null event args.
            if (OnDelete != null)
                OnDelete(this, null);
        }

        private bool CanExecuteDeleteOrChange(object parameter)
        {
            // Both commands are allowed only while ControllerModel.IsPowerOn is false.
            return !ControllerModel.IsPowerOn;
        }

        private void ChangeModule(object parameter)
        {
            var arg = new CatalogEventArgs();
            // The parameter must be a string or null; any other type makes the cast throw
            // InvalidCastException.
            arg.Catalog = (string)parameter;
            if (OnChange != null)
                OnChange(this, arg);
        }

        private void SetIOCount(int analogInputCount, int analogOutputCount,
            int digitalInputCount, int digitalOutputCount)
        {
            AnalogInputCount = analogInputCount;
            AnalogOutputCount = analogOutputCount;
            DigitalInputCount = digitalInputCount;
            DigitalOutputCount = digitalOutputCount;
        }

        private void GenerateIOViewModels()
        {
            // This order fixes the positions in IOViewModels: analog inputs, digital inputs,
            // analog outputs, then digital outputs. With 2 analog inputs and 4 digital outputs,
            // elements 0 to 1 are the analog inputs and 2 to 5 the digital outputs, while each
            // element's Index restarts at 0 within its group.
            AddIOViewModel(AnalogInputCount, AdType.Analog, IOType.Input);
            AddIOViewModel(DigitalInputCount, AdType.Digital, IOType.Input);
            AddIOViewModel(AnalogOutputCount, AdType.Analog, IOType.Output);
            AddIOViewModel(DigitalOutputCount, AdType.Digital, IOType.Output);
        }

        private string GetToolTipContentFormat(AdType adType, IOType ioType)
        {
            // Builds a composite format with {0} for the slot and {1} for the channel. For an
            // expansion digital input, "_IO", "_X{0}", "_D" and "I_{1}" give "_IO_X{0}_DI_{1}".
            // ToolTipContent fills this with Slot+1 and a two-digit index, so slot 2, index 5
            // gives "_IO_X3_DI_05".
            StringBuilder text = new StringBuilder();
            text.Append("_IO");
            if (this is IUpmViewModel)
            {
                text.Append("_P{0}");
            }
            else if (this is IExpansionModuleViewModel)
            {
                text.Append("_X{0}");
            }
            else 
            {
                // A module that is neither an IUpmViewModel nor an IExpansionModuleViewModel gets
                // an empty format, so its elements' generated tooltips are empty.
                return string.Empty;
            }

            if (adType == AdType.Analog)
            {
                text.Append("_A");
            }
            else if (adType == AdType.Digital)
            {
                text.Append("_D");
            }
            else
            {
                return string.Empty;
            }

            if (ioType == IOType.Input)
            {
                text.Append("I_{1}");
            }
            else if (ioType == IOType.Output)
            {
                text.Append("O_{1}");
            }
            else
            {
                return string.Empty;
            }
            
            return text.ToString(); ;
        }

        private void AddIOViewModel(int count, AdType adType, IOType ioType)
        {
            object defaultValue;
            // An unsupported AdType adds no elements at all.
            if (!GetIOViewModelDefaultValue(adType, out defaultValue))
            {
                return;
            }

            var toolTipContentFormat = GetToolTipContentFormat(adType, ioType);
            for (int inputIndex = 0; inputIndex < count; inputIndex++)
            {
                // Digital labels use "00", so 5 gives "05"; analog labels use "00:", where the
                // colon is copied literally, so 5 gives "05:". Each element starts with the
                // AdType's default value and the module's current Slot.
                WireableElementViewModel wireableElementViewModel = new WireableElementViewModel()
                {
                    Index = inputIndex,
                    AdType = adType,
                    IOType = ioType,
                    Parent = this,
                    Value = defaultValue,
                    Slot = Slot,
                    TextBlockContent = adType == AdType.Digital ? inputIndex.ToString("00") : inputIndex.ToString("00:"),
                    ToolTipContentFormat = toolTipContentFormat
                };
                // Every element's wire-line event is funneled through this module's
                // ShowHideWireLine.
                wireableElementViewModel.OnShowHideWireLine += ShowHideWireLine;

                IOViewModels.Add(wireableElementViewModel);
            }
        }

        public void ShowHideWireLine(object sender, ShowWireLineEventArgs e)
        {
            if (OnShowHideWireLine != null)
            {
                // Re-raised with a null sender; the original args, which carry the element, pass
                // through unchanged.
                OnShowHideWireLine(null, e);
            }
        }

        #region Private Field
        private double positionLeft;
        private double positionTop;
        private double viewWidth;
        private double viewHeight;
        private readonly string toolTip;
        #endregion
    
        private bool GetIOViewModelDefaultValue(AdType adType, out object defaultValue)
        {
            defaultValue = null;
            if (adType == AdType.Analog)
            {
                // Analog values are held as text and start empty; digital values are bools and
                // start false.
                defaultValue = @"";
            }
            else if (adType == AdType.Digital)
        	{
                defaultValue = false;
        	}
            else
            {
                // Any other AdType reports failure, so AddIOViewModel skips that group.
                return false;
            }

            return true;
        }


        #region IWireableElementsContainer
        public void ClearWiredIOs()
        {
            // Clears each element's wire list and leaves the values untouched.
            if (IOViewModels == null) { return; }
            foreach (IWireableElementViewModel vm in IOViewModels)
            {
                vm.ClearWiredElements();
            }
        }

        public List<IWireableElementViewModel> GetWireableElements()
        {
            // Returns the live list itself, so callers see the module's elements and can change
            // them.
            return IOViewModels;
        }
        #endregion

    }
}
