/*
 * Represents one UP module as three packet parts, a structure element always typed UP plus a
 * slot-based config element and data element, which IOConfig writes and reads in its file packet.
 * GetSlotID reads the slot from the config element's ModuleID, and IOConfig.AddUPModule uses it to
 * keep modules in slot order. Through IConfigDataAccessor it reads and writes the data element's
 * raw bytes and its invalid-config fields by fixed name keys, and SetConfigItemValue reports 0
 * when a value is stored and 1 when a name or value type is not recognised.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using System.Xml.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using SELDALOR.DataAccessor;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    [TypeConverter( typeof( ExpandableObjectConverter ) )]
    public class IOObjectUP : IOObject, IConfigDataAccessor
    {
        private IOObjectStructureElement objectStructureElement_;
        private UPIOConfigElement configElement_;
        private UPIODataElement dataElement_;

        #region Constructors
        /// <summary>
        /// Uses slot 0 and no module, which gives XML deserialization an object it can fill in.
        /// </summary>
        public IOObjectUP()
        {
            ushort slot = 0;//Default to 0.
            // The structure element is bound to this object's FixupTable, the same table
            // IOConfig.ToPacket clears and Fixup applies.
            objectStructureElement_ = new IOObjectStructureElement( this.FixupTable, IOObjectStructureElement.eIOType.UP, (ushort)0 );
            configElement_ = new UPIOConfigElement( this, slot, null );
            dataElement_ = new UPIODataElement( this, slot, null );
        }

        /// <summary>
        /// The slot and module go only to the config and data elements; the structure element
        /// always starts with index 0.
        /// </summary>
        public IOObjectUP( ushort slot, IUPModule upModule  )
        {
            objectStructureElement_ = new IOObjectStructureElement( this.FixupTable, IOObjectStructureElement.eIOType.UP, (ushort)0 );
            configElement_ = new UPIOConfigElement( this, slot, upModule );
            dataElement_ = new UPIODataElement( this, (int)slot, upModule );
        }
        #endregion // Constructors

        #region Properties

        [TypeConverter( typeof( ExpandableObjectConverter ) )]
        public IOObjectStructureElement StructElement
        {
            get { return objectStructureElement_; }
            set { objectStructureElement_ = value; }
        }

        [TypeConverter( typeof( ExpandableObjectConverter ) )]
        public UPIOConfigElement ConfigElement
        {
            get { return configElement_; }
            set { configElement_ = value; }
        }

        [TypeConverter( typeof( ExpandableObjectConverter ) )]
        public UPIODataElement DataElement
        {
            get { return dataElement_; }
            set { dataElement_ = value; }
        }

        #endregion // Properties

        #region Virtual methods

        /// <summary>
        /// Each element rebuilds its links after XML load: the structure element to this object's
        /// fixup table, and the config and data elements to this object.
        /// </summary>
        public override void PostXmlDeserialization()
        {
            StructElement.PostXmlDeserialization( FixupTable );
            ConfigElement.PostXmlDeserialization( this );
            DataElement.PostXmlDeserialization( this );
        }

        #endregion // Virtual methods

        #region Overridden functions

        /// <summary>
        /// Property changes are ignored for UP objects.
        /// </summary>
        public override void OnPropertyValueChanged( object o, PropertyValueChangedEventArgs e )
        {
            return;
        }

        public override void Initialize( XElement xel )
        {
            return;
        }

        public override void Initialize()
        {
            return;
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
        public override void SetObjectStructureElement( IOObjectStructureElement p )
        {
            // Copies only the index and the type into a new element tied to this object's
            // FixupTable, so the parsed element's own table is left behind.
            IOObjectStructureElement newStruct = new IOObjectStructureElement( this.FixupTable );
            newStruct.ConfigurationStructureIndex = p.ConfigurationStructureIndex;
            newStruct.IOObjectType = p.IOObjectType;
            objectStructureElement_ = newStruct;
        }
        public override void SetConfigElement( PacketElement p )
        {
            // The as cast stores null when given any other element type.
            configElement_ = p as UPIOConfigElement;
        }
        public override void SetDataElement( PacketElement p )
        {
            dataElement_ = p as UPIODataElement;
        }
        #endregion // Overridden functions

        #region Hashcode, and equality

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override bool Equals( object obj )
        {
            if ( this == obj )
            {
                return true;
            }
            IOObjectUP upObj = obj as IOObjectUP;
            if ( upObj == null )
            {
                return false;
            }

            // Short-circuits in order: structure, config, then data element.
            bool isEqual = (
                    StructElement.Equals( upObj.StructElement ) &&
                    ConfigElement.Equals( upObj.ConfigElement ) &&
                    DataElement.Equals( upObj.DataElement )
                    );

            return ( isEqual );
        }

        #endregion


        #region IConfigDataAccessor Members

        /// <summary>
        /// Returns the data element's value for a recognised key, or null for any other name. The
        /// first key uses == and the rest use ordinal Equals, which compare strings the same way.
        /// </summary>
        public object GetConfigItemValue( string name )
        {
            if ( name == "7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED" )
            {
                return dataElement_.Data;
            }
            else if ( name.Equals( "18AB50B2-F169-4B46-806D-230BE6B9EB9C", StringComparison.Ordinal ) )
            {
                return dataElement_.IsInvalidConfigData;
            }
            else if ( name.Equals( "A15A48B9-90F4-4A80-807B-B8C8F1846578", StringComparison.Ordinal ) )
            {
                return dataElement_.InvalidConfigDataString;
            }
            else if ( name.Equals( "3685DD20-D10E-4D45-B167-5548439A188A", StringComparison.Ordinal ) )
            {
                return dataElement_.InvalidGenericConfigRadioIndex;
            }
            else if ( name.Equals( "A2C3D0AB-C903-42B8-BCFF-EFB3FEB6D04D", StringComparison.Ordinal ) )
            {
                return dataElement_.ValidGenericConfigRadioIndex;
            }
            return null;
        }

        /// <summary>
        /// Only the raw data key has a declared type; every other name gives null.
        /// </summary>
        public Type GetConfigItemType( string name )
        {
            if ( name == "7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED" )
            {
                return typeof( byte[] );
            }
            return null;
        }

        public void ClearInvalidConfigDataForGenericModule()
        {
            UPIODataElement upDataElement = GetDataElement() as UPIODataElement;
            if ( upDataElement != null )
            {
                upDataElement.ClearInvalidConfig();
            }
        }

        public int SetConfigItemValue( string name, object newData )
        {
            int retval = 0;
            // Requires the exact runtime type byte[], so a derived or boxed value of any other
            // type falls through and returns 1.
            if ( name == "7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED" && newData.GetType() == typeof( byte[] ) )
            {
                byte[] data = newData as byte[];
                if ( data != null )
                {
                    UPIODataElement upBase = GetDataElement() as UPIODataElement;
                    // Size is set from the array length before Data, so both describe the same
                    // bytes.
                    upBase.Size = data.Length;
                    upBase.Data = data;
                    upBase.ValidGenericConfigRadioIndex = dataElement_.ValidGenericConfigRadioIndex;
                }
                else
                    retval = 2;
            }
            else if ( name.Equals( "18AB50B2-F169-4B46-806D-230BE6B9EB9C", StringComparison.Ordinal ) && newData is bool )
            {
                bool isInvalidConfigData = (bool)newData;
                DataElement.IsInvalidConfigData = isInvalidConfigData;
            }
            else if ( name.Equals( "A15A48B9-90F4-4A80-807B-B8C8F1846578", StringComparison.Ordinal ) && newData is string )
            {
                string invalidConfigDataString = newData as string;
                DataElement.InvalidConfigDataString = invalidConfigDataString;
            }
            else if ( name.Equals( "3685DD20-D10E-4D45-B167-5548439A188A", StringComparison.Ordinal ) && newData is Nullable<int> )
            {
                Nullable<int> invalidIndex = (Nullable<int>)newData;
                DataElement.InvalidGenericConfigRadioIndex = invalidIndex;
            }
            else if ( name.Equals( "A2C3D0AB-C903-42B8-BCFF-EFB3FEB6D04D", StringComparison.Ordinal ) && newData is Nullable<int> )
            {
                Nullable<int> invalidIndex = (Nullable<int>)newData;
                DataElement.ValidGenericConfigRadioIndex = invalidIndex;
            }
            else
            {
                retval = 1;
            }
            return retval;
        }

        /// <summary>
        /// Lists only the raw data key, at index 0, even though GetConfigItemValue also answers the
        /// other keys.
        /// </summary>
        public SortedList<int, string> GetConfigItemNameList()
        {
            SortedList<int, string> nameList;
            nameList = new SortedList<int, string>();

            int index = 0;
            nameList.Add( index, "7DD0EB59-6620-4c2e-8BE3-29B3BBE332ED" );       
            return nameList;
        }

        public string ConfigObjectName
        {
            get
            {
                // Gives the namespace-qualified type name, ending in IOObjectUP.
                return this.GetType().ToString();
            }
        }

        #endregion

        public override int GetSlotID()
        {
            // Keeps only the low four bits of ModuleID, which for a UP module hold slot + 1. For
            // example, a ModuleID built for slot 2 gives 3.
            return ( configElement_.ModuleID & 0x0F );
        }
    }
}
