/*
 * Picks the connection wrapper for an online action: the file wrapper with packet transfers when
 * the action's config object is a CIP file, otherwise the plain wrapper that sends one request per
 * command.
 */
using System;
using System.Diagnostics;

using TORLELIX.Logger;
using TORLELIX.CIPProtocols.OnlineAction;

namespace TORLELIX.CIPProtocols
{
    public static class ConnectionWrapperFactory
    {
        #region privates

        private static GSRLogger logger_;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // suppress debugger
        private static GSRLogger Logger
        {
            get
            {
                if(logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        #endregion

        public static IConnectionWrapper CreateConnWrapper(IOnlineAction action)
        {
            // A null action is logged and rejected with a plain Exception before ConfigObj is
            // read.
            if (null == action)
            {
                string err = "Online action is empty.";
                Logger.Error(err);
                throw new Exception(err);
            }

            IConnectionWrapper wrapper = null;
            if (action.ConfigObj.IsCIPFile)
            {
                wrapper = new CIPFileConnectionWrapper(action);
            }
            else
            {
                wrapper = new CIPConnectionWrapper(action);
            }

            return wrapper;
        }
    }
}
