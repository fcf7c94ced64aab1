/*
 * Sends each annexed-data export or import call to every registered port, so one call from a
 * session reaches all port services. The port table is built on first access to PortServices.
 * Registry subkeys written by AcfPortAttribute are read into name/key pairs and passed to
 * GetServices, and the returned services are stored by their type GUID. RegisterPort and
 * UnregisterPort then edit that same table at run time. Each port call has its own try block, so a
 * failing port only prints its message to the output window and the other ports still run.
 */
namespace ZalveLia.Acf.DataImport
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Reflection;
    using Core.DistributedComponents;

#pragma warning disable 1591

    public class AcfMainPort : AcfClsidServiceCollection, IAcfMainPort
    {
        /// <summary>
        /// Null until InitializeServicesChain has finished; read only through PortServices.
        /// </summary>
        private Dictionary<Guid, IAcfPort> _portServices;

        /// <summary>
        /// Simple name of the assembly holding this code, used as the prefix of both the log
        /// configuration file name and the log file name.
        /// </summary>
        protected static string LoggerName
        {
            get { return Assembly.GetExecutingAssembly().GetName().Name; }
        }

        /// <summary>
        /// Logging is set up here, before any port is loaded.
        /// </summary>
        public AcfMainPort(IServiceProvider parentProvider) : base(parentProvider)
        {
            Setup.Log.ConfigureXmlLogger(LoggerName + "LogConfig.xml", LoggerName + ".log", Resource.LogConfig);
        }

        #region IAcfMainPort Members

        /// <summary>
        /// Calls every port in dictionary order. If a port call changes PortServices, the next
        /// enumerator step throws InvalidOperationException outside the try block, and that
        /// exception reaches the caller.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void ExportAnnexedData(IAcfExportSession exportSession, IAcfElement sourceElement, IAcfElement destinationElement)
        {
            foreach (IAcfPort port in PortServices.Values)
            {
                try
                {
                    port.ExportAnnexedData(exportSession, sourceElement, destinationElement);
                }
                catch (Exception e)
                {
                    AcfOutputUtility.OutputService.PrintToOutputWindow(e.Message);
                }
            }
        }

        /// <summary>
        /// Same pattern as the export loop: every argument, including replaced, goes unchanged to
        /// each port, and a port's exception is only printed.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void ImportAnnexedData(IAcfImportSession importSession, IAcfElement owner, IAcfElement parentElement, IAcfElement destinationElement, bool replaced)
        {
            foreach (IAcfPort port in PortServices.Values)
            {
                try
                {
                    port.ImportAnnexedData(importSession, owner, parentElement, destinationElement, replaced);
                }
                catch (Exception e)
                {
                    AcfOutputUtility.OutputService.PrintToOutputWindow(e.Message);
                }
            }
        }

        #endregion

        #region IAcfMainPort2 Membres

        /// <summary>
        /// Only ports that also implement IAcfPort2 are called; OfType skips plain IAcfPort
        /// entries.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void ExportElementAnnexedData(IAcfExportSession exportSession, IAcfElement sourceElement, IAcfElement destinationElement)
        {
            foreach (IAcfPort2 port2 in PortServices.Values.OfType<IAcfPort2>())
            {
                try
                {
                    port2.ExportElementAnnexedData(exportSession, sourceElement, destinationElement);
                }
                catch (Exception e)
                {
                    AcfOutputUtility.OutputService.PrintToOutputWindow(e.Message);
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void ImportElementAnnexedData(IAcfImportSession importSession, IAcfElement owner, IAcfElement sourceElement, IAcfElement destinationElement, bool replaced)
        {
            foreach (IAcfPort2 port2 in PortServices.Values.OfType<IAcfPort2>())
            {
                try
                {
                    port2.ImportElementAnnexedData(importSession, owner, sourceElement, destinationElement, replaced);
                }
                catch (Exception e)
                {
                    AcfOutputUtility.OutputService.PrintToOutputWindow(e.Message);
                }
            }
        }

        #endregion

        #region IAcfMainPort Membres

        public void RegisterPort(Guid portId, IAcfPort port)
        {
            // Reading PortServices here loads the registry ports first, so an id already loaded
            // from the registry counts as taken and is rejected. The duplicate check runs before
            // the null check, so a taken id with a null port reports the id.
            if (PortServices.ContainsKey(portId))
            {
                throw new ArgumentOutOfRangeException("portId", "portId must be unique");
            }

            if (port == null)
            {
                throw new ArgumentNullException("port");
            }

            PortServices.Add(portId, port);
        }

        /// <summary>
        /// Removing an unknown id does nothing and raises no error.
        /// </summary>
        public void UnregisterPort(Guid portId)
        {
            if (PortServices.ContainsKey(portId))
            {
                PortServices.Remove(portId);
            }
        }

        /// <summary>
        /// The first read builds the table, and later reads return the cached dictionary.
        /// </summary>
        public Dictionary<Guid, IAcfPort> PortServices
        {
            get { return _portServices ?? InitializeServicesChain(); }
        }

        #endregion

        private Dictionary<Guid, IAcfPort> InitializeServicesChain()
        {
            var ids = new List<KeyValuePair<string, string>>();
            using (var root = Microsoft.VisualStudio.Shell.VSRegistry.RegistryRoot(Microsoft.VisualStudio.Shell.Interop.__VsLocalRegistryType.RegType_Configuration))
            {
                // A missing root or AcfPorts key leaves ids empty, so the table starts empty
                // instead of failing.
                if (root != null)
                {
                    using (var rootkey = root.OpenSubKey(AcfPortAttribute.ACF_PORTS, false))
                    {
                        if (rootkey != null)
                        {
                            foreach (var strKey in rootkey.GetSubKeyNames())
                            {
                                using (var keyPort = rootkey.OpenSubKey(strKey))
                                {
                                    if (keyPort != null)
                                    {
                                        // Each pair is (Name value, subkey name), and the subkey
                                        // name is the braced type GUID written by
                                        // AcfPortAttribute. A subkey without a Name value gives a
                                        // null first item.
                                        var value = (string)keyPort.GetValue(AcfPortAttribute.NAME);
                                        ids.Add(new KeyValuePair<string, string>(value, strKey));
                                    }
                                }
                            }
                        }
                    }
                }
            }

            var result = new Dictionary<Guid, IAcfPort>();

            IEnumerable<IAcfPort> servicesChain = GetServices<IAcfPort>(ids);
            foreach (IAcfPort service in servicesChain)
            {
                // Entries are keyed by the runtime type's GUID, so two services of the same type
                // become one entry and the last one wins.
                result[service.GetType().GUID] = service;
            }
            // The table is cached only after the whole build succeeds; if reading or GetServices
            // throws, the next access tries again.
            _portServices = result;
            return result;
        }
    }
}
