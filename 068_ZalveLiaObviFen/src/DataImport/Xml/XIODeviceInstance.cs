/*
 * Serializes one I/O device instance as a Device XML element and writes it back onto a model
 * instance. Scalar values go into attributes through ReadAttribute/WriteAttribute. OEM parameters,
 * I/O symbols and, for non-simple devices, the sub-device list go into child elements obtained
 * through InitElement. Export reads package, driver and name from the instance's IODevice, but
 * Import does not write those three back. Import restores only index, channel count, virtual flag,
 * order, alias and comment, and then hands the children the same resource, symbol table and
 * options.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DataImport;
namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XIODeviceInstance : XmlBase
    {
        XOemParameters _oemParameters;
        XIOSymbols _ioSymbols;
        XDeviceList _deviceList;

        public override string ElementName
        {
            get { return "Device"; }
        }

        public string PackageName
        {
            get { return ReadAttribute(() => PackageName); }
            set { WriteAttribute(() => PackageName, value); }
        }

        public string DriverName
        {
            get { return ReadAttribute(() => DriverName); }
            set { WriteAttribute(() => DriverName, value); }
        }

        public string Name
        {
            get { return ReadAttribute(() => Name); }
            set { WriteAttribute(() => Name, value); }
        }

        public int Index
        {
            get { return ReadAttribute(() => Index); }
            set { WriteAttribute(() => Index, value); }
        }

        public int NbChannels
        {
            get { return ReadAttribute(() => NbChannels); }
            set { WriteAttribute(() => NbChannels, value); }
        }

        public bool IsVirtual
        {
            get { return ReadAttribute(() => IsVirtual); }
            set { WriteAttribute(() => IsVirtual, value); }
        }
        public int Order
        {
            get { return ReadAttribute(() => Order); }
            set { WriteAttribute(() => Order, value); }
        }
        public string Alias
        {
            // Alias and Comment read as an empty string when the attribute is absent. The other
            // properties use the ReadAttribute overload without an explicit default.
            get { return ReadAttribute(() => Alias, string.Empty); }
            set { WriteAttribute(() => Alias, value); }
        }
        public string Comment
        {
            get { return ReadAttribute(() => Comment, string.Empty); }
            set { WriteAttribute(() => Comment, value); }
        }

        public virtual XOemParameters OemParameters
        {
            get { return InitElement(ref _oemParameters); }
        }

        public virtual XIOSymbols IOSymbols
        {
            get { return InitElement(ref _ioSymbols); }
        }

        public virtual XDeviceList DeviceList
        {
            get { return InitElement(ref _deviceList); }
        }

        public void Export(IIsa5IODeviceInstance deviceInstance, ExportOptions options)
        {
            //============
            // ATTRIBUTES
            //============
            PackageName = deviceInstance.IODevice.PackageName;
            DriverName = deviceInstance.IODevice.DriverName;
            Name = deviceInstance.IODevice.Name;
            Index = deviceInstance.Index;
            NbChannels = deviceInstance.NbOfChannels;
            IsVirtual = deviceInstance.Virtual;
            Order = deviceInstance.Order;
            Alias = deviceInstance.Alias;
            Comment = deviceInstance.Comment;

            //============
            // ELEMENTS
            //============
            IOSymbols.Export(deviceInstance, options);
            // A simple device gets no DeviceList element. Import applies the same test, so such a
            // device's sub-devices are never read.
            if (!deviceInstance.IODevice.IsSimple)
            {
                DeviceList.Export(deviceInstance, options);
            }
            // The OemParameters child is written only when the instance has OEM values, so a
            // device without them has no such element.
            if (deviceInstance.OemParameterValues.Count > 0)
            {
                OemParameters.Export(deviceInstance, options);
            }
        }
        public virtual void Import(Isa5Resource resource, IAcfSymbolicElementTable symbolTable, IIsa5IODeviceInstance deviceInstance, ImportOptions options)
        {
            //============
            // ATTRIBUTES
            //============
            deviceInstance.Index = Index;
            deviceInstance.NbOfChannels = NbChannels;
            deviceInstance.Virtual = IsVirtual;
            deviceInstance.Order = Order;
            deviceInstance.Alias = Alias;
            deviceInstance.Comment = Comment;

            //============
            // ELEMENTS
            //============
            IOSymbols.Import(resource, symbolTable, deviceInstance, options);
            // This tests the target model instance, not the XML. If the instance has no OEM
            // values, any OEM values in the XML are not applied.
            if (deviceInstance.OemParameterValues.Count > 0)
            {
                OemParameters.Import(deviceInstance, options);
            }
            if (!deviceInstance.IODevice.IsSimple)
            {
                DeviceList.Import(resource, symbolTable, deviceInstance, options);
            }
        }

        public bool bCreateNewDevice;
    }
}
