/*
 * Builds synchronous CIP requests, sends them over a UCMM connection and returns the raw replies.
 * Each sender first checks that the connection is established and otherwise returns a newly
 * constructed OnlineResponseMessage without sending anything. The revision reply and the
 * state-and-owner reply are decoded byte by byte in CCWBrowserItemDependency.
 * GetIXLConfigurationTargetName decodes its own reply into a string. Timeouts come either from the
 * user's communication-timeout setting, checked against a range, or from the minimum of that
 * range.
 */
using System.Text;

using SELDALOR.ShellInterop;

using LORLEVEX.Comm;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;


namespace SELDALOR.CommsUtility
{
    public static class CommsUcmmIXLObjectMessaging
    {
        private const uint IXLConfiguration_TargetName_Instance_Attribute = 3;
        private const uint IXLConfiguration_Revision_Class_Attribute = 1;
        /// <summary>
        /// Largest length byte accepted for a target name; any larger value leaves the name empty.
        /// </summary>
        private const uint TargetNameMaxSize = 20;

        /// <summary>
        /// Provides ability to get revision value over UCMM messaging
        /// </summary>
        /// <param name="commDriver">param commDriver</param>
        /// <returns></returns>
        public static OnlineResponseMessage GetUcmmIxlRevisionValue(CommConnection commDriver)
        {
            OnlineResponseMessage returnMessage = new OnlineResponseMessage();

            if (commDriver.Status == StatusConnection.Established)
            {
                var message = new CipMessage();
                message.ServiceNumber = 0x0E; // Get_Attribute_Single
                // Instance 0 with attribute 1 selects the revision. The caller reads the first two
                // reply bytes as a little-endian word.
                message.IOI = CipMessage.CreateIoi(0x0350, 0, 1, true);
                message.Timeout = GetCommunicationTimeoutUserOption();
                returnMessage = commDriver.SendSynchronous(message);
            }
            return returnMessage;
        }

        private static uint GetCommunicationTimeoutUserOption()
        {
            var timeOutValue = (uint)AppRegUtils.CommunicationTimeout;

            // Uses the stored timeout when it lies within the allowed range, inclusive at both
            // ends. Any value outside the range, above or below, falls back to the minimum rather
            // than to the nearest bound.
            return timeOutValue >= PPICDConstants.CommunicationTimeoutMinRange &&
                   timeOutValue <= PPICDConstants.CommunicationTimeoutMaxRange
                ? timeOutValue
                : PPICDConstants.CommunicationTimeoutMinRange;
        }
        /// <summary>
        /// Provides ability to get target name over UCMM messaging
        /// </summary>
        /// <param name="commDriver">param commDriver</param>
        /// <returns></returns>

        private static OnlineResponseMessage GetUcmmIxlTargetNameResponse(CommConnection commDriver)
        {
            OnlineResponseMessage returnMessage = new OnlineResponseMessage();

            if (commDriver.Status == StatusConnection.Established)
            {
                var message = new CipMessage();
                message.ServiceNumber = 0x0E; // Get_Attribute_Single
                // Instance 1 with attribute 3 selects the target name that
                // GetIXLConfigurationTargetName decodes.
                message.IOI = CipMessage.CreateIoi(0x0350, 1, 3, true);
                message.Timeout = GetCommunicationTimeoutUserOption();
                returnMessage = commDriver.SendSynchronous(message);
            }
            return returnMessage;
        }

