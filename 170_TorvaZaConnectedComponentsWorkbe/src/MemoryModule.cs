/*
 * Models a controller's memory module as a CIP file object. FromPacket decodes a fixed 42-byte
 * reply into catalog number, series, revision, user program name and eight flag bits, and ToPacket
 * writes nothing back. Backup and restore can run in two ways. ActionToServiceConversion turns an
 * action GUID into one no-reply request aimed at the whole, partial or fault-log instance, and
 * PerformAction hands the supported GUIDs to the connection wrapper. The Async methods instead
 * resend one request under a single transaction id from GenTransactionId, sleeping between tries
 * until the device stops answering pending or the retry budget runs out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.ConnectedControllerConfigComms;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using System.Text;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    [TypeVersion("9.0")]
    public class MemoryModule : CIPFile
    {
        #region Constants

        /// <summary>
        /// Exact reply size that FromPacket demands: 16 catalog bytes, 2 series bytes, 2 revision
        /// bytes, 20 program-name bytes, one byte at offset 40 that is never read, and the flag
        /// byte at offset 41.
        /// </summary>
        public const UInt16 Datalength = 42;
        public const UInt16 CatalogNameLength = 16;
        public const UInt16 UserProgramNameLength = 20;
        /// <summary>
        /// First parameter byte of the requests built by PerformRetore; both async polls (backup
        /// and restore) also send this value.
        /// </summary>
        public const byte RestorePar = 0x10;
        public const byte BackupPar = 0x00;
        /// <summary>
        /// Instance ids that requests target: whole operation, partial and fault log. Partial is
        /// used only for restore.
        /// </summary>
        public const UInt16 WholeOpInsID = 325;
        public const UInt16 PartialInsID = 326;
        public const UInt16 FautlogInsID = 327;
        

        /// <summary>
        /// Poll limits: 600 tries with a 50 ms sleep give at least 30 s of waiting, and the 1400
        /// tries used for large-model controllers give at least 70 s.
        /// </summary>
        private const int MAX_ASYNC_RETRY_NUMBER = 600;
        private const int ASYNC_RETRY_PERIOD = 50; // mili-second
        private const int MaxASyncRetrtNumberLargeMemory = 1400;
        #endregion Constants

        /// <summary>
        /// Per-instance counter behind GenTransactionId; byte arithmetic wraps it from 255 back to
        /// 0.
        /// </summary>
        private byte m_transactionId;

        #region Constructors
        public MemoryModule()
            : this(null)
        { }
        /// <summary>
        /// Both string buffers are sized up front so that FromPacket can assign characters by
        /// index; raising a StringBuilder's Length pads it with '\0' characters.
        /// </summary>
        public MemoryModule(SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data data)
            : base(309, 18, data)
        {
            CatalogNum = new StringBuilder();
            CatalogNum.Length = (int)CatalogNameLength;
            UserProgramName = new StringBuilder();
            UserProgramName.Length = (int)UserProgramNameLength;
        }
        #endregion Constructors

        #region Service Parameters
        [ReadOnly(true)]
        public StringBuilder CatalogNum { get; set; }
        [ReadOnly(true)]
        public UInt16 Series { get; set; }
        [ReadOnly(true)]
        public UInt16 Revision { get; set; }
        [ReadOnly(true)]
        public bool ValidFlag { get; set; }
        [ReadOnly(true)]
        public bool ModeBehavior { get; set; }
        [ReadOnly(true)]
        public bool LoadAlways { get; set; }
        [ReadOnly(true)]
        public bool LoadOnMemoryError { get; set; }
        [ReadOnly(true)]
        public bool FaultOverride { get; set; }
        [ReadOnly(true)]
        public bool LogicalValue { get; set; }
        [ReadOnly(true)]
        public bool MemoryModulePresent { get; set; }
        [ReadOnly(true)]
        public bool UserProgramCompatible { get; set; }
        [ReadOnly(true)]
        public StringBuilder UserProgramName { get; set; }

        #endregion Service Parameters

        #region ICIPSerialization interface Implementation
        /// <summary>
        /// Decodes the reply byte for byte. Each text byte becomes one char with no encoding step,
        /// so the names keep any '\0' padding, and BitConverter reads the two 16-bit values in host
        /// byte order.
        /// </summary>
        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            // Any other length throws before a property changes, so a reply of the wrong size
            // leaves the previous values intact.
            if (data.Count<byte>() != (int)Datalength) throw new System.IndexOutOfRangeException();
            // The buffers may have been shortened (ClearMMData empties UserProgramName) or
            // replaced through the public setters, so they are grown back before the indexed
            // writes, which would otherwise throw.
            if (CatalogNum.Length < 16) CatalogNum.Length = 16;
            for (int i = 0; i < CatalogNameLength; i++)
            {
                CatalogNum[i] = (char)data[i];
            }
            Series = BitConverter.ToUInt16(data, 16);
            Revision = BitConverter.ToUInt16(data, 18);
            if (UserProgramName == null)
            {
                UserProgramName = new StringBuilder();
                UserProgramName.Length = (int)UserProgramNameLength;
            }
            if (UserProgramName.Length < 20) UserProgramName.Length = 20;
            for (int i = 0; i < UserProgramNameLength; i++)
            {
                UserProgramName[i] = (char)data[20 + i];
            }
            // Flag bits from high to low. For example, 0x85 sets UserProgramCompatible (0x80),
            // FaultOverride (0x04) and MemoryModulePresent (0x01) and clears the other five.
            UserProgramCompatible = (data[41] & 0x80) > 0;
            ValidFlag = (data[41] & 0x40) > 0;
            ModeBehavior = (data[41] & 0x20) > 0;
            LoadAlways = (data[41] & 0x10) > 0;
            LoadOnMemoryError = (data[41] & 0x08) > 0;
            FaultOverride = (data[41] & 0x04) > 0;
            LogicalValue = (data[41] & 0x02) > 0;
            MemoryModulePresent = (data[41] & 0x01) > 0;
        }
        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            return null; // no service to write memory module, always 'nothing' is written.
        }
        #endregion ICIPSerialization interface Implementation

        #region Service Functions
        /// <summary>
        /// Each recognised GUID yields a one-element list; any other GUID is passed to the base
        /// class, and its result is returned unchanged.
        /// </summary>
        public override List<ICIPServiceCommand> ActionToServiceConversion(Guid action)
        {
            var r = new List<ICIPServiceCommand>();
            if (action == SuperTDBConstants.GUID_Restore)
                r.Add(PerformRetore(MemoryModule.WholeOpInsID));
            else if (action == SuperTDBConstants.GUID_Partial_restore)
                r.Add(PerformRetore(MemoryModule.PartialInsID));
            else if (action == SuperTDBConstants.GUID_FaultLog_Restore)
                r.Add(PerformRetore(MemoryModule.FautlogInsID));
            else if (action == SuperTDBConstants.GUID_Backup)
                r.Add(PerformBackup(MemoryModule.WholeOpInsID));
            else if (action == SuperTDBConstants.GUID_FaultLog_Backup)
                r.Add(PerformBackup(MemoryModule.FautlogInsID));
            else
                return base.ActionToServiceConversion(action);                
            return r;
        }
        /// <summary>
        /// Returns -1 without touching the connection for any GUID other than the five backup and
        /// restore actions; otherwise returns what CIPConnectionWrapper.ExecuteAction reports.
        /// </summary>
        public int PerformAction(Guid guid)
        {
            var returnCode = 0;
            if(guid == SuperTDBConstants.GUID_Restore || guid == SuperTDBConstants.GUID_Partial_restore ||  
                guid == SuperTDBConstants.GUID_FaultLog_Restore || guid == SuperTDBConstants.GUID_Backup ||
                guid == SuperTDBConstants.GUID_FaultLog_Backup)
                returnCode = CIPConnectionWrapper.ExecuteAction(guid, this);
            else
                returnCode = -1;
            return returnCode;
        }
        /// <summary>
        /// Builds a no-reply request but does not send it: service code 21 on this object's class
        /// code and the given instance, with RestorePar as the single parameter byte.
        /// </summary>
        public ICIPServiceCommand PerformRetore(UInt16 InstanceID)
        {
            var pars = new byte[1];
            pars[0] = RestorePar;
            return new CIPObject.CIPServiceRequestNoReply("Restore", 21, ClassCode, InstanceID, 0xFFFF, pars);
        }
        /// <summary>
        /// Same shape as PerformRetore, with service code 22 and BackupPar.
        /// </summary>
        public ICIPServiceCommand PerformBackup(UInt16 InstanceID)
        {
            var pars = new byte[1];
            pars[0] = BackupPar;
            return new CIPObject.CIPServiceRequestNoReply("Backup", 22, ClassCode, InstanceID, 0xFFFF, pars);
        }
        #endregion Service Functions

        #region IConfigObject implimentation
        public override System.Guid GetCategory()
        {
            return SuperTDBConstants.CAT_Memory;
        }
        public override System.Guid GetGuid()
        {
            return SuperTDBConstants.GUID_MemoryModule;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Equal only when the base comparison succeeds and every decoded field matches; any other
        /// object, or a base mismatch, yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj) return true;
            bool r = false;
            if (base.Equals(obj))
            {
                MemoryModule other = obj as MemoryModule;
                if (other != null)
                {
                    return this.CatalogNum.Equals(other.CatalogNum) &&
                    this.Series.Equals(other.Series) &&
                    this.Revision.Equals(other.Revision) &&
                    this.UserProgramName.Equals(other.UserProgramName) &&
                    this.UserProgramCompatible.Equals(other.UserProgramCompatible) &&
                    this.ValidFlag.Equals(other.ValidFlag) &&
                    this.ModeBehavior.Equals(other.ModeBehavior) &&
                    this.LoadAlways.Equals(other.LoadAlways) &&
                    this.LoadOnMemoryError.Equals(other.LoadOnMemoryError) &&
                    this.FaultOverride.Equals(other.FaultOverride) &&
                    this.LogicalValue.Equals(other.LogicalValue) &&
                    this.MemoryModulePresent.Equals(other.MemoryModulePresent);
                }
            }
            return r;
        }

        /// <summary>
        /// Usefull to get upload/download contents for this object.
        /// </summary>
        /// <param name="uploadDownloadType">Download or Upload or Both</param>
        /// <returns>A pointer to IUploadDownloadInfo</returns>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            // Only Upload gets info; Download or any other value returns null.
            if (uploadDownloadType == eUploadDownload.Upload)
                return new UploadDownloadInfo(eUploadDownload.Upload, new List<Guid>() { SuperTDBConstants.GUID_Upload }, 16);
            return null;
        }

        #endregion

        #region Extended functions

        /// <summary>
        /// Resets the load, mode, fault-override and compatibility flags and empties
        /// UserProgramName to length 0. ValidFlag, LogicalValue, MemoryModulePresent, the catalog
        /// number, series and revision are left as they were.
        /// </summary>
        public void ClearMMData()
        {
            LoadAlways = false;
            LoadOnMemoryError = false;
            ModeBehavior = false;
            FaultOverride = false;
            UserProgramCompatible = false;
            UserProgramName.Remove(0, UserProgramName.Length);
        }

        /// <summary>
        /// Blocking backup that reuses one transaction id for every poll. The loop ends as soon as
        /// a result is anything other than pending. The last result is returned, including pending
        /// once the budget is spent, and it is logged unless it equals RA_SUCCESS.
        /// </summary>
        public int AsyncBackup(UInt16 instance)
        {
            int returnCode = ErrorCode.RA_SUCCESS;
            UInt32 autoincere = 0;
            byte percentage = 0;
            var transactionId = GenTransactionId();
            // Large-model controllers get 1400 tries instead of 600.
            var maxAsyncRetryNumber = (SuperTDB.Instance.IsLargeModelController(DeviceInfo.Instance.Controller.CatalogID)) ? MaxASyncRetrtNumberLargeMemory : MAX_ASYNC_RETRY_NUMBER;
            while (autoincere++ < maxAsyncRetryNumber)
            {
                returnCode = AsyncBackup(instance, transactionId, ref percentage);
                if (returnCode == ErrorCode.RA_CIP_SERVICE_ACK_SUCCESS || returnCode != ErrorCode.RA_CIP_SERVICE_ACK_OP_PENDING)
                    break;
                System.Threading.Thread.Sleep(ASYNC_RETRY_PERIOD);
            }
            if (returnCode != ErrorCode.RA_SUCCESS) Utility.LogWrite(String.Format("MemoryModule AsyncBackup failed result={0}", returnCode));
            return returnCode;
        }
        /// <summary>
        /// Works like AsyncBackup, but also stops early once the device reports at least 95 percent
        /// and treats that as RA_SUCCESS. On RA_SUCCESS it then sleeps 2 s before returning.
        /// </summary>
        public int AsyncRestore(UInt16 instance)
        {
            int returnCode = ErrorCode.RA_SUCCESS;
            UInt32 autoincere = 0;
            byte percentage = 0;
            var transactionId = GenTransactionId();
            var maxAsyncRetryNumber = (SuperTDB.Instance.IsLargeModelController(DeviceInfo.Instance.Controller.CatalogID)) ? MaxASyncRetrtNumberLargeMemory : MAX_ASYNC_RETRY_NUMBER;
            while (autoincere++ < maxAsyncRetryNumber)
            {
                returnCode = AsyncRestore(instance, transactionId, ref percentage);
                if (returnCode == ErrorCode.RA_CIP_SERVICE_ACK_SUCCESS || returnCode != ErrorCode.RA_CIP_SERVICE_ACK_OP_PENDING)
                    break;
                // Reached only with a pending result; percentage holds the value last copied from
                // a reply by the three-argument overload.
                if (percentage >= 95)
                {
                    returnCode = ErrorCode.RA_SUCCESS;
                    break;
                }
                System.Threading.Thread.Sleep(ASYNC_RETRY_PERIOD);
            }
            if (returnCode != ErrorCode.RA_SUCCESS)
                Utility.LogWrite(String.Format("MemoryModule AsyncRestore failed result={0}", returnCode));
            else
                System.Threading.Thread.Sleep(2000);
            return returnCode;
        }

        /// <summary>
        /// Sends one backup poll and waits for its reply. When the device answers pending with at
        /// least two bytes, the second byte becomes percentage; otherwise percentage keeps its
        /// previous value.
        /// </summary>
        public int AsyncBackup(UInt16 instance, byte transactionId, ref byte percentage)
        {
            byte[] reply = null;
            // Two parameter bytes: the RestorePar value, then the transaction id that ties the
            // polls together.
            var pars = new byte[2];
            pars[0] = MemoryModule.RestorePar;
            pars[1] = transactionId;
            // A new connection wrapper is created for each poll.
            var dataconnection = new CIPFileConnectionWrapper(this);
            var returncode = dataconnection.SendCIPServiceCode2("Backup", 22, this.ClassCode, instance, 0xFFFF, pars, out reply);
            if (returncode == ErrorCode.RA_CIP_SERVICE_ACK_OP_PENDING && reply != null && reply.Length >= 2)
                percentage = reply[1];
            return returncode;
        }
        /// <summary>
        /// Restore counterpart of the backup poll, using service code 21; percentage is updated
        /// under the same conditions.
        /// </summary>
        public int AsyncRestore(UInt16 instance, byte transactionId, ref byte percentage)
        {
            byte[] reply = null;
            var pars = new byte[2];
            pars[0] = MemoryModule.RestorePar;
            pars[1] = transactionId;
            var dataconnection = new CIPFileConnectionWrapper(this);
            var returncode = dataconnection.SendCIPServiceCode2("Restore", 21, this.ClassCode, instance, 0xFFFF, pars, out reply);
            if (returncode == ErrorCode.RA_CIP_SERVICE_ACK_OP_PENDING && reply != null && reply.Length >= 2)
                percentage = reply[1];
            return returncode;
        }

        /// <summary>
        /// The post-increment returns the current value, so the first id is 0.
        /// </summary>
        public byte GenTransactionId()
        { 
            return m_transactionId++;
        }
        #endregion
    }
}
