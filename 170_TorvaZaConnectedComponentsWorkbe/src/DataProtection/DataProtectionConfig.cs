/*
 * Converts the data-protection variable list between VarList and the controller's binary file
 * layout. ToPacket writes a 12-byte header (variable count, major and minor version, four zero
 * reserved words). Then it writes one fixed-size element per ProtectedVariable, laid out by the
 * controller's memory model, and on R10 firmware or later a trailing block with the rest of each
 * name. FromPacket reads the same sequence back. Both read the global SuperTDB and DeviceInfo
 * state for byte order, memory model and firmware revision, so that state must describe the
 * controller the packet belongs to.
 */
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using SELDALOR.Logger;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DataProtection
{
    [Serializable]
    [TypeVersion("9.0")]
    public class DataProtectionConfig : CIPFile
    {
        #region Properites
        /// <summary>
        /// At most 60 variables. The count is written and read back as a ushort in the
        /// controller's byte order.
        /// </summary>
        [XmlIgnore]
        public static int MaxArrayDimensionSupport
        {
            get
            {
                return 3;
            }
        }
        /// <summary>
        /// This is the width of the name field in every element and of each per-variable slot in
        /// the R10 name tail. Longer names are split at this many characters.
        /// </summary>
        [XmlIgnore]
        public static int MaxVariableLengthTillR9
        {
            get
            {
                return 20;
            }
        }
        [XmlIgnore]
        public static int MaxVariableLengthR10Onwards
        {
            // This equals two name fields of MaxVariableLengthTillR9 characters: one in the
            // element and one in the R10 trailing block.
            get
            {
                return 40;
            }
        }
        /// <summary>
        /// Every element carries exactly this many dimension words, and the unused ones are written
        /// as zero.
        /// </summary>
        [XmlIgnore]
        public static int MaxDimensionSupported
        {
            get
            {
                return 3;
            }
        }
        [XmlIgnore]
        public static int MaxVariableCount
        {
            get
            {
                return 60;
            }
        }
        #endregion Properites

        /// <summary>
        /// Passes null controller data, giving serializers a parameterless constructor to call.
        /// </summary>
        public DataProtectionConfig() : this(null)
        {
        }

        /// <summary>
        /// List order is part of the format: element i and tail slot i in the packet belong to the
        /// same entry, and FromPacket assigns Index from position.
        /// </summary>
        public ObservableCollection<ProtectedVariable> VarList = new ObservableCollection<ProtectedVariable>();
        /// <summary>
        /// The minor version is fixed at 1, while the major version follows the firmware through
        /// UpdateMajorRevision.
        /// </summary>
        public DataProtectionConfig(IMicro800Data data)
            : base(363, 0, data)
        {
            MinorVer = 1;
            // we need to set the major ver of file based on the ACDOS version as well.
            UpdateMajorRevision();
        }


        #region Override methods
        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            using (MemoryStream stream = new MemoryStream(data))
            using (OptimusReader reader = new OptimusReader(stream, SuperTDB.Instance.IsBigEndianController))
            {
                // The header is the count, a major byte, a minor byte and four reserved words. The
                // reserved words are read only to move the stream past them.
                ushort unVarCount = reader.ReadUInt16();

                this.MajorVer = reader.ReadByte();
                this.MinorVer = reader.ReadByte();
                ushort reservedWord1 = reader.ReadUInt16();
                ushort reservedWord2 = reader.ReadUInt16();
                ushort reservedWord3 = reader.ReadUInt16();
                ushort reservedWord4 = reader.ReadUInt16();

                // Clearing first makes FromPacket replace the list rather than append to it, and
                // lets the element readers derive Index from VarList.Count.
                VarList.Clear();

                for (int i = 0; i < unVarCount; i++)
                {
                    // The memory-model test depends only on the global catalog ID, so every
                    // element in one packet takes the same layout.
                    if (Micro800DeviceDetailsMetadata.SuperTDB.Instance.IsLargeModelController(DeviceInfo.Instance.Controller.CatalogID))
                    {
                        GetLargeMemoryModelDataValueProtectionConfigElement(reader);
                    }
                    else
                    {
                        GetMediumMemoryModelDataValueProtectionConfigElement(reader);
                    }
                }

                // On R10 firmware or later, a block of 20-character slots follows, one per
                // variable in list order, and each slot is appended to the name read from its
                // element. Example: a 27-character name arrives as its first 20 characters in the
                // element and as the last 7 plus 13 NULs in its slot. Stripping the NULs rebuilds
                // all 27 characters.
                if (SuperTDB.Instance.FWOSRevision.MajorRev >= PPICDConstants.R10_MAJORVERSION)
                {
                    foreach (var v in VarList)
                    {
                        v.Name = v.Name + new string(reader.ReadChars(MaxVariableLengthTillR9)).Replace("\0", string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// The medium-model element is a 20-character name, a struct-member index, a data-type
        /// byte, a 16-bit total size, three 16-bit dimensions and three trailing words. The index
        /// and the trailing words are only consumed to stay aligned, and VirtualAddress is not set
        /// from them.
        /// </summary>
        private void GetMediumMemoryModelDataValueProtectionConfigElement(OptimusReader reader)
        {
            if (reader == null)
            {
                return;
            }
            var temp = new ProtectedVariable();
            var strName = reader.ReadChars(MaxVariableLengthTillR9);
            // NUL padding is stripped, so a short name comes back at its real length.
            temp.Name = new string(strName).Replace("\0", string.Empty);
            byte nStructMemberIndex = reader.ReadByte();
            temp.DataTypeValue = reader.ReadByte();
            temp.TotalSize = reader.ReadUInt16();

            ushort unDim1 = reader.ReadUInt16();
            ushort unDim2 = reader.ReadUInt16();
            ushort unDim3 = reader.ReadUInt16();
            temp.Dimensions = new List<long>();
            // Zero dimension words are dropped. Dimensions [10, 5], written as 10, 5, 0, read back
            // as a two-entry list, and a scalar reads back with an empty list.
            if (unDim1 > 0)
            {
                temp.Dimensions.Add(unDim1);
            }
            if (unDim2 > 0)
            {
                temp.Dimensions.Add(unDim2);
            }
            if (unDim3 > 0)
            {
                temp.Dimensions.Add(unDim3);
            }

            ushort unMemArrayAddr = reader.ReadUInt16();
            ushort unUpdateTagType = reader.ReadUInt16();
            ushort unRetentive = reader.ReadUInt16();

            // now set the remaining info on the fly
            temp.DataType = DLGRCP_Helper.GetACFDatatype((DLGRCP_VAR_DATATYPE)temp.DataTypeValue).ToString();
            // Index is the 1-based position, so the third element read gets Index 3. The display
            // DataType above is derived from the raw code, since only the code is stored.
            temp.Index = VarList.Count + 1;
            temp.Valid = true;
            temp.ErrorMsg = string.Empty;
            VarList.Add(temp);
        }

        /// <summary>
        /// Same as the medium-model element, except that the total size is 32 bits and only two
        /// trailing words follow, both of which are skipped.
        /// </summary>
        private void GetLargeMemoryModelDataValueProtectionConfigElement(OptimusReader reader)
        {
            if (reader == null)
            {
                return;
            }
            var temp = new ProtectedVariable();
            var strName = reader.ReadChars(MaxVariableLengthTillR9);
            temp.Name = new string(strName).Replace("\0", string.Empty);
            byte nStructMemberIndex = reader.ReadByte();
            temp.DataTypeValue = reader.ReadByte();
            temp.TotalSize = reader.ReadUInt32(); // Change to uint

            ushort unDim1 = reader.ReadUInt16();
            ushort unDim2 = reader.ReadUInt16();
            ushort unDim3 = reader.ReadUInt16();
            temp.Dimensions = new List<long>();
            if (unDim1 > 0)
            {
                temp.Dimensions.Add(unDim1);
            }
            if (unDim2 > 0)
            {
                temp.Dimensions.Add(unDim2);
            }
            if (unDim3 > 0)
            {
                temp.Dimensions.Add(unDim3);
            }

            ushort unMemArrayAddr = reader.ReadUInt16();
            ushort unUpdateTagType = reader.ReadUInt16();

            // now set the remaining info on the fly
            temp.DataType = DLGRCP_Helper.GetACFDatatype((DLGRCP_VAR_DATATYPE)temp.DataTypeValue).ToString();
            temp.Index = VarList.Count + 1;
            temp.Valid = true;
            temp.ErrorMsg = string.Empty;
            VarList.Add(temp);
        }

        /// <summary>
        /// Writes the element that the medium-model reader parses. Names longer than 20 characters
        /// keep only their first 20 here, and ToPacket writes the rest into the R10 tail. Each
        /// character is narrowed to one byte.
        /// </summary>
        private void SetMediumMemoryModelDataValueProtectionConfigElement(ProtectedVariable item, OptimusWriter writer)
        {
            if ((item == null) || (writer == null))
            {
                return;
            }
            byte[] varNameBytes = Enumerable.Repeat((byte)0x00, MaxVariableLengthTillR9).ToArray();
            for (int iter = 0; iter < item.Name.Length && iter < MaxVariableLengthTillR9; ++iter)
            {
                varNameBytes[iter] = (byte)item.Name.ElementAt(iter);
            }
            writer.AddRange(varNameBytes);
            writer.Add((byte)0); // struct member index byte (not used)
            writer.Add(item.DataTypeValue);
            // TotalSize is a uint in memory, but this layout has a 16-bit size field, so the value
            // is cast down.
            writer.Add((ushort)item.TotalSize);
            // Always three words: missing dimensions stay 0, dimensions beyond the third are not
            // written, and each value is cast to 16 bits.
            ushort[] dimSupport = new ushort[MaxDimensionSupported];
            if (item.Dimensions.Count > 0)
            {
                for (int iter = 0; iter < MaxDimensionSupported && iter < item.Dimensions.Count; ++iter)
                {
                    dimSupport[iter] = (ushort)item.Dimensions[iter];
                }
            }
            foreach (var dimension in dimSupport)
            {
                writer.Add(dimension);
            }
            writer.Add((ushort)0); // assumed to be ok for VA re-calculation logic in ladder without any change
            writer.Add((ushort)0); //Not Used
            // The third trailing word carries VirtualAddress, narrowed to 16 bits.
            writer.Add((ushort)item.VirtualAddress);
        }

        /// <summary>
        /// Mirrors the large-model reader. TotalSize and VirtualAddress are passed as uint rather
        /// than being cast to 16 bits.
        /// </summary>
        private void SetLargeMemoryModelDataValueProtectionConfigElement(ProtectedVariable item, OptimusWriter writer)
        {
            if ((item == null) || (writer == null))
            {
                return;
            }
            byte[] varNameBytes = Enumerable.Repeat((byte)0x00, MaxVariableLengthTillR9).ToArray();
            for (int iter = 0; iter < item.Name.Length && iter < MaxVariableLengthTillR9; ++iter)
            {
                varNameBytes[iter] = (byte)item.Name.ElementAt(iter);
            }
            writer.AddRange(varNameBytes);
            writer.Add((byte)0); // struct member index byte (not used)
            writer.Add(item.DataTypeValue);
            writer.Add(item.TotalSize); // Fix to uint.
            ushort[] dimSupport = new ushort[MaxDimensionSupported];
            if (item.Dimensions.Count > 0)
            {
                for (int iter = 0; iter < MaxDimensionSupported && iter < item.Dimensions.Count; ++iter)
                {
                    dimSupport[iter] = (ushort)item.Dimensions[iter];
                }
            }
            foreach (var dimension in dimSupport)
            {
                writer.Add(dimension);
            }
            writer.Add(item.VirtualAddress); // assumed to be ok for VA re-calculation logic in ladder without any change
        }

        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            // Refreshes MajorVer from the current firmware, so the header agrees with whether the
            // R10 tail is appended below.
            UpdateMajorRevision();

            OptimusWriter writer = new OptimusWriter(SuperTDB.Instance.IsBigEndianController);

            // The count is written as a ushort in the controller's byte order, as FromPacket reads
            // it.
            writer.Add((ushort)VarList.Count);
            writer.Add(MajorVer);
            writer.Add(MinorVer);
            writer.Add((ushort)0);//in this case, should be forced to 0
            writer.Add((ushort)0);//in this case, should be forced to 0
            writer.Add((ushort)0);//in this case, should be forced to 0
            writer.Add((ushort)0);//in this case, should be forced to 0
            foreach (ProtectedVariable v in VarList)
            {
                if (SuperTDB.Instance.IsLargeModelController(DeviceInfo.Instance.Controller.CatalogID))
                {
                    SetLargeMemoryModelDataValueProtectionConfigElement(v, writer);
                }
                else
                {
                    SetMediumMemoryModelDataValueProtectionConfigElement(v, writer);
                }
            }

            // Each variable gets a zero-filled 20-byte slot holding the characters after its first
            // 20. Names of 20 characters or fewer get a slot of zeros, so the slot count always
            // equals the variable count.
            if (SuperTDB.Instance.FWOSRevision.MajorRev >= PPICDConstants.R10_MAJORVERSION)
            {
                foreach (ProtectedVariable v in VarList)
                {
                    byte[] name = new byte[MaxVariableLengthTillR9];
                    if (v.Name.Length > MaxVariableLengthTillR9)
                    {
                        string temp = v.Name.Substring(MaxVariableLengthTillR9, v.Name.Length - MaxVariableLengthTillR9);
                        for (int iter = 0; iter < temp.Length; ++iter)
                        {
                            name[iter] = (byte)temp.ElementAt(iter);
                        }
                    }
                    writer.AddRange(name);
                }
            }

            return writer.Data.ToArray();

        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_DataProtectionConfig;
        }
        #endregion

        #region Override Methods
        /// <summary>
        /// Upload and download each name one action GUID, and any other request type returns null,
        /// so callers must handle a missing info object.
        /// </summary>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            if (uploadDownloadType == eUploadDownload.Upload)
            {
                return new UploadDownloadInfo(eUploadDownload.Upload, new List<Guid>() { SuperTDBConstants.GUID_Upload }, 32);
            }
            else if (uploadDownloadType == eUploadDownload.Download)
            {
                return new UploadDownloadInfo(eUploadDownload.Download, new List<Guid>() { SuperTDBConstants.GUID_Download }, 32);
            }
            else
            {
                return null;
            }
        }
        #endregion Override Methods

        #region Helper Methods.

        /// <summary>
        /// Sets the file major version according to the controller firmware revision.
        /// </summary>
        private void UpdateMajorRevision()
        {
            // The major version is 2 exactly when the same firmware test that adds the R10 name
            // tail passes, and 1 otherwise.
            if (SuperTDB.Instance.FWOSRevision.MajorRev >= PPICDConstants.R10_MAJORVERSION)
            {
                this.MajorVer = 2;
            }
            else
            {
                this.MajorVer = 1;
            }
        }
        #endregion Helper Methods.
    }
    
    
    /// <summary>
    /// Maps numeric data-type codes to DLGRCP_VAR_DATATYPE. Codes 7 to 10 go to the ISA byte, word,
    /// double-word and long-word types here, and every other code is passed on to DLGRCP_Helper.
    /// </summary>
    public static class DataProtectionHelper
    {
        private const int ISA_BYTE = 7;
        private const int ISA_WORD = 8;
        private const int ISA_DWORD = 9;
        private const int ISA_LWORD = 10;

        public static DLGRCP_VAR_DATATYPE GetDLGRCPDatatype(int acfStandardDataTypeEnum)
        {
            switch (acfStandardDataTypeEnum)
            {
                case ISA_BYTE:
                    return DLGRCP_VAR_DATATYPE.ISA_TYPBYTE;
                case ISA_WORD:
                    return DLGRCP_VAR_DATATYPE.ISA_TYPWORD;
                case ISA_DWORD:
                    return DLGRCP_VAR_DATATYPE.ISA_TYPDWORD;
                case ISA_LWORD:
                    return DLGRCP_VAR_DATATYPE.ISA_TYPLWORD;
                default:
                    return DLGRCP_Helper.GetDLGRCPDatatype(acfStandardDataTypeEnum);
            }
        }
    }

    /// <summary>
    /// This is a class that represents single member for the feature DataProtection
    /// </summary>
    [Serializable]
    public class ProtectedVariable : INotifyPropertyChanged
        {
            /// <summary>
            /// This is the raw type code stored in the file element. DataType holds the derived
            /// display name and is not recomputed when this code changes.
            /// </summary>
            private byte dataTypeValue;

            public uint TotalSize;
            public uint VirtualAddress;

            public string Name { get; set; }
            public string DataType { get; set; }
            /// <summary>
            /// The setter assigns only on change and raises no PropertyChanged, unlike SetName.
            /// </summary>
            public byte DataTypeValue
            {
                get { return dataTypeValue; }
                set
                {
                    if (dataTypeValue != value)
                    {
                        dataTypeValue = value;
                    }
                }
            }
            public List<long> Dimensions { get; set; }

            /// <summary>
            /// VirtualAddress is omitted from serialized output while the shared singleton reports
            /// CRC export mode.
            /// </summary>
            public bool ShouldSerializeVirtualAddress()
            {
                return !CCWSingletons.CCWSingleton.Instance.IsCrcExportMode;
            }

            public bool Valid { get; set; }
            public string ErrorMsg { get; set; }
            public int Index { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;
            protected void NotifyPropertyChanged(string propertyName)
            {
                var temp = PropertyChanged;
                if (temp == null)
                {
                    return;
                }
                var eventArgs = new PropertyChangedEventArgs(propertyName);
                temp(this, eventArgs);
            }
            /// <summary>
            /// Only this path notifies listeners of a name change; assigning Name directly, as
            /// FromPacket does, raises nothing.
            /// </summary>
            public void SetName(string newName)
            {
                Name = newName;
                NotifyPropertyChanged("Name");
            }
            
        }
}
