using System;
using System.Collections.Generic;
using System.Globalization;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.DpiExtensions;
using LORLEVEX.Model.DSI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using TranslatorConnector = LORLEVEX.Model.Core.TranslatorConnection;

namespace LORLEVEX.Model.DSI.DeviceInfo
{
    /// <summary>
    /// Defines an object that reads remote sources of DSI device details.
    /// </summary>
    public class DeviceDetailsDpiAdapter : ILongReadable
    {
        /// <summary>
        /// Gets the connection to read through.
        /// </summary>
        public IConnection Connection { get; private set; }

        /// <summary>
        /// Gets the owner of this adapter.
        /// </summary>
        public IStdDriveDeviceDetailsValue Owner { get; private set; }

        /// <summary>
        /// Initializes a new instance of the DeviceDetailsDpiAdapter class with
        /// the specified owner and connection.
        /// </summary>
        /// <param name="owner">The owner of the new adapter.</param>
        /// <param name="connection">A connection to read through.</param>
        public DeviceDetailsDpiAdapter(IStdDriveDeviceDetailsValue owner, IConnection connection)
        {
            this.Owner = owner;
            this.Connection = connection;
        }

        /// <summary>
        /// Reads the device details.
        /// </summary>
        /// <param name="token">The token that defines the task.</param>
        /// <param name="updater">Used to update data in a set.</param>
        public void Read(TaskToken token, UpdatedDataSet updater)
        {
            List<DeviceDetailsInfo> parentInfoList = new List<DeviceDetailsInfo>();
            // The owning module is cast to IDsiModule without a check, so a manager whose owner is
            // not a DSI module throws InvalidCastException here.
            var extensions = ((IDsiModule)this.Owner.Manager.Owner).DpiExtensions;
            byte[] path = this.Owner.Manager.GetMessagePath();
            
            // When the device supports the DPI extensions, one shared reader returns the whole
            // details list; otherwise the manufacturing node and the component nodes are assembled
            // here from separate reads.
            if (extensions.IsSupported)
            {
                List<DeviceDetailsInfo> detailsResult = DPI.DeviceInfo.DeviceDetailsDpiAdapter.GetDeviceDetails(token, this.Connection, path,
                                                                                                      this.Owner.Manager.IsUnicode);
                parentInfoList.AddRange(detailsResult);
            }
            else
            {
                parentInfoList.Add(GetManufacturingDetails(token, path));
                parentInfoList.AddRange(GetDsiComponents(token));
            }

            // Every child gathered above is wrapped in a single root node named after the device
            // description, and stamped with the UTC time of this read.
            string parentName = this.Owner.Manager.DeviceDescription;
            DeviceDetailsInfo parentInfo = new DeviceDetailsInfo(parentName, parentInfoList);
            this.Owner.SetData(this.Owner.GetData(parentInfo, DateTime.UtcNow), updater);
        }

        /// <summary>
        /// Gets a theoretically realistic ratio between the number of messages sent across a network
        /// in a read operation and the number of messages sent in a write operation.
        /// </summary>
        public uint MessageRatio
        {
            get
            {
                // A fixed estimate of eight read messages for each write message; it does not
                // change with how many reads a given device actually needs.
                return 8;
            }
        }

        /// <summary>
        /// Begins reading the device details.
        /// </summary>
        /// <param name="updater">Used to update data from a set.</param>
        /// <param name="userToken">A custom value used by the controller processing the command.</param>
        /// <param name="callback">Called when the read is complete.</param>
        public async void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
        {
            // The check runs before any work starts, so a missing callback fails at once instead
            // of after the read has finished.
            if (callback.IsNull())
            {
                throw new ArgumentNullException("callback");
            }

            // The token lives only for this one read and is disposed after the callback returns,
            // so the callback must not keep it.
            using (TaskToken token = new TaskToken())
            {
                // Passing false to AsResult is meant to turn a failure of Read into a Result, so
                // the caller learns of it through the callback. Because the method is async void,
                // an exception thrown outside that path cannot be observed by the caller.
                Result result = await LongTask.AsResult(LongTask.StartAction<UpdatedDataSet>(this.Read, token, updater), false);
                callback(new Response<UpdatedDataSet>(userToken, result, updater, DateTime.UtcNow));
            }
        }

