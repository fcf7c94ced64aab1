using System;
using System.Linq;
using System.Threading;
using LORLEVEX.Comm;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.Interfaces.Comm;
using NORSAREX.Enums;
using NORSAREX.Logger;
using NORSAREX.Utilities;

namespace NORSAREX.CommBasis
{
    /// <summary>
    /// Unconnected (UCMM) commands to a light curtain: each goes as one explicit message over a
    /// communication connection of the RSLinx edition in use, opened on the device's path, beside
    /// the connected session of the device's pipe server.
    /// </summary>
    public class CommHelper : IDisposable
    {
        private const byte GetAttributeSingle = (byte)CIPStandardConst.CIPSvcGetAttributeReq;
        private const uint IdentityClass = 1;
        private const uint ProductCodeAttribute = 3;
        private const uint DefaultTimeout = PipeConstants.DefaultSendMessageTimeout;

        /// <summary>The connection that the last OpenUcmmconnection opened.</summary>
        public CommConnection CommDriverUcmm { get; private set; }

        public bool IsOnline
        {
            get { return CommDriverUcmm != null && CommDriverUcmm.Status == StatusConnection.Online; }
        }

        public CommConnection OpenUcmmconnection(string connectionPath)
        {
            if (string.IsNullOrWhiteSpace(connectionPath))
            {
                throw new LcException(ToString(), "No connection path to open.");
            }
            var connection = Browser.CreateComm();
            Result result = connection.Open(connectionPath);
            if (!result.IsSuccess())
            {
                connection.Dispose();
                throw new LcException(ToString(), string.Format("Failed to open {0}: {1}", connectionPath, result.Message));
            }
            CommDriverUcmm = connection;
            return connection;
        }

        private static CommBrowser Browser
        {
            get
            {
                string name = CCWUtilities.IsRsLinxClassic ? PipeConstants.RsClassicBrowser : PipeConstants.RsleBrowser;
                var browser = CommBrowser.GetBrowserList().FirstOrDefault(b => b.ToString().EqualsOrdinal(name));
                if (browser == null)
                {
                    throw new LcException(typeof(CommHelper).ToString(), string.Format("No communication browser '{0}'.", name));
                }
                return browser;
            }
        }

        /// <summary>Resets the object (CIP Reset service).</summary>
        public void UcmmResetCommand(CommConnection connection, IConfigObject configObject)
        {
            Require(Send(connection, (byte)CIPStandardConst.CIPSvcResetReq, configObject.ClassCode, configObject.InstanceId, null, DefaultTimeout), "Reset");
        }

        /// <summary>Confirms the configuration: the light curtain returns to run mode.</summary>
        public void UcmmConfirmCommand(CommConnection connection, IConfigObject configObject)
        {
            Require(Send(connection, (byte)CIPStandardConst.CIPSvcSetMode, configObject.ClassCode, configObject.InstanceId,
                new[] { (byte)CIPStandardConst.CIPSvcSetRunMode }, DefaultTimeout), "Confirm");
        }

        /// <summary>Teaches the beams in; the result is the first byte of the answer.</summary>
        public bool UcmmTeachinCommand(CommConnection connection, ushort classCode, ushort instanceId, out int teachingResult)
        {
            var reply = Send(connection, (byte)CIPStandardConst.CIPSvcTeachIn, classCode, instanceId, null, CIPStandardConst.TeachInServiceTimeout);
            teachingResult = reply != null && reply.Length > 0 ? reply[0] : CIPStandardConst.CIPErrFailed;
            return reply != null;
        }

        /// <summary>Switches the alignment aid (ILAS) on; its state is the first byte of the answer.</summary>
        public bool UcmmIlasCommand(CommConnection connection, IConfigObject configObject, out bool ilasState)
        {
            var reply = Send(connection, (byte)CIPStandardConst.CipSvcIlas, configObject.ClassCode, configObject.InstanceId,
                new[] { (byte)CIPStandardConst.CipSvcSetIlas }, CIPStandardConst.IlasServiceTimeout);
            ilasState = reply != null && reply.Length > 0 && reply[0] != 0;
            return reply != null;
        }

