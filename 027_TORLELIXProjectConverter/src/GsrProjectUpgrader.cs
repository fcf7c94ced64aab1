/*
 * Upgrades the active device project to the newest firmware revision that its device profile
 * supports. CanDoUpgrade compares the project's major revision with the profile's highest one.
 * Upgrade then clears the online, device and safety-logic data managers, creates a fresh device at
 * that revision, and passes the old and new configurations to the private Upgrade. That method
 * validates the pair, shows a modal busy indicator and runs UpgradeInternal on a BackgroundWorker.
 * The worker merges the old data into the new configuration, reloads the safety files, applies the
 * chosen operators and writes the messages, and its outcome comes back through upgradeSucceeded_.
 */
using TORLELIX.CommonDialog;
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ProjectConverter.GSR830UpgradeOperators;
using TORLELIX.ServicesProvider;
using TORLELIX.SLE.Interfaces;
using TORLELIX.UIFramework.CommonControl;
using TORLELIX.Utility;
using TORLELIX.Vsx.Globalization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;

namespace TORLELIX.ProjectConverter
{
    public class GsrProjectUpgrader : IProjectUpgrader
    {
        private static GSRLogger logger_;

        /// <summary>
        /// Set from the worker's Result by the completion handler and returned by the public
        /// Upgrade; it is false until an upgrade completes.
        /// </summary>
        private bool upgradeSucceeded_;