        private DeviceDetailsInfo GetManufacturingDetails(TaskToken token, byte[] path)
        {
            List<DeviceDetailsInfo> manufInfo = new List<DeviceDetailsInfo>();
            DeviceDetailsInfo detailsResult = DPI.DeviceInfo.DeviceDetailsDpiAdapter.GetSeriesNumber(token, this.Connection, path);
            manufInfo.Add(detailsResult);

            DeviceDetailsInfo parentInfo = new DeviceDetailsInfo(DPI.Properties.Resources.ManufacturingDetails, manufInfo);
            return parentInfo;
        }

        private IEnumerable<DeviceDetailsInfo> GetDsiComponents(TaskToken token)
        {
            List<DeviceDetailsInfo> parentList = new List<DeviceDetailsInfo>();
            List<DeviceDetailsInfo> infoList = new List<DeviceDetailsInfo>();

            // The cast with "as" yields null for a module id that is not a DsiId, and the next
            // line would then throw NullReferenceException.
            DsiId connected = this.Owner.Manager.Owner.ModuleId as DsiId;
            var major = connected.Version.Major.ToString(CultureInfo.InvariantCulture);
            // The minor part is always padded to three digits, so major 2 and minor 5 give
            // "2.005".
            var minor = connected.Version.Minor.ToString("000", CultureInfo.InvariantCulture);
            string targetVersion = string.Concat(major, '.', minor);

            infoList.Add(new DeviceDetailsInfo(string.Format(CultureInfo.CurrentCulture, Resources.ComponentFirmwareRevision, targetVersion), null));

            // Refreshing the series number first means the hardware change number below uses fresh
            // data when device info exists; otherwise the last value held by the manager is used
            // as it stands.
            if (this.Owner.Manager.DeviceInfo.IsNotNull())
            {
                this.Owner.Manager.DeviceInfo.SeriesNumber.OpeningRead(token);
            }

            infoList.Add(new DeviceDetailsInfo(string.Format(CultureInfo.CurrentCulture, Resources.ComponentHardwareChangeNumber, this.Owner.Manager.SeriesNumber.Data.Value.ToString("D2", CultureInfo.CurrentCulture)), null));

            infoList.AddRange(GetDsiFlash(token));

            string deviceName = DPI.DeviceInfo.DeviceDetailsDpiAdapter.GetComponentName(token, this.Connection,
                                                                                     this.Owner.Manager.GetMessagePath(),
                                                                                     this.Owner.Manager.IsUnicode, 1);
            // A blank component name read from the device falls back to the device description, so
            // the node always has a label.
            if (deviceName.IsNullOrWhiteSpace())
            {
                deviceName = this.Owner.Manager.DeviceDescription;
            }

            parentList.Add(new DeviceDetailsInfo(deviceName, infoList));
            return parentList;
        }

        private IEnumerable<DeviceDetailsInfo> GetDsiFlash(TaskToken token)
        {
            var retVal = new List<DeviceDetailsInfo>();

            var infoList = new List<DeviceDetailsInfo>();
            var connected = this.Owner.Manager.Owner.ModuleId as DsiId;
            var flashRes = ReadFirmwareBuildNumber();
            // After each read, the token is asked to end if the connection is no longer valid;
            // this stops the sequence before the next message goes out.
            token.ThrowIfEnding(TranslatorConnector.IsValid(this.Connection));
            if (!flashRes.Result.IsSuccess())
            {
                return retVal;
            }

            // A build number of zero is treated as no flash information, so the flash node is left
            // out entirely.
            if (flashRes.Data == 0)
            {
                return retVal;
            }

            var progRes = ReadApplicationProgramName();
            token.ThrowIfEnding(TranslatorConnector.IsValid(this.Connection));
            if (!progRes.Result.IsSuccess())
            {
                return retVal;
            }

            // Firmware revision and build number are added only after the program name read
            // succeeds, because that name becomes the parent node's label.
            infoList.Add(new DeviceDetailsInfo(string.Format(CultureInfo.CurrentCulture, Resources.FirmwareRevision, connected.Version.ToStdDriveString()), null));
            infoList.Add(new DeviceDetailsInfo(string.Format(CultureInfo.CurrentCulture, DPI.Properties.Resources.BuildNumber, flashRes.Data), null));
            var checkRes = ReadProgramChecksum();
            token.ThrowIfEnding(TranslatorConnector.IsValid(this.Connection));
            // A failed checksum read drops only the checksum line; the rest of the flash node is
            // kept.
            if (checkRes.Result.IsSuccess())
            {
                // The checksum is shown as four upper-case hex digits with a "0x" prefix, so 4660
                // becomes "0x1234".
                infoList.Add(new DeviceDetailsInfo(string.Format(CultureInfo.CurrentCulture, Resources.DpiFaultObjectChecksum, "0x" + checkRes.Data.ToString("X4", CultureInfo.CurrentCulture)), null));
            }


            retVal.Add(new DeviceDetailsInfo(progRes.Data, infoList));


            return retVal;
        }

