/*
 * Edits the first writable DSI parameter of a module for a port test view. The constructor picks
 * that parameter and polls it every 5 seconds, reporting only changes, so device-side edits
 * refresh ParamValue. Setting ParamValue stores the text locally, then writes it to the device,
 * and restores the device value if the write fails. A module with no writable parameter leaves
 * m_parItem null, ParamName null and writes ignored.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SELDALOR.DeviceManager.Pages.ViewModel
{
    public class DsiPortTestEdit : IStdDrvPortTestEdit, INotifyPropertyChanged
    {
        #region IStdDrvPortTestEdit Members

        public string PortDesc { get; private set; }
        public string ParamName { get; private set; }
        /// <summary>
        /// The setter stores the new text before the write finishes, so the view shows it until
        /// WriteValue finishes.
        /// </summary>
        public string ParamValue 
        {
            get 
            {
                return m_parValue;
            }
            set
            {
                m_parValue = value;
                WriteValue(value);
            }
        }

        /// <summary>
        /// This method is async void, so the setter returns before the write completes. On failure
        /// the field is reset from the parameter's current internal value, and a change
        /// notification makes the view drop the rejected text.
        /// </summary>
        private async void WriteValue(string value)
        {
            if (m_parItem.IsNull())
            {
                return;
            }

            Result result = await DataExtensions.WriteAsync(m_parItem.InternalValue, value);

            if (result.IsSuccess() == false)
            {
                m_parValue = m_parItem.InternalValue.Data.String;
                OnPropertyChanged("ParamValue");
            }
        }

        #endregion

        public DsiPortTestEdit(IModule module)
        {            
            PortDesc = module.Data.GetValue<LORLEVEX.Model.DSI.DeviceInfo.IDsiDeviceInfoClass>().DeviceDescription;
            var parameters = module.Data.GetValue<LORLEVEX.Model.DSI.Parameters.IDsiParametersClass>();
            // Breaks at the first parameter whose descriptor is not read-only; any later writable
            // parameters are never shown.
            foreach (var item in parameters.Items)
            {
                if(item.Value.Descriptor.Data.Value.ReadOnly == false)
                {
                    m_parItem = item.Value;
                    ParamName = item.Value.Name.Data.String;
                    m_updater = SingleUpdater.Create(m_parItem.InternalValue, TimeSpan.FromSeconds(5), ParameterValueChanged);
                    // OnlyChanged makes ParameterValueChanged fire only when the polled value
                    // differs, not on every 5-second read.
                    m_updater.CallbackData = CallbackData.OnlyChanged;
                    m_parValue = m_parItem.InternalValue.Data.String;
                    break;
                }
            }
        }

        private void ParameterValueChanged(Datum<DsiInternalValue> obj)
        {  
            m_parValue = obj.String;
            OnPropertyChanged("ParamValue");
        }

        #region IStdDrvPortTestEdit Members

        SingleUpdater m_updater;
        IDsiParameterItem m_parItem;
        private string m_parValue;

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string property)
        {
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler.IsNotNull())
            {
                handler(this, new PropertyChangedEventArgs(property));
            }
        }

        #endregion

        #endregion
    }
}
