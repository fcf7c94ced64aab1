/*
 * Shows the high-speed trend data for one port of a DPI node. Each property get reads the path
 * node.Ports[SelectedPort].DefaultModule.HighSpeedTrend again. Two SingleUpdater instances poll
 * the port's ActiveMode every 500 ms and its TrendStatus every 100 ms, and their callbacks raise
 * PropertyChanged for the properties built on that data. The updaters exist only after
 * StartUpdates has run. Until then a port change just stores the port; after that a port change
 * closes and recreates both updaters.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.HighSpeedTrend;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Controls;

namespace SELDALOR.DeviceManager
{
    public class DpiHighSpeedTrendTestPresentationModel : NotifyPropertyChanged
    {
        IDpiNode m_node;
        /// <summary>
        /// Both updaters stay null until StartUpdates, and the SelectedPort setter checks for null
        /// to decide whether there is anything to rebind.
        /// </summary>
        SingleUpdater m_activeModeUpdater;
        SingleUpdater m_trendStatusUpdater;

        byte m_selectedPort;
        /// <summary>
        /// True between StartUpdates and StopUpdates, so RebindUpdaters knows whether to pause the
        /// new updaters it creates.
        /// </summary>
        bool m_updating;

        public byte SelectedPort
        {
            get { return m_selectedPort; }
            set
            {
                // Reselecting the current port returns here, so the updaters are not closed and
                // recreated for nothing.
                if (m_selectedPort == value)
                    return;
                m_selectedPort = value;
                // Before StartUpdates only the port is stored, and the updaters are later created
                // for this port.
                if (!m_activeModeUpdater.IsNull() && !m_trendStatusUpdater.IsNull())
                    RebindUpdaters();
            }
        }
        
        public bool IsSupported
        {
            get { return m_node.Ports[SelectedPort].DefaultModule.HighSpeedTrend.IsSupported; }
        }

        public IEnumerable<byte> PortNumbers
        {
            get { return m_node.Ports.Keys; }
        }

        public IList<TrendConfigurationOption> TrendConfigurationOptions
        {
            get { return m_node.Ports[SelectedPort].DefaultModule.HighSpeedTrend.TrendConfigurationOptions; }
        }

        public string TriggerOptions
        {
            get 
            {
                // A port without support gives an empty string and its options are not read.
                if (IsSupported)
                {
                    return m_node.Ports[SelectedPort].DefaultModule.HighSpeedTrend.TriggerOptions.ToString();
                }
                return string.Empty;
            }
        }

        public string OptionSupportBits
        {
            get
            {
                if (IsSupported)
                {
                    return m_node.Ports[SelectedPort].DefaultModule.HighSpeedTrend.OptionSupportBits.ToString();
                }                
                return string.Empty;
            }
        }

        public ushort ActiveMode
        {
            get
            {
                if (IsSupported)
                {
                    return m_node.Ports[SelectedPort].DefaultModule.HighSpeedTrend.ActiveMode.Data.Value;
                }
                // Ports without support report 0.
                return 0;
            }
            set { WriteActiveMode(value); }
        }

        /// <summary>
        /// The ActiveMode setter calls this and returns without waiting for the write to finish.
        /// </summary>
        async void WriteActiveMode(ushort value)
        {
            await m_node.Ports[SelectedPort].DefaultModule.HighSpeedTrend.ActiveMode.WriteAsync(value);
        }

        public DateTime TriggerTime
        {
            get 
            { 
                if (IsSupported)
                {
                    return m_node.Ports[SelectedPort].DefaultModule.HighSpeedTrend.TrendStatus.Data.Value.TriggerTimeValue.DateTime.Value;
                }
                // DateTime.MinValue is returned for a port without support.
                return DateTime.MinValue;
            }
        }

        public int PreTrigger 
        {
            get
            {
                return (int)m_node.Ports[SelectedPort].DefaultModule.HighSpeedTrend.TrendStatus.Data.Value.PreTrigger;
            }
        }
 
        public int PostTrigger
        {
            get
            {
                return (int)m_node.Ports[SelectedPort].DefaultModule.HighSpeedTrend.TrendStatus.Data.Value.PostTrigger;
            }
        }

        public string TrendStatus
        {
            get 
            { 
                return m_node.Ports[SelectedPort].DefaultModule.HighSpeedTrend.TrendStatus.Data.Value.Status.ToString();
            }
        }

        public DpiHighSpeedTrendTestPresentationModel(IDpiNode dpiNode)
        {
            m_node = dpiNode;
        }

        /// <summary>
        /// Updaters are created bound to the port selected at that moment. Changing
        /// SelectedPort later rebinds them to the new port.
        /// </summary>
        public void StartUpdates()
        {
            // Set before the updaters exist, so a later port change keeps the new updaters
            // polling.
            m_updating = true;
            // Updaters are created only once and reused, so a second start only resets the two
            // intervals.
            if (m_activeModeUpdater.IsNull())
                InitializeActiveModeUpdater();

            if (m_trendStatusUpdater.IsNull())
                InitializeTrendStatusUpdater();
            
            // Setting the intervals here also resumes updaters that StopUpdates paused with an
            // infinite interval.
            m_activeModeUpdater.UpdateInterval = TimeSpan.FromMilliseconds(500);    
            m_trendStatusUpdater.UpdateInterval = TimeSpan.FromMilliseconds(100);    
        }
        
        public void StopUpdates()
        {
            m_updating = false;
            // An infinite interval pauses polling but keeps the updaters, so the next StartUpdates
            // can reuse them.
            m_activeModeUpdater.UpdateInterval = Timeout.InfiniteTimeSpan;
            m_trendStatusUpdater.UpdateInterval = Timeout.InfiniteTimeSpan;
        }

        void RebindUpdaters()
        {
            // The old updaters are closed before the fields are replaced, so the previous port
            // stops being polled.
            m_activeModeUpdater.Close();
            m_trendStatusUpdater.Close();
            InitializeActiveModeUpdater();
            InitializeTrendStatusUpdater();
            // New updaters start with their creation intervals, so they are paused again right
            // away when updates are stopped.
            if (!m_updating)
                StopUpdates();
        }

        void InitializeActiveModeUpdater()
        {
            m_activeModeUpdater = SingleUpdater.Create(
                m_node.Ports[SelectedPort].DefaultModule.HighSpeedTrend.ActiveMode,
                TimeSpan.FromMilliseconds(500),
                OnActiveModeChange);
            m_activeModeUpdater.CallbackData = CallbackData.OnlyChanged;
        }

        void InitializeTrendStatusUpdater()
        {
            m_trendStatusUpdater = SingleUpdater.Create(
                m_node.Ports[SelectedPort].DefaultModule.HighSpeedTrend.TrendStatus,
                TimeSpan.FromMilliseconds(100),
                OnTrendStatusChanged);
            m_trendStatusUpdater.CallbackData = CallbackData.OnlyChanged;
        }

        /// <summary>
        /// One TrendStatus datum feeds four properties, so every callback notifies all four.
        /// </summary>
        void OnTrendStatusChanged(Datum<TrendStatus> arg1, UpdateInfo arg2)
        {
            RaisePropertyChanged("TriggerTime");
            RaisePropertyChanged("PreTrigger");
            RaisePropertyChanged("PostTrigger");
            RaisePropertyChanged("TrendStatus");
        }

        void OnActiveModeChange(Datum<ushort> newActiveModeData, UpdateInfo ui)
        {
            RaisePropertyChanged("ActiveMode");
        }
    }
}
