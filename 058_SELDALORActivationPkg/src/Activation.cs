/*
 * Wraps a native licensing library so managed code can check feature licenses out and back in,
 * read feature and personalization details, and turn native error codes into localized messages.
 * Every static entry point sends its native call through the replaceable IFlx instance, and the
 * native results are copied back into a CheckoutRecord the caller passes by reference.
 * CheckoutLicense picks the one-call "info" path or the older path, based on whether the native
 * API reports a version. The fixed-layout structs and size constants mirror native buffers, so
 * their field order and SizeConst values must match the native side byte for byte. The FTA loader
 * helpers set up the activation UI layer, choose its owner window and dispose of it.
 */
namespace SELDALOR.ActivationPkg
{
    using SELDALOR.ActivationPkg.Resources;
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// Disposable holder for native library state. Every checkout helper is static and shares IFlx,
    /// so an instance exists only to unload that shared state when it is disposed or finalized.
    /// </summary>
    public class Activation : IDisposable
    {
        /// <summary>
        /// Native buffer lengths without the terminating null. The marshaled string fields below
        /// reserve one extra byte, so a SizeConst of 0x1f (31) holds MAX_FEATURE_LEN 30 plus the
        /// terminator.
        /// </summary>
        private const int MAX_FEATURE_LEN = 30;
        private const int DATE_LEN = 11;
        private const int MAX_VER_LEN = 10;
        private const int MAX_SERIAL_LEN = 64;
        /// <summary>
        /// Native array counts: 3 public keys per vendor code, 4 signatures and a behavior-version
        /// length of 4. VENDORCODE sizes its arrays to match (pubkeysize 3, pubkeyinfo 4,
        /// behavior_ver 5 including the terminator).
        /// </summary>
        private const int LM_PUBKEYS = 3;
        private const int LM_MAXPUBKEYSIZ = 40;
        private const int LM_MAX_BEH_VER = 4;
        private const int LM_MAXSIGNS = 4;

        /// <summary>
        /// The entry points in FTAStub.dll use stdcall with ANSI strings. The NET variants take the
        /// FLEX_EXITCALL_CALLBACK_STD delegate and the others take FLEX_EXITCALL_CALLBACK. Out and
        /// ref parameters receive the job handle, serial, license type and filled structs that the
        /// checkout methods below copy into a CheckoutRecord.
        /// </summary>
        [DllImport("FTAStub.dll", SetLastError=false, CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi, EntryPoint="Flex_CheckOutLicenseNET")]
        internal static extern int Flex_CheckOutLicenseNET(out IntPtr hJobs, string szFeature, string szFeatureVersion, out int SerialNumber, int LockNew, FLEX_EXITCALL_CALLBACK_STD pFxn, out int LicenseType, int nSuppressFinder, int nSystemType);
        [DllImport("FTAStub.dll", SetLastError=false, CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi, EntryPoint="Flex_CheckOutLicenseInfoNET")]
        internal static extern int Flex_CheckOutLicenseInfoNET(string szFeature, string szFeatureVersion, int LockNew, FLEX_EXITCALL_CALLBACK_STD pFxn, int nSuppressFinder, int nSystemType, ref ActivationFeatureInfo pInfo);
        [DllImport("FTAStub.dll", SetLastError=false, CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi, EntryPoint="Flex_GetAPIVersion")]
        internal static extern uint Flex_GetAPIVersion();
        [DllImport("FTAStub.dll", SetLastError=false, CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi, EntryPoint="IsPersonalized")]
        internal static extern int IsPersonalized();
        [DllImport("FTAStub.dll", SetLastError=false, CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi, EntryPoint="Flex_CheckOutPers")]
        internal static extern int Flex_CheckOutPers(out IntPtr hJobs, string szFeature, string szFeatureVersion, out int SerialNumber, int LockNew, FLEX_EXITCALL_CALLBACK pFxn, out int LicenseType, int nSuppressFinder, int nSystemType, ref PersData pPersInfo);
        [DllImport("FTAStub.dll", SetLastError=false, CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi, EntryPoint="Flex_CheckOutPersNET")]
        internal static extern int Flex_CheckOutPersNET(out IntPtr hJobs, string szFeature, string szFeatureVersion, out int SerialNumber, int LockNew, FLEX_EXITCALL_CALLBACK_STD pFxn, out int LicenseType, int nSuppressFinder, int nSystemType, ref PersData pPersInfo);
        [DllImport("FTAStub.dll", SetLastError=false, CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi, EntryPoint="Flex_CheckOutPersInfo")]
        internal static extern int Flex_CheckOutPersInfo(string szFeature, string szFeatureVersion, int LockNew, FLEX_EXITCALL_CALLBACK pFxn, int nSuppressFinder, int nSystemType, ref ActivationFeatureInfo pInfo, ref PersData pPersInfo);
        [DllImport("FTAStub.dll", SetLastError=false, CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi, EntryPoint="Flex_CheckOutPersInfoNET")]
        internal static extern int Flex_CheckOutPersInfoNET(string szFeature, string szFeatureVersion, int LockNew, FLEX_EXITCALL_CALLBACK_STD pFxn, int nSuppressFinder, int nSystemType, ref ActivationFeatureInfo pInfo, ref PersData pPersInfo);
        [DllImport("FTAStub.dll", SetLastError=false, CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi, EntryPoint="Flex_GraceRegHwnd")]
        internal static extern int Flex_GraceRegHwnd(IntPtr hwnd);
        [DllImport("FTAStub.dll", SetLastError=false, CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi, EntryPoint="Flex_Unload")]
        internal static extern int Flex_Unload();
        [DllImport("FTAStub.dll", SetLastError=false, CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi, EntryPoint="Flex_GraceClearAllGracePeriods")]
        internal static extern int Flex_GraceClearAllGracePeriods();
        /// <summary>
        /// The original checkout signature, without the system-type argument the NET variants add.
        /// </summary>
        [DllImport("FTAStub.dll", SetLastError=false, CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi, EntryPoint="Flex_CheckOutLicense")]
        internal static extern int Flex_CheckOutLicense(out IntPtr hJobs, string szFeature, string szFeatureVersion, out int SerialNumber, int LockNew, FLEX_EXITCALL_CALLBACK pFxn, out int LicenseType, int nSuppressFinder);
        [DllImport("FTAStub.dll", SetLastError=false, CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi, EntryPoint="Flex_CheckInLicense")]
        internal static extern void Flex_CheckInLicense(IntPtr hJob, string szFeature, int fKeepConnection);
        [DllImport("FTAStub.dll", SetLastError=false, CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi, EntryPoint="Flex_GetSearchList")]
        internal static extern int Flex_GetSearchList(out IntPtr szSearchList);
        [DllImport("FTAStub.dll", SetLastError=false, CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi, EntryPoint="Flex_GetFeatureList")]
        internal static extern IntPtr Flex_GetFeatureList(IntPtr hJob, int fSearchAll);
        [DllImport("FTAStub.dll", SetLastError=false, CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi, EntryPoint="Flex_GetFeatureInfo")]
        internal static extern int Flex_GetFeatureInfo(IntPtr hJob, string szFeature, IntPtr pFeatInfo, IntPtr pVendorcode);
        [DllImport("FTAStub.dll", SetLastError=false, CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi, EntryPoint="Flex_GetFeatureInfoEx")]
        internal static extern int Flex_GetFeatureInfoEx(IntPtr hJob, string szFeature, IntPtr pFeatInfo, ref int dwBufLen);
        [DllImport("FTAStub.dll", SetLastError=false, CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi, EntryPoint="Flex_GetErrorString")]
        internal static extern IntPtr Flex_GetErrorString(IntPtr hJob);
        [DllImport("FTAStub.dll", SetLastError=false, CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi, EntryPoint="Flex_GetErrorInfo")]
        internal static extern IntPtr Flex_GetErrorInfo(IntPtr hJob);

        private Guid ID = Guid.NewGuid();
        public Activation()
        {
        }

        /// <summary>
        /// Public dispose path. It shares Dispose(bool) with the finalizer, so the native unload
        /// runs at most once per instance.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        /// <summary>
        /// Finalizer fallback when Dispose was never called. It unloads the same shared native
        /// state through IFlx.
        /// </summary>
        ~Activation()
        {
            Dispose(false);
        }

