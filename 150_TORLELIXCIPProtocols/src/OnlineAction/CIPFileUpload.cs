/*
 * Produces the commands that read a file from the device and loads the result into the config
 * object. InitiateUpload tells the file wrapper the file size and packet size. The wrapper then
 * repeats UploadTransfer until the last packet, and only then does ProcessResData receive the
 * whole reassembled buffer and pass it to FromPacket.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;

using TORLELIX.Logger;

using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.CIPProtocols.OnlineAction
{
    public class CIPFileUpload : OnlineAction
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

        #endregion

        public CIPFileUpload(IOnlineSession session, IConfigObject obj)
            : base(session, obj)
        {
           
        }

        public override List<ICIPServiceCommand> GetServiceCmds()
        {
            List<ICIPServiceCommand> cmds = new List<ICIPServiceCommand>();

            ICIPFile file = ConfigObj as ICIPFile;
            if (null != file)
            {
                // The body is the single byte 0xff and there is no callback; the wrapper reads
                // this command's reply in PostprocessPacket.
                CIPServiceCommand cmd = new CIPServiceCommand("InitiateUpload", (byte)CIPServiceType.InitiateUpload, file.ClassCode,
                    file.InstanceID, 0xffff,
                    new byte[] { 0xff }, null);
                cmds.Add(cmd);

                // need a valid response
                cmd = new CIPServiceCommand("UploadTransfer", (byte)CIPServiceType.UploadTransfer, file.ClassCode,
                    file.InstanceID, 0xffff,
                    new byte[] { 0x00 /* invalid request data */ }, ProcessResData);

                // The wrapper replaces this one-byte body with the current transfer number on
                // every packet.
                cmds.Add(cmd);
            }            

            return cmds;
        }

        public override void ProcessResData(ICIPServiceCommand cmd, byte[] data)
        {            
            // The base check rejects a null command before the data is examined.
            base.ProcessResData(cmd, data);

            if (null == data)
            {
                throw new System.ArgumentNullException("Response data is invalid.");
            }

            // Other commands pass through without touching the config object.
            if (cmd.ServiceCode() == (byte)CIPServiceType.UploadTransfer)
            {
                this.ConfigObj.FromPacket(data);
            }
        }
    }
}
