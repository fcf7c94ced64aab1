using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using NORSAREX.ConfigViewInterface;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.Interfaces.CIPFullName;
using NORSAREX.Enums;

namespace NORSAREX.DeviceConfigPages.ViewModel.StartUp
{
    /// <summary>
    /// The hardware set-up of one light-curtain pair: the base pair (HwSetupVM) or a cascaded one
    /// (CascadingVM). The base pair's values live in its catalog number and in the system
    /// information file; the lists hold the choices the page offers.
    /// </summary>
    public abstract class HWBase : HWSetupBase
    {
        /// <summary>Added to the top plug-in value when the Tx cascading plug-in is Manual.</summary>
        private const int ManualTxTopPluginValue = 128;

        /// <summary>The pair's catalog number, e.g. "450L-E4FL0300YD".</summary>
        protected string catalogNum_;

        protected HWBase(int windowId)
            : base(windowId)
        {
        }

        /// <summary>The pair's place in the cascade, the base pair being 1.</summary>
        public int PairNumber { get; set; }

        public ObservableCollection<EnumItem<HwSeries>> HwSeriesCollection { get; protected set; }

        public ObservableCollection<EnumItem<HwLength>> HwLengthCollection { get; protected set; }

        public ObservableCollection<EnumItem<HwResolution>> HwResolutionCollection { get; protected set; }

        public ObservableCollection<EnumItem<HwLaser>> HwLaserCollection { get; protected set; }

        public ObservableCollection<EnumItem<CascadingPluginType>> CascadingPluginCollection { get; protected set; }

        public abstract HwSeries? Series { get; set; }

        public abstract HwLength? Length { get; set; }

        public abstract HwResolution? Resolution { get; set; }

        public abstract HwLaser? Laser { get; set; }

        public abstract bool CascadingPluginEnable { get; set; }

        public abstract bool ShowNextCascadingPair { get; set; }

        public abstract uint FirstLensNo { get; set; }

        public abstract uint LastLensNo { get; set; }

        public abstract CascadingPluginType? CascadingPlugin { get; set; }

        public abstract void RefreshUIState();

        public abstract void ResetSetting();

        protected abstract void SetCascadingLensNumber();

        protected abstract Dictionary<int, BlankingZoneInfo> GetBlankingZones(IConfigObject configurationFile);

        /// <summary>
        /// The cascading plug-ins of the pair's top side, from the system information file: the
        /// Rx plug-in is the value below 128, the Tx one is Manual when 128 is added, else Normal.
        /// </summary>
        protected void GetCascadingPluginType(out CascadingPluginType txType, out CascadingPluginType rxType)
        {
            int value;
            int.TryParse(SystemInfoFile.GetValue(SystemInfoFullNames.TopPluginType), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            txType = value >= ManualTxTopPluginValue ? CascadingPluginType.Manual : CascadingPluginType.Normal;
            rxType = EnumUtil<CascadingPluginType>.GetEnumFromString((value % ManualTxTopPluginValue).ToString(CultureInfo.InvariantCulture), CascadingPluginType.Normal).Value;
        }

        /// <summary>Follows the system information that the online session uploads from the device.</summary>
        public void SubscribeObjectChangedEvent()
        {
            var session = OnlineSession;
            if (session == null) return;
            session.SystemInfoFileChanged -= OnlineSession_SystemInfoFileChanged;
            session.SystemInfoFileChanged += OnlineSession_SystemInfoFileChanged;
        }

        public void UnsubscribeObjectChangedEvent()
        {
            var session = OnlineSession;
            if (session != null) session.SystemInfoFileChanged -= OnlineSession_SystemInfoFileChanged;
        }

        private void OnlineSession_SystemInfoFileChanged(object sender, ConfigObjectChangedEventArgs e)
        {
            bool wasEnabled = IsDirtyTriggerEnabled;
            IsDirtyTriggerEnabled = false;
            RefreshUIState();
            IsDirtyTriggerEnabled = wasEnabled;
        }
    }

    /// <summary>
    /// A pair cascaded behind the base pair: its lenses follow those of the pairs before it, and
    /// its entries of the system information file are the cascade entries of its index.
    /// </summary>
    public class CascadingVM : HWBase, ICascadingVM
    {
        private bool visibility_;
        private uint firstLensNo_;
        private uint lastLensNo_;
        private CascadingPluginType? cascadingPlugin_ = CascadingPluginType.Normal;

        public CascadingVM(int windowId, int pairNumber)
            : base(windowId)
        {
            PairNumber = pairNumber;
        }

        /// <summary>Raised when the pair's cascading plug-in changes, with its pair number.</summary>
        public event EventHandler<CascadingChangedEventArgs> CascadingChanged;

        /// <summary>The entry of this pair in the system information file's cascade entries ({0} is the pair's index there).</summary>
        public string GetFullName(string fullName)
        {
            return string.Format(CultureInfo.InvariantCulture, fullName, PairNumber - 2);
        }

        public bool Visibility
        {
            get { return visibility_; }
            set
            {
                if (visibility_ == value) return;
                visibility_ = value;
                OnPropertyChanged("Visibility");
            }
        }

        public override HwSeries? Series
        {
            get { return SystemInfoFile.ConvertValueToEnum<HwSeries>(GetFullName(SystemInfoFullNames.CascadeSeriesNumber)); }
            set { SystemInfoFile.SetEnumToValue(GetFullName(SystemInfoFullNames.CascadeSeriesNumber), value); }
        }

        public override HwLength? Length { get; set; }

        public override HwResolution? Resolution { get; set; }

        public override HwLaser? Laser { get; set; }

        public override bool CascadingPluginEnable
        {
            get { return Visibility; }
            set { }
        }

        public override bool ShowNextCascadingPair
        {
            get { return HwSetupVM.GetNextCascadingVisiblility(CascadingPlugin); }
            set { }
        }

        public override uint FirstLensNo
        {
            get { return firstLensNo_; }
            set
            {
                if (firstLensNo_ == value) return;
                firstLensNo_ = value;
                OnPropertyChanged("FirstLensNo");
            }
        }

        public override uint LastLensNo
        {
            get { return lastLensNo_; }
            set
            {
                if (lastLensNo_ == value) return;
                lastLensNo_ = value;
                OnPropertyChanged("LastLensNo");
            }
        }

        public override CascadingPluginType? CascadingPlugin
        {
            get { return cascadingPlugin_; }
            set
            {
                if (cascadingPlugin_ == value) return;
                cascadingPlugin_ = value;
                OnPropertyChanged("CascadingPlugin");
                var handler = CascadingChanged;
                if (handler != null) handler(this, new CascadingChangedEventArgs(PairNumber));
            }
        }

        public override void RefreshUIState()
        {
            OnPropertyChanged("CascadingPlugin");
            OnPropertyChanged("ShowNextCascadingPair");
        }

        public override void ResetSetting()
        {
            CascadingPlugin = CascadingPluginType.Normal;
        }

        protected override void SetCascadingLensNumber()
        {
        }

        /// <summary>A cascaded pair's blanking zones are those of the configuration it shares with the base pair.</summary>
        protected override Dictionary<int, BlankingZoneInfo> GetBlankingZones(IConfigObject configurationFile)
        {
            return new Dictionary<int, BlankingZoneInfo>();
        }
    }
}
