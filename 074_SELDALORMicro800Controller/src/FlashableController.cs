/*
 * Checks whether a device can take a firmware update, and prepares a copy of the firmware files
 * for a reset flash. ReadyForFlash opens a connection from the device browser, reads the identity
 * state and then the port object with blocking GetAttributeAll requests, and turns the results
 * into a yes/no answer plus a message. GetResetFirmwareFolderPath copies the ControlFlash files
 * for this vendor, type and code into a new temp folder and rewrites the UpdateReset line in each
 * .nvs file. That folder path is kept in a field, so OnResetFlashingOperationDone must come after
 * GetResetFirmwareFolderPath if the copy is to be deleted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using SELDALOR.Logger;
using SELDALOR.CatalogPackage;
using SELDALOR.ControlFlash;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using LORLEVEX.Comm;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities;

namespace SELDALOR.Micro800Controller
{
    public partial class FlashableController : IFactoryResettableDevice, IFlashableDevice
    {
        /// <summary>
        /// Time out period for CIP connections (in millesecs).
        /// </summary>
        private const int CIPTimeout = 60000;

        /// <summary>
        /// Value written into the UpdateReset line of every .nvs file in the reset copy.
        /// </summary>
        private const int _updateResetValue = 2;

        /// <summary>
        /// Matched case-insensitively when searching .nvs lines, and written back in this exact
        /// casing.
        /// </summary>
        private const string _updateResetText = "UpdateReset";

        /// <summary>
        /// CIP response codes
        /// </summary>
        internal enum CIPResponse
        {
            /// <summary>
            /// Success response.
            /// </summary>
            Success,
            /// <summary>
            /// Failure response.
            /// </summary>
            Failure,
            /// <summary>
            /// Time out response.
            /// </summary>
            Timeout
        }
        private static CCWLogger _logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set by each CopyAndUpdateNsvFilesForReset call and read by OnResetFlashingOperationDone;
        /// a second call replaces it, so only the newest temp folder gets deleted.
        /// </summary>
        private string _tempFirmwareFolderPath;

        public FlashableController(ushort vendorId, ushort productCode, ushort productType)
        {
            VendorId = vendorId;
            ProductCode = productCode;
            ProductType = productType;
        }

        /// <summary>
        /// Converts a byte array to its string representation
        /// </summary>
        /// <param name="ba">byte array</param>
        /// <returns>String representation of the given byte array</returns>
        public static string ByteArrayToString(byte[] ba)
        {
            // Each byte yields two lowercase hex digits, so {0x0A, 0xFF} gives "0aff"; a null
            // array throws here.
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
            {
                hex.AppendFormat("{0:x2}", b);
            }
            return hex.ToString();
        }

        /// <summary>
        /// Checks if the device is in a state to be flashed.
        /// </summary>
        /// <param name="path">Path to ethernet network.</param>
        /// <param name="errorMessage">Error message.</param>
        /// <returns>True if the device is ready for flashing, false otherwise.</returns>
        public bool ReadyForFlash(string path, out string errorMessage)
        {
            errorMessage = string.Empty;

            // Null when no device browser is available, which is reported as a missing browser
            // rather than a connection failure.
            CommConnection connection = GetCommDriver();

            if (connection == null)
            {
                errorMessage = PresentationAndUIRes.UnableToFindRsLinxBrowser;
                return false;
            }

            Result openResult = connection.Open(path);
            try
            {
                // A failed Open does not skip disposal; the finally block still releases the
                // connection.
                if (openResult.IsSuccess())
                {
                    IdentityObject.eState state;
                    CIPResponse iR = ReadControllerIdentity(connection, out state);

                    // The identity read must succeed first, because the state checked below comes
                    // from it.
                    if (iR == CIPResponse.Failure || iR == CIPResponse.Timeout)
                    {
                        errorMessage = PresentationAndUIRes.DeviceNotReadyForFirmwareUpdateConnectionFailed;
                        return false;
                    }

                    iR = ReadControllerPortObject(connection);
                    // Only a timeout on the port read blocks flashing; a failed read returns true
                    // without looking at the state.
                    if (iR == CIPResponse.Timeout)
                    {
                        errorMessage = PresentationAndUIRes.DeviceNotReadyForFirmwareUpdateConnectionFailed;
                        return false;
                    }
                    else if (iR == CIPResponse.Failure)
                    {
                        return true;
                    }
                    else if (state == IdentityObject.eState.Standby || state == IdentityObject.eState.Device_Self_Testing)
                    {
                        // Standby and self-testing are the only states that allow flashing when
                        // the port read succeeds.
                        return true;
                    }
                    else if (state == IdentityObject.eState.Operational)
                    {
                        // Operational gets its own message; any other state falls through to the
                        // unknown-state message.
                        errorMessage = PresentationAndUIRes.DeviceNotReadyForFirmwareUpdateNotProgramMode;
                        return false;
                    }
                    else
                    {
                        errorMessage = PresentationAndUIRes.DeviceNotReadyForFirmwareUpdateUnknownState;
                        return false;
                    }
                }
                else
                {
                    errorMessage = PresentationAndUIRes.DeviceNotReadyForFirmwareUpdateConnectionFailed;
                    return false;
                }
            }
            finally
            {
                // Runs on every return path above, so each call disposes the connection it
                // created.
                if (connection != null)
                {
                    connection.Dispose();
                }
            }
        }

        /// <summary>
        /// Gets the comm driver.
        /// </summary>
        /// <returns></returns>
        private CommConnection GetCommDriver()
        {
            CommBrowser commBrowser = DeviceBrowserUtil.GetDeviceBrowser();
            if (commBrowser == null)
            {
                return null;
            }

            return commBrowser.CreateComm();
        }

        /// <summary>
        /// Reads the controller port object.
        /// </summary>
        /// <param name="commDriver">Comm driver.</param>
        /// <returns></returns>
        private CIPResponse ReadControllerPortObject(CommConnection commDriver)
        {

            OnlineResponseMessage response = null;
            using (AutoResetEvent commsComplete = new AutoResetEvent(false))
            {
                // The callback runs when the reply arrives; it stores the response and signals the
                // event that unblocks the wait below.
                commDriver.SendMessage(
                    PortObjectGetAttributeAllMessage(), 0x123456, (messageReponse) =>
                    {
                        response = messageReponse;
                        commsComplete.Set();
                    });


                // Waits up to CIPTimeout (60000 ms), much longer than the 15000 set on the message
                // itself.
                if (commsComplete.WaitOne(FlashableController.CIPTimeout))
                {
                    return response.Result.IsSuccess() ? CIPResponse.Success : CIPResponse.Failure;
                }
                else
                {
                    // On timeout the response is never read, so an unset response never reaches
                    // the success check.
                    commsComplete.Close();
                }
            }

            return CIPResponse.Timeout;
        }

        /// <summary>
        /// Reads the state of the controller from CIP's response.
        /// </summary>
        /// <param name="data">Data.</param>
        /// <returns>State of the controller.</returns>
        private IdentityObject.eState ReadControllerStateFromCIPResponse(byte[] data)
        {
            IdentityObject.eState state = default(IdentityObject.eState);
            // The device name length sits at byte 14 and the name starts at byte 15, with the
            // state byte after it.
            const int DataOffset = 15;
            int payloadLength = data.Length;
            int readPos = 0 + DataOffset;

            Debug.Assert(payloadLength >= DataOffset, "The payloadLength should have sufficient number of bytes to parse the identity object. Verify that the response for GetAttributeAll command is success.");
            Debug.Assert(data.Length > (DataOffset + 1), "The data length is expected to be 16, where the first 15 bytes contain the identity info and the last byte contains the status.");

            // For example, a name length of 10 moves readPos to 25, so the state is data[25] and
            // is read only if data has more than 25 bytes.
            ushort deviceNameSize = data[14];
            readPos += deviceNameSize;

            // If the data ends before the name does, the state stays at the default enum value.
            if (payloadLength >= readPos)
            {
                byte[] deviceNameArray = new byte[deviceNameSize];
                for (int i = 0; i < deviceNameSize; i++)
                {
                    deviceNameArray[i] = data[15 + i];
                }

                if (payloadLength > readPos)
                {
                    state = (IdentityObject.eState)data[readPos];
                }
            }

            return state;
        }

        /// <summary>
        /// Creates GetAttributeAll message to read controller's identity.
        /// </summary>
        /// <returns>Message to read the controller's identity.</returns>
        private CipMessage IdentityObjectGetAttributeAllMessage()
        {
            CipMessage message = new CipMessage();
            message.IOI = CipMessage.CreateIoi(1U, 1U, true);
            message.ServiceNumber = 0x01; // GetAttributeAll service code
            message.ServiceData = new byte[0];
            // Request timeout given to the driver; the caller's wait in ReadControllerPortObject
            // is separate.
            message.Timeout = 15000U;

            return message;
        }

        /// <summary>
        /// Creates GetAttributeAll message to read port object.
        /// </summary>
        /// <returns>Message to read port object.</returns>
        private CipMessage PortObjectGetAttributeAllMessage()
        {
            CipMessage message = new CipMessage();
            message.IOI = CipMessage.CreateIoi(0xF4U, 1U, true);

            message.ServiceNumber = 0x01; // GetAttributeAll service code
            message.ServiceData = new byte[0];
            message.Timeout = 15000U;

            return message;
        }

        public void SetConnectionPath(string path)
        {
            // Changes the selected path on the shared controller instance, not on this object.
            ConnectedController.Instance.SetSelectedPath(path);
        }

        #region IFactoryResettableDevice interface implementation

        /// <summary>
        /// Gets or sets the Product Code.
        /// </summary>
        /// <value>Product Code.</value>
        public ushort ProductCode { get; set; }

        /// <summary>
        /// Gets or sets the Product Type.
        /// </summary>
        /// <value>Product Type.</value>
        public ushort ProductType { get; set; }

        /// <summary>
        /// Gets or sets the Vendor ID.
        /// </summary>
        /// <value>Vendor ID.</value>
        public ushort VendorId { get; set; }
 

        /// <summary>
        /// Gets the minimum major of the firmare version require for reset firmware.
        /// </summary>
        /// <value>Minimum firmware version.</value>
        public Version MinimumResetFirmwareVersion
        {
            get
            {
                // A new Version is built on each read, with the major taken from the constant and
                // the minor fixed at 0.
                return new Version(PPICDConstants.R10_MAJORVERSION, 0);
            }
        }

        public string GetResetFirmwareFolderPath()
        {
            // Each call makes a new temp copy and throws if the ControlFlash folder, the device
            // folder or any .nvs file is missing.
            return CopyAndUpdateNsvFilesForReset();
        }

        /// <summary>
        /// Updates the nsvfiles for reset.
        /// </summary>
        /// <returns>path of the temporary directory.</returns>
        private string CopyAndUpdateNsvFilesForReset()
        {
            //get the working directory of ControlFlash.            
            string controlFlashLocation = Path.GetDirectoryName(((IControlFlashPathProvider)new ControlFlashPathProvider()).ControlFlashExecutablePath);
            // A null or empty directory from the ControlFlash executable path is treated as a
            // missing install.
            if (string.IsNullOrEmpty(controlFlashLocation))
            {
                throw new DirectoryNotFoundException("ControlFLASH directory is missing.");
            }

            //Build the path from the location of ControlFlash
            string nsvPath = Path.Combine(
                controlFlashLocation,
                VendorId.ToString("D4"),
                ProductType.ToString("X4"),
                ProductCode.ToString("X4"));

            // The folder name comes from VendorId as four decimal digits, then ProductType and
            // ProductCode as four uppercase hex digits, so vendor 1, type 14 and code 90 give
            // 0001\000E\005A.
            if (!Directory.Exists(nsvPath))
            {
                throw new DirectoryNotFoundException("Invalid path.");
            }

            // A random name keeps separate reset preparations from sharing a folder; any existing
            // folder with that name is removed first.
            _tempFirmwareFolderPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            if (Directory.Exists(_tempFirmwareFolderPath))
            {
                Directory.Delete(_tempFirmwareFolderPath, true);
            }

            Directory.CreateDirectory(_tempFirmwareFolderPath);

            DirectoryInfo dirInfo = new DirectoryInfo(nsvPath);

            // Only files directly in the device folder are copied, with no subfolders.
            foreach (FileInfo file in dirInfo.GetFiles())
            {
                file.CopyTo(Path.Combine(_tempFirmwareFolderPath, file.Name));
            }

            var files = new DirectoryInfo(_tempFirmwareFolderPath).GetFiles("*.nvs", SearchOption.AllDirectories);
            // The check runs after copying, so when it throws the temp folder is left behind.
            if (!files.Any())
            {
                throw new Exception("No Nvs files found in directory.");
            }

            foreach (var file in files)
            {
                // Each .nvs file in the copy is rewritten in place; the files in the ControlFlash
                // folder are not changed.
                UpdateNvsFileToReset(file.FullName);
            }

            return _tempFirmwareFolderPath;
        }

        /// <summary>
        /// Updates the updatereset variable in the NVS file.
        /// </summary>
        /// <param name="fileName">Nvs file.</param>
        private void UpdateNvsFileToReset(string fileName)
        {
            var lines = File.ReadAllLines(fileName).ToList();
            // An empty file counts as invalid firmware and stops the whole preparation.
            if (!lines.Any())
            {
                throw new InvalidDataException("Invalid firmware file.");
            }

            // The search runs from the end, so only the last line containing UpdateReset is
            // replaced.
            for (int i = lines.Count() - 1; i >= 0; i--)
            {
                if (lines[i].ToLower().Contains(_updateResetText.ToLower()))
                {
                    // The whole matched line is replaced, including any text around the key; if no
                    // line matches, the file is written back unchanged.
                    lines[i] = $"{_updateResetText} = {_updateResetValue}";
                    break;
                }
            }

            File.WriteAllLines(fileName, lines);
        }

        public void OnResetFlashingOperationDone()
        {
            try
            {
                // Does nothing when no reset folder was prepared or the folder is already gone.
                if (!string.IsNullOrEmpty(_tempFirmwareFolderPath) && Directory.Exists(_tempFirmwareFolderPath))
                {
                    System.IO.Directory.Delete(_tempFirmwareFolderPath, true);
                }
            }
            catch (Exception ex)
            {
                // Delete errors are logged and not rethrown, so cleanup never fails the flash; the
                // field keeps its path after deletion.
                _logger.Error("Unable to delete the folder after flashing is done. " + ex.StackTrace);
            }
        }

        #endregion
    }
}
