/*
 * Lets the user browse for a device through a communications browser and reads the device's
 * product name and major version with CIP requests. The browser is chosen from the available list
 * by matching the current edition setting. BrowseAndGetDeviceDetails shows the browser and posts
 * the chosen connection to a handler through the invoker captured at class initialization. The
 * default handler, GetOnlineDeviceDetails, tries one Get Attribute All request and falls back to
 * two Get Attribute Single requests. It then decodes the reply bytes, stores the results in
 * ProductName and MajorVersion and raises OnResponseReceived.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using SELDALOR.Logger;
using SELDALOR.ShellInterop;
using LORLEVEX.Comm;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace SELDALOR.CatalogPackage
{
    public static class DeviceBrowserUtil
    {
        #region Class variable decalarations

        /// <summary>
        /// Receives the decoded product name, the major version and the connection path, or an
        /// empty path when no identity data could be read.
        /// </summary>
        public delegate void ResponseReceivedEventHandler(string productName, int majorVersion, string connectionPath);

        private static readonly CCWLogger Logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Resolved when the class is first used and again on each browse; null when no browser
        /// matches the current edition.
        /// </summary>
        private static CommBrowser deviceBrowser = GetRsLinxBrowser();
        /// <summary>
        /// Captured once at type initialization; browse callbacks are passed to it with
        /// BeginThreadInvoke instead of running the handler directly.
        /// </summary>
        private static IThreadInvoker mainInvoker = ThreadInvoker.Current;
        /// <summary>
        /// Get Attribute All replies of this many bytes or fewer count as too short, since the
        /// name's length byte is read at index 14.
        /// </summary>
        private const ushort ConstGetAttributeAllDataLength = 15;

        #endregion Class variable decalarations

        #region Public Methods

        public static event ResponseReceivedEventHandler OnResponseReceived;
        /// <summary>
        /// Set by GetOnlineDeviceDetails and reset to empty and 0 before each device query.
        /// </summary>
        internal static string ProductName { get; set; }
        internal static int MajorVersion { get; set; }

        /// <summary>
        /// Browse and replace location path
        /// </summary>
        /// <param name="parentWindow">parentwindow</param>
        /// <param name="responseHandler">response handler</param>
        public static void BrowseAndGetDeviceDetails(IWin32Window parentWindow, Action<Response<CommConnection>> responseHandler = null)
        {
            // Looked up again on every call, so a change of edition setting takes effect on the
            // next browse.
            deviceBrowser = GetRsLinxBrowser();
            if (deviceBrowser == null)
            {
                Logger.ErrorFormat("Unable to get RSLinx Browser. Reason: {0}", "no browser matches the current edition");
                return;
            }
            // Without a caller-supplied handler, the reply goes to GetOnlineDeviceDetails, which
            // raises OnResponseReceived.
            var handler = (responseHandler ?? new Action<Response<CommConnection>>(GetOnlineDeviceDetails));

            // An empty dependency dictionary is passed, and the connection response is queued to
            // the handler through BeginThreadInvoke rather than handled inside the callback.
            deviceBrowser.BrowseAndConnect(null, parentWindow, new Dictionary<string, BrowserItemDependency>(),
                                           (response => mainInvoker.BeginThreadInvoke(handler, response)));
        }

        public static CommBrowser GetDeviceBrowser()
        {
            // Unlike BrowseAndGetDeviceDetails, this logs any exception from the lookup and turns
            // it into a null result.
            try
            {
                return GetRsLinxBrowser();
            }
            catch (Exception exRSLinxMessage)
            {
                Logger.ErrorFormat("Unable to get RSLinx Browser. Reason: {0}", exRSLinxMessage.Message);
                return null;
            }

        }

        #endregion Public Methods

        #region Private Methods

        private static CommBrowser GetRsLinxBrowser()
        {
            ReadOnlyCollection<CommBrowser> browserList = CommBrowser.GetBrowserList();
            var edition = PreferencesRSLinxEdition.GetCurrentRSLinxEdition();
            // The first browser whose ToString text equals the type name for the current edition
            // wins; an edition matching neither check yields null.
            foreach (CommBrowser browser in browserList)
            {
                if (browser.ToString() == "LORLEVEX.Comm.RSLinxEnterprise.RSLECommBrowser" && edition == RSLinxEdition.Enterprise)
                    return browser;
                if (browser.ToString() == "LORLEVEX.Comm.RSLinx.RSLinxCommBrowser" && edition == RSLinxEdition.RSLC)
                    return browser;
            }
            return null;
        }

        private static void GetOnlineDeviceDetails(Response<CommConnection> response)
        {
            // With no subscriber there is nobody to report to, so no request is sent to the
            // device.
            if (OnResponseReceived == null)
            {
                return;
            }

            // A cancelled browse ends here without raising the event. A null response skips this
            // check, every request then returns null, and the empty fallback fires.
            if (response != null && response.Result.IsCancel())
                return;

            ProductName = string.Empty;
            MajorVersion = 0;

            var resp = RequestIdentityObject(response);
            // One Get Attribute All reply carries both values, so the two Get Attribute Single
            // requests are sent only when it fails or returns nothing.
            var obtainedVersionFromCipGetAttributeAll = resp != null && resp.Result.IsSuccess();
            var obtainedVersionFromCipGetAttributeSingle = false;

            if (obtainedVersionFromCipGetAttributeAll)
            {
                ProductName = GetProductNameFromCIPResponse(resp, true);
                MajorVersion = GetMajorVersionFromCIPResponse(resp, true);
            }
            else
            {
                var productNameSingle = RequestIdentityObjectProductName(response);
                var majorVersionSingle = RequestIdentityObjectMajorVersion(response);
                // Both single requests must succeed; if either fails, neither value is used.
                obtainedVersionFromCipGetAttributeSingle = productNameSingle != null && productNameSingle.Result.IsSuccess() && majorVersionSingle != null && majorVersionSingle.Result.IsSuccess();
                if (obtainedVersionFromCipGetAttributeSingle)
                {
                    ProductName = GetProductNameFromCIPResponse(productNameSingle, false);
                    MajorVersion = GetMajorVersionFromCIPResponse(majorVersionSingle, false);
                }
            }

            if (obtainedVersionFromCipGetAttributeAll || obtainedVersionFromCipGetAttributeSingle)
            {
                // A successful reply with no readable name, such as a Get Attribute All reply of
                // 15 bytes or fewer, is dropped without raising the event.
                if (ProductName == string.Empty)
                    return; // do nothing

                if (response != null)
                {
                    OnResponseReceived(ProductName, MajorVersion, response.Data.ConnectionPath);
                }
            }
            else // fallback, no version
            {
                // When no request succeeded, subscribers are still notified, with an empty name,
                // version 0 and an empty path.
                OnResponseReceived(ProductName, MajorVersion, string.Empty);
            }
        }

        private static string GetProductNameFromCIPResponse(OnlineResponseMessage message, bool getAttributeAll)
        {
            // In a Get Attribute All reply the name is a length byte at index 14 followed by that
            // many bytes. In a Get Attribute Single reply the length byte is at index 0. Example:
            // Data[14] = 3 copies Data[15] through Data[17].
            if (getAttributeAll && message.Data.Length <= ConstGetAttributeAllDataLength)
            {
                return string.Empty;
            }
            var startIndx = getAttributeAll ? 14 : 0;
            var productNameLength = message.Data[startIndx];
            var productNameArray = new byte[productNameLength];
            Array.Copy(message.Data, startIndx + 1, productNameArray, 0, productNameLength);
            return GetProductNameFromArray(productNameArray);
        }

        private static int GetMajorVersionFromCIPResponse(OnlineResponseMessage message, bool getAttributeAll)
        {
            if (getAttributeAll && message.Data.Length <= ConstGetAttributeAllDataLength)
            {
                return -1;
            }
            // The major version is the byte at index 6 of a Get Attribute All reply or the first
            // byte of a Get Attribute Single reply. A short Get Attribute All reply yields -1.
            var startIndx = getAttributeAll ? 6 : 0;
            return message.Data[startIndx];
        }

        /// <summary>
        /// Get the product name more accurately, after reading from the
        /// device directly. In CIP the ProductName is a "Shortstring"
        /// which means it has a length at the Start, and a collection of characters
        /// stored as bytes. Therefore, only <i>first</i> n characters are taken,
        /// where <i>n</i> is the length.
        /// </summary>
        /// <param name="productNameArray"> </param>
        /// <returns>Name</returns>
        private static string GetProductNameFromArray(byte[] productNameArray)
        {
            var sb = new StringBuilder();
            // Null or empty input yields an empty string.
            if (productNameArray != null && productNameArray.Length > 0)
            {
                int i = productNameArray.Length;
                // Trailing zero bytes are trimmed before ASCII decoding. For the bytes 0x41, 0x42,
                // 0, 0 the count drops from 4 to 2 and the result is "AB".
                while (i > 0 && productNameArray[i - 1] == 0)
                    --i;

                sb.Append(new ASCIIEncoding().GetString(productNameArray, 0, i));
            }

            return sb.ToString();
        }

        private static OnlineResponseMessage RequestIdentityObjectProductName(Response<CommConnection> comm)
        {
            try
            {
                // A missing connection returns null before the wait cursor is set, so that path
                // needs no cursor reset.
                if (comm == null || comm.Data == null)
                    return null;
                // The wait cursor covers the blocking SendSynchronous call and is restored on both
                // the success path and the exception path.
                Cursor.Current = Cursors.WaitCursor;

                var message = new CipMessage
                {
                    ServiceNumber = (byte)CipMessage.Services.GetAttributeSingle, // Get Attribute Single
                    IOI = CipMessage.CreateIoi(1, 1, 7, true)
                };

                // Any exception from the send is swallowed and reported as null, which the caller
                // treats as a failed request.
                var response = comm.Data.SendSynchronous(message);
                Cursor.Current = Cursors.Default;
                return response;
            }
            catch (Exception)
            {
                Cursor.Current = Cursors.Default;
                return null;
            }
        }

        private static OnlineResponseMessage RequestIdentityObjectMajorVersion(Response<CommConnection> comm)
        {
            try
            {
                if (comm == null || comm.Data == null)
                    return null;
                Cursor.Current = Cursors.WaitCursor;

                // Same pattern as RequestIdentityObjectProductName, differing only in the
                // attribute number passed to CreateIoi.
                var message = new CipMessage
                {
                    ServiceNumber = (byte)CipMessage.Services.GetAttributeSingle, // Get Attribute Single
                    IOI = CipMessage.CreateIoi(1, 1, 4, true)
                };

                var response = comm.Data.SendSynchronous(message);
                Cursor.Current = Cursors.Default;
                return response;
            }
            catch (Exception)
            {
                Cursor.Current = Cursors.Default;
                return null;
            }
        }

        private static OnlineResponseMessage RequestIdentityObject(Response<CommConnection> comm)
        {
            try
            {
                if (comm == null || comm.Data == null)
                    return null;
    
                Cursor.Current = Cursors.WaitCursor;

                // Get Attribute All without an attribute number requests the whole object in one
                // reply, which the two CIP response parsers slice at fixed offsets.
                var message = new CipMessage
                {
                    ServiceNumber = (byte)CipMessage.Services.GetAttributeAll, // Get Attribute All
                    IOI = CipMessage.CreateIoi(1, 1, true)
                };

                var response = comm.Data.SendSynchronous(message);
                Cursor.Current = Cursors.Default;
                return response;
            }
            catch (Exception)
            {
                Cursor.Current = Cursors.Default;
                return null;
            }
        }

        #endregion Private Methods
    }
}
