using System;
using System.Collections.Generic;

namespace SELDALOR.ActivationPkg
{
    /// <summary>
    /// Thin wrapper that sends each IFlexLM call straight to the static Activation methods.
    /// </summary>
    public class FlexLM : IFlexLM
    {
        /// <summary>
        /// Holds no instance state; the only state is the static API version cache.
        /// </summary>
        public FlexLM()
        { }

        #region IFlexLM Members

        /// <summary>
        /// Each out and ref value is passed straight through from
        /// Activation.Flex_CheckOutLicenseNET.
        /// </summary>
        public int Flex_CheckOutLicenseNET(out IntPtr hJobs, string szFeature, string szFeatureVersion, out int SerialNumber, int LockNew, Activation.FLEX_EXITCALL_CALLBACK_STD pFxn, out int LicenseType, int nSuppressFinder, int nSystemType)
        {
            return Activation.Flex_CheckOutLicenseNET(out hJobs, szFeature, szFeatureVersion, out SerialNumber, LockNew, pFxn, out LicenseType, nSuppressFinder, nSystemType);
        }

        /// <summary>
        /// Zero means not yet fetched. The cache is static and has no lock, so concurrent first
        /// calls may each query the DLL.
        /// </summary>
        private static uint _apiVersion = 0;

        /// <summary>
        /// Gets the flex API version.
        /// </summary>
        public uint Flex_GetAPIVersion()
        {
            // When the DLL itself reports version 0, the value is never cached and every call
            // queries the DLL again.
            if (_apiVersion != 0)
            {
                return _apiVersion;
            }

            // After the first non-zero result, this DLL call is not made again for the life of the
            // process.
            _apiVersion = Activation.Flex_GetAPIVersion();
            return _apiVersion;
        }

        #region Checkout/Checkin methods
        /// <summary>
        /// Checks out a licensed feature from license server (or a grace period)
        /// to the caller. It computes a product version string to pass to the
        /// Flex_CheckOutLicense function. It does this from the Licensed Feature Version 
        /// as passed to the function. If Licensed Feature Version ends in "+" it is replaced 
        /// with "0", on the theory that base products were originally licensed as basefeature:version+ 
        /// and add-on products with basefeature:version+.xxx, so this is the only way to make the 
        /// add-on licenses work with the base product licenses.
        /// </summary>
        /// <param name="hJobs">OUT. Job handle for license inquiries.</param>
        /// <param name="szFeature">IN. The licensed feature name.</param>
        /// <param name="szFeatureVersion">IN. The licensed feature version.</param>
        /// <param name="SerialNumber">OUT. The license key serial number.</param>
        /// <param name="LockNew">IN. Flag if LockNew JD_VARS need to be called for this check out</param>
        /// <param name="pFxn">IN. Address of exit/callback function.</param>
        /// <param name="LicenseType">OUT. Feature license type.</param>
        /// <param name="nSuppressFinder">IN. To suppress the presentation of a license finder dialog. </param>
        /// <returns>
        /// The function returns the number of milliseconds before the feature is to be checked 
        /// in toreturn to the license server. In the case of a 24-hour grace license, the 
        /// amount of time allowed is 24*3600*1000 milliseconds.If an error has occurred the 
        /// return is a positive FLEX_ERRS error code from the enumeration Activation.FLEX_ERRS.
        /// </returns>
        public int Flex_CheckOutLicense(out IntPtr hJobs, string szFeature, string szFeatureVersion, out int SerialNumber, int LockNew, Activation.FLEX_EXITCALL_CALLBACK pFxn, out int LicenseType, int nSuppressFinder)
        {
            // The hJobs handle returned here is the one Flex_CheckInLicense expects later.
            return Activation.Flex_CheckOutLicense(out hJobs, szFeature, szFeatureVersion, out SerialNumber, LockNew, pFxn, out LicenseType, nSuppressFinder);
        }

