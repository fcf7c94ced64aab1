/*
 * Pushes one module's parsed .pf5 data into a live DSI module. Parameters are applied to every
 * module, but custom groups only to the node's primary module. Each is built as a live-data record
 * marked ConfigNvsData with the module's version and handed to SetLiveData with the caller's
 * UpdatedDataSet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.DSI.FileGroups;
using LORLEVEX.Model.DPI.FileGroups;
using LORLEVEX.Model.DSI;

namespace LORLEVEX.Model.DSI._520UsbApp
{
    static class UsbAppLiveAdapter
    {
        internal static void UpdateLiveFromUsbApp(IDsiModule module, UsbAppFileModule portData, UpdatedDataSet updater)
        {
            UpdateParameters(module, portData, updater);
            // This is a reference comparison. The peripheral on port 2 is not the primary module,
            // so only the drive gets custom groups, matching Pf5Writer, which writes them only for
            // the drive.
            if (module == module.Node.PrimaryModule)
            {
                UpdateCustomGroups(module, portData, updater);
            }
        }

        private static void UpdateParameters(IDsiModule module, UsbAppFileModule portData,  UpdatedDataSet updater)
        {
            ParametersLiveData data = new ParametersLiveData();
            data.RecordType = RecordTypes.ConfigNvsData;
            data.Version = module.ModuleId.Version;
            // Only instances present in the file are added. Example: {10: 3, 42: 100} gives a
            // record with two parameters.
            foreach(KeyValuePair<ushort,ushort> param in portData.ParameterData)
            {
                ParametersLiveItemData value = new ParametersLiveItemData();
                value.Value = param.Value;
                data.Parameters[param.Key] = value;
            }
            module.Parameters.SetLiveData(data, SetLiveDataOptions.None, DateTime.UtcNow, updater);
        }

        /// <summary>
        /// Looks for a group flagged ApplicationGroup and writes the file's lowest-keyed custom
        /// group into it, then stops, so only that one group of one file is sent.
        /// </summary>
        private static void UpdateCustomGroups(IDsiModule module, UsbAppFileModule portData, UpdatedDataSet updater)
        {
            IDsiFileGroupsClass group = module.FileGroup;
            int customNum = 0;
            foreach (KeyValuePair<ushort, IDsiFileItem> file in group.Files)
            {
                IDsiFileItem fileItem = file.Value;
                foreach (KeyValuePair<ushort, IDsiGroupItem> item in fileItem.Groups)
                {
                    IDsiGroupItem groupItem = item.Value;
                    if (groupItem.Descriptor.HasFlag(DpiFileGroupDescriptor.ApplicationGroup))
                    {
                        // With no custom groups in the file, the first application group found
                        // ends the search without any change.
                        if (portData.CustomGroups.Count > 0)
                        {
                            UsbAppFileCustomGroup customGroup = portData.CustomGroups.Values.ToList().First();
                            customNum = item.Key;
                            // A group with the same name and no elements is skipped, and the
                            // search moves on to the next application group.
                            if (groupItem.Name != customGroup.Name || customGroup.Elements.Count > 0)
                            {
                                // Example: an application group with key 3 in file 1 and a custom
                                // group named Fav with elements [5, 7] give FileData {1: {3: Fav,
                                // [5, 7]}}.
                                FileGroupsLiveData data = InitializeFileGroupsData(module);
                                FileGroupsLiveFileData fileData = new FileGroupsLiveFileData();
                                if (portData.CustomGroups.Count > 0)
                                {
                                    SetGroupData(customGroup, customNum, fileData);
                                }
                                data.FileData.Add(file.Key, fileData);
                                group.SetLiveData(data, SetLiveDataOptions.None, DateTime.UtcNow, updater);
                                return;
                            }
                        }
                        else
                        {
                            return;//no custom groups in the file
                        }
                    }

                }
            }
        }

        private static void SetGroupData(UsbAppFileCustomGroup customGroup, int customNum, FileGroupsLiveFileData data)
        {
            FileGroupsLiveGroupData groupData = new FileGroupsLiveGroupData();
            groupData.Name = customGroup.Name;
            groupData.Elements = customGroup.Elements; 
            // The group key came from a ushort key, so the cast back loses nothing.
            data.GroupData.Add((ushort)customNum, groupData);
        }

        private static FileGroupsLiveData InitializeFileGroupsData(IDsiModule module)
        {
            FileGroupsLiveData data = new FileGroupsLiveData();
            data.RecordType = RecordTypes.ConfigNvsData;
            data.Version = module.ModuleId.Version;
            return data;
        }
    }
}
