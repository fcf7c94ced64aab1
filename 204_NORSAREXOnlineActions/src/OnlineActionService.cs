namespace NORSAREX.OnlineActions
{
    #region Namespaces

    using NORSAREX.Base;
    using NORSAREX.Device.Interfaces.CIPDef;
    using NORSAREX.Device.Interfaces.Comm;
    using NORSAREX.Logger;
    using System;
    using System.Linq;

    #endregion

    /// <summary>
    /// Service to execute the action logic.
    /// </summary>
    public static class OnlineActionService
    {
        #region Methods
        /// <summary>
        /// <para>Uploads the <see cref="IConfigObject"/> from controller by specified <see paramref="attributeIds"/>.
        /// If the attribute ids are empty, the upload process will take all attributes of the object.
        /// </para>
        /// </summary>
        /// <param name="configObject">The <see cref="IConfigObject"/> to be uploaded.</param>
        /// <param name="deviceId">The device identifier.</param>
        /// <param name="attributeIds">The attribute Ids for the configure object.</param>
        /// <returns></returns>
        public static bool UploadConfigObject(IConfigObject configObject, int deviceId, params int[] attributeIds)
        {
            var idStr = attributeIds.Aggregate(string.Empty, (current, id) => current + (id + ","));
            LcLogger.DebugFormat(typeof(OnlineActionService).ToString(),
                "Upload for configure object ({0}), attributes={1}", configObject, idStr);

            // A failed creation throws here, outside the try below, so it reaches the caller
            // instead of returning false.
            var onlineAction = OnlineActionFactory.Create(OnlineAction.Upload, configObject, deviceId, attributeIds);
            if (onlineAction == null)
            {
                throw new LcException(typeof(OnlineActionService).ToString(), "Failed to create the online actor.");
            }

            try
            {
                int result = onlineAction.Execute();
                // Success means a zero status from the last command executed.
                return result == 0;
            }
            catch (Exception ex)
            {
                LcLogger.ErrorFormat(typeof(OnlineActionService).ToString(), 
                    "Upload for configure object ({0}) failed - {1}",configObject, ex.Message);
                return false;
            }
        }
        #endregion
    }
}
