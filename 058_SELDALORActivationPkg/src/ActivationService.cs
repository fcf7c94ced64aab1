using System;
using System.Windows.Forms;

namespace SELDALOR.ActivationPkg
{
    /// <summary>
    /// Implements both the service interface and the service type it is registered under, so the
    /// package can hand this instance out for SActivationService.
    /// </summary>
    public class ActivationService : IActivationService, SActivationService
    {
        #region Private members

        #region ProductName Members

        /// <summary>
        /// Returned by GetProductName once a checkout has succeeded; RefreshAppTitle uses it as the
        /// main window title.
        /// </summary>
        private const string CCW_DEVELOPER_EDITION_STRING = "Connected Components Workbench Developer Edition";
        /// <summary>
        /// Returned by GetProductName whenever the last CheckActivation failed or was never run.
        /// </summary>
        private const string CCW_STANDARD_EDITION_STRING = "Connected Components Workbench Standard Edition";

        #endregion

        #region Activation Members

        /// <summary>
        /// Serializes CheckActivation so the two checkout records are not changed by two callers at
        /// once.
        /// </summary>
        private object m_synchroObj;
        /// <summary>
        /// Record for the standard checkout; its nSuppressFinder flags are changed on every
        /// CheckActivation call.
        /// </summary>
        private Activation.CheckoutRecord checkoutRecord;
        /// <summary>
        /// Record for the personalized checkout; it takes the personalized feature name but the
        /// same version as the standard record.
        /// </summary>
        private Activation.CheckoutRecord checkoutRecordPers;
        /// <summary>
        /// Source of the feature names and version copied into the checkout records before each
        /// activation attempt.
        /// </summary>
        private IActivationRecord activationRecord;
        /// <summary>
        /// Stays false until a checkout succeeds; GetProductName reads it.
        /// </summary>
        private bool isDeveloperEdition;
        #endregion

        #endregion

