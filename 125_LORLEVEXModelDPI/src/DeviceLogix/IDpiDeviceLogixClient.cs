using System;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
    /// <summary>
    /// The device side that the DeviceLogix editor's client site, progress dialog and messaging
    /// talk to: the device's DeviceLogix class, its identity and its message path.
    /// </summary>
    internal interface IDpiDeviceLogixClient : IDeviceLogixClientInfo
    {
        DeviceLogixPlugin DlxPlugin { get; }

        IDpiDeviceLogixClass DeviceLogixClass { get; }

        /// <summary>
        /// Sends a message of the editor to the device; the answer comes back through the callback.
        /// </summary>
        void SendDlxMessage(CipMessage message, UInt32 messageId, Action<Response<Byte[]>> callback);

        bool CanSendNativeCipMessages { get; }

        /// <summary>
        /// Set when the editor of this device was closed, so the next launch starts anew.
        /// </summary>
        bool MyEditorWasClosed { get; set; }

        /// <summary>
        /// The device's name as the editor shows it.
        /// </summary>
        String Description { get; }

        AsaKey Key { get; }

        byte[] DeviceLogixCapabilities { get; }

        void DlxConfigurationChanged();
    }
}
