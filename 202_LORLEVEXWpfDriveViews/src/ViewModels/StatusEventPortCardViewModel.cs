/*
 * Builds the status event cards for one port: one StatusEventCardViewModel for each of the port's
 * status event models. The cards can be filtered by the event type selected in the parent header.
 * The filter is read once in the constructor, so the cards match the selection at construction
 * time only. Each card subscribes to ScrollbarStopped here, and those subscriptions are forwarded
 * to the parent view model's event.
 */
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.WpfDriveViews.Properties;
using System;
using System.Collections.ObjectModel;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    public class StatusEventPortCardViewModel : IStatusEventPortCardViewModel
    {
        #region Private Fields

        private readonly ObservableCollection<IStatusEventCardViewModel> m_statusEventCardViewModels;
        private string m_filterType;
        private Guid m_frameworkModalEventScope;
        private IStatusEventPort m_portModel;
        private IStatusEventsViewModel m_parentVM;

        #endregion Private Fields

        #region Public Properties

        public string PortName { get; private set; }
        public int PortNumber { get; private set; }

        public ObservableCollection<IStatusEventCardViewModel> StatusEventCardViewModels
        {
            get
            {
                return m_statusEventCardViewModels;
            }
        }

        #endregion Public Properties

        #region Public Constructors

        /// <summary>
        /// Leaves all fields at their defaults: the card collection is null and no parent is set
        /// for the ScrollbarStopped accessors.
        /// </summary>
        public StatusEventPortCardViewModel() { }

        public StatusEventPortCardViewModel(IStatusEventPort portModel, IStatusEventsViewModel parentVM, Guid frameworkModalEventScope)
        {
            m_portModel = portModel;
            m_frameworkModalEventScope = frameworkModalEventScope;
            // Read once; a later change of the header selection does not rebuild these cards.
            m_filterType = parentVM.StatusEventsHeaderViewModel.SelectedStatusEventType;
            m_parentVM = parentVM;

            PortName = portModel.PortName;
            PortNumber = portModel.PortNumber;

            m_statusEventCardViewModels = new ObservableCollection<IStatusEventCardViewModel>();
            AddViewModels(portModel.StatusEventModels);
        }

        #endregion Public Constructors

        #region Private Methods

        private void AddAllEventModels(ObservableCollection<IStatusEventModel> statusEventModels)
        {
            foreach (var statusEventModel in statusEventModels)
            {
                // Passing this lets the card's ScrollbarStopped subscription reach m_parentVM.
                IStatusEventCardViewModel statusEventCardViewModel = new StatusEventCardViewModel(statusEventModel, m_frameworkModalEventScope, this);
                m_statusEventCardViewModels.Add(statusEventCardViewModel);
            }
        }

        private void AddEventModelsBasedOnFilter(ObservableCollection<IStatusEventModel> statusEventModels)
        {
            foreach (var statusEventModel in statusEventModels)
            {
                // Plain string equality, so case and spacing must match exactly.
                if (statusEventModel.StatusEventType == m_filterType)
                {
                    IStatusEventCardViewModel statusEventCardViewModel = new StatusEventCardViewModel(statusEventModel, m_frameworkModalEventScope, this);
                    m_statusEventCardViewModels.Add(statusEventCardViewModel);
                }
            }
        }

        private void AddViewModels(ObservableCollection<IStatusEventModel> statusEventModels)
        {
            // AllTypes, null or empty means no filtering. Example: with one type selected and
            // three models of which one matches, one card is built.
            if (m_filterType == Resources.AllTypes || string.IsNullOrEmpty(m_filterType))
            {
                AddAllEventModels(statusEventModels);
            }
            else
            {
                AddEventModelsBasedOnFilter(statusEventModels);
            }
        }

        #endregion Private Methods

        #region IEventPublisherViewModel
        public event EventHandler<EventArgs> ViewModelChanged
        {
            // Empty accessors: handlers added here are dropped and never called.
            add { }
            remove { }
        }

        public event EventHandler<EventArgs> ScrollbarStopped
        {
            // Handlers go directly onto m_parentVM's event, so this needs a parent set by the full
            // constructor.
            add { m_parentVM.ScrollbarStopped += value; }
            remove { m_parentVM.ScrollbarStopped -= value; }
        }

        #endregion
    }
}
