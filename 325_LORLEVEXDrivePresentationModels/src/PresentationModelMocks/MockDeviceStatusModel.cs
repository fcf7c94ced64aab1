using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Utilities;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace LORLEVEX.DrivePresentationModels.PresentationModelMocks
{
    /// <summary>
    /// <see cref="IDeviceStatusModel"/>
    /// </summary>
    public class MockDeviceStatusModel : IDeviceStatusModel
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MockDeviceStatusModel"/> class.
        /// </summary>
        public MockDeviceStatusModel()
        {
            this.StatusEventPorts = new ObservableCollection<IStatusEventPort>
            {
                new MockStatusEventPort()
            };
        }

        #endregion Constructor
        #region Properties

        public bool IsOnline
        {
            // Always reports online; the event below never fires, so that state never changes.
            get { return true; }
        }      

        public ObservableCollection<IStatusEventPort> StatusEventPorts { get; private set; }


        #endregion Properties

        #region Events

        /// <summary>
        /// <see cref="IDeviceStatusModel.OnlineStateChanged"/>
        /// </summary>
        public event EventHandler<EventArgs> OnlineStateChanged
        {
            // Handlers are ignored, so subscribers are never called.
            add { }
            remove { }
        }

        #endregion Events

        #region Integration Methods

        public void SetStatusEventPorts(ObservableCollection<IStatusEventPort> value)
        {
            this.StatusEventPorts = value;
        }

        #endregion Integration Methods

        #region Functions

        /// <summary>
        /// <see cref="IDeviceStatusModel.ResetDevice"/>
        /// </summary>
        /// <param name="portNumber"></param>
        /// <returns></returns>
        public Task<Result> ResetDevice(int portNumber)
        {
            // Returns null rather than a task, so a caller that awaits this directly would throw.
            return null;
        }

        /// <summary>
        /// <see cref="IDeviceStatusModel.GetIsResetSupported(int)"/>
        /// </summary>
        /// <param name="portNumber">Port number to be used in determining if reset is supported.</param>
        public bool GetIsResetSupported(int portNumber)
        {
            // Reset is reported as supported for every port number.
            return true;
        }

        /// <summary>
        /// <see cref="IDeviceStatusModel.GetIsResetSupported()"/>
        /// </summary>
        public bool GetIsResetSupported()
        {
            return true;
        }
        #endregion Functions
    }
}
