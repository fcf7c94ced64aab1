using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.Message;
using System;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
  /// <summary>
  /// Internal view of a logic module used by the editor plugin to send messages and report changes.
  /// </summary>
  internal interface IDpiDeviceLogixClient : IDeviceLogixClientInfo
  {
    DeviceLogixPlugin DlxPlugin { get; }

    IDpiDeviceLogixClass DeviceLogixClass { get; }

    /// <summary>
    /// Asynchronous send; the callback receives the reply bytes or the error.
    /// </summary>
    void SendDlxMessage(CipMessage message, UInt32 messageId, Action<Response<Byte[]>> callback);

    /// <summary>
    /// Set once this client's own editor has closed.
    /// </summary>
    Boolean MyEditorWasClosed { get; set; }

    String Description { get; }

    AsaKey Key { get; }

    /// <summary>
    /// Called when the logic configuration changes so dependent data can refresh.
    /// </summary>
    void DlxConfigurationChanged();

    Byte[] DeviceLogixCapabilities
    {
      get;
    }

    Boolean IsAnyEditorOpen
    {
      get;
    }

    Boolean CanSendNativeCipMessages
    {
      get;
    }
  }
}