        /// <summary>
        ///  Check out a licensed feature from license server (or a grace period)  to the caller.
        /// </summary>
        /// <param name="szFeature">IN. Licensed feature name.</param>
        /// <param name="szFeatureVersion">IN. Licensed feature version.</param>
        /// <param name="LockNew">IN. Flag if LockNew JD_VARS need to be called for this check out</param>
        /// <param name="pFxn">IN. Address of exit/callback function.</param>
        /// <param name="nSuppressFinder">IN. To suppress the presentation of a license finder dialog.</param>
        /// <param name="nSystemType">IN. Machine type for license type checking.</param>
        /// <param name="pInfo">
        /// OUT. Pointer to FlexCustomerInfo structure
        /// that will contain the license attributes. member Info points to DateInfo
        /// structure that is filled out with the license Start Date and Vendor Started 
        /// Date.
        /// </param>
        /// <returns>
        /// The function returns the number of milliseconds before the feature is to be 
        /// checked in to return to the license server. In the case of a 24-hour grace 
        /// license, the amount of time allowed is 24*3600*1000 milliseconds. If an error 
        /// has occurred the return is a positive FLEX_ERRS error code from the enumeration 
        /// Activation.FLEX_ERRS.
        /// </returns>
        public int Flex_CheckOutLicenseInfoNET(string szFeature, string szFeatureVersion, int LockNew, Activation.FLEX_EXITCALL_CALLBACK_STD pFxn, int nSuppressFinder, int nSystemType, ref Activation.ActivationFeatureInfo pInfo)
        {
            // pInfo is filled by the native call and is only meaningful when the return is not a
            // FLEX_ERRS code.
            return Activation.Flex_CheckOutLicenseInfoNET(szFeature, szFeatureVersion, LockNew, pFxn, nSuppressFinder, nSystemType, ref pInfo);
        }
        /// <summary>
        /// Checks out a licensed feature custom field personalization from license server (or a grace period)
        /// to the caller. It computes a product version string to pass to the
        /// Flex_CheckOutLicensePers function. It does this from the Licensed Feature Version 
        /// as passed to the function. If Licensed Feature Version ends in "+" it is replaced 
        /// with "0", on the theory that base products were originally licensed as basefeature:version+ 
        /// and add-on products with basefeature:version+.xxx, so this is the only way to make the 
        /// add-on licenses work with the base product licenses.
        /// </summary>
        /// <param name="hJobs">OUT. Job handle for license inquiries.</param>
        /// <param name="szFeature">IN. The licensed feature name.</param>
        /// <param name="szFeatureVersion">IN. The licensed feature version.</param>
        /// <param name="SerialNumber">OUT. The license key serial number.</param>
        /// <param name="LockNew">IN. Flag if LockNew JD_VARS need to be called for this check out</param>
        /// <param name="pFxn">IN. Address of exit/callback function.</param>
        /// <param name="LicenseType">OUT. Feature license type.</param>
        /// <param name="nSuppressFinder">IN. To suppress the presentation of a license finder dialog. </param>
        /// <param name="nSystemType">IN. Machine type for license type checking. </param>
        /// <param name="pPersInfo">
        /// OUT.Pointer to FlexPersData structure that returns information
        /// about the licensed feature serial, version, status, and customer-defined 
        /// personalization string.  If any of the Flex_CheckOutLicensePers parameters 
        /// listed above are bad, the application prints an error message and exits the 
        /// application.
        /// </param>
        /// <returns>
        /// The function returns the number of milliseconds before the feature is to be checked 
        /// in to return to the license server. In the case of a 24-hour grace license, the 
        /// amount of time allowed is 24*3600*1000 milliseconds.If an error has occurred the 
        /// return is a positive FLEX_ERRS error code from the enumeration Activation.FLEX_ERRS.
        /// </returns>
        public int Flex_CheckOutPersNET(out IntPtr hJobs, string szFeature, string szFeatureVersion, out int SerialNumber, int LockNew, Activation.FLEX_EXITCALL_CALLBACK_STD pFxn, out int LicenseType, int nSuppressFinder, int nSystemType, ref Activation.PersData pPersInfo)
        {
            // Both the out parameters and the ref pPersInfo are filled by
            // Activation.Flex_CheckOutPersNET.
            return Activation.Flex_CheckOutPersNET(out hJobs, szFeature, szFeatureVersion, out SerialNumber, LockNew, pFxn, out LicenseType, nSuppressFinder, nSystemType, ref pPersInfo);
        }

