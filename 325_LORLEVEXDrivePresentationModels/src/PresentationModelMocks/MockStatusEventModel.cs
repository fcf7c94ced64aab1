/*
 * Fake status event for views. Every displayed value is stored by a Set method and exposed through
 * a getter, except EventEntryModels, which also has a public setter so it can be filled in an
 * object initializer. The two events discard subscriptions, so no handler is ever called, and
 * StartUpdates and StopUpdates do nothing. ClearQueue and ClearStatus only show a message box. The
 * class derives from NotifyPropertyChanged, but the Set methods raise no notifications, so values
 * should be set before a view binds to them.
 */
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace LORLEVEX.DrivePresentationModels.PresentationModelMocks
{
    public class MockStatusEventModel : NotifyPropertyChanged, IStatusEventModel
    {
        #region Properties

        public int Code { get; private set; }

        public string Description { get; private set; }

        /// <summary>
        /// Stays null unless assigned here or through SetEventEntryModels; MockStatusEventPort
        /// assigns an empty collection.
        /// </summary>
        public ObservableCollection<IEventEntryModel> EventEntryModels { get; set; }

        public bool IsClearQueueVisible { get; private set; }

        public bool IsClearStatusVisible { get; private set; }

        public int Number { get; private set; }

        public string Status { get; private set; }

        public string StatusEventType { get; private set; }

        /// <summary>
        /// Holds DateTime.MinValue until SetTime is called.
        /// </summary>
        public DateTime Time { get; private set; }

        public string TripInstance { get; private set; }

        public bool IsStatusSupported { get; private set; }

        public bool IsTripInstanceSupported { get; private set; }

        #endregion Properties

        #region Events 

        /// <summary>
        /// <see cref="IStatusEventModel.StatusChanged"/>
        /// </summary>
        public event EventHandler<EventArgs> StatusChanged
        {
            // The empty accessors drop the handler, so subscribing and unsubscribing both do
            // nothing.
            add { }
            remove { }
        }

        /// <summary>
        /// <see cref="IStatusEventModel.TripInstanceChanged"/>
        /// </summary>
        public event EventHandler<EventArgs> TripInstanceChanged
        {
            add { }
            remove { }
        }
        #endregion Events

        #region Functions   

        /// <summary>
        /// <see cref="IStatusEventModel.ClearQueue"/>
        /// </summary>
        public void ClearQueue()
        {
            // MessageBox.Show blocks until the user closes the box, so the caller waits on this.
            System.Windows.MessageBox.Show("This is a demonstration of the ClearQueue() method in MockStatusEventModel");
        }

        /// <summary>
        /// <see cref="IStatusEventModel.ClearStatus"/>
        /// </summary>
        public void ClearStatus()
        {
            System.Windows.MessageBox.Show("This is a demonstration of the ClearStatus() method in MockStatusEventModel");
        }

        /// <summary>
        /// <see cref="IStatusEventModel.StartUpdates"/>
        /// </summary>
        public void StartUpdates()
        {
        }

        /// <summary>
        /// <see cref="IStatusEventModel.StopUpdates"/>
        /// </summary>
        public void StopUpdates()
        {
        }

        #endregion Functions

        #region Integration Methods

        /// <summary>
        /// Each Set method overwrites one property with no validation, so any code, text or time is
        /// accepted.
        /// </summary>
        public void SetCode(int value)
        {
            Code = value;
        }

        public void SetDescription(string value)
        {
            Description = value;
        }

        public void SetIsClearQueueVisible(bool value)
        {
            IsClearQueueVisible = value;
        }

        public void SetIsClearStatusVisible(bool value)
        {
            IsClearStatusVisible = value;
        }

        public void SetNumber(int value)
        {
            Number = value;
        }

        public void SetStatus(string value)
        {
            Status = value;
        }

        public void SetStatusSupported(bool value)
        {
            IsStatusSupported = value;
        }

        public void SetStatusEventType(string value)
        {
            StatusEventType = value;
        }

        /// <summary>
        /// Stored as given, with no time zone conversion.
        /// </summary>
        public void SetTime(DateTime value)
        {
            Time = value;
        }

        public void SetTripInstance(string value)
        {
            TripInstance = value;
        }

        public void SetTripInstance(bool value)
        {
            IsStatusSupported = value;
        }

        public void SetIsTripInstanceSupported(bool value)
        {
            IsTripInstanceSupported = value;
        }

        public void SetEventEntryModels(ObservableCollection<IEventEntryModel> values)
        {
            EventEntryModels = values;
        }

        #endregion Integration Methods
    }
}