        /// <summary>
        /// Provides ability to get any attribute over UCMM messaging
        /// </summary>
        /// <param name="commDriver">param commDriver</param>
        /// <param name="classCode">param classCode</param>
        /// <param name="instanceID">param instanceID</param>
        /// <param name="attributeID">param attributeID</param>
        /// <returns></returns>
        public static OnlineResponseMessage GetUcmmSingleAttribute(CommConnection commDriver, uint classCode, uint instanceID, uint attributeID)
        {
            OnlineResponseMessage returnMessage = new OnlineResponseMessage();

            // Without an established connection, nothing is sent and the fresh message is
            // returned.
            if (commDriver.Status != StatusConnection.Established)
            {
                return returnMessage;
            }

            // This request and GetUcmmAllAttribute use the minimum timeout, not the user's
            // setting.
            var message = new CipMessage
            {
                ServiceNumber = 0x0E, // Get_Attribute_Single
                IOI = CipMessage.CreateIoi(classCode, instanceID, attributeID, true), Timeout = PPICDConstants.CommunicationTimeoutMinRange
            };
            returnMessage = commDriver.SendSynchronous(message);

            return returnMessage;
        }

        /// <summary>
        /// Provides ability to get single/all attributes for instance object over UCMM messaging
        /// </summary>
        /// <param name="commDriver">param commDriver</param>
        /// <param name="serviceCode">service code</param>
        /// <param name="classCode">param classCode</param>
        /// <param name="instanceID">param instanceID</param>
        /// <param name="dataToSend">data to send</param>
        /// <returns></returns>
        public static OnlineResponseMessage GetUcmmAllAttribute(CommConnection commDriver, byte serviceCode, uint classCode, uint instanceID, byte[] dataToSend)
        {
            OnlineResponseMessage returnMessage = new OnlineResponseMessage();

            if (commDriver.Status != StatusConnection.Established)
            {
                return returnMessage;
            }

            // The caller picks the service code, the attribute is fixed at 0xFFFF, and any request
            // bytes travel in ServiceData.
            var message = new CipMessage
            {
                ServiceNumber = serviceCode,
                IOI = CipMessage.CreateIoi(classCode, instanceID, 0xFFFF, true),
                Timeout = PPICDConstants.CommunicationTimeoutMinRange
            };

            // A null dataToSend leaves ServiceData as CipMessage sets it.
            if (dataToSend != null)
                message.ServiceData = dataToSend;

            returnMessage = commDriver.SendSynchronous(message);
            return returnMessage;
        }

        /// <summary>
        /// Provides ability to get device IXL Configuration Target Name
        /// </summary>
        /// <param name="commDriver">param commDriver</param>
        /// <returns></returns>
        public static string GetIXLConfigurationTargetName(CommConnection commDriver)
        {
            string targetName = string.Empty;
            OnlineResponseMessage targetNameRsp = GetUcmmIxlTargetNameResponse(commDriver);

            if (targetNameRsp.Result.IsSuccess())
            {
                if (targetNameRsp.Data.Length > 0)
                {
                    // The reply starts with a one-byte length followed by that many ASCII bytes;
                    // for example, 03 41 42 43 gives "ABC". A failed or empty reply, or a length
                    // above 20, leaves the result empty.
                    ushort targetNameLength = targetNameRsp.Data[0];
                    if (targetNameLength <= TargetNameMaxSize)
                    {
                        targetName = Encoding.ASCII.GetString(targetNameRsp.Data, 1, targetNameLength);
                    }
                }
            }

            return targetName;
        }
        
        /// <summary>
        /// Provides ability to get online lock status and owner id
        /// </summary>
        /// <param name="commDriver">param commDriver</param>
        /// <returns></returns>
        public static OnlineResponseMessage GetStateAndOwnerDetails(CommConnection commDriver)
        {
            OnlineResponseMessage returnMessage = new OnlineResponseMessage();

            if (commDriver.Status == StatusConnection.Established)
            {
                var message = new CipMessage();
                message.ServiceNumber = 0x01; //Get all attributes service code
                // This addresses instance 1 as a whole, with no attribute.
                // CCWBrowserItemDependency expects the state word in bytes 0-1, the keyed state in
                // bytes 2-3 and the length-prefixed owner string from byte 4.
                message.IOI = CipMessage.CreateIoi(0x0350, 1, true);
                message.Timeout = GetCommunicationTimeoutUserOption();
                returnMessage = commDriver.SendSynchronous(message);
            }
            return returnMessage;
        }
    }
}
