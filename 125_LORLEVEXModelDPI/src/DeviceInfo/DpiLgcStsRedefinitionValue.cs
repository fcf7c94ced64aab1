/*
 * Carries the device's redefinition of common logic status bits 2 and 3 as changing data with
 * empty display text. The default is a redefinition built from six empty strings. Support requires
 * the CmnLgcSts_2_3_Redifine bit in the manager's constant support options before the base check.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    internal class DpiLgcStsRedefinitionValue : BasicChangingData<DpiCmnLgcStsBit2_3Redef, IDpiDeviceInfoClass>, IDpiLgcStsRedefinitionValue
    {
        public const string PathName = "LgcStsRedef";

        public DpiLgcStsRedefinitionValue(IDpiDeviceInfoClass manager)
            : base(manager, PathName)
        {

        }

        public override Datum<DpiCmnLgcStsBit2_3Redef> GetData(DpiCmnLgcStsBit2_3Redef value, System.DateTime utcTimeStamp)
        {
            // The display string is always empty, so consumers must read the value itself.
            return new Datum<DpiCmnLgcStsBit2_3Redef>(value, string.Empty, utcTimeStamp);
        }

        public override string Description
        {
            get { return LORLEVEX.Model.DPI.Properties.Resources.Desc_LgcStsRedef; }
        }

        public override Datum<DpiCmnLgcStsBit2_3Redef> Default
        {
            get { return GetData(new DpiCmnLgcStsBit2_3Redef(string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty)); }
        }

        public override bool IsSupported
        {
            get
            {
                if (!Manager.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.CmnLgcSts_2_3_Redifine))
                    return false;
                return base.IsSupported;
            }
        }
    }
}