        #region Public Members
        /// <summary>
        /// Setting this to null makes CheckActivation keep whatever feature names the records
        /// already hold.
        /// </summary>
        public IActivationRecord ActivationRecord
        {
            get { return activationRecord; }
            set { activationRecord = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The service provider is accepted but not stored.
        /// </summary>
        public ActivationService(IServiceProvider sp)
        {
            checkoutRecord = new Activation.CheckoutRecord();
            checkoutRecordPers = new Activation.CheckoutRecord();

            this.m_synchroObj = new object();

            activationRecord = new ActivationRecord();
            isDeveloperEdition = false;
        }
        #endregion

        /// <summary>
        /// Initialzies the checkout record.
        /// </summary>
        void InitialzieCheckoutRecord()
        {
            // With a null record the checkout records keep their previous names and versions.
            if (ActivationRecord != null)
            {
                checkoutRecord.FeatureName = this.ActivationRecord.ActivationFeatureName;
                checkoutRecord.FeatureVersion = this.ActivationRecord.ActivationFeatureVersion;

                checkoutRecordPers.FeatureName = this.ActivationRecord.ActivationPerFeatureName;
                // The version comes from ActivationFeatureVersion; there is no separate
                // personalized version.
                checkoutRecordPers.FeatureVersion = this.ActivationRecord.ActivationFeatureVersion;
            }
        }

        #region Public methods
        /// <summary>
        /// Asks the activation DLL whether it carries personalization data; CheckActivation uses
        /// this to decide whether to try personalized checkouts.
        /// </summary>
        public bool IsPersonalized()
        {
            return Activation.IsPersonalizedActivationDLL();
        }
        /// <summary>
        /// Check for Personalized Checkout Record
        /// No doesn't have Personalized Record then use Normal Record checkout
        /// Yes has Personalized Record then use Personalized Checkout Record (for Dev. Studio)
        /// </summary>
        public bool CheckActivation()
        {
            // Runs outside the lock, so the record fields can be rewritten while another thread
            // holds the lock.
            InitialzieCheckoutRecord();

            lock (m_synchroObj)
            {
                //
                // 1) If DLL contains personalized info, check out license on first try (no grace
                //  period).
                // The reason we check for license personalization before attempting a normal check out is
                // because we might get a false positive when using the standard checkout record:
                // a standard check out succeeds if *any* license is available on the license server.
                // Performing a personalized check out first will insure that the personalization
                // has access to a license.  If it does not, we then proceed to a standard check out.
                //

                if (IsPersonalized())
                {
                    // Clears the grace-period bit so that this first attempt succeeds only against
                    // a real licence.
                    checkoutRecordPers.nSuppressFinder &= ~(Activation.SUPPRESS_FINDER.FLEX_ENABLE_GRACE_PERIOD);
                    {
                        try
                        {
                            // check for a personalized license
                            if (Activation.CheckoutPersonalizedLicenseSyncd(ref checkoutRecordPers))
                            {
                                //
                                // Note that this API should be called on every check out to clear out grace period 
                                // records that may have accumulated as the license server changed state across check outs.
                                //
                                Activation.IFlx.Flex_GraceClearAllGracePeriods();
                                // A personalized licence counts as developer edition, just like a
                                // standard checkout.
                                isDeveloperEdition = true;
                                return true;
                            }
                        }
                        catch (NotSupportedException)
                        {
                            //
                            // The personalized check out is not supported for this license.
                            // We can proceed with the normal standard check out below.
                            //
                        }
                    }
                }

                //
                // 2) Check out a license as a studio (no grace period)
                //
                checkoutRecord.nSuppressFinder &= ~(Activation.SUPPRESS_FINDER.FLEX_ENABLE_GRACE_PERIOD);
                // The grace-period bit is cleared above, so success here means the server granted
                // a licence.
                if (Activation.CheckoutLicense(ref checkoutRecord))
                {
                    //
                    // Note that this API should be called on every check out to clear out grace period 
                    // records that may have accumulated as the license server changed state across check outs.
                    //
                    Activation.IFlx.Flex_GraceClearAllGracePeriods();
                    isDeveloperEdition = true;
                    return true;
                }

                //
                // 3) If the DLL contains personalized info, check out a personalized license with the grace period enabled
                //

                if (IsPersonalized())
                {
                    // Sets the grace-period bit, so this attempt may succeed from a stored grace
                    // period when the server is unreachable.
                    checkoutRecordPers.nSuppressFinder |= Activation.SUPPRESS_FINDER.FLEX_ENABLE_GRACE_PERIOD;
                    {
                        try
                        {
                            // A personalized DLL that fails this grace attempt returns false at
                            // once, without trying the standard grace checkout below; only
                            // NotSupportedException falls through.
                            if (!Activation.CheckoutPersonalizedLicenseSyncd(ref checkoutRecordPers))
                            {
                                isDeveloperEdition = false;
                                return false;
                            }
                        }
                        catch (NotSupportedException)
                        {
                            //
                            // The personalized check out is not supported for this license.
                            // We can proceed with the normal standard check out below.
                            //
                        }
                    }
                }

                //
                // 4) Proceed to a standard check out with the grace period enabled
                //
                checkoutRecord.nSuppressFinder |= Activation.SUPPRESS_FINDER.FLEX_ENABLE_GRACE_PERIOD;
                // Last attempt; the grace-period bit stays set on checkoutRecord for the next call
                // until step 2 clears it again.
                if (!Activation.CheckoutLicense(ref checkoutRecord))
                {
                    isDeveloperEdition = false;
                    return false;
                }
                isDeveloperEdition = true;
                return true;
            }
        }

        /// <summary>
        /// Calls the "Flex_Unload" API function. 
        /// </summary>
        /// <returns>see "Activation.FLEX_ERRS" enumeration for possible values.</returns>
        public Activation.FLEX_ERRS UnloadFTAClient()
        {
            // Delegates to Activation.IFlx; the result is the FLEX_ERRS value returned by that
            // call.
            return Activation.IFlx.Unload();
        }
        /// <summary>
        /// Initialize FTA loader before call to flex API.
        /// </summary>
        /// <param name="loader">A reference to the FTA loader object</param>
        /// <param name="window">When not NULL, uses for any FTA native dialogs as the owner.</param>
        /// <param name="errMsg">The error message when the initialization fails.</param>
        /// <returns>
        /// A value indicating that FTA is initialized or not. 
        /// Value of False indicates FTA is not initialized.
        /// </returns>
        public bool FTAInit(out object loader, IWin32Window window, out string errMsg)
        {
            // The loader object comes back through the out parameter; the package later passes it
            // to Activation.FTADispose.
            return Activation.FTAInit(out loader, window, out errMsg);
        }

        public string GetProductName()
        {
            // Reflects only the most recent CheckActivation result.
            return (isDeveloperEdition) ? CCW_DEVELOPER_EDITION_STRING : CCW_STANDARD_EDITION_STRING;
        }
        #endregion
    }
}
