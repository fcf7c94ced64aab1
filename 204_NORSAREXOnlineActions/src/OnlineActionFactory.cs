namespace NORSAREX.OnlineActions
{
    #region Namespaces

    using NORSAREX.Device.Interfaces.CIPDef;
    using NORSAREX.Device.Interfaces.Comm;
    #endregion

    /// <summary>
    /// To create <see cref="IOnlineAction"/> instance.
    /// </summary>
    public static class OnlineActionFactory
    {
        /// <summary>
        /// Creates the specified device action.
        /// </summary>
        /// <param name="onlineAction">The online action.</param>
        /// <param name="configObject">The configuration object.</param>
        /// <param name="deviceId">The device Identifier.</param>
        /// <param name="attributeIds"> The attribute ids to anctor.</param>
        /// <returns></returns>
        public static IOnlineAction Create(OnlineAction onlineAction, IConfigObject configObject, int deviceId, params int[] attributeIds)
        {
            IOnlineAction action = null;

            switch(onlineAction)
            {
                case OnlineAction.Upload:
                    // Only Upload is handled. Other actions, and objects that are neither
                    // ICIPObject nor ICIPFile, return null.
                    if (configObject is ICIPObject)
                    {
                        action = new CIPObjectUploadAction(configObject,
                            deviceId, attributeIds);
                    }
                    else if (configObject is ICIPFile)
                    {
                        action = new CIPFileUploadAction(configObject, deviceId);
                    }
                    break;
                default:
                    break;
            }

            return action;
        }
    }
}