        /// <summary>
        /// Both disposing and finalizing only unload. Exceptions from the native layer are
        /// swallowed so that disposal never throws, including on the finalizer thread where an
        /// exception would end the process.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                Unload();
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// The licensing backend used by every static method here, set by default to a FlexLM
        /// instance. Assigning a different IFlexLM redirects all later checkouts, check-ins,
        /// version queries and error lookups.
        /// </summary>
        public static IFlexLM IFlx
        {
            get
            {
                return _flexLM;
            }
            set
            {
                _flexLM = value;
            }
        }

        /// <summary>
        /// The activation UI loader that FTAInit initializes and hands back, set by default to a
        /// new FTALoader. It is null only if a caller assigns null, and FTAInit then reports the
        /// create-failed message.
        /// </summary>
        public static IFTALoader FTALoader
        {
            get
            {
                return ftaLoader;
            }
            set
            {
                ftaLoader = value;
            }
        }

        /// <summary>
        /// Builds a FeatureInfo whose counters are zero and whose listed strings are empty. Each
        /// chained assignment carries the first value, 0 or string.Empty, down the whole chain.
        /// </summary>
        private static FeatureInfo DefaultFeatureInfo
        {
            get
            {
                int num;
                string str;
                return new FeatureInfo { user_cnt = num = 0, total_in_use = num = num, num_lic = num = num, float_in_use = num = num, dup = num = num, demo = num = num, borrowed = num = num, version = str = string.Empty, serial = str = str, feature = str = str, expiry_date = str = str };
            }
        }

        /// <summary>
        /// Field-by-field copy of a FeatureInfo. Because it is a struct, the result is an
        /// independent value; the strings are shared references, which is harmless because strings
        /// are immutable.
        /// </summary>
        public static FeatureInfo Copy(FeatureInfo src)
        {
            FeatureInfo info;
            info.borrowed = src.borrowed;
            info.demo = src.demo;
            info.dup = src.dup;
            info.expiry_date = src.expiry_date;
            info.feature = src.feature;
            info.float_in_use = src.float_in_use;
            info.num_lic = src.num_lic;
            info.serial = src.serial;
            info.start_date = src.start_date;
            info.total_in_use = src.total_in_use;
            info.user_cnt = src.user_cnt;
            info.version = src.version;
            return info;
        }

        /// <summary>
        /// Copies every string field of a PersData into a new value, including the expiry date and
        /// product name that the instance Copy method leaves out.
        /// </summary>
        public static PersData Copy(PersData src)
        {
            PersData data;
            data.uchCoAddress = src.uchCoAddress;
            data.uchCoName = src.uchCoName;
            data.uchCoPhone = src.uchCoPhone;
            data.uchCoRegUser = src.uchCoRegUser;
            data.uchExpiryDate = src.uchExpiryDate;
            data.uchProdInfo = src.uchProdInfo;
            data.uchProdName = src.uchProdName;
            data.uchSerial = src.uchSerial;
            data.uchText = src.uchText;
            return data;
        }

        /// <summary>
        /// Starts from the resetting constructor so every field is defined, then copies all
        /// seventeen fields. The job handle is copied as a raw pointer, so source and copy refer to
        /// the same native job.
        /// </summary>
        public static ActivationFeatureInfo Copy(ActivationFeatureInfo src)
        {
            ActivationFeatureInfo info = new ActivationFeatureInfo(true);
            info.borrowed = src.borrowed;
            info.demo = src.demo;
            info.dup = src.dup;
            info.expiry_date = src.expiry_date;
            info.feature = src.feature;
            info.float_in_use = src.float_in_use;
            info.num_lic = src.num_lic;
            info.serial = src.serial;
            info.product_name = src.product_name;
            info.start_date = src.start_date;
            info.total_in_use = src.total_in_use;
            info.user_cnt = src.user_cnt;
            info.version = src.version;
            info.licenseType = src.licenseType;
            info.drive = src.drive;
            info.job = src.job;
            info.server = src.server;
            return info;
        }

        /// <summary>
        /// Copies only the fields that FeatureInfo and ActivationFeatureInfo have in common into
        /// dst. product_name, licenseType, job, drive and server have no place in FeatureInfo and
        /// are dropped.
        /// </summary>
        public static void Copy(ref FeatureInfo dst, ActivationFeatureInfo src)
        {
            dst.borrowed = src.borrowed;
            dst.demo = src.demo;
            dst.dup = src.dup;
            dst.expiry_date = src.expiry_date;
            dst.feature = src.feature;
            dst.float_in_use = src.float_in_use;
            dst.num_lic = src.num_lic;
            dst.serial = src.serial;
            dst.start_date = src.start_date;
            dst.total_in_use = src.total_in_use;
            dst.user_cnt = src.user_cnt;
            dst.version = src.version;
        }

        /// <summary>
        /// Tests for a license by checking the feature out and at once checking it back in. The
        /// record keeps its Reset defaults for lock type (host), search type (license manager only)
        /// and finder flags, with only the name and version replaced. Any exception, including one
        /// thrown by the check-in, makes the method return false.
        /// </summary>
        public static bool IsActivationInstalled(string featureName, string featureVersion)
        {
            bool installed = false;
            try
            {
                CheckoutRecord record = new CheckoutRecord();
                record.FeatureName = featureName;
                record.FeatureVersion = featureVersion;
                // Which checkout path runs depends on the API version; see CheckoutLicense.
                if (CheckoutLicense(ref record))
                {
                    installed = true;
                    // Releases the job straight away so that this test does not hold a license
                    // seat. The 1 passed by CheckinLicense keeps the connection open for later
                    // checkouts.
                    CheckinLicense(record.pJob, featureName);
                }
            }
            catch (Exception exception)
            {
            }
            return installed;
        }

