/*
 * Imports a DDB port description into the module database: UpdateDefinitionFromDdb opens the
 * module store for the port's id, refreshes four Database records (device info, parameters,
 * diagnostics and file groups), and saves the store if it then reports unsaved data. Each updater
 * builds a definition stamped with the DDB source version. It returns early if the store already
 * holds a Database record for that type's GUID at the same or a newer version; otherwise it writes
 * the definition through SetData, using the adapter registered for the GUID. Parameter,
 * diagnostic, file and group lists are filled densely from number 1, with hidden placeholders for
 * gaps. GetParameterDescriptor turns each DDB parameter's type and flags into a DSI descriptor,
 * and passes an enum label pattern between calls through a ref buffer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.Parameters;

namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
    /// <summary>
    /// Provides methods for updating different IUDX file definitions from imported DDB file.
    /// </summary>
    internal static class DdbDefinitionDsiAdapter
    {
        /// <summary>
        /// Automatically updates the related file definitions in the user library from the given DDB file.
        /// </summary>
        /// <param name="portInfo">The port information that holds the data from the DDB.</param>
        public static void UpdateDefinitionFromDdb(DdbPortInfo portInfo)
        {
            // The port's ID is cast to DsiId; that id selects the store, and its AllIdParts later
            // give the save path and the cache level to invalidate.
            DsiId id = (DsiId)portInfo.ID;

            // The module path comes from the port's current port number, cast to byte, so the same
            // device id on different ports can resolve to different stores.
            ModuleStore store = Model.Core.DatabasesV2.GetModuleDB(id, forceEmptyPackage: false, path: DSI.DsiExtensions.GetPathToModule((byte)portInfo.CurrentPort));

            // Device Info
            UpdateDeviceInfoDefinition(store, portInfo, id);
            // The three calls below, like the one above, each decide on their own whether their
            // record is stale, so any subset of the four records may change in one import.
            UpdateParametersDefinition(store, portInfo, id);
            UpdateDiagnosticDefinition(store, portInfo, id);
            UpdateFileGroupDefinition(store, portInfo, id);

            // Nothing is written to disk when every updater returned early, for example when
            // re-importing a DDB whose source version is not newer than the stored records.
            if (store.DataNeedsSaved)
            {
                store.Save(Core.DatabasesV2.PathForDatabase(id.AllIdParts, includeExtension: true));
                // Invalidating the database level after saving lets later reads load the updated
                // file instead of data held from before the save.
                Core.DatabasesV2.InvalidateDatabaseLevel(id.AllIdParts);
            }
        }

        /// <summary>
        /// Writes the device identity record: config and family text, product series number and
        /// support bits translated from the DDB's DPI flags.
        /// </summary>
        private static void UpdateDeviceInfoDefinition(ModuleStore store, DdbPortInfo portInfo, DsiId id)
        {
            Type type = typeof(DSI.DeviceInfo.IDsiDeviceInfoClass);
            Guid guid = type.GUID;

            DSI.DeviceInfo.DeviceInfoDefinitionData definition = new DSI.DeviceInfo.DeviceInfoDefinitionData();
            definition.Version = portInfo.GetSourceVersion();
            definition.RecordType = Core.RecordTypes.Database;

            Core.Iuxml.UdcStoreHeader header;
            // Only Version is needed for this test. The text fields are filled after it, so an
            // up-to-date store costs no further copying. Example: stored header version 5 and DDB
            // version 5 means nothing changes.
            if (store.TryGetModuleDataHeader(guid, Core.RecordTypes.Database, out header) && header.Version >= definition.Version)
            {
                return;
            }

            definition.ConfigText = portInfo.ConfigText;
            definition.FamilyText = portInfo.FamilyText;
            definition.ProductSeriesNumber = portInfo.SeriesNumber;
            // The DPI option flags are not stored directly; only the five flags handled by
            // InterpretSupportBits carry over.
            definition.SupportBits = InterpretSupportBits(portInfo.SupportBits);

            // The adapter is looked up by the interface GUID, so a GUID missing from
            // IudxModuleDataDefinitionAdapters makes the indexer throw before anything is stored.
            store.SetData(type, id, guid, Core.Iuxml.IuxmlAdapters.IudxModuleDataDefinitionAdapters[guid], definition, Core.RecordTypes.Database);
        }

        /// <summary>
        /// Builds the DSI flag set one flag at a time. DPI flags without a matching test here are
        /// dropped, and an input with none of the five gives 0.
        /// </summary>
        private static DSI.DeviceInfo.DsiSupportBits InterpretSupportBits(DPI.DpiProductSupportOptions dpiSupportBits)
        {
            DSI.DeviceInfo.DsiSupportBits dsiSupportBits = 0;
            if (dpiSupportBits.HasFlag(DPI.DpiProductSupportOptions.TimeObjSupportsRTC))
            {
                dsiSupportBits |= DSI.DeviceInfo.DsiSupportBits.RealTimeClock;
            }
            if (dpiSupportBits.HasFlag(DPI.DpiProductSupportOptions.DeviceSerialNumber))
            {
                dsiSupportBits |= DSI.DeviceInfo.DsiSupportBits.HaveSerialIdentification;
            }
            if (dpiSupportBits.HasFlag(DPI.DpiProductSupportOptions.DiagnosticObj))
            {
                dsiSupportBits |= DSI.DeviceInfo.DsiSupportBits.Diagnostics;
            }
            if (dpiSupportBits.HasFlag(DPI.DpiProductSupportOptions.FlashObj))
            {
                dsiSupportBits |= DSI.DeviceInfo.DsiSupportBits.Flash;
            }
            if (dpiSupportBits.HasFlag(DPI.DpiProductSupportOptions.DeviceIsPeripheral))
            {
                // A peripheral device is marked as requiring fault rack options.
                dsiSupportBits |= DSI.DeviceInfo.DsiSupportBits.RequiresFaultRackOptions;
            }

            return dsiSupportBits;
        }

        /// <summary>
        /// Fills the diagnostics record with a ParametersDefinitionData built from the diagnostic
        /// item table, using the same per-item mapping as the parameter table.
        /// </summary>
        private static void UpdateDiagnosticDefinition(ModuleStore store, DdbPortInfo portInfo, DsiId id)
        {
            Type type = typeof(DSI.Diagnostics.IDsiDiagnosticsClass);
            Guid guid = type.GUID;

            ParametersDefinitionData definition = new ParametersDefinitionData();
            definition.Version = portInfo.GetSourceVersion();
            definition.RecordType = Core.RecordTypes.Database;

            Core.Iuxml.UdcStoreHeader header;
            if (store.TryGetModuleDataHeader(guid, Core.RecordTypes.Database, out header) && header.Version >= definition.Version)
            {
                return;
            }

            // Unlike the parameter table, a missing or empty diagnostic parameter set leaves any
            // existing diagnostics record untouched rather than writing an empty or
            // all-placeholder list.
            if (portInfo.DiagnosticItemParameterData.IsNull() || portInfo.DiagnosticItemParameterData.ParameterData.IsNull() || portInfo.DiagnosticItemParameterData.ParameterData.Count == 0)
            {
                return;
            }

            // The highest diagnostic item number sets the list length. Example: last number 5 with
            // DDB entries 1, 2 and 4 gives five items, of which 3 and 5 are hidden placeholders; a
            // last number of 0 gives no items.
            ushort lastParameter = (ushort)portInfo.DiagnosticItemTableStatistics.nLastParameterNumber;
            SortedDictionary<int, SParameter> ddbParameters = portInfo.DiagnosticItemParameterData.ParameterData;
            string enumTextBuffer = null;

            // Fill in parameters
            for (int i = 1; i <= lastParameter; ++i)
            {
                SParameter ddbParam;
                ParametersDefinitionItemData dsiParam = new ParametersDefinitionItemData();
                if (!ddbParameters.TryGetValue(i, out ddbParam))
                {
                    // A gap is filled with an item that is read-only, hidden, RAM-only and not a
                    // datalink input, and has no default, limits or units.
                    dsiParam.Descriptor = new DsiParameterDescriptor() { ReadOnly = true, ReadOnlyIfRunning = true, Hidden = true, NotDatalinkIn = true, RamOnly = true };
                }
                else
                {
                    // Default, maximum and minimum are cast from the DDB double-word values to
                    // ushort.
                    dsiParam.Default = (ushort)ddbParam.dwInitValue;
                    // The buffer is shared across every item of this table, so a bit-label pattern
                    // recognised on one item constrains how later items are classified.
                    dsiParam.Descriptor = GetParameterDescriptor(ddbParam, ref enumTextBuffer);
                    dsiParam.Maximum = (ushort)ddbParam.dwMaxValue;
                    dsiParam.Minimum = (ushort)ddbParam.dwMinValue;
                    dsiParam.Units = ddbParam.strEngUnits;
                }

                // Items are keyed by their own number, so each key matches the parameter number it
                // came from.
                definition.Parameters.Add((ushort)i, dsiParam);
            }

            store.SetData(type, id, guid, Core.Iuxml.IuxmlAdapters.IudxModuleDataDefinitionAdapters[guid], definition, Core.RecordTypes.Database);
        }

        /// <summary>
        /// Builds the main parameter record from the base parameter table, with one entry for every
        /// number from 1 to the table's last parameter number.
        /// </summary>
        private static void UpdateParametersDefinition(ModuleStore store, DdbPortInfo portInfo, DsiId id)
        {
            Type type = typeof(DSI.Parameters.IDsiParametersClass);
            Guid guid = type.GUID;

            DSI.Parameters.ParametersDefinitionData definition = new DSI.Parameters.ParametersDefinitionData();
            definition.Version = portInfo.GetSourceVersion();
            definition.RecordType = Core.RecordTypes.Database;

            Core.Iuxml.UdcStoreHeader header;
            if (store.TryGetModuleDataHeader(guid, Core.RecordTypes.Database, out header) && header.Version >= definition.Version)
            {
                return;
            }

            ushort lastParameter = (ushort)portInfo.DataTableStatistics.nLastParameterNumber;
            // BaseParameterData is used without a null or empty check; an empty set with a nonzero
            // last number yields a list of hidden placeholders only.
            SortedDictionary<int, SParameter> ddbParameters = portInfo.BaseParameterData.ParameterData;
            string enumTextBuffer = null;

            // Fill in parameters
            for (int i = 1; i <= lastParameter; ++i)
            {
                SParameter ddbParam;
                ParametersDefinitionItemData dsiParam = new ParametersDefinitionItemData();
                if (!ddbParameters.TryGetValue(i, out ddbParam))
                {
                    // Placeholder flags match the diagnostic table's, so gaps behave the same in
                    // both records.
                    dsiParam.Descriptor = new DsiParameterDescriptor() { ReadOnly = true, ReadOnlyIfRunning = true, Hidden = true, NotDatalinkIn = true, RamOnly = true};
                }
                else
                {
                    dsiParam.Default = (ushort)ddbParam.dwInitValue;
                    dsiParam.Descriptor = GetParameterDescriptor(ddbParam, ref enumTextBuffer);
                    dsiParam.Maximum = (ushort)ddbParam.dwMaxValue;
                    dsiParam.Minimum = (ushort)ddbParam.dwMinValue;
                    dsiParam.Units = ddbParam.strEngUnits;
                }

                definition.Parameters.Add((ushort)i, dsiParam);
            }

            store.SetData(type, id, guid, Core.Iuxml.IuxmlAdapters.IudxModuleDataDefinitionAdapters[guid], definition, Core.RecordTypes.Database);
        }

        /// <summary>
        /// Maps one DDB parameter to a DSI descriptor: access flags, a type chosen from the DTLS
        /// data type and enum flags, RAM-only storage, and scaling. A value enum may then be
        /// reclassified as a bit enum if all its labels follow a plain numbered-bit pattern.
        /// </summary>
        internal static DsiParameterDescriptor GetParameterDescriptor(SParameter parameter, ref string enumTextBuffer)
        {
            DsiParameterDescriptor descriptor = new DsiParameterDescriptor();
            // ReadOnly is the inverse of the DDB write flag.
            descriptor.ReadOnly = !parameter.bWrite;
            descriptor.ReadOnlyIfRunning = parameter.bRunEdit;
            descriptor.Hidden = parameter.bHidden;
            switch (parameter.nDataType)
            {
                case DtlsDataType.BOOL_8:
                case DtlsDataType.BOOL_16:
                    {
                        // A boolean becomes a bit enum only when it is flagged bit-enumerated and
                        // also has enum data; otherwise it is a plain boolean.
                        if (parameter.bBitEnumerated && parameter.EnumData.IsNotNull())
                        {
                            descriptor.ParameterType = DsiParameterType.BitEnum;
                        }
                        else
                        {
                            descriptor.ParameterType = DsiParameterType.Boolean;
                        }
                    }
                    break;
                case DtlsDataType.BOOL_32:
                    {
                        // A 32-bit boolean is logged as a warning and then handled exactly like an
                        // 8- or 16-bit boolean.
                        if (Logger.Instance.IsWarnEnabled) { Logger.Instance.Warn("DSI Parameter is BOOL 32: " + parameter.strParameterName); }
                    }
                    goto case DtlsDataType.BOOL_8;
                case DtlsDataType.DWORD:
                    {
                        // A DWORD is logged as a warning and then typed like a BYTE or WORD, so it
                        // ends up as a 16-bit DSI type.
                        if (Logger.Instance.IsWarnEnabled) { Logger.Instance.Warn("DSI Parameter is DWORD: " + parameter.strParameterName); }
                    }
                    goto case DtlsDataType.BYTE;
                case DtlsDataType.WORD:
                case DtlsDataType.BYTE:
                    {
                        // The order matters: enumeration wins over signedness, and a value without
                        // the not-signed flag defaults to signed short.
                        if (parameter.bEnumerated && parameter.EnumData.IsNotNull())
                        {
                            descriptor.ParameterType = DsiParameterType.ValueEnum;
                        }
                        else if (parameter.bNotSigned)
                        {
                            descriptor.ParameterType = DsiParameterType.UnsignedShort;
                        }
                        else
                        {
                            descriptor.ParameterType = DsiParameterType.SignedShort;
                        }
                    }
                    break;
                case DtlsDataType.STRING:
                    // Unsupported types are reported as a failed Result carrying the parameter
                    // number and type name. The following throw ends the switch section, since C#
                    // does not allow a case to fall through.
                    ResultExtensions.ThrowIfNotSuccess(new Result("STRING isn't supported by DSI", Properties.Resources.ParameterInvalid_Header, string.Format(CultureInfo.CurrentCulture, Properties.Resources.ParameterInvalid_Message2, parameter.nParameterNumber, DtlsDataType.STRING.ToString())));
                    throw new InvalidOperationException("Should not hit this code");
                case DtlsDataType.REVISION:
                    ResultExtensions.ThrowIfNotSuccess(new Result("REVISION isn't supported by DSI", Properties.Resources.ParameterInvalid_Header, string.Format(CultureInfo.CurrentCulture, Properties.Resources.ParameterInvalid_Message2, parameter.nParameterNumber, DtlsDataType.REVISION.ToString())));
                    throw new InvalidOperationException("Should not hit this code");
                case DtlsDataType.REAL:
                    ResultExtensions.ThrowIfNotSuccess(new Result("REAL isn't supported by DSI", Properties.Resources.ParameterInvalid_Header, string.Format(CultureInfo.CurrentCulture, Properties.Resources.ParameterInvalid_Message2, parameter.nParameterNumber, DtlsDataType.REAL.ToString())));
                    throw new InvalidOperationException("Should not hit this code");
                case DtlsDataType.TCHAR:
                    ResultExtensions.ThrowIfNotSuccess(new Result("TCHAR isn't supported by DSI", Properties.Resources.ParameterInvalid_Header, string.Format(CultureInfo.CurrentCulture, Properties.Resources.ParameterInvalid_Message2, parameter.nParameterNumber, DtlsDataType.TCHAR.ToString())));
                    throw new InvalidOperationException("Should not hit this code");
                case DtlsDataType.UNKNOWN:
                default:
                    // Any value not listed, including UNKNOWN, reports the type name UNKNOWN in
                    // its message.
                    ResultExtensions.ThrowIfNotSuccess(new Result("unknown DTLS data type", Properties.Resources.ParameterInvalid_Header, string.Format(CultureInfo.CurrentCulture, Properties.Resources.ParameterInvalid_Message2, parameter.nParameterNumber, DtlsDataType.UNKNOWN.ToString())));
                    throw new InvalidOperationException("Should not hit this code");
            }
            descriptor.RamOnly = true; // not all related parameters have bBlockXferWrite set so default to true
            if (parameter.bEEFlag)
            {
                descriptor.RamOnly = false;
            }
            // Read-only parameters are always RAM-only, even when bEEFlag is set.
            descriptor.RamOnly = descriptor.RamOnly || descriptor.ReadOnly;
            descriptor.ScaleMultiplier = (ushort)parameter.dwMultValue;
            descriptor.ScaleBase = (ushort)parameter.dwBaseValue;
            // The divisor folds decimal precision into the DDB divisor. Example: dwDivValue 1 with
            // nPrecision 2 gives 1 × 10² = 100, so a raw 1234 scales to 12.34.
            descriptor.ScaleDivisor = (ushort)(parameter.dwDivValue * (Math.Pow(10, parameter.nPrecision)));
            descriptor.ScaleOffset = (short)parameter.dwOffsetValue;

            // Only value enums are examined here. The loop checks whether every label is just a
            // numbered bit name, in which case the enum is treated as a bit enum.
            if (descriptor.ParameterType.HasFlag(DsiParameterType.ValueEnum))
            {
                bool pass = false;
                string foundText = null;
                foreach (KeyValuePair<byte, string> kvp in parameter.EnumData)
                {
                    // Once an earlier parameter has set the buffer, each label must equal that
                    // pattern filled in with its key; any other label keeps the type as ValueEnum.
                    if (enumTextBuffer.IsNotNull())
                    {
                        if (!kvp.Value.Equals(string.Format(CultureInfo.InvariantCulture, enumTextBuffer, kvp.Key), StringComparison.Ordinal))
                        {
                            pass = true;
                            break;
                        }
                    }
                    else if (kvp.Value.Equals(string.Format(CultureInfo.InvariantCulture, "Bit {0}", kvp.Key), StringComparison.Ordinal))
                    {
                        foundText = "Bit {0}";
                    }
                    else if (kvp.Value.Equals(string.Format(CultureInfo.InvariantCulture, "位 {0}", kvp.Key), StringComparison.Ordinal))
                    {
                        foundText = "位 {0}";
                    }
                    else if (kvp.Value.Equals(string.Format(CultureInfo.InvariantCulture, "ビット {0}", kvp.Key), StringComparison.Ordinal))
                    {
                        foundText = "ビット {0}";
                    }
                    else if (kvp.Value.Equals(string.Format(CultureInfo.InvariantCulture, "비트 {0}", kvp.Key), StringComparison.Ordinal))
                    {
                        foundText = "비트 {0}";
                    }
                    else
                    {
                        // A label matching none of the patterns stops the scan and leaves the
                        // parameter as a value enum.
                        pass = true;
                        break;
                    }
                }

                // An empty EnumData also reaches this point with pass false, so it too becomes a
                // bit enum.
                if (!pass)
                {
                    // The buffer is replaced by foundText, which is only set when no buffer was
                    // given, so the pattern is passed on to the next parameter through the ref
                    // argument.
                    enumTextBuffer = foundText;
                    descriptor.ParameterType = DsiParameterType.BitEnum;
                }
            }

            return descriptor;
        }

        /// <summary>
        /// Rebuilds the file group record as a two-level list of files and groups, each group
        /// holding the parameter numbers it contains.
        /// </summary>
        private static void UpdateFileGroupDefinition(ModuleStore store, DdbPortInfo portInfo, Core.ModuleId id)
        {
            Type type = typeof(DSI.FileGroups.IDsiFileGroupsClass);
            Guid guid = type.GUID;

            DSI.FileGroups.FileGroupsDefinitionData definition = new DSI.FileGroups.FileGroupsDefinitionData();
            definition.Version = portInfo.GetSourceVersion();
            definition.RecordType = Core.RecordTypes.Database;

            Core.Iuxml.UdcStoreHeader header;
            if (store.TryGetModuleDataHeader(guid, Core.RecordTypes.Database, out header) && header.Version >= definition.Version)
            {
                return;
            }

            Stream_FileGroupElementData data = portInfo.FileGroupElementData;
            // A port with no file group data leaves the stored record untouched.
            if (data.IsNull())
            {
                return;
            }

            int numberOfFiles = data.nNumberOfFiles;
            // An entry under key 0x03E8 lowers the file count by one, so the loop runs from 1 to
            // one less than the DDB's file count.
            if (data.FileData.ContainsKey(0x03E8))
            {
                --numberOfFiles;
            }
            for (int i = 1; i <= numberOfFiles; ++i)
            {
                SFileInfo file;
                if (!data.FileData.TryGetValue(i, out file))
                {
                    // Missing file numbers become hidden placeholders so each list position still
                    // matches its file number.
                    definition.Files.Add(new DSI.FileGroups.FileGroupsDefinitionFileData() { Descriptor = DPI.FileGroups.DpiFileGroupDescriptor.Hidden });
                        continue;
                }

                DSI.FileGroups.FileGroupsDefinitionFileData fileData = new DSI.FileGroups.FileGroupsDefinitionFileData();
                // The DDB's numeric descriptors are cast directly to the DPI descriptor enum,
                // keeping every bit of the original value.
                fileData.Descriptor = (DPI.FileGroups.DpiFileGroupDescriptor)file.nFileDescriptor;
                definition.Files.Add(fileData);
                // Group numbers run from 1 to the file's group count, the same way file numbers
                // do.
                for (int j = 1; j <= file.nNumberOfGroups; ++j)
                {
                    SGroupInfo group;
                    if (!file.GroupData.TryGetValue(j, out group))
                    {
                        // Missing group numbers become hidden placeholders so each list position
                        // still matches its group number.
                        fileData.Groups.Add(new DSI.FileGroups.FileGroupsDefinitionGroupData() { Descriptor = DPI.FileGroups.DpiFileGroupDescriptor.Hidden });
                        continue;
                    }

                    DSI.FileGroups.FileGroupsDefinitionGroupData groupData = new DSI.FileGroups.FileGroupsDefinitionGroupData();
                    groupData.Descriptor = (DPI.FileGroups.DpiFileGroupDescriptor)group.nGroupDescriptor;
                    // Each parameter number in the group's list becomes one element, in list
                    // order, cast to ushort.
                    groupData.Elements.AddRange(group.nParameterList.Select(n => new DSI.FileGroups.FileGroupsDefinitionParameterData() { ParameterInstance = (ushort)n }));
                    fileData.Groups.Add(groupData);
                }
            }

            store.SetData(type, id, guid, Core.Iuxml.IuxmlAdapters.IudxModuleDataDefinitionAdapters[guid], definition, Core.RecordTypes.Database);
        }
    }
}
