/*
 * Wraps the static Optimus controller engine behind IControllerModel. It turns the engine's
 * callbacks into .NET events for the UI and sends input, module and switch changes back to the
 * engine. The constructor builds the list of usable IPv4 addresses, takes default message and
 * configuration managers, and subscribes to each Optimus event it forwards. Power-on runs in a
 * fixed order: the port 44818 check, then the definition and backup folder paths, then the IP
 * chosen through SelectedIp, and finally Optimus.Start, which runs only if all three setup calls
 * report success. Configuration is saved and reset through the configuration file manager, and the
 * saved file also holds the current switch position and selected IP.
 */
namespace Ccw.Simulator
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Text.RegularExpressions;
    using System.Windows;
    using Enum;
    using Exceptions;
    using Interface;
    using OptimusWrapper;
    using Resources;
    using global::Simulator.Service.DataContract;
    using ViewModel;

    /// <summary>
    /// The shared object is reached through Instance, but the constructor is public. Each
    /// constructed object subscribes its own handlers to the static Optimus events, so every
    /// instance receives every engine callback.
    /// </summary>
    public sealed class Micro800ControllerModel : IControllerModel
    {
        /// <summary>
        /// It's used to print log.
        /// </summary>
        private static readonly SimulatorLogger Logger =
            SimulatorLogger.GetLogger(typeof(Micro800ControllerModel));

        /// <summary>
        /// Indicates the controller Model.
        /// </summary>
        private ushort controllerId = 7424;

        /// <summary>
        /// Message manager.
        /// </summary>
        private IMessageManager messageManager;

        /// <summary>
        /// Indicates the visit to configuration file and include the function to save the configuration.
        /// </summary>
        private IConfigurationFileManager configurationFileManager;

        /// <summary>
        /// Backing field for Instance; it stays null until Instance is first read.
        /// </summary>
        private static IControllerModel instance;

        /// <summary>
        /// Get instance of Micro800ControllerModel.
        /// </summary>
        public static IControllerModel Instance
        {
            get
            {
                // Lazy creation: the constructor, with its network probing and pings, runs on the
                // first read, and later reads reuse the same object.
                if (instance == null)
                {
                    instance = new Micro800ControllerModel();
                }

                return instance;
            }
        }

        /// <summary>
        /// The dictionary which saves the mode value match switch position from <Mode, Micro800ControllerSwitch>.
        /// </summary>
        private readonly Dictionary<ControllerSwitch, Mode> modeDict =
            new Dictionary<ControllerSwitch, Mode>()
            {
                { ControllerSwitch.Run, Mode.Run },
                { ControllerSwitch.Program, Mode.Program },
                { ControllerSwitch.Remote, Mode.Remote },
                { ControllerSwitch.Undefined, Mode.Unknown }
            };

        /// <summary>
        /// Candidate addresses for the simulated controller, filled by InitializeIpAddresses. The
        /// order matters because GetValidIp falls back to the first entry.
        /// </summary>
        public List<IpEntry> IpAddresses { get; set; }

        /// <summary>
        /// Each event below is raised only when at least one handler is attached, either from an
        /// Optimus callback or from one of the model's own operations.
        /// </summary>
        public event EventHandler<UpdateStatusEventArgs> OnUpdateStatus;

        public event EventHandler<UpdateIOEventArgs> OnUpdateOutputs;

        public event EventHandler<SystemReadyEventArgs> OnSystemReady;

        public event EventHandler OnSwitchChange;

        public event EventHandler<ModeChangeEventArgs> OnModeChange;

        public event EventHandler<FaultEventArgs> OnFault;

        public event EventHandler<UpmOutputsEventArgs> OnUpdateUpmOutputs;

        public event EventHandler<ExpansionOutputsEventArgs> OnUpdateExpansionOutputs;

        public event EventHandler OnBeforePoworOn;

        public event EventHandler OnResetUpm;

        public event EventHandler OnResetEm;

        public event EventHandler OnBlockSwitchModeMessageChanged;

        public event EventHandler<AddModuleEventArgs> OnAddExpansion;

        public event EventHandler<AddModuleEventArgs> OnAddUpm;

        public event EventHandler<IoInterfaceModulesEventArgs> OnUpdateConfig;

        /// <summary>
        /// Gets or sets the polling interval to check mode. (in millisecond)
        /// </summary>
        public int RunModeCheckTimerInterval { get; set; }

        /// <summary>
        /// Gets the instance of the message manager for ccw simulator.
        /// </summary>
        public IMessageManager MessageManagerIns
        {
            // Replaces the MessageManager.Instance default set in the constructor; popups and
            // fault text then go through the new manager.
            set { messageManager = value; }
        }

        /// <summary>
        /// Gets the instance of the configuration file manager for controller.
        /// </summary>
        public IConfigurationFileManager ConfigurationFileManagerIns
        {
            // Replaces the ConfigurationFileManager created in the constructor; load, save, reset
            // and the power-on folder paths all use the new manager.
            set { configurationFileManager = value; }
        }

        /// <summary>
        /// Indicates the controller switch mode.
        /// </summary>
        private ControllerSwitch switchMode = ControllerSwitch.Undefined;

        /// <summary>
        /// Gets or sets the controller switch mode.
        /// </summary>
        public ControllerSwitch SwitchMode
        {
            get
            {
                return switchMode;
            }

            set
            {
                // Assigning the current value returns here, so Optimus and OnSwitchChange see only
                // real changes.
                if (switchMode == value)
                {
                    return;
                }

                switchMode = value;
                // The engine receives the enum's underlying numeric value, cast to ushort.
                Optimus.SetSwitch((ushort)switchMode);

                if (this.OnSwitchChange != null)
                {
                    // The sender is this model and the args are null; handlers read SwitchMode to
                    // get the new position.
                    this.OnSwitchChange(this, null);
                }
            }
        }

        private IPAddress selectedIp;
        public IPAddress SelectedIp
        {
            get { return selectedIp; }
            // Any address not in IpAddresses, including null, is replaced by the first list entry,
            // or by null when the list is empty. For example, setting an address that no listed
            // adapter owns selects IpAddresses[0].
            set { selectedIp = GetValidIp(value); }
        }

        private IPAddress GetValidIp(IPAddress ip)
        {
            if (IsIpValid(ip))
            {
                return ip;
            }

            // Takes only the first entry; the loop exits on its first pass.
            IpEntry first = null;
            foreach (var entry in IpAddresses)
            {
                first = entry;
                break;
            }

            return first == null ? null : first.Ip;
        }

        private bool IsIpValid(IPAddress ip)
        {
            // Matches by IPAddress.Equals, which compares address values; a null ip never matches,
            // so it falls through to the fallback.
            return IpAddresses.Find(e => e.Ip.Equals(ip)) != null;
        }

        /// <summary>
        /// Indicates if the controller is power on.
        /// </summary>
        public bool IsPowerOn
        {
            get
            {
                // Power state is read live from the engine, not cached.
                return Optimus.IsPowerOn;
            }
        }

        /// <summary>
        /// Changed only by OnSystemReadyAction, in response to the engine callback.
        /// </summary>
        private bool isSystemReady = false;
        /// <summary>
        /// Get if the controller system is ready.
        /// </summary>
        public bool IsSystemReady
        {
            get
            {
                return isSystemReady;
            }
        }

        /// <summary>
        /// Gets the fault code of the controller.
        /// </summary>
        public ushort FaultCode { get; private set; }

        /// <summary>
        /// The construct function.
        /// </summary>
        public Micro800ControllerModel()
        {
            // Runs first so that IpAddresses exists before anything reads or sets SelectedIp; it
            // pings each candidate, so construction can take time.
            InitializeIpAddresses();

            messageManager = MessageManager.Instance;

            configurationFileManager = new ConfigurationFileManager();

            // Bridges each Optimus callback to its matching private Action method, which packs the
            // arguments into event args and raises the model's event.
            Optimus.evUpdateOutputs += OnUpdateOutputsAction;
            Optimus.evUpdateStatus += OnUpdateStatusAction;
            Optimus.evSystemReady += OnSystemReadyAction;
            Optimus.evModeChange += OnModeChangeAction;
            Optimus.evFaultHandler += OnFaultAction;
            Optimus.evUpdateExpansionOutputs += this.OnUpdateExpansionOutputsAction;
            Optimus.evUpdateUpmOutputs += this.OnUpdateUpmOutputsAction;
        }

        private void InitializeIpAddresses()
        {
            // First IPv4 address resolved for localhost, or null if there is none; it is used to
            // place the loopback address between the other two groups.
            IPAddress localHostIp = Dns.GetHostAddresses("localhost").FirstOrDefault(x => x.AddressFamily == AddressFamily.InterNetwork);

            // Group one: IPv4 addresses on adapters whose description does not contain "Virtual"
            // (a case-sensitive check), excluding the localhost address.
            IpAddresses = NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(ni => ni.GetIPProperties().UnicastAddresses, (ni, ip) => new { ni, ip })
                .Where(d => d.ip.Address.AddressFamily == AddressFamily.InterNetwork && d.ip.Address.Equals(localHostIp) == false && !d.ni.Description.Contains("Virtual"))
                .Select(d => new IpEntry(d.ip.Address, d.ni))
                .ToList();

            // Group two: the localhost IPv4 address. With a null localHostIp this group is empty,
            // because Equals(null) is false, and groups one and three take every other address.
            IpAddresses.AddRange(NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(ni => ni.GetIPProperties().UnicastAddresses, (ni, ip) => new { ni, ip })
                .Where(d => d.ip.Address.AddressFamily == AddressFamily.InterNetwork && d.ip.Address.Equals(localHostIp))
                .Select(d => new IpEntry(d.ip.Address, d.ni))
                .ToList());

            // Group three: the remaining IPv4 addresses on virtual adapters. GetValidIp's fallback
            // therefore prefers real adapters first, then loopback, then virtual ones.
            IpAddresses.AddRange(NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(ni => ni.GetIPProperties().UnicastAddresses, (ni, ip) => new { ni, ip })
                .Where(d => d.ip.Address.AddressFamily == AddressFamily.InterNetwork && d.ip.Address.Equals(localHostIp) == false && d.ni.Description.Contains("Virtual"))
                .Select(d => new IpEntry(d.ip.Address, d.ni))
                .ToList());

            // Drops addresses that do not answer a ping. The list can end up empty, and then
            // SelectedIp stays null and CanExecutePowerOn returns false.
            RemoveNotConnectedIp();
        }

        private void RemoveNotConnectedIp()
        {
            // Walks backwards so that removing an entry does not shift the indices still to be
            // visited.
            for (int index = IpAddresses.Count - 1; index >= 0; index--)
            {
                IpEntry curEntry = IpAddresses[index];
                try
                {
                    Ping pingSender = new Ping();
                    // Uses a 120 ms timeout per address. A timeout or any other non-Success status
                    // removes the entry, and so does any exception thrown by Send.
                    PingReply reply = pingSender.Send(curEntry.Ip, 120);
                    bool isPingSuccess = reply != null && reply.Status == IPStatus.Success;
                    if (!isPingSuccess)
                    {
                        IpAddresses.Remove(curEntry);
                    }
                }
                catch (Exception)
                {
                    IpAddresses.Remove(curEntry);
                }
            }
        }

        private void OnUpdateUpmOutputsAction(ushort slot, List<ushort> data)
        {
            // Slot and the data list are passed through exactly as the engine delivered them.
            UpmOutputsEventArgs eventData = new UpmOutputsEventArgs() { Slot = slot, Data = data };

            if (this.OnUpdateUpmOutputs != null)
            {
                this.OnUpdateUpmOutputs(this, eventData);
            }
        }

        private void OnUpdateExpansionOutputsAction(ushort slot, List<short> data)
        {
            ExpansionOutputsEventArgs eventData = new ExpansionOutputsEventArgs() { Slot = slot, Data = data };

            if (this.OnUpdateExpansionOutputs != null)
            {
                this.OnUpdateExpansionOutputs(this, eventData);
            }
        }

        private void OnSystemReadyAction(bool isReady)
        {
            SystemReadyEventArgs eventData = new SystemReadyEventArgs() { IsReady = isReady };

            if (this.OnSystemReady != null)
            {
                this.OnSystemReady(this, eventData);
            }

            // Stored after the handlers run, so a handler that reads IsSystemReady still sees the
            // previous value.
            isSystemReady = isReady;
        }

        /// <summary>
        /// Set the upm input value, the data type is unsigned short.
        /// </summary>
        /// <param name="slot">Slot number.</param>
        /// <param name="index">Index of data byte array.</param>
        /// <param name="data">unsigned short data.</param>
        public void SetUpmInput(ushort slot, int index, ushort data)
        {
            // Forwards straight to the engine; slot and index are not checked here.
            Optimus.SetUpmInput(slot, index, data);
        }

        /// <summary>
        /// Set the upm input value, the data type is bool.
        /// </summary>
        /// <param name="slot">Slot number.</param>
        /// <param name="index">Index of data byte array.</param>
        /// <param name="data">boolean data.</param>
        public void SetUpmInput(ushort slot, int index, bool data)
        {
            Optimus.SetUpmInput(slot, index, data);
        }

        /// <summary>
        /// Set the expansion input value, the data type is short.
        /// </summary>
        /// <param name="slot">Slot number.</param>
        /// <param name="index">Index of data byte array.</param>
        /// <param name="data">short data.</param>
        public void SetExpansionInput(ushort slot, int index, short data)
        {
            Optimus.SetExpansionInput(slot, index, data);
        }

        /// <summary>
        /// Set the expansion input value, the data type is bool.
        /// </summary>
        /// <param name="slot">Slot number.</param>
        /// <param name="index">Index of data byte array.</param>
        /// <param name="data">boolean data.</param>
        public void SetExpansionInput(ushort slot, int index, bool data)
        {
            Optimus.SetExpansionInput(slot, index, data);
        }

        public void AddUpm(ushort slot, string catalog)
        {
            // Changes only the engine's module set; no UI event is raised here, as that path goes
            // through AddUpmUI.
            Optimus.AddUpm(slot, catalog);
        }

        public void RemoveUpm(ushort slot)
        {
            Optimus.RemoveUpm(slot);
        }

        public void UpdateExpesions(string[] expesions)
        {
            // Configures all expansion modules from the array in one call, unlike AddUpm and
            // RemoveUpm, which act on a single slot.
            Optimus.ConfigExpansionModules(expesions);
        }

        private void OnUpdateOutputsAction(ushort w1, ushort w2)
        {
            // The two output words arrive as separate arguments and are packed into a two-element
            // array, with w1 first.
            UpdateIOEventArgs eventData = new UpdateIOEventArgs() { IOValues = new ushort[] { w1, w2 } };

            if (this.OnUpdateOutputs != null)
            {
                this.OnUpdateOutputs(this, eventData);
            }
        }

        private void OnUpdateStatusAction(string name, int value)
        {
            UpdateStatusEventArgs eventData = new UpdateStatusEventArgs() { Name = name, Value = value };

            if (this.OnUpdateStatus != null)
            {
                this.OnUpdateStatus(this, eventData);
            }
        }

        /// <summary>
        /// Get the fault status according to the fault code.
        /// </summary>
        /// <returns>Return the fault description.</returns>
        public string GetFaultDescription()
        {
            // Looks up the text for the last code stored by OnFaultAction; before any fault,
            // FaultCode is 0.
            return messageManager.GetControllerFaultMessage(FaultCode);
        }

        /// <summary>
        /// Clear user data in controller and reset to factory default status.
        /// </summary>
        /// <returns>Result of the execution.</returns>
        public bool ResetConfig()
        {
            // The parameterless overload always asks the user first.
            return ResetConfig(true);
        }

        /// <summary>
        /// Reset config wit the option of popping up message or not.
        /// </summary>
        /// <param name="popupMessage">If show message.</param>
        /// <returns>If reset config successfully.</returns>
        public bool ResetConfig(bool popupMessage)
        {
            if (popupMessage)
            {
                MessageBoxResult result = messageManager.PopupMessage(
                ResourceTexts.ProjectClearConfirmMsg,
                ResourceTexts.TitleConfirmDelete,
                MessageBoxButton.YesNo,
                MessageBoxImage.Warning);

                // Any other answer, which for a YesNo box in practice means Yes, lets the reset go
                // ahead.
                if (result == MessageBoxResult.No || result == MessageBoxResult.Cancel || result == MessageBoxResult.None)
                {
                    return false;
                }
            }

            // The file reset happens before OnResetUpm and OnResetEm, so the handlers that clear
            // the UPM and expansion views run against a configuration that is already reset.
            configurationFileManager.ResetConfig();

            if (this.OnResetUpm != null)
            {
                this.OnResetUpm(this, null);
            }

            if (this.OnResetEm != null)
            {
                this.OnResetEm(this, null);
            }

            return true;
        }

        public ControllerConfiguration LoadConfig()
        {
            // Delegates to the configuration file manager; loading does not change the model's
            // switch, IP or engine state.
            return configurationFileManager.LoadConfig();
        }

        /// <summary>
        /// Save current configuration to a configuration file, SimpleModbusTCPIP_Config.ini.
        /// </summary>
        /// <returns> Return the configuraiton model. </returns>
        public ControllerConfiguration SaveConfig(List<IModuleViewModel> upmViewModels, List<IModuleViewModel> expansionModuleViewModels, IInputsOutputsViewModel embeddedInputsModel = null, IInputsOutputsViewModel embeddedOutputModel = null)
        {
            // OnUpdateConfig fires only when both embedded views are supplied and a handler is
            // attached; the sender passed is null, not this model.
            if (embeddedInputsModel != null && embeddedOutputModel != null && this.OnUpdateConfig != null)
            {
                IoInterfaceModulesEventArgs e = new IoInterfaceModulesEventArgs
                {
                    EmbeddedInputsModel = embeddedInputsModel,
                    EmbeddedOutputModel = embeddedOutputModel,
                    ExpansionModuleViewModels = expansionModuleViewModels,
                    UpmViewModels = upmViewModels
                };

                this.OnUpdateConfig(null, e);
            }

            // The GUI configuration is saved whether or not the event fired.
            return SaveGuiConfig(upmViewModels, expansionModuleViewModels);
        }

        private ControllerConfiguration SaveGuiConfig(List<IModuleViewModel> upmViewModels, List<IModuleViewModel> expansionModuleViewModels)
        {
            // The switch position and IP come from the model's current state, not from the view
            // models.
            ControllerConfiguration config = new ControllerConfiguration()
            {
                Switch = this.SwitchMode,
                IpAddress = this.SelectedIp,
                Plugins = new List<UpmConfiguration>(),
                Expansions = new List<ExpConfiguration>(),
            };

            // Save the UPM config
            foreach (IModuleViewModel viewModel in upmViewModels)
            {
                // Null UPM entries are skipped and the loop continues; for example, [A, null, B]
                // saves A and B.
                if (viewModel == null)
                {
                    continue;
                }

                UpmConfiguration upm = new UpmConfiguration()
                {
                    Slot = viewModel.Slot,
                    Catalog = viewModel.Catalog
                };

                config.Plugins.Add(upm);
            }

            // Save the expansion config
            foreach (IModuleViewModel viewModel in expansionModuleViewModels)
            {
                if (viewModel == null)
                {
                    // A null expansion entry ends the loop; for example, [A, null, B] saves only
                    // A.
                    break;
                }

                ExpConfiguration exp = new ExpConfiguration()
                {
                    Slot = viewModel.Slot,
                    Catalog = viewModel.Catalog
                };

                config.Expansions.Add(exp);
            }

            // Writes through the configuration file manager and returns the same object that was
            // written.
            configurationFileManager.SaveConfig(config);

            return config;
        }

        /// <summary>
        /// When fault, invoke this function to update the UI.
        /// </summary>
        /// <param name="faultCodeValue">faultCode value.</param>
        private void OnFaultAction(ushort faultCodeValue)
        {
            FaultEventArgs eventArgs = new FaultEventArgs() { FaultCodeValue = faultCodeValue };

            // Stored before OnFault is raised, so handlers can call GetFaultDescription and get
            // the text for this code.
            this.FaultCode = faultCodeValue;

            if (this.OnFault != null)
            {
                this.OnFault(this, eventArgs);
            }
        }

        private void OnModeChangeAction(ushort oldMode, ushort newMode)
        {
            ModeChangeEventArgs eventData = new ModeChangeEventArgs() { OldMode = oldMode, NewMode = newMode };
            if (this.OnModeChange != null)
            {
                this.OnModeChange(this, eventData);
            }

            // Only a change into OperationModeEnum.Configuration brings up the dialog; other
            // changes only raise OnModeChange.
            if (newMode == OperationModeEnum.Configuration)
            {
                // Queued on the WPF dispatcher so the modal dialog is built on the UI thread, and
                // this callback returns without waiting for it.
                Application.Current.Dispatcher.InvokeAsync(ShowSwitchModeMessageBox);
            }
        }

        private void ShowSwitchModeMessageBox()
        {
            var viewModel = new SwitchModeMessageBoxViewModel();
            // A new view model is made on each call; when its BlockPopup is set, no dialog is
            // shown and no event is raised.
            if (viewModel.BlockPopup)
            {
                return;
            }

            var switchModeMessageBox = new SwitchModeMessageBox(viewModel);
            bool? result = switchModeMessageBox.ShowDialog();

            // Raised only when the dialog closes with a result of true; a false or null result
            // raises nothing.
            if (this.OnBlockSwitchModeMessageChanged != null && result == true)
            {
                this.OnBlockSwitchModeMessageChanged(this, null);
            }
        }

        /// <summary>
        /// Set the embedded input value.
        /// </summary>
        /// <param name="index">Index of input bit.</param>
        /// <param name="state">Boolean value.</param>
        public void SetInput(int index, bool state)
        {
            Optimus.SetInputBit(index, state);
        }

        /// <summary>
        /// Power on the controller.
        /// </summary>
        public void PowerOn()
        {
            // When the port check fails, the method returns with no further action after the
            // check's own popup.
            if (GetPortValidToPowerOn())
            {
                string folderPathDef = configurationFileManager.DefFolderPath;
                string folderPathBu = configurationFileManager.BuFolderPath;

                // Set file path and IP to CIP module, and then power on controller.
                int setPathDefResult = Optimus.SetProjectFilePathFromGui(folderPathDef);
                int setPathBuResult = Optimus.SetFramFilePathFromGui(folderPathBu);
                // Keeps -1 when no entry in IpAddresses matches SelectedIp.
                int setIpResult = -1;

                // Every entry is compared; if several adapters share the selected address, the
                // result of the last match is kept.
                foreach (var entry in IpAddresses)
                {
                    if (entry.Ip.Equals(SelectedIp))
                    {
                        // Sends the matching adapter's address, subnet mask, gateway and MAC
                        // address to the engine.
                        setIpResult = Optimus.SetIPs(entry.IpValue, entry.SubnetMask, entry.Gateway, entry.MacAddress);
                    }
                }

                PowerOnExecution(setPathDefResult, setPathBuResult, setIpResult);
            }
        }

        private void PowerOnExecution(int setPathDefResult, int setPathBuResult, int setIpResult)
        {
            // All three setup calls must report Success; otherwise the engine is not started.
            if (setPathDefResult == (int)MethodResult.Success && setPathBuResult == (int)MethodResult.Success && setIpResult == (int)MethodResult.Success)
            {
                if (this.OnBeforePoworOn != null)
                {
                    // Raised just before Start, while the controller is still off.
                    this.OnBeforePoworOn(this, null);
                }

                // Starts the engine with the fixed controllerId.
                Optimus.Start(controllerId);
            }
            else
            {
                string powerOnMessageToPopup = GetFailPowerOnMessage(setPathDefResult, setPathBuResult, setIpResult);
                // An empty string means no failure was found, and then the popup is skipped; the
                // log entry below is written in either case.
                if (powerOnMessageToPopup != string.Empty)
                {
                    messageManager.PopupMessage(powerOnMessageToPopup);
                }

                Logger.ErrorFormat(
                    "Fail to set file path or IP, set def path result is {0}, set bu path result is {1}, set IP result is {2}.",
                    setPathDefResult,
                    setPathBuResult,
                    setIpResult);
            }
        }

        private string GetFailPowerOnMessage(int setPathDefResult, int setPathBuResult, int setIpResult)
        {
            // The IP failure is checked first, so when both the IP and a path fail, only the IP
            // message is shown. For example, def Success, bu failed and IP failed gives
            // FailToPowerOnForIp.
            if (setIpResult != (int)MethodResult.Success)
            {
                return ResourceTexts.FailToPowerOnForIp;
            }

            if (setPathDefResult != (int)MethodResult.Success || setPathBuResult != (int)MethodResult.Success)
            {
                return ResourceTexts.FailToPowerOnForFile;
            }

            return string.Empty;
        }

        private bool GetPortValidToPowerOn()
        {
            // Starts as true, so a failure inside the check, which is only logged, does not block
            // power-on.
            bool portValidForPowerOn = true;
            try
            {
                List<int> processIdOccupyPort = GetProcessIdUsingPortByCmd("44818");
                if (processIdOccupyPort.Count > 0)
                {
                    string processNamesList = "\r\n";
                    foreach (var processId in processIdOccupyPort)
                    {
                        // Appends each process name as its own indented bullet line after a
                        // leading line break.
                        processNamesList = string.Format("{0}{1}{2}\r\n", processNamesList, "      •  ", Process.GetProcessById(processId).ProcessName);
                    }

                    string portMessage = string.Format(ResourceTexts.Port44818AllocatedMsg, processNamesList);
                    messageManager.PopupSimMessage(ResourceTexts.TitleMicro800Simulator, portMessage, SimMessageBoxButton.Ok | SimMessageBoxButton.Help, MessageBoxImage.Stop, "354172.htm");
                    // Set only after the popup, so an exception while looking up names or showing
                    // the popup leaves the result true.
                    portValidForPowerOn = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Fail to get process using ports: " + ex);
            }

            return portValidForPowerOn;
        }

        private List<int> GetProcessIdUsingPortByCmd(string portID)
        {
            // A shell with redirected streams and no window, so commands can be written to it and
            // its output read back.
            Process cmdProcess = new Process
                                     {
                                         StartInfo =
                                             {
                                                 FileName = "cmd.exe",
                                                 UseShellExecute = false,
                                                 RedirectStandardInput = true,
                                                 RedirectStandardOutput = true,
                                                 RedirectStandardError = true,
                                                 CreateNoWindow = true
                                             }
                                     };

            // findstr matches the port text anywhere in a line, so GetProcessIdList filters the
            // lines again.
            string cmdHelper = string.Format("netstat -ano | findstr \"{0}\"", portID);

            cmdProcess.Start();
            cmdProcess.StandardInput.WriteLine(cmdHelper);
            // Writing exit lets cmd terminate, which ends its standard output, so the read loop in
            // GetProcessIdList finishes.
            cmdProcess.StandardInput.WriteLine("exit");

            return GetProcessIdList(cmdProcess, portID);
        }

        private List<int> GetProcessIdList(Process cmdProcess, string portID)
        {
            List<int> processIdList = new List<int>();

            string line;
            // Reads lines until cmd exits and its output stream ends.
            while ((line = cmdProcess.StandardOutput.ReadLine()) != null)
            {
                line = line.Trim();
                // Only connection rows are parsed; other lines, such as cmd's prompt and echoed
                // commands, are skipped.
                if (line.StartsWith("TCP", StringComparison.OrdinalIgnoreCase) ||
                    line.StartsWith("UDP", StringComparison.OrdinalIgnoreCase))
                {
                    var reg = new Regex("[\\s]+", RegexOptions.Compiled);

                    line = reg.Replace(line, ",");
                    string[] data = line.Split(',');

                    if (data[1].EndsWith(":" + portID) && (data[1].StartsWith("0.0.0.0") || data[1].StartsWith(SelectedIp.ToString())) == true)
                    {
                        // UDP rows have four fields and TCP rows five, so the PID is read from the
                        // last field in both cases.
                        if (data.Length >= 4)
                        {
                            int processId = int.Parse(data[data.Length - 1]);

                            // PID 0 and repeated PIDs are dropped, so each process is listed once.
                            if (!processIdList.Contains(processId) && processId > 0)
                            {
                                processIdList.Add(processId);
                            }
                        }
                    }
                }
            }

            return processIdList;
        }

        /// <summary>
        /// Check if power on is allowed.
        /// </summary>
        /// <returns>Result indicates if power on is allowed.</returns>
        public bool CanExecutePowerOn()
        {
            // Requires the engine to be off and an address to be selected; SelectedIp is null when
            // no address passed the ping check.
            return !IsPowerOn && SelectedIp != null;
        }

        /// <summary>
        /// Power off the controller.
        /// </summary>
        public void PowerOff()
        {
            Optimus.Stop();
        }

        /// <summary>
        /// Turn mode to specified mode.
        /// </summary>
        /// <param name="mode">Mode to set.</param>
        public void SetSwitchMode(Mode mode)
        {
            // Reverse lookup from mode to switch. A mode missing from modeDict leaves SwitchMode
            // unchanged; a match goes through the SwitchMode setter, so Optimus is updated too.
            foreach (var ccwModeSwitch in modeDict)
            {
                if (ccwModeSwitch.Value == mode)
                {
                    SwitchMode = ccwModeSwitch.Key;
                    break;
                }
            }
        }

        /// <summary>
        /// Get mode according switch mode.
        /// </summary>
        /// <returns>Mode according switch mode.</returns>
        public Mode GetSwitchMode()
        {
            // Forward lookup; for example, ControllerSwitch.Undefined gives Mode.Unknown.
            return modeDict[SwitchMode];
        }

        public bool AddExpansionUI(ushort slot, string catalog)
        {
            var eventArgs = new AddModuleEventArgs() { Catalog = catalog, Slot = slot };

            // Returns false when no handler is attached; true means the event was raised, not that
            // a handler added the module.
            if (this.OnAddExpansion == null)
            {
                return false;
            }
            else
            {
                this.OnAddExpansion(this, eventArgs);
                return true;
            }
        }

        public bool AddUpmUI(ushort slot, string catalog)
        {
            var eventArgs = new AddModuleEventArgs() { Catalog = catalog, Slot = slot };

            // Same contract as AddExpansionUI: false with no handler, true once the event has been
            // raised.
            if (this.OnAddUpm == null)
            {
                return false;
            }
            else
            {
                this.OnAddUpm(this, eventArgs);
                return true;
            }
        }
    }
}