        /// <summary>
        /// Older check-in form that swallows every failure. ErrorMsg is always empty on return, so
        /// it tells the caller nothing about the outcome.
        /// </summary>
        [Obsolete("Use the form that throws an exception on an error.")]
        public static void CheckinLicense(IntPtr pJob, string sFeature, int fKeepConnection, out string ErrorMsg)
        {
            ErrorMsg = string.Empty;
            try
            {
                IFlx.Flex_CheckInLicense(pJob, sFeature, fKeepConnection);
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Returns the license for feature on the given job and keeps the connection open (argument
        /// 1). Any failure comes back as a new exception naming the feature, with the original as
        /// the inner exception.
        /// </summary>
        public static void CheckinLicense(IntPtr pJob, string feature)
        {
            try
            {
                IFlx.Flex_CheckInLicense(pJob, feature, 1);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Unable to checkin feature {0}.", feature), ex);
            }
        }

        /// <summary>
        /// Single entry point for a standard checkout. A nonzero native API version selects the
        /// one-call info path, which also fills info.afi. A version of 0, which includes a failed
        /// version query, falls back to the older call. Either way the method returns
        /// info.CheckedOut.
        /// </summary>
        public static bool CheckoutLicense(ref CheckoutRecord info)
        {
            return (SupportsActivationCheckoutInfo() ? CheckoutLicenseSyncd(ref info) : CheckoutLicenseUnsyncd(ref info));
        }

        /// <summary>
        /// Older checkout: the native call returns an error code and fills the job handle, serial
        /// and license type through out parameters.
        /// </summary>
        private static bool CheckoutLicenseUnsyncd(ref CheckoutRecord info)
        {
            try
            {
                int num = 2;
                int num2 = 0;
                int serialNumber = 0;
                // info.pJob is written directly by the native call, so after success the record
                // holds the handle that CheckinLicense needs.
                num = IFlx.Flex_CheckOutLicenseNET(out info.pJob, info.FeatureName, info.FeatureVersion, out serialNumber, (int) info.LockType, info.pFxn, out num2, (int) info.nSuppressFinder, (int) info.SystemSearchType);
                // Only FLEX_OK (0) counts as checked out on this path. A FLEX_DEMO result (1)
                // leaves CheckedOut false, while the info path counts it as a success.
                info.CheckedOut = num == 0;
                // The native serial is an integer and is stored as decimal text, so 1234 becomes
                // "1234". The info path instead copies the serial string from afi.
                info.SerialNumber = serialNumber.ToString();
                info.LicenseType = (FLEX_LICENSE_TYPE) num2;
                info.FlexError = (FLEX_ERRS) num;
                // The message is looked up only for a non-OK code. On success ErrorMsg keeps
                // whatever it held before, which is empty after Reset.
                if (info.FlexError != FLEX_ERRS.FLEX_OK)
                {
                    info.ErrorMsg = GetFlexErrorString(info.FlexError);
                }
            }
            catch (Exception exception)
            {
                throw new Exception(string.Format("Error checking out license for {0}.", info.FeatureName), exception);
            }
            return info.CheckedOut;
        }

        /// <summary>
        /// One-call checkout that fills info.afi with the full feature details. Job handle, serial
        /// and license type are then read out of that struct rather than from separate out
        /// parameters.
        /// </summary>
        private static bool CheckoutLicenseSyncd(ref CheckoutRecord info)
        {
            try
            {
                // afi is passed by ref, so it must already hold valid strings. Reset and the
                // ActivationFeatureInfo(true) constructor set them all to empty.
                info.FlexError = (FLEX_ERRS) IFlx.Flex_CheckOutLicenseInfoNET(info.FeatureName, info.FeatureVersion, (int) info.LockType, info.pFxn, (int) info.nSuppressFinder, (int) info.SystemSearchType, ref info.afi);
                switch (info.FlexError)
                {
                    // Both OK and DEMO count as a successful, synchronized checkout. For example,
                    // a result of 1 (FLEX_DEMO) sets CheckedOut true and still copies the job
                    // handle from afi.
                    case FLEX_ERRS.FLEX_OK:
                    case FLEX_ERRS.FLEX_DEMO:
                        info.CheckedOut = true;
                        info.Synchronized = true;
                        info.LicenseType = (FLEX_LICENSE_TYPE) info.afi.licenseType;
                        info.pJob = info.afi.job;
                        info.SerialNumber = info.afi.serial;
                        break;

                    // Every other code clears both flags and stores the localized message. Any
                    // pJob value from an earlier call is left as it was.
                    default:
                        info.CheckedOut = false;
                        info.Synchronized = false;
                        info.ErrorMsg = GetFlexErrorString(info.FlexError);
                        break;
                }
                return info.CheckedOut;
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Error checking out license for {0}.", info.FeatureName), e);
            }
        }

        public static bool CheckoutPersonalizedLicenseUnsyncd(ref CheckoutRecord info)
        {
            try
            {
                // GetFlexAPIVersion returns 0 when the query throws, so an unavailable library
                // also fails this check. The NotSupportedException is then caught below and
                // rethrown wrapped in the generic checkout exception.
                if (GetFlexAPIVersion() < 0x5020001)
                {
                    throw new NotSupportedException("Personalized checkout not supported.  Must use v5.2.0.1 or greater of the activation dll.");
                }
                int num = 2;
                int num2 = 0;
                int serialNumber = 0;
                // personalizationInfo is passed by ref and is read and written in place. As on the
                // standard older path, success requires exactly FLEX_OK.
                num = IFlx.Flex_CheckOutPersNET(out info.pJob, info.FeatureName, info.FeatureVersion, out serialNumber, (int) info.LockType, info.pFxn, out num2, (int) info.nSuppressFinder, (int) info.SystemSearchType, ref info.personalizationInfo);
                info.CheckedOut = num == 0;
                info.SerialNumber = serialNumber.ToString();
                info.LicenseType = (FLEX_LICENSE_TYPE) num2;
                info.FlexError = (FLEX_ERRS) num;
                if (info.FlexError != FLEX_ERRS.FLEX_OK)
                {
                    info.ErrorMsg = GetFlexErrorString(info.FlexError);
                }
            }
            catch (Exception exception)
            {
                throw new Exception(string.Format("Error checking out license for {0}.", info.FeatureName), exception);
            }
            return info.CheckedOut;
        }

        /// <summary>
        /// Initializes the shared FTALoader with the product identifiers from the resources and the
        /// given owner window. The return is true only when Init reports OK, and in that case
        /// loader is the same static instance that the FTALoader property holds. On failure loader
        /// is null and errMsg holds a localized caption.
        /// </summary>
        public static bool FTAInit(out object loader, IWin32Window window, out string errMsg)
        {
            errMsg = string.Empty;
            // A null FTALoader skips Init altogether and reports the create-failed caption.
            if (FTALoader != null)
            {
                // The null arguments and true are passed to Init as they stand; only the two
                // resource identifiers and the window come from this code.
                eFTAAppInit init = FTALoader.Init(ActivationRes.ActivationCCWUniqueIDParameter, ActivationRes.ActivationCCWProductIDParameter, null, true, window, null);
                if (init == eFTAAppInit.OK)
                {
                    loader = FTALoader;
                }
                else
                {
                    // Default caption for any failure code not listed in the switch. It matches
                    // the CreateEventFail caption, so an unexpected result still produces a
                    // message.
                    errMsg = ActivationRes.ActivationCreateThreadSynFailedCaption;
                    switch (init)
                    {
                        case eFTAAppInit.CreateEventFail:
                            errMsg = ActivationRes.ActivationCreateThreadSynFailedCaption;
                            break;

                        case eFTAAppInit.CreateThreadFail:
                            errMsg = ActivationRes.ActivationCreateBackGroundFailedCaption;
                            break;

                        case eFTAAppInit.LoadLibraryFail:
                            errMsg = ActivationRes.ActivationLoadLibraryFailCaption;
                            break;

                        case eFTAAppInit.InitFail:
                            errMsg = ActivationRes.ActivationInitFailCaption;
                            break;

                        case eFTAAppInit.PathFail:
                            errMsg = ActivationRes.ActivationPathFailCaption;
                            break;

                        case eFTAAppInit.LoadCommonFail:
                            errMsg = ActivationRes.ActivationLoadCommonFailCaption;
                            break;
                    }
                    // The loader is not handed out when Init fails, so callers must not pass it to
                    // SetOwnerWindow or FTADispose expecting an effect.
                    loader = null;
                    return false;
                }
            }
            else
            {
                // Reached only when the FTALoader property was set to null.
                errMsg = ActivationRes.ActivationCreateFTAFailedCaption;
                loader = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Moves the loader's owner window to a new window. Returns true only when both arguments
        /// are non-null and loader is the concrete FTALoader type; any other IFTALoader
        /// implementation is left alone and gives false.
        /// </summary>
        public static bool SetOwnerWindow(object loader, IWin32Window window)
        {
            if ((loader != null) && (window != null))
            {
                // The "as" cast yields null for a different implementation instead of throwing,
                // which leads to the false result.
                FTALoader loader2 = loader as FTALoader;
                if (loader2 != null)
                {
                    loader2.SetOwnerHwnd(window);
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Disposes the loader only when it is the concrete FTALoader type. Because FTAInit hands
        /// out the static instance, this also disposes the object that the FTALoader property still
        /// refers to.
        /// </summary>
        public static void FTADispose(object loader)
        {
            if (loader != null)
            {
                FTALoader loader2 = loader as FTALoader;
                if (loader2 != null)
                {
                    loader2.Dispose();
                }
            }
        }

        public static bool CheckoutPersonalizedLicenseSyncd(ref CheckoutRecord info)
        {
            try
            {
                if (GetFlexAPIVersion() < 0x5020001)
                {
                    throw new NotSupportedException("Personalized checkout not supported.  Must use v5.2.0.1 or greater of the activation dll.");
                }
                // Both structs are passed by ref, so each must already have its strings set. Reset
                // does this through the constructor, afi.Reset and personalizationInfo.Init.
                info.FlexError = (FLEX_ERRS) IFlx.Flex_CheckOutPersInfoNET(info.FeatureName, info.FeatureVersion, (int) info.LockType, info.pFxn, (int) info.nSuppressFinder, (int) info.SystemSearchType, ref info.afi, ref info.personalizationInfo);
                // Only FLEX_OK is a success here. FLEX_DEMO, which CheckoutLicenseSyncd accepts,
                // is treated as a failure on this path.
                if (info.FlexError == FLEX_ERRS.FLEX_OK)
                {
                    info.CheckedOut = true;
                    info.Synchronized = true;
                    info.LicenseType = (FLEX_LICENSE_TYPE) info.afi.licenseType;
                    info.pJob = info.afi.job;
                    info.SerialNumber = info.afi.serial;
                }
                else
                {
                    info.CheckedOut = false;
                    info.Synchronized = false;
                    info.ErrorMsg = GetFlexErrorString(info.FlexError);
                }
            }
            catch (Exception exception)
            {
                throw new Exception(string.Format("Error checking out license for {0}.", info.FeatureName), exception);
            }
            return info.CheckedOut;
        }

        /// <summary>
        /// A nonzero native version means the one-call info entry point can be used. Zero covers
        /// both a library that reports none and a query that threw.
        /// </summary>
        private static bool SupportsActivationCheckoutInfo()
        {
            return (GetFlexAPIVersion() != 0);
        }

        /// <summary>
        /// The native version is cast to int. Any exception, such as a missing library or entry
        /// point, returns 0, which the callers treat as the older or unsupported case.
        /// </summary>
        public static int GetFlexAPIVersion()
        {
            try
            {
                return (int) IFlx.Flex_GetAPIVersion();
            }
            catch (Exception exception)
            {
            }
            return 0;
        }

        /// <summary>
        /// Unloads the native licensing state through IFlx. The return is the library's own error
        /// code, and Dispose discards it.
        /// </summary>
        public FLEX_ERRS Unload()
        {
            return IFlx.Unload();
        }

        /// <summary>
        /// Passes a window handle to the grace-period logic and ignores the native result.
        /// </summary>
        public void GracePeriod_RegisterMainWindow(IntPtr hwnd)
        {
            IFlx.Flex_GraceRegHwnd(hwnd);
        }

        /// <summary>
        /// Clears all stored grace periods through IFlx and ignores the native result.
        /// </summary>
        public void GracePeriod_ClearAllGracePeriods()
        {
            IFlx.Flex_GraceClearAllGracePeriods();
        }

        /// <summary>
        /// Reports whether the loaded activation library is a personalized build, as IFlx answers
        /// it.
        /// </summary>
        public static bool IsPersonalizedActivationDLL()
        {
            return IFlx.IsPersonalized();
        }

        /// <summary>
        /// Bit test on the flags value. For example, 0x110 (GRACE_ACT plus WATTLOCK) gives true
        /// here, and 0x108 (GRACE_ACT plus FLOATING) gives false.
        /// </summary>
        public static bool IsWattlock(FLEX_LICENSE_TYPE type)
        {
            return ((type & FLEX_LICENSE_TYPE.FLEX_TYPE_WATTLOCK) == FLEX_LICENSE_TYPE.FLEX_TYPE_WATTLOCK);
        }

        /// <summary>
        /// True whenever the GRACE_ACT bit (0x100) is set, whatever other bits are present. A value
        /// of 0x200 (GRACE_EXPIRED alone) gives false.
        /// </summary>
        public static bool IsGracePeriod(FLEX_LICENSE_TYPE type)
        {
            return ((type & FLEX_LICENSE_TYPE.FLEX_TYPE_GRACE_ACT) == FLEX_LICENSE_TYPE.FLEX_TYPE_GRACE_ACT);
        }

        /// <summary>
        /// Reads the native error text for a job. A null native pointer or any exception gives an
        /// empty string. PtrToStringAnsi copies the text, so the result does not depend on native
        /// memory afterwards.
        /// </summary>
        public static string GetErrorString(IntPtr pJob)
        {
            string str = string.Empty;
            try
            {
                IntPtr ptr = IFlx.Flex_GetErrorString(pJob);
                if (ptr != IntPtr.Zero)
                {
                    str = Marshal.PtrToStringAnsi(ptr);
                }
            }
            catch (Exception exception)
            {
            }
            return str;
        }

        /// <summary>
        /// Copies the native error-info block for a job into a managed LM_ERR_INFO. The object is
        /// created before the native call, so a failure after that point returns an instance with
        /// default fields instead of null.
        /// </summary>
        public static LM_ERR_INFO GetErrorInfo(IntPtr pJob)
        {
            LM_ERR_INFO lm_err_info = null;
            try
            {
                // PtrToStructure fills this existing class instance in place, which is why it is
                // created first.
                lm_err_info = new LM_ERR_INFO();
                Marshal.PtrToStructure(IFlx.Flex_GetErrorInfo(pJob), lm_err_info);
            }
            catch (Exception exception)
            {
            }
            return lm_err_info;
        }

        /// <summary>
        /// Reads every record for a feature using a query-then-fill pattern and returns the native
        /// result code. infos starts as an empty array, so on early return or failure the caller
        /// never gets null.
        /// </summary>
        public static FLEX_ERRS GetFeatureInfoEx(IntPtr pJob, string szFeature, out FeatureInfo[] infos)
        {
            FLEX_ERRS flex_errs = FLEX_ERRS.FLEX_OK;
            IntPtr ptr = IntPtr.Zero;
            IntPtr[] ptrArray = new IntPtr[0];
            int dwBufLen = 0;
            infos = new FeatureInfo[0];
            try
            {
                // First call with no buffer and length 0 asks the native side how many bytes are
                // needed.
                flex_errs = (FLEX_ERRS) IFlx.Flex_GetFeatureInfoEx(pJob, szFeature, IntPtr.Zero, ref dwBufLen);
                // FLEX_BAD_ARG from the sizing call signals that a buffer is required and that
                // dwBufLen now holds its size. Any other code, including FLEX_OK, is returned as
                // it stands with an empty infos array.
                if (flex_errs == FLEX_ERRS.FLEX_BAD_ARG)
                {
                    // A required size of 0 means there are no records, reported as FLEX_NO_FEATURE
                    // without allocating.
                    if (dwBufLen == 0)
                    {
                        return FLEX_ERRS.FLEX_NO_FEATURE;
                    }
                    // The buffer comes from CoTaskMem and is always released in the finally block,
                    // whether or not the second call succeeds.
                    ptr = Marshal.AllocCoTaskMem(dwBufLen);
                    int pdwBufLen = dwBufLen;
                    flex_errs = (FLEX_ERRS) IFlx.Flex_GetFeatureInfoEx(pJob, szFeature, ptr, ref pdwBufLen);
                    // Record count is the returned byte length divided by the packed struct size.
                    // With Pack=1 and one byte per ANSI character, FeatureInfo takes 131 string
                    // bytes plus 28 int bytes, 159 in all, so 318 bytes give 2 records at offsets
                    // 0 and 159. Leftover bytes that do not fill a whole record are ignored.
                    int length = pdwBufLen / Marshal.SizeOf(typeof(FeatureInfo));
                    ptrArray = new IntPtr[length];
                    int num6 = 0;
                    infos = new FeatureInfo[length];
                    for (int i = 0; i < length; i++)
                    {
                        // Each record's address is remembered so that the finally block can
                        // release the marshaled fields of every element.
                        ptrArray[i] = new IntPtr(ptr.ToInt32() + num6);
                        // Each record is copied into a managed FeatureInfo, so infos stays valid
                        // after the native buffer is freed.
                        infos[i] = (FeatureInfo) Marshal.PtrToStructure(new IntPtr(ptr.ToInt32() + num6), typeof(FeatureInfo));
                        num6 += Marshal.SizeOf(typeof(FeatureInfo));
                    }
                }
            }
            catch (Exception exception)
            {
                throw new Exception("Catastrophic failure while getting feature information.", exception);
            }
            finally
            {
                // DestroyStructure runs on each record that was read before the buffer itself is
                // freed. ptrArray is empty when no records were read, so nothing runs here then.
                foreach (IntPtr ptr2 in ptrArray)
                {
                    Marshal.DestroyStructure(ptr2, typeof(FeatureInfo));
                }
                // Zero only when the sizing call did not lead to an allocation.
                if (ptr != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(ptr);
                }
            }
            return flex_errs;
        }

        /// <summary>
        /// Customer-facing message. The listed codes, which are internal or configuration errors,
        /// all collapse to the single default message; every other code gets its specific text from
        /// GetFlexErrorString. For example, FLEX_HOST_ERR gives the default message while
        /// FLEX_EXPIRED gives the expired-license text.
        /// </summary>
        public static string GetCustomerErrorString(FLEX_ERRS FlexError)
        {
            string str = string.Empty;
            switch (FlexError)
            {
                case FLEX_ERRS.FLEX_NEWJOB_ERR:
                case FLEX_ERRS.FLEX_BAD_ARG:
                case FLEX_ERRS.FLEX_NO_JOB:
                case FLEX_ERRS.FLEX_LOG_FAIL:
                case FLEX_ERRS.FLEX_NO_NAME:
                case FLEX_ERRS.FLEX_HOST_ERR:
                case FLEX_ERRS.FLEX_SERVERLINES:
                case FLEX_ERRS.FLEX_NO_ETHER:
                case FLEX_ERRS.FLEX_FEAT_EXCLUDE:
                case FLEX_ERRS.FLEX_FEAT_NOTINCLUDE:
                case FLEX_ERRS.FLEX_SERVOLDVER:
                case FLEX_ERRS.FLEX_SERVER_REMOVED:
                case FLEX_ERRS.FLEX_VENDOR_DOWN:
                case FLEX_ERRS.FLEX_SERVER_MAXED_OUT:
                case FLEX_ERRS.FLEX_TSOK_ERR:
                case FLEX_ERRS.FLEX_REG_ERR:
                case FLEX_ERRS.FLEX_NO_DIAG:
                case FLEX_ERRS.FLEX_NO_EVENT:
                case FLEX_ERRS.FLEX_ATTR_ERR:
                case FLEX_ERRS.FLEX_NO_PERS:
                case FLEX_ERRS.FLEX_PERS_ONLY:
                case FLEX_ERRS.FLEX_UNPERS:
                case FLEX_ERRS.FLEX_NO_GRACE_REC:
                case FLEX_ERRS.FLEX_GRACE_EXISTS:
                case FLEX_ERRS.FLEX_NO_FILE:
                case FLEX_ERRS.FLEX_FILE_ERR:
                case FLEX_ERRS.FLEX_ENCRYPT_ERR:
                case FLEX_ERRS.FLEX_NO_GUI:
                case FLEX_ERRS.FLEX_GRACE_EVENT_ERR:
                    return ActivationRes.ActivationFlexDefalutErrorMessage;
            }
            // Codes not listed above, such as FLEX_OK, FLEX_DEMO or FLEX_NO_SERVER, get their
            // detailed resource text.
            return GetFlexErrorString(FlexError);
        }

        /// <summary>
        /// Maps each known native code to its localized resource string. All the checkout methods
        /// above use it to fill ErrorMsg.
        /// </summary>
        public static string GetFlexErrorString(FLEX_ERRS FlexError)
        {
            // Returned for any value missing from the switch, such as a code the native library
            // adds that this enum does not name.
            string str = ActivationRes.ActivationFlexDefalutErrorMessage;
            switch (FlexError)
            {
                case FLEX_ERRS.FLEX_OK:
                    return ActivationRes.ActivationFlexOKMessage;

                case FLEX_ERRS.FLEX_DEMO:
                    return ActivationRes.ActivationFlexDemoMessage;

                case FLEX_ERRS.FLEX_CHECKOUT_ERR:
                    return ActivationRes.ActivationFlexCheckOutErrorMessage;

                case FLEX_ERRS.FLEX_UNSPEC_ERR:
                    return ActivationRes.ActivationFlexUnspecErrorMessage;

                case FLEX_ERRS.FLEX_NEWJOB_ERR:
                    return ActivationRes.ActivationFlexNewJobErrorMessage;

                case FLEX_ERRS.FLEX_BAD_ARG:
                    return ActivationRes.ActivationFlexBadAgeErrorMessage;

                case FLEX_ERRS.FLEX_NO_JOB:
                    return ActivationRes.ActivationFlexNoJobErrorMessage;

                case FLEX_ERRS.FLEX_LOG_FAIL:
                    return ActivationRes.ActivationFlexLogFailErrorMessage;

                case FLEX_ERRS.FLEX_NO_NAME:
                    return ActivationRes.ActivationFlexNoNameErrorMessage;

                case FLEX_ERRS.FLEX_NO_LICFILE:
                    return ActivationRes.ActivationFlexNoLicfileErrorMessage;

                case FLEX_ERRS.FLEX_NO_SERVER:
                    return ActivationRes.ActivationFlexNoServerErrorMessage;

                case FLEX_ERRS.FLEX_MAX_USERS:
                    return ActivationRes.ActivationFlexMaxUserErrorMessage;

                case FLEX_ERRS.FLEX_NO_FEATURE:
                    return ActivationRes.ActivationFlexNoFeatureErrorMessage;

                case FLEX_ERRS.FLEX_HOST_ERR:
                    return ActivationRes.ActivationFlexHostErrorMessage;

                case FLEX_ERRS.FLEX_EXPIRED:
                    return ActivationRes.ActivationFlexExpiredErrorMessage;

                case FLEX_ERRS.FLEX_SERVERLINES:
                    return ActivationRes.ActivationFlexServerLinesErrorMessage;

                case FLEX_ERRS.FLEX_BADHOST:
                    return ActivationRes.ActivationFlexBadHostErrorMessage;

                case FLEX_ERRS.FLEX_CANTCONNECT:
                    return ActivationRes.ActivationFlexCanNotConnectErrorMessage;

                case FLEX_ERRS.FLEX_NOSERVSUPP:
                    return ActivationRes.ActivationFlexNoServSuppErrorMessage;

                case FLEX_ERRS.FLEX_SERVBUSY:
                    return ActivationRes.ActivationFlexServBusyErrorMessage;

                case FLEX_ERRS.FLEX_OLDVER:
                    return ActivationRes.ActivationFlexOldVerErrorMessage;

                case FLEX_ERRS.FLEX_TOOMANY:
                    return ActivationRes.ActivationFlexTooManyErrorMessage;

                case FLEX_ERRS.FLEX_NO_ETHER:
                    return ActivationRes.ActivationFlexNoEtherErrorMessage;

                case FLEX_ERRS.FLEX_NO_READLIC:
                    return ActivationRes.ActivationFlexNoReadLICErrorMessage;

                case FLEX_ERRS.FLEX_TOOEARLY:
                    return ActivationRes.ActivationFlexTooEarlyErrorMessage;

                case FLEX_ERRS.FLEX_CLOCKBAD:
                    return ActivationRes.ActivationFlexClockBadErrorMessage;

                case FLEX_ERRS.FLEX_FEAT_EXCLUDE:
                    return ActivationRes.ActivationFlexEatExcludeErrorMessage;

                case FLEX_ERRS.FLEX_FEAT_NOTINCLUDE:
                    return ActivationRes.ActivationFlexNotIncludeErrorMessage;

                case FLEX_ERRS.FLEX_NOSERVRESP:
                    return ActivationRes.ActivationFlexNoServRespErrorMessage;

                case FLEX_ERRS.FLEX_BADCHECKSUM:
                    return ActivationRes.ActivationFlexBadCheckSumErrorMessage;

                case FLEX_ERRS.FLEX_NONETWORK:
                    return ActivationRes.ActivationFlexNoNetworkErrorMessage;

                case FLEX_ERRS.FLEX_NONETOBORROW:
                    return ActivationRes.ActivationFlexNoNetoBorrowErrorMessage;

                case FLEX_ERRS.FLEX_NOBORROWSUPP:
                    return ActivationRes.ActivationFlexNoBorrowSuppErrorMessage;

                case FLEX_ERRS.FLEX_SERVOLDVER:
                    return ActivationRes.ActivationFlexServOlderErrorMessage;

                case FLEX_ERRS.FLEX_USER_BASED:
                    return ActivationRes.ActivationFlexUserBasedErrorMessage;

                case FLEX_ERRS.FLEX_MAXLIMIT:
                    return ActivationRes.ActivationFlexMaxLimitErrorMessage;

                case FLEX_ERRS.FLEX_BADSYSDATE:
                    return ActivationRes.ActivationFlexBadSysdateErrorMessage;

                case FLEX_ERRS.FLEX_SERVER_REMOVED:
                    return ActivationRes.ActivationFlexServerRemovedErrorMessage;

                case FLEX_ERRS.FLEX_HOSTDOWN:
                    return ActivationRes.ActivationFlexHostDownErrorMessage;

                case FLEX_ERRS.FLEX_VENDOR_DOWN:
                    return ActivationRes.ActivationFlexVendorDownErrorMessage;

                case FLEX_ERRS.FLEX_RESVFOROTHERS:
                    return ActivationRes.ActivationFlexResvForOthersErrorMessage;

                case FLEX_ERRS.FLEX_BORROW_TOOLONG:
                    return ActivationRes.ActivationFlexBorrowTooLongErrorMessage;

                case FLEX_ERRS.FLEX_NODONGLE:
                    return ActivationRes.ActivationFlexNoDongleErrorMessage;

                case FLEX_ERRS.FLEX_SERVER_MAXED_OUT:
                    return ActivationRes.ActivationFlexServerMaxedOutErrorMessage;

                case FLEX_ERRS.FLEX_TSOK_ERR:
                    return ActivationRes.ActivationFlexTsOKErrorMessage;

                case FLEX_ERRS.FLEX_NODONGLEDRIVER:
                    return ActivationRes.ActivationFlexNoDongleDriverErrorMessage;

                case FLEX_ERRS.FLEX_BORROW_EXPIRED:
                    return ActivationRes.ActivationFlexBorrowExpiredErrorMessage;

                case FLEX_ERRS.FLEX_BADCODE:
                    return ActivationRes.ActivationFlexBadCodeErrorMessage;

                case FLEX_ERRS.FLEX_REG_ERR:
                    return ActivationRes.ActivationFlexRegErrorMessage;

                case FLEX_ERRS.FLEX_NO_DIAG:
                    return ActivationRes.ActivationFlexNoDiagErrorMessage;

                case FLEX_ERRS.FLEX_NO_EVENT:
                    return ActivationRes.ActivationFlexNoEventErrorMessage;

                case FLEX_ERRS.FLEX_ATTR_ERR:
                    return ActivationRes.ActivationFlexAttrErrorMessage;

                case FLEX_ERRS.FLEX_NO_GOLD_MASTER:
                    return ActivationRes.ActivationFlexNoGoldMasterErrorMessage;

                case FLEX_ERRS.FLEX_NO_PERS:
                    return ActivationRes.ActivationFlexNoPersErrorMessage;

                case FLEX_ERRS.FLEX_PERS_ONLY:
                    return ActivationRes.ActivationFlexPersOnlyErrorMessage;

                case FLEX_ERRS.FLEX_UNPERS:
                    return ActivationRes.ActivationFlexUnpersErrorMessage;

                case FLEX_ERRS.FLEX_GRACE_EXPIRED:
                    return ActivationRes.ActivationFlexGraceExpiredErrorMessage;

                case FLEX_ERRS.FLEX_NO_GRACE_REC:
                    return ActivationRes.ActivationFlexNoGraceRecErrorMessage;

                case FLEX_ERRS.FLEX_GRACE_EXISTS:
                    return ActivationRes.ActivationFlexGraceExistsErrorMessage;

                case FLEX_ERRS.FLEX_NO_FILE:
                    return ActivationRes.ActivationFlexNoFileErrorMessage;

                case FLEX_ERRS.FLEX_FILE_ERR:
                    return ActivationRes.ActivationFlexFileErrorMessage;

                case FLEX_ERRS.FLEX_ENCRYPT_ERR:
                    return ActivationRes.ActivationFlexEncryptErrorMessage;

                case FLEX_ERRS.FLEX_NO_GUI:
                    return ActivationRes.ActivationFlexNoGuiErrorMessage;

                case FLEX_ERRS.FLEX_GRACE_EVENT_ERR:
                    return ActivationRes.ActivationFlexGraceEventErrorMessage;

                case FLEX_ERRS.FLEX_NO_DISPLAYNAME:
                    return ActivationRes.ActivationNoGracePeriodNameCaption;

                case FLEX_ERRS.FLEX_GRACE_INIT_ERR:
                    return ActivationRes.ActivationGracePeriodInitFailedCaption;

                case FLEX_ERRS.FLEX_NOT_INITIALIZED:
                    return ActivationRes.ActivationFTAInitFailedCaption;
            }
            return str;
        }

        /// <summary>
        /// Default backend and loader, created when the class is first used. The IFlx and FTALoader
        /// setters replace them for every caller at once.
        /// </summary>
        private static IFlexLM _flexLM = new FlexLM();
        private static IFTALoader ftaLoader = new FTALoader();

        /// <summary>
        /// Sequential layout so that an instance can be marshaled as a native handle struct holding
        /// one int.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class LM_HANDLE
        {
            public int type;

            public LM_HANDLE()
            {
            }
        }

        /// <summary>
        /// Packed (Pack=1) mirror of the native feature-info struct filled by the one-call checkout
        /// APIs. Field order, SizeConst values and Pack must match the native definition, or every
        /// field after the first mismatch is read from the wrong offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        public struct ActivationFeatureInfo
        {
            private const int MAX_FEATURE_LEN = 30;
            private const int DATE_LEN = 11;
            private const int MAX_VER_LEN = 10;
            private const int MAX_SERIAL_LEN = 64;
            private const int MAX_NAME_LEN = 64;
            /// <summary>
            /// The first five string widths are their length constants plus one for the terminator:
            /// 31, 12, 12, 11 and 65. These match the same fields in FeatureInfo, so the shared
            /// prefix has an identical layout.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x1f)]
            public string feature;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=12)]
            public string expiry_date;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=12)]
            public string start_date;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
            public string version;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x41)]
            public string serial;
            /// <summary>
            /// 0x40 is 64 bytes, equal to MAX_NAME_LEN, so the marshaled product name holds at most
            /// 63 characters plus the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x40)]
            public string product_name;
            /// <summary>
            /// Seven packed 4-byte counters follow the strings with no padding because of Pack=1.
            /// </summary>
            public int num_lic;
            public int user_cnt;
            public int total_in_use;
            public int demo;
            public int float_in_use;
            public int dup;
            public int borrowed;
            private const int MAX_DRIVE_LEN = 3;
            private const int MAX_PATH_LEN = 260;
            private const int MAX_SERVER_NAME_LEN = 1024;
            /// <summary>
            /// Raw license-type flags, cast to FLEX_LICENSE_TYPE by the checkout methods.
            /// </summary>
            public int licenseType;
            /// <summary>
            /// Native job handle, internal so that only this assembly can pass it to check-in. Its
            /// width follows the process bitness, which shifts the offsets of drive and server.
            /// </summary>
            internal IntPtr job;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=4)]
            public string drive;
            /// <summary>
            /// 0x401 (1025) is MAX_SERVER_NAME_LEN 1024 plus the terminator. drive just above uses
            /// 4, MAX_DRIVE_LEN 3 plus one.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x401)]
            public string server;
            /// <summary>
            /// The bool argument only separates this constructor from the default struct
            /// constructor, which would leave the strings null. Every string is made empty and
            /// every number and the handle are made zero, so the struct can be passed by ref to
            /// native code at once.
            /// </summary>
            public ActivationFeatureInfo(bool reset)
            {
                this.feature = string.Empty;
                this.expiry_date = string.Empty;
                this.start_date = string.Empty;
                this.version = string.Empty;
                this.serial = string.Empty;
                this.product_name = string.Empty;
                this.drive = string.Empty;
                this.server = string.Empty;
                this.num_lic = this.user_cnt = this.total_in_use = this.demo = this.float_in_use = this.dup = this.borrowed = this.licenseType = 0;
                this.job = IntPtr.Zero;
            }

            /// <summary>
            /// Returns an existing value to the same empty state as the constructor.
            /// CheckoutRecord.Reset calls it after construction.
            /// </summary>
            public void Reset()
            {
                this.feature = string.Empty;
                this.expiry_date = string.Empty;
                this.start_date = string.Empty;
                this.version = string.Empty;
                this.serial = string.Empty;
                this.product_name = string.Empty;
                this.drive = string.Empty;
                this.server = string.Empty;
                this.num_lic = this.user_cnt = this.total_in_use = this.demo = this.float_in_use = this.dup = this.borrowed = this.licenseType = 0;
                this.job = IntPtr.Zero;
            }

            /// <summary>
            /// Overwrites this instance with every field of s, including the job handle, so both
            /// then refer to the same native job.
            /// </summary>
            public void Copy(ActivationFeatureInfo s)
            {
                this.feature = s.feature;
                this.expiry_date = s.expiry_date;
                this.start_date = s.start_date;
                this.version = s.version;
                this.serial = s.serial;
                this.drive = s.drive;
                this.server = s.server;
                this.product_name = s.product_name;
                this.num_lic = s.num_lic;
                this.user_cnt = s.user_cnt;
                this.total_in_use = s.total_in_use;
                this.demo = s.demo;
                this.float_in_use = s.float_in_use;
                this.dup = s.dup;
                this.borrowed = s.borrowed;
                this.licenseType = s.licenseType;
                this.job = s.job;
            }
        }