        /// <summary>
        /// Checks out a licensed feature custom field personalization from license server (or a grace period)
        /// to the caller. It computes a product version string to pass to the
        /// Flex_CheckOutLicensePersInfo function. It does this from the Licensed Feature Version 
        /// as passed to the function. If Licensed Feature Version ends in "+" it is replaced 
        /// with "0", on the theory that base products were originally licensed as basefeature:version+ 
        /// and add-on products with basefeature:version+.xxx, so this is the only way to make the 
        /// add-on licenses work with the base product licenses.
        /// </summary>
        /// <param name="szFeature">IN. Licensed feature name.</param>
        /// <param name="szFeatureVersion">IN. Licensed feature version.</param>
        /// <param name="LockNew">IN. Flag if LockNew JD_VARS need to be called for this check out.</param>
        /// <param name="pFxn">IN. Address of exit/callback function.</param>
        /// <param name="nSuppressFinder">IN. To suppress the presentation of a license finder dialog.</param>
        /// <param name="nSystemType">IN. Machine type for license type checking.</param>
        /// <param name="pInfo">
        /// OUT. Pointer to ActivationFeatureInfo structure
        /// that will contain the license attributes. member Info points to DateInfo
        /// structure that is filled out with the license Start Date and Vendor Started 
        /// Date.
        /// </param>
        /// <param name="pPersInfo">OUT. Pointer to FlexPersData structure that returns information
        /// about the licensed feature serial, version, status, and customer-defined 
        /// personalization string. If any of the Flex_CheckOutLicensePers parameters 
        /// listed above are bad, the application prints an error message and exits the 
        /// application.
        /// </param>
        /// <returns>
        /// The function returns the number of milliseconds before the feature is to be 
        /// checked in to return to the license server. In the case of a 24-hour grace 
        /// license, the amount of time allowed is 24*3600*1000 milliseconds. If an error 
        /// has occurred the return is a positive FLEX_ERRS error code from the enumeration 
        /// Activation.FLEX_ERRS.
        /// </returns>
        public int Flex_CheckOutPersInfoNET(string szFeature, string szFeatureVersion, int LockNew, Activation.FLEX_EXITCALL_CALLBACK_STD pFxn, int nSuppressFinder, int nSystemType, ref Activation.ActivationFeatureInfo pInfo, ref Activation.PersData pPersInfo)
        {
            // pInfo and pPersInfo are filled in a single native call, so both belong to the same
            // checkout.
            return Activation.Flex_CheckOutPersInfoNET(szFeature, szFeatureVersion, LockNew, pFxn, nSuppressFinder, nSystemType, ref pInfo, ref pPersInfo);
        }
        /// <summary>
        /// Checks the given feature back into the license server, and closes any
        /// connections if there are no additional checked out features. If created
        /// the feature list is also deleted.
        /// </summary>
        /// <param name="hJob">The license job handle returned by Flex_CheckOutLicense</param>
        /// <param name="szFeature">The feature name used when the feature was checked out</param>
        /// <param name="fKeepConnection">
        /// This parameter tells us if we should keep a connection
        /// with the license server open.
        /// </param>
        public void Flex_CheckInLicense(IntPtr hJob, string szFeature, int fKeepConnection)
        {
            // szFeature must match the feature name used at checkout.
            Activation.Flex_CheckInLicense(hJob, szFeature, fKeepConnection);
        }
        #endregion

        #region Searchable methods
        /// <summary>
        /// Get the list of license paths that are searchable for licenses
        /// </summary>
        /// <returns>Semi-colin (windows) or colin (!Windows) separated list from the _LICENSE_FILE environment variable</returns>
        public int Flex_GetSearchList(out IntPtr szSearchList)
        {
            // The string behind szSearchList comes from native memory; read it with Marshal before
            // the next call.
            return Activation.Flex_GetSearchList(out szSearchList);
        }
        #endregion

        #region Feature List/Info methods
        /// <summary>
        /// Get a list of all of the features currently checked out
        /// </summary>
        /// <param name="hJob">The license job handle to search for features for</param>
        /// <param name="fSearchAll">
        /// Flag to be set to FLEX_SEARCH_VENDOR_DAEMON or
        /// FLEX_SEARCH_LICENSE_FILE
        /// </param>
        /// <returns>
        /// An IntPtr that can be converted into a string via
        /// Marshal.PtrToStringAnsi
        /// </returns>
        public IntPtr Flex_GetFeatureList(IntPtr hJob, int fSearchAll)
        {
            // The returned pointer is native memory; this wrapper neither converts nor frees it.
            return Activation.Flex_GetFeatureList(hJob, fSearchAll);
        }

