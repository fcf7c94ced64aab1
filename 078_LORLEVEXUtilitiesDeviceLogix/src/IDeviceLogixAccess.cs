using System;
using System.Collections.Generic;

using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Utilities.DeviceLogix
{
    /// <summary>
    /// Interface to access Device Logix services
    /// </summary>
    public interface IDeviceLogixAccess
    {
        /// <summary>
        /// Uploads the capabilities for this Device Logix instance from the device
        /// </summary>
        /// <returns></returns>
        Response<byte[]> UploadDeviceLogixCapabilities();

        /// <summary>
        /// Retrieves the Device Logix data
        /// </summary>
        /// <param name="performUpload"></param>
        /// <returns>Result code from the Device Logix Editor and the Device Logix data as the response</returns>
        Response<byte[]> GetDeviceLogixHlpData(bool performUpload);

        /// <summary>
        /// Converts an HLP blob into the padded configuration bytes; the outcome and the data come
        /// back together in the response.
        /// </summary>
        Response<byte[]> GetPaddedConfigDataFromHlpBlob(byte[] hlpBlobToConvert);

        /// <summary>
        /// Pulls the CIP message configuration out of an HLP blob, returned as a list inside the
        /// response.
        /// </summary>
        Response<List<CipMessage>> GetCipMessagesConfigData(byte[] hlpBlobToConvert);

        /// <summary>
        /// Launches and controls the Device Logix editor
        /// </summary>
        /// <param name="editorState">The UI state of the editor when opened</param>
        /// <param name="callback">Called with the result of the launch</param>
        void LaunchDeviceLogixEditor(DeviceLogixEditorState editorState, Action<Response> callback);

        /// <summary>
        /// Passes the result of a CIP message back in, keyed by the message id it carries.
        /// </summary>
        void SetMessageResponse(MessageResponseData responseData);

        /// <summary>
        /// Compares the passed Device Logix HLP data to the device's default settings
        /// </summary>
        /// <param name="hlpBlob"></param>
        /// <returns>Result code from the Device Logix Editor and the compare status as the response</returns>
        Response<bool> CompareToDefault(byte[] hlpBlob);

        /// <summary>
        /// Compares the passed Device Logix HLP data to the device's settings
        /// </summary>
        /// <param name="sourceHlpData"></param>
        /// <param name="targetHlpData"></param>
        /// <returns>Result code from the Device Logix Editor and the compare status as the response</returns>
        Response<CompareResult> CompareToTarget(byte[] sourceHlpData, byte[] targetHlpData);

        /// <summary>
        /// Set the Device Logix HLP data to the device
        /// </summary>
        /// <param name="hlpData"></param>
        /// <returns>Result code from the Device Logix Editor</returns>
        Result DownloadDeviceLogixHlpData(byte[] hlpData);

        /// <summary>
        /// Close the Device Logix editor
        /// </summary>
        /// <returns>Result code from the Device Logix Editor</returns>
        Result CloseDeviceLogixEditor();

        /// <summary>
        /// Verify the current device configuration's Device logix settings
        /// </summary>
        /// <returns>Result code from the Device Logix Editor, where true value of response returns true if the device settings are valid, otherwise false</returns>
        Response<bool> VerifyEditorConfiguration();

        /// <summary>
        /// Gets the logic enable status
        /// </summary>
        /// <returns>Logic enabled status</returns>
        Response<LogicEnabledStatus> GetLogicEnable();

        /// <summary>
        /// Sets the logic enable status
        /// <param name="value">Logic enable status to set</param>
        /// </summary>
        /// <returns>Logic enabled status</returns>
        Response<LogicEnabledStatus> SetLogicEnable(LogicEnabledStatus value);

        /// <summary>
        /// Load user logic binary file from the disk to Device Logix editor
        /// <param name="online">Identify the current editor type</param>
        /// </summary>
        /// <returns></returns>
        Result LoadUserProgram(bool online);

        /// <summary>
        /// Clear the identity to unknown.
        /// </summary>
        /// <returns></returns>
        Result ClearEditorType();

        /// <summary>
        /// Gets the configuration properties of the device
        /// <param name="isOnline">Perform online or offline access to device</param>
        /// </summary>
        /// <returns></returns>
        Response<ConfigProperties> GetConfigProperties(bool isOnline);

        /// <summary>
        /// Sets the configuration properties of the device
        /// <param name="properties"></param>
        /// <param name="isOnline">Perform online or offline access to device</param>
        /// </summary>
        /// <returns></returns>
        Result SetConfigProperties(ConfigProperties properties, bool isOnline);
    }
}
