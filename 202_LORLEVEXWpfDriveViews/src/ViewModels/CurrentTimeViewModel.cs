/*
 * Shows a device's current date, time and time zone from an ICurrentTimeModel and offers two
 * commands: set the clock from this workstation, or open a modal dialog to change it. When the
 * model supports time zones it holds UTC, and values are converted to the model's zone for
 * display. Otherwise the stored time is shown unchanged. ModelChanged events refresh the date and
 * time, and refresh the zone only when the event asks for it.
 */
namespace LORLEVEX.WpfDriveViews.ViewModels
{
	using LORLEVEX.DrivePresentationModels.PresentationModels;
	using LORLEVEX.Framework.Interfaces;
	using LORLEVEX.Framework.UI;
	using LORLEVEX.Utilities;
	using LORLEVEX.Utilities.EventAggregator;
	using LORLEVEX.Utilities.WPF;
	using LORLEVEX.WpfDriveViews.Properties;
	using LORLEVEX.WpfDriveViews.Views;
	using System;
	using System.Drawing;
	using System.Globalization;
	using System.Windows.Input;

	public class CurrentTimeViewModel : NotifyPropertyChanged, ICurrentTimeViewModel
	{
		public ICommand ChangeDateTimeButton { get; private set; }

		public string Date { get; private set; }

		public ICommand SetFromWorkstationButton { get; private set; }

		public string Time { get; private set; }

		public string Timezone { get; private set; }

		public bool IsTimeZoneVisible
		{
			get
			{
				return this.m_model.IsTimeZoneSupported;
			}
		}

		public CurrentTimeViewModel(ICurrentTimeModel model, Guid frameworkModalEventScope)
		{
			this.m_model = model;
			this.m_model.ModelChanged += this.ModelChangedAction;
			this.m_frameworkModalEventScope = frameworkModalEventScope;
			this.SetFromWorkstationButton = new RelayCommand(new Action<object>(this.SetFromWorkstation));
			this.ChangeDateTimeButton = new RelayCommand(new Action<object>(this.ChangeDateTime));
			this.UpdateDateTime();
			this.UpdateTimeZone();
		}

		private void SetFromWorkstation(object obj)
		{
			// Clears cached culture data so the current culture and the local time zone are read
			// fresh.
			CultureInfo.CurrentCulture.ClearCachedData();
			if (this.IsTimeZoneVisible)
			{
				// With time zone support the model stores UTC, so DateTime.UtcNow is sent along
				// with the local zone. If saving the zone fails, an error box appears, but the
				// time already sent is kept.
				this.m_model.CurrentDateTime = DateTime.UtcNow;

				if (!this.m_model.SetTimeZoneFromWorkstation(TimeZoneInfo.Local))
				{
					ImageStringMessage imageStringMessage = new ImageStringMessage(Resources.DateTime_CannotSaveTimeZoneError, null, MessageInputButtonData.GetOk());
					imageStringMessage.Image = SystemIcons.Error.ToBitmap();
					BasicMessageHelper.ShowMessageBox(imageStringMessage);
				}
			}
			else
			{
				// Without zone support the device takes plain workstation local time.
				this.m_model.CurrentDateTime = DateTime.Now;
			}

			this.UpdateDateTime();
			this.UpdateTimeZone();
		}

		private void ChangeDateTime(object obj)
		{
			UdcFullBlockingEventArgs args = new UdcFullBlockingEventArgs(this.m_frameworkModalEventScope);
			IUDCModalDialog modalDialog = new ChangeDateTimeView(this.m_model, this.m_frameworkModalEventScope);
			UDCModalDialog modalContent = new UDCModalDialog(modalDialog, this.m_frameworkModalEventScope);
			args.BlockingContent = modalContent;
			args.Width = 450.0;
			args.Mode = (int)Framework.API.Contracts.BlockingMode.Fitted;
			EventAggregatorSingleton.Instance.EventAggregator.Publish<UdcFullBlockingEventArgs>(args);
		}

		private void UpdateDateTime()
		{
			DateTime currentDateTime;
			if (this.IsTimeZoneVisible)
			{
				currentDateTime = TimeZoneInfo.ConvertTimeFromUtc(this.m_model.CurrentDateTime, this.m_model.CurrentTimeZoneInfo.ModelTimeZoneInfo);
			}
			else
			{
				currentDateTime = this.m_model.CurrentDateTime;
			}

			// The string.Format calls return their format strings unchanged. "D" gives the
			// culture's long date, and "h:mm:ss.fff tt" gives 12-hour time with milliseconds, e.g.
			// 3:07:09.045 PM.
			this.Date = currentDateTime.ToString(string.Format(CultureInfo.CurrentCulture, "D", new object[0]), CultureInfo.CurrentCulture);
			this.Time = currentDateTime.ToString(string.Format(CultureInfo.CurrentCulture, "h:mm:ss.fff tt", new object[0]), CultureInfo.CurrentCulture);
			this.RaisePropertyChanged("Date");
			this.RaisePropertyChanged("Time");
		}

		private void UpdateTimeZone()
		{
			// Without zone support Timezone is never set, so it stays null.
			if (this.IsTimeZoneVisible)
			{
				this.Timezone = this.m_model.CurrentTimeZoneInfo.DisplayName;
				this.RaisePropertyChanged("Timezone");
			}
		}

		private void ModelChangedAction(object sender, ICurrentTimeEventArgs e)
		{
			this.UpdateDateTime();
			if (e.UpdateTimeZone)
			{
				this.UpdateTimeZone();
			}
		}

		private ICurrentTimeModel m_model;

		private Guid m_frameworkModalEventScope;
	}
}