        /// <summary>
        /// Packed mirror of the native personalization block that the personalized checkouts fill.
        /// Each string's SizeConst is its length constant plus one, and together they take more
        /// than 13,000 bytes inline.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        public struct PersData
        {
            private const int MAX_TEXT_LEN = 10240;
            private const int MAX_NAME_LEN = 64;
            private const int MAX_ADDRESS_LEN = 256;
            private const int MAX_PRODINFO_LEN = 2048;
            /// <summary>
            /// 0x41 (65) is MAX_NAME_LEN 64 plus one; the same width is used for the registered
            /// user, phone and serial.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x41)]
            public string uchCoName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x101)]
            public string uchCoAddress;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x41)]
            public string uchCoRegUser;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x41)]
            public string uchCoPhone;
            /// <summary>
            /// 0x2801 (10241) is MAX_TEXT_LEN 10240 plus one; uchAddress above uses 0x101 (257) and
            /// uchProdInfo below 0x801 (2049), each its constant plus one.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x2801)]
            public string uchText;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x41)]
            public string uchSerial;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x801)]
            public string uchProdInfo;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=12)]
            public string uchExpiryDate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x40)]
            public string uchProdName;
            /// <summary>
            /// Sets seven of the string fields to empty before the struct is passed by ref to
            /// native code.
            /// </summary>
            public void Init()
            {
                this.uchCoName = string.Empty;
                this.uchCoAddress = string.Empty;
                this.uchCoRegUser = string.Empty;
                this.uchCoPhone = string.Empty;
                this.uchText = string.Empty;
                this.uchSerial = string.Empty;
                this.uchProdInfo = string.Empty;
            }

            /// <summary>
            /// Copies the seven strings that Init sets. For a copy of all nine, use the static
            /// Activation.Copy(PersData).
            /// </summary>
            public void Copy(PersData s)
            {
                this.uchCoName = s.uchCoName;
                this.uchCoAddress = s.uchCoAddress;
                this.uchCoRegUser = s.uchCoRegUser;
                this.uchCoPhone = s.uchCoPhone;
                this.uchText = s.uchText;
                this.uchSerial = s.uchSerial;
                this.uchProdInfo = s.uchProdInfo;
            }
        }

        /// <summary>
        /// Managed view of the native error-info block that GetErrorInfo copies in. The three error
        /// numbers come first as ints, ahead of the file list, feature and context.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class LM_ERR_INFO
        {
            public int maj_errno;
            public int min_errno;
            public int sys_errno;
            public string[] lic_files;
            /// <summary>
            /// 0x1f (31) is MAX_FEATURE_LEN 30 plus one, the same width used for feature names in
            /// the other structs.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x1f)]
            public string feature;
            public string[] context;

            public LM_ERR_INFO()
            {
            }
        }

        /// <summary>
        /// Class mirror of a native public-key info record. pubkeysize starts with LM_PUBKEYS (3)
        /// slots.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class LM_VENDORCODE_PUBKEYINFO
        {
            public int[] pubkeysize = new int[3];
            public string[] pubkey;
            internal IntPtr fptr;
            public int strength;
            public int sign_level;

            public LM_VENDORCODE_PUBKEYINFO()
            {
            }
        }

        /// <summary>
        /// Class mirror of a native vendor-code block. The array sizes, the 2-byte patch string and
        /// the 5-byte behavior version (LM_MAX_BEH_VER 4 plus one) are set in the field
        /// initializers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class VENDORCODE
        {
            public short type;
            public ulong[] data = new ulong[2];
            public ulong[] keys = new ulong[4];
            public short flexlm_version;
            public short flexlm_revision;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=2)]
            public string flexlm_patch;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=5)]
            public string behavior_ver;
            public ulong[] crokeys = new ulong[2];
            public int signs;
            public int strength;
            public int sign_level;
            /// <summary>
            /// One slot per signature, LM_MAXSIGNS (4). The slots start null until they are filled.
            /// </summary>
            public LM_VENDORCODE_PUBKEYINFO[] pubkeyinfo = new LM_VENDORCODE_PUBKEYINFO[4];

            public VENDORCODE()
            {
            }
        }

        /// <summary>
        /// Mutable record passed by ref through every checkout method. The caller sets the request
        /// fields (feature name and version, lock type, callback, search type, finder flags), and
        /// the checkout writes the results (job, serial, license type, error and flags) back into
        /// the same object.
        /// </summary>
        public class CheckoutRecord
        {
            public string SerialNumber;
            public FLEX_LICENSE_TYPE LicenseType;
            public FLEX_ERRS FlexError;
            public string ErrorMsg;
            /// <summary>
            /// Job handle from a successful checkout. It must be passed to CheckinLicense with the
            /// same feature name to release the license.
            /// </summary>
            internal IntPtr pJob;
            public string FeatureName;
            public string FeatureVersion;
            public FLEX_LOCK_TYPE LockType;
            /// <summary>
            /// Callback handed to native code during checkout; null after Reset.
            /// </summary>
            public FLEX_EXITCALL_CALLBACK_STD pFxn;
            public FLEX_SYS_TYPE SystemSearchType;
            public SUPPRESS_FINDER nSuppressFinder;
            public bool CheckedOut;
            public bool Synchronized;
            /// <summary>
            /// Public fields rather than properties, because the checkout methods pass them to
            /// native code with ref.
            /// </summary>
            public ActivationFeatureInfo afi;
            public PersData personalizationInfo;

            /// <summary>
            /// Calls Reset so that a new record already meets the preconditions of every checkout
            /// method.
            /// </summary>
            public CheckoutRecord()
            {
                this.Reset();
            }

            /// <summary>
            /// Restores request defaults and clears results. The struct fields are rebuilt so their
            /// strings are empty rather than null before the next native call.
            /// </summary>
            public void Reset()
            {
                this.SerialNumber = string.Empty;
                this.LicenseType = 0;
                this.FlexError = FLEX_ERRS.FLEX_OK;
                this.ErrorMsg = string.Empty;
                this.pJob = IntPtr.Zero;
                this.FeatureName = string.Empty;
                // Feature version defaults to "1.0" when the caller sets only FeatureName.
                this.FeatureVersion = "1.0";
                this.LockType = FLEX_LOCK_TYPE.FLEX_DUP_HOST;
                this.pFxn = null;
                this.SystemSearchType = FLEX_SYS_TYPE.FLEXLM_ONLY;
                this.CheckedOut = false;
                this.Synchronized = false;
                // Default finder flags combine SUPPRESS_FINDER (1) and INTERACTIVE_MODE (2) into
                // 3.
                this.nSuppressFinder = SUPPRESS_FINDER.FLEX_SUPPRESS_FINDER | SUPPRESS_FINDER.FLEX_INTERACTIVE_MODE;
                this.afi = new ActivationFeatureInfo(true);
                this.afi.Reset();
                this.personalizationInfo = new PersData();
                this.personalizationInfo.Init();
            }

            /// <summary>
            /// Copies a record. The two structs are copied through the static Activation.Copy
            /// overloads, while pJob and pFxn are shared, so both records refer to the same native
            /// job and callback.
            /// </summary>
            public static CheckoutRecord Copy(CheckoutRecord src)
            {
                CheckoutRecord record = new CheckoutRecord();
                record.SerialNumber = src.SerialNumber;
                record.LicenseType = src.LicenseType;
                record.FlexError = src.FlexError;
                record.ErrorMsg = src.ErrorMsg;
                record.pJob = src.pJob;
                record.FeatureName = src.FeatureName;
                record.FeatureVersion = src.FeatureVersion;
                record.LockType = src.LockType;
                record.pFxn = src.pFxn;
                record.SystemSearchType = src.SystemSearchType;
                record.CheckedOut = src.CheckedOut;
                record.Synchronized = src.Synchronized;
                record.nSuppressFinder = src.nSuppressFinder;
                // The static overload copies every afi field, job included, starting from a reset
                // value.
                record.afi = SELDALOR.ActivationPkg.Activation.Copy(src.afi);
                record.personalizationInfo = SELDALOR.ActivationPkg.Activation.Copy(src.personalizationInfo);
                return record;
            }
        }

        /// <summary>
        /// Native result codes. 0 is success and 1 is a demo license, and the one-call standard
        /// checkout accepts both as success. The name-to-message pairs live in GetFlexErrorString.
        /// </summary>
        public enum FLEX_ERRS
        {
            FLEX_ATTR_ERR = 0x33,
            FLEX_BADCHECKSUM = 0x1d,
            FLEX_BADCODE = 0x2f,
            FLEX_BADHOST = 0x10,
            FLEX_BADSYSDATE = 0x24,
            FLEX_BAD_ARG = 5,
            FLEX_BORROW_EXPIRED = 0x2e,
            FLEX_BORROW_TOOLONG = 0x29,
            FLEX_CANTCONNECT = 0x11,
            FLEX_CHECKOUT_ERR = 2,
            FLEX_CLOCKBAD = 0x19,
            FLEX_DEMO = 1,
            FLEX_ENCRYPT_ERR = 0x3d,
            FLEX_EXPIRED = 14,
            FLEX_FEAT_EXCLUDE = 0x1a,
            FLEX_FEAT_NOTINCLUDE = 0x1b,
            FLEX_FILE_ERR = 0x3c,
            FLEX_GRACE_EVENT_ERR = 0x3f,
            FLEX_GRACE_EXISTS = 0x3a,
            FLEX_GRACE_EXPIRED = 0x38,
            FLEX_GRACE_INIT_ERR = 0x41,
            FLEX_HOSTDOWN = 0x26,
            FLEX_HOST_ERR = 13,
            FLEX_LOG_FAIL = 7,
            FLEX_MAXLIMIT = 0x23,
            FLEX_MAX_USERS = 11,
            FLEX_NEWJOB_ERR = 4,
            FLEX_NOBORROWSUPP = 0x20,
            FLEX_NODONGLE = 0x2a,
            FLEX_NODONGLEDRIVER = 0x2d,
            FLEX_NONETOBORROW = 0x1f,
            FLEX_NONETWORK = 30,
            FLEX_NOSERVRESP = 0x1c,
            FLEX_NOSERVSUPP = 0x12,
            FLEX_NOT_INITIALIZED = 0x42,
            FLEX_NO_DIAG = 0x31,
            FLEX_NO_DISPLAYNAME = 0x40,
            FLEX_NO_ETHER = 0x16,
            FLEX_NO_EVENT = 50,
            FLEX_NO_FEATURE = 12,
            FLEX_NO_FILE = 0x3b,
            FLEX_NO_GOLD_MASTER = 0x34,
            FLEX_NO_GRACE_REC = 0x39,
            FLEX_NO_GUI = 0x3e,
            FLEX_NO_JOB = 6,
            FLEX_NO_LICFILE = 9,
            FLEX_NO_NAME = 8,
            FLEX_NO_PERS = 0x35,
            FLEX_NO_READLIC = 0x17,
            FLEX_NO_SERVER = 10,
            FLEX_OK = 0,
            FLEX_OLDVER = 0x14,
            FLEX_PERS_ONLY = 0x36,
            FLEX_REG_ERR = 0x30,
            FLEX_RESVFOROTHERS = 40,
            FLEX_SERVBUSY = 0x13,
            FLEX_SERVER_MAXED_OUT = 0x2b,
            FLEX_SERVER_REMOVED = 0x25,
            FLEX_SERVERLINES = 15,
            FLEX_SERVOLDVER = 0x21,
            FLEX_TOOEARLY = 0x18,
            FLEX_TOOMANY = 0x15,
            FLEX_TSOK_ERR = 0x2c,
            FLEX_UNPERS = 0x37,
            FLEX_UNSPEC_ERR = 3,
            FLEX_USER_BASED = 0x22,
            FLEX_VENDOR_DOWN = 0x27
        }

        /// <summary>
        /// Two callbacks with the same shape: the NET entry points take the _STD form, and the
        /// older entry points take this one.
        /// </summary>
        public delegate int FLEX_EXITCALL_CALLBACK(string szFeature);

        public delegate int FLEX_EXITCALL_CALLBACK_STD(string szFeature);

        /// <summary>
        /// Bit flags for the license type reported by checkout. Values combine, so IsWattlock and
        /// IsGracePeriod test single bits rather than comparing for equality.
        /// </summary>
        [Flags]
        public enum FLEX_LICENSE_TYPE
        {
            FLEX_TYPE_DEMO = 2,
            FLEX_TYPE_FLOATING = 8,
            FLEX_TYPE_GOLDMASTER = 0x40,
            FLEX_TYPE_GRACE_ACT = 0x100,
            FLEX_TYPE_GRACE_EXPIRED = 0x200,
            FLEX_TYPE_NODELOCK = 4,
            FLEX_TYPE_NORMAL = 1,
            FLEX_TYPE_PERS = 0x80,
            FLEX_TYPE_UNPROT = 0x20,
            FLEX_TYPE_WATTLOCK = 0x10
        }

        /// <summary>
        /// Duplicate-grouping mode, passed to native code as an int. FLEX_DUP_HOST (0) is the
        /// default set by Reset.
        /// </summary>
        public enum FLEX_LOCK_TYPE
        {
            FLEX_DUP_HOST = 0,
            FLEX_DUP_HOSTUSER = 2,
            FLEX_DUP_NONE = 3,
            FLEX_DUP_SITE = 4,
            FLEX_DUP_USER = 1
        }

        /// <summary>
        /// Which license systems the checkout searches, passed as an int. Reset picks FLEXLM_ONLY
        /// (1).
        /// </summary>
        public enum FLEX_SYS_TYPE
        {
            FLEX_WATTLOCK = 3,
            FLEXLM_ONLY = 1,
            WATTLOCK_FLEX = 0,
            WATTLOCK_ONLY = 2
        }

        /// <summary>
        /// Packed mirror of one native feature record as returned by Flex_GetFeatureInfoEx. Its
        /// size sets the stride GetFeatureInfoEx uses to walk the returned buffer, so any change
        /// here changes how that buffer is split.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        public struct FeatureInfo
        {
            private const int MAX_FEATURE_LEN = 30;
            private const int DATE_LEN = 11;
            private const int MAX_VER_LEN = 10;
            private const int MAX_SERIAL_LEN = 64;
            /// <summary>
            /// Widths are length constants plus one: 31, 12, 12, 11 and 65 bytes, 131 in total,
            /// before the int counters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x1f)]
            public string feature;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=12)]
            public string expiry_date;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=12)]
            public string start_date;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=11)]
            public string version;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x41)]
            public string serial;
            /// <summary>
            /// The seven 4-byte counters add 28 bytes, giving a packed size of 159 bytes.
            /// </summary>
            public int num_lic;
            public int user_cnt;
            public int total_in_use;
            public int demo;
            public int float_in_use;
            public int dup;
            public int borrowed;
        }

        /// <summary>
        /// Finder and grace-period flags that combine bitwise. FLEX_DISPLAY_FINDER is 0, meaning no
        /// suppress bit is set, rather than a bit of its own.
        /// </summary>
        [Flags]
        public enum SUPPRESS_FINDER
        {
            FLEX_DISPLAY_FINDER = 0,
            FLEX_ENABLE_GRACE_NO_GUI = 0x10,
            FLEX_ENABLE_GRACE_PERIOD = 8,
            FLEX_GRACE_KEEP_PERIODIC_CHECKOUT = 0x20,
            FLEX_GRACE_NO_CLEAR_PERIODIC_CHECKOUT = 0x40,
            FLEX_INTERACTIVE_MODE = 2,
            FLEX_NON_INTERACTIVE_MODE = 4,
            FLEX_SUPPRESS_FINDER = 1
        }
    }
}
