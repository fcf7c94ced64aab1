using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using System;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface
{
    /// <summary>
    /// The presenters read and change the working configuration of the controller that the
    /// device-details editor has open (the data model's DeviceInfo).
    /// </summary>
    internal static class PresenterData
    {
        internal static IDeviceInfo Device
        {
            get { return DeviceInfo.Instance; }
        }

        internal static T WorkingObject<T>(Guid classID) where T : class, ICIPConfigObject
        {
            return Device == null ? null : Device.FindObject<T>(classID);
        }

        /// <summary>Tells the data model that a working object was edited, so it is marked dirty.</summary>
        internal static void Edited(ICIPConfigObject configObject)
        {
            if (Device != null && configObject != null)
            {
                Device.EditedConfiguationChanged(configObject);
            }
        }
    }
}
