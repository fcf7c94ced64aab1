using LORLEVEX.Model.Core;
using System.Linq;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    /// Implemented by device implementations which handle invoking the framework required mechanism for doing work on load.
    /// Method and property contracts typically circumvent the core framework
    /// </summary>
    public interface ILoadNode
    {
        /// <summary>
        /// whether the device is being reconnected or not
        /// </summary>
        bool IsReconnecting { get; }
        /// <summary>
        /// When we load a device from disc we may not be to connect to it
        /// In this case we will create a temporary device to allow the user to take action  
        /// </summary>
        bool IsTemporaryDevice { get; }

        /// <summary>
        /// Called by the core framework on load
        /// </summary>
        /// <param name="node"></param>
        void LoadNode(INode node);

        /// <summary>
        /// Used to allow the user to reconnect a device which in the 
        /// Temporary Device State
        /// </summary>
        void ReconnectDevice();

        /// <summary>
        /// Removes a connection to a device that exists in a temporary device state
        /// </summary>
        void RemoveConnection();

        /// <summary>
        /// This is called when we are importing an already existing device into the project.  
        /// </summary>
        void AddDeviceToProject();
    }
}