        /// <summary>
        /// Sends a request to a slave device in a control network.
        /// </summary>
        /// <returns>The read response, if successful.</returns>
        private Response<ushort> ReadFirmwareBuildNumber()
        {
            return DsiExtensions.BasicSyncRead<ushort>(
                this.Connection,
                GetFirmwareBuildNumberMessage(this.Owner.Manager.GetMessagePath()),
                TryParseFirmwareBuildNumber);
        }

        /// <summary>
        /// Attempts to parse appropiate data from the specified data.
        /// </summary>
        /// <param name="data">A byte array.</param>
        /// <param name="startIndex">The index at which to start parsing.</param>
        /// <param name="value">The value returned, if any.</param>
        /// <returns>A result indicating success, or reason for failure.</returns>
        public static Result TryParseFirmwareBuildNumber(byte[] data, ref int startIndex, out ushort value)
        {
            value = 0;
            Result result = DpiParsing.VerifyMinSize(data, startIndex, 2);
            if (!result.IsSuccess())
            {
                return result;
            }

            // BitConverter follows the byte order of the host, which is little-endian on ordinary
            // .NET hosts; bytes 0x34 0x12 then read as 0x1234.
            value = BitConverter.ToUInt16(data, startIndex);
            // The start index moves past the two bytes read, so a caller can parse the next field
            // from the same buffer.
            startIndex += sizeof(ushort);
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Gets the firmware build number message.
        /// </summary>
        public static DpiMessage GetFirmwareBuildNumberMessage(byte[] path)
        {
            DpiMessage retVal = new DpiMessage()
            {
                Path = path,
                ServiceType = DpiService.DpiGet,
                ClassNumber = 21,
                InstanceNumber = 1,
                AttributeNumber = 4,
                Priority = MessagePriority.Low
            };

            return retVal;
        }

        /// <summary>
        /// Sends a request to a slave device in a control network.
        /// </summary>
        /// <returns>The read response, if successful.</returns>
        private Response<string> ReadApplicationProgramName()
        {
            bool isUnicode = this.Owner.Manager.IsUnicode;
            Response<string> response = DsiExtensions.BasicSyncRead(
                this.Connection, 
                GetApplicationProgramNameMessage(this.Owner.Manager.GetMessagePath(), isUnicode),
                (byte[] data, ref int startIndex, out string value) => TryParseApplicationProgramName(data, isUnicode, ref startIndex, out value));
            
            return response;
        }

        /// <summary>
        /// Attempts to parse appropiate data from the given data.
        /// </summary>
        /// <param name="data">A byte array.</param>
        /// <param name="isUnicode">Indicates whether the strings are stored as unicode strings.</param>
        /// <param name="startIndex">The index at which to start parsing.</param>
        /// <param name="value">The value returned, if any.</param>
        /// <returns>A result indicating success, or reason for failure.</returns>
        public static Result TryParseApplicationProgramName(byte[] data, bool isUnicode, ref int startIndex, out string value)
        {
            value = String.Empty;
            Result result;
            if (isUnicode)
            {
                result = DpiParsing.TryGetStringN(data, ref startIndex, out value);
                if (!result.IsSuccess())
                {
                    return result;
                }
            }
            else
            {
                // NonUnicode strings are always a fixed 20 bytes long.
                result = DpiParsing.VerifyMinSize(data, startIndex, 20);
                if (!result.IsSuccess())
                {
                    return result;
                }

                value = OtherEncoding.WestEurope.GetString(data, startIndex, 20);
            }

            // A program name that is blank, or that decodes to only whitespace, is replaced with a
            // default resource label.
            if (String.IsNullOrWhiteSpace(value))
            {
                value = Resources.AppProgramName;
            }

            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Gets a program name message (first attribute) for the given path.
        /// </summary>
        public static DpiMessage GetApplicationProgramNameMessage(byte[] path, bool isUnicode)
        {
            DpiMessage retVal = new DpiMessage()
            {
                Path = path,
                ServiceType = DpiService.DpiGet,
                ClassNumber = 21,
                InstanceNumber = 1,
                AttributeNumber = (isUnicode) ? (byte)5 : (byte)1,
                Priority = MessagePriority.Low
            };

            return retVal;
        }

        /// <summary>
        /// Sends a request to a slave device in a control network.
        /// </summary>
        /// <returns>The read response, if successful.</returns>
        private Response<ushort> ReadProgramChecksum()
        {
            return DsiExtensions.BasicSyncRead<ushort>(
                this.Connection,
                GetProgramChecksumMessage(this.Owner.Manager.GetMessagePath()),
                TryParseProgramChecksum);
        }

        /// <summary>
        /// Attempts to parse appropiate data from the specified data.
        /// </summary>
        /// <param name="data">A byte array.</param>
        /// <param name="startIndex">The index at which to start parsing.</param>
        /// <param name="value">The value returned, if any.</param>
        /// <returns>A result indicating success, or reason for failure.</returns>
        public static Result TryParseProgramChecksum(byte[] data, ref int startIndex, out ushort value)
        {
            value = 0;
            Result result = DpiParsing.VerifyMinSize(data, startIndex, 2);
            if (!result.IsSuccess())
            {
                return result;
            }

            value = BitConverter.ToUInt16(data, startIndex);
            startIndex += sizeof(ushort);
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Gets the program checksum message.
        /// </summary>
        public static DpiMessage GetProgramChecksumMessage(byte[] path)
        {
            DpiMessage retVal = new DpiMessage()
            {
                Path = path,
                ServiceType = DpiService.DpiGet,
                ClassNumber = 21,
                InstanceNumber = 1,
                AttributeNumber = 3,
                Priority = MessagePriority.Low
            };

            return retVal;
        }

        /// <summary>
        /// Sends a request to a slave device in a control network.
        /// </summary>
        /// <returns>The read response, if successful.</returns>
        private Response<uint> ReadSerialNumber()
        {
            byte portNumber = this.Owner.Manager.PortNumber;
            return DsiExtensions.BasicSyncRead<uint>(
                this.Connection,
                LORLEVEX.Model.DPI.DeviceInfo.SerialNumberDpiAdapter.GetReadMessage(portNumber, false),
                LORLEVEX.Model.DPI.DeviceInfo.SerialNumberDpiAdapter.TryParseData);
        }

        /// <summary>
        /// Sends a request to a slave device in a control network.
        /// </summary>
        /// <returns>The read response, if successful.</returns>
        private Response<byte> ReadNumberOfComponents()
        {
            return DsiExtensions.BasicSyncRead<byte>(
                this.Connection,
                LORLEVEX.Model.DPI.DeviceInfo.DeviceDetailsDpiAdapter.GetNumberOfComponentsMessage(this.Owner.Manager.GetMessagePath()),
                DpiParsing.TryGetByte);
        }

        /// <summary>
        /// Sends a request to a slave device in a control network.
        /// </summary>
        /// <returns>The read response, if successful.</returns>
        private Response<string> ReadComponentName(ushort componentInstance)
        {
            bool isUnicode = this.Owner.Manager.IsUnicode;
            return DsiExtensions.BasicSyncRead<string>(
                this.Connection,
                LORLEVEX.Model.DPI.DeviceInfo.DeviceDetailsDpiAdapter.GetComponentNameMessage(this.Owner.Manager.GetMessagePath(), componentInstance, isUnicode),
                (byte[] data, ref int startIndex, out string value) => LORLEVEX.Model.DPI.DeviceInfo.DeviceDetailsDpiAdapter.TryParseComponentName(data, isUnicode, ref startIndex, out value));
        }

        /// <summary>
        /// Sends a request to a slave device in a control network.
        /// </summary>
        /// <returns>The read response, if successful.</returns>
        private Response<Version> ReadComponentRevision(ushort componentInstance)
        {
            return DsiExtensions.BasicSyncRead<Version>(
                this.Connection,
                LORLEVEX.Model.DPI.DeviceInfo.DeviceDetailsDpiAdapter.GetComponentRevisionMessage(this.Owner.Manager.GetMessagePath(), componentInstance),
                LORLEVEX.Model.DPI.DeviceInfo.DeviceDetailsDpiAdapter.TryParseComponentRevision);
        }

        /// <summary>
        /// Sends a request to a slave device in a control network.
        /// </summary>
        /// <returns>The read response, if successful.</returns>
        private Response<byte> ReadComponentChangeNumber(ushort componentInstance)
        {
            return DsiExtensions.BasicSyncRead<byte>(
                this.Connection,
                LORLEVEX.Model.DPI.DeviceInfo.DeviceDetailsDpiAdapter.GetComponentChangeNumberMessage(this.Owner.Manager.GetMessagePath(), componentInstance),
                DpiParsing.TryGetByte);
        }

        /// <summary>
        /// Sends a request to a slave device in a control network.
        /// </summary>
        /// <returns>The read response, if successful.</returns>
        private Response<ushort> ReadFirstFlashObjectInstance(ushort componentInstance)
        {
            return DsiExtensions.BasicSyncRead<ushort>(
                this.Connection,
                LORLEVEX.Model.DPI.DeviceInfo.DeviceDetailsDpiAdapter.GetFirstFlashObjectInstanceMessage(this.Owner.Manager.GetMessagePath(), componentInstance),
                LORLEVEX.Model.DPI.DeviceInfo.DeviceDetailsDpiAdapter.TryParseFirstFlashObjectInstance);
        }

        /// <summary>
        /// Sends a request to a slave device in a control network.
        /// </summary>
        /// <returns>The read response, if successful.</returns>
        private Response<byte> ReadNumberOfFlashObjects(ushort componentInstance)
        {
            return DsiExtensions.BasicSyncRead<byte>(
                this.Connection,
                LORLEVEX.Model.DPI.DeviceInfo.DeviceDetailsDpiAdapter.GetNumberOfFlashObjectsMessage(this.Owner.Manager.GetMessagePath(), componentInstance),
                LORLEVEX.Model.DPI.DeviceInfo.DeviceDetailsDpiAdapter.TryParseNumberOfFlashObjects);
        }

        /// <summary>
        /// Sends a request to a slave device in a control network.
        /// </summary>
        /// <returns>The read response, if successful.</returns>
        private Response<string> ReadFlashName(ushort flashInstance)
        {
            bool isUnicode = this.Owner.Manager.IsUnicode;
            return DsiExtensions.BasicSyncRead<string>(
                this.Connection,
                LORLEVEX.Model.DPI.DeviceInfo.DeviceDetailsDpiAdapter.GetFlashNameMessage(this.Owner.Manager.GetMessagePath(), flashInstance, isUnicode),
                (byte[] data, ref int startIndex, out string value) => LORLEVEX.Model.DPI.DeviceInfo.DeviceDetailsDpiAdapter.TryParseFlashName(data, isUnicode, ref startIndex, out value));
        }

        /// <summary>
        /// Sends a request to a slave device in a control network.
        /// </summary>
        /// <returns>The read response, if successful.</returns>
        private Response<Version> ReadFlashRevision(ushort flashInstance)
        {
            return DsiExtensions.BasicSyncRead<Version>(
                this.Connection,
                LORLEVEX.Model.DPI.DeviceInfo.DeviceDetailsDpiAdapter.GetFlashRevisionMessage(this.Owner.Manager.GetMessagePath(), flashInstance),
                LORLEVEX.Model.DPI.DeviceInfo.DeviceDetailsDpiAdapter.TryParseFlashRevision);
        }

        /// <summary>
        /// Sends a request to a slave device in a control network.
        /// </summary>
        /// <returns>The read response, if successful.</returns>
        private Response<ushort> ReadFlashChecksum(ushort flashInstance)
        {
            return DsiExtensions.BasicSyncRead<ushort>(
                this.Connection,
                LORLEVEX.Model.DPI.DeviceInfo.DeviceDetailsDpiAdapter.GetFlashChecksumMessage(this.Owner.Manager.GetMessagePath(), flashInstance),
                DpiParsing.TryGetUInt16);
        }

        /// <summary>
        /// Sends a request to a slave device in a control network.
        /// </summary>
        /// <returns>The read response, if successful.</returns>
        private Response<ushort> ReadFlashBuildNum(ushort flashInstance)
        {
            return DsiExtensions.BasicSyncRead<ushort>(
                this.Connection,
                LORLEVEX.Model.DPI.DeviceInfo.DeviceDetailsDpiAdapter.GetFlashBuildNumMessage(this.Owner.Manager.GetMessagePath(), flashInstance),
                DpiParsing.TryGetUInt16);
        }
    }
}
