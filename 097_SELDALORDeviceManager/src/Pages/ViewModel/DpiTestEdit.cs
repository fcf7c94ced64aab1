/*
 * Builds editable test rows for a node's ports: DpiTestEditVm casts the node to IDpiNode and wraps
 * each port in a DpiPortTestEdit. Each row picks the first parameter of the port's default module
 * whose descriptor has the MatchesReference flag, reads its current value, and registers a
 * SingleUpdater callback so device-side changes refresh the shown value. Setting ParamValue stores
 * the text at once and writes it asynchronously. A failed write restores the parameter's value and
 * raises PropertyChanged.
 */
namespace SELDALOR.DeviceManager.Pages.ViewModel
{
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DPI.Parameters;
    using LORLEVEX.Utilities;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    public class DpiTestEditVm
    {
        private LORLEVEX.Model.DPI.Node.IDpiNode m_node;
        private List<IStdDrvPortTestEdit> m_ports;

        public IList<IStdDrvPortTestEdit> Ports
        {
            get { return m_ports; }
        }

        public DpiTestEditVm(INode node)
        {
            // The direct cast throws InvalidCastException when the node is not an IDpiNode.
            m_node = (LORLEVEX.Model.DPI.Node.IDpiNode) node;
            m_ports = new List<IStdDrvPortTestEdit>();
            // One row per port, in the order the node's Ports collection enumerates; only each
            // pair's Value is used.
            foreach (var portPair in m_node.Ports)
            {
                m_ports.Add(new DpiPortTestEdit(portPair.Value));
            }
        }

        protected void OnPropertyChanged(string property)
        {

            var handler = PropertyChanged;
            if (handler != null) { handler(this, new PropertyChangedEventArgs(property)); }
        }
        
        public event PropertyChangedEventHandler PropertyChanged;
    }

    public class DpiPortTestEdit : IStdDrvPortTestEdit
    {
        private SingleUpdater m_updater;
        private LORLEVEX.Model.DPI.Parameters.IDpiParameterItem m_parItem;
        private string m_parValue;
        public string PortDesc { get; private set; }
        public string ParamName { get; private set; }
        public string ParamValue
        {
            get
            {
                return m_parValue;
            }
            set
            {
                m_parValue = value;
                // The write is started but not awaited, so the setter returns before the device
                // accepts or rejects the value.
                WriteValue(value);
            }
        }

        async private void WriteValue(string value)
        {
            // With no matching parameter found in the constructor, the typed text stays in
            // m_parValue but nothing is written.
            if (m_parItem == null) { return; }
            var result = await DataExtensions.WriteAsync(m_parItem.InternalValue, value);
            if (!result.IsSuccess())
            {
                // On failure the field reverts to the parameter's current internal value, and
                // PropertyChanged makes bound views drop the rejected text.
                m_parValue = m_parItem.InternalValue.Data.String;
                OnPropertyChanged("ParamValue");
            }
        }

        public DpiPortTestEdit(LORLEVEX.Model.DPI.IDpiPort dpiPort)
        {
            PortDesc = dpiPort.DefaultModule.DeviceInfo.DeviceDescription;
            var parametersClass = dpiPort.DefaultModule.Parameters;
            foreach (var item in parametersClass.Items)
            {
                // The loop breaks at the first match, so later matching parameters are ignored; if
                // none match, ParamName and m_updater stay null and ParamValue starts null.
                if (item.Value.Descriptor.HasFlag(LORLEVEX.Model.DPI.BasicParameters.DpiParameterDescriptor.MatchesReference))
                {
                    m_parItem =  item.Value;
                    ParamName = item.Value.Name.Data.String;
                    // Keeping the updater in a field holds it for the row's lifetime; the callback
                    // is ParameterValueChanged.
                    m_updater = SingleUpdater.Create(m_parItem.InternalValue, TimeSpan.FromSeconds(5), ParameterValueChanged);
                    m_updater.CallbackData = CallbackData.OnlyChanged;
                    m_parValue = m_parItem.InternalValue.Data.String;
                    break;
                }
            }
        }

        private void ParameterValueChanged(LORLEVEX.Utilities.Datum<LORLEVEX.Model.DPI.BasicParameters.DpiParameterData> obj)
        {
            // The field is set directly, bypassing the ParamValue setter, so a value coming from
            // the device is not written back.
            m_parValue = obj.String;
            OnPropertyChanged("ParamValue");
        }

        protected void OnPropertyChanged(string property)
        {

            var handler = PropertyChanged;
            if (handler != null) { handler(this, new PropertyChangedEventArgs(property)); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    
}
