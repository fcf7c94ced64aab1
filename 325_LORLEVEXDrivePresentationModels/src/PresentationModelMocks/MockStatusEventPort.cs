/*
 * Fake port that holds status event models. The constructor seeds one MockStatusEventModel with an
 * empty entry list, and the Set methods let callers replace the port name, number and model
 * collection. The clear and live-update methods are empty, so calling them changes nothing.
 */
using LORLEVEX.DrivePresentationModels.PresentationModels;
using System.Collections.ObjectModel;

namespace LORLEVEX.DrivePresentationModels.PresentationModelMocks
{
    /// <summary>
    /// <see cref="IStatusEventPort"/>
    /// </summary>
    public class MockStatusEventPort : IStatusEventPort
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MockStatusEventPort"/> class.
        /// </summary>
        public MockStatusEventPort()
        {
            StatusEventModels = new ObservableCollection<IStatusEventModel>
            {
                new MockStatusEventModel
                {
                // An empty collection rather than null lets a view bind to and enumerate the
                // entries of the seeded model.
                EventEntryModels = new ObservableCollection<IEventEntryModel>(),
                }
            };         
        }      

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Null until SetPortName is called; PortNumber likewise stays 0 until SetPortNumber is
        /// called.
        /// </summary>
        public string PortName { get; private set; }
        public int PortNumber { get; private set; }

        /// <summary>
        /// <see cref="IStatusEventPort.StatusEventModels"/>
        /// </summary>
        public ObservableCollection<IStatusEventModel> StatusEventModels { get; private set; }


        #endregion Properties

        #region Functions

        /// <summary>
        /// <see cref="IStatusEventPort.ClearQueue"/>
        /// </summary>
        public void ClearQueue()
        {
        }

        /// <summary>
        /// <see cref="IStatusEventPort.ClearStatusEventType"/>
        /// </summary>
        public void ClearStatusEventType()
        {
        }

        #endregion Functions

        public void SetPortName(string value)
        {
            PortName = value;
        }

        public void SetPortNumber(int value)
        {
            PortNumber = value;
        }

        /// <summary>
        /// Replaces the collection reference. The class raises no change notification, so views see
        /// the new collection only when they read the property again.
        /// </summary>
        public void SetStatusEventModels(ObservableCollection<IStatusEventModel> value)
        {
            StatusEventModels = value;
        }

        #region Live Updates
        /// <summary>
        /// Stops any live updates
        /// </summary>
        public void DisableLiveUpdates()
        {

        }


        /// <summary>
        /// (Re)starts any live updates
        /// </summary>
        public void EnableLiveUpdates()
        {

        }

        #endregion Live Updates
    }
}
