/*
 * Abstract base for one IO module, which subclasses describe as a structure, a configuration and a
 * data packet element, each read and replaced through the paired Get and Set methods. Each
 * instance owns one FixupTable, and Fixup hands a writer to it.
 */
using System;
using System.ComponentModel;
using System.Xml.Linq;

using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
  /// <summary>
  /// Describes an IO module in Structure, DataValue and Configuration value pair
  /// </summary>
  [Serializable]
  [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
  public abstract class IOObject
  {
    /// <summary>
    /// Assigned only here, so FixupTable and Fixup always use the same table for the object's
    /// lifetime.
    /// </summary>
    private FixupTable fixup_ = new FixupTable();


    public IOObject()
    {

    }

    public FixupTable FixupTable
    {
      get
      {
        return fixup_;
      }
    }

    public void Fixup(OptimusWriter writer)
    {
      this.fixup_.Fixup(writer);
    }


    public abstract void OnPropertyValueChanged(object o, System.Windows.Forms.PropertyValueChangedEventArgs e);
    public abstract IOObjectStructureElement GetObjectStructureElement();
    public abstract PacketElement GetConfigElement();
    public abstract PacketElement GetDataElement();


    public abstract void SetObjectStructureElement(IOObjectStructureElement p);
    public abstract void SetConfigElement(PacketElement p);
    public abstract void SetDataElement(PacketElement p);

    public abstract void Initialize();
    public abstract void Initialize(XElement xel);
    public abstract int GetSlotID();

    public virtual void PostXmlDeserialization()
    {

    }


  }



}
