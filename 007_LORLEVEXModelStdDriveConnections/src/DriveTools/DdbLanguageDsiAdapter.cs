/*
 * Builds device-language records for a DSI device from drive database port information and writes
 * them into the store for the port's language. The entry point casts the port ID to a DSI
 * identifier, opens one store, and runs the parameter, diagnostic and file-group updates in that
 * order. It then saves once if the store reports changes. Each update returns early when the store
 * already has a record of its kind with a version at least the source version. Parameters and
 * diagnostics are walked densely from 1 to the table's last parameter number, and gaps are filled
 * with a reserved name in the port's language.
 */
namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
    using System;
    using System.Collections.Generic;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.Core.Iuxml;
    using LORLEVEX.Model.DPI.Parameters;
    using LORLEVEX.Model.DSI.Diagnostics;
    using LORLEVEX.Model.DSI.DisplayLanguage;
    using LORLEVEX.Model.DSI.FileGroups;
    using LORLEVEX.Model.DSI.Parameters;
    using LORLEVEX.Utilities;

    /// <summary>A Dsi Ddb language adapter.</summary>
    internal static class DdbLanguageDsiAdapter
    {
        /// <summary>Reserved text.</summary>
        private static SortedList<StdDriveLanguage, string> s_reservedText
            = new SortedList<StdDriveLanguage, string>()
            {
                { StdDriveLanguage.English, "Reserved" },
                { StdDriveLanguage.Français, "Réservé" },
                { StdDriveLanguage.Español, "Reservado" },
                { StdDriveLanguage.Italiano, "Riservato" },
                { StdDriveLanguage.Deutsch, "Reserviert" },
                { StdDriveLanguage.日本語, "予約済み" },
                { StdDriveLanguage.Português, "Reservado" },
                { StdDriveLanguage.简体中文, "保留" },
                { StdDriveLanguage.Русско, "Защищены" },
                { StdDriveLanguage.Nederlands, "Voorbehouden" },
                { StdDriveLanguage.한국어, "예약됨" }
            };

        /// <summary>Gets reserved text.</summary>
        /// <param name="language">The desired language.</param>
        /// <returns>The reserved text.</returns>
        private static string GetReservedText(StdDriveLanguage language)
        {
            string text;
            // A language absent from the table falls back to the English word, so a non-null
            // string is always returned.
            if (!s_reservedText.TryGetValue(language, out text))
            {
                text = "Reserved";
            }

            return text;
        }

        /// <summary>Updates the language using the portInfo.</summary>
        /// <param name="portInfo">Information to process.</param>
        public static void UpdateLanguageFromDdb(DdbPortInfo portInfo)
        {
            // The port ID is cast directly to a DSI identifier. That identifier, as a module
            // identifier, keys the definition data and all three records.
            DsiId id = (DsiId)portInfo.ID;
            CustomDefinitionData defData = new CustomDefinitionData(
                (ModuleId)id,
                typeof(IDsiDisplayLanguageClass),
                typeof(IDsiDisplayLanguageClass).GUID,
                portInfo.GetSourceVersion());

            // The store file name is derived from the port's language, so the reserved text chosen
            // below matches the store it goes into.
            ModuleDataStore store = defData.GetStore(
                StdDriveHelper.GetLanguageFileName(portInfo.Language),
                false);

            // There is no virtual flag and no peripheral-ports record here, unlike the DPI
            // adapter.
            UpdateParametersLanguage(store, portInfo, id);
            UpdateDiagnosticLanguage(store, portInfo, id);
            UpdateFileGroupLanguage(store, portInfo, id);

            // One save covers all three updates, and it is skipped when none of them changed the
            // store.
            if (store.DataNeedsSaved)
            {
                defData.SaveStore(store);
            }
        }

        /// <summary>Updates the diagnostic language described by [store, portInfo, id].</summary>
        /// <param name="store">  The store.</param>
        /// <param name="portInfo">Information to process.</param>
        /// <param name="id">     The DPI identifier.</param>
        private static void UpdateDiagnosticLanguage(ModuleDataStore store, DdbPortInfo portInfo, DsiId id)
        {
            Guid guid = typeof(IDsiDiagnosticsClass).GUID;
            ParametersLanguageData data = new ParametersLanguageData();
            data.Version = portInfo.GetSourceVersion();
            data.RecordType = RecordTypes.DeviceLanguage;

            UdcStoreHeader header;
            if (store.TryGetModuleDataHeader(guid, RecordTypes.DeviceLanguage, out header) && header.Version >= data.Version)
            {
                return;
            }

            // No language for diagnostic items, just exit
            if (portInfo.DiagnosticItemParameterData.IsNull() || portInfo.DiagnosticItemParameterData.ParameterData.IsNull() || portInfo.DiagnosticItemParameterData.ParameterData.Count == 0)
            {
                return;
            }

            // The upper bound comes from the diagnostic table statistics, not the dictionary's
            // count. Example: last number 5 with items 1, 2 and 4 present gives entries 1 to 5,
            // where 3 and 5 hold reserved text; keys above 5 are ignored.
            ushort lastParameterNumber
                = (ushort)portInfo.DiagnosticItemTableStatistics.nLastParameterNumber;

            SortedDictionary<int, SParameter> parameterData
                = portInfo.DiagnosticItemParameterData.ParameterData;

            // reservedText starts null and is passed by reference to every GetParameterDescriptor
            // call in the loop, so any value that call stores carries over to later parameters.
            string reservedText = null;
            for (int index = 1; index <= lastParameterNumber; ++index)
            {
                SParameter param;

                ParametersLanguageItemData paramData;
                // A missing number gets a plain item named with the localized reserved text, for
                // example "Réservé" when the language is Français.
                if (!parameterData.TryGetValue(index, out param))
                {
                    paramData = new ParametersLanguageItemData()
                    {
                        Name = GetReservedText(portInfo.Language)
                    };
                }
                else
                {
                    DsiParameterDescriptor desc
                        = DdbDefinitionDsiAdapter.GetParameterDescriptor(param, ref reservedText);

                    // The item kind follows the descriptor's ParameterType rather than the raw
                    // enumeration flags; any other type becomes a plain item.
                    if (desc.ParameterType == DsiParameterType.ValueEnum
                        || desc.ParameterType == DsiParameterType.BitEnum

                        || desc.ParameterType == DsiParameterType.ValueEnum)
                    {
                        ParametersLanguageItemEnumData enumData = new ParametersLanguageItemEnumData();
                        enumData.Enumerations.AddRange(param.EnumData);

                        paramData = enumData;
                    }
                    else
                    {
                        paramData = new ParametersLanguageItemData();
                    }

                    // Only the name is set; these items carry no units, unlike the DPI records.
                    paramData.Name = param.strParameterName;
                }

                // Each index from 1 to the last parameter number is written exactly once, giving a
                // gap-free numbered list.
                data.Parameters[(ushort)index] = paramData;
            }

            store.SetData(
                typeof(IDpiParametersClass),
                (ModuleId)id,
                guid,
                StdDriveAdapters.IudxLangAdapters[guid],
                data,
                RecordTypes.DeviceLanguage);
        }

        /// <summary>Updates the parameters language using the given information.</summary>
        /// <param name="store">  The store.</param>
        /// <param name="portInfo">Information describing the port.</param>
        /// <param name="id">     The identifier.</param>
        private static void UpdateParametersLanguage(ModuleDataStore store, DdbPortInfo portInfo, ModuleId id)
        {
            Guid guid = typeof(IDsiParametersClass).GUID;
            ParametersLanguageData data = new ParametersLanguageData();
            data.Version = portInfo.GetSourceVersion();
            data.RecordType = RecordTypes.DeviceLanguage;

            UdcStoreHeader header;
            if (store.TryGetModuleDataHeader(guid, RecordTypes.DeviceLanguage, out header) && header.Version >= data.Version)
            {
                return;
            }

            // The bound comes from the data table statistics and items from BaseParameterData.
            // There is no empty check, so a last number of 0 writes a record with no items.
            ushort lastParameterNumber
                = (ushort)portInfo.DataTableStatistics.nLastParameterNumber;

            SortedDictionary<int, SParameter> parameterData
                = portInfo.BaseParameterData.ParameterData;

            string reservedText = null;
            // Walks every number from 1 to the bound. A missing number gets a localized reserved
            // item; a present one gets an enum or plain item by descriptor type.
            for (int index = 1; index <= lastParameterNumber; ++index)
            {
                SParameter param;

                ParametersLanguageItemData paramData;
                if (!parameterData.TryGetValue(index, out param))
                {
                    paramData = new ParametersLanguageItemData()
                    {
                        Name = GetReservedText(portInfo.Language)
                    };
                }
                else
                {
                    // The same ref reservedText is shared across the loop's descriptor calls, as
                    // in the diagnostic update.
                    DsiParameterDescriptor desc
                        = DdbDefinitionDsiAdapter.GetParameterDescriptor(param, ref reservedText);

                    if (desc.ParameterType == DsiParameterType.ValueEnum
                        || desc.ParameterType == DsiParameterType.BitEnum
                        || desc.ParameterType == DsiParameterType.ValueEnum)
                    {
                        ParametersLanguageItemEnumData enumData = new ParametersLanguageItemEnumData();
                        enumData.Enumerations.AddRange(param.EnumData);

                        paramData = enumData;
                    }
                    else
                    {
                        paramData = new ParametersLanguageItemData();
                    }

                    paramData.Name = param.strParameterName;
                }

                // Keys follow the loop index, not the dictionary keys, so numbers above the bound
                // are never written.
                data.Parameters[(ushort)index] = paramData;
            }

            store.SetData(
                typeof(IDpiParametersClass),
                id,
                guid,
                StdDriveAdapters.IudxLangAdapters[guid],
                data,
                RecordTypes.DeviceLanguage);
        }

        /// <summary>Updates the file group language described by [store, portInfo, id].</summary>
        /// <param name="store">  The store.</param>
        /// <param name="portInfo">Information to process.</param>
        /// <param name="id">     The DPI identifier.</param>
        private static void UpdateFileGroupLanguage(ModuleDataStore store, DdbPortInfo portInfo, ModuleId id)
        {
            Type type = typeof(IDsiFileGroupsClass);
            Guid guid = typeof(IDsiFileGroupsClass).GUID;
            FileGroupsLanguageData data = new FileGroupsLanguageData();

            data.Version = portInfo.GetSourceVersion();
            data.RecordType = RecordTypes.DeviceLanguage;

            UdcStoreHeader header;
            if (store.TryGetModuleDataHeader(guid, RecordTypes.DeviceLanguage, out header) && header.Version >= data.Version)
            {
                return;
            }

            // Only the non-virtual file-group stream is used, since this adapter has no virtual
            // flag.
            Stream_FileGroupElementData groupData = portInfo.FileGroupElementData;

            if (groupData.IsNull())
            {
                return;
            }

            // Do not add the last file, it is reserved for setting custom user units
            int numFiles = groupData.nNumberOfFiles;
            // Example: nNumberOfFiles 4 with key 1000 present gives files 1 to 3.
            if (groupData.FileData.ContainsKey(1000))
            {
                numFiles--;
            }

            for (int key = 1; key <= numFiles; key++)
            {
                SFileInfo file;
                if (!groupData.FileData.TryGetValue(key, out file))
                {
                    // Missing file and group numbers get the fixed English "Reserved", not the
                    // localized text used for parameters, keeping positions aligned with numbers.
                    data.Files.Add(new FileGroupsLanguageFileData()
                    {
                        Name = "Reserved"
                    });

                    continue;
                }

                FileGroupsLanguageFileData fileData = new FileGroupsLanguageFileData();
                fileData.Name = file.strFileText.TrimNullWhite();
                data.Files.Add(fileData);

                // Groups are listed densely from 1 to nNumberOfGroups within each file, with
                // placeholders for absent group numbers.
                for (int gKey = 1; gKey <= file.nNumberOfGroups; gKey++)
                {
                    SGroupInfo group;
                    if (!file.GroupData.TryGetValue(gKey, out group))
                    {
                        fileData.Groups.Add(new FileGroupsLanguageGroupData()
                        {
                            Name = "Reserved"
                        });

                        continue;
                    }

                    FileGroupsLanguageGroupData groupItem
                        = new FileGroupsLanguageGroupData();

                    groupItem.Name = group.strGroupText.TrimNullWhite();
                    fileData.Groups.Add(groupItem);
                }
            }

            // The record is written under the DSI file-groups type and GUID, with the adapter
            // looked up by that same GUID.
            store.SetData(
                type,
                id,
                guid,
                StdDriveAdapters.IudxLangAdapters[guid],
                data,
                RecordTypes.DeviceLanguage);
        }
    }
}
