/*
 * Exposes a drive's file, group and parameter layout, port by port, to callers that get back
 * integer status codes. The constructor copies the file-group data of each port module in
 * m_PortModule into m_PortFileGroup. Every query then goes through GetFileGroup, which turns away
 * a disposed instance, an unknown port or an unsupported file-group set. Only after that does a
 * query look up the file by number in Files and the group by number in Groups. The query methods
 * return 0 on success, including when there is nothing to report, and -1 when a port, file or
 * group can't be found, leaving outputs at their empty defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using ZenmeTro;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.ControlIo;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.Diagnostics;
using LORLEVEX.Model.DSI.DpiExtensions;
using LORLEVEX.Model.DSI.FileGroups;
using LORLEVEX.Model.DSI.Faults;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace TalroMex
{
    public class DeviceAccessIDFDsi_v2 : DeviceAccessIDFDsi
    {
        /// <summary>
        /// Keyed by port number and filled only in the constructor; a port whose module data holds
        /// no file groups gets no entry, so every query for it returns -1.
        /// </summary>
        internal SortedList<int, IDsiFileGroupsClass> m_PortFileGroup;
        public DeviceAccessIDFDsi_v2(IModule module, eClientApp clientApp): base(module, clientApp)
        {
            m_PortFileGroup = new SortedList<int, IDsiFileGroupsClass>();

            IDsiFileGroupsClass fileGroups;
            foreach (var item in m_PortModule)
            {
                // Ports without file-group data are skipped here rather than stored as null.
                if (item.Value.Data.TryGetValue(out fileGroups))
                {
                    m_PortFileGroup.Add(item.Key, fileGroups);
                }
            }
        }

        /// <summary>
        /// Only RealParameter has files; any other type succeeds with a count of 0 instead of
        /// reporting an error.
        /// </summary>
        public override int GetFileCount(int nPortValue, ParameterType Type, out int nFileCount)
        {
            nFileCount = 0;

            // Types supported ( relevant output ) ... 
            if (Type != ParameterType.RealParameter)
            {
                // No file is available to report. 
                return 0;
            }

            IDsiFileGroupsClass fileGroups;
            if(!(GetFileGroup(nPortValue, out fileGroups)))
                return -1; // No drive available

            // Not supporting not when module is not initialized too!
            if ( !fileGroups.IsSupported || fileGroups.InitResult.InitializedTo == Math2.Version0)
            {
                // A set whose initialization stayed at Math2.Version0 is treated like one with no
                // files: the count stays 0 and the call still succeeds.
                return 0;
            }

            nFileCount = fileGroups.Files.Count;

            return 0;
        }

        /// <summary>
        /// Type is not used here. The file number is cast to ushort, so a value outside 0..65535
        /// wraps (65536 becomes 0) instead of failing the lookup.
        /// </summary>
        public override int GetFileName(int nPortValue, ParameterType Type, int nFileNumber, out string strFileName)
        {
            strFileName = string.Empty;

            IDsiFileGroupsClass fileGroups;
            if(!(GetFileGroup(nPortValue, out fileGroups)))
                return -1; // No drive available

            IDsiFileItem fileGroup;
            if (!fileGroups.Files.TryGetValue((ushort)nFileNumber, out fileGroup))
                return -1;

            strFileName = fileGroup.Name;
            return 0;
        }

        /// <summary>
        /// Same port-then-file lookup as GetFileName; the result is the number of groups in that
        /// file.
        /// </summary>
        public override int GetGroupCount(int nPortValue, ParameterType Type, int nFileNumber, out int nGroupCount)
        {
            nGroupCount = 0;

            IDsiFileGroupsClass fileGroups;
            if(!(GetFileGroup(nPortValue, out fileGroups)))
                return -1; // No drive available

            IDsiFileItem fileGroup;
            if (!fileGroups.Files.TryGetValue((ushort)nFileNumber, out fileGroup))
                return -1;

            nGroupCount = fileGroup.Groups.Count;

            return 0;
        }

        /// <summary>
        /// Goes port, then file, then group; a miss at any step returns -1 with an empty name.
        /// </summary>
        public override int GetGroupName(int nPortValue, ParameterType Type, int nFileNumber, int nGroupNumber, out string strGroupName)
        {
            strGroupName = string.Empty;

            IDsiFileGroupsClass fileGroups;
            if(!(GetFileGroup(nPortValue, out fileGroups)))
                return -1; // No drive available

            IDsiFileItem fileGroup;
            if (!fileGroups.Files.TryGetValue((ushort)nFileNumber, out fileGroup))
                return -1;

            IDsiGroupItem group;
            if (!fileGroup.Groups.TryGetValue((ushort)nGroupNumber, out group))
                return -1;

            strGroupName = group.Name;

            return 0;
        }

        /// <summary>
        /// Widens each ushort custom element of the group to int, keeping the order the collection
        /// enumerates them in. On any failed lookup ParameterNumbers stays null, not an empty
        /// array.
        /// </summary>
        public override int GetGroupParameters(int nPortValue, int nFileNumber, int nGroupNumber, out int[] ParameterNumbers)
        {
            ParameterNumbers = null;

            IDsiFileGroupsClass fileGroups;
            if(!(GetFileGroup(nPortValue, out fileGroups)))
                return -1; // No drive available

            IDsiFileItem fileGroup;
            if (!fileGroups.Files.TryGetValue((ushort)nFileNumber, out fileGroup))
                return -1;

            IDsiGroupItem group;
            if (!fileGroup.Groups.TryGetValue((ushort)nGroupNumber, out group))
                return -1;

            // Capacity is set up front from the element count so the list never grows while
            // filling.
            List<int> parameterNumbers = new List<int>(group.CustomElements.Data.Value.Count);

            foreach (ushort item in group.CustomElements.Data.Value)
            {
                parameterNumbers.Add(item);
            }

            ParameterNumbers = parameterNumbers.ToArray();

            return 0;
        }

        public override int GetGroupParameters(int nPortValue, ParameterType Type, int nFileNumber, int nGroupNumber, out ParameterID[] parameterIDs)
        {
            parameterIDs = null;

            IDsiFileGroupsClass fileGroups;
            if(!(GetFileGroup(nPortValue, out fileGroups)))
                return -1; // No drive available

            IDsiFileItem fileGroup;
            if (!fileGroups.Files.TryGetValue((ushort)nFileNumber, out fileGroup))
                return -1;

            IDsiGroupItem group;
            if (!fileGroup.Groups.TryGetValue((ushort)nGroupNumber, out group))
                return -1;

            List<ParameterID> list = new List<ParameterID>(group.CustomElements.Data.Value.Count);
            foreach (ushort item in group.CustomElements.Data.Value)
            {
                // Every ID is tagged RealParameter and gets the caller's port, whatever Type was
                // passed.
                list.Add(new ParameterID(nPortValue, item, ParameterType.RealParameter));
            }
            parameterIDs = list.ToArray();
            
            return 0;
        }

        #region privates/Internals ...

        /// <summary>
        /// The disposed check runs first, so a disposed instance never reads m_PortFileGroup. An
        /// entry that exists but is unsupported is reported the same way as a missing port.
        /// </summary>
        internal bool GetFileGroup(int port, out IDsiFileGroupsClass fileGroup)
        {
            fileGroup = null;
            if (IsDisposed)
            {
                return false;
            }
            if(!m_PortFileGroup.TryGetValue(port, out fileGroup))
                return false;

            if (!fileGroup.IsSupported)
                return false;

            return true;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// The copy is built from the same base module and client type, so its constructor rebuilds
        /// m_PortFileGroup instead of sharing this one.
        /// </summary>
        public override DeviceAccess Clone()
        {
            return new DeviceAccessIDFDsi_v2(this.m_BaseModule, this.ClientAppType);
        }
        #endregion
    }
}
