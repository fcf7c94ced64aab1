/*
 * Base for the online actions: it holds the session and config object, and Execute hands the
 * action to the connection wrapper factory. That wrapper calls GetServiceCmds, sends the commands,
 * and invokes each command's callback, such as ProcessResData, on the final reply. Subclasses
 * supply the command list, and ServiceFunctions gives them an optional table of command builders
 * keyed by service code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;

using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.CIPProtocols.OnlineAction
{
    public abstract class OnlineAction : IOnlineAction
    {
        #region privates & protected

        protected delegate List<ICIPServiceCommand> ServiceFunction();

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
        private IOnlineSession session_;
        private IConfigObject  configObj_;
        private Dictionary<int, ServiceFunction> serviceFunctions_;

        #endregion

        #region constructor

        public OnlineAction(IOnlineSession session, IConfigObject obj)
        {
            session_ = session;
            configObj_ = obj;
        }

        #endregion

        #region public methods

        public IOnlineSession Session
        {
            get
            {
                return session_;
            }
        }

        public IConfigObject ConfigObj
        {
            get
            {
                return configObj_;
            }
        }

        public virtual int Execute()
        {
            // A new wrapper is made on each call, so packet state never carries over between
            // Execute calls; the wrapper type follows ConfigObj.IsCIPFile.
            IConnectionWrapper wrapper = ConnectionWrapperFactory.CreateConnWrapper(this);
            int ret = wrapper.ExecuteAction();

            return ret;
        }

        /// <summary>
        /// The default callback only rejects a null command with ArgumentNullException;
        /// CIPFileUpload calls it before its own checks.
        /// </summary>
        public virtual void ProcessResData(ICIPServiceCommand cmd, byte[] data)
        {
            if (null == cmd)
            {
                throw new System.ArgumentNullException("CIP service command is null.");
            }
        }

        /// <summary>
        /// Writes each byte as 0x plus two uppercase hex digits with no separator, e.g. {0x0A,
        /// 0xFF} gives 0x0A0xFF.
        /// </summary>
        public static string DumpBytes(byte[] Bytes)
        {
            StringBuilder sb = new StringBuilder();
            string lookup = "0123456789ABCDEF";

            foreach (byte by in Bytes)
            {
                sb.Append("0x");
                // The high nibble picks the first digit and the low nibble (by & 15) the second.
                sb.Append(lookup[by >> 4]);
                sb.Append(lookup[by & 15]);
            }
            return sb.ToString();
        }

        #endregion

        #region protected & privates

        /// <summary>
        /// Created on first access, so an action that never registers builders holds no dictionary.
        /// </summary>
        protected Dictionary<int, ServiceFunction> ServiceFunctions
        {
            get
            {
                if (null == serviceFunctions_)
                {
                    serviceFunctions_ = new Dictionary<int, ServiceFunction>();
                }
                return serviceFunctions_;
            }
        }

        #endregion

        #region abstracts

        public abstract List<ICIPServiceCommand> GetServiceCmds();

        #endregion
    }
}
