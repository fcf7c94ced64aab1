/*
 * Describes the active device to the firmware update service and answers whether flashing may
 * start. Init copies vendor id, product type and product code from the device profile matching the
 * active device's catalog id, and stores whether a running download should be tolerated. Callers
 * check its result before handing the panel over. ReadyForFlash looks up the header view model on
 * each call and refuses while a download or upload is running. The connection path methods accept
 * any path.
 */
using SELDALOR.ControlFlash;
using TORLELIX.ModelInterface;
using GsrServicesProvider = TORLELIX.ServicesProvider.GsrServicesProvider;
using TORLELIX.DeviceDetailsViewModel;
using TORLELIX.ModelInterface.View;
using TORLELIX.Utility;
using WpfReqRes = TORLELIX.Vsx.Globalization;

namespace TORLELIX.Vsx
{
    public class FlashablePanel : IGsrFlashableDevice
    {
        #region IFirmwareFlash Members

        public ushort VendorId
        {
            get;
            set;
        }
        public ushort ProductCode
        {
            get;
            set;
        }
        public ushort ProductType
        {
            get;
            set;
        }

        /// <summary>
        /// Set only by Init. When true, a running download no longer blocks ReadyForFlash; a
        /// running upload still does.
        /// </summary>
        private bool IgnoreDownload
        {
            get;
            set;
        }

        private IDeviceDataManager DataMgr
        {
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager; }
        }

        private static GSRDeviceHeaderViewModel DeviceHeaderVm
        {
            get
            {
                IDeviceViewManager viewManager = GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceViewManager)) as IDeviceViewManager;

                if (viewManager != null && viewManager.ActiveDeviceViewFactory != null)
                {
                    return viewManager.ActiveDeviceViewFactory.GetViewModel(TORLELIX.Utility.Guids.CAT_DetailWinHeader) as GSRDeviceHeaderViewModel;
                }
                return null;
            }
        }

        public bool ReadyForFlash(string connectionPath, out string errorMessage)
        {
            // Preset so that every failure path without its own message reports the unknown-error
            // text. This covers a missing header view model and being outside the GSR context.
            errorMessage = WpfReqRes.GeneralRes.DeviceNotReadyForFirmwareUpdate_UnknownError;

            GSRDeviceHeaderViewModel gsrHeaderVm = DeviceHeaderVm;
            if (gsrHeaderVm == null)
            {
                return false;
            }

            if (ShellUtils.IsGSRContext())
            {
                // Download is checked before upload. Downloading with IgnoreDownload false gives
                // the downloading message. Downloading with IgnoreDownload true and no upload
                // running falls through to ready, with an empty message.
                if ((gsrHeaderVm.IsDownloading) && (!IgnoreDownload))
                {
                    errorMessage = WpfReqRes.GeneralRes.DeviceNotReadyForFirmwareUpdate_IsDownloading;
                    return false;
                }
                else if (gsrHeaderVm.IsUploading)
                {
                    errorMessage = WpfReqRes.GeneralRes.DeviceNotReadyForFirmwareUpdate_IsUploading;
                    return false;
                }
                else
                {
                    errorMessage = string.Empty;
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        public void SetConnectionPath(string path)
        {

        }

        /// <summary>
        /// Returns false at the first missing dependency and leaves the id properties unchanged,
        /// which on a new instance means all zero. The ids and the download flag are written only
        /// after every lookup has succeeded.
        /// </summary>
        public bool Init(bool ignoreDownload = false)
        {
            IDeviceProfileManager dProfileMgr = GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceProfileManager)) as IDeviceProfileManager;
            if (dProfileMgr == null)
            {
                return false;
            }

            if ((null == DataMgr) || (null == DataMgr.ActiveDeviceMetaData))
            {
                return false;
            }

            IDeviceProfile dProfile = dProfileMgr.GetDeviceProfile(DataMgr.ActiveDeviceMetaData.CatalogId);
            if (null == dProfile)
            {
                return false;
            }

            VendorId = dProfile.VendorID;
            ProductType = dProfile.ProductType;
            ProductCode = dProfile.ProductCode;
            IgnoreDownload = ignoreDownload;
            return true;
        }

        /// <summary>
        /// Every path is accepted, with an empty error message.
        /// </summary>
        public bool VerifyConnectionPathValid(string path, out string errorMessage)
        {
            errorMessage = string.Empty;
            return true;
        }

        #endregion
    }
}
