/*
 * Represents one expansion I/O module as three packet parts, all bound to this object's
 * FixupTable: a structure element, an ExpansionIOConfigElement and an ExpansionIODataElement. It
 * builds the parts from a configuration dictionary keyed by the ConfigKey constants, or from
 * all-zero defaults. It rebinds them after XML deserialization and turns them back into such a
 * dictionary through GetConfigData. Through IConfigDataAccessor it also lets callers read and
 * write selected items by string key, mostly on the data element. Replacing the data rebuilds the
 * data element and updates SizeOfIOData on the config element, so the two keep the same word
 * count.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.Serialization;
using SELDALOR.DataAccessor;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    [XmlInclude(typeof(PowerSupplyObjectExpansion))]
    public class IOObjectExpansion : IOObject, IConfigDataAccessor
    {
        /// <summary>
        /// Dictionary keys used by GetEmptyConfigData, GetConfigData and SetConfigItemValue; the
        /// element constructors read values under the same names.
        /// </summary>
        public const String ConfigKeyModuleID = "ModuleID";
        public const String ConfigKeyNumberOfOutputChannels = "NumberOfOutputChannels";
        public const String ConfigKeyNumberOfInputChannels = "NumberOfInputChannels";
        public const String ConfigKeySizeOfIOData = "SizeOfIOData";
        public const String ConfigKeyIsOptionalModule = "IsOptionalModule";
        public const String ConfigKeyVendorID = "VendorID";
        public const String ConfigKeyProductType = "ProductType";
        public const String ConfigKeyProductCode = "ProductCode";
        public const String ConfigKeySeriesRev = "SeriesRev";
        public const String ConfigKeyData = "Data";

        private IOObjectStructureElement objectStructureElement_;
        private ExpansionIOConfigElement configElement_;
        private ExpansionIODataElement dataElement_;

        public IOObjectExpansion()
        {
            // In the default dictionary every field is 0, false or empty, so ModuleID and the data
            // size start at 0 and the data element starts empty.
            IDictionary<string, object> configData = GetEmptyConfigData();
            objectStructureElement_ = new IOObjectStructureElement(FixupTable, IOObjectStructureElement.eIOType.Expansion, 0 );
            // Building the config element also runs its scan-priority lookup through the IO module
            // keeper service.
            configElement_ = new ExpansionIOConfigElement(this, configData);
            dataElement_ = new ExpansionIODataElement(this, configData);
        }

        public IOObjectExpansion(IDictionary<string, object> configData)
        {
            objectStructureElement_ = new IOObjectStructureElement(FixupTable, IOObjectStructureElement.eIOType.Expansion, 0 );
            configElement_ = new ExpansionIOConfigElement(this, configData);
            dataElement_ = new ExpansionIODataElement(this, configData);
        }

        // This is a workaround for XmlSerializer bug in dot net
        public override void PostXmlDeserialization()
        {
            // Each part gets its owner link or fixup table back; parts missing from the XML are
            // skipped.
            if (configElement_ != null)
                configElement_.PostXmlDeserialization(this);

            if (dataElement_ != null)
                dataElement_.PostXmlDeserialization(this);

            if (objectStructureElement_ != null)
                objectStructureElement_.PostXmlDeserialization(FixupTable);
        }
      
        public IOObjectStructureElement StructElement
        {
            get { return objectStructureElement_; }
            set { objectStructureElement_ = value; }
        }
        public ExpansionIOConfigElement ConfigElement
        {
            get { return configElement_; }
            set { configElement_ = value; }
        }

        public ExpansionIODataElement DataElement
        {
            get { return dataElement_; }
            set { dataElement_ = value; }
        }

        public override void OnPropertyValueChanged(object o, System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
            throw new NotImplementedException();
        }

        public override void Initialize()
        {
            throw new NotImplementedException();
        }

        public override void Initialize(XElement xel)
        {
            throw new NotImplementedException();
        }

        public override IOObjectStructureElement GetObjectStructureElement()
        {
            return objectStructureElement_;
        }

        public override PacketElement GetConfigElement()
        {
            return configElement_;
        }

        public override PacketElement GetDataElement()
        {
            return dataElement_;
        }

        /// <summary>
        /// Copies only the index and the I/O type into a new element bound to this object's
        /// FixupTable, so breadcrumbs go to this table rather than to the one p uses.
        /// </summary>
        public override void SetObjectStructureElement(IOObjectStructureElement p)
        {
            IOObjectStructureElement newStruct = new IOObjectStructureElement(FixupTable);
            newStruct.ConfigurationStructureIndex = p.ConfigurationStructureIndex;
            newStruct.IOObjectType = p.IOObjectType;

            objectStructureElement_ = newStruct;
        }

        /// <summary>
        /// Because of the as cast, a PacketElement of another type is stored as null.
        /// </summary>
        public override void SetConfigElement(PacketElement p)
        {
            configElement_ = p as ExpansionIOConfigElement;
        }

        public override void SetDataElement(PacketElement p)
        {
            dataElement_ = p as ExpansionIODataElement;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override Boolean Equals(Object obj)
        {
            if (this == obj)
                return true;
            IOObjectExpansion other = obj as IOObjectExpansion;
            if (other == null)
                return false;
            // Delegates to each part's Equals, so for the config element only the module identity
            // fields and ModuleID count.
            return this.StructElement.Equals(other.StructElement) && this.ConfigElement.Equals(other.ConfigElement)
                    && this.DataElement.Equals(other.DataElement);
        }

        public override int GetSlotID()
        {
            // The slot ID is the low five bits of ModuleID; for ModuleID 0x0023 this gives 3.
            return configElement_.ModuleID & 0x1F; 
        }

        protected IDictionary<string, object> GetEmptyConfigData()
        {
            Dictionary<string, object> configData = new Dictionary<string, object>();
            configData.Add(IOObjectExpansion.ConfigKeyModuleID, (UInt16) 0 );
            configData.Add(IOObjectExpansion.ConfigKeyNumberOfOutputChannels, (byte) 0 );
            configData.Add(IOObjectExpansion.ConfigKeyNumberOfInputChannels, (byte) 0 );
            configData.Add(IOObjectExpansion.ConfigKeySizeOfIOData, (UInt16) 0 );
            configData.Add(IOObjectExpansion.ConfigKeyIsOptionalModule, false);
            configData.Add(IOObjectExpansion.ConfigKeyVendorID, (UInt16) 0);
            configData.Add(IOObjectExpansion.ConfigKeyProductType, (UInt16) 0);
            configData.Add(IOObjectExpansion.ConfigKeyProductCode, (UInt16) 0);
            configData.Add(IOObjectExpansion.ConfigKeySeriesRev, (UInt16) 0);
            configData.Add(IOObjectExpansion.ConfigKeyData, new byte[0]);

            return configData;
        }

        /// <summary>
        /// Values come from the current elements; Data is the data element's own array, not a copy.
        /// </summary>
        public IDictionary<string, object> GetConfigData()
        {
            Dictionary<string, object> configData = new Dictionary<string, object>();
            configData.Add(IOObjectExpansion.ConfigKeyModuleID, this.ConfigElement.ModuleID);
            configData.Add(IOObjectExpansion.ConfigKeyNumberOfOutputChannels, this.ConfigElement.NumberOfOutputChannels);
            configData.Add(IOObjectExpansion.ConfigKeyNumberOfInputChannels, this.ConfigElement.NumberOfInputChannels);
            configData.Add(IOObjectExpansion.ConfigKeySizeOfIOData, this.ConfigElement.SizeOfIOData);
            configData.Add(IOObjectExpansion.ConfigKeyIsOptionalModule, this.ConfigElement.IsOptionalModule);
            configData.Add(IOObjectExpansion.ConfigKeyVendorID, this.ConfigElement.VendorID);
            configData.Add(IOObjectExpansion.ConfigKeyProductType, this.ConfigElement.ProductType);
            configData.Add(IOObjectExpansion.ConfigKeyProductCode, this.ConfigElement.ProductCode);
            configData.Add(IOObjectExpansion.ConfigKeySeriesRev, this.ConfigElement.SeriesRev);
            configData.Add(IOObjectExpansion.ConfigKeyData, this.DataElement.Data);

            return configData;
        }

        /// <summary>
        /// Accepts the identifiers returned by GetConfigItemNameList plus the IsOptionalModule
        /// name; any other key gives null.
        /// </summary>
        public object GetConfigItemValue(string name)
        {
            if (name == "7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED")      // GuidData
                return dataElement_.Data;

            else if (name == "18AB50B2-F169-4B46-806D-230BE6B9EB9C")  // GuidDataIsInvalidConfigData                
                return dataElement_.IsInvalidConfigData;

            else if (name == "A15A48B9-90F4-4A80-807B-B8C8F1846578")  // GuidDataInvalidConfigDataString                
                return dataElement_.InvalidConfigDataString;

            else if (name == "3685DD20-D10E-4D45-B167-5548439A188A")  // GuidDataInvalidGenericConfigRadioIndex                                                
                return dataElement_.InvalidGenericConfigRadioIndex;

            else if (name == "A2C3D0AB-C903-42B8-BCFF-EFB3FEB6D04D")  // GuidDataValidGenericConfigRadioIndex                
                return dataElement_.ValidGenericConfigRadioIndex;

            else if (name == IOObjectExpansion.ConfigKeyIsOptionalModule)
                return this.ConfigElement.IsOptionalModule;

            return null;
        }

        public int SetConfigItemValue(string name, object newData)
        {
            // Result codes are 0 for success, 1 for an unknown key or a known key given a value of
            // the wrong type, and 2 for the data key with no usable array.
            int rets = 0;

            if (name == "7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED" && newData.GetType() == typeof(byte[]))       // GuidData
            {
                byte[] newInputData = newData as byte[];

                if( newInputData != null )
                {
                    // Only the size and data keys are needed, because ExpansionIODataElement reads
                    // nothing else. The size is in words, so a 6-byte array gives 3 and an odd
                    // 5-byte array gives 2.
                    Dictionary<string, object> configData = new Dictionary<string, object>();
                    configData.Add(IOObjectExpansion.ConfigKeySizeOfIOData, newInputData.Length/2 );
                    configData.Add(IOObjectExpansion.ConfigKeyData, newInputData);

                    // Preserve the ValidGenericConfigRadioIndex property using a temporary
                    int? validGenericConfigRadioIndex = dataElement_.ValidGenericConfigRadioIndex;

                    // The new element's constructor clears the invalid-configuration flags, so
                    // only the valid radio index is carried over.
                    ExpansionIODataElement newDataElement = new ExpansionIODataElement(this, configData);

                    // Restore the ValidGenericConfigRadioIndex property
                    newDataElement.ValidGenericConfigRadioIndex = validGenericConfigRadioIndex;

                    SetDataElement(newDataElement);

                    // Keeps SizeOfIOData in step with the new data, so the data element's ToPacket
                    // and FromPacket use the new word count.
                    ConfigElement.SizeOfIOData = (UInt16)(newInputData.Length / 2);
                }
                else
                {
                    rets = 2;  // valid name, invalid new data
                }
            }
            else if (name == "18AB50B2-F169-4B46-806D-230BE6B9EB9C" && newData is bool )  // GuidDataIsInvalidConfigData                
            {
                Boolean newInputData = (Boolean)newData;
                dataElement_.IsInvalidConfigData = newInputData;
            }

            else if (name == "A15A48B9-90F4-4A80-807B-B8C8F1846578" && newData is String)  // GuidDataInvalidConfigDataString                
            {
                String newInputData = newData as String;
                dataElement_.InvalidConfigDataString = newInputData;
            }

            else if (name == "3685DD20-D10E-4D45-B167-5548439A188A" && newData is int?)    // GuidDataInvalidGenericConfigRadioIndex                                                
            {
                // A null value fails the is test above, so this key cannot be set to null and
                // returns 1 instead.
                int? newInputData = (int?)newData;
                dataElement_.InvalidGenericConfigRadioIndex = newInputData;
            }

            else if (name == "A2C3D0AB-C903-42B8-BCFF-EFB3FEB6D04D" && newData is int?)    // GuidDataValidGenericConfigRadioIndex                                                
            {
                int? newInputData = (int?)newData;
                dataElement_.ValidGenericConfigRadioIndex = newInputData;
            }
            else if (name == IOObjectExpansion.ConfigKeyIsOptionalModule && newData is bool)
            {
                // IsOptionalModule is accepted here and in GetConfigItemValue. It is not listed by
                // GetConfigItemNameList, and GetConfigItemType returns null for it.
                this.ConfigElement.IsOptionalModule = (bool)newData;
            }
            else
            {
                rets = 1; // invalid name
            }

            return rets;
        }

        /// <summary>
        /// Keyed by index, so callers enumerate the data items in a fixed order.
        /// </summary>
        public SortedList<int, String> GetConfigItemNameList()
        {
            return new SortedList<int, String>() {
                    { 0, "7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED" },   // GuidData
                    { 1, "18AB50B2-F169-4B46-806D-230BE6B9EB9C" },    // GuidDataIsInvalidConfigData                
                    { 2, "A15A48B9-90F4-4A80-807B-B8C8F1846578" },    // GuidDataInvalidConfigDataString                                    
                    { 3, "3685DD20-D10E-4D45-B167-5548439A188A" },    // GuidDataInvalidGenericConfigRadioIndex                                                
                    { 4, "A2C3D0AB-C903-42B8-BCFF-EFB3FEB6D04D" },    // GuidDataValidGenericConfigRadioIndex                                    
                       };
        }

        public string ConfigObjectName
        {
            // Uses the full runtime type name, so subclasses report their own name.
            get { return GetType().ToString(); }
        }

        public Type GetConfigItemType(string name)
        {
            if( name == "7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED" )      // GuidData
                return typeof(byte[]);

            else if (name == "18AB50B2-F169-4B46-806D-230BE6B9EB9C")  // GuidDataIsInvalidConfigData                
                return typeof(Boolean);

            else if (name == "A15A48B9-90F4-4A80-807B-B8C8F1846578")  // GuidDataInvalidConfigDataString                
                return typeof(String);

            else if (name == "3685DD20-D10E-4D45-B167-5548439A188A")  // GuidDataInvalidGenericConfigRadioIndex                                                
                return typeof(int?);

            else if (name == "A2C3D0AB-C903-42B8-BCFF-EFB3FEB6D04D")  // GuidDataValidGenericConfigRadioIndex                
                return typeof(int?);

            // Unknown keys give null.
            return null;
        }
    }
}
