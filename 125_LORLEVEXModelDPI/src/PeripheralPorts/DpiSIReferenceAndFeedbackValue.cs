/*
 * Presents SI reference and feedback information as a changing data value of the peripheral ports
 * class under the SIRefFdbk path. It shares its description resource with the class-level
 * reference and feedback value and gives every datum an empty display text. It reports support
 * only when the device's extended constant options include VirtualAccess_Router and the base check
 * also passes.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    internal class DpiSIReferenceAndFeedbackValue : BasicChangingData<SIReferenceAndFeedbackInformation, IDpiPeripheralPortsClass>, IDpiSIClassReferenceAndFeedbackValue
    {
        public const string PathName = "SIRefFdbk";

        #region Virtual Members

        public DpiSIReferenceAndFeedbackValue(IDpiPeripheralPortsClass owner)
            : base(owner, PathName)
        {
        }

        #endregion

        #region Implementation

        public override Datum<SIReferenceAndFeedbackInformation> GetData(SIReferenceAndFeedbackInformation value, DateTime utcTimeStamp)
        {
            return new Datum<SIReferenceAndFeedbackInformation>(value, String.Empty, utcTimeStamp);
        }
        public override string Description
        {
            get
            {
                return Properties.Resources.RefFdbkInfo_DpiClass;
            }
        }
        public override Datum<SIReferenceAndFeedbackInformation> Default
        {
            get
            {
                // Every numeric field is zero and both strings are empty, stamped with
                // DateTime.MinValue.
                var defaultValue = new SIReferenceAndFeedbackInformation(0, 0, 0, 0, 0, 0, 0, 0, 0, String.Empty, String.Empty);
                return GetData(defaultValue, DateTime.MinValue);
            }
        }

        #endregion
        public override bool IsSupported
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // The extended-option test runs first, so base support is never consulted for a
                // device lacking VirtualAccess_Router.
                if (!Manager.DeviceInfo.ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.VirtualAccess_Router))
                {
                    return false;
                }
                return base.IsSupported;
            }
        }
    }
}
