/*
 * Keeps a controller's IO configuration as an ordered list of IO objects, with the embedded object
 * first and UP modules placed by slot, and turns that list into a single CIP file packet and back.
 * FromPacket and ToPacket share one layout: three ushort counters, then every object's structure
 * element, then each object's config and data elements in list order. NumberOfUPModules is kept in
 * step with the list by AddUPModule and DeleteUPModule, and it sizes the read in FromPacket. XML
 * round trips go through PreXmlSerialization, which rebuilds the packet, and
 * PostXmlDeserialization, which drops the leading embedded placeholder and lets each object
 * rebuild its own state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System.Xml.Serialization;
using System.Linq;
using System.ComponentModel.Design.Serialization;
using System.Resources;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    [TypeVersion("9.0")]
    [XmlInclude( typeof(IOObjectUP) )]
    [XmlInclude( typeof(IOObjectExpansion) )]
    [XmlInclude( typeof(IOObjectEmbedded) )]
    public class IOConfig : CIPFile
    {

        #region Supporting functions and types


        /// <summary>
        /// Packs the IO type into bits 5 and up and slot + 1 into the low five bits, then keeps
        /// only the low byte. For example, a type value of 2 with slot 3 gives (2 &lt;&lt; 5) | 4 =
        /// 68. AddUPModule reverses the slot part with (ModuleID &amp; 0x1F) - 1.
        /// </summary>
        public static ushort GetModuleID(IOObjectStructureElement.eIOType eType, uint slot)
        {
            return (ushort)((((int)eType << 5) | ((int)(slot + 1))) & 0xFF);
        }

        /// <summary>
        /// MaximumPossible is 0 and the rates follow in order, so _125Kbps is 1 and _16Mbps is 8;
        /// ExpansionIOBaudRate stores that number as a ushort.
        /// </summary>
        public enum eExpansionIOBaudRate: int
        {
            MaximumPossible = 0,
            _125Kbps,
            _250Kbps,
            _500Kbps,
            _1Mbps,
            _2Mbps,
            _4Mbps,
            _8Mbps,
            _16Mbps
        }

        #endregion

        /// <summary>
        /// Index 0 is expected to hold the embedded object, since EmbeddedIO and
        /// OnPropertyValueChanged read that slot directly.
        /// </summary>
        private List<IOObject> ioConfigs_ = new List<IOObject>();

        #region Constructors

        /// <summary>
        /// The parameterless form also serves XML deserialization; the embedded object added here
        /// is the one PostXmlDeserialization later removes.
        /// </summary>
        public IOConfig()
            : base( 322, 0xFF, null )
        {
            NumberOfExpansionObjects = 0;
            NumberOfUPModules = 0;
            ExpansionIOBaudRate = (ushort)eExpansionIOBaudRate._16Mbps;
            ioConfigs_.Add(new IOObjectEmbedded());
        }

        public IOConfig( SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data controllerData )
            : base( 322, 0xFF, controllerData )
        {
            ControllerData = controllerData;
            NumberOfExpansionObjects = 0;
            NumberOfUPModules = 0;
            ExpansionIOBaudRate = (ushort)eExpansionIOBaudRate._16Mbps;
            ioConfigs_.Add( new IOObjectEmbedded( controllerData ) );
        }

        /// <summary>
        /// Takes the objects as given, so the caller must put the embedded object first; the UP
        /// count is derived from the list, and UniversalIO returns null when there are none.
        /// </summary>
        public IOConfig( List<IOObject> objs, SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data controllerData )
            : base( 322, 0xFF, controllerData )
        {
            ioConfigs_.AddRange( objs );
            if ( UniversalIO == null )
            {
                NumberOfUPModules = 0;
            }
            else
            {
                NumberOfUPModules = (ushort) UniversalIO.Count;
            }
            NumberOfExpansionObjects = 0;
        }

        #endregion // Constructors

        #region Compound properties

        [ReadOnly(true)]
        public ushort NumberOfExpansionObjects { get; set; }
        [ReadOnly( true )]
        public ushort NumberOfUPModules { get; set; }

        public ushort ExpansionIOBaudRate { get; set; }

        [TypeConverter (typeof (ExpandableObjectConverter))]
        public IOObjectEmbedded EmbeddedIO
        {
            // Yields null if index 0 holds some other type, and throws if the list is empty.
            get { return ioConfigs_[0] as IOObjectEmbedded; }
        }

        [XmlElement( typeof( IOObjectEmbedded ) )]
        [XmlElement( typeof( IOObjectExpansion ) )]
        [XmlElement( typeof( IOObjectUP ) )]
        public List<IOObject> IOObjects
        {
            get { return ioConfigs_; }
            set { ioConfigs_ = value; }
        }

        [TypeConverter( typeof( ExpandableObjectConverter ) )]
        public GenericCollectionTypeDescriptor<IOObject> UniversalIO
        {
            get
            {
                // Filters on the type stored in each structure element, not on the CLR type, and
                // keeps list order.
                IEnumerable<IOObject> upObjs = from el in ioConfigs_
                                                        where el.GetObjectStructureElement().IOObjectType == (ushort)IOObjectStructureElement.eIOType.UP
                                                        select el;
                if ( upObjs.Count() > 0 )
                {
                    return new GenericCollectionTypeDescriptor<IOObject>( new List<IOObject>( upObjs ) );
                }
                return null;
            }
        }

        #endregion // Compound properties

        #region Virtual methods

        /// <summary>
        /// Runs ToPacket only for its side effects, such as setting FileSize and resetting each
        /// object's fixups; the returned bytes are discarded.
        /// </summary>
        public override void PreXmlSerialization()
        {
            base.PreXmlSerialization();
            ToPacket( null );
        }

        public override void PostXmlDeserialization()
        {
            base.PostXmlDeserialization();
            // XmlSerializer appends the read items to the list the getter returns, so the
            // constructor's embedded object sits at index 0 ahead of the deserialized one.
            ioConfigs_.Remove( ioConfigs_[0] ); // Xml serialization necessitates having this input for embedded IO!!!
            foreach ( IOObject ioObj in ioConfigs_ )
            {
                ioObj.PostXmlDeserialization();
            }
        }

        #endregion // Virtual methods

        #region Overridden functions

        /// <summary>
        /// Sends a change by its property label: filter group changes go to the embedded object at
        /// index 0, and UPModuleName changes go to the IO object that owns the edited UP config
        /// element. Any other label is ignored.
        /// </summary>
        public override void OnPropertyValueChanged(object o, System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
            if ( e.ChangedItem.Label == "NumberOfInputFilterConfigurationGroups" )
            {
                ioConfigs_[0].OnPropertyValueChanged( o, e );
            }
            else if(e.ChangedItem.Label == "UPModuleName")
            {
                (e.ChangedItem.Parent.Value as UPIOConfigElement).GetIOObject().OnPropertyValueChanged( o, e );
            }
        }

        public override IUploadDownloadInfo GetUploadDownloadInfo( eUploadDownload uploadDownloadType )
        {
            // Download gets the download GUID; every other value of the enum gets the upload
            // description.
            if ( uploadDownloadType == eUploadDownload.Download )
            {
                return new UploadDownloadInfo(
                    eUploadDownload.Download,
                    new List<Guid>
                    {
                         SuperTDBConstants.GUID_Download
                    },
                    11
                );
            }
            return new UploadDownloadInfo(
                eUploadDownload.Upload,
                new List<Guid>
                {
                     SuperTDBConstants.GUID_Upload
                },
                11
            );
        }

        public override int GetHashCode()
        {
            return 0;
        }

        public override bool Equals(object obj)
        {
            if ( this == obj )
            {
                return true;
            }

            bool isEqual = false;

            if ( base.Equals( obj ) )
            {
                IOConfig ioObj = obj as IOConfig;

                if ( ioObj != null )
                {
                    // Compares the three counters and then the lists in order with SequenceEqual,
                    // so the same modules in a different order are not equal.
                    isEqual = 
                        NumberOfExpansionObjects == ioObj.NumberOfExpansionObjects &&
                        NumberOfUPModules == ioObj.NumberOfUPModules &&
                        ExpansionIOBaudRate == ioObj.ExpansionIOBaudRate &&
                        ioConfigs_.SequenceEqual( ioObj.ioConfigs_ )
                    ;
                }
            }

            return ( isEqual );
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_IOConfig;
        }

        public override void FromPacket( ICIPServiceCommand cmd, byte[] data )
        {
            using ( MemoryStream ms = new MemoryStream( data ) )
            {
                using ( OptimusReader br = new OptimusReader( ms, SuperTDB.Instance.IsBigEndianController ) )
                {
                    NumberOfExpansionObjects = br.ReadUInt16();
                    NumberOfUPModules = br.ReadUInt16();
                    ExpansionIOBaudRate = br.ReadUInt16();
                    // For example, 0 expansion objects and 2 UP modules means 3 structure elements
                    // to read.
                    int numberOfIoObjects = 1 + NumberOfExpansionObjects + NumberOfUPModules; // 1 = Embedded IO.

                    // The existing list is replaced entirely by what the packet holds.
                    ioConfigs_.Clear();
                    for ( int i = 0; i < numberOfIoObjects; ++i )
                    {
                        IOObjectStructureElement el = new IOObjectStructureElement( new FixupTable() );
                        el.FromPacket( br );
                        IOObject ioObject = null;
                        // Only Embedded and UP types produce an object; any other type value
                        // leaves ioObject null, and the throw below aborts the load.
                        switch ( (IOObjectStructureElement.eIOType) el.IOObjectType )
                        {
                            case IOObjectStructureElement.eIOType.Embedded:
                                if ( ControllerData == null )
                                {
                                    ioObject = new IOObjectEmbedded();
                                }
                                else
                                {
                                   ioObject = new IOObjectEmbedded(ControllerData); 
                                }
                                break;
                            case IOObjectStructureElement.eIOType.UP:
                                ioObject = new IOObjectUP((ushort)0, null);
                                break;
                            default:
                                break;
                        }

                        if ( ioObject != null )
                        {
                            ioObject.SetObjectStructureElement( el );
                            ioConfigs_.Add( ioObject );
                        }
                        else
                        {
                            throw new NullReferenceException( "Bad data in offline file" );
                        }
                    }

                    // A second pass, because the packet stores all structure elements before any
                    // config or data bytes. A data element is read only when its config element
                    // reports a positive AddressOffset.
                    foreach ( IOObject ioObj in ioConfigs_ )
                    {
                        PacketElement configElement = ioObj.GetConfigElement();
                        configElement.FromPacket( br );
                        if ( configElement.AddressOffset > 0 )
                        {
                            ioObj.GetDataElement().FromPacket( br );
                        }
                    }
                }
            }
        }
        public override byte[] ToPacket( ICIPServiceCommand cmd )
        {
            OptimusWriter w = new OptimusWriter( SuperTDB.Instance.IsBigEndianController );
            w.Add( NumberOfExpansionObjects );
            w.Add( NumberOfUPModules );
            w.Add( (ushort) ExpansionIOBaudRate );
            foreach ( IOObject ioObj in ioConfigs_ )
            {
                // Each fixup table is cleared before its structure element is written, so the
                // Fixup call in the second loop starts from this pass's entries only.
                ioObj.FixupTable.Clear();
                ioObj.GetObjectStructureElement().ToPacket( w );
            }
            foreach ( IOObject ioObj in ioConfigs_ )
            {
                ioObj.GetConfigElement().ToPacket( w );
                ioObj.GetDataElement().ToPacket( w );
                ioObj.Fixup( w );
            }
            // Records the total packet length; the cast keeps only the low byte of the count.
            FileSize = (byte)w.Count;
            return w.Data.ToArray();
        }

        #endregion // Overridden functions

        #region Methods to manage IO modules

        /// <summary>
        /// Any module already at the same slot is removed first, so adding a module replaces the
        /// old one instead of making a duplicate.
        /// </summary>
        public void AddUPModule( IOObjectUP upModule )
        {
            //slot number starts from 1 in UP
            int moduleSlotNumber = ( upModule.ConfigElement.ModuleID & 0x1F )- 1;

            if ( FindModule( IOObjectStructureElement.eIOType.UP, moduleSlotNumber ) != null )
            {
                DeleteUPModule( moduleSlotNumber );
            }
            // This check comes after the delete, so an unknown module still clears the slot it
            // names but is not added.
            if ( IsUnknownModule( upModule ) )
            {
                return;
            }
            bool inserted = false;
            // Inserts before the first object whose slot (GetSlotID() - 1) is greater. For
            // example, with UP modules at slots 0 and 3, slot 2 goes in just before the slot 3
            // module; if no object has a greater slot, it is appended.
            foreach ( IOObject obj in ioConfigs_ )
            {
                if ( moduleSlotNumber < (obj.GetSlotID() - 1 ))
                {
                    ioConfigs_.Insert( ioConfigs_.IndexOf( obj ), upModule );
                    inserted = true;
                    break;
                }
            }
            if ( !inserted )
            {
                ioConfigs_.Add( upModule );
            }
            ++NumberOfUPModules;
        }

        /// <summary>
        /// A product type and product code that are both zero mark a module with no identity.
        /// </summary>
        private static bool IsUnknownModule( IOObjectUP upModule )
        {
            return upModule.ConfigElement.ProductType == 0 && upModule.ConfigElement.ProductCode == 0;
        }

        public void AddUPModule(int slot, TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.IUPModule upModule)
        {
            IOObjectUP ioObj = new IOObjectUP((ushort)slot, upModule);
            AddUPModule(ioObj);
        }

        /// <summary>
        /// Removing a slot with no module changes nothing, and the counter only drops when an
        /// object is actually removed.
        /// </summary>
        public void DeleteUPModule(int slot)
        {
            IOObject ioObj = FindModule(IOObjectStructureElement.eIOType.UP, slot);
            if (ioObj != null)
            {
                ioConfigs_.Remove(ioObj);
                --NumberOfUPModules;
            }
        }

        /// <summary>
        /// Only UP lookups are supported; any other type returns null. It matches the full ModuleID
        /// built by GetModuleID for that slot.
        /// </summary>
        public IOObject FindModule(IOObjectStructureElement.eIOType type, int slot)
        {
            if (type == IOObjectStructureElement.eIOType.UP)
            {
                foreach (IOObject obj in ioConfigs_)
                {
                    IOObjectUP tempUpModule = obj as IOObjectUP;
                    if (tempUpModule != null && tempUpModule.ConfigElement != null && tempUpModule.ConfigElement.ModuleID == GetModuleID(IOObjectStructureElement.eIOType.UP, (uint)slot))
                    {
                        return tempUpModule;
                    }
                }
            }
            return null;
        }

        #endregion // Methods to manage IO modules

    }
}
