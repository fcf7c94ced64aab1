/*
 * Holds one I/O device of a resource as a "Device" XML element with its index, channel count,
 * order and a caller-supplied order. It also has child elements for I/O symbols and OEM
 * parameters, which are obtained through InitElement on backing fields.
 */
using System;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XSubDevice : XmlBase
    {
        public override string ElementName { get { return "Device"; } }

        public Int32 Index
        {
            get { return ReadAttribute(() => Index); }
            set { WriteAttribute(() => Index, value); }
        }

        public Int32 NbChannels
        {
            get { return ReadAttribute(() => NbChannels); }
            set { WriteAttribute(() => NbChannels, value); }
        }

        public Int32 Order
        {
            get { return ReadAttribute(() => Order); }
            set { WriteAttribute(() => Order, value); }
        }

        public Int32 SimpleOfComplexOrder
        {
            get { return ReadAttribute(() => SimpleOfComplexOrder); }
            set { WriteAttribute(() => SimpleOfComplexOrder, value); }
        }

        private XOemParameters _oemParameters;
        public virtual XOemParameters OemParameters
        {
            get { return InitElement(ref _oemParameters); }
        }

        private XIOSymbols _ioSymbols;
        public virtual XIOSymbols IOSymbols
        {
            get { return InitElement(ref _ioSymbols); }
        }

        #region methods
        /// <summary>
        /// Order comes from the instance, while SimpleOfComplexOrder is the deviceOrder that the
        /// caller passes. I/O symbols are always exported. OEM parameters are exported only when
        /// the instance has values, so otherwise the OemParameters child is never accessed.
        /// </summary>
        public virtual void Export(IIsa5IODeviceInstance deviceInstance, Int32 deviceOrder, ExportOptions options)
        {
            Index = deviceInstance.Index;
            NbChannels = deviceInstance.NbOfChannels;
            Order = deviceInstance.Order;
            SimpleOfComplexOrder = deviceOrder;

            IOSymbols.Export(deviceInstance, options);
            if (deviceInstance.OemParameterValues.Count > 0)
                OemParameters.Export(deviceInstance, options);
        }

        /// <summary>
        /// Only the channel count is copied back to the instance; Index, Order and
        /// SimpleOfComplexOrder are not applied here. The OEM check looks at the instance's
        /// existing values, not at this element, and symbols are imported before OEM parameters.
        /// </summary>
        public void Import(Isa5Resource resource, IAcfSymbolicElementTable symbolTable, IIsa5IODeviceInstance deviceInstance, ImportOptions options)
        {
            deviceInstance.NbOfChannels = NbChannels;
            
            IOSymbols.Import(resource, symbolTable, deviceInstance, options);
            if (deviceInstance.OemParameterValues.Count > 0)
                OemParameters.Import(deviceInstance, options);
        }
        #endregion
    }
}
