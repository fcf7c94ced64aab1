/*
 * Adapts the ControlFlash wrapper to Micro800 controllers by reading the controller's boot version
 * before any flash objects are built, then using it with the product name to decide which flash
 * scripts are offered and whether an upgrade may go ahead. PopulateControlFlashObjects has to run
 * first: it stores the connection path and fills the boot-version fields that IsOldSeries,
 * IsAllowUpgrade and GetCatalogName read later. The boot version comes from two unconnected
 * requests to the same system-status object, and the catalog name comes from a separate
 * identity-object request. Each query opens its own connection and closes it in a finally block.
 */
using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Micro800CommunicationWrapper;
using SELDALOR.ControlFlash;
using SELDALOR.Micro800.Globalization;
using SELDALOR.UI.Framework;
using LORLEVEX.Comm;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using TorvaZa.ConnectedComponentsWorkbench;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace Micro800ControlFlashWrapper
{
    public class Micro800ControlFlash : ControlFlashWrapper
    {
        /// <summary>
        /// Revision threshold used when comparing a target firmware revision or series. Values of
        /// 11 or higher take the 4K checks; for example, 10 falls below it.
        /// </summary>
        private const int Min4KFirmwareVersion = 11;
        /// <summary>
        /// An 820 controller counts as new series only when its boot major version is 7 or higher.
        /// </summary>
        private const int MinNewSeriesBootVersionFor820 = 7;
        private const int MinNewSeriesBootVersionFor830850 = 4;
        private const string SuffixOf1KnvsFileName = "_1K.nvs";

        /// <summary>
        /// Boot major version as text. It holds MinBootVersion ("0") when the controller's status
        /// query fails, which makes 820, 830 and 850 controllers count as old series.
        /// </summary>
        private string bootMajorVersion;

        /// <summary>
        /// Boot minor version. It is set only when the upload response carries data and is not
        /// reset when a request fails.
        /// </summary>
        private int bootMinorVersionValue;
        /// <summary>
        /// Numeric boot major version. It is cached as a side effect of GetBootMajorVersion and
        /// used to look up the series value.
        /// </summary>
        private int bootMajorVersionValue;
        private string currentConnectionPath;

        const string MinBootVersion = "0";
        const byte InitUploadServiceCode = 0x4B;
        const byte UploadFileServiceCode = 0x4F;

        const uint SystemStatusClassCode = 0x037;
        const uint SystemStatusInstanceId = 0x141;
        /// <summary>
        /// Single-byte payload sent with the initiate-upload request; UploadTransferDefaultData is
        /// the payload for the transfer request.
        /// </summary>
        const byte InitUploadDefaultData = 0x80;
        const byte UploadTransferDefaultData = 0x00;
        /// <summary>
        /// Status data shorter than 6 bytes cannot hold both 16-bit fields at offsets 2 and 4.
        /// </summary>
        const int MinSystemStatusRespondDataSize = 6;
        const int MajorBootVersionIndex = 2;
        const int MinorBootVersionIndex = 4;
        const int MinIdentityOjectLength = 15;
        /// <summary>
        /// In the identity response, the byte at offset 14 gives the product-name length, and the
        /// name text starts at offset 15.
        /// </summary>
        const int ProductNameIndexInData = 14;

        public Micro800ControlFlash(IFlashableDevice device) : base(device)
        {
        }

        private bool IsOldSeries
        {
            get
            {
                // An 810 controller is old series whatever its boot version; any product other
                // than 810, 820, 830 or 850 is never old series.
                if (SuperTDB.IsMicro810Controller(ProductNameFromDevice))
                {
                    return true;
                }
                if (SuperTDB.IsMicro820Controller(ProductNameFromDevice))
                {
                    // Example: boot "5" is below 7, so an 820 with that boot version is old
                    // series.
                    return Utility.DoubleParse(bootMajorVersion) < MinNewSeriesBootVersionFor820 ? true : false;
                }

                return (SuperTDB.IsMicro830Controller(ProductNameFromDevice) || SuperTDB.IsMicro850Controller(ProductNameFromDevice)) && Utility.DoubleParse(bootMajorVersion) < MinNewSeriesBootVersionFor830850;
            }
        }

        /// <summary>
        ///     Show warning message box when 2080 controller ---> series A/series B 
        /// </summary>
        public override bool IsAllowUpgrade(bool isResetFirmwareMode, string targetFirmwareRevision)
        {
            // Reset mode skips every revision and series check.
            if (isResetFirmwareMode)
            {
                return true;
            }
            string newRevision = GetDialogNewRevision(targetFirmwareRevision);
            if (string.IsNullOrWhiteSpace(newRevision))
            {
                return false;
            }
            // An old-series device may move to a target below 11 silently; a target of 11 or more
            // needs the user to answer Yes to a warning.
            if (IsOldSeries)
            {
                // Series A--> Series A not show message box
                if (Utility.DoubleParse(newRevision) < Min4KFirmwareVersion)
                {
                    return true;
                }
                string catalogNameWithRevision = GetProductNameWithRevision();
                if (CCWMessageBox.Show(string.Format(PresentationAndUIRes.UpgradeWillNotChangeSignMessage, catalogNameWithRevision),
                    PresentationAndUIRes.UpgradeDowngradeFirmwareCaption,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return false;
                }
            }
            else
            {
                // A new-series device whose electronic-key major revision is already 11 or more
                // cannot go below 11. For example, key 12 with target 10 shows an error and
                // refuses.
                if (Utility.DoubleParse(newRevision) < Min4KFirmwareVersion &&
                    Utility.DoubleParse(ElectronicKeyMajorRevision.ToString()) >= Min4KFirmwareVersion)
                {
                    string catalogNameWithRevision = GetProductNameWithRevision();
                    string bootVersionDotted = GetBootRevision();
                    CCWMessageBox.Show(string.Format(PresentationAndUIRes.FirmwareSignNotSupportedMessage, catalogNameWithRevision, bootVersionDotted),
                        PresentationAndUIRes.UpgradeDowngradeFirmwareCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        ///     Override this method, get boot version
        /// </summary>
        /// <see cref="ControlFlashWrapper"/>
        public override void PopulateControlFlashObjects(string connectionPath, bool isFactoryResetMode)
        {
            currentConnectionPath = connectionPath;

            // With an empty path GetBootVersion returns false, so the base objects are never
            // populated. A failed connection throws instead of returning.
            if (!GetBootVersion(connectionPath))
            {
                return;
            }
            base.PopulateControlFlashObjects(connectionPath, isFactoryResetMode);
        }

        /// <summary>
        ///     This function check one script should show.
        /// </summary>
        public override bool IsScriptNeedFiltered(CONTROLFLASHLib.INVSScript5 script)
        {
            if (script == null || string.IsNullOrWhiteSpace(script.ScriptFileName) || string.IsNullOrWhiteSpace(script.CatalogRevision))
            {
                return true;
            }
            string controllerRevision;
            string series;
            string catalogName;
            // Arguments bind by position. The local series receives the DialogNewRevision text
            // before any slash, and controllerRevision receives the text after the slash.
            if (!GetControllerFlashInfoByNvs(script, out catalogName, out series, out controllerRevision))
            {
                return true;
            }
            // Old series hides scripts at 11 or above unless they are _1K.nvs files or the pair
            // maps to 1K signing. New series hides _1K.nvs scripts at 11 or above that map to 1K
            // signing.
            if (IsOldSeries)
            {
                if (Utility.DoubleParse(series) >= Min4KFirmwareVersion
                    && !script.ScriptFileName.EndsWith(SuffixOf1KnvsFileName, StringComparison.OrdinalIgnoreCase)
                    && !Is1KSignedPerControllerType(catalogName, controllerRevision))
                {
                    return true;
                }
            }
            else
            {
                if (Utility.DoubleParse(series) >= Min4KFirmwareVersion
                    && script.ScriptFileName.EndsWith(SuffixOf1KnvsFileName, StringComparison.OrdinalIgnoreCase)
                    && Is1KSignedPerControllerType(catalogName, controllerRevision))
                {
                    return true;
                }
            }
            return false;
        }

        private bool GetControllerFlashInfoByNvs(CONTROLFLASHLib.INVSScript5 script, out string catalogName, out string dialogNewRevision, out string series)
        {
            series = null;
            catalogName = null;
            dialogNewRevision = null;
            if (script == null)
            {
                return false;
            }
            catalogName = script.CatalogRevision;
            dialogNewRevision = script.DialogNewRevision;
            // Splits at the first slash and trims both sides; for example "ABC / 12" gives catalog
            // "ABC" and series "12". If both strings contain a slash, the value taken from
            // DialogNewRevision overwrites series.
            if (catalogName.Contains("/"))
            {
                int charIndex = catalogName.IndexOf("/", StringComparison.OrdinalIgnoreCase);
                series = catalogName.Substring(charIndex + 1).Trim();
                catalogName = catalogName.Substring(0, charIndex).Trim();
            }
            if (dialogNewRevision.Contains("/"))
            {
                int charIndex = dialogNewRevision.IndexOf("/", StringComparison.OrdinalIgnoreCase);
                series = dialogNewRevision.Substring(charIndex + 1).Trim();
                dialogNewRevision = dialogNewRevision.Substring(0, charIndex).Trim();
            }
            return true;
        }

        private bool Is1KSignedPerControllerType(string catalogNameNoSeries, string seriesValue)
        {
            // Missing data counts as 1K-signed. Old-series filtering then keeps such a script,
            // while new-series filtering hides it if it is a _1K.nvs file.
            if (string.IsNullOrWhiteSpace(seriesValue) || string.IsNullOrWhiteSpace(catalogNameNoSeries))
            {
                return true;
            }
            return SignMapping.Is1KSign(ControllerType.GetControllerType(catalogNameNoSeries), seriesValue);
        }

        private string GetProductNameWithRevision()
        {
            // Queries the controller again over the stored connection path, rather than using a
            // cached name.
            string catalogName = GetCatalogName();
            if (string.IsNullOrWhiteSpace(catalogName))
            {
                return string.Empty;
            }
            // The series value is looked up from the cached numeric boot major version, giving
            // "catalog/series" when one is found.
            string catalogNameWithRevision = ControllerSeries.GetSeriesValue(catalogName, bootMajorVersionValue);
            if (!string.IsNullOrWhiteSpace(catalogNameWithRevision))
            {
                return string.Format("{0}/{1}", catalogName, catalogNameWithRevision);
            }
            return catalogName;
        }

        private string GetBootRevision()
        {
            if (string.IsNullOrWhiteSpace(bootMajorVersion))
            {
                return string.Empty;
            }
            // The minor version is padded to three digits, so boot 5 with minor 7 prints "5.007"
            // and with minor 142 prints "5.142".
            return string.Format("{0}.{1:D3}", bootMajorVersion, bootMinorVersionValue);
        }

        /// <returns>succeed: true; failed: throw exception or return false</returns>
        /// <exception cref="ConnectToControllerFailedException"/>
        private bool GetBootVersion(string connectionPath)
        {
            if (string.IsNullOrWhiteSpace(connectionPath))
            {
                return false;
            }
            var commUtility = new CommUtilityProxy(CommunicationMetadata.CommunicationMessageType.UnconnectedMessage);
            try
            {
                if (!commUtility.OpenConnection(connectionPath))
                {
                    // An open failure is turned into an exception here, so the catch below reports
                    // it as ConnectToControllerFailedException.
                    throw new Exception();
                }
                CommConnection conn = commUtility.CurrentCommConnection;
                // The initiate-upload request must succeed before the transfer request is sent. If
                // either fails, the boot version falls back to "0" and the method still returns
                // true.
                if (!commUtility.GetUcmmAllAttribute(conn, InitUploadServiceCode, SystemStatusClassCode, SystemStatusInstanceId, InitiateUploadDataBuffer()).Result.IsSuccess())
                {
                    bootMajorVersion = MinBootVersion;
                    return true;
                }
                var responseMessage = commUtility.GetUcmmAllAttribute(conn, UploadFileServiceCode, SystemStatusClassCode, SystemStatusInstanceId, UploadTransferDataBuffer());
                if (!responseMessage.Result.IsSuccess())
                {
                    bootMajorVersion = MinBootVersion;
                    return true;
                }
                // An empty or missing payload also yields "0". bootMajorVersionValue is left
                // unchanged in that case because only GetBootMajorVersion assigns it.
                bootMajorVersion = (responseMessage.Data == null || responseMessage.Data.Count() == 0)
                    ? MinBootVersion
                    : GetBootMajorVersion((byte[])responseMessage.Data);
                bootMinorVersionValue = (responseMessage.Data == null || responseMessage.Data.Count() == 0)
                    ? 0
                    : GetBootMinorVersion((byte[])responseMessage.Data);
                return true;
            }
            catch
            {
                throw new ConnectToControllerFailedException();
            }
            finally
            {
                // The connection is closed on success, on an early return and on an exception.
                commUtility.CloseConnection();
            }
        }

        private string GetCatalogName()
        {
            if (string.IsNullOrWhiteSpace(currentConnectionPath))
            {
                return string.Empty;
            }
            var commUtility = new CommUtilityProxy(CommunicationMetadata.CommunicationMessageType.UnconnectedMessage);
            try
            {
                // Unlike GetBootVersion, an open failure here yields an empty name rather than an
                // exception.
                if (!commUtility.OpenConnection(currentConnectionPath))
                {
                    return string.Empty;
                }
                CommConnection conn = commUtility.CurrentCommConnection;
                // Service 0x01 on class 1, instance 1 is the CIP Get_Attributes_All request on the
                // Identity object, sent without a request payload.
                var responseMessage = commUtility.GetUcmmAllAttribute(conn, 0x01, 0x001, 0x001, null);
                return !responseMessage.Result.IsSuccess() ? string.Empty : GetProductNameFromCIPResponse(responseMessage);
            }
            catch
            {
                throw new ConnectToControllerFailedException();
            }
            finally
            {
                commUtility.CloseConnection();
            }
        }

        private string GetBootMajorVersion(byte[] responseData)
        {
            if (responseData == null || !responseData.Any() || responseData.Count() < MinSystemStatusRespondDataSize)
            {
                return MinBootVersion;
            }
            // responseData[2] = 5  responseData[3] = 0 Boot version is 5.xxx
            bootMajorVersionValue = BigEndian.SwapUInt16(BitConverter.ToUInt16(responseData, MajorBootVersionIndex));
            return bootMajorVersionValue.ToString();
        }

        private int GetBootMinorVersion(byte[] responseData)
        {
            if (responseData == null || !responseData.Any() || responseData.Count() < MinSystemStatusRespondDataSize)
            {
                return 0;
            }
            // responseData[4] = 142  responseData[5] = 0 Boot version xxx.142
            return BigEndian.SwapUInt16(BitConverter.ToUInt16(responseData, MinorBootVersionIndex));
        }

        private byte[] InitiateUploadDataBuffer()
        {
            return new byte[1] { InitUploadDefaultData };
        }

        private byte[] UploadTransferDataBuffer()
        {
            return new byte[1] { UploadTransferDefaultData };
        }

        private string GetProductNameFromCIPResponse(OnlineResponseMessage message)
        {
            // Requires more than 15 bytes, so the length byte and at least one name byte are
            // present.
            if (message.Data.Length <= MinIdentityOjectLength)
            {
                return string.Empty;
            }
            // The length byte sets how many bytes are copied from offset 15; for example, a length
            // of 10 copies bytes 15 through 24.
            ushort nameLength = message.Data[ProductNameIndexInData];
            byte[] data = new byte[nameLength];

            Array.Copy(message.Data, MinIdentityOjectLength, data, 0, nameLength);
            return GetProductNameFromArray(data);
        }

        private static string GetProductNameFromArray(byte[] productNameArray)
        {
            var productName = new StringBuilder();
            if (productNameArray == null || productNameArray.Length == 0)
            {
                return productName.ToString();
            }
            int index = productNameArray.Length;
            // Strips trailing zero padding before decoding as ASCII; for example, bytes "ABC"
            // followed by two zeros become "ABC".
            while (productNameArray[index - 1] == 0)
            {
                index--;
            }

            productName.Append(new ASCIIEncoding().GetString(productNameArray, 0, index));
            return productName.ToString();
        }
    }
}
