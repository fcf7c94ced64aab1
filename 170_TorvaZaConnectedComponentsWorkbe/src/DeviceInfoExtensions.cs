using System;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System.Diagnostics.CodeAnalysis;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using System.Windows.Forms;
using TorvaZa.ConnectedComponentsWorkbench.ConnectedControllerConfigComms;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    #region Public Methods
    /// <summary>
    /// Extension helpers that run upload and download actions on CIP objects and compare objects by
    /// identity rather than by content.
    /// </summary>
    public static class DeviceInfoExtensions
    {
        /// <summary>
        /// Compares the two ICIPConfigObject Objects by GUID, Instance and Version.
        /// </summary>
        /// <param name="cipObject">The object to compare.</param>
        /// <param name="otherCipObject">The other object to compare.</param>
        /// <returns>True if GUID, Instance and Version are matching, otherwise false.</returns>
        public static bool Matches(this ICIPConfigObject cipObject, ICIPConfigObject otherCipObject)
        {
            Utility.VerifyParamNotNull(cipObject, "cipObject");
            Utility.VerifyParamNotNull(otherCipObject, "otherCipObject");

            // Only GUID, instance and version are compared, so two objects with different
            // attribute values still match; use Equals to compare content.
            return cipObject.GetGuid() == otherCipObject.GetGuid() &&
                cipObject.CIPInstance() == otherCipObject.CIPInstance() &&
                cipObject.CIPVersion() == otherCipObject.CIPVersion();
        }

        /// <summary>
        /// Executes the upload message on the underlying CIP object.
        /// </summary>
        /// <param name="cipObject">The object to be uploaded.</param>
        /// <param name="updateConfiguration">If true, updates the corresponding object in the configuration with data formn online device.</param>
        /// <returns>Uploaded CIP object from the device with latest content or null if error.</returns>
        public static CIPObject Upload(this CIPObject cipObject, bool updateConfiguration)
        {
            Utility.VerifyParamNotNull(cipObject, "cipObject");

            // The device reply is written into a deep copy, so the caller's object keeps its
            // values whether the action succeeds or fails.
            CIPObject deviceObj = cipObject.DeepCopy() as CIPObject;

            // Only the first upload verb is run; any further verbs in the list are ignored here.
            if (CIPConnectionWrapper.ExecuteAction(
                deviceObj.GetUploadDownloadInfo(eUploadDownload.Upload).Verbs.FirstOrDefault(),
                deviceObj) == CIPObject.eErrorCode.NoError)
            {
                // The configuration is replaced only on success and only when asked, so a failed
                // upload never overwrites stored settings.
                if (updateConfiguration)
                {
                    // Update the configuraion data with the device uploaded object.
                    DeviceInfo.Instance.SetObject(deviceObj);
                }
            }
            else
            {
                // Any error code other than NoError gives null, so callers must check for null
                // before using the result.
                deviceObj = null;
            }
            return deviceObj;
        }

        /// <summary>
        /// Executes the download message on the underlying CIP object.
        /// </summary>
        /// <param name="cipObject">The object to be downloaded.</param>
        /// <returns>True if succesful, otherwise false.</returns>
        public static bool Download(this CIPObject cipObject)
        {
            Utility.VerifyParamNotNull(cipObject, "cipObject");

            // Runs the first download verb on the caller's own object, not on a copy; any error
            // code other than NoError gives false.
            return CIPConnectionWrapper.ExecuteAction(
                cipObject.GetUploadDownloadInfo(eUploadDownload.Download).Verbs.FirstOrDefault(),
                cipObject) == CIPObject.eErrorCode.NoError;
        }
    }
#endregion
}
