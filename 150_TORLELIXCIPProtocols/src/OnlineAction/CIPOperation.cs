/*
 * Wraps one arbitrary CIP service request on the action's config object. The service code,
 * attribute (0xffff by default) and request body come from the constructor, and the reply goes to
 * ProcessResData, which in the base class only checks the command.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.CIPProtocols.OnlineAction
{
    public class CIPOperation : OnlineAction
    {
        #region privates & protected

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
        
        private readonly int    serviceCode_;
        private Byte[] dataToSend_;
        private readonly UInt16 attributeId_;

        #endregion

        /// <summary>
        /// The int service code is cast to a byte when the command is built, so only its low 8 bits
        /// are sent; a null body becomes an empty array.
        /// </summary>
        public CIPOperation(int serviceCode, IOnlineSession session, IConfigObject obj, Byte[] data, UInt16 attributeId = 0xffff)
            : base(session, obj)
        {
            this.serviceCode_ = serviceCode;
            this.dataToSend_  = data;
            this.attributeId_ = attributeId;
        }

        public override List<ICIPServiceCommand> GetServiceCmds()
        {
            List<ICIPServiceCommand> cmds = new List<ICIPServiceCommand>();
            cmds = this.GetOperationCmds();

            return cmds;
        }

        private List<ICIPServiceCommand> GetOperationCmds()
        {
            List<ICIPServiceCommand> cmds = new List<ICIPServiceCommand>();
            // Without a config object the list is empty and ExecuteAction sends nothing.
            if (null != this.ConfigObj)
            {
                CIPServiceCommand varOpeCmd = new CIPServiceCommand("CommonOpertaion", (byte)serviceCode_, this.ConfigObj.ClassCode,
                    this.ConfigObj.InstanceID, attributeId_, this.dataToSend_, this.ProcessResData);
                cmds.Add(varOpeCmd);
            }
            return cmds;
        }
    }
}
