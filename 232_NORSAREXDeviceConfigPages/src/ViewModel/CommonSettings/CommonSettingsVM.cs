/*
 * View model for the common-settings page: it exposes option lists built from enums, paired Yes/No
 * flags and time values that the view binds to. Choosing an option through a setter also resets
 * the related time and toggles whether its field is editable, while the time setters keep
 * ResponseTime equal to SiiTime plus DelayTime. When given a hardware-setup view model it listens
 * for plugin and hardware changes, removing or restoring the EdmReset start-release choice and
 * restoring the settings to their defaults. Those handlers reuse the EdmReset item and index
 * cached by InitializeComboxItems.
 */
using System;
using System.Linq;
using NORSAREX.CustomControls;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Enums;
using NORSAREX.Globalization;
using NORSAREX.ViewModelCommon;
using System.Collections.ObjectModel;
using NORSAREX.DeviceConfigPages.ViewModel.StartUp;


namespace NORSAREX.DeviceConfigPages.ViewModel.CommonSettings
{
	public class CommonSettingsVM : ConfigViewModelBase
	{


		#region Constructor

		/// <summary>
		/// EDM time restored whenever a start-release mode other than EdmReset is chosen, and on
		/// refresh.
		/// </summary>
		private readonly uint DefaultEdmTime = 300u;
		/// <summary>
		/// Never assigned, so it stays 0; DelayTime goes back to 0 when delayed output is set to No
		/// or the page is refreshed.
		/// </summary>
		private readonly uint DefaultDelayTime;
		/// <summary>
		/// Captured in the constructor from SiiTime before anything has set it, so it holds 0.
		/// </summary>
		private readonly uint DefaultSiiTime;
		/// <summary>
		/// Null when the single-argument constructor is used, in which case no hardware events are
		/// received.
		/// </summary>
		private readonly IHwSetupVM hwSetupVM;

		/// <summary>
		/// Cached EdmReset entry, so it can be put back after OnPluginTypeChanged removes it from
		/// the list.
		/// </summary>
		private EnumItem<StartReleaseMode> startReleaseMode;
		/// <summary>
		/// Position of that entry in StartReleaseModesCollection, used for both removal and
		/// reinsertion.
		/// </summary>
		private int edmIndex;

		public CommonSettingsVM(int windowId)
			: base(windowId)
		{
			// EdmTime_ starts at 0, so this changes it to 300 and raises a notification.
			EdmTime = DefaultEdmTime;
			// DelayTime is already 0 here, so this setter does nothing and ResponseTime stays 0.
			DelayTime = DefaultDelayTime;
			DefaultSiiTime = SiiTime;
			IsDirtyTriggerEnabled = true;

			// Must run before any event handler uses the cached EdmReset item and index.
			InitializeComboxItems();
		}

		public CommonSettingsVM(int windowId, IHwSetupVM hwSetupVm)
			: this(windowId)
		{
			hwSetupVM = hwSetupVm;
			// Unsubscribing first keeps the handler from being attached twice to the same source;
			// a null hwSetupVm throws here.
			hwSetupVM.PluginTypeChanged -= OnPluginTypeChanged;
			hwSetupVM.PluginTypeChanged += OnPluginTypeChanged;

			hwSetupVM.HwTypeChanged -= OnHwTypeChanged;
			hwSetupVM.HwTypeChanged += OnHwTypeChanged;

		}
		#endregion

		/// <summary>
		/// Builds each option list from its enum, replacing any earlier collection, and records the
		/// EdmReset item and index; if several items match, the last one wins, and if none match,
		/// the cached values are left as they were.
		/// </summary>
		public void InitializeComboxItems()
		{
			StartModeCollection = new ObservableCollection<EnumItem<StartMode>>(EnumUtil<StartMode>.GetEnumItems());
			OperatingRangeCollection = new ObservableCollection<EnumItem<OperatingRange>>(EnumUtil<OperatingRange>.GetEnumItems());
			BeamCodeCollection = new ObservableCollection<EnumItem<BeamCode>>(EnumUtil<BeamCode>.GetEnumItems());
			StartReleaseModesCollection = new ObservableCollection<EnumItem<StartReleaseMode>>(EnumUtil<StartReleaseMode>.GetEnumItems());
			foreach (EnumItem<StartReleaseMode> item in StartReleaseModesCollection)
			{
				if (item.EnumValue == StartReleaseMode.EdmReset)
				{
					startReleaseMode = item;
					edmIndex = StartReleaseModesCollection.IndexOf(item);
				}
			}
		}

