/*
 * Supplies the simulator manager with host facts and project data: the current process id, edition
 * and major version, the simulator executable path, and a log code and timer code used as launch
 * arguments. It builds a WCF client for the simulator's command service from this assembly's
 * configuration file. It encrypts strings with RSA so they can be passed on the command line. It
 * also turns the open project's plug-in and expansion modules into a list of ModuleInfo records,
 * with plug-ins ahead of expansions, for the simulator.
 */
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using SELDALOR.ActivationPkg;
using SELDALOR.IOFramework;
using SELDALOR.SimulatorManager.Vsx.SimulatorServiceReference;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;

namespace SELDALOR.SimulatorManager.Vsx
{
    /// <summary>
    /// SimulatorManagerUtilities Implementation
    /// </summary>
    public class SimulatorManagerUtilities : ISimulatorManagerUtilities
    {
        /// <summary>
        /// Gets CCW process id
        /// </summary>
        public int CcwShellProcessID
        {
            get
            {
                return System.Diagnostics.Process.GetCurrentProcess().Id;
            }
        }

        /// <summary>
        /// Gets CCW Edition
        /// </summary>
        public string CcwEditorMode
        {
            get
            {
                return FeatureMatrix.IsDeveloperEditionInstall ? "Developer" : "Standard";
            }
        }

        /// <summary>
        /// Gets CCW product version
        /// </summary>
        public string CcwProductVersion
        {
            get
            {
                // Keeps only the text before the first dot, so a version of the form
                // major.minor.build yields just the major part.
                return ProductInfo.GetProductVersion().Split('.').First();
            }
        }

        /// <summary>
        /// Gets simulator install path
        /// </summary>
        /// <returns>Simulator install path</returns>
        public string GetSimulatorInstallPath()
        {
            var ccwInstallPath = CcwInstallUtility.GetCcwInstallPath();
            // Returning an empty path, rather than a relative combined one, lets
            // IsSimulatorInstalled report false without touching the file system.
            if (string.IsNullOrWhiteSpace(ccwInstallPath))
            {
                return string.Empty;
            }
            return Path.Combine(ccwInstallPath, @"Simulator\Micro800Sim.exe");
        }

        /// <summary>
        /// judge simulator whether is installed
        /// </summary>
        public bool IsSimulatorInstalled()
        {
            string simulatorInstallPath = GetSimulatorInstallPath();

            if (string.IsNullOrEmpty(simulatorInstallPath))
                return false;
            
            // The install folder alone is not enough; the executable must actually exist under it.
            return File.Exists(simulatorInstallPath);
        }

        /// <summary>
        /// Gets string of ProcessID hash code
        /// </summary>
        public string GetProcessIDHashCode()
        {
            var processid = CcwShellProcessID;
            var now = DateTime.Now;
            // The minute term makes the code vary with the clock; for example, process 4000 at
            // minute 7 gives 4000 + 70 = 4070, and the hash of the text "4070" is returned.
            var tempcode = processid + now.Minute*10;
            tempcode = tempcode.ToString().GetHashCode();
            return tempcode.ToString();
        }

