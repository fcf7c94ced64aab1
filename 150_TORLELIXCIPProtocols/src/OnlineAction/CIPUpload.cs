/*
 * Reads CIP object data from a device into the configuration model. CIPUpload builds service
 * commands from its configuration object, either one per instance attribute or one for the whole
 * instance. Each command carries ProcessResData as its response callback, which writes the
 * returned bytes into the matching attribute. SafetyFileUpload instead parses responses into a
 * safety configuration file, picking the normal or reverted parse from a flag set at construction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using TORLELIX.PipeClient;
using TORLELIX.ModelInterface;
using TORLELIX.Logger;

using TORLELIX.ModelInterface.Common;

namespace TORLELIX.CIPProtocols.OnlineAction
{
    public class CIPUpload : OnlineAction
    {
        #region private static fields
        static GSRLogger logger_;
        #endregion

        #region properties
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                // The logger is created on first access, named after the declaring CIPUpload type,
                // and reused afterwards.
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }
        #endregion

        #region constructor and public methods
        public CIPUpload(IOnlineSession session, IConfigObject obj)
            : base(session, obj)
        {
            // Command builders are registered in ServiceFunctions keyed by CIP service code: 0x0E
            // builds per-attribute reads and 0x01 builds one whole-instance read.
            ServiceFunctions.Add(0x0E, GetAttributeSingleCmds);
            ServiceFunctions.Add(0x01, GetAttributeAllCmds);
        }

        public override List<ICIPServiceCommand> GetServiceCmds()
        {
            // Only the per-attribute builder is used here, so an object with attributes 1, 2 and 5
            // yields three commands.
            return ServiceFunctions[0x0E]();
        }

        public override void ProcessResData(ICIPServiceCommand cmd, byte[] data)
        {
            // Base handling runs first; the response is then stored on the attribute that the
            // command named.
            base.ProcessResData(cmd, data);

            if (data == null)
            {
                throw new ArgumentNullException("Response data is invalid.");
            }

            // For a configuration object that is not an ICIPObject, nothing is stored after the
            // base handling.
            ICIPObject cipObj = ConfigObj as ICIPObject;
            if (cipObj != null)
            {
                ICIPAttribute attr = cipObj.GetInstanceAttribute((Int32)cmd.Attribute());
                // An attribute ID with no match in the object is logged at debug level and skipped
                // instead of thrown.
                if (attr == null)
                {
                    Logger.DebugFormat("Attribute {0} of Object ({1}, {2}) is null.", cmd.Attribute(), cmd.ClassCode(), cmd.Instance());
                    return;
                }
                attr.SetBuffer(data);
            }  
        }
        #endregion

        #region private methods
        private List<ICIPServiceCommand> GetAttributeSingleCmds()
        {
            List<ICIPServiceCommand> cmdList = new List<ICIPServiceCommand>();

            ICIPObject cipObj = ConfigObj as ICIPObject;
            if (cipObj != null)
            {
                CIPServiceCommand cmd = null;
                foreach (ICIPAttribute attr in cipObj.InstanceAttributesList)
                {
                    // ProcessResData is passed as the callback, so each reply is written back to
                    // the attribute it requested.
                    cmd = new CIPServiceCommand("GetAttributeSingle", 0x0E, cipObj.ClassCode, cipObj.InstanceID, (UInt16)attr.AttrID, null, ProcessResData);
                    cmdList.Add(cmd);
                }
            }

            return cmdList;
        }

        private List<ICIPServiceCommand> GetAttributeAllCmds()
        {
            List<ICIPServiceCommand> cmdList = new List<ICIPServiceCommand>();

            ICIPObject cipObj = ConfigObj as ICIPObject;
            if (cipObj != null)
            {
                // 0xFFFF fills the attribute slot because this one command covers the whole
                // instance, not a single AttrID.
                CIPServiceCommand cmd = new CIPServiceCommand("GetAttributeAll", 0x01, cipObj.ClassCode, cipObj.InstanceID, 0xFFFF, null, ProcessResData);
                cmdList.Add(cmd);
            }

            return cmdList;
        }
        #endregion
    }

    public class SafetyFileUpload : CIPFileUpload
    {
        /// <summary>
        /// Selects FromRevertedPacket instead of FromPacket for parsing responses.
        /// </summary>
        bool isReverted_ = false;
        ICIPSafetyConfigFile safetyFile_ = null;

        public SafetyFileUpload(IOnlineSession session, IConfigObject obj, bool isReverted)
            : base(session, obj) 
        {
            isReverted_ = isReverted;
            // This is null when the configuration object is not a safety file, and responses are
            // then ignored.
            safetyFile_ = obj as ICIPSafetyConfigFile;
        }

        public override void ProcessResData(ICIPServiceCommand cmd, byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("Response data is invalid.");
            }

            // Only replies to service 0x4F are parsed and others are dropped; the base
            // ProcessResData is not called here.
            if ((safetyFile_ != null) && (cmd.ServiceCode() == 0x4F))
            {
                if (!isReverted_)
                {
                    safetyFile_.FromPacket(data);
                }
                else
                {
                    safetyFile_.FromRevertedPacket(data);
                }
            }
        }
    }
}
