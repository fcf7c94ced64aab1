using System;
using System.Collections.Generic;

using LORLEVEX.PresentationModels.ViewModels;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    using System.Collections.ObjectModel;
    using System.Globalization;
    using DrivePresentationModels.PresentationModels;
    using Properties;
    using Utilities;

    /// <summary>
    /// ViewModel for Status Event More Detail Dialog 
    /// </summary>
    public class StatusEventMoreDetailsEventViewModel : IStatusEventMoreDetailsEventViewModel
    {
        private Guid m_frameworkModalEventScope;

        /// <summary>
        /// Event Code
        /// </summary>
        public int Code
        {
            get;
            private set;
        }

        /// <summary>
        /// Event Description
        /// </summary>
        public string Description
        {
            get;
            private set;
        }

        /// <summary>
        /// Has Time
        /// </summary>
        public bool HasTime => Time != string.Empty;

        /// <summary>
        /// Event Number
        /// </summary>
        public int Number
        {
            get;
            private set;
        }

        /// <summary>
        /// Status event type e.g. US_EVENT / US_WARNING / US_NOTICE
        /// </summary>
        public string StatusEventType
        {
            get;
            private set;
        }

        /// <summary>
        /// Time of Event
        /// </summary>
        public string Time
        {
            get;
            private set;
        }

        /// <summary>
        /// Parameter Status Event Model Collection
        /// </summary>
        public ObservableCollection<IParameterStatusEventModel> ParameterStatusEventModels
        {
            get;
            private set;
        }

        /// <summary>
        /// Parameter List Display
        /// </summary>
        public bool IsParameterListDisplayed
        {
            get;
            private set;
        }

        /// <summary>
        /// Custom title for Status Event Dialog
        /// </summary>
        public string DialogTitle => string.Format(CultureInfo.CurrentCulture, Resources.MoreDetailsHeader, StatusEventType, Number);


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="statusEventModel">IEventEntryModel</param>
        /// <param name="frameworkModalEventScope">App Scope</param>
        public StatusEventMoreDetailsEventViewModel(IEventEntryModel statusEventModel, Guid frameworkModalEventScope)
        {
            m_frameworkModalEventScope = frameworkModalEventScope;
            
            // Values are copied once here, so later changes to the entry are not reflected.
            InitializeStatusEventInfo(statusEventModel);
        }

        /// <summary>
        /// Setup ViewModel initial properties
        /// </summary>
        /// <param name="statusEvent">IEventEntryModel</param>
        private void InitializeStatusEventInfo(IEventEntryModel statusEvent)
        {
            Description = statusEvent.Description;
            Code = statusEvent.Code;
            Number = statusEvent.Number;
            StatusEventType = statusEvent.StatusEventType;
            Time = statusEvent.Time;

            BuildParameterList(statusEvent);
        }

        /// <summary>
        /// Build Parameter List
        /// </summary>
        /// <param name="statusEvent">IEventEntryModel</param>
        private void BuildParameterList(IEventEntryModel statusEvent)
        {
            var parameterModel = statusEvent as IEventEntryParametersModel;
            // The parameter list is shown only for entries that implement
            // IEventEntryParametersModel and have at least one parameter; otherwise
            // ParameterStatusEventModels stays null.
            if (parameterModel.IsNotNull() && parameterModel.ParameterStatusEventModels.Count > 0)
            {
                ParameterStatusEventModels = parameterModel.ParameterStatusEventModels;
                IsParameterListDisplayed = true;
            }
            else
            {
                IsParameterListDisplayed = false;
            }
        }



        /// <summary>View Model changed</summary>
        public event EventHandler<EventArgs> ViewModelChanged
        {
            // Subscriptions are discarded, so this event never reaches any handler.
            add
            { }
            remove
            { }
        }
    }
}
