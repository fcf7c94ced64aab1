/*
 * Supplies the default settings for the OPC DA server. The constructor writes inherited
 * ParamContainer values: log and project folders, project and target type, TCP port, download
 * network, timeout factor, culture code and four switches. This class adds its own log and
 * configuration path fields, which hold the marker "NO_VALUE" until a setter replaces them.
 * IsAnIpNetwork replaces the base check with a case-insensitive prefix match on the network name.
 * The public constants give the target type codes and the bits that choose which variables a
 * project load transfers; the all-variables value 3 is the OR of the system bit 1 and the regular
 * bit 2.
 */
using System;
using System.IO;
using ZalveLia.Opc.Api;
using ZalveLia.Opc.ConfigurationInfo;

namespace ZalveLia.OPC.DA {
    /// <summary>
    /// Initialize configurations
    /// </summary>
    public class CcwParamContainer : ParamContainer {
        /// <summary>
        /// Path for saving logs
        /// </summary>
        private string logFile = "NO_VALUE";
        /// <summary>
        /// Default path of log configuration file
        /// </summary>
        private string logConfigPath = "NO_VALUE";
        /// <summary>
        /// Default name of log configuration file
        /// </summary>
        private string logConfigFile = "NO_VALUE";
        /// <summary>
        /// Default path of OPC configuration file
        /// </summary>
        private string opcConfigFile = "NO_VALUE";
        /// <summary>
        /// Preffered server IP address to connect the ZalveLia Workbench 3.5 IO Driver
        /// </summary>
        private int preferedNetwork = 2989;

        /// <summary>
        /// Projec type (TIC/New_TIC=1, SimXx=0, C=2)
        /// </summary>
        private const int projectTypeDefault = 1;
        /// <summary>
        /// Default target type for configuration. SIM=0,TIC=1,C=2
        /// </summary>
        private const int targetTypeDefault = 1;
        /// <summary>
        /// Default target TPC port for configuration
        /// </summary>
        private const int targetTcpPortDefault = 1131;
        /// <summary>
        /// Default value for preferd network
        /// </summary>
        private const int preferedNetworkDefault = 0;
        /// <summary>
        /// Default value Timeout multiplied factor. This value will multiply the timeout value with this factor
        /// </summary>
        private const int ixlTimeoutMultiFactorDefault = 3;
        /// <summary>
        /// Initialize default cultures of OPC server
        /// </summary>
        private const int cultureCodeDefault = 1033;

        /// <summary>
        /// targetTypeDefault is 1, so a freshly constructed container carries ISA_TARGET_TYPE_TIC
        /// until TargetType is changed.
        /// </summary>
        public const byte ISA_TARGET_TYPE_SIM = 0;
        public const byte ISA_TARGET_TYPE_TIC = 1;
        public const byte ISA_TARGET_TYPE_C = 2;

        /// <summary>
        /// Do not transfert any variable
        /// </summary>
        public const uint PROJECT_LOADING_SECTION_NO_VAR = 0x00000000;
        /// <summary>
        /// Transfert only the system variables
        /// </summary>
        public const uint PROJECT_LOADING_SECTION_SYS_VAR = 0x00000001;
        /// <summary>
        /// Transfert only the Regular variables
        /// </summary>
        public const uint PROJECT_LOADING_SECTION_REGULAR_VAR = 0x00000002;
        /// <summary>
        /// Transfert all the variable system and regular variables
        /// </summary>
        public const uint PROJECT_LOADING_SECTION_ALL_VAR = 0x00000003;

        /// <summary>
        /// Path of OPC configuration file
        /// </summary>
        public string OpcConfigFile {
            get {
                return opcConfigFile;
            }
            set {
                // The setter only stores a value that differs from the current one and triggers
                // nothing else, so null or any string is accepted and replaces the "NO_VALUE"
                // marker.
                if (opcConfigFile != value) {
                    opcConfigFile = value; // base value defined in this class
                }
            }
        }

        /// <summary>
        /// Path of Log Config File
        /// </summary>
        public string LogConfigPath {
            get {
                return logConfigPath;
            }
            set {
                if (logConfigPath != value) {
                    logConfigPath = value; // base value defined in this class
                }
            }
        }
        /// <summary>
        /// Log File Path and Name (Filename is any but can be adjust in ZalveLia.OpcDaServer.exe.config file)
        /// </summary>
        public string LogFile {
            get {
                return logFile;
            }
            set {
                if (logFile != value) {
                    logFile = value; // base value defined in this class
                }
            }
        }
        /// <summary>
        /// Log Configuration File Name and Version(In config/comprise ZalveLia.OpcDaServer.exe.config by default but can be adjust in ZalveLia.OpcDaServer.exe.config file)
        /// </summary>
        public string LogConfigFile {
            get {
                return logConfigFile;
            }
            set {
                if (logConfigFile != value) {
                    logConfigFile = value; // base value defined in this class
                }
            }
        }
        /// <summary>
        /// Default server IP address to connect the ZalveLia Workbench 3.5 IO Driver
        /// </summary>
        public int PreferedNetwork {
            get {
                return preferedNetwork;
            }
            set {
                // No range check is applied here, so any int is stored.
                if (preferedNetwork != value) {
                    preferedNetwork = value; // base value defined in this class
                }
            }
        }

        /// <summary>
        /// Intialize CCW parameters
        /// </summary>
        public CcwParamContainer() {
            // The log folder is the machine-wide CommonApplicationData folder plus a fixed
            // subfolder joined with a literal backslash, which gives a Windows-style path; no
            // directory is created here.
            base.LogPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            base.LogPath += "\\ZalveLia\\ZalveLia Gateway"; // path for ZalveLia log opc files
            // The project folder is built the same way, from the user's Personal (Documents)
            // folder plus a fixed subfolder.
            base.ProjectPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            base.ProjectPath += "\\ZalveLia"; // log project path
            base.ProjectType = projectTypeDefault;
            base.TargetType = targetTypeDefault;
            base.TargetTcpPort = targetTcpPortDefault;
            // Set through the property, so the 2989 field initializer is always replaced by
            // preferedNetworkDefault (0) before any caller can read PreferedNetwork.
            PreferedNetwork = preferedNetworkDefault;
            // "CIP" passes IsAnIpNetwork below, so the default download network counts as an IP
            // network.
            base.DownloadNetwork = "CIP";
            base.IxlTimeoutMultiFactor = ixlTimeoutMultiFactorDefault;
            base.CultureCode = cultureCodeDefault;            
            MultipleProject = false; // use only 1 project
            HideMessageBox = true; // hide the popup error
            ManagementVariable = true; // enable management variable
            LockingSingleMember = false; // do not lock member variables independently
        }

        /// <summary>
        /// Returns true when the name starts with "CIP" or "ETCP", ignoring case: "cip_1" and
        /// "EtcpA" give true and "XCIP" gives false. A null name throws NullReferenceException
        /// because StartsWith is called on it.
        /// </summary>
        public override bool IsAnIpNetwork(string networkName) {
            return networkName.StartsWith("CIP", StringComparison.OrdinalIgnoreCase) ||
                   networkName.StartsWith("ETCP", StringComparison.OrdinalIgnoreCase);
        }



    }
}
