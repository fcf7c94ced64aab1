/*
 * Reads the bit fields of a CIP identity status word. Each bool method masks the status with one
 * enum mask and reports whether any bit under it is set, so a single set bit inside a multi-bit
 * mask is enough. EDS does not test anything; it returns the masked field itself (bits 4-7), which
 * the caller then compares.
 */
using System.Diagnostics.CodeAnalysis;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface {
    public static class CIPIdentityStatusExtensions {
        public static bool IsConfigured( this CIPStandard.CIPIdentityStatus status ) {
            return ( status & CIPStandard.CIPIdentityStatus.Configured ) != 0;
        }
        public static bool IsFaulted( this CIPStandard.CIPIdentityStatus status ) {
            return ( status & CIPStandard.CIPIdentityStatus.AnyFaultMask ) != 0;
        }
        public static bool HasMajorFault( this CIPStandard.CIPIdentityStatus status ) {
            return (status & CIPStandard.CIPIdentityStatus.MajorFaultMask) != 0;
        }
        public static bool HasMinorFault( this CIPStandard.CIPIdentityStatus status ) {
            return (status & CIPStandard.CIPIdentityStatus.MinorFaultMask) != 0;
        }
        public static bool HasRecoverableFault( this CIPStandard.CIPIdentityStatus status ) {
            return (status & CIPStandard.CIPIdentityStatus.RecoverableFaultMask) != 0;
        }
        public static bool HasUnrecoverableFault( this CIPStandard.CIPIdentityStatus status ) {
            return (status & CIPStandard.CIPIdentityStatus.UnrecoverableFaultMask) != 0;
        }
        /// <summary>
        /// Compare the result for equality instead of testing bits, because EDS codes share bits.
        /// For example, status 0x0064 gives 0x0060, which is EdsIORun, yet 0x60 &amp; EdsFaultedIO
        /// (0x20) is also nonzero.
        /// </summary>
        public static CIPStandard.CIPIdentityStatus EDS( this CIPStandard.CIPIdentityStatus status ) {
            return (status & CIPStandard.CIPIdentityStatus.ExtendedDeviceStatusMask);
        }
    }
}
