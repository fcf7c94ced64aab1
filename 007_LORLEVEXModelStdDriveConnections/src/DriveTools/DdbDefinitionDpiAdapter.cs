using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.ProcessDisplay;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Model.DPI.Diagnostics;
using LORLEVEX.Model.DPI.DeviceLogix;
using LORLEVEX.Model.DPI.FileGroups;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DPI.PeripheralPorts;

namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
    // All these structures and functions are based on the DDBToDpiWizardv6.exe sample code provided with the SDK (Sample_DDBToDpiXml.cpp)
    internal static class DdbDefinitionDpiAdapter
    {
        internal const ushort s_CustomDriveToolsGroupNumber = 1000; // tied to dda design spec

        /// <summary>
        /// The physical id is handled before the virtual one, and each is skipped when null. When
        /// both are present, the same port info is written into two separate module stores.
        /// </summary>
        public static void UpdateDefinitionFromDdb(DdbPortInfo portInfo, Tuple<DpiId, DpiSiId> portIds)
        {
            if (portIds.Item1.IsNotNull())
            {
                UpdateDpiDefinitionFromDdb(portInfo, portIds.Item1, false);
            }
            if (portIds.Item2.IsNotNull())
            {
                UpdateDpiDefinitionFromDdb(portInfo, portIds.Item2, true);
            }
        }

        private static void UpdateDpiDefinitionFromDdb(DdbPortInfo portInfo, DpiId id, bool isVirtual)
        {
            // get module store
            // store path is input file directory + inputfilenamewithoutext + current port + si/sh
            // if sh (emulated port) append "sh", if si (physical port) append "si"
            // get path from SDK
            var sourcePath = LORLEVEX.Model.DPI.DpiExtensions.GetPathToModule((byte)portInfo.CurrentPort, isVirtual);
            // One store is opened per id, and every section below writes into it. Nothing reaches
            // disk until the save check at the end of this method.
            var moduleStore = DatabasesV2.GetModuleDB(id, false, sourcePath);

            // Each section first checks its own stored header version and leaves that section
            // alone if it is current. One section can be refreshed while another is left as it
            // was.
            UpdateDeviceInfoDefinition(moduleStore, portInfo, id, isVirtual);
            UpdateRatingTableDefinition(moduleStore, portInfo, id, isVirtual);
            UpdateParametersDefinition(moduleStore, portInfo, id, isVirtual);
            UpdateDiagnosticDefinition(moduleStore, portInfo, id, isVirtual);
            UpdateFileGroupDefinition(moduleStore, portInfo, id, isVirtual);
            UpdateDlxDefinition(moduleStore, portInfo, id);
            UpdateConfigDefinition(moduleStore, portInfo, id, isVirtual);
            UpdateProcessDisplayDefinition(moduleStore, portInfo, id);
            UpdatePeripheralPortsDefinition(moduleStore, portInfo, id);
            
            // The store is saved only when at least one section called SetData. The database level
            // is then invalidated so the saved definition is read again rather than served from
            // cache.
            if (moduleStore.DataNeedsSaved)
            {
                moduleStore.Save(DatabasesV2.PathForDatabase(id.AllIdParts, true));
                DatabasesV2.InvalidateDatabaseLevel(id.AllIdParts);
            }
        }

        private static void UpdateProcessDisplayDefinition(ModuleStore moduleStore, DdbPortInfo portInfo, ModuleId id)
        {
            // get type
            var type = typeof(IDpiProcessDisplayClass);
            var guid = type.GUID;

            // create data
            var data = new ProcessDisplayDefinitionData()
            {
                Version = portInfo.GetSourceVersion(),
                RecordType = RecordTypes.Database,
            };

            UdcStoreHeader existingHeader;
            // This version check, shared by every section, returns when the stored version is
            // equal as well as newer. Re-reading the same source version therefore writes nothing.
            if (moduleStore.TryGetModuleDataHeader(guid, RecordTypes.Database, out existingHeader))
            {
                // check if data is older than existing data, return without writing changes
                if (existingHeader.Version >= data.Version)
                {
                    return;
                }
            }

            // if device doesn't support process display, return
            if (!portInfo.SupportBits.HasFlag(DpiProductSupportOptions.ProcessDisplayObj))
            {
                return;
            }

            // A device can report an integrated HIM yet have no process display data. In that case
            // nothing is written.
            if (portInfo.ProcessDisplayData.IsNull())
            {
                return;
            }

            // Cast to ushort, which keeps only the low 16 bits of the source value.
            data.ScaleFactorLimits = (ushort)portInfo.ProcessDisplayData.nScaleLimit;
            data.ProcessDisplays.AddRange(portInfo.ProcessDisplayData.processDisplayInstances.Select(x => new ProcessDisplayItemDefinitionData()
            {
                DefaultScalingFactorValue = (short)x.Value.nScaleFactor,
                DefaultCustomTextString = x.Value.strCustomText.Trim(),
                DefaultParameterInstanceNumber = (ushort)x.Value.nParameterNumber,
            }));


            moduleStore.SetData(type, id, guid, IuxmlAdapters.IudxModuleDataDefinitionAdapters[guid], data, RecordTypes.Database);
        }

        private static void UpdateDeviceInfoDefinition(ModuleStore store, DdbPortInfo portInfo, ModuleId id, bool isVirtual)
        {
            // get type
            var type = typeof(IDpiDeviceInfoClass);
            var guid = type.GUID;

            // create data
            var data = new DeviceInfoDefinitionData()
            {
                Version = portInfo.GetSourceVersion(),
                RecordType = RecordTypes.Database,
            };

            UdcStoreHeader existingHeader;
            if (store.TryGetModuleDataHeader(guid, RecordTypes.Database, out existingHeader))
            {
                // check if data is older than existing data, return without writing changes
                if (existingHeader.Version >= data.Version)
                {
                    return;
                }
            }

            // Family codes are appended to a new data object, so they do not pile up from earlier
            // runs.
            data.CompatibleFamilyCodes.AddRange(portInfo.ProductCodeListData.ProductCodeList);
            data.ConfigText = portInfo.ConfigText;
            data.CustomizationText = portInfo.CustomizationText;
            data.ExtendedSupportBits = portInfo.ExtendedSupportBits;
            data.FamilyText = portInfo.FamilyText;
            data.ProductSeriesNumber = portInfo.SeriesNumber;
            data.SiDriverCode = (ushort)portInfo.SI_DriverCode;

            // Overriding the SI Driver Code reported by the device with the value specified in the catalog
            var catalog = ((DeviceInfoCatalogData)ObjectCatalog.Default.GetCatalogData(id, typeof(IDpiDeviceInfoClass).GUID).Data);
            // A catalog value of -1 means "no override", and the SI driver code reported by the
            // device is kept. Any other value replaces it after a cast to ushort.
            if (catalog.OverrideSiDriverCode != -1)
            {
                data.SiDriverCode = (ushort)catalog.OverrideSiDriverCode;  
            }

            data.SupportBits = portInfo.SupportBits;
            // On a virtual port that has at least one file, FileGroup is forced on, even when the
            // device's own support bits do not include it. The physical port never gets this.
            if (isVirtual && portInfo.VirtualFileGroupElementData != null && portInfo.VirtualFileGroupElementData.nNumberOfFiles > 0)
            {
                data.SupportBits |= DpiProductSupportOptions.GroupObj;
            }

            // compatible drivers
            // maps to dda_definition_virtualport
            if (portInfo.CompatibleDriversData.IsNotNull())
            {
                // Only the port numbers (the keys) are kept, cast to byte. The driver lists are
                // stored by the peripheral ports section.
                data.SupportedVirtualPorts.AddRange(portInfo.CompatibleDriversData.compatibleDrivers.Keys.Select(n => (byte)n));
            }

            store.SetData(type, id, guid, IuxmlAdapters.IudxModuleDataDefinitionAdapters[guid], data, RecordTypes.Database);
        }

        private static void UpdateParametersDefinition(ModuleStore store, DdbPortInfo portInfo, ModuleId id, bool isVirtual)
        {
            // get type
            var type = typeof(IDpiParametersClass);
            var guid = type.GUID;

            // create data
            var data = new ParameterDefinitionData()
            {
                Version = portInfo.GetSourceVersion(),
                RecordType = RecordTypes.Database,
            };

            UdcStoreHeader existingHeader;
            if (store.TryGetModuleDataHeader(guid, RecordTypes.Database, out existingHeader))
            {
                // check if data is older than existing data, return without writing changes
                if (existingHeader.Version >= data.Version)
                {
                    return;
                }
            }

            SortedDictionary<Int32, SParameter> parameterData = new SortedDictionary<int, SParameter>();

            // UseVirtual decides whether the virtual parameter set or the base parameter set is
            // converted.
            if (portInfo.UseVirtual(isVirtual))
            {
                parameterData = portInfo.VirtualBaseParameterData.ParameterData; 
            }
            else
            {
                parameterData = portInfo.BaseParameterData.ParameterData;
            }

            // convert definition data
            foreach (var pair in parameterData)
            {
                var param = pair.Value;

                ParameterDefinitionItemData item;
                if (param.IsBitEnumerated)
                {
                    // Bit-enumerated parameters get a mask with every bit set, so no bit is
                    // hidden.
                    item = new ParameterDefinitionItemBitData() { BitEnumMask = uint.MaxValue };
                }
                else if (param.ParameterExtendedDescriptor.IsIndirect())
                {
                    var indirectData = new ParameterDefinitionItemIndirectData();
                    item = indirectData;

                    SParameter selectionList;
                    // Selector entries are added only when type-specific selection lists exist.
                    // Otherwise the indirect item keeps an empty SelectorList.
                    if (portInfo.TypeSpecificSelectionLists.IsNotNull() && parameterData.TryGetValue(pair.Key, out selectionList))
                    {
                        indirectData.SelectorList.AddRange(selectionList.paramSelectionList);
                    }
                }
                else
                {
                    item = new ParameterDefinitionItemData();
                }

                // copy data
                item.Base = (ushort)param.dwBaseValue;
                item.BaseInstance = (ushort)param.nBaseParameter;
                item.OfflineDefault = param.dwInitValue;
                item.Divisor = (ushort)param.dwDivValue;
                item.Descriptor = param.ParameterDescriptor;
                item.ExtendedDescriptor = param.ParameterExtendedDescriptor;
                item.FormulaNumber = (byte)param.nConversionCode;
                item.HelpInstance = (ushort)param.nHelpInstance;
                item.OfflineMaximum = param.dwMaxValue;
                item.OfflineMinimum = param.dwMinValue;
                item.Multiplier = (ushort)param.dwMultValue;
                item.MultiplierInstance = (ushort)param.nMultParameter;
                // The offset is stored as a signed 16-bit value, unlike Base, Divisor and
                // Multiplier, which are unsigned.
                item.Offset = (short)param.dwOffsetValue;
                item.OffsetInstance = (ushort)param.nOffsetParameter;
                item.DefaultInstance = (ushort)param.nDefaultScaleParameter;
                item.MaximumInstance = (ushort)param.nMaxScaleParameter;
                item.MinimumInstance = ((UInt16)param.nMinScaleParameter);

                // Default links are filled in only for the physical port. Virtual items keep the
                // default DefaultLink value.
                if (!isVirtual)
                {
                    Int32 linkData;
                    // When the parameter has no default link, TryGetValue leaves linkData at 0, so
                    // DefaultLink becomes 0.
                    portInfo.DefaultLinksData.DefaultLinks.TryGetValue(pair.Key, out linkData);

                    item.DefaultLink = (ushort)linkData;
                }

                // Add throws if two source keys map to the same ushort. Keys above 65535 would
                // wrap around.
                data.Parameters.Add((ushort)pair.Key, item);
            }

            if (portInfo.TypeSpecificSelectionLists.IsNotNull())
            {
                foreach (var list in portInfo.TypeSpecificSelectionLists.selectionLists)
                {
                    // The indexer overwrites any existing list under the same key, so the last
                    // list with a given key wins.
                    data.IndirectLists[list.Key] = new List<UInt16>(list.Value.parameterList.Select(a => (ushort)a.nParamNumber));
                }
            }

            store.SetData(type, id, guid, IuxmlAdapters.IudxModuleDataDefinitionAdapters[guid], data, RecordTypes.Database);
        }

        private static void UpdateRatingTableDefinition(ModuleStore store, DdbPortInfo portInfo, DpiId id, bool isVirtual)
        {
            // Checked before the version check. When rating support is absent, the stored rating
            // record is never touched, even if it is out of date.
            if (!portInfo.ExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions.RatingTableObj))
            {
                return;
            }

            // get type
            var type = typeof(IDpiRatingTableClass);
            var guid = type.GUID;

            // create data
            var data = new RatingTableDefinitionData()
            {
                Version = portInfo.GetSourceVersion(),
                RecordType = RecordTypes.Database,
            };

            UdcStoreHeader existingHeader;
            if (store.TryGetModuleDataHeader(guid, RecordTypes.Database, out existingHeader))
            {
                // check if data is older than existing data, return without writing changes
                if (existingHeader.Version >= data.Version)
                {
                    return;
                }
            }
          
            // convert definition data
            data.RatingOptionBitMask = (RatingOptionBitMask)(int)(byte)portInfo.RatingTableData.nRatingOptionBitMask;
            // The stream is opened read-only over the raw rating table bytes and is disposed once
            // the unzip finishes.
            using(var stream = new MemoryStream(portInfo.RatingTableData.bRatingTableFile, false)) 
            {
              RatingTableDefinitionData.UnzipRatingTable(stream, data.RatingTableXmlString);
            }

            store.SetData(type, id, guid, IuxmlAdapters.IudxModuleDataDefinitionAdapters[guid], data, RecordTypes.Database);
        }

        private static void UpdateDiagnosticDefinition(ModuleStore store, DdbPortInfo portInfo, DpiId id, bool isVirtual)
        {
            // get type
            var type = typeof (IDpiDiagnosticsClass);
            var guid = type.GUID;

            // create data
            var data = new DiagnosticDefinitionData()
                       {
                           Version = portInfo.GetSourceVersion(),
                           RecordType = RecordTypes.Database,
                       };

            UdcStoreHeader existingHeader;
            if (store.TryGetModuleDataHeader(guid, RecordTypes.Database, out existingHeader))
            {
                // check if data is older than existing data, return without writing changes
                if (existingHeader.Version >= data.Version)
                {
                    return;
                }
            }

            // Nothing is written when diagnostic data is null or empty, and any older record stays
            // in the store.
            if (portInfo.DiagnosticItemParameterData.IsNull() || portInfo.DiagnosticItemParameterData.ParameterData.IsNull() || portInfo.DiagnosticItemParameterData.ParameterData.Count == 0)
            {
                return;
            }

            // When a device supports both NVS flags, diagnostics are stored for only one of the
            // two ports. See IsVirtualSettingOkForDevice.
            if (!IsVirtualSettingOkForDevice(portInfo, isVirtual))
            {
                return;
            }

            // convert definition data
            foreach (var pair in portInfo.DiagnosticItemParameterData.ParameterData)
            {
                var param = pair.Value;

                var item = new DiagnosticDefinitionItemData();

                // ItemType is set to "Bit" only when the parameter is enumerated and also has enum
                // data. All other cases keep the default ItemType.
                if (param.bEnumerated || param.bBitEnumerated)
                {
                    if (param.EnumData.IsNotNull())
                    {
                        item.ItemType = "Bit";
                    }
                }

                item.Base = (ushort)param.dwBaseValue;
                item.Default = param.dwInitValue;
                item.Divisor = (ushort)param.dwDivValue;
                item.DpiDiagnosticDescriptor = (DpiDiagnosticDescriptor)param.ParameterDescriptor;
                item.DpiDiagnosticExtendedDescriptor = (DpiDiagnosticExtendedDescriptor)param.ParameterExtendedDescriptor;
                item.Maximum = param.dwMaxValue;
                item.Minimum = param.dwMinValue;
                item.Multiplier = (ushort)param.dwMultValue;
                item.Offset = (short)param.dwOffsetValue;

                data.Diagnostics.Add((ushort)pair.Key, item);
            }

            store.SetData(type, id, guid, IuxmlAdapters.IudxModuleDataDefinitionAdapters[guid], data, RecordTypes.Database);
        }

        private static void UpdateDlxDefinition(ModuleStore store, DdbPortInfo portInfo, DpiId id)
        {
            // As with rating support, this flag is tested before the version check.
            if (!portInfo.ExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions.DeviceLogix))
            {
                return;
            }

            // get type
            var type = typeof(IDpiDeviceLogixClass);
            var guid = type.GUID;

            // create data
            var data = new DeviceLogixDefinitionData()
                       {
                           Version = portInfo.GetSourceVersion(),
                           RecordType = RecordTypes.Database,
                       };

            UdcStoreHeader existingHeader;
            if (store.TryGetModuleDataHeader(guid, RecordTypes.Database, out existingHeader))
            {
                // check if data is older than existing data, return without writing changes
                if (existingHeader.Version >= data.Version)
                {
                    return;
                }
            }
        
            data.DlxCapabilities.AddRange(portInfo.DlxData.dlxCapabilities);

            store.SetData(type, id, guid, IuxmlAdapters.IudxModuleDataDefinitionAdapters[guid], data, RecordTypes.Database);
        }

        // these flags determine whether a virtual port should be used
        // Indicates that the parameter values are not sent to the SIB if the condition (see section 6—Interaction with the SIB) is satisfied.
        // NVS_LEVEL_VALUES = 64,
        // Indicates that the SIB should send an LP_NVS message with TypeCode PhysicalParamValuesOnly to request physical parameter values only if the condition (see section 6—Interaction with the SIB) is satisfied.
        // NVS_LEVEL_VALUES_PHYSICAL_ONLY = 128

        // If both are supported, use the corresponding flag bit to decide which port to use and return its value
        internal static bool IsVirtualSettingOkForDevice(DdbPortInfo info, bool isVirtualPort)
        {
            // The answer is restricted only when both NVS flags are set.
            // UsePhysicalPortForNvsAccessValues then selects the physical port and rejects the
            // virtual one, and the reverse when the bit is clear. In every other case both ports
            // return true.
            if (info.SchemaLevelData.ExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions.NvsAccessLevelValues) && info.SchemaLevelData.ExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions.NvsPhysicalOnlyValues))
            {
                if (info.SchemaLevelData.ProductSupportBits.HasFlag(DpiProductSupportOptions.UsePhysicalPortForNvsAccessValues))
                {
                    if (isVirtualPort)
                    {
                        return false;
                    }
                }
                else
                {
                    if (!isVirtualPort)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private static void UpdateFileGroupDefinition(ModuleStore store, DdbPortInfo portInfo, ModuleId id, bool isVirtual)
        {
            var type = typeof(IDpiFileGroupsClass);
            var guid = type.GUID;

            // create data
            var data = new FileGroupsDefinitionData()
            {
                Version = portInfo.GetSourceVersion(),
                RecordType = RecordTypes.Database,
            };

            UdcStoreHeader existingHeader;
            if (store.TryGetModuleDataHeader(guid, RecordTypes.Database, out existingHeader))
            {
                // check if data is older than existing data, return without writing changes
                if (existingHeader.Version >= data.Version)
                {
                    return;
                }
            }

            Stream_FileGroupElementData fileGroupStream;
            if (portInfo.UseVirtual(isVirtual))
            {
                fileGroupStream = portInfo.VirtualFileGroupElementData;
            }
            else
            {
                fileGroupStream = portInfo.FileGroupElementData;
            }

            // Having no file group stream for the chosen port leaves any stored file group record
            // unchanged.
            if (fileGroupStream.IsNull())
            {
              // no file group data
              return;
            }

            var fileGroups = fileGroupStream.nNumberOfFiles;

            // The drive tools custom group (1000) is counted in nNumberOfFiles but is not a
            // numbered file, so it is removed from the count. For example, 4 files that include
            // 1000 produce entries 1 to 3.
            if (fileGroupStream.FileData.ContainsKey(s_CustomDriveToolsGroupNumber))
            {
                fileGroups--;
            }

            // for each group that was read, set the descriptor, otherwise create an empty group
            for (int fileIndex = 1; fileIndex <= fileGroups; fileIndex++)
            {
                SFileInfo fileInfo;
                // A file missing from the sequence gets a hidden placeholder so that list
                // position i-1 always matches file number i. The same rule applies to groups
                // below.
                if (!fileGroupStream.FileData.TryGetValue(fileIndex, out fileInfo))
                {
                    data.Files.Add(new FileGroupsDefinitionFileData() { Descriptor = DpiFileGroupDescriptor.Hidden, });
                    continue;
                }

                var fileGroupElement = new FileGroupsDefinitionFileData()
                {
                    Descriptor = (DpiFileGroupDescriptor)(byte)fileInfo.nFileDescriptor,
                };
                data.Files.Add(fileGroupElement);

                for (int groupIndex = 1; groupIndex <= fileInfo.nNumberOfGroups; groupIndex++)
                {
                    SGroupInfo groupInfo;
                    if (!fileInfo.GroupData.TryGetValue(groupIndex, out groupInfo))
                    {
                        fileGroupElement.Groups.Add(new FileGroupsDefinitionGroupData() { Descriptor = DpiFileGroupDescriptor.Hidden, });
                        continue;
                    }

                    var group = new FileGroupsDefinitionGroupData()
                    {
                        Descriptor = (DpiFileGroupDescriptor)(byte)groupInfo.nGroupDescriptor,
                    };

                    group.Elements.AddRange(groupInfo.nParameterList.Select(n => new FileGroupsDefinitionParameterData() { ParameterInstance = (ushort)n, }));

                    fileGroupElement.Groups.Add(group);
                }
            }

            store.SetData(type, id, guid, IuxmlAdapters.IudxModuleDataDefinitionAdapters[guid], data, RecordTypes.Database);
        }

        private static void UpdateConfigDefinition(ModuleStore store, DdbPortInfo portInfo, DpiId id, bool isVirtual)
        {
            // get type
            var type = typeof(IDpiConfigClass);
            var guid = type.GUID;

            // create data
            var data = new ConfigDefinitionData()
            {
                Version = portInfo.GetSourceVersion(),
                RecordType = RecordTypes.Database,
            };

            UdcStoreHeader existingHeader;
            if (store.TryGetModuleDataHeader(guid, RecordTypes.Database, out existingHeader))
            {
                // check if data is older than existing data, return without writing changes
                if (existingHeader.Version >= data.Version)
                {
                    return;
                }
            }

            if (!portInfo.SupportBits.HasFlag(DpiProductSupportOptions.ConfigurationObj))
            {
                return;
            }

            uint descriptor;
            if (portInfo.UseVirtual(isVirtual))
            {
                // IsVirtual controls which descriptor is read
                // ...if IsVirtual, read nVirtualofDualDescriptor as the descriptor, 
                descriptor = portInfo.ConfigObjectData.nVirtualofDualDescriptor;
            }
            else
            {
                // ...if !IsVirtual, read nDescriptor
                descriptor = portInfo.ConfigObjectData.nDescriptor;
            }

            // A non-zero descriptor is used as it is. A zero descriptor with fixed blocks becomes
            // HasDynamicObjectCapacity. Zero with no fixed blocks leaves the default descriptor in
            // place.
            if (descriptor > 0)
            {
                data.Descriptor = (DpiConfigClassDescriptor)descriptor;
            }
            else if (portInfo.ConfigObjectData.nNumFixedBlocks > 0)
            {
                // DDB descriptor is for APP so we translate to DIDs
                data.Descriptor = DpiConfigClassDescriptor.HasDynamicObjectCapacity;
            }

            // The header blocks come first, and the fixed data blocks are appended after them, so
            // the block order in OrderDependentInfo is headers then data.
            var configBlocks = CreateConfigObjectHeaderBlocks(portInfo, id, isVirtual, portInfo.ConfigObjectData.nNumFixedBlocks);

            // convert definition data
            if (portInfo.ConfigObjectData.nNumFixedBlocks > 0)
            {
                // each config block is 2 bytes product family info plus 64 bytes config object data per nNumFixedBlocks (each is 66 bytes)
                for (int i = 0; i < portInfo.ConfigObjectData.bFixedConfigBlocks.Length; i += 66)
                {
                    // skip to 3rd byte, array is Product Family (2 bytes), + Fixed Config Object Data (64 bytes), * nNumFixedBlocks
                    ushort productFamily = BitConverter.ToUInt16(portInfo.ConfigObjectData.bFixedConfigBlocks, i);
                    IList<byte> configData = portInfo.ConfigObjectData.bFixedConfigBlocks.SubArray(i + 2, 64);
                    configBlocks.Add(new DpiConfigBlock(productFamily, configData));
                }
            }

            data.OrderDependentInfo = new DpiConfigBlockData(configBlocks);

            store.SetData(type, id, guid, IuxmlAdapters.IudxModuleDataDefinitionAdapters[guid], data, RecordTypes.Database);
        }

        private static List<DpiConfigBlock> CreateConfigObjectHeaderBlocks(DdbPortInfo portInfo, DpiId id, bool isVirtual, int dataBlockCount)
        {
            // three blocks get called, two are for headers
            var d = portInfo.SchemaLevelData.DeviceDefinition;

            // block 1
            var DID_DDBtoDID_HEADER_BLOCK_ONE = new LORLEVEX.Model.DPI.Config.DpiConfigHeaderBlockOne(
                (ushort)(dataBlockCount + /* data blocks (id 2c) */ 2),
                id,
                (byte)d.usProductSeries,
                (byte)d.usDeviceCharacterSet,
                // secondary is not valid for DDB->DDA
                0u,
                Guid.Empty /* we don't know the type, so pass an empty guid */,
                string.Empty
            );

            // block 2
            // dpi id must be either host for guest, or zero filled
            var hostDpiId = new DpiId(new Version(), 0, 0, 0, 0, new Version());
            if (isVirtual)
            {
                // darn cast, but legal
                hostDpiId = ((DpiSiId)(Object)id).HostId;
            }
            var DID_DDBtoDID_HEADER_BLOCK_TWO = new LORLEVEX.Model.DPI.Config.DpiConfigHeaderBlockTwo(
                string.Empty,
                isVirtual ? DpiConfigSourceType.VirtualData : DpiConfigSourceType.RealData,
                (byte)0 /* can only be the first object */,
                (ushort)1 /* can only be 1 */,
                hostDpiId,
                (byte)0,
                String.Empty
            );

            return new List<DpiConfigBlock>()
                   {
                       DID_DDBtoDID_HEADER_BLOCK_ONE.TryAssemble(0).Data,
                       DID_DDBtoDID_HEADER_BLOCK_TWO.TryAssemble(1).Data,
                   };
        }

        private static void UpdatePeripheralPortsDefinition(ModuleStore store, DdbPortInfo portInfo, DpiId id)
        {
            // The port object is written only from the network port, so one record covers all
            // peripheral ports.
            if (portInfo.CurrentPort != SdkMasterPort.Network)
            {
                // don't duplicate port object data once for each peripheral port
                return;
            }

            // get type
            var type = typeof(IDpiPeripheralPortsClass);
            var guid = type.GUID;

            // create data
            var data = new PeripheralPortsDefinitionData()
                       {
                           Version = portInfo.GetSourceVersion(),
                           RecordType = RecordTypes.Database,
                       };

            UdcStoreHeader existingHeader;
            if (store.TryGetModuleDataHeader(guid, RecordTypes.Database, out existingHeader))
            {
                // check if data is older than existing data, return without writing changes
                if (existingHeader.Version >= data.Version)
                {
                    return;
                }
            }

            // if it doesn't support access levels
            if (!portInfo.SchemaLevelData.ProductSupportBits.HasFlag(DpiProductSupportOptions.Parm_Access_PasswordAttr))
            {
                // enable them all
                data.AccessLevelSelections.AddRange(portInfo.SchemaLevelData.AccessLevels.Keys.Select(i => (ushort)i));
            }

            // if we have physical compatible drivers data from the ddb
            if (portInfo.CompatibleDriversData.IsNotNull())
            {
                // build port bit flags
                UInt16 availablePortBitFlags = 0;
                foreach (var port in portInfo.CompatibleDriversData.compatibleDrivers.Keys)
                {
                    var currentPortBitFlag = (byte)port;
                    // Port keys are distinct, so adding the bits acts like OR. For example, ports
                    // 0, 2 and 5 give 1+4+32 = 37. A port of 16 or higher falls outside the 16
                    // bits after the cast.
                    availablePortBitFlags += (ushort)(1 << currentPortBitFlag);
                }
                // UInt16.MaxValue - 1 is 0xFFFE, which clears bit 0 (the network port). In the
                // example above, 37 becomes 36.
                availablePortBitFlags &= UInt16.MaxValue - 1;  // zero only the 1st bit
                data.AvailablePeripheralPorts = (PortBitFlags)availablePortBitFlags;

                // for each port
                foreach (var port in portInfo.CompatibleDriversData.compatibleDrivers)
                {
                    var driverInfos = new List<DriverInfo>();
                    // for each driver
                    foreach (var driver in port.Value)
                    {
                        // Values are narrowed: the number of additional slots to sbyte, the driver
                        // code to ushort and the quantity limit to byte.
                        driverInfos.Add(new DriverInfo((sbyte)driver.additionalSlots, (ushort)driver.driverCode, (byte)driver.quantityLimit));
                    }

                    var item = new PeripheralPortsDefinitionItemData() { Instance = (ushort)port.Key };
                    item.CompatibleDrivers.AddRange(driverInfos);
                    data.PeripheralPortItems.Add(item);
                }

                data.RequiredVirtualDevs = portInfo.CompatibleDriversData.requiredVirtualDevices;
            }
            else  // otherwise we have to use catalog data
            {
                // get catalog data
                var catResponse = ObjectCatalog.Default.GetCatalogData(id, guid);

                // A failed catalog lookup, or data of any other type, leaves the peripheral ports
                // and their items empty.
                if (catResponse.Result.IsSuccess() && (catResponse.Data as PeripheralPortCatalogData).IsNotNull())
                {
                    var catData = (PeripheralPortCatalogData)catResponse.Data;

                    // set available ports
                    data.AvailablePeripheralPorts = catData.PortBitFlags;
                    // This value is replaced below by the one built from PortList.
                    data.AvailablePorts = catData.PortBitFlags;

                    // if we have a catalog file with a peripheral port section, set peripheral port items
                    // transform catalog list to output peripheral ports list
                    // note: these are only supported peripheral ports, so they get the same bit flag as port bitflags
                    data.PeripheralPortItems.AddRange(PeripheralPortsDefinitionDpiAdapter.InitializePeripheralPortItemsFromCatalogXml(catData, catData.PortBitFlags));
                }                
            }

            // build port bit flags
            UInt16 portBitFlags = 0;
            foreach (var port in portInfo.PortList)
            {
                var currentPortBitFlag = port;
                // Bits are built the same way as above. For example, PortList {1, 3} gives 2+8 =
                // 10.
                portBitFlags += (ushort)(1 << currentPortBitFlag);
            }

            // Bit 0 is always set here, so the {1, 3} example gives 11. This overwrites any
            // AvailablePorts value taken from the catalog.
            data.AvailablePorts = (PortBitFlags)(portBitFlags | 1);  // or network which is port zero

            store.SetData(type, id, guid, IuxmlAdapters.IudxModuleDataDefinitionAdapters[guid], data, RecordTypes.Database);
        }
    }
}
