/*
 * Supplies a status events data grid. At construction it copies the entries of a status event
 * model into a list. Whether the time column shows, and what its header says, are taken from the
 * first entry only. A details command looks up an entry by its number and publishes a blocking
 * modal event that shows that entry's details view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfDriveViews.Properties;
using LORLEVEX.WpfDriveViews.Views;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    public class StatusEventsDatagridViewModel : NotifyPropertyChanged
    {
        private List<IEventEntryModel> m_statusEventsList;

        public List<IEventEntryModel> StatusEventsList
        {
            get
            {
                return m_statusEventsList;
            }

            set
            {
                // Time column visibility and header depend on the list, so both are re-raised with
                // it.
                m_statusEventsList = value;
                RaisePropertyChanged("StatusEventsList");
                RaisePropertyChanged("IsTimeColumnVisible");
                RaisePropertyChanged("TimeColumnHeaderText");
            }
        }

        public Guid FrameworkModalEventScope { get; private set; }

        public bool IsTimeColumnVisible
        {
            get
            {
                return GetIsTimeColumVisible();
            }
            
        }
        public ICommand MoreDetaisButtonCommand { get; private set; }

        public string TimeColumnHeaderText
        {
            get
            {
                return GetTimeColumnHeaderText();
            }
        }

        public BitmapSource TripWarningIcon { get { return Resources.StatusWarning.GetImageSource(); } }

        public StatusEventsDatagridViewModel(IStatusEventModel statusEventModel, Guid frameworkModelEventScope)
        {
            this.MoreDetaisButtonCommand = new RelayCommand(this.MoreDetaisButtonCommandAction);
            FrameworkModalEventScope = frameworkModelEventScope;
            StatusEventsList = statusEventModel.EventEntryModels.ToList();
        }

        private bool GetIsTimeColumVisible()
        {
            // The first entry decides for the whole grid; with no entries the column is hidden.
            var firstItem = StatusEventsList.FirstOrDefault();
            if (firstItem == null)
            {
                return false;
            }
            return firstItem.Time.HasContent();
        }

        private string GetTimeColumnHeaderText()
        {
            var firstItem = StatusEventsList.FirstOrDefault();
            if (firstItem.IsNotNull())
            {
                // An empty list gives an empty header.
                return firstItem.TimeColumnHeaderText;
            }
            return string.Empty;
        }

        private void MoreDetaisButtonCommandAction(object obj)
        {
            // The command parameter must be a boxed int event number; if no entry has that number,
            // the details view receives null.
            IEventEntryModel eventModel = StatusEventsList.FirstOrDefault(x => x.Number == (int)obj);
            StatusEventMoreDetailsView details = new StatusEventMoreDetailsView(eventModel, FrameworkModalEventScope);
            UdcFullBlockingEventArgs args = new UdcFullBlockingEventArgs(FrameworkModalEventScope);
            args.BlockingContent = new Framework.UI.UDCModalDialog(details, FrameworkModalEventScope);
            args.Width = 450;
            // Opens the details as a fitted modal 450 units wide within the framework's modal
            // event scope.
            args.Mode = (int)Framework.API.Contracts.BlockingMode.Fitted;
            EventAggregatorSingleton.Instance.EventAggregator.Publish<UdcFullBlockingEventArgs>(args);
        }
    }
}