        /// <summary>
        /// Creates the logger on first use for the declaring type, which is this class, and reuses
        /// the same instance on later accesses.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        /// <summary>
        /// Each service property looks its service up again on every access; the as cast gives null
        /// when the provider returns nothing of that type.
        /// </summary>
        private static IDeviceProfileManager DeviceProfileManager
        {
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceProfileManager)) as IDeviceProfileManager; }
        }

        private static IDeviceDataManager DeviceDataMgr
        {
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager; }
        }

        private static IOnlineSessionManager OnlineSessionMgr
        {
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(IOnlineSessionManager)) as IOnlineSessionManager; }
        }

        private static ISLEDataManager SLEDataMgr
        {
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(ISLEDataManager)) as ISLEDataManager; }
        }

        /// <summary>
        /// Only major revisions are compared. A project at 8.x against a highest supported 9.2
        /// gives 8 &lt; 9, so the user is asked, or true is returned when showMsg is false. A
        /// project at 9.0 against 9.2 counts as already latest and returns false. A missing product
        /// id or device profile throws instead of returning false.
        /// </summary>
        public bool CanDoUpgrade(IDeviceConfiguration srcConfiguration, bool showMsg = true)
        {
            if (srcConfiguration == null)
            {
                throw new ArgumentNullException();
            }

            IConfigObject identityObj = srcConfiguration.GetCIPObj(CIPDefConsts.CIP_IdentityObj);
            CIPProductID srcProductId = CIPProductID.GetProductID(identityObj);

            if (srcProductId == null)
            {
                throw new GsrException(GetType().ToString(), "Can't get product id");
            }

            ushort vendorType = srcProductId.VendorID;
            ushort productType = srcProductId.DeviceType;
            ushort productCode = srcProductId.ProductCode;
            ushort currentRevision = srcProductId.FirmwareRevision.MajorRev;
            IDeviceProfile deviceProfile = DeviceProfileManager.GetDeviceProfile(vendorType, productType, productCode);

            if (deviceProfile == null)
            {
                var errorInfo = string.Format("Can't find the device profile, VenderID:{0}, ProductType:{1}, ProductCode:{2}.",
                        vendorType,
                        productType,
                        productCode);

                Logger.Error(errorInfo);
                throw new Exception(errorInfo);
            }

            MajorMinorRevision latestRevision = deviceProfile.SupportedFirmwareRevisions.Max();
            string currentRevStr = srcConfiguration.GetFwRevisionString();

            if (currentRevision >= latestRevision.MajorRev)
            {
                if (showMsg)
                {
                    string caption = string.Format(ProjectConvertRes.AlreadyLatestFWMsg, currentRevStr);
                    CommonMessageBox.Show(caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }

                return false;
            }
            else
            {
                if (showMsg)
                {
                    string caption = string.Format(ProjectConvertRes.ContinueConvertMsg, currentRevStr, latestRevision.MajorRev);
                    MessageBoxResult rslt = CommonMessageBox.Show(caption, MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                    return rslt == MessageBoxResult.Yes;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// CanDoUpgrade runs with showMsg false here, so no dialog is shown before the upgrade
        /// starts.
        /// </summary>
        public bool Upgrade()
        {
            // Check firmware revision
            bool canUpgrade = CanDoUpgrade(DeviceDataMgr.ActiveDeviceConfiguration, false);
            if (!canUpgrade)
            {
                return false;
            }

            // The source reference is kept before the managers are cleaned up, because after
            // CreateDevice the active configuration is read as the destination.
            IDeviceConfiguration srcConfig = DeviceDataMgr.ActiveDeviceConfiguration;
            // Clean up
            OnlineSessionMgr.CleanUp();
            DeviceDataMgr.CleanUp();
            SLEDataMgr.CleanUp();

            // The profile is looked up again by catalog id, and the new device is created at its
            // highest supported major and minor revision.
            IDeviceProfile deviceProfile = DeviceProfileManager.GetDeviceProfile(srcConfig.MetaData.CatalogId);
            MajorMinorRevision latestRevision = deviceProfile.SupportedFirmwareRevisions.Max();
            DeviceDataMgr.CreateDevice(srcConfig.MetaData.CatalogId, latestRevision.MajorRev, latestRevision.MinorRev);
            // This call blocks until the worker has completed, so upgradeSucceeded_ already holds
            // this run's result when it is returned below.
            Upgrade(srcConfig, DeviceDataMgr.ActiveDeviceConfiguration);

            // Sync ui to tree display
            DeviceDataMgr.ActiveDeviceConfiguration.OnConfigurationChanged(this, new EventArgs());

            return upgradeSucceeded_;
        }
     
        /// <summary>
        /// Throws for any pair that is not the same product, or whose source firmware does not
        /// compare strictly lower than the target's; equal revisions throw as well.
        /// </summary>
        private void Upgrade(IDeviceConfiguration srcConfiguration, IDeviceConfiguration desConfiguration)
        {
            if (srcConfiguration == null || desConfiguration == null)
            {
                throw new ArgumentNullException();
            }

            IConfigObject srcIdentityObj = srcConfiguration.GetCIPObj(CIPDefConsts.CIP_IdentityObj);
            IConfigObject desIdentityObj = desConfiguration.GetCIPObj(CIPDefConsts.CIP_IdentityObj);
            CIPProductID srcProductId = CIPProductID.GetProductID(srcIdentityObj);
            CIPProductID desProductId = CIPProductID.GetProductID(desIdentityObj);

            if (srcProductId == null)
            {
                throw new GsrException(GetType().ToString(), "Can't get product id from source configuration");
            }

            if (desProductId == null)
            {
                throw new GsrException(GetType().ToString(), "Can't get product id from destination configuration");
            }

            CIPProductID.DeviceCompatibilityCode compatibleCode =
                CIPProductID.GetConnectionCompatibilityCode(srcIdentityObj, desIdentityObj);

            // Only the same product is let through, with the same (OK) or a different (Revision)
            // major firmware; any other compatibility code means the products differ.
            if (compatibleCode != CIPProductID.DeviceCompatibilityCode.OK &&
                compatibleCode != CIPProductID.DeviceCompatibilityCode.Revision)
            {
                string errorInfo = string.Format(
                   "Can only support upgrade from the same product. Source Product: VenderId={0}, ProductType={1}, ProductCode={2}. Target Product: VenderId={3}, ProductType={4}, ProductCode={5}.",
                   srcProductId.VendorID, 
                   srcProductId.DeviceType, 
                   srcProductId.ProductCode,
                   desProductId.VendorID,
                   desProductId.DeviceType,
                   desProductId.ProductCode);

                Logger.Error(errorInfo);
                throw new Exception(errorInfo);
            }

            if (srcProductId.FirmwareRevision.CompareTo(desProductId.FirmwareRevision) >= 0)
            {
                string errorInfo = string.Format("Can only support upgrade from the low revision to high revision. Source firmware: {0}. Target firmware: {1}",
                    srcProductId.FirmwareRevision,
                    desProductId.FirmwareRevision);

                Logger.Error(errorInfo);
                throw new Exception(errorInfo);
            }

            // show busy indicator
            var workingIndicator = new BusyIndicator(ProjectConvertRes.UpgradingStatusCaption);

            // upgrage the data in background thread
            using (var backgroundWorker = new BackgroundWorker())
            {
                // UpgradeInternal sets e.Result on both its success path and its catch path, and
                // the completed handler casts that value to bool.
                backgroundWorker.DoWork += (sender, e) =>  UpgradeInternal(srcConfiguration, desConfiguration, e);
                backgroundWorker.RunWorkerCompleted += (sender, e) => { OnUpgradeCompleted(e); upgradeSucceeded_ = (bool)e.Result; workingIndicator.Close(); };
                // The worker must start before ShowDialog, because ShowDialog blocks this call
                // until the completed handler closes the indicator. That also keeps the using
                // block, and this method, open until the result is stored.
                backgroundWorker.RunWorkerAsync();
                workingIndicator.ShowDialog();
            }
        }

        /// <summary>
        /// Runs on the worker thread. Any exception from the upgrade steps is caught and turned
        /// into a false result. The finally block writes whatever messages were gathered, which is
        /// a null list when the failure came before UpgradeConfiguration assigned it.
        /// </summary>
        private void UpgradeInternal(IDeviceConfiguration srcConfiguration,
            IDeviceConfiguration desConfiguration,
            DoWorkEventArgs e)
        {

            Logger.Info("=================== Upgrade Internal [Begin] ===================");
            List<UpgradeMessage> upgradingMsgList = null;

            try
            {
                ShellUtils.ShowMessageInGeneralPane(ProjectConvertRes.UpgradeStartedMsg, true, false, true);
                string revMsg = string.Format(ProjectConvertRes.UpgradingMsg, srcConfiguration.GetFwRevisionString(), desConfiguration.GetFwRevisionString());
                ShellUtils.ShowMessageInGeneralPane(revMsg);
                ShellUtils.SetStatusBarText(ProjectConvertRes.UpgradingStatusCaption);

                // The merged data and the reloaded safety files must be in place before the
                // operators for the source and target major revisions are applied to the
                // destination.
                MergeConfiguration(srcConfiguration, desConfiguration);
                SLEDataMgr.ActiveModel.LoadSafetyConfigFiles();
                ushort srcRev = srcConfiguration.GetFwRevision().MajorRev;
                ushort desRev = desConfiguration.GetFwRevision().MajorRev;
                // msgList is an out parameter, so the list reaches upgradingMsgList as soon as it
                // is assigned. It is still written in finally if applying the operators throws
                // afterwards.
                UpgradeConfiguration(desConfiguration, srcRev, desRev, out upgradingMsgList);
                // Keeps the worker, and so the busy indicator, running one more second before the
                // result is set.
                Thread.Sleep(1000);
                e.Result = true;
            }
            catch (Exception ex)
            {
                Logger.InfoFormat("Exception occured during upgrading. {0}", ex.Message);
                e.Result = false;
            }
            finally
            {
                // Write messages
                UpgradeMessageWriter.Write(upgradingMsgList);
                Logger.Info("=================== Upgrade Internal [End] ===================");
            }
        }

        /// <summary>
        /// Merge the configuration to the latest because the older configurations may contain not enough information.
        /// The old device configuration may not have the properties in device hierarchy like SNAT, DNAT...
        /// </summary>
        private void MergeConfiguration(IDeviceConfiguration srcConfig, IDeviceConfiguration desConfig)
        {
            srcConfig.MergeTo(desConfig);

            // The misc-file upgrade runs only when the upgrade crosses major revision 9: 8 to 10
            // runs it, while 9 to 10 and 7 to 8 do not.
            if (desConfig.MetaData.GsrFWRevision.MajorRev >= 9
                && srcConfig.MetaData.GsrFWRevision.MajorRev < 9)
            {
                var upgradeProxy = new MiscFileUpgradeProxy();
                upgradeProxy.DoUpgrade(desConfig);
            }
        }

        /// <summary>
        /// The operator repository class is named by the device profile and created by reflection.
        /// Each operator's Action is chained into one multicast delegate in the order the
        /// repository returns them. Their messages are collected, sorted and handed out before the
        /// combined action is applied to the configuration.
        /// </summary>
        private void UpgradeConfiguration(IDeviceConfiguration devConfig, int sourceRev, int targetRev, out List<UpgradeMessage> msgList)
        {
            var msgs = new List<UpgradeMessage>();
            var identityObj = devConfig.GetCIPObj(CIPDefConsts.CIP_IdentityObj);
            var productId = CIPProductID.GetProductID(identityObj);

            if (productId == null)
            {
                throw new GsrException(GetType().ToString(), "Can't get product id");
            }

            var vendorType = productId.VendorID;
            var productType = productId.DeviceType;
            var productCode = productId.ProductCode;
            var deviceProfile = DeviceProfileManager.GetDeviceProfile(vendorType, productType, productCode);
            var repository = ReflectionHelper.CreateInstance<IUpgradeOperatorsRepository<IDeviceConfiguration>>(deviceProfile.UpgradeOperatorsRepositoryClassName);

            var upgradeOperators = repository.GetUpgradeOperators(sourceRev, targetRev);
            // Stays null when the repository returns no operators.
            Action<IDeviceConfiguration> act = null;

            foreach (var op in upgradeOperators)
            {
                act += op.Action;
                msgs.AddRange(op.Messages);
            }

            msgList = GetSortedMessageList(msgs);

            devConfig.UpgradeConfiguration(act);

            // Sync ui to tree display
            devConfig.OnConfigurationChanged(this, new EventArgs());
        }

        /// <summary>
        /// Puts errors first, then warnings, then information; Where keeps the original order
        /// within each category. Messages whose category is none of these three are not copied.
        /// </summary>
        private static List<UpgradeMessage> GetSortedMessageList(List<UpgradeMessage> msgs)
        {
            var result = new List<UpgradeMessage>();

            IEnumerable<UpgradeMessage> infoMsg = msgs.Where(msg => msg.Category == MessageCategory.Information);
            IEnumerable<UpgradeMessage> warnMsgs = msgs.Where(msg => msg.Category == MessageCategory.Warning);
            IEnumerable<UpgradeMessage> errorMsgs = msgs.Where(msg => msg.Category == MessageCategory.Error);

            result.AddRange(errorMsgs);
            result.AddRange(warnMsgs);
            result.AddRange(infoMsg);

            return result;
        }

        /// <summary>
        /// Runs when the worker completes: a true Result reports success in the output pane and
        /// status bar, and a false one reports the failure messages.
        /// </summary>
        private static void OnUpgradeCompleted(RunWorkerCompletedEventArgs e)
        {
            ShellUtils.ShowMessageInGeneralPane(ProjectConvertRes.UpgradeEndMsg);

            if ((bool)e.Result)
            {
                ShellUtils.ShowMessageInGeneralPane(ProjectConvertRes.UpgradeSucceededMsg);
                ShellUtils.SetStatusBarText(ProjectConvertRes.UpgradeSucceededStatusCaption);
            }
            else
            {
                ShellUtils.ShowMessageInGeneralPane(ProjectConvertRes.UpgradeExceptionErrorMessage);
                ShellUtils.ShowMessageInGeneralPane(ProjectConvertRes.UpgradeFailedMsg);
                ShellUtils.SetStatusBarText(ProjectConvertRes.UpgradeFailedStatusCaption);
            }
        }
    }
}