		#region 页面UI数据绑定

		public ObservableCollection<EnumItem<StartMode>> StartModeCollection { get; private set; }

		public ObservableCollection<EnumItem<OperatingRange>> OperatingRangeCollection { get; private set; }

		public ObservableCollection<EnumItem<BeamCode>> BeamCodeCollection { get; private set; }

		public ObservableCollection<EnumItem<StartReleaseMode>> StartReleaseModesCollection { get; private set; }

		private bool isResponseTimeEnabled_;
		/// <summary>
		/// True while either the delay or the SII time field is enabled; the setters of those two
		/// flags keep it in step.
		/// </summary>
		public bool IsResponseTimeEnabled
		{
			get
			{
				return isResponseTimeEnabled_;
			}
			set
			{
				if (isResponseTimeEnabled_ != value)
				{
					isResponseTimeEnabled_ = value;
					OnPropertyChanged("IsResponseTimeEnabled");
				}
			}
		}

		private bool isEdmTimeEnabled_;
		public bool IsEdmTimeEnabled
		{
			get
			{
				return isEdmTimeEnabled_;
			}
			set
			{
				if (isEdmTimeEnabled_ != value)
				{
					isEdmTimeEnabled_ = value;
					OnPropertyChanged("IsEdmTimeEnabled");
				}
			}
		}

		private bool isDelayTimeEnabled_;
		public bool IsDelayTimeEnabled
		{
			get
			{
				return isDelayTimeEnabled_;
			}
			set
			{
				if (isDelayTimeEnabled_ != value)
				{
					isDelayTimeEnabled_ = value;
					// Recomputed so the response-time field follows the OR of both flags, e.g.
					// delay off and SII on gives true.
					IsResponseTimeEnabled = isDelayTimeEnabled_ || isSiiTimeEnabled_;
					OnPropertyChanged("IsDelayTimeEnabled");
				}
			}
		}

		private bool isSiiTimeEnabled_;
		public bool IsSiiTimeEnabled
		{
			get
			{
				return isSiiTimeEnabled_;
			}
			set
			{
				if (isSiiTimeEnabled_ != value)
				{
					isSiiTimeEnabled_ = value;
					IsResponseTimeEnabled = isDelayTimeEnabled_ || isSiiTimeEnabled_;
					OnPropertyChanged("IsSiiTimeEnabled");
				}
			}
		}

		private uint EdmTime_;
		public uint EdmTime
		{
			get
			{
				return EdmTime_;
			}
			set
			{
				if (EdmTime_ != value)
				{
					EdmTime_ = value;
					OnPropertyChanged("EdmTime");
				}
			}
		}

		private uint delayTime_;
		public uint DelayTime
		{
			get
			{
				return delayTime_;
			}
			set
			{
				if (delayTime_ != value)
				{
					delayTime_ = value;
					// Keeps ResponseTime as the sum of both times, e.g. SiiTime 20 and DelayTime
					// 100 give 120; in an unchecked context the uint sum wraps on overflow.
					ResponseTime = siiTime_ + delayTime_;
					OnPropertyChanged("DelayTime");
				}
			}
		}

		private uint siiTime_;
		public uint SiiTime
		{
			get
			{
				return siiTime_;
			}
			set
			{
				if (siiTime_ != value)
				{
					siiTime_ = value;
					ResponseTime = siiTime_ + delayTime_;
					OnPropertyChanged("SiiTime");
				}
			}
		}

		private uint responseTime_;
		public uint ResponseTime
		{
			get
			{
				return responseTime_;
			}
			set
			{
				if (responseTime_ != value)
				{
					responseTime_ = value;
					OnPropertyChanged("ResponseTime");
				}
			}
		}

		/// <summary>
		/// The default answer is No; the Yes and No flags of each pair are separate fields, and no
		/// setter here clears one when the other is set.
		/// </summary>
		private bool selectedTestNo_ = true;
		public bool SelectedTestNo
		{
			get
			{
				return selectedTestNo_;
			}
			set
			{
				if (selectedTestNo_ != value)
				{
					selectedTestNo_ = value;
					OnPropertyChanged("SelectedTestNo");
				}
			}
		}

