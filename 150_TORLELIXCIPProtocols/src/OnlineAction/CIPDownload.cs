/*
 * Builds the commands that write a CIP object's configuration to the device. The constructor
 * registers two builders in the ServiceFunctions table, keyed by service code, and GetServiceCmds
 * runs the SetAttribSingle builder. That builder makes one request per writable instance
 * attribute, in list order. It adds an Apply request at the end when the object supports it. No
 * command has a response callback, so ExecuteAction only reports status.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.CIPProtocols.OnlineAction
{
    public class CIPDownload : OnlineAction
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

        public CIPDownload(IOnlineSession session, IConfigObject obj) 
            : base(session, obj)
        {
            // Dictionary.Add throws on a repeated key, so each code can be registered once per
            // instance.
            this.ServiceFunctions.Add((int)CIPDownServiceType.SetAttribSingle, SetAttributeSingleCmds);
            this.ServiceFunctions.Add((int)CIPDownServiceType.SetAttribAll, SetAttributeAllCmds);
        }

        public override List<ICIPServiceCommand> GetServiceCmds()
        {
            return this.ServiceFunctions[(int)CIPDownServiceType.SetAttribSingle]();
        }

        #region downloading related
        // set attribute single services
        private List<ICIPServiceCommand> SetAttributeSingleCmds()
        {
            List<ICIPServiceCommand> cmds = new List<ICIPServiceCommand>();

            // A config object that is not an ICIPObject yields an empty list, which ExecuteAction
            // runs as no requests, returning 0.
            ICIPObject obj = ConfigObj as ICIPObject;
            if (null != obj)
            {
                foreach (ICIPAttribute attrib in obj.InstanceAttributesList)
                {
                    // Read-only attributes are skipped; the attribute ID is cast to ushort for the
                    // request address.
                    if (false == attrib.IsReadOnly)
                    {
                        CIPServiceCommand attribSetCmd = new CIPServiceCommand("SetAttributeSingle", (byte)CIPDownServiceType.SetAttribSingle, obj.ClassCode, obj.InstanceID,
						    (ushort)attrib.AttrID, attrib.GetBuffer(), null);
                        cmds.Add(attribSetCmd);
                    }
                }

                // Apply comes last and goes to attribute 0xffff with an empty body, since null
                // data becomes an empty array.
                if (obj.ServiceCodes.Contains((byte)CIPDownServiceType.Apply))
                {
                    CIPServiceCommand applyCmd = new CIPServiceCommand("Apply", (byte)CIPDownServiceType.Apply, obj.ClassCode, obj.InstanceID,
                                                0xffff, null, null);
                    cmds.Add(applyCmd);
                }
            }

            return cmds;
        }

        private List<ICIPServiceCommand> SetAttributeAllCmds()
        {
            List<ICIPServiceCommand> cmds = new List<ICIPServiceCommand>();
            ICIPObject obj = ConfigObj as ICIPObject;
            if (null != obj)
            {
                // Sends the whole object as one packet from ConfigObj.ToPacket, addressed to
                // attribute 0xffff.
                CIPServiceCommand attribAllSetCmd = new CIPServiceCommand("SetAttributeAll", (byte)CIPDownServiceType.SetAttribAll, obj.ClassCode, obj.InstanceID,
                    0xffff, ConfigObj.ToPacket(), null);
                cmds.Add(attribAllSetCmd);
            }

            return cmds;
        }
        #endregion
    }
}
