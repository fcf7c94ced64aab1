/*
 * Queries the peer for the state of the restricted access and formats it as comma-separated text.
 * SendGetIxlRestAccessInfo runs the inherited Execute and returns the text built by
 * ReadBodyFromNet only when Execute returns true. Failures are logged, recorded in etcpStatus and
 * rethrown, and Dispose always runs. ReadBodyFromNet reads the whole fixed reply before it looks
 * at the return check. ConvertDateFormat turns the peer's second counts into local DateTime
 * values.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Globalization;

namespace ZalveLia.OPC.DA
{
	internal class IxlRestrictedAccessGetInfo : EtcpMessageProc
	{
		private const byte ISA_RQ_REST_ACC_GET_INFO = 0x7f;
		private const int ISA_IXL_REST_ACC_IDENT_LEN = 65; /* OPCSERVER_CCS2_65_CAR */
		private const int ISA_IXL_REST_ACC_INFO_LEN = 116; /* 65 + 4 + 32 + 15 */ 
		private const byte ISA_RC_RESTRICTED_ACCESS_DENIED = 0x8f;

		private byte reservedByte;
		private byte restrictedAcess;
		private uint connectionId;
		private char[] tcIdentName;
		private uint attribDate;
		private uint accessDate;
		private uint currConnectionId;
        private string restrictedAccessInfo;
        /// <summary>
        /// Midnight, 1 January 1970, the base for the second counts in the reply.
        /// </summary>
        private DateTime TIME_T_REF;
        private DateTime TIME_T_MAX;

		public IxlRestrictedAccessGetInfo()
		{
			requestCode = ISA_RQ_REST_ACC_GET_INFO;
			requestSize = 11;
			reservedByte = 0;
            TIME_T_REF = new DateTime(1970, 1, 1);
            TIME_T_MAX = TIME_T_REF.AddSeconds(2147483647);
		}

        public bool SendGetIxlRestAccessInfo(NetworkStream theNetStream, BinaryReader br, ushort notificationID, out string theInfo)
		{
            // A false result leaves this placeholder text in theInfo.
            theInfo = "uninitialized Restricted Access Info";
			try
			{
                bool retVal = true;
				retVal = Execute(theNetStream,br,notificationID);
                if(retVal)
                {
                    theInfo = restrictedAccessInfo;
                }
                return retVal;
			}
			catch (IOException e)
			{
				etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendGetIxlRestAccessInfo: Timeout ", e);
				throw;
			}
			catch(Exception e)
			{
				etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendGetIxlRestAccessInfo : Exception ", e);
				throw;
			}
			finally
			{
				Dispose();
			}
		}

		public override void BuildBodyForNet(BinaryWriter bw)
		{
			bw.Write(reservedByte);
		}

		public override void ReadBodyFromNet(BinaryReader br)
		{
            // The reply is read in this order: one flag byte, the owner connection id, 65 identity
            // characters, the grant date, the last access date and the current connection id,
            // which makes 82 bytes at one byte per character.
            restrictedAcess = br.ReadByte();
            if (BitConverter.IsLittleEndian)
            {
                connectionId = br.ReadLittleEndianUInt32();
            }
            else
            {
                connectionId = br.ReadUInt32();
            }

            // Ids are shown in upper-case hex without leading zeros, so 255 becomes "FF".
            string theConnect = Convert.ToString((Int64)connectionId, 16);
            theConnect = theConnect.ToUpper(CultureInfo.InvariantCulture);

            tcIdentName = br.ReadChars(ISA_IXL_REST_ACC_IDENT_LEN);

            if (BitConverter.IsLittleEndian)
            {
                attribDate = br.ReadLittleEndianUInt32();
            }
            else
            {
                attribDate = br.ReadUInt32();
            }
     
            DateTime theAttribDate = ConvertDateFormat(attribDate);
            
            if (BitConverter.IsLittleEndian)
            {
                accessDate = br.ReadLittleEndianUInt32();
            }
            else
            {
                accessDate = br.ReadUInt32();
            }

            DateTime theAccessDate = ConvertDateFormat(accessDate);

            if (BitConverter.IsLittleEndian)
            {
                currConnectionId = br.ReadLittleEndianUInt32();
            }
            else
            {
                currConnectionId = br.ReadUInt32();
            }

            string currentConnect = Convert.ToString((Int64)currConnectionId, 16);
            currentConnect = currentConnect.ToUpper(CultureInfo.InvariantCulture);

            // This check comes after every field is read, so the reply is fully consumed even on a
            // refusal; restrictedAccessInfo is then left null on a fresh instance.
            if ((int)retCheck == ISA_RC_RESTRICTED_ACCESS_DENIED)
            {
                Form1.OPCLog.Error("*** Unable to get IXL access info. ***");
                return;
            }

            Form1.OPCLog.Debug("*** SUCCESSFULLY GOT IXL RESTRICTED ACCESS INFO ***");
            // Without a restriction the text is only the flag, for example "0"; with flag 1 it
            // grows to "1,0xFF,name,grant date,last access date,0x1A".
            restrictedAccessInfo = Convert.ToString(restrictedAcess);
            if (restrictedAcess == 1)
            {
                restrictedAccessInfo += (",");
                restrictedAccessInfo += ("0x");
                restrictedAccessInfo += (theConnect);
                restrictedAccessInfo += (",");
                string userName = "";
                for (int i = 0; i < tcIdentName.Length; i++)
                {
                    if (tcIdentName[i] == 0)
                        break;
                    userName += (Convert.ToString(tcIdentName[i]));
                }
                restrictedAccessInfo += (userName);
                restrictedAccessInfo += (",");
                restrictedAccessInfo += (Convert.ToString(theAttribDate));
                restrictedAccessInfo += (",");
                restrictedAccessInfo += (Convert.ToString(theAccessDate));
                restrictedAccessInfo += (",");
                restrictedAccessInfo += ("0x");
                restrictedAccessInfo += (currentConnect);

                Form1.OPCLog.Debug("*** Access Restricted by User: " + userName + " on ConnectionId: " + theConnect + " on: " + Convert.ToString(theAttribDate) + ", last access on: " + Convert.ToString(theAccessDate) + " on ConnectionId: " + currentConnect);
                return;
            }
            Form1.OPCLog.Debug("*** Restricted Access was not requested");
		}

		/// <summary>
		/// Counts seconds from TIME_T_REF: 86400 gives 2 January 1970 00:00, which is then
		/// converted to local time as a UTC value. Any uint fits, because 4294967295 seconds in
		/// ticks plus the base stays within DateTime's range.
		/// </summary>
		protected DateTime ConvertDateFormat(uint DateValue)
		{
            long ticks = DateValue;
            ticks *= TimeSpan.TicksPerSecond;
            ticks += TIME_T_REF.Ticks;
            var converted = new DateTime(ticks);
            TimeZone TimeZoneFormat = TimeZone.CurrentTimeZone;
            DateTime currentDate = TimeZoneFormat.ToLocalTime(converted);
            return currentDate;
		}
	}
}
