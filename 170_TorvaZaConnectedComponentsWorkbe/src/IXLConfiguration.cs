/*
 * Reads a CIP object's configuration from the controller and exposes it as read-only keyed state,
 * owner ID string and target values. A Get action expands into two requests: a whole-object read
 * and a single read of attribute 3. Both replies come back through FromPacket, which tells them
 * apart by service code and fills the matching fields. Set expands into no requests, and only
 * upload has transfer info. The fields keep their initial values until a reply has been parsed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using static TorvaZa.ConnectedComponentsWorkbench.IXL.IXLConfigStandard;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    public class IXLConfiguration : CIPObject
    {
        /// <summary>
        /// Attribute numbers within the object; the target is fetched on its own as attribute 3.
        /// </summary>
        private const ushort KEYED_STATE_ATTRIB_ID = 1;
        private const ushort OWNER_ID_ATTRIB_ID = 2;
        private const ushort TARGET_ATTRIB_ID = 3;

        /// <summary>
        /// Byte offsets in the whole-object reply, as FromPacket parses them: a 2-byte format
        /// version at 0, a 2-byte keyed state at 2 and the owner ID string from 4.
        /// </summary>
        private const Int32 RESPONSE_VERSION_OFFSET = 0;
        private const Int32 KEYED_STATE_OFFSET = 2;
        private const Int32 OWNER_ID_OFFSET = 4;

        /// <summary>
        /// Set only by FromPacket; the public properties have no setters.
        /// </summary>
        private KeyedState keyedState_;
        public IXLConfiguration() : this(null)
        {
        }
        private string ownerIDString_ = "";
        /// <summary>
        /// Hands fixed numbers and the controller data to CIPObject; the parameterless constructor
        /// chains here with null data.
        /// </summary>
        public IXLConfiguration(SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data data)
            : base(848, 1, data)
        {
        }
        /// <summary>
        /// ReadOnly and Category only affect how a property grid shows these values.
        /// </summary>
        [ReadOnly(true)]
        [Category("IXL Configuration Settings")]
        public KeyedState KeyedState
        {
            get { return keyedState_; }
        }
        [ReadOnly(true)]
        [Category("IXL Configuration Settings")]
        public string OwnerIDString
        {
            get { return ownerIDString_; }
        }
        private string _target = "";
        public string Target
        {
            get { return _target; }
        }
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_IXLConfig;
        }
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            // Only upload is described, carried out through the Get action; any other transfer
            // type gives null.
            if (uploadDownloadType == eUploadDownload.Upload)
            {
                return new UploadDownloadInfo(eUploadDownload.Upload, new List<Guid> { SuperTDBConstants.GUID_Get }, 
                    99);
            }
            return null;
        }
        public override List<ICIPServiceCommand> ActionToServiceConversion(Guid action)
        {
            // Unknown actions give null rather than an empty list, so callers must check the
            // result.
            if (action == SuperTDBConstants.GUID_Set)
            {
                return SetToServiceConversion();
            }
            if (action == SuperTDBConstants.GUID_Get)
            {
                return GetToServiceConversion();
            }
            return null;
        }
        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            if (cmd == null)
            {
                throw new ArgumentNullException("cmd");
            }
            // An empty array is rejected with the same exception as null.
            if (data == null || data.Length == 0)
            {
                throw new ArgumentNullException("data");
            }
            // Service code 1 is the Get_Attributes_All reply; its first two bytes give the format
            // version, and any version but Version_1 throws instead of being parsed.
            if (cmd.ServiceCode() == 1)
            {
                IXLConfig_GetAttributesAll_FormatVersion FormatVersion =
                    ParseItem<IXLConfig_GetAttributesAll_FormatVersion>(data, 0, 2,
                                                                        (array, index, size) =>
                                                                        (IXLConfig_GetAttributesAll_FormatVersion)
                                                                        BitConverter.ToUInt16(array, index), this,
                                                                        "FormatVersion");
                if (FormatVersion == IXLConfig_GetAttributesAll_FormatVersion.Version_1)
                {
                    keyedState_ = ParseItem<KeyedState>(data, 2, 2, (array, index, size) => (KeyedState)BitConverter.ToUInt16(array, index), this, "KeyedState");
                    // The owner ID string starts right after the keyed state, at byte 4.
                    ownerIDString_= ParseString2(data, 4, this, "OwnerIDString");
                }
                else
                {
                    throw new NotImplementedException("response format version");
                }
            }
            else if (cmd.ServiceCode() == 14)
            {
                // A Get_Attribute_Single reply (service code 14) stores only the target attribute;
                // other attributes and any other service code are ignored without error.
                var attrId = cmd.Attribute();
                if(attrId==TARGET_ATTRIB_ID)
                {
                    using (MemoryStream memoryStream = new MemoryStream(data))
                    {
                        // The reader is given the controller's byte order from SuperTDB before the
                        // string is read.
                        using (OptimusReader optimusReader = new OptimusReader(memoryStream, SuperTDB.Instance.IsBigEndianController))
                        {
                            _target = optimusReader.ReadString();
                        }
                    }
                }
            }
        }
        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            throw new NotImplementedException();
        }
        private List<ICIPServiceCommand> GetToServiceConversion()
        {
            // Builds the two reads, whole object first and then the target attribute, each
            // delivering its reply to FromPacket.
            return new List<ICIPServiceCommand> {GetAttributesAll(Instance, FromPacket),GetAttributeSingle(Instance, TARGET_ATTRIB_ID,FromPacket)};
        }
        private List<ICIPServiceCommand> SetToServiceConversion()
        {
            // Set yields an empty command list.
            return new List<ICIPServiceCommand>();
        }
    }

}