		private bool selectedTestYes_;
		public bool SelectedTestYes
		{
			get
			{
				return selectedTestYes_;
			}
			set
			{
				if (selectedTestYes_ != value)
				{
					selectedTestYes_ = value;
					OnPropertyChanged("SelectedTestYes");
				}
			}
		}

		private StartMode selectedStartMode_;
		public StartMode SelectedStartMode
		{
			get
			{
				return selectedStartMode_;
			}
			set
			{
				if (selectedStartMode_ != value)
				{
					selectedStartMode_ = value;
					OnPropertyChanged("SelectedStartMode");
				}
			}
		}

		private OperatingRange selectedOperatingRange_;
		public OperatingRange SelectedOperatingRange
		{
			get
			{
				return selectedOperatingRange_;
			}
			set
			{
				if (selectedOperatingRange_ != value)
				{
					selectedOperatingRange_ = value;
					OnPropertyChanged("SelectedOperatingRange");
				}
			}
		}

		private BeamCode selectedBeamCode_;
		public BeamCode SelectedBeamCode
		{
			get
			{
				return selectedBeamCode_;
			}
			set
			{
				if (selectedBeamCode_ != value)
				{
					selectedBeamCode_ = value;
					OnPropertyChanged("SelectedBeamCode");
				}
			}
		}

		private StartReleaseMode selectedStartReleaseMode_;
		public StartReleaseMode SelectedStartReleaseMode
		{
			get
			{
				return selectedStartReleaseMode_;
			}
			set
			{
				if (selectedStartReleaseMode_ != value)
				{
					selectedStartReleaseMode_ = value;
					// Leaving EdmReset discards any edited EDM time by restoring 300.
					if (selectedStartReleaseMode_ != StartReleaseMode.EdmReset)
					{
						EdmTime = DefaultEdmTime;
					}

					// The EDM field is editable only while EdmReset is selected.
					IsEdmTimeEnabled = (value == StartReleaseMode.EdmReset);
					OnPropertyChanged("SelectedStartReleaseMode");
				}
			}
		}

		private bool selectedDelayedSafetyOutputNo_ = true;
		public bool SelectedDelayedSafetyOutputNo
		{
			get
			{
				return selectedDelayedSafetyOutputNo_;
			}
			set
			{
				if (selectedDelayedSafetyOutputNo_ != value)
				{
					selectedDelayedSafetyOutputNo_ = value;
					// Setting No to false only stores it; the delay field is re-enabled only
					// through SelectedDelayedSafetyOutputYes.
					if (selectedDelayedSafetyOutputNo_)
					{
						DelayTime = DefaultDelayTime;
						// value is true inside this branch, so this disables the delay-time field
						// because "No" was chosen.
						IsDelayTimeEnabled = !value;
					}

					OnPropertyChanged("SelectedDelayedSafetyOutputNo");
				}
			}
		}

		private bool selectedDelayedSafetyOutputYes_;
		public bool SelectedDelayedSafetyOutputYes
		{
			get
			{
				return selectedDelayedSafetyOutputYes_;
			}
			set
			{
				if (selectedDelayedSafetyOutputYes_ != value)
				{
					selectedDelayedSafetyOutputYes_ = value;
					// Follows the Yes flag directly, so clearing Yes also disables the delay field
					// without resetting DelayTime.
					IsDelayTimeEnabled = value;
					OnPropertyChanged("SelectedDelayedSafetyOutputYes");
				}
			}
		}

		private bool selectedMultipleScanNo_ = true;
		public bool SelectedMultipleScanNo
		{
			get
			{
				return selectedMultipleScanNo_;
			}
			set
			{
				if (selectedMultipleScanNo_ != value)
				{
					selectedMultipleScanNo_ = value;
					OnPropertyChanged("SelectedMultipleScanNo");
				}
			}
		}

		private bool selectedMultipleScanYes_;
		public bool SelectedMultipleScanYes
		{
			get
			{
				return selectedMultipleScanYes_;
			}
			set
			{
				if (selectedMultipleScanYes_ != value)
				{
					selectedMultipleScanYes_ = value;
					OnPropertyChanged("SelectedMultipleScanYes");
				}
			}
		}

