using System;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;

namespace SELDALOR.Micro800Controller
{
    /// <summary>
    /// This class is derived from System.EventArgs
    /// to hold data for change in system status.
    /// </summary>
    public sealed class SystemStatusChange : EventArgs
    {
        public SystemStatus StatusObject { get; private set; }

        public SystemStatusChange(SystemStatus statusObject)
        {
            // Stores the reference as passed.
            StatusObject = statusObject;
        }

        public SystemStatus GetCopyOfCurrStatus()
        {
            // The cast requires the status object to derive from CIPObject; any other type throws
            // InvalidCastException.
            return (SystemStatus)((CIPObject)StatusObject).DeepCopy();
        }
    }
}