        /// <summary>
        /// Gets timer code for logger
        /// </summary>
        public string GetSimulatorTimerCode()
        {
            string timecode = "MidTimer";
            using (RegistryKey root = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
            {
                // Set Trace Timer
                var timeTimerCode = (string)root.GetValue("TimeCode");
                // Any value other than LongTimer, compared ignoring case, or no value at all,
                // leaves the default MidTimer.
                if (!string.IsNullOrEmpty(timeTimerCode) && timeTimerCode.Equals("LongTimer", StringComparison.CurrentCultureIgnoreCase))
                {
                    timecode = "LongTimer";
                }
            }
            return timecode;
        }

        /// <summary>
        /// Gets client of simulator
        /// </summary>
        public ICommandsManager GetCommandsManagerClient()
        {
            var executableLocation = Assembly.GetExecutingAssembly().Location;
            // Opening the configuration of this assembly's own location reads its .config file,
            // not the host executable's.
            var exeConfiguration = ConfigurationManager.OpenExeConfiguration(executableLocation);
            var sg = exeConfiguration.SectionGroups["system.serviceModel"];

            ServiceModelSectionGroup serviceModelSectionGroup = sg as ServiceModelSectionGroup;
            // A null client is treated by the caller as a failed launch.
            if (serviceModelSectionGroup == null)
                return null;

            var bindingSection = serviceModelSectionGroup.Bindings;
            var clientSection = serviceModelSectionGroup.Client;
            var bindingCollectionElements = bindingSection.BindingCollections;
            var endpointCollection = clientSection.Endpoints;
            if (endpointCollection.Count == 0 || bindingCollectionElements.Count == 0)
                return null;

            // Only the first configured endpoint's address is used; any other endpoints are
            // ignored.
            var endpointConfiguration = endpointCollection[0];
            var endpointAddress = new EndpointAddress(endpointConfiguration.Address);
            Binding binding = null;
            CommandsManagerClient commandsManagerClient;

            // A later collection that has configured bindings replaces an earlier one, so the last
            // such collection decides the binding type. The binding is a new instance of that type
            // with its default settings.
            foreach (var abc in bindingCollectionElements)
            {
                // Find the binding configured with ContractType
                if (abc.ConfiguredBindings.Count != 0)
                    binding = (Binding) Activator.CreateInstance(abc.BindingType);
            }

            // No binding collection had any configured binding, so no client can be made.
            if (binding == null)
                return null;

            commandsManagerClient = new CommandsManagerClient(binding, endpointAddress);
            // The contract is set explicitly from the ICommandsManager interface, because the
            // client was built from a binding and an address rather than from a named
            // configuration.
            commandsManagerClient.Endpoint.Contract = ContractDescription.GetContract(
                typeof (ICommandsManager),
                typeof (CommandsManagerClient));

            // Add client behaviors
            commandsManagerClient.Endpoint.Behaviors.Add(new ClientBehavior());

            return commandsManagerClient;
        }

        /// <summary>
        /// RSAUitls Encrypt cmd
        /// </summary>
        /// <param name="express">express cmd need to be Encrypt</param>
        /// <returns>cmd after Encrypt</returns>
        public string Encrypt(string express)
        {
            // The key comes from a named key container, so the key pair is kept in that container
            // rather than generated as a temporary key for each call.
            var cspParameters = new System.Security.Cryptography.CspParameters { KeyContainerName = "MadeInDalian" };
            using (var rsaCryptoServiceProvider = new System.Security.Cryptography.RSACryptoServiceProvider(cspParameters))
            {
                var bytes = System.Text.Encoding.Default.GetBytes(express);
                // With false, PKCS#1 v1.5 padding is used. Its random padding gives different
                // output for the same input on each call. Input longer than the key size allows
                // makes Encrypt throw.
                var encryptbytes = rsaCryptoServiceProvider.Encrypt(bytes, false);
                return Convert.ToBase64String(encryptbytes);
            }
        }

        /// <summary>
        /// Gets whether the simulator project is Micro830/Micro850
        /// </summary>
        public bool IsSimulatorProjectCreated()
        {
            // With no controller in the project, the project cannot be a simulator project.
            if (DeviceInfo.Instance.Controller == null)
                return false;
            return DeviceInfo.Instance.Controller.IsSimulator();
        }

        /// <summary>
        /// Validate module continuity in project
        /// </summary>
        public bool ValidateExpansionMduleContinuity()
        {
            // A project without an expansion I/O configuration has nothing to check, so it passes.
            var exConfig = DeviceInfo.Instance.FindObject<CIPObject>(SuperTDBConstants.GUID_ExpansionIOConfig) as ExpansionIOConfig;
            if (exConfig == null)
            {
                return true;
            }

            // Slots are numbered from 1. With a Count of 3, slots 1, 2 and 3 must each hold a
            // module, so modules placed in slots 1, 2 and 4 fail at slot 3.
            for (int i = 0; i < exConfig.ExpansionIOConfigs.Count; i++)
            {
                var module = (IOObjectExpansion)exConfig.FindModule((uint)(i + 1));
                if (module == null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Get Current Project IO Module List
        /// </summary>
        /// <returns></returns>
        public List<ModuleInfo> GetCurrentProjectIOModuleList()
        {
            var result = new List<ModuleInfo>();
            // Plug-in modules are added ahead of expansion modules.
            result.AddRange(GetPluginModuleList());
            result.AddRange(GetExpansionModuleList());
            return result;
        }

        /// <summary>
        /// Get Plugin Module List
        /// </summary>
        private List<ModuleInfo> GetPluginModuleList()
        {
            var result = new List<ModuleInfo>();
            var maxUps = DeviceInfo.Instance.Controller.NumberOfUPMs;
            var upConfig = DeviceInfo.Instance.FindObject<CIPObject>(SuperTDBConstants.GUID_UPConfig) as UniversalPortConfig;
            if(upConfig == null)
                return result;

            // Slot indexes run from 0 to NumberOfUPMs minus 1 and are read straight from
            // upConfig.Modules.
            for (var i = 0; i < maxUps; i++)
            {
                var tempPlugMoudleInfo = new ModuleInfo { Plugin = true };
                var upModule = upConfig.Modules[i];
                if(upModule == null)
                    continue;

                // Entries whose ModuleID is 65535 are left out of the list.
                if (upModule.ModuleID == 65535)
                    continue;
                
                // The plug-in slot is the zero-based position in the module array.
                tempPlugMoudleInfo.Slot = (UInt16)i;
                tempPlugMoudleInfo.Catalog = upModule.UPModule.Name;
                result.Add(tempPlugMoudleInfo);
            }
            return result;
        }

        /// <summary>
        /// Get Expansion Module List
        /// </summary>
        private List<ModuleInfo> GetExpansionModuleList()
        {
            var result = new List<ModuleInfo>();
            var moduleManager = GetIOModuleManager();
            var expansionIoConfig = DeviceInfo.Instance.FindObject<CIPObject>(SuperTDBConstants.GUID_ExpansionIOConfig) as ExpansionIOConfig;
            if(expansionIoConfig == null)
                return result;

            foreach (var expansionModule in expansionIoConfig.ExpansionIOConfigs)
            {
                var tempExpansionModule = new ModuleInfo { Plugin = false };
                var module = expansionModule as IOObjectExpansion;
                if(module == null)
                    continue;

                var configEle = module.GetConfigElement() as ExpansionIOConfigElement;
                if (configEle == null)
                {
                    continue;
                }
                // The catalog name is looked up by vendor, product type, product code and series
                // revision. Modules with no match are skipped rather than sent without a catalog.
                var info = moduleManager.GetIOModule(null, configEle.VendorID, configEle.ProductType, configEle.ProductCode,
                    configEle.SeriesRev) as IIOModuleEx;
                if(info == null)
                    continue;

                // Expansion slot ids start at 1, so slot 1 is sent as 0, matching the zero-based
                // plug-in slots.
                var index = module.GetSlotID() - 1;
                tempExpansionModule.Slot = (UInt16)index;
                tempExpansionModule.Catalog = info.CatalogName;
                result.Add(tempExpansionModule);
            }

            return result;
        }

        /// <summary>
        /// Get IO Module Manager 
        /// </summary>
        private static IIOModuleManager GetIOModuleManager()
        {
            // Returns null when the module keeper service is not registered.
            var moduleKeeper = (IModuleKeeper)CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_IOModuleKeeper);
            if (moduleKeeper == null)
                return null;

            return moduleKeeper.IOModuleMgr;
        }
    }
}
