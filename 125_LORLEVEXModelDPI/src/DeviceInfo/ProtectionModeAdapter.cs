/*
 * Reads the device protection level over DPI. GetReadMessage builds a Get of attribute 0x29 in
 * class 0x01, instance 0. The overrides send it for the owner manager's port and decode a 2-byte
 * reply into ProtectionLevels.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    public class ProtectionModeAdapter : DpiItemTranslator<ProtectionLevels>
    {
        public ProtectionModeAdapter(IDpiProtectionModeValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        public static DpiMessage GetReadMessage(byte portNumber, bool virtualPort)
        {
            var request = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 0x01,
                InstanceNumber = 0,
                AttributeNumber = 0x29,
                Priority = MessagePriority.Normal
            };
            return request;
        }

        #region DpiItemTranslator<T> Overrides

        /// <summary>
        /// Owner.Manager is cast to IDpiModuleData twice; it must implement that interface or the
        /// read throws.
        /// </summary>
        protected override OnlineMessage InitRead(out object translatorToken)
        {
            var owner = Owner;
            translatorToken = null;
            var request = GetReadMessage(((IDpiModuleData)owner.Manager).Port.Number, ((IDpiModuleData)owner.Manager).IsVirtualDevice);
            return request;
        }

        /// <summary>
        /// Reads a UInt16 in host byte order, casts it to ProtectionLevels and advances startIndex
        /// by 2. Example: bytes 01 00 on a little-endian host give enum value 1. With fewer than 2
        /// bytes, value stays NotProtected and the size-check failure is returned.
        /// </summary>
        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out ProtectionLevels value)
        {
            value = ProtectionLevels.NotProtected;
            var result = data.VerifyMinSize(startIndex, 2);

            if (result.IsSuccess())
            {
                value = (ProtectionLevels)BitConverter.ToUInt16(data, startIndex);
                startIndex += 2;
            }

            return result;
        }

        #endregion
    }
}
