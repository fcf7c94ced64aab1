/*
 * Builds the main window's controller view and view model from the controller structure node, and
 * connects window commands to the shared controller model. The constructor must run
 * InitControllerView first, because SetWidth reads the controller view model it creates.
 * InitControllerModel then creates the commands and subscribes to fault and before-power-on
 * events. Controller width follows expansion width changes, fault and stop state are announced as
 * property changes, and several options pass straight through to the registry manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZalveLia.Workbench.Wpf.Core;
using System.Xml;

using Ccw.Simulator.Factory;
using Ccw.Simulator.Interface;
using Ccw.Simulator.Model;

namespace Ccw.Simulator.ViewModel
{
    public sealed class MainViewModel : BaseViewModel, IMainViewModel
    {
        #region Properties and Private Members

        /// <summary>
        /// Stays null when the factory's result is not an IControllerViewModel; SetWidth then skips
        /// all width setup.
        /// </summary>
        private IControllerViewModel controllerViewModel;
        private double controllerWidth;
        private UIElement controllerView;
        private bool hasFault;

        /// <summary>
        /// The setter lets a caller replace the shared manager; only this class reads it.
        /// </summary>
        private IWireTableManager wireTableManager = WireTableManager.Instance;
        public IWireTableManager WireTableManagerInstance
        {
            private get { return wireTableManager; }
            set { wireTableManager = value; }
        }

        private IRegistryManager registryManager = new RegistryManager();
        public IRegistryManager RegManager
        {
            private get { return registryManager; }
            set { registryManager = value; }
        }

        /// <summary>
        /// Width of the controller alone, captured once in SetWidth; every expansion change is
        /// applied relative to this value.
        /// </summary>
        private double originControllerWidth;
        public double ControllerWidth
        {
            get { return controllerWidth; }
            set
            {
                controllerWidth = value;
                OnPropertyChanged("ControllerWidth");
            }
        }

        public UIElement ControllerView 
        {
            get { return controllerView; }
        }

        /// <summary>
        /// Read through from the controller view model on every access.
        /// </summary>
        public List<IpEntry> IpAddresses
        {
            get { return controllerViewModel.IpAddresses; }
        }

        /// <summary>
        /// Passes straight through to the registry manager and raises no change notification.
        /// </summary>
        public bool IsKeepInputs
        {
            get
            {
                return RegManager.IsKeepInputs;
            }
            set
            {
                RegManager.IsKeepInputs = value;
            }
        }

        /// <summary>
        /// This pass-through option is the only one re-announced, which happens when the controller
        /// model raises OnBlockSwitchModeMessageChanged.
        /// </summary>
        public bool BlockPopupSwitchModeMessage
        {
            get
            {
                return RegManager.IsBlockSwitchMode;
            }

            set
            {
               RegManager.IsBlockSwitchMode = value;
            }
        }

        public bool EnableIoInterface
        {
            get
            {
                return RegManager.IsIoEnterfaceEnabled;
            }

            set
            {
                RegManager.IsIoEnterfaceEnabled = value;
            }
        }

        public bool MenuModeMessage
        {
            get
            {                
                // Every read of this getter raises IconModeChange with the stored flag, so a
                // binding refresh also switches the icon mode. The setter only stores the flag.
                bool isInTaskbar = RegManager.IsShowInTaskbar;
                // On controlling the value for whether the resource is in taskbar or system tray
                IconModeChangeEventArgs args = new IconModeChangeEventArgs();
                args.IsInTaskbar = isInTaskbar;

                if (IconModeChange != null)
                {
                    IconModeChange.Invoke(null, args);
                }

                return isInTaskbar;
            }

            set
            {
                RegManager.IsShowInTaskbar = value;
            }
        }

        public bool HasFault
        {
            get { return hasFault; }
            set
            {
                // The equality check stops repeated fault events with an unchanged state from
                // raising HasFault notifications.
                if (hasFault == value)
                {
                    return;
                }
                hasFault = value;
                OnPropertyChanged("HasFault");
            }
        }

        /// <summary>
        /// Reads and writes the controller model's SelectedIp directly, with no change
        /// notification.
        /// </summary>
        public IPAddress CurrentIp 
        {
            get { return ControllerModel.SelectedIp; }
            set { ControllerModel.SelectedIp = value; }
        }
        
        public bool IsStopped
        {
            get { return isStopped; }
            set 
            {
                if (isStopped == value)
                {
                    return;
                }

                isStopped = value;
                OnPropertyChanged("IsStopped");
            } 
        }

        public ICommand PowerOnCommand { get; set; }
        public ICommand StopCommand { get; set; }
        public ICommand ResetCommand { get; set; }
        public ICommand ExitCommand {get; set;}
        public ICommand HelpCommand {get; set;}
        public ICommand AboutCommand { get; set; }
        public ICommand ShowFaultCommand { get; set; }
        public ICommand WireTableCommand { get; set; }
        public ICommand WindowMinimizeCommand { get; set; }

        public ICommand WindowCloseCommand { get; set; }

        public event EventHandler<IconModeChangeEventArgs> IconModeChange;
        public event EventHandler OnMinimizeWindow;
        /// <summary>
        /// Starts true, before any power-on has happened.
        /// </summary>
        private bool isStopped = true;
        #endregion

        #region Constructor
        public MainViewModel()
        {
            // Must come before SetWidth, which reads the controller view model created here.
            InitControllerView();
            InitControllerModel();
            SetWidth();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Sets the width of the window 
        /// </summary>
        private void SetWidth()
        {
            if (controllerViewModel == null)
            {
                return;
            }

            originControllerWidth = controllerViewModel.ViewWidth;
            ControllerWidth = originControllerWidth;

            // Subscribed only after the base width is captured, so every event is computed against
            // the real base width.
            controllerViewModel.ExpansionViewModel.OnExpansionWidthChanged += OnExpansionWidthChanged;
        }

        /// <summary>
        /// When <paramref name="e.Width"/> is greater than 0, 
        /// it indicates adds an expansion;
        /// it indicates removes an expansion on the otherwise.
        /// </summary>
        /// <param name="sender">Message</param>
        /// <param name="e">ExpansionWidthChangeEventArgs type</param>
        private void OnExpansionWidthChanged(object sender, ExpansionWidthChangeEventArgs e)
        {
            // The width is recomputed from the original width, not the current one, so e.Width
            // acts as the total expansion offset. With a base of 600, an e.Width of 250 gives 850,
            // and a later e.Width of 100 gives 700.
            ControllerWidth = originControllerWidth + e.Width;
        }

        /// <summary>
        /// Initializes the controller view
        /// </summary>
        private void InitControllerView()
        {
            XmlNode controllerNode = GetControllerStructureNode();

            SimulatorViewFactory factory = ViewFactoryProducer.GetFactory<ControllerViewFactory>();
            controllerViewModel = factory.CreateViewModel(controllerNode) as IControllerViewModel;

            // On a null result no view is created and no events are subscribed, which leaves
            // ControllerView null.
            if (controllerViewModel == null)
            {
                return;
            }

            controllerView = factory.CreateView(controllerViewModel);

            // Lets the BlockPopupSwitchModeMessage binding refresh when the controller model
            // changes that setting.
            ControllerModel.OnBlockSwitchModeMessageChanged += OnBlockSwitchModeMessageChanged;

            WireTableManagerInstance.InitWireTableRecords(controllerViewModel);
        }

        private void OnBlockSwitchModeMessageChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("BlockPopupSwitchModeMessage");
        }

        public void SaveConfig()
        {
            controllerViewModel.SaveConfig();
        }

        /// <summary>
        /// Gets the controller structure node from model
        /// </summary>
        /// <returns>Controller node (structure)</returns>
        private XmlNode GetControllerStructureNode()
        {
            ControllerStructureLoader loader = new ControllerStructureLoader();
            return loader.GetControllerStructureNode();
        }

        /// <summary>
        /// Initializes the controller model (connects window-level commands to model commands)
        /// </summary>
        private void InitControllerModel()
        {
            AboutCommand = new RelayCommand(ExecuteAbout);
            HelpCommand = new RelayCommand(ExecuteHelp);
            ExitCommand = new RelayCommand(ExecuteExit);
            ResetCommand = new RelayCommand(ExecuteReset);
            // Stop is enabled only while the controller reports power on; Show Fault is enabled
            // only while FaultCode is above zero.
            StopCommand = new RelayCommand(ExecuteStop, CanExecuteStop);
            PowerOnCommand = new RelayCommand(ExecutePowerOn);
            WireTableCommand = new RelayCommand(ExecuteWireTable);

            ShowFaultCommand = new RelayCommand(ExecuteShowFaultCommand, CanExecuteShowFaultCommand);
            WindowMinimizeCommand = new RelayCommand(ExecuteMinimizeCommand);
            // Closing the window uses the same handler as Exit and shuts down the application.
            WindowCloseCommand = new RelayCommand(ExecuteExit);

            ControllerModel.OnFault += OnFault;

            ControllerModel.OnBeforePoworOn += ControllerBeforePowerOn;
        }

        private void ExecuteHelp(object obj)
        {
            string topic = "346766.htm";
            HelpManager helpServer = new HelpManager();
            helpServer.ShowHelpDoc(topic);
        }

        /// <summary>
        /// Gets the query of minimizing window. 
        /// And <paramref name="obj"/> is not used.
        /// </summary>
        /// <param name="obj">Not used</param>
        private void ExecuteMinimizeCommand(object obj)
        {
            if (OnMinimizeWindow != null)
            {
                // Raised with a null sender and null args; listeners only need the signal.
                OnMinimizeWindow.Invoke(null, null);
            }
        }

        private void OnFault(object sender, FaultEventArgs args)
        {
            // Any positive fault code sets HasFault; zero or a negative value clears it.
            HasFault = args.FaultCodeValue > 0;
        }
      
		 /// <summary>
        /// Saves the configuration before the controller powers on
        /// </summary>
        private void ControllerBeforePowerOn(object sender, EventArgs e)
        {
            // The configuration is saved before power-on continues, and then IsStopped takes the
            // controller's current IsPowerOn value.
            SaveConfig();
            IsStopped = ControllerModel.IsPowerOn;
        }

        private void ExecutePowerOn(object parameter)
        {
            ControllerModel.PowerOn();
        }

        /// <summary>
        /// Respond to attempt to stop program
        /// </summary>
        private void ExecuteStop(object parameter)
        {
            ControllerModel.PowerOff();
            // IsStopped is read back from the controller after PowerOff, so it turns true only if
            // the controller actually reports power off.
            IsStopped = !ControllerModel.IsPowerOn;
        }

        /// <summary>
        /// Can't stop when we aren't running
        /// </summary>
        private bool CanExecuteStop(object parameter)
        {
            return ControllerModel.IsPowerOn;
        }

        /// <summary>
        /// Respond to attempt to reset the controller
        /// </summary>
        private void ExecuteReset(object parameter)
        {
            // The wire table is cleared only when the controller reports a successful reset;
            // otherwise it is left as it was.
            if (!ControllerModel.ResetConfig())
            {
                return;
            }

            WireTableManagerInstance.ClearWireTable();
        }

        /// <summary>
        /// Respond to attempt to show wire table.
        /// </summary>
        /// <param name="parameter">Not used</param>
        private void ExecuteWireTable(object parameter)
        {
            WireTableManagerInstance.ShowWireTableWindow();
        }

        /// <summary>
        /// Respond to attempt to exit gracefully
        /// </summary>
        /// <param name="parameter">Not used</param>
        private void ExecuteExit(object parameter)
        {
            Application.Current.Shutdown();
        }

        private void ExecuteAbout(object parameter)
        {
            AboutWindow aboutWindow = new AboutWindow();
            // Setting Owner keeps the dialog above the main window; ShowDialog then blocks until
            // it closes.
            aboutWindow.Owner = Application.Current.MainWindow;

            // Formats as Major.MajorRevision.Minor, with the last two padded to two digits. For
            // example, Version(1, 5, 0, 0) shows as 1.00.05.
            Version version = typeof(MainWindow).Assembly.GetName().Version;
            aboutWindow.subTitle.Text += " " + version.Major + "." + string.Format("{0:00}", version.MajorRevision) +
                                         "." + string.Format("{0:00}", version.Minor);

            aboutWindow.ShowDialog();
        }

        private void ExecuteShowFaultCommand(object parameter)
        {
            string faultDescription = ControllerModel.GetFaultDescription();

            // The dialog receives the current fault code together with the description fetched
            // just before.
            FaultWindow faultWindows = new FaultWindow(ControllerModel.FaultCode, faultDescription);
            faultWindows.Owner = Application.Current.MainWindow;
            faultWindows.ShowDialog();
        }

        private bool CanExecuteShowFaultCommand(object parameter)
        {
            return ControllerModel.FaultCode > 0;
        }
        #endregion
    }
}