        /// <summary>
        /// Returns the attributes of the license as passed back from the license
        /// server. This is a string like
        /// "Model=ModelNumber:Name=Name;Company=Company;Address=Address;etc".
        /// 
        /// Additional calls to this that are not followed by calls to 
        /// Flex_CheckInLicense that checks the license back in result in dfx_info_buffer
        /// being set to zero length. So you should not call this again without an intervening
        /// check in of the license separating the calls held by the same job handle.
        /// </summary>
        /// <param name="hJob">The license job handle</param>
        /// <param name="szFeature">The feature name to get attributes for</param>
        /// <param name="pFeatInfo">A FEATURE_INFO structure IntPtr</param>
        /// <param name="pVendorcode">
        /// Pointer to a one byte array. You should declare
        /// this as Byte[] Vendorcode = { 0 };
        /// </param>
        /// <returns>
        /// Will return FLEX_ERRS.FLEX_MISSING_VENDOR_CODE or
        /// FLEX_ERRS.FLEX_BUFFER_OVERRUN on error.
        /// </returns>
        public int Flex_GetFeatureInfo(IntPtr hJob, string szFeature, IntPtr pFeatInfo, IntPtr pVendorcode)
        {
            // A second call on the same job without a check-in in between yields an empty info
            // buffer, as the summary above states.
            return Activation.Flex_GetFeatureInfo(hJob, szFeature, pFeatInfo, pVendorcode);
        }

        /// <summary>
        /// Another version of Flex_GetFeatureInfo. It takes a DWORD which
        /// represents the size of the buffer.
        /// </summary>
        /// <param name="hJob">The license job handle</param>
        /// <param name="szFeature">The feature name to get attributes for</param>
        /// <param name="pFeatInfo">A FEATURE_INFO structure IntPtr</param>
        /// <param name="dwBufLen">
        /// The size of the buffer malloced as by Marshall.AllocHGlobal
        /// </param>
        /// <returns>
        /// Unless a feature does not exist will return
        /// FLEX_ERRS.FLEX_BUFFER_OVERRUN 
        /// </returns>
        public int Flex_GetFeatureInfoEx(IntPtr hJob, string szFeature, IntPtr pFeatInfo, ref int dwBufLen)
        {
            // dwBufLen is passed by ref, so the native call can update the length.
            return Activation.Flex_GetFeatureInfoEx(hJob, szFeature, pFeatInfo, ref dwBufLen);
        }

        /// <summary>
        /// If Flex_CheckOutLicense/Flex_CheckInLicense failed, you can find
        /// some useful info (usually right now why the last call that used this
        /// job handle you passed in to Flex_CheckOutLicense failed) by calling
        /// this. The caller must free it.
        /// </summary>
        /// <param name="hJob">The license job handle</param>
        /// <returns>
        /// An IntPtr that can be converted into a string via
        /// Marshal.PtrToStringAnsi
        /// </returns>
        public IntPtr Flex_GetErrorString(IntPtr hJob)
        {
            // Ownership passes to the caller, who must free the pointer; this wrapper does not.
            return Activation.Flex_GetErrorString(hJob);
        }

        /// <summary>
        /// Similiar to Flex_GetErrorString but this exports some internal struct
        /// stuff in addition to a useful the error string. The caller must free it.
        /// </summary>
        /// <param name="hJob">The license job handle</param>
        public IntPtr Flex_GetErrorInfo(IntPtr hJob)
        {
            // As with Flex_GetErrorString, the caller must free the returned pointer.
            return Activation.Flex_GetErrorInfo(hJob);
        }
        #endregion

        #region Personalization methods
        /// <summary>
        /// Check whether there's a personalization record in the FlexLM.dll.
        /// </summary>
        /// <returns>True or False</returns>
        public bool IsPersonalized()
        {
            // Any positive native result counts as personalized; zero and negative results do not.
            return Activation.IsPersonalized() > 0;
        }
        #endregion

        #region General Purpose methods
        /// <summary>
        /// Registers the window handle used by Flex_CheckOutLicense as the owner of its dialogs
        /// </summary>
        /// <param name="hwnd">The window handle</param>
        public void Flex_GraceRegHwnd(IntPtr hwnd)
        {
            // The native return code is discarded here; ActivationPackage calls
            // Activation.Flex_GraceRegHwnd directly so it can check the code.
            Activation.Flex_GraceRegHwnd(hwnd);
        }

        /// <summary>
        /// Clears all grace periods.
        /// </summary>
        public void Flex_GraceClearAllGracePeriods()
        {
            // CheckActivation calls the IFlx equivalent after each non-grace success.
            Activation.Flex_GraceClearAllGracePeriods();
        }
        #endregion

        public Activation.FLEX_ERRS Unload()
        {
            // The native integer result is cast to FLEX_ERRS unchanged.
            return (Activation.FLEX_ERRS)Activation.Flex_Unload();
        }
        #endregion
    }
}
