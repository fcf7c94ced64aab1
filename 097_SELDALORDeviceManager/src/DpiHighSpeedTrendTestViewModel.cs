/*
 * Adapts the presentation model for binding by turning its values into strings and passing on its
 * change notifications. Selecting a port sends the port to the model and announces the static
 * trend properties again. While updates run, the model's polling notifications are mapped to this
 * class's property names. StartUpdates subscribes and then starts polling, and StopUpdates
 * unsubscribes and then stops it.
 */
using LORLEVEX.Utilities.WPF;
using System.Collections.Generic;
using System.Linq;

namespace SELDALOR.DeviceManager
{
    public class DpiHighSpeedTrendTestViewModel : NotifyPropertyChanged
    {
        DpiHighSpeedTrendTestPresentationModel m_model;
        /// <summary>
        /// Starts at 0 like the model's own port, so selecting port 0 first changes nothing in
        /// either class.
        /// </summary>
        byte m_selectedPort;

        #region Model Props
       
        public byte SelectedPort
        {
            get { return m_selectedPort; }
            set
            {
                if (m_selectedPort != value)
                {
                    m_selectedPort = value;
                    m_model.SelectedPort = m_selectedPort;
                    UpdateTrendData();
                }
            }
        }

        void UpdateTrendData()
        {
            // IsSupported is announced first, and the other four only for a supported port. For a
            // port without support the bound option values are not refreshed.
            RaisePropertyChanged("IsSupported");

            if (IsSupported)
            {
                RaisePropertyChanged("TrendConfigurationOptions");
                RaisePropertyChanged("TriggerOptions");
                RaisePropertyChanged("OptionSupportBits");
                RaisePropertyChanged("ActiveMode");
            }
        }

        internal void StartUpdates()
        {
            // Subscribing before the model starts polling means its first callback is not missed.
            m_model.PropertyChanged += ModelPropertyChanged;
            m_model.StartUpdates();
        }

        void ModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The model raises four names for each trend status change, and each of them re-raises
            // all four here, so one change gives sixteen notifications.
            if (e.PropertyName == "ActiveMode")
            {
                RaisePropertyChanged("ActiveMode");
            }
            else
            {
                RaisePropertyChanged("PreTrigger");
                RaisePropertyChanged("PostTrigger");
                RaisePropertyChanged("TriggerTime");
                RaisePropertyChanged("TrendStatus");
            }
        }

        internal void StopUpdates()
        {
            m_model.PropertyChanged -= ModelPropertyChanged;
            m_model.StopUpdates();
        }
        #endregion Model Props

        #region Properties

        public bool IsSupported
        {
            get { return m_model.IsSupported; }
        }

        public IEnumerable<byte> PortNumbers
        {
            get { return m_model.PortNumbers; }
        }

        public IEnumerable<string> TrendConfigurationOptions
        {
            get 
            {
                var configOption = m_model.TrendConfigurationOptions;
                // Each option becomes one display line, e.g. values 4, 1024 and 8000 give "Number
                // of buffers 4, Buffer size 1024, Sample Rate 8000".
                return configOption.Select(t =>
                         string.Format("Number of buffers {0}, Buffer size {1}, Sample Rate {2}",
                                        t.NumberOfBuffers, t.BufferSize, t.SampleRate));
            }
        }

        public string TriggerOptions
        {
            get { return m_model.TriggerOptions; }
        }

        public string OptionSupportBits
        {
            get { return m_model.OptionSupportBits; }
        }

        public string ActiveMode
        {
            get
            {
                return m_model.ActiveMode.ToString();
            }
            set
            {
                ushort temp;
                // Text that is not a whole number from 0 to 65535 is ignored, and no write is
                // sent.
                if (ushort.TryParse(value, out temp))
                {
                    m_model.ActiveMode = temp;
                }
            }
        }

        public string TrendStatus
        {
            get 
            {
                return m_model.TrendStatus; 
            }
        }

        public string PostTrigger
        {
            get
            {
                return m_model.PostTrigger.ToString();
            }
        }

        public string PreTrigger
        {
            get
            {
                return m_model.PreTrigger.ToString();
            }
        }

        public string TriggerTime
        {
            get
            {
                return m_model.TriggerTime.ToString();
            }
        }
        
        #endregion Properties

        public DpiHighSpeedTrendTestViewModel(DpiHighSpeedTrendTestPresentationModel model)
        {
            m_model = model;
        }
    }
}