        /// <summary>Has the light curtain measure its beams; they are read afterwards.</summary>
        public bool UcmmBeamStatusCommand(CommConnection connection, IConfigObject configObject)
        {
            return Send(connection, (byte)CIPStandardConst.CipSvcBeamStatus, configObject.ClassCode, configObject.InstanceId,
                new[] { (byte)CIPStandardConst.CipSvcSetBeamStatus }, CIPStandardConst.BeamStatusServiceTimeout) != null;
        }

        /// <summary>Reads the system status attribute into the light curtain object.</summary>
        public bool UcmmUploadStatusCommand(CommConnection connection, IConfigObject lcObject)
        {
            var cipObject = lcObject as ICIPObject;
            var attribute = cipObject == null ? null : cipObject.GetInstanceAttribute(Device.Interfaces.LcObjectAttributeIds.SystemStatus);
            if (attribute == null)
            {
                return false;
            }
            var reply = Send(connection, GetAttributeSingle, lcObject.ClassCode, lcObject.InstanceId, (uint)attribute.Id, DefaultTimeout);
            if (reply == null)
            {
                return false;
            }
            attribute.SetBuffer(reply);
            return true;
        }

        /// <summary>
        /// Lets the user browse for a device and reads its product code, the number of its
        /// hardware type; null when the browse is cancelled or the device does not answer.
        /// </summary>
        public HwType? UcmmLoadDeviceHwType(out string connectionPath)
        {
            connectionPath = null;
            var browse = Browser.Browse(null);
            if (browse == null || !browse.Result.IsSuccess() || string.IsNullOrWhiteSpace(browse.Data))
            {
                return null;
            }
            connectionPath = browse.Data;
            var reply = Send(OpenUcmmconnection(connectionPath), GetAttributeSingle, IdentityClass, 1, ProductCodeAttribute, DefaultTimeout);
            if (reply == null || reply.Length < 2)
            {
                return null;
            }
            var hwType = (HwType)BitConverter.ToUInt16(reply, 0);
            return Enum.IsDefined(typeof(HwType), hwType) ? hwType : (HwType?)null;
        }

        private void Require(byte[] reply, string command)
        {
            if (reply == null)
            {
                throw new LcException(ToString(), string.Format("The {0} command failed.", command));
            }
        }

        private byte[] Send(CommConnection connection, byte service, uint classCode, uint instance, byte[] data, uint timeout)
        {
            return Send(connection, service, CipMessage.CreateIoi(classCode, instance, true), data, timeout);
        }

        private byte[] Send(CommConnection connection, byte service, uint classCode, uint instance, uint attribute, uint timeout)
        {
            return Send(connection, service, CipMessage.CreateIoi(classCode, instance, attribute, true), null, timeout);
        }

        /// <summary>The answer's data; null when the device does not answer or answers with an error.</summary>
        private byte[] Send(CommConnection connection, byte service, byte[] ioi, byte[] data, uint timeout)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            var message = new CipMessage { ServiceNumber = service, IOI = ioi, ServiceData = data ?? new byte[0], Timeout = timeout };
            OnlineResponseMessage response = null;
            using (var done = new ManualResetEvent(false))
            {
                connection.SendMessage(message, null, r =>
                {
                    response = r;
                    done.Set();
                });
                if (!done.WaitOne((int)timeout + 1000))
                {
                    LcLogger.ErrorFormat(ToString(), "No answer to service 0x{0:X2}.", service);
                    return null;
                }
            }
            if (!response.Result.IsSuccess())
            {
                LcLogger.ErrorFormat(ToString(), "Service 0x{0:X2} failed: {1}", service, response.Result.Message);
                return null;
            }
            return response.Data ?? new byte[0];
        }

        public void Dispose()
        {
            if (CommDriverUcmm != null)
            {
                CommDriverUcmm.Dispose();
                CommDriverUcmm = null;
            }
        }
    }
}
