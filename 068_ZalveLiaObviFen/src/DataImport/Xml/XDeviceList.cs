/*
 * Maps the sub-devices of a complex I/O device instance to and from a DeviceList XML element.
 * Export walks the instance's simple device references, skips any whose referenced instance is
 * null, and appends one XSubDevice per remaining reference, passing along the reference's Order.
 * Import walks the same references and pairs each one with the XSubDevice whose
 * SimpleOfComplexOrder equals that Order, so the order value is the only key linking XML entries
 * to model sub-devices.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XDeviceList : XmlBase
    {
        XmlCollection<XSubDevice> _collection;

        public override string ElementName
        {
            get { return "DeviceList"; }
        }

        public virtual IEnumerable<XSubDevice> Collection
        {
            get
            {
                // Built over Element on first access and cached. Export casts this property back
                // to XmlCollection<XSubDevice> to append, so an override must return that type.
                if (_collection == null)
                {
                    _collection = new XmlCollection<XSubDevice>(Element);
                }
                return _collection;
            }
        }

        public void Export(IIsa5IODeviceInstance deviceInstance, ExportOptions options)
        {
            foreach (var simpleDeviceInstancePart in deviceInstance.SimpleIoDeviceInstanceReferences)
            {
                if(simpleDeviceInstancePart.SimpleIoDeviceInstance != null)
                {
                    var simpleDeviceInstance = simpleDeviceInstancePart.SimpleIoDeviceInstance;

                    var sub = new XSubDevice();
                    sub.Export(simpleDeviceInstance, simpleDeviceInstancePart.Order, options);
                    ((XmlCollection<XSubDevice>)Collection).Add(sub);
                }
            }
        }

        public void Import(Isa5Resource resource, IAcfSymbolicElementTable symbolTable, IIsa5IODeviceInstance deviceInstance, ImportOptions options)
        {
            foreach (var deviceInstanceRef in deviceInstance.SimpleIoDeviceInstanceReferences)
            {
                var simpleDeviceInstance = deviceInstanceRef.SimpleIoDeviceInstance;
                // If several elements share an order, only the first is used. A reference with no
                // matching element is left untouched.
                var xDevice = Collection.FirstOrDefault(d => d.SimpleOfComplexOrder == deviceInstanceRef.Order);
                if (xDevice != null)
                {
                    xDevice.Import(resource, symbolTable, simpleDeviceInstance, options);
                }
            }
        }
    }
}
