/*
 * Models a CIP object whose only readable data is a class revision, from which
 * SupportsAuthentication is derived. A Get action becomes one GetAttributeSingle command on class
 * attribute 1, and that command is given FromPacket as its reply handler. FromPacket decodes the
 * reply and stores the revision. A Set action produces an empty command list. Upload-configuration
 * info names only the Get action, so reading this object from a device follows that same
 * request-and-parse path.
 */
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using System;
using System.Collections.Generic;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using System.ComponentModel;
using static TorvaZa.ConnectedComponentsWorkbench.IXL.IXLConfigStandard;
using metadata = TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    public class IXLConfigClass : CIPObject
    {
        private IXLConfigurationClass_Revision revision_;

        /// <summary>
        /// Chains to the data constructor with a null IMicro800Data, so both constructors pass the
        /// same fixed arguments to the base.
        /// </summary>
        public IXLConfigClass()
            : this((IMicro800Data)null)
        {

        }

        public IXLConfigClass(IMicro800Data data)
            : base(848, 0, data)
        {
        }

        /// <summary>
        /// Class-level attribute id of the revision; the Get request and FromPacket both match on
        /// it.
        /// </summary>
        const UInt16 REVISION_CLASS_ATTRIB_ID = 1;

        [ReadOnly(true)]
        [Category("IXL Configuration Settings")]
        public IXLConfigurationClass_Revision Revision
        {
            get
            {
                return revision_;
            }
        }

        [ReadOnly(true)]
        [Category("IXL Configuration Settings")]
        public bool SupportsAuthentication
        {
            get
            {   
                // True only for revisions strictly between Revision_1 and OutOfRange, so the first
                // revision and later ones report no authentication support.
                return revision_ > IXLConfigurationClass_Revision.Revision_1 && revision_ < IXLConfigurationClass_Revision.OutOfRange;
            }
        }
        
        public override Guid GetGuid()
        {
            return metadata.SuperTDBConstants.GUID_IXLConfigClass;
        }

        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            // Only UploadConfig has an entry, built around the Get action; every other transfer
            // type returns null.
            return (uploadDownloadType == eUploadDownload.UploadConfig)
                ? new UploadDownloadInfo(uploadDownloadType, new List<Guid>() { metadata.SuperTDBConstants.GUID_Get }, (0x62))
                : null;
        }
        
        public override List<ICIPServiceCommand> ActionToServiceConversion(Guid action)
        {
            if (action == metadata.SuperTDBConstants.GUID_Set)
                return SetToServiceConversion();
            else if (action == metadata.SuperTDBConstants.GUID_Get)
                return GetToServiceConversion();
            // Actions other than Get and Set produce null, not an empty list.
            return null;
        }
        
        public override void FromPacket(ICIPServiceCommand cmd, Byte[] data)
        {
            if (cmd == null)
                throw new ArgumentNullException("cmd");
            // An empty array is rejected the same way as a null one, because the revision needs
            // its first two bytes.
            if (data == null || data.Length == 0)
                throw new ArgumentNullException("data");
            // Replies from any other service are ignored, and the stored revision keeps its
            // previous value.
            if (cmd.ServiceCode() == (int)eCIPService.GetAttributeSingle)
            {
                if (cmd.Attribute() == REVISION_CLASS_ATTRIB_ID)
                {
                    // The revision is the ushort that BitConverter.ToUInt16 reads from bytes 0 and
                    // 1, cast to the revision enum.
                    revision_ = ParseItem<IXLConfigurationClass_Revision>(data, 0, 2, (array, index, size) => (IXLConfigurationClass_Revision)BitConverter.ToUInt16(array, index), this, "Revision");
                    return;
                }
                // A GetAttributeSingle reply for any attribute other than the revision throws.
                throw new NotImplementedException("class attribute id");
            }
        }
        
        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Configuration to service command mapping
        /// </summary>
        /// <returns></returns>
        private List<ICIPServiceCommand> GetToServiceConversion()
        {
            // The command returns its reply to FromPacket, so running this list is how revision_
            // gets set.
            return new List<ICIPServiceCommand>
            {
                GetAttributeSingle(Instance, REVISION_CLASS_ATTRIB_ID, FromPacket)
            };
        }

        private List<ICIPServiceCommand> SetToServiceConversion()
        {
            return new List<ICIPServiceCommand>
            {
            };
        }
    }
}
