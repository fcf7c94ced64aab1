/*
 * Builds device-language records from drive database port information and writes them into a
 * module data store for a DPI identifier, a DPI SI identifier, or both. The entry point runs the
 * per-identifier routine once for each non-null tuple item, passing false for the first and true
 * for the second. That routine opens the store for the port's language and lets four update
 * methods each add one record: parameters, diagnostics, file groups and peripheral ports. It then
 * saves once. Each update returns early when the store already holds a record of its kind whose
 * header version is at least the source version, so a repeat run with unchanged source writes
 * nothing new.
 */
namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
    using System;
    using System.Collections.Generic;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.Core.Iuxml;
    using LORLEVEX.Model.DPI;
    using LORLEVEX.Model.DPI.BasicParameters;
    using LORLEVEX.Model.DPI.DisplayLanguage;
    using LORLEVEX.Model.DPI.Diagnostics;
    using LORLEVEX.Model.DPI.FileGroups;
    using LORLEVEX.Model.DPI.Parameters;
    using LORLEVEX.Model.DPI.PeripheralPorts;
    using LORLEVEX.Utilities;

    /// <summary>A DPI Ddb language adapter.</summary>
    internal static class DdbLanguageDpiAdapter
    {
        /// <summary>Updates the language using the portInfo.</summary>
        /// <param name="portInfo">Information to process.</param>
        /// <param name="portIds">The port ids.</param>
        public static void UpdateLanguageFromDdb(DdbPortInfo portInfo, Tuple<DpiId, DpiSiId> portIds)
        {
            // The two tuple items are handled independently: a null item is skipped, so a tuple
            // holding two nulls does nothing.
            if (portIds.Item1.IsNotNull())
            {
                UpdateDpiLanguageFromDdb(portInfo, portIds.Item1, false);
            }

            if (portIds.Item2.IsNotNull())
            {
                // The second identifier is processed with isVirtual true. The parameter and
                // file-group updates pass this flag to UseVirtual to pick the virtual tables.
                UpdateDpiLanguageFromDdb(portInfo, portIds.Item2, true);
            }
        }

        /// <summary>Updates the DPI language described by portInfo.</summary>
        /// <param name="portInfo">Information to process.</param>
        /// <param name="id">The DPI identifier.</param>
        /// <param name="isVirtual">If data is virtual.</param>
        private static void UpdateDpiLanguageFromDdb(DdbPortInfo portInfo, DpiId id, bool isVirtual)
        {
            // The definition data is keyed by the identifier cast to a module identifier, the
            // display-language interface type and its GUID, and the source version of the port
            // info.
            CustomDefinitionData defData = new CustomDefinitionData(
                (ModuleId)id,
                typeof(IDpiDisplayLanguageClass),
                typeof(IDpiDisplayLanguageClass).GUID,
                portInfo.GetSourceVersion());

            // The store file name is derived from portInfo.Language, so every record written below
            // belongs to that language.
            ModuleDataStore store = defData.GetStore(
                StdDriveHelper.GetLanguageFileName(portInfo.Language),
                false);

            // The four updates share this one store and each writes under its own interface GUID.
            // The combined result is saved once at the end rather than per record.
            UpdateParametersLanguage(store, portInfo, id, isVirtual);
            UpdateDiagnosticLanguage(store, portInfo, id, isVirtual);
            UpdateFileGroupLanguage(store, portInfo, id, isVirtual);
            // No isVirtual flag is passed here, and this update writes nothing unless the current
            // port is port 0.
            UpdatePeripheralPortsLanguage(store, portInfo, id);

            // Saving only when the store reports pending changes avoids rewriting the language
            // file when every update returned early on a current version.
            if (store.DataNeedsSaved)
            {
                defData.SaveStore(store);
            }
        }

        /// <summary>Updates the parameters language using the given information.</summary>
        /// <param name="store">  The store.</param>
        /// <param name="portInfo">Information describing the port.</param>
        /// <param name="id">     The identifier.</param>
        /// <param name="isVirtual">If data is virtual.</param>
        private static void UpdateParametersLanguage(ModuleDataStore store, DdbPortInfo portInfo, ModuleId id, bool isVirtual)
        {
            Guid guid = typeof(IDpiParametersClass).GUID;
            ParameterLanguageData data = new ParameterLanguageData();
            data.Version = portInfo.GetSourceVersion();
            data.RecordType = RecordTypes.DeviceLanguage;

            UdcStoreHeader header;
            // Version gate: if a stored header has version 3 and the source is also version 3, the
            // method returns. A source version of 4 rebuilds and overwrites the record.
            if (store.TryGetModuleDataHeader(guid, RecordTypes.DeviceLanguage, out header) && header.Version >= data.Version)
            {
                return;
            }

            // The table starts empty, so when UseVirtual is false and no base data exists, the
            // loop adds nothing. A parameter record holding only DisabledText is still written in
            // that case.
            SortedDictionary<int, SParameter> parameterData
                = new SortedDictionary<int, SParameter>();

            // UseVirtual decides, for the given flag, whether the virtual or the base parameter
            // table supplies the items.
            if (portInfo.UseVirtual(isVirtual))
            {
                parameterData = portInfo.VirtualBaseParameterData.ParameterData;
            }
            else if (portInfo.BaseParameterData.IsNotNull())
            {
                parameterData = portInfo.BaseParameterData.ParameterData;
            }

            foreach (KeyValuePair<int, SParameter> param in parameterData)
            {
                SParameter sourceParam = param.Value;

                ParameterLanguageItemData paramData;
                // An enumerated or bit-enumerated parameter with enumeration text gets an enum
                // item carrying that text. One flagged as enumerated but with null EnumData falls
                // through to the reference test and then to a plain item.
                if ((sourceParam.bEnumerated || sourceParam.bBitEnumerated)

                    && sourceParam.EnumData.IsNotNull())
                {
                    ParameterLanguageItemEnumData enumData = new ParameterLanguageItemEnumData();
                    enumData.Enumerations.AddRange(sourceParam.EnumData);

                    paramData = enumData;
                }
                else if (sourceParam.ParameterExtendedDescriptor.IsIndirect()
                    || sourceParam.ParameterExtendedDescriptor.HasFlag(
                    DpiParameterExtendedDescriptor.ExtendedParameterRef))
                {
                    // Indirect or extended-reference parameters get a reference item that also
                    // carries the source's indirect zero text.
                    ParameterLanguageItemReferenceData refData
                        = new ParameterLanguageItemReferenceData();

                    refData.ZeroText = sourceParam.strIndirectZeroText;
                    paramData = refData;
                }
                else
                {
                    paramData = new ParameterLanguageItemData();
                }

                // Name and units are assigned after the branch, so every item kind receives them.
                paramData.Name = sourceParam.strParameterName;
                paramData.Units = sourceParam.strEngUnits;

                // Items are keyed by parameter number narrowed to ushort. The sorted source means
                // they are added in ascending number order.
                data.Parameters[(ushort)param.Key] = paramData;
            }

            // DisabledText is stored once for the whole record, not per parameter.
            data.DisabledText = portInfo.DisabledText;
            // The write adapter is looked up in IudxLangAdapters by the same GUID used for the
            // header check, keeping the GUID, adapter and record type consistent.
            store.SetData(
                typeof(IDpiParametersClass),
                id,
                guid,
                StdDriveAdapters.IudxLangAdapters[guid],
                data,
                RecordTypes.DeviceLanguage);
        }

        /// <summary>Updates the diagnostic language described by portInfo.</summary>
        /// <param name="store">  The store.</param>
        /// <param name="portInfo">Information describing the port.</param>
        /// <param name="id">     The identifier.</param>
        /// <param name="isVirtual">If data is virtual.</param>
        private static void UpdateDiagnosticLanguage(ModuleDataStore store, DdbPortInfo portInfo, DpiId id, bool isVirtual)
        {
            Guid guid = typeof(IDpiDiagnosticsClass).GUID;
            DiagnosticLanguageData data = new DiagnosticLanguageData();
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

            // Diagnostics do not switch tables on the flag. The same DiagnosticItemParameterData
            // is used for both identifiers, and the record is skipped when the device rejects the
            // virtual setting.
            if (!DdbDefinitionDpiAdapter.IsVirtualSettingOkForDevice(portInfo, isVirtual))
            {
                return;
            }

            foreach (KeyValuePair<int, SParameter> param in portInfo.DiagnosticItemParameterData.ParameterData)
            {
                SParameter sourceParam = param.Value;

                DiagnosticLanguageItemData paramData;
                // This uses the same enumeration rule as parameters but has no reference branch,
                // so every non-enum diagnostic becomes a plain item.
                if ((sourceParam.bEnumerated || sourceParam.bBitEnumerated)
                    && sourceParam.EnumData.IsNotNull())
                {
                    DiagnosticLanguageItemEnumData enumData = new DiagnosticLanguageItemEnumData();
                    enumData.Enumerations.AddRange(sourceParam.EnumData);

                    paramData = enumData;
                }
                else
                {
                    paramData = new DiagnosticLanguageItemData();
                }

                paramData.Name = sourceParam.strParameterName;
                paramData.Units = sourceParam.strEngUnits;

                data.Diagnostics[(ushort)param.Key] = paramData;
            }

            // The identifier is cast here because this method takes a DpiId, while its sibling
            // updates already receive a ModuleId.
            store.SetData(
                typeof(IDpiDiagnosticsClass),
                (ModuleId)id,
                guid,
                StdDriveAdapters.IudxLangAdapters[guid],
                data,
                RecordTypes.DeviceLanguage);
        }

        /// <summary>Updates the file group language described by
        /// [store, portInfo, id, isVirtual].</summary>
        /// <param name="store">  The store.</param>
        /// <param name="portInfo">Information to process.</param>
        /// <param name="id">     The DPI identifier.</param>
        /// <param name="isVirtual">If data is virtual.</param>
        private static void UpdateFileGroupLanguage(ModuleDataStore store, DdbPortInfo portInfo, ModuleId id, bool isVirtual)
        {
            Type type = typeof(IDpiFileGroupsClass);
            Guid guid = typeof(IDpiFileGroupsClass).GUID;
            FileGroupsLanguageData data = new FileGroupsLanguageData();

            data.Version = portInfo.GetSourceVersion();
            data.RecordType = RecordTypes.DeviceLanguage;

            UdcStoreHeader header;
            if (store.TryGetModuleDataHeader(guid, RecordTypes.DeviceLanguage, out header) && header.Version >= data.Version)
            {
                return;
            }

            Stream_FileGroupElementData groupData;

            // The virtual or normal file-group stream is chosen by UseVirtual, as for parameters.
            if (portInfo.UseVirtual(isVirtual))
            {
                groupData = portInfo.VirtualFileGroupElementData;
            }
            else
            {
                groupData = portInfo.FileGroupElementData;
            }

            // With no group data the method returns without writing, unlike the parameter update,
            // which writes an empty record.
            if (groupData.IsNull())
            {
                return;
            }

            // Do not add the last file, it is reserved for setting custom user units
            int numFiles = groupData.nNumberOfFiles;
            // Example: nNumberOfFiles 10 with key 1000 present gives files 1 to 9.
            if (groupData.FileData.ContainsKey(1000))
            {
                numFiles--;
            }

            // Every number from 1 up to the count gets exactly one list entry, so a file's list
            // position is always its number minus one.
            for (int key = 1; key <= numFiles; key++)
            {
                SFileInfo file;
                if (!groupData.FileData.TryGetValue(key, out file))
                {
                    // A missing file number gets a placeholder with the fixed English name,
                    // whatever the store's language.
                    data.Files.Add(new FileGroupsLanguageFileData()
                    {
                        Name = "Reserved"
                    });

                    continue;
                }

                FileGroupsLanguageFileData fileData = new FileGroupsLanguageFileData();
                fileData.Name = file.strFileText.TrimNullWhite();
                data.Files.Add(fileData);

                // Groups follow the same dense scheme inside each file. Example: nNumberOfGroups 3
                // with group 2 missing gives group 1's text, "Reserved", then group 3's text.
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

            store.SetData(
                type,
                id,
                guid,
                StdDriveAdapters.IudxLangAdapters[guid],
                data,
                RecordTypes.DeviceLanguage);
        }

        /// <summary>Updates the peripheral ports language using the given information.</summary>
        /// <param name="store">  The store.</param>
        /// <param name="portInfo">Information describing the port.</param>
        /// <param name="id">     The identifier.</param>
        private static void UpdatePeripheralPortsLanguage(ModuleDataStore store, DdbPortInfo portInfo, ModuleId id)
        {
            // Only port 0 produces the access-level record; for any other current port nothing is
            // written.
            if (portInfo.CurrentPort != 0)
            {
                return;
            }

            Type type = typeof(IDpiPeripheralPortsClass);
            Guid guid = typeof(IDpiPeripheralPortsClass).GUID;
            PeripheralPortsLanguageData data = new PeripheralPortsLanguageData();

            data.Version = portInfo.GetSourceVersion();
            data.RecordType = RecordTypes.DeviceLanguage;

            UdcStoreHeader header;
            if (store.TryGetModuleDataHeader(guid, RecordTypes.DeviceLanguage, out header) && header.Version >= data.Version)
            {
                return;
            }

            // Access-level selections are copied from the values of SchemaLevelData.AccessLevels,
            // in that collection's enumeration order.
            data.AccessLevelSelections.AddRange(portInfo.SchemaLevelData.AccessLevels.Values);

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
