using System;
using System.Collections.Generic;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// One resource of a loaded project: where it is (project, configuration, resource number),
    /// how it is reached (network, IP addresses or RSI parameters), its files (symbol table and
    /// complement), its branches in the address space, the VA tables filled while its symbol table
    /// is read and the counters of the last load. Identity is the project, configuration and
    /// resource names, compared without regard to case, for equality, hashing and ordering alike,
    /// as for ConfigurationDescriptor; ordering keeps the resources of one configuration together.
    /// </summary>
    public class ResourceDescriptor : IComparable
    {
        public ResourceDescriptor()
        {
            ProjectName = string.Empty;
            ProjectPath = string.Empty;
            ConfigName = string.Empty;
            ResName = string.Empty;
            NetworkName = string.Empty;
            NetworkInstanceName = string.Empty;
            TargetName = string.Empty;
            SymbolTablePath = string.Empty;
            ComplementSymbolPath = string.Empty;
            ResCommId = string.Empty;
            TargetCodeType = 1;
            TargetRsiAddress = 1;
            IpAddresses = new List<string>();
            RsiParameter = new netParamRSI();
            VariableList = new Dictionary<uint, string>();
            FunctionBlockList = new Dictionary<uint, string>();
            LockBlockVaList = new Dictionary<uint, List<uint>>();
            StructBlockVaList = new Dictionary<uint, List<uint>>();
            ArrayBlockVaList = new Dictionary<uint, List<uint>>();
        }

        public string ProjectName { get; set; }

        /// <summary>The project folder, without a trailing separator.</summary>
        public string ProjectPath { get; set; }

        public string ConfigName { get; set; }

        public string ResName { get; set; }

        public ushort ResNumber { get; set; }

        /// <summary>Name of the network the resource is downloaded through (ETCP, CIP..., ISARSI..., RS485...).</summary>
        public string NetworkName { get; set; }

        public string NetworkInstanceName { get; set; }

        public string TargetName { get; set; }

        /// <summary>1: TIC code, 2: C code.</summary>
        public int TargetCodeType { get; set; }

        /// <summary>The primary IP address first; on a failover project the secondary one second.</summary>
        public List<string> IpAddresses { get; set; }

        public bool IsFailoverProject { get; set; }

        public bool IsMultipleProject { get; set; }

        public netParamRSI RsiParameter { get; set; }

        public ushort TargetRsiAddress { get; set; }

        /// <summary>The communication id the resource is grouped by: IP address, RSI address or serial port.</summary>
        public string ResCommId { get; set; }

        /// <summary>CRC of the resource code, from the symbol table.</summary>
        public uint ResCRC { get; set; }

        public string SymbolTablePath { get; set; }

        public string ComplementSymbolPath { get; set; }

        public IIsaOpcThread CommThread { get; set; }

        public ZalveLiaDaAddressSpaceElement ResourceBranch { get; set; }

        public ZalveLiaDaAddressSpaceElement ResourceManagementBranch { get; set; }

        public ZalveLiaDaAddressSpaceElement ResourceDRVBranch { get; set; }

        /// <summary>Item id of each variable by its VA.</summary>
        public Dictionary<uint, string> VariableList { get; private set; }

        /// <summary>Name of each function block instance by its VA.</summary>
        public Dictionary<uint, string> FunctionBlockList { get; private set; }

        /// <summary>VAs of the members of each block locked as a whole, by the block's VA.</summary>
        public Dictionary<uint, List<uint>> LockBlockVaList { get; private set; }

        public Dictionary<uint, List<uint>> StructBlockVaList { get; private set; }

        public Dictionary<uint, List<uint>> ArrayBlockVaList { get; private set; }

        /// <summary>VA of the first function block instance that holds a breakpoint flag.</summary>
        public uint BreakInFbVA { get; set; }

        /// <summary>The highest VA of the symbol table (the last one loaded).</summary>
        public uint MaxVA { get; set; }

        public int SubstitutedVarCount { get; set; }

        public uint AddedBranchCount { get; set; }

        public uint UpdatedBranchCount { get; set; }

        public uint AddedLeafCount { get; set; }

        public uint UpdatedLeafCount { get; set; }

        public int CompareTo(object obj)
        {
            ResourceDescriptor other = obj as ResourceDescriptor;
            if (other == null)
            {
                throw new ArgumentException("Object to compare is not a ResourceDescriptor.");
            }
            int result = string.Compare(ProjectName, other.ProjectName, StringComparison.OrdinalIgnoreCase);
            if (result == 0)
            {
                result = string.Compare(ConfigName, other.ConfigName, StringComparison.OrdinalIgnoreCase);
            }
            if (result == 0)
            {
                result = string.Compare(ResName, other.ResName, StringComparison.OrdinalIgnoreCase);
            }
            return Math.Sign(result);
        }

        public override bool Equals(object obj)
        {
            ResourceDescriptor other = obj as ResourceDescriptor;
            return other != null && CompareTo(other) == 0;
        }

        public override int GetHashCode()
        {
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;
            return comparer.GetHashCode(ProjectName ?? string.Empty) ^ comparer.GetHashCode(ConfigName ?? string.Empty) ^ comparer.GetHashCode(ResName ?? string.Empty);
        }

        public override string ToString()
        {
            return ProjectName + "." + ConfigName + "." + ResName + " (R" + ResNumber + ")";
        }
    }
}
