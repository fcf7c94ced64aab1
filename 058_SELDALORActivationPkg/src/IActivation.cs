/*
 * Internal contract for checking feature licenses out and in, managing an FTA loader object, and
 * reading feature details for a job handle.
 */
using System;
using static SELDALOR.ActivationPkg.Activation;
using System.Windows.Forms;

namespace SELDALOR.ActivationPkg
{
    interface IActivation
    {
        void CheckinLicense(IntPtr pJob, string feature);
        bool CheckoutLicense(ref CheckoutRecord info);
        bool CheckoutPersonalizedLicense(ref CheckoutRecord info);
        /// <summary>
        /// Pass the returned loader object to SetOwnerWindow and FTADispose.
        /// </summary>
        bool FTAInit(out object loader, IWin32Window window, out string errMsg);
        bool SetOwnerWindow(object loader, IWin32Window window);
        void FTADispose(object loader);
        FLEX_ERRS GetFeatureInfoEx(IntPtr pJob,string szFeature, out FeatureInfo[] infos);
    }
}
