//*************************************************************************************************
//  DpiDeviceLogixClient.cs
//  File defines the class to support the most basic functions of a DLX client request.
//
//*************************************************************************************************
using System;

using LORLEVEX.Utilities;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
    /// <summary>
    /// Defines a class for DLX client access to the device
    /// </summary>
    /// <remarks>This IS NOT for the user interface client device which has a UDC version of this now.</remarks>
    internal abstract class DpiDeviceLogixClient : IDpiDeviceLogixClient, IDeviceLogixClientInfo
    {
        /// <summary>Gets the DLX plugin that's directing this client.</summary>
        /// <value>The DLX plugin.</value>
        public abstract DeviceLogixPlugin DlxPlugin { get; }

        /// <summary>Gets the device logix class.</summary>
        /// <value>The device logix class.</value>
        public abstract IDpiDeviceLogixClass DeviceLogixClass { get; }

        /// <summary>Sends the CIP message.</summary>
        /// <param name="message">The message.</param>
        /// <param name="messageId">Message identifier to identify which message type the response is for.</param>
        /// <param name="callback">The callback to inform when a response is received.</param>
        /// <exception cref="System.NullReferenceException">
        /// Thrown when sent or callback is null.
        /// </exception>
        public abstract void SendDlxMessage(CipMessage message, UInt32 messageId, Action<Response<Byte[]>> callback);

        /// <summary>Gets a value indicating whether client implementation can use native msgs to talk to DLX.</summary>
        /// <value>
        /// <c>true</c> if this instance can send native CIP messages; otherwise, <c>false</c>.
        /// </value>
        public abstract bool CanSendNativeCipMessages { get; }

        /// <inheritdoc />
        public abstract bool IsMyEditorLaunched { get; }

        /// <summary>Gets the user program to be downloaded or where to store the uploaded data.</summary>
        /// <value>The user program.</value>
        public abstract ReadOnlyList<Byte> UserProgram { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DpiDeviceLogixClient"/> class.
        /// </summary>
        /// <param name="plugin">The plugin.</param>
        public DpiDeviceLogixClient(DeviceLogixPlugin plugin)
        {
            // Each helper is taken from the plugin when it has one of the right type and created
            // otherwise; a null plugin makes all three new.
            m_progress = plugin?.ClientAccess.ProgressDialog as DpiDlxProgress;
            m_progress = (m_progress != null) ? m_progress : new DpiDlxProgress(this);

            m_clientSite = plugin?.ClientAccess.ClientSite as DpiDlxClientSite;
            // A new client site is given the progress object chosen above so both report through
            // the same dialog.
            m_clientSite = (m_clientSite != null) ? m_clientSite : new DpiDlxClientSite(this, m_progress);

            m_editorMessaging = plugin?.ClientAccess.CommAccess as DpiDlxEditorMessaging;
            // A new editor messaging object is bound to this client when the plugin has none to
            // share.
            m_editorMessaging = (m_editorMessaging != null) ? m_editorMessaging : new DpiDlxEditorMessaging(this);
        }

        // IClientDerived Members

        /// <summary>
        /// Gets or sets a value indicating whether the my editor was closed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if my editor was closed otherwise, <c>false</c>.
        /// </value>
        public virtual bool MyEditorWasClosed { get; set; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public virtual String Description => String.Empty;

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        public virtual AsaKey Key => default(AsaKey);

        /// <summary>
        ///   Called when the configuration or state string is changed that requires additional client setup. In either case the device logix configuration
        ///   attribute is read and editor conditions are checked, so use this method to assign new state or configuration that is need for client convenience or for
        ///   device logix.
        /// </summary>
        public virtual void DlxConfigurationChanged()
        {
        }

        /// <summary>
        /// Gets or sets the device logix capabilities.
        /// </summary>
        /// <value>The device logix capabilities.</value>
        public virtual byte[] DeviceLogixCapabilities { get; set; }

        /// <summary>
        /// Gets the value indicating that any editor is also open.
        /// </summary>
        /// <value>
        ///  <c>true</c> if the editor open; otherwise, <c>false</c>.
        /// </value>
        public bool IsAnyEditorOpen { get; private set; }

        /// <summary>
        /// Returns whether this client can write to device logix attributes at this time.
        /// </summary>
        /// <value>
        ///   <c>true</c> if allowed to write otherwise, <c>false</c> returns false.
        /// </value>
        public virtual bool AllowWrites => false;

        /// <summary>Gets the client site access.</summary>
        /// <value>The client site.</value>
        public IDlxIdfClientSite ClientSite => m_clientSite;

        /// <summary>Gets the communication access.</summary>
        /// <value>The communication access.</value>
        public IExmCipComms CommAccess => m_editorMessaging;

        /// <summary>Gets the progress dialog.</summary>
        /// <value>The progress dialog.</value>
        public IDlxProgressDlg ProgressDialog => m_progress;

        /// <summary>Sets the editor launched state.</summary>
        /// <param name="isEditorLaunched">if set to <c>true</c> [is editor launched].</param>
        public void SetEditorLaunchedState(bool isEditorLaunched)
        {
            // Only this method changes IsAnyEditorOpen; it records whether any editor is open and
            // has no effect on IsMyEditorLaunched.
            IsAnyEditorOpen = isEditorLaunched;
        }

        private DpiDlxClientSite m_clientSite;

        private DpiDlxEditorMessaging m_editorMessaging;

        private DpiDlxProgress m_progress;

    }
}
