using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using EvvoLor.Loader;
using log4net;
using Softing.OPCToolbox.Server;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Loads a project's resources from its network configuration file (NetworkConf.xtc, .xcc for
    /// C code, .xws for the simulator): the compiler's binary description of which resource of
    /// which configuration is reached over which network, written little-endian:
    /// <list type="bullet">
    /// <item>at 0, Str_nwmain: offsets of the configuration info and of the routing table;</item>
    /// <item>at info, Str_nwconfinfo: the number of resource entries and their offset;</item>
    /// <item>each entry a Str_nwresid: resource number, location, offset of its network driver
    /// record, offset and size of its connection parameters on that network, offsets of the
    /// configuration and resource names;</item>
    /// <item>a driver record, Str_nwdriver: offset of the network name (ETCP, CIPNetwork, ISARSI,
    /// RS485...), offsets and sizes of the network parameters and of the hardware parameters.</item>
    /// </list>
    /// Names are NUL-terminated text; parameters are "Name=Value" pairs separated by ';' with the
    /// names of the project database: the connection's IP (twice on a failover configuration, the
    /// primary first) and RsiAddress, the network's Port, BaudRate, Parity, StopBit and
    /// HardwareFlowControl. Each resource is then added as the database path adds it
    /// (AddResourceAndConfig), with its symbol table beside the file's project.
    /// </summary>
    internal class NetworkConfigFileLoader
    {
        private const int ResourceEntrySize = 24;

        private readonly ILog log;
        private readonly ParamContainer userParams;
        private readonly IResourceAndConfigurationManager manager;
        private readonly TargetType targetType;
        private readonly IsaRsiParameterTableList rsiParameterTable;

        public NetworkConfigFileLoader(ILog theLog, ParamContainer theParams, IResourceAndConfigurationManager theManager,
            TargetType theTargetType, IsaRsiParameterTableList theRsiParameterTable)
        {
            log = theLog;
            userParams = theParams;
            manager = theManager;
            targetType = theTargetType;
            rsiParameterTable = theRsiParameterTable;
        }

        /// <summary>
        /// Adds every resource of the file whose network is known (an IP network with an address,
        /// or an RSI network) and returns them; a resource of another network is logged and left
        /// out. A file that cannot be read throws.
        /// </summary>
        public List<ResourceDescriptor> LoadProjectResourcesFromNetworkConfigFile(IProjectDescriptor theProjectInfo, string theNetworkConfigFile,
            DaAddressSpaceRoot daRoot, ZalveLiaDaAddressSpaceElement theProjectRootBranch)
        {
            List<ResourceDescriptor> resources = ReadResources(File.ReadAllBytes(theNetworkConfigFile));
            var loaded = new List<ResourceDescriptor>();
            rsiParameterTable.Clear();
            foreach (ResourceDescriptor resource in resources)
            {
                if (userParams.IsAnIpNetwork(resource.NetworkName) || targetType == TargetType.Simulator)
                {
                    if (resource.IpAddresses.Count == 0 && targetType != TargetType.Simulator)
                    {
                        log.Error("No IP address found for: " + resource.ResName + " of " + resource.ConfigName + ", it will not be loaded");
                        continue;
                    }
                }
                else if (resource.NetworkName.StartsWith("ISARSI", StringComparison.OrdinalIgnoreCase) ||
                         resource.NetworkName.StartsWith("RS485", StringComparison.OrdinalIgnoreCase))
                {
                    if (!rsiParameterTable.ContainsKey(resource.NetworkInstanceName))
                    {
                        rsiParameterTable.Add(resource.NetworkInstanceName, resource.RsiParameter);
                    }
                }
                else
                {
                    log.Error("Resource : " + resource.ResNumber + " has an unknown network");
                    continue;
                }
                loaded.Add(resource);
            }
            loaded.Sort();

            var allResources = new ArrayList(loaded);
            var events = new EventDescriptorFile(userParams.CultureCode);
            foreach (ResourceDescriptor resource in loaded)
            {
                resource.IsMultipleProject = theProjectRootBranch != null;
                string symbolTable = theProjectInfo.ProjectPath + "\\" + resource.ConfigName + "\\" + resource.ResName + "\\" + resource.ResName + SymbolTableSuffix(resource);
                if (!File.Exists(symbolTable))
                {
                    log.Error("No symbol table found for resource : " + resource.ResName + ", this resource will not be considered, symbol table file : " + symbolTable);
                }
                manager.AddResourceAndConfig(theProjectInfo, resource, daRoot, theProjectRootBranch, 1, allResources, events);
            }
            log.Debug("LoadProjectResourcesFromNetworkConfigFile done, " + loaded.Count + " resource(s) from " + theNetworkConfigFile);
            return loaded;
        }

        private string SymbolTableSuffix(ResourceDescriptor theResource)
        {
            if (targetType == TargetType.Simulator)
            {
                return Constants.PTH_SYBTABLESIM;
            }
            return theResource.TargetCodeType == 2 ? Constants.PTH_SYBTABLE_C : Constants.PTH_SYBTABLE;
        }

        /// <summary>The resource entries of the file; an offset outside the file throws.</summary>
        internal List<ResourceDescriptor> ReadResources(byte[] theFile)
        {
            var main = new Str_nwmain { info = ReadUInt32(theFile, 0), routing = ReadUInt32(theFile, 4) };
            var info = new Str_nwconfinfo { nb = ReadUInt16(theFile, main.info), offset = ReadUInt16(theFile, main.info + 2) };
            var resources = new List<ResourceDescriptor>();
            for (int i = 0; i < info.nb; i++)
            {
                uint at = info.offset + (uint)(i * ResourceEntrySize);
                var entry = new Str_nwresid
                {
                    resnum = ReadUInt16(theFile, at),
                    loc = ReadUInt16(theFile, at + 2),
                    drvname = ReadUInt32(theFile, at + 4),
                    oems = ReadUInt32(theFile, at + 8),
                    oemsize = ReadUInt32(theFile, at + 12),
                    confname = ReadUInt32(theFile, at + 16),
                    resname = ReadUInt32(theFile, at + 20)
                };
                var driver = new Str_nwdriver
                {
                    drvname = ReadUInt32(theFile, entry.drvname),
                    oemnetwork = ReadUInt32(theFile, entry.drvname + 4),
                    oemhardware = ReadUInt32(theFile, entry.drvname + 8),
                    oemnetsize = ReadUInt32(theFile, entry.drvname + 12),
                    oemhardsize = ReadUInt32(theFile, entry.drvname + 16)
                };
                resources.Add(CreateResource(theFile, entry, driver));
            }
            return resources;
        }

        private ResourceDescriptor CreateResource(byte[] theFile, Str_nwresid theEntry, Str_nwdriver theDriver)
        {
            var resource = new ResourceDescriptor
            {
                ResNumber = theEntry.resnum,
                ConfigName = ReadText(theFile, theEntry.confname),
                ResName = ReadText(theFile, theEntry.resname),
                NetworkName = ReadText(theFile, theDriver.drvname),
                TargetCodeType = targetType == TargetType.CCode ? 2 : 1
            };
            resource.NetworkInstanceName = resource.NetworkName;
            foreach (KeyValuePair<string, string> parameter in ReadParameters(theFile, theEntry.oems, theEntry.oemsize))
            {
                if (parameter.Key == "IP")
                {
                    resource.IpAddresses.Add(parameter.Value);
                }
                else if (parameter.Key == "RsiAddress")
                {
                    resource.TargetRsiAddress = Convert.ToUInt16(parameter.Value);
                }
            }
            resource.IsFailoverProject = resource.IpAddresses.Count > 1;
            foreach (KeyValuePair<string, string> parameter in ReadParameters(theFile, theDriver.oemnetwork, theDriver.oemnetsize))
            {
                switch (parameter.Key)
                {
                    case "Port":
                        resource.RsiParameter.port = parameter.Value;
                        break;
                    case "BaudRate":
                        resource.RsiParameter.baudrate = Convert.ToUInt32(parameter.Value);
                        break;
                    case "StopBit":
                        resource.RsiParameter.stopbit = Convert.ToUInt16(parameter.Value);
                        break;
                    case "HardwareFlowControl":
                        resource.RsiParameter.flowcontrol = string.Equals(parameter.Value, "true", StringComparison.OrdinalIgnoreCase);
                        break;
                    case "Parity":
                        if (parameter.Value.Length > 0)
                        {
                            resource.RsiParameter.parity = parameter.Value[0];
                        }
                        break;
                }
            }
            return resource;
        }

        private static IEnumerable<KeyValuePair<string, string>> ReadParameters(byte[] theFile, uint theOffset, uint theSize)
        {
            if (theSize == 0)
            {
                yield break;
            }
            CheckRange(theFile, theOffset, theSize);
            string text = Encoding.ASCII.GetString(theFile, (int)theOffset, (int)theSize).TrimEnd('\0');
            foreach (string pair in text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equal = pair.IndexOf('=');
                yield return equal < 0
                    ? new KeyValuePair<string, string>(pair.Trim(), string.Empty)
                    : new KeyValuePair<string, string>(pair.Substring(0, equal).Trim(), pair.Substring(equal + 1).Trim());
            }
        }

        private static string ReadText(byte[] theFile, uint theOffset)
        {
            CheckRange(theFile, theOffset, 1);
            int end = Array.IndexOf(theFile, (byte)0, (int)theOffset);
            if (end < 0)
            {
                end = theFile.Length;
            }
            return Encoding.ASCII.GetString(theFile, (int)theOffset, end - (int)theOffset);
        }

        private static ushort ReadUInt16(byte[] theFile, uint theOffset)
        {
            CheckRange(theFile, theOffset, 2);
            return (ushort)(theFile[theOffset] | theFile[theOffset + 1] << 8);
        }

        private static uint ReadUInt32(byte[] theFile, uint theOffset)
        {
            CheckRange(theFile, theOffset, 4);
            return (uint)(theFile[theOffset] | theFile[theOffset + 1] << 8 | theFile[theOffset + 2] << 16 | theFile[theOffset + 3] << 24);
        }

        private static void CheckRange(byte[] theFile, uint theOffset, uint theSize)
        {
            if ((ulong)theOffset + theSize > (ulong)theFile.Length)
            {
                throw new InvalidDataException("Network configuration file: offset " + theOffset + " is outside the file");
            }
        }
    }
}
