/*
 * Holds one identity from the NVS file, with three stored values and an optional mask, and decides
 * whether a device's vendor ID, product type and product code match it. NvsFile builds each
 * identity and may call SetMask afterwards. GetNVSPath returns a relative path built from the
 * stored values, but only when IsProductIdMatch succeeds.
 */
using System.IO;

namespace SELDALOR.ControlFlash
{
    public class NvsIdentity
    {
        private bool _maskAvailable;
        private ushort _vendorIdInNvs;
        private ushort _productTypeInNvs;
        private ushort _productCodeInNvs;

        private ushort _vendorIdMaskInNvs;
        private ushort _productTypeMaskInNvs;
        private ushort _productCodeMaskInNvs;

        public NvsIdentity(ushort vendorId, ushort productType, ushort productCode)
        {
            _vendorIdInNvs = vendorId;
            _productTypeInNvs = productType;
            _productCodeInNvs = productCode;
        }

        public void SetMask(ushort vendorIdMask, ushort productTypeMask, ushort productCodeMask)
        {
            _vendorIdMaskInNvs = vendorIdMask;
            _productTypeMaskInNvs = productTypeMask;
            _productCodeMaskInNvs = productCodeMask;
            _maskAvailable = true;
        }

        public string GetNVSPath(short deviceVendorId, short deviceProductType, short deviceProductCode)
        {
            if (IsProductIdMatch(deviceVendorId, deviceProductType, deviceProductCode))
            {
                // The path uses the stored values as four-digit uppercase hex in three nested
                // folders. For example, vendor 1, type 7 and code 0x50 give 0001, 0007 and 0050.
                return Path.Combine(_vendorIdInNvs.ToString("X4"), _productTypeInNvs.ToString("X4"), _productCodeInNvs.ToString("X4"));
            }

            return string.Empty;
        }

        public bool IsProductIdMatch(short deviceVendorId, short deviceProductType, short deviceProductCode)
        {
            if (_maskAvailable)
            {
                // With a mask, each device value keeps only the mask's bits before the compare. A
                // product code mask of 0xFF00 with stored code 0x0100 matches device code 0x0123,
                // because 0x0123 & 0xFF00 is 0x0100.
                var maskedDeviceVendorId = (ushort)(deviceVendorId & _vendorIdMaskInNvs);
                var maskedDeviceProductType = (ushort)(deviceProductType & _productTypeMaskInNvs);
                var maskedDeviceProductCode = (ushort)(deviceProductCode & _productCodeMaskInNvs);
                return (maskedDeviceVendorId == _vendorIdInNvs &&
                        maskedDeviceProductType == _productTypeInNvs &&
                        maskedDeviceProductCode == _productCodeInNvs);
            }

            // Without a mask the short is cast to ushort before the compare, so a device value with
            // the high bit set (negative) matches its unsigned stored value.
            return (ushort)deviceVendorId == _vendorIdInNvs && (ushort)deviceProductType == _productTypeInNvs && (ushort)deviceProductCode == _productCodeInNvs;
        }
    }
}
