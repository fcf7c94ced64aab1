/*
 * Produces the two commands that send a file to the device. InitiateDownload carries a 10-byte
 * header that describes the file. DownloadTransfer follows, and the file connection wrapper
 * repeats it once per packet, filling in the file data itself. Read-only files, and config objects
 * that are not an ICIPFile, give an empty list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

using TORLELIX.Logger;

using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.CIPProtocols.OnlineAction
{
    public class CIPFileDownload : OnlineAction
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

        public CIPFileDownload(IOnlineSession session, IConfigObject obj)
            : base(session, obj)
        {
        }

        public override List<ICIPServiceCommand> GetServiceCmds()
        {
            List<ICIPServiceCommand> cmds = new List<ICIPServiceCommand>();

            ICIPFile file = ConfigObj as ICIPFile;
            if (null != file && false == file.IsReadOnly)
            {
                CIPServiceCommand cmd = new CIPServiceCommand("InitiateDownload", (byte)CIPServiceType.InitiateDownload, file.ClassCode,
                    file.InstanceID, 0xffff,
                    CreateInitiateDownloadData(file), ProcessResData);
                cmds.Add(cmd);

                // Created with no data; the wrapper's PreprocessPacket builds every transfer
                // packet from its own buffer.
                cmd = new CIPServiceCommand("DownloadTransfer", (byte)CIPServiceType.DownloadTransfer, file.ClassCode,
                    file.InstanceID, 0xffff, null, ProcessResData);
                cmds.Add(cmd);
            }

            return cmds;
        }

        #region protected method

        /// <summary>
        /// Layout: bytes 0–3 file size, 4–5 instance format version, 6 major and 7 minor revision,
        /// 8–9 a fixed value. Multi-byte fields use BitConverter's machine byte order, and the
        /// wrapper may later overwrite bytes 0–3 with the actual packet length.
        /// </summary>
        private byte[] CreateInitiateDownloadData(ICIPFile file)
        {
            byte[] size   = BitConverter.GetBytes(file.FileSize);
            byte[] format = BitConverter.GetBytes(file.InstanceFormatVersion);
            byte[] data = new byte[10];

            data[0] = size[0];
            data[1] = size[1];
            data[2] = size[2];
            data[3] = size[3];
            data[4] = format[0];
            data[5] = format[1];
            // The cast keeps only the low byte of each revision.
            data[6] = (byte)file.MajorRev;
            data[7] = (byte)file.MinorRev;
            // upload max packet size
            data[8] = 0x01;
            data[9] = 0x00;

            return data;
        }

        #endregion
    }
}
