/*
 * Lets the user edit a custom time zone. It picks one of two time zone records from the model and
 * reads from it a UTC offset, a daylight-saving change and start and end transition view models.
 * It also builds two decimal spinners, one for the offset and one for the change. The constructor
 * keeps a fixed order: values first, then spinner view models built from them, then spinner views
 * wrapped around those view models. Spinner edits flow back into UtcOffset and
 * DaylightSavingTimeChange through ViewModelChanged handlers. Validation and focus are answered by
 * inspecting the two spinner views.
 */
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.WpfViews.ComponentViews;
using System;
using System.Windows.Controls;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    public class CustomTimeZoneViewModel : NotifyPropertyChanged, ICustomTimeZoneViewModel, IValidationState, ISetFocus
    {
        #region Private Fields

        private readonly Guid m_frameworkModalEventScope;
        private readonly ICurrentTimeModel m_model;
        private bool m_usesDaylightSavingTime;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Not cached: each read runs GetAdjustmentRule against the model's state at that moment.
        /// </summary>
        public TimeZoneInfo.AdjustmentRule AdjustmentRule
        {
            get
            {
                return GetAdjustmentRule();
            }
        }

        public int DaylightSavingTimeChange { get; set; }
        public UserControl DstChangeView { get; set; }
        public IDefaultDecimalSpinnerViewModel DstChangeViewModel { get; private set; }
        public IDaylightSavingTimeViewModel DstEndViewModel { get; private set; }
        public IDaylightSavingTimeViewModel DstStartViewModel { get; private set; }

        public bool UsesDaylightSavingTime
        {
            get
            {
                return m_usesDaylightSavingTime;
            }
            set
            {
                m_usesDaylightSavingTime = value;
                // SetProperties sets this before SetSpinnerViewModels creates the spinner model,
                // so the null check is needed; the spinner's initial IsEnabled is later copied
                // from this value.
                if (DstChangeViewModel.IsNotNull())
                {
                    DstChangeViewModel.IsEnabled = value;
                }

                RaisePropertyChanged("UsesDaylightSavingTime");
            }
        }

        /// <summary>
        /// Sign-inverted copy of the selected record's UTCOffset, later kept in step with the
        /// offset spinner.
        /// </summary>
        public int UtcOffset { get; set; }
        public UserControl UtcOffsetView { get; set; }
        public IDefaultDecimalSpinnerViewModel UtcOffsetViewModel { get; private set; }

        #endregion Public Properties

        #region Public Constructors

        public CustomTimeZoneViewModel(ICurrentTimeModel model, Guid frameworkModalEventScope)
        {
            m_model = model;
            m_frameworkModalEventScope = frameworkModalEventScope;

            // SetProperties must come first because it fills the values that SetSpinnerViewModels
            // uses as initial spinner values, and the views need the spinner view models to exist.
            SetProperties();
            SetSpinnerViewModels();
            UtcOffsetView = MakeUtcOffsetSpinner();
            DstChangeView = MakeDstChangeSpinner();
        }

        #endregion Public Constructors

        #region Public Methods

        public bool HasValidationErrors()
        {
            // Both views must be ValidationUserControl instances, or the explicit casts throw
            // InvalidCastException.
            return ((ValidationUserControl)UtcOffsetView).HasErrors || ((ValidationUserControl)DstChangeView).HasErrors;
        }

        public bool HasBeenLoaded { get; private set; }

        public void SetFocus()
        {
            // The DST change spinner gets focus whenever the offset spinner has no errors, whether
            // or not the DST spinner itself has errors.
            if (((ValidationUserControl)UtcOffsetView).HasErrors)
            {
                ((ComponentUserControl)UtcOffsetView).SetFocus();
            }
            else
            {
                ((ComponentUserControl)DstChangeView).SetFocus();
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Uses CurrentTimeZoneInfo when its ID equals ushort.MaxValue, otherwise
        /// CustomTimeZoneInfo, and returns only that record's first rule. With no rules it builds
        /// one with zero delta over the full DateTime range, starting on the first Monday of
        /// January and ending on the first Sunday of February, both at 01:01:01, so both DST view
        /// models always get transitions to show.
        /// </summary>
        private TimeZoneInfo.AdjustmentRule GetAdjustmentRule()
        {
            IDpiTimeZoneInfo dpiTimeZoneInfo;
            if (m_model.CurrentTimeZoneInfo.ID.Equals(ushort.MaxValue))
            {
                dpiTimeZoneInfo = m_model.CurrentTimeZoneInfo;
            }
            else
            {
                dpiTimeZoneInfo = m_model.CustomTimeZoneInfo;
            }

            if (dpiTimeZoneInfo.ModelTimeZoneInfo.GetAdjustmentRules().Length > 0)
            {
                return dpiTimeZoneInfo.ModelTimeZoneInfo.GetAdjustmentRules()[0];
            }

            return TimeZoneInfo.AdjustmentRule.CreateAdjustmentRule(
                DateTime.MinValue.Date,
                DateTime.MaxValue.Date,
                TimeSpan.FromMinutes(0),
                TimeZoneInfo.TransitionTime.CreateFloatingDateRule(new DateTime(1, 1, 1, 1, 1, 1), 1, 1, DayOfWeek.Monday),
                TimeZoneInfo.TransitionTime.CreateFloatingDateRule(new DateTime(1, 1, 1, 1, 1, 1), 2, 1, DayOfWeek.Sunday)
            );
        }

        private UserControl MakeDstChangeSpinner()
        {
            return new DefaultDecimalSpinnerView(DstChangeViewModel);
        }

        private UserControl MakeUtcOffsetSpinner()
        {
            return new DefaultDecimalSpinnerView(UtcOffsetViewModel);
        }

        private void SetDstChangeAndUsesDst(int dstChange)
        {
            DaylightSavingTimeChange = dstChange;
            // Example: a change of 60 turns DST on; 0 or any negative value turns it off.
            if (DaylightSavingTimeChange > 0)
            {
                UsesDaylightSavingTime = true;
                return;
            }

            UsesDaylightSavingTime = false;
        }

        private void SetProperties()
        {
            DstEndViewModel = new DaylightSavingTimeViewModel(AdjustmentRule, false);
            DstStartViewModel = new DaylightSavingTimeViewModel(AdjustmentRule, true);

            IDpiTimeZoneInfo timeZoneInfo;
            // Same record choice as GetAdjustmentRule, so offset, change and transitions come from
            // one record.
            if (m_model.CurrentTimeZoneInfo.ID.Equals(ushort.MaxValue))
            {
                timeZoneInfo = m_model.CurrentTimeZoneInfo;
            }
            else
            {
                timeZoneInfo = m_model.CustomTimeZoneInfo;
            }

            // Example: a record UTCOffset of 300 gives UtcOffset -300.
            UtcOffset = Convert.ToInt32((timeZoneInfo.UTCOffset) * -1);
            // A record without adjustment rules forces change 0 and DST off, whatever its DstBias
            // holds.
            if (timeZoneInfo.ModelTimeZoneInfo.GetAdjustmentRules().Length == 0)
            {
                SetDstChangeAndUsesDst(0);
            }
            else
            {
                SetDstChangeAndUsesDst(Convert.ToInt32(timeZoneInfo.DstBias));
            }
        }

        private void SetSpinnerViewModels()
        {
            // Bounds always come from CurrentTimeZoneInfo, whichever record supplied the values;
            // the cast requires it to implement IValidationRulesSource.
            var rules = ((IValidationRulesSource)m_model.CurrentTimeZoneInfo).Rules;

            UtcOffsetViewModel = new DefaultDecimalSpinnerViewModel
            {
                Value = UtcOffset,
                Maximum = rules.GetBoundsRuleLimit<int>("UTCOffset", Bounds.Max),
                Minimum = rules.GetBoundsRuleLimit<int>("UTCOffset", Bounds.Min),
                Rules = rules,
                IsEnabled = true
            };

            // The handler is attached after the initializer, so setting the initial Value does not
            // trigger it.
            UtcOffsetViewModel.ViewModelChanged += UtcOffsetViewModel_ViewModelChanged;

            DstChangeViewModel = new DefaultDecimalSpinnerViewModel
            {
                Value = DaylightSavingTimeChange,
                Maximum = rules.GetBoundsRuleLimit<int>("DstBias", Bounds.Max),
                Minimum = rules.GetBoundsRuleLimit<int>("DstBias", Bounds.Min),
                Rules = rules,
                IsEnabled = UsesDaylightSavingTime
            };

            DstChangeViewModel.ViewModelChanged += DstChangeViewModel_ViewModelChanged;
        }

        #endregion Private Methods

        #region Private Events Handlers

        private void DstChangeViewModel_ViewModelChanged(object sender, EventArgs e)
        {
            // Only the number is copied back; UsesDaylightSavingTime is not recalculated from the
            // new value.
            DaylightSavingTimeChange = DstChangeViewModel.Value;
            RaisePropertyChanged("DaylightSavingTimeChange");
        }

        private void UtcOffsetViewModel_ViewModelChanged(object sender, EventArgs e)
        {
            UtcOffset = UtcOffsetViewModel.Value;
            RaisePropertyChanged("UtcOffset");
        }

        #endregion Private Events Handlers
    }
}
