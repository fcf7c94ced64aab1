/*
 * Reads port-verification device information over DPI and decodes it into a
 * DpiPortVerifDeviceInfo. GetReadMessage addresses class 0x2E, attribute 1, at an instance chosen
 * by the caller. InitRead fills in the port and instance from the owner's Manager and Item, and
 * both parse paths share the static TryParseData.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.PortVerification
{
    public class DeviceInformationDpiAdapter : DpiItemTranslator<DpiPortVerifDeviceInfo>
    {
        public DeviceInformationDpiAdapter(IDpiDeviceInformation owner)
            : base(owner, owner.Manager.Connection)
        { }

        public static Result TryParseData(Byte[] data, ref int startIndex, out DpiPortVerifDeviceInfo value)
        {
            value = null;
            // The record is 34 bytes: module id, hardware version, then two 16-byte text fields. A
            // shorter buffer leaves value null and startIndex unchanged.
            Result result = DpiParsing.VerifyMinSize(data, startIndex, 32 + 2);

            if (result.IsSuccess())
            {
                Byte moduleId = data[startIndex];
                Byte hardwareVersion = data[startIndex + 1];
                // Each text field is decoded with OtherEncoding.WestEurope and trimmed with
                // TrimNullWhite. For example, at startIndex 0 the product code is bytes 2 to 17
                // and the catalog number bytes 18 to 33.
                String productCode = OtherEncoding.WestEurope.GetString(data, startIndex + 2, 16).TrimNullWhite();
                String catalogNumber = OtherEncoding.WestEurope.GetString(data, startIndex + 18, 16).TrimNullWhite();

                value = new DpiPortVerifDeviceInfo(moduleId, hardwareVersion, productCode, catalogNumber);
                // The cursor advances past the whole record only on success.
                startIndex += 34;
            }
            return result;
        }

        public static DpiMessage GetReadMessage(byte portNumber, bool virtualPort, ushort instance)
        {
            return new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 0x2E,
                InstanceNumber = instance,
                AttributeNumber = 0x01
            };
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            IDpiDeviceInformation owner = ((IDpiDeviceInformation)Owner);
            return GetReadMessage(owner.Manager.PortNumber, owner.Manager.IsVirtualDevice,
                owner.Item.Instance);
        }

        protected override Result TryParseData(byte[] data, object translatorToken,
            ref int startIndex, out DpiPortVerifDeviceInfo value)
        {
            return TryParseData(data, ref startIndex, out value);
        }
    }
}
