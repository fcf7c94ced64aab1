using System;
using System.ComponentModel;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
  /// <summary>
  /// Object Structure tells the device IO about the configuration structure.
  /// </summary>
  [Serializable]
  public class IOObjectStructureElement : PacketElement
  {
    /// <summary>
    /// Numeric values are written to the packet as the UInt16 IOObjectType, so they must match what
    /// the device expects; value 3 is not defined here.
    /// </summary>
    public enum eIOType
    {
      Embedded = 0,
      Expansion = 1,
      UP = 2,
      ExpansionPowerSupply = 4,
      ExpansionTerminator = 5,

    }
    /// <summary>
    /// Default Constructor
    /// </summary>
    public IOObjectStructureElement()
      : base(new FixupTable())
    {

    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="fixup"></param>
    public IOObjectStructureElement(FixupTable fixup)
      : base(fixup)
    {

    }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="fixup"></param>
    /// <param name="type"></param>
    /// <param name="configurationStructureIndex"></param>
    public IOObjectStructureElement(FixupTable fixup, eIOType type, UInt16 configurationStructureIndex = 0)
      : base(fixup)
    {
      // Stored as the raw UInt16 so FromPacket can hold type codes that are not members of
      // eIOType.
      this.IOObjectType = (UInt16)type;
      this.ConfigurationStructureIndex = configurationStructureIndex;
    }



    /// <summary>
    /// The fixup table is not restored by XML deserialization, so it has to be supplied again here
    /// before ToPacket is called.
    /// </summary>
    public void PostXmlDeserialization(FixupTable fixup)
    {
      this.fixup_ = fixup;
    }

    public override int GetHashCode()
    {
      // A constant hash keeps GetHashCode consistent with Equals, which compares a mutable
      // property; every element falls into the same hash bucket.
      return 0;
    }

    public override bool Equals(object obj)
    {
      if (this == obj)
      {
        return true;
      }
      IOObjectStructureElement p = obj as IOObjectStructureElement;

      if (p == null)
      {
        return false;
      }


      // Only the IO type is compared; two elements with different ConfigurationStructureIndex
      // values count as equal.
      return this.IOObjectType == p.IOObjectType;

    }

    #region Properties
    /// <summary>
    /// IOObjectStructureElement Size.
    /// Constant: 4
    /// </summary>
    [ReadOnly(true)]
    public int Size
    {
      get
      {
        // Matches the packed layout: two UInt16 fields, IOObjectType then
        // ConfigurationStructureIndex.
        return 4;
      }
      set
      {
        // Setter placeholder to allow instantiation of the IOObjectStructureElement
        // from an XmlSerializer XmlSerializationReader derived class
      }
    }


    #endregion Properties

    /// <summary>
    /// Unpack the element from the packet binary.
    /// </summary>
    public override void FromPacket(OptimusReader reader)
    {
      // Read order must match the write order in ToPacket.
      this.IOObjectType = reader.ReadUInt16();
      this.ConfigurationStructureIndex = reader.ReadUInt16();
    }

    /// <summary>
    /// Binary representation that goes into the complete packet.
    /// </summary>
    public override void ToPacket(OptimusWriter writer)
    {
      writer.Add(this.IOObjectType);
      // Records the writer offset of ConfigurationStructureIndex before it is written, so the
      // fixup pass can patch that index in place later.
      fixup_.DropBreadcrumb(FixupTable.eSubElement.StructureObj, (ushort)writer.Count);
      writer.Add(this.ConfigurationStructureIndex);

    }




    /// <summary>
    /// IO Type.
    /// </summary>
    public UInt16 IOObjectType { get; set; }

    /// <summary>
    /// Configuration Structure Index 
    /// </summary>
    public UInt16 ConfigurationStructureIndex { get; set; }


  }
}
