//*************************************************************************************************
//  DlxClient.cs
//  File defines the class to support the most basic functions of a DLX client request.
//
//*************************************************************************************************
using System;

using LORLEVEX.Model.DPI.CipAccess;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
    /// <summary>
    /// Defines a class for DLX client access to the device
    /// </summary>
    /// <remarks>This IS NOT for the user interface client device which has a UDC version of this now.</remarks>
    internal class DlxClient : DpiDeviceLogixClient, IDisposable
    {
        /// <summary>Gets the DLX plugin that's directing this client.</summary>
        /// <value>The DLX plugin.</value>
        public override DeviceLogixPlugin DlxPlugin { get; }

        /// <summary>Gets the device logix class.</summary>
        /// <value>The device logix class.</value>
        public override IDpiDeviceLogixClass DeviceLogixClass { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DlxClient" /> class.
        /// </summary>
        /// <param name="plugin">The plugin.</param>
        /// <param name="dpiCipAccessClass">The DPI cip access class.</param>
        /// <param name="canSendNativeCip">if set to <c>true</c> [can send native cip].</param>
        public DlxClient(DeviceLogixPlugin plugin, IDpiCipAccessClass dpiCipAccessClass, bool canSendNativeCip) : base(plugin)
        {
            // With no plugin given, this client creates its own plugin and also owns it, which is
            // why Dispose releases it.
            DlxPlugin = plugin ?? new DeviceLogixPlugin(this);
            // The access class must also be an IDpiModuleData, or this cast throws before the
            // client is usable.
            DeviceLogixClass = ((IDpiModuleData)dpiCipAccessClass).Owner.DeviceLogix;
            m_cipAccess = dpiCipAccessClass;

            // Fixed at construction, so every message for this client's lifetime takes the same
            // route.
            this.CanSendNativeCipMessages = canSendNativeCip;
        }

        /// <summary>Sends the CIP message.</summary>
        /// <param name="message">The message.</param>
        /// <param name="messageId">Message identifier to identify which message type the response is for.</param>
        /// <param name="callback">The callback to inform when a response is received.</param>
        /// <exception cref="System.NullReferenceException">
        /// Thrown when sent or callback is null.
        /// </exception>
        public override void SendDlxMessage(CipMessage message, UInt32 messageId, Action<Response<Byte[]>> callback)
        {
            if (this.CanSendNativeCipMessages)
            {
                // Native messages go straight over the connection; otherwise they are sent through
                // the CIP access class.
                m_cipAccess.Connection.SendMessage(message, messageId, callback);
            }
            else
            {
                m_cipAccess.SendCipMessage(message, messageId, callback);
            }
        }

        /// <summary>
        /// Gets the value indicating that editor wasn't launched (is not device logix based).
        /// </summary>
        /// <value>
        ///  <c>true</c> if the editor open; otherwise, <c>false</c>.
        /// </value>
        public override bool IsMyEditorLaunched => false;

        /// <summary>
        /// Gets the device logix user program.
        /// </summary>
        public override ReadOnlyList<byte> UserProgram => null;

        /// <summary>
        /// Gets a value indicating whether client implementation can use native msgs to talk to DLX.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance can send native CIP messages; otherwise, <c>false</c>.
        /// </value>
        public override bool CanSendNativeCipMessages { get;  }

        #region IDisposable Support      

        /// <summary>   Releases unmanaged and - optionally - managed resources. </summary>      
        public void Dispose()
        {
            // dispose managed state (managed objects)..
            if (DlxPlugin.IsNotNull())
            {
                // The plugin is disposed even when it was passed in by the caller, so a shared
                // plugin must not be used after this client is disposed.
                DlxPlugin.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// The DPI CIP access class used to send messages to the device.
        /// </summary>
        private IDpiCipAccessClass m_cipAccess;
    }
}
