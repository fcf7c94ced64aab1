/*
 * Mirrors a clock status model's backup power condition and master-clock sync flag for binding,
 * and copies them again on every ModelChanged event. Time zone support is read only once, in the
 * constructor.
 */
namespace LORLEVEX.WpfDriveViews.ViewModels
{
	using LORLEVEX.DrivePresentationModels.PresentationModels;
	using LORLEVEX.Utilities.WPF;
	using System;

	public class ClockStatusViewModel : NotifyPropertyChanged, IClockStatusViewModel
	{
		public string BackupPowerCondition { get; private set; }

		public bool IsSyncToMasterClock { get; private set; }

		public bool IsTimeZoneSupported { get; private set; }

		public ClockStatusViewModel(IClockStatusModel model, Guid frameworkModalEventScope)
		{
			this.m_clockStatusModel = model;
			this.m_clockStatusModel.ModelChanged += this.ModelChangedAction;
			this.m_frameworkModalEventScope = frameworkModalEventScope;
			this.IsTimeZoneSupported = this.m_clockStatusModel.IsTimeZoneSupported;
			this.UpdateClockStatus();
		}

		/// <summary>
		/// Both values are copied before either change is raised, so a binding never sees one value
		/// updated and the other stale.
		/// </summary>
		private void UpdateClockStatus()
		{
			this.BackupPowerCondition = this.m_clockStatusModel.BackupPowerCondition;
			this.IsSyncToMasterClock = this.m_clockStatusModel.IsSyncToMasterClock;
			this.RaisePropertyChanged("BackupPowerCondition");
			this.RaisePropertyChanged("IsSyncToMasterClock");
		}

		private void ModelChangedAction(object sender, EventArgs e)
		{
			this.UpdateClockStatus();
		}

		private IClockStatusModel m_clockStatusModel;

		private Guid m_frameworkModalEventScope;
	}
}
