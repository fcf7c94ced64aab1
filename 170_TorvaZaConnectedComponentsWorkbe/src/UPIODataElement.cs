/*
 * Holds the raw configuration bytes of one universal-port module, along with XmlIgnore flags
 * describing invalid configuration. The slot constructor shares the existing data element's bytes
 * when the slot's configured module matches by physical ID and vendor. Otherwise it loads the
 * model's default configuration. ToPacket and FromPacket both take the byte count from the owner's
 * config element. ToPacket's ConfigObj breadcrumb pairs with the one dropped by
 * UPIOConfigElement.ToPacket. FromPacket reads from the word offset that UPIOConfigElement exposes
 * as AddressOffset.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using metadata = TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    public class UPIODataElement : PacketElement
    {
        IOObjectUP up_ = null;

        public UPIODataElement(IOObjectUP up, Int32 slot, InfoModelBase.IUPModule upModule)
            : base(up.FixupTable)
        {
            up_ = up;
            // Size stays 0 when Initialize returns early for a module that is not an IUPIOModule.
            Size = 0;

            Initialize(slot, upModule);
        }
        
        public UPIODataElement()
            : base(null)
        {
        }

        public void PostXmlDeserialization(IOObjectUP up)
        {
            fixup_ = up.FixupTable;
            up_ = up;
        }

        [System.ComponentModel.ReadOnly(true)]
        public Int32 Size { get; set; }

        /// <summary>
        /// Starts as an empty array, so Data is never null unless it is assigned null.
        /// </summary>
        byte[] data_ = new byte[0];

        [System.ComponentModel.ReadOnly(true)]
        public byte[] Data 
        {
            get { return data_; }
            set { data_ = value; }
        }

        [XmlIgnore]
        public bool IsInvalidConfigData { get; set; }

        [XmlIgnore]
        public string InvalidConfigDataString { get; set; }

        [XmlIgnore]
        public Int32? InvalidGenericConfigRadioIndex { get; set; }

        /// <summary>
        /// Used to store value of valid GenericConfigRadio
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private Int32? validGenericConfigRadioIndex_;

        /// <summary>
        /// Backed by a NonSerialized field, so this value is lost by both XML and binary
        /// serialization.
        /// </summary>
        [XmlIgnore]
        public Int32? ValidGenericConfigRadioIndex
        {
            get { return validGenericConfigRadioIndex_; }
            set { validGenericConfigRadioIndex_ = value; }
        }

        /// <summary>
        /// Resets only the three invalid-config properties; ValidGenericConfigRadioIndex is left as
        /// it is.
        /// </summary>
        public void ClearInvalidConfig()
        {
            IsInvalidConfigData = false;
            InvalidConfigDataString = null;
            InvalidGenericConfigRadioIndex = null;
        }

        void Initialize(int slot, InfoModelBase.IUPModule upModule)
        {
            InfoModelBase.IUPIOModule uIOModule = upModule as InfoModelBase.IUPIOModule;
            if (uIOModule == null)
            {
                return;
            }
            
            var upConfig = DeviceInfo.Instance.FindObject<UniversalPortConfig>(i => i.GetGuid() == metadata.SuperTDBConstants.GUID_UPConfig);
            UPModuleConfig upModuleConfig = (upConfig == null) ? null : upConfig.Modules[slot];
            var iOConfig = DeviceInfo.Instance.FindObject<IOConfig>(i => i.GetGuid() == metadata.SuperTDBConstants.GUID_IOConfig);
            var upIOObject = (iOConfig == null) ? null : (IOObjectUP)iOConfig.FindModule(IOObjectStructureElement.eIOType.UP, slot);
            // Reuse needs the UP configuration entry and the module model to agree on both
            // physical ID and vendor.
            if (upModuleConfig != null && upIOObject != null && upModuleConfig.ModuleID == uIOModule.PhysicalID
                && upModuleConfig.VendorID == uIOModule.VendorID)
            {
                // Array assignment copies the reference, so this element and the existing one
                // share the same bytes.
                data_ = upIOObject.DataElement.data_;
                Size = upIOObject.DataElement.Size;
                return;
            }

            // A module with no configuration bytes leaves Size and data_ unchanged.
            if ((uIOModule.NumOfConfigByte > 0))
            {
                Size = uIOModule.NumOfConfigByte;
                data_ = new byte[Size];
                data_ = uIOModule.DefConfData.ToArray();
            }
            ClearInvalidConfig();
        }

        public override void ToPacket(Utilities.OptimusWriter writer)
        {
            // Size is reset from the config element on every write, overriding whatever was set
            // before.
            Size = up_.ConfigElement.SizeOfIOData;
            // With no data, offset 0 is recorded in place of the writer position.
            fixup_.PickupBreadcrumb(FixupTable.eSubElement.ConfigObj, (Size > 0) ? (UInt16)writer.Count : (UInt16)0);
            
            if (Size > 0)
            {
                writer.AddRange(data_.Take(Size).ToArray());

                // Odd lengths get one zero pad byte so the data ends on a word boundary: Size 5
                // writes 6 bytes.
                if (Size % 2 == 1)
                {
                    writer.Add((byte)0);
                }
            }
        }

        public override void FromPacket(Utilities.OptimusReader reader)
        {
            ClearInvalidConfig();
           
            // AddressOffset is in words, so it is doubled to give a byte position.
            reader.BaseStream.Seek((int)(up_.GetConfigElement().AddressOffset*2), SeekOrigin.Begin);
            Size = up_.ConfigElement.SizeOfIOData;
            data_ = new byte[Size];
            // Reads exactly SizeOfIOData bytes into a fresh array, replacing any shared one.
            reader.Read(data_, 0, Size);
        }

        public void SetData(int size, Utilities.OptimusReader reader)
        {
            Size = size;
            FromPacket(reader);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return base.GetHashCode();
            }
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;
            var that = obj as UPIODataElement;
            if (that == null)
                return false;
            // Compares the byte contents through ArrayCompare as well as Size, not the array
            // references.
            return Size == that.Size && Utilities.Utility.ArrayCompare(Data, that.Data);
        }
    }
}
