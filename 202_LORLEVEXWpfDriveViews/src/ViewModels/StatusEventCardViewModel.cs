/*
 * Drives one status event card. It shows the status, trip instance and type from an
 * IStatusEventModel and hosts a StatusEventsDatagrid whose view model reads the same model. Model
 * updates run only while ViewRef is visible to the user; this is checked on page load and each
 * time the parent reports that scrolling stopped, and updates stop on unload. UpdateStatusEvents
 * hands the grid a list snapshot and refreshes the visibility properties. It runs on load, when
 * EventEntryModels changes and after the queue is cleared.
 */
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfDriveViews.Components;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    public class StatusEventCardViewModel : NotifyPropertyChanged, IStatusEventCardViewModel
    {
        #region Private Fields

        private readonly WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent<EventArgs>();
        private IStatusEventModel m_statusEventModel;
        private StatusEventsDatagridViewModel m_statusEventsDatagridViewModel;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// While this is null, visibility checks treat the card as hidden.
        /// </summary>
        public Visual ViewRef { get; set; }
        public ICommand ClearQueue { get; private set; }
        public ICommand ClearStatus { get; private set; }
        public bool IsClearQueueVisible { get { return m_statusEventModel.IsClearQueueVisible; } }
        public bool IsClearStatusVisible { get { return m_statusEventModel.IsClearStatusVisible; } }

        /// <summary>
        /// Reads the model's live list, while IsNoQueueItemsMessageVisible reads the grid's
        /// snapshot; the two can differ until UpdateStatusEvents copies the list.
        /// </summary>
        public bool IsDatagridVisible { get { return m_statusEventModel.EventEntryModels.IsNotNull() && m_statusEventModel.EventEntryModels.Count != 0; } }

        public bool IsNoQueueItemsMessageVisible { get { return m_statusEventsDatagridViewModel.StatusEventsList.IsNull() || m_statusEventsDatagridViewModel.StatusEventsList.Count == 0; } }
        public bool IsStatusTextVisible { get { return m_statusEventModel.IsStatusSupported; } }
        public bool IsTripInstanceTextVisible { get { return m_statusEventModel.IsTripInstanceSupported; } }
        public string Status { get { return m_statusEventModel.Status; } }
        public string StatusEventType { get { return m_statusEventModel.StatusEventType; } }
        public string TripInstance { get { return m_statusEventModel.TripInstance; } }
        public StatusEventsDatagrid StatusEventsDatagridView { get; private set; }
        public ICommand PageLoad { get; private set; }
        public ICommand PageUnload { get; private set; }

        #endregion Public Properties

        #region Public Constructors

        public StatusEventCardViewModel(IStatusEventModel statusEventModel, Guid frameworkModalEventScope, IStatusEventPortCardViewModel parentVM)
        {
            m_statusEventModel = statusEventModel;
            // Must run first, because the model handler and commands reach the grid view model
            // through UpdateStatusEvents.
            InstantiateDatagridView(frameworkModalEventScope);
            ClearStatus = new RelayCommand(SendClearStatusCommand);
            ClearQueue = new RelayCommand(SendClearQueueCommand);
            m_statusEventModel.PropertyChanged += M_statusEventModel_PropertyChanged;
            // The parent passes this subscription on to its own parent, so parentVM must not be
            // null.
            parentVM.ScrollbarStopped += ScrollBarStoppedAction;
            PageLoad = new RelayCommand(PageLoadEvent);
            PageUnload = new RelayCommand(PageUnloadEvent);
        }

        #endregion Public Constructors

        #region Private Methods

        private void M_statusEventModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these three names are acted on; changes to other properties, such as those
            // behind the IsClear getters, are not announced here.
            if (e.PropertyName == "Status")
            {
                RaisePropertyChanged("Status");
            }
            else if (e.PropertyName == "TripInstance")
            {
                RaisePropertyChanged("TripInstance");
            }
            else if (e.PropertyName == "EventEntryModels")
            {
                UpdateStatusEvents();
            }
        }

        private void ScrollBarStoppedAction(object sender, EventArgs e)
        {
            CheckUserVisibility();
        }

        private void InstantiateDatagridView(Guid frameworkModalEventScope)
        {
            StatusEventsDatagridView = new StatusEventsDatagrid();
            m_statusEventsDatagridViewModel = MakeStatusEventsDatagridViewModel(frameworkModalEventScope);
            StatusEventsDatagridView.DataContext = m_statusEventsDatagridViewModel;
        }

        private void PageLoadEvent(object obj)
        {
            CheckUserVisibility();
            UpdateStatusEvents();
        }

        private void PageUnloadEvent(object obj)
        {
            m_statusEventModel.StopUpdates();
        }

        private void CheckUserVisibility()
        {
            // A null ViewRef and a hidden view both stop updates; this runs again every time
            // scrolling stops.
            if (ViewRef?.IsUserVisible() ?? false)
            {
                m_statusEventModel.StartUpdates();
            }
            else
            {
                m_statusEventModel.StopUpdates();
            }
        }

        private StatusEventsDatagridViewModel MakeStatusEventsDatagridViewModel(Guid frameworkModalEventScope)
        {
            return new StatusEventsDatagridViewModel(m_statusEventModel, frameworkModalEventScope);
        }

        private void SendClearQueueCommand(object obj)
        {
            // The refresh runs right after clearing, so the grid and the empty-queue message
            // update without waiting for a model notification.
            m_statusEventModel.ClearQueue();
            UpdateStatusEvents();
        }

        private void SendClearStatusCommand(object obj)
        {
            // No refresh here; Status changes on screen only when the model raises a Status
            // change.
            m_statusEventModel.ClearStatus();
        }

        private void UpdateStatusEvents()
        {
            // ToList gives the grid its own snapshot; EventEntryModels must not be null here,
            // since ToList throws ArgumentNullException on a null source.
            m_statusEventsDatagridViewModel.StatusEventsList = m_statusEventModel.EventEntryModels.ToList();
            RaisePropertyChanged("StatusEventsDatagridView");
            RaisePropertyChanged("IsNoQueueItemsMessageVisible");
            RaisePropertyChanged("IsDatagridVisible");
        }

        #endregion Private Methods
    }
}