		private bool selectedSiiNo_ = true;
		public bool SelectedSiiNo
		{
			get
			{
				return selectedSiiNo_;
			}
			set
			{
				if (selectedSiiNo_ != value)
				{
					selectedSiiNo_ = value;
					// Same pattern as the delayed output: only choosing "No" resets the SII time,
					// and the field is then disabled.
					if (selectedSiiNo_)
					{
						SiiTime = DefaultSiiTime;
						IsSiiTimeEnabled = !value;
					}

					OnPropertyChanged("SelectedSiiNo");
				}
			}
		}

		private bool selectedSiiYes_;
		public bool SelectedSiiYes
		{
			get
			{
				return selectedSiiYes_;
			}
			set
			{
				if (selectedSiiYes_ != value)
				{
					selectedSiiYes_ = value;
					// As with the delay pair, clearing Yes disables the SII field but keeps the
					// entered SiiTime.
					IsSiiTimeEnabled = value;
					OnPropertyChanged("SelectedSiiYes");
				}
			}
		}

		#endregion

		#region Method and Event have been binded
		private void OnPluginTypeChanged(object sender, EventArgs e)
		{
			// A sender of any other type yields null, and the null-conditional check below then
			// returns early.
			HwSetupVM currentHwSetupVM = sender as HwSetupVM;

			if (currentHwSetupVM?.LightCurtainHwType != HwType.LightCurtain)
				return;

			// For this receiver the EdmReset choice is removed and the selection falls back to
			// None, whose setter restores the EDM time and disables its field.
			if (currentHwSetupVM.ConnectionPluginRx == ConnectionPluginRxType.DSR4_V2Rx)
			{
				StartReleaseModesCollection.RemoveAt(edmIndex);
				SelectedStartReleaseMode = StartReleaseMode.None;
			}
			else
			{
				// Other receivers get the cached EdmReset item back at its original position
				// unless it is already in the list.
				if (!StartReleaseModesCollection.Contains(startReleaseMode))
				{
					StartReleaseModesCollection.Insert(edmIndex, startReleaseMode);
				}
			}
		}

        private void OnHwTypeChanged(object sender, HwChangedEventArgs e)
        {
            if (e == null)
                return;
			
			// Only a switch to the light-curtain hardware type resets the page.
			if (e.HwType == HwType.LightCurtain)
            {
				RefreshConfigPage();
            }
        }

		/// <summary>
		/// Restores the values to their defaults; the enable flags are cleared directly because the
		/// Yes/No setters act only when their value actually changes.
		/// </summary>
		private void RefreshConfigPage()
		{
			EdmTime = DefaultEdmTime;
			DelayTime = DefaultDelayTime;
			SiiTime = DefaultSiiTime;
			IsDirtyTriggerEnabled = true;
			// Puts back the EdmReset option if a plugin change had removed it.
			if (!StartReleaseModesCollection.Contains(startReleaseMode))
			{
				StartReleaseModesCollection.Insert(edmIndex, startReleaseMode);
			}
			IsDelayTimeEnabled = false;
			IsSiiTimeEnabled = false;
			SelectedTestNo = true;
			SelectedTestYes = false;
			SelectedSiiNo = true;
			SelectedSiiYes = false;
			SelectedMultipleScanNo = true;
			SelectedMultipleScanYes = false;
			// Setting "No" again disables the delay field through its own setter when this value
			// actually changes.
			SelectedDelayedSafetyOutputNo = true;
			SelectedDelayedSafetyOutputYes = false;
			// Through its setter this also restores EdmTime to 300 and disables the EDM field,
			// unless the mode was already None.
			SelectedStartReleaseMode = StartReleaseMode.None;
			SelectedBeamCode = BeamCode.Uncoded;
			SelectedOperatingRange = OperatingRange.Outdoor;
			SelectedStartMode = StartMode.Automatic;
		}

		/// <summary>
		/// Public entry point that lets callers of the base type trigger the same reset as a
		/// hardware-type change.
		/// </summary>
		public override void CallRefreshConfigPage()
		{
			RefreshConfigPage();
		}
		#endregion
	}
}
