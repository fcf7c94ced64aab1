namespace NORSAREX.OnlineActions.ActionExecutor
{
    #region Namespaces

    using NORSAREX.OnlineActions;
    using NORSAREX.Device.Interfaces.CIPDef;
    using NORSAREX.Device.Interfaces.Comm;
    using System;

    #endregion

    /// <summary>
    /// Factory for executor
    /// </summary>
    public static class ActionExecutorFactory
    {
        #region Methods

        /// <summary>
        /// Factory method for creating by connector for action.
        /// </summary>
        /// <param name="onlineActor">The online actor.</param>
        /// <returns>
        /// Executor for action.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">onlineActor</exception>
        public static IActionExecutor Create(IOnlineAction onlineActor)
        {
            if (onlineActor == null)
            {
                throw new ArgumentNullException("onlineActor");
            }

            // Any config object that is not an ICIPObject, including a null one, gets the file
            // executor.
            if (onlineActor.ConfigObject is ICIPObject)
            {
                return new CIPObjectActionExecutor(onlineActor);
            }
            else
            {
                return new CIPFileActionExecutor(onlineActor);
            }
        }

        #endregion
    }
}
