/*
 * Declares the licensing calls behind activation. Checkout methods return a job handle and serial
 * number, which the check-in, feature-list, feature-info and error calls then take. The Info
 * variants fill an ActivationFeatureInfo instead of returning a handle. NET variants add a system
 * type and the standard callback delegate, and Pers variants also fill PersData.
 */
using System;
using System.Windows.Forms;
using static SELDALOR.ActivationPkg.Activation;

namespace SELDALOR.ActivationPkg
{
    public interface IFlexLM
    {
        int Flex_CheckOutLicenseNET(out IntPtr hJobs, string szFeature,
        string szFeatureVersion, out int SerialNumber,
        int LockNew, FLEX_EXITCALL_CALLBACK_STD pFxn,
        out int LicenseType, int nSuppressFinder,int nSystemType);

        int Flex_CheckOutLicenseInfoNET(string szFeature,
        string szFeatureVersion, int LockNew, FLEX_EXITCALL_CALLBACK_STD pFxn,
        int nSuppressFinder, int nSystemType, ref ActivationFeatureInfo pInfo);

        uint Flex_GetAPIVersion();

        int Flex_CheckOutPersNET(out IntPtr hJobs, string szFeature,
                 string szFeatureVersion, out int SerialNumber,
                 int LockNew, FLEX_EXITCALL_CALLBACK_STD pFxn,
                 out int LicenseType, int nSuppressFinder,int nSystemType,ref PersData pPersInfo);

        int Flex_CheckOutPersInfoNET(string szFeature,
                string szFeatureVersion, int LockNew, FLEX_EXITCALL_CALLBACK_STD pFxn,
                int nSuppressFinder, int nSystemType, ref ActivationFeatureInfo pInfo,ref PersData pPersInfo);


        int Flex_CheckOutLicense(out IntPtr hJobs, string szFeature,
        string szFeatureVersion, out int SerialNumber,
        int LockNew, FLEX_EXITCALL_CALLBACK pFxn,
        out int LicenseType, int nSuppressFinder);

        void Flex_CheckInLicense(IntPtr hJob, string szFeature, int fKeepConnection);

        /// <summary>
        /// The search list comes back as an unmanaged pointer through the out parameter, with an
        /// int status as the result.
        /// </summary>
        int Flex_GetSearchList(out IntPtr szSearchList);
        IntPtr Flex_GetFeatureList(IntPtr hJob, int fSearchAll);

        int Flex_GetFeatureInfo(IntPtr hJob, string szFeature,
                                       IntPtr pFeatInfo, IntPtr pVendorcode);

        /// <summary>
        /// dwBufLen is passed by reference, so the call can read and update the size of the
        /// pFeatInfo buffer.
        /// </summary>
        int Flex_GetFeatureInfoEx(IntPtr hJob, string szFeature,
                                IntPtr pFeatInfo, ref int dwBufLen);

        /// <summary>
        /// Both error calls return raw pointers tied to the job handle, which the caller must
        /// marshal to read.
        /// </summary>
        IntPtr Flex_GetErrorString(IntPtr hJob);
        IntPtr Flex_GetErrorInfo(IntPtr hJob);

        bool IsPersonalized();
        void Flex_GraceRegHwnd(IntPtr hwnd);
        void Flex_GraceClearAllGracePeriods();

        FLEX_ERRS Unload();
    }
}
