using System;
using System.Collections.Generic;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    #region Summary
    /// <summary>
    /// This class returns Device Details (Manufacturing Details, Hardware 
    /// Components, and Firmware Flash Files) by using the DPI Services.
    /// </summary>
    #endregion
    public class DeviceDetailsDpiAdapter
        : ILongReadable
    {

        #region Properties

        /// <summary>
        /// Gets the communication connection object.
        /// </summary>
        /// <value>The communication connection object.</value>
        public IConnection Connection { get; private set; }
        /// <summary>
        /// Gets the drive device data manager object.
        /// </summary>
        /// <value>The drive device data manager object.</value>
        public IStdDriveDeviceDetailsValue Owner { get; private set; }

        #endregion

        #region Constructors
        #region Summary
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceDetailsDpiAdapter"/> class.
        /// </summary>
        /// <param name="owner">The drive device data manager object.</param>
        /// <param name="connection">The communication connection object.</param>
        #endregion
        #endregion
        public DeviceDetailsDpiAdapter(IStdDriveDeviceDetailsValue owner, IConnection connection)
        {
            Owner = owner;
            Connection = connection;
        }

        #region Functions
        #region Methods

        #region Read(TaskToken, UpdatedDataSet)
        #region Summary
        /// <summary>
        /// Requests the drive device data using DPI services.
        /// </summary>
        /// <param name="token">The user processing token.</param>
        /// <param name="updater">The updated data set.</param>
        #endregion
        #endregion
        public void Read(TaskToken token, UpdatedDataSet updater)
        {
            DpiProductExtendedSupportOptions extendedSupportOptions = ((IDpiDeviceInfoClass)Owner.Manager).ExtendedSupportBits.Data.Value;
            // The path addresses the module's messages, so every read below goes to the same
            // device the owner manages.
            byte[] path = ((IStdDriveModuleData)Owner.Manager).GetMessagePath();
            string description = Owner.Manager.DeviceDescription;

            // Retrieve connection information
            List<DeviceDetailsInfo> children = GetDeviceDetails(token, Connection, path, extendedSupportOptions);
            // The device description becomes the root node; the manufacturing node and one node
            // per component hang beneath it.
            DeviceDetailsInfo data = new DeviceDetailsInfo(description, children);

            // save in memory and set event
            Owner.SetData(Owner.GetData(data, DateTime.UtcNow), updater);
        }
        #region Properties
        #region Summary
        /// <summary>
        /// Gets the message ratio.
        /// </summary>
        /// <value>The message ratio.</value>
        #endregion
        #endregion
        public uint MessageRatio { get { return 11; } }
        #region Summary
        /// <summary>
        /// Returns a list of the Device Details.
        /// </summary>
        /// <param name="token">The user processing token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="path">The path.</param>
        /// <param name="isUnicode">if set to <c>true</c> [is unicode].</param>
        /// <returns>List&lt;DeviceDetailsInfo&gt;.</returns>
        #endregion
        public static List<DeviceDetailsInfo> GetDeviceDetails(TaskToken token, IConnection connection, byte[] path,
                                                               bool isUnicode)
        {
            // A true flag maps only to the extended string size option, so callers using this
            // overload never get the subminor build read.
            return GetDeviceDetails(token, connection, path, isUnicode
                                                                 ? DpiProductExtendedSupportOptions.InternationalStrings
                                                                 : DpiProductExtendedSupportOptions.None);
        }
        #region Summary
        /// <summary>
        /// Returns a list of the Device Details.
        /// </summary>
        /// <param name="token">The user processing token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="path">The path.</param>
        /// <param name="extendedSupportOptions">The extended DPI support options supported by the connected device.</param>
        /// <returns>List&lt;DeviceDetailsInfo&gt;.</returns>
        #endregion
        public static List<DeviceDetailsInfo> GetDeviceDetails(TaskToken token, IConnection connection, byte[] path, DpiProductExtendedSupportOptions extendedSupportOptions)
        {
            // Nodes are added in a fixed order: manufacturing details first, then one node per
            // hardware component.
            List<DeviceDetailsInfo> children = new List<DeviceDetailsInfo>();
            // Allocate available progress to be Manufacturing Details and Components
            var tokens = token.Split(new uint[] { 3, 30 });
            // Manufacturing Details
            children.Add(GetManufacturingDetails(tokens[0], connection, path, extendedSupportOptions));
            // Components (rolls up into its own parent node)
            children.AddRange(GetComponents(tokens[1], connection, path, DpiInterpreter.IsUnicode(extendedSupportOptions)));
            // Reports completion on the parent token even when the component count read failed and
            // no component was added.
            token.Progress.Report(1d);
            return children;
        }

        #region Summary
        /// <summary>
        /// Returns the manufacturing details (Serial, Manufacturing Date,
        /// Series Number, and Product Revision Number).
        /// </summary>
        /// <param name="token">The user processing token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="path">The path.</param>
        /// <param name="extendedSupportOptions">The extended DPI support options supported by the connected device.</param>
        /// <returns>DeviceDetailsInfo.</returns>
        #endregion
        public static DeviceDetailsInfo GetManufacturingDetails(TaskToken token, IConnection connection, byte[] path, DpiProductExtendedSupportOptions extendedSupportOptions)
        {
            List<DeviceDetailsInfo> children = new List<DeviceDetailsInfo>();
            // Report progression as a function of the items returned
            float progress = 1;
            // Each read that always runs counts as one item, so the first four reports are 1/4,
            // 2/4, 3/4 and 4/4. With the subminor option there are five items, giving 1/5 through
            // 4/5, and the last step reports 1.0 directly.
            int items = 4;
            // The subminor read runs only when the device reports this flag, so the item count
            // must be checked against the same flag that is tested further down.
            if (extendedSupportOptions.HasFlag(DpiProductExtendedSupportOptions.ProductSubminor))
            {
                items = 5;
            }
            // Serial Number
            children.Add(GetSerialNumber(token, connection, path));
            // The post-increment reports the current step and then advances it. The counter is a
            // float so the division does not truncate to zero.
            token.Progress.Report(progress++ / items);
            // Manufacturing Date
            children.Add(GetManufacturingDate(token, connection, path));
            token.Progress.Report(progress++ / items);
            // Series Number
            children.Add(GetSeriesNumber(token, connection, path));
            token.Progress.Report(progress++ / items);
            // Product Revision (Product Major, Product Minor only)
            children.Add(GetProductRevision(token, connection, path));
            token.Progress.Report(progress++ / items);
            // Product Revision (Product Minor and Product Subminor)
            if (extendedSupportOptions.HasFlag(DpiProductExtendedSupportOptions.ProductSubminor))
            {
                // The build is added as a separate node after the major/minor revision node rather
                // than being merged into it.
                children.Add(GetProductSubminorBuild(token, connection, path));
                // Report completion
                token.Progress.Report(1d);
            }

            // Each child read turns a failed response into a "not supported" text, so this node
            // always has four or five children.
            return new DeviceDetailsInfo(Resources.ManufacturingDetails, children);
        }

        #region Summary
        /// <summary>
        /// Returns the manufacturing details (Serial, Manufacturing Date,
        /// Series Number, and Product Revision Number).
        /// </summary>
        /// <param name="token">The user processing token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="path">The path.</param>
        /// <returns>DeviceDetailsInfo.</returns>
        #endregion
        public static DeviceDetailsInfo GetManufacturingDetails(TaskToken token, IConnection connection, byte[] path)
        {
            // With no extended options the subminor build is never read, so only four children are
            // produced.
            return GetManufacturingDetails(token, connection, path, DpiProductExtendedSupportOptions.None);
        }
        #region Summary
        /// <summary>
        /// Gets the serial number.
        /// </summary>
        /// <param name="token">The user processing token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="path">The path.</param>
        /// <returns>DeviceDetailsInfo.</returns>
        #endregion
        public static DeviceDetailsInfo GetSerialNumber(TaskToken token, IConnection connection, byte[] path)
        {
            // The value is a uint and is shown as eight uppercase hex digits, zero padded, so
            // 0x1A2B becomes "00001A2B".
            var response = connection.BasicSyncRead<uint>(
                SerialNumberDpiAdapter.GetReadMessage(path),
                SerialNumberDpiAdapter.TryParseData);
            // Runs after each read so a cancelled token or a dropped connection stops the whole
            // tree instead of continuing with failed reads.
            token.ThrowIfEnding(TranslatorConnection.IsValid(connection));

            string data;
            if (response.Result.IsSuccess())
            {
                data = response.Data.ToString("X8", CultureInfo.CurrentCulture);
            }
            else
            {
                data = Resources.NotSupported;
            }

            data = string.Format(CultureInfo.CurrentCulture, Resources.ProductSerial, data);
            return new DeviceDetailsInfo(data);
        }
        #region Summary
        /// <summary>
        /// Gets the manufacturing date.
        /// </summary>
        /// <param name="token">The user processing token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="path">The path.</param>
        /// <returns>DeviceDetailsInfo.</returns>
        #endregion
        public static DeviceDetailsInfo GetManufacturingDate(TaskToken token, IConnection connection, byte[] path)
        {
            var response = connection.BasicSyncRead<DateTime>(
                DateOfManufactureDpiAdapter.GetReadMessage(path),
               DateOfManufactureDpiAdapter.TryParseData);
            token.ThrowIfEnding(TranslatorConnection.IsValid(connection));

            string data;
            if (response.Result.IsSuccess())
            {
                // Uses the current culture's short date pattern, so the same device date displays
                // differently on different machines.
                data = response.Data.ToShortDateString();
            }
            else
            {
                data = Resources.NotSupported;
            }

            data = string.Format(CultureInfo.CurrentCulture, Resources.ManufacturingDate, data);
            return new DeviceDetailsInfo(data);
        }
        #region Summary
        /// <summary>
        /// Gets the series number.
        /// </summary>
        /// <param name="token">The user processing token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="path">The path.</param>
        /// <returns>DeviceDetailsInfo.</returns>
        #endregion
        public static DeviceDetailsInfo GetSeriesNumber(TaskToken token, IConnection connection, byte[] path)
        {
            var response = DeviceInfoDefinitionDpiAdapter.ReadSeriesNumber(connection, path);
            token.ThrowIfEnding(TranslatorConnection.IsValid(connection));

            string data;
            if (response.Result.IsSuccess())
            {
                // Maps a series number to a letter counting from 1, so 1 gives "A" and 3 gives
                // "C". A value of 0 gives the character just before "A".
                data = ((char)((response.Data) + (byte)'A' - 1)).ToString();
            }
            else
            {
                data = Resources.NotSupported;
            }

            data = string.Format(CultureInfo.CurrentCulture, Resources.ProductSeries, data);
            return new DeviceDetailsInfo(data);
        }
        #region Summary
        /// <summary>
        /// Gets the product revision (Product Major and Product Minor only)
        /// </summary>
        /// <param name="token">The user processing token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="path">The path.</param>
        /// <returns>DeviceDetailsInfo.</returns>
        #endregion
        public static DeviceDetailsInfo GetProductRevision(TaskToken token, IConnection connection, byte[] path)
        {
            // Attribute 17 of class 1, instance 0 holds the product major and minor as two bytes.
            var response = connection.BasicSyncRead<Version>(
                GetProductRevisionMessage(path),
                TryParseProductRevision);
            token.ThrowIfEnding(TranslatorConnection.IsValid(connection));

            string data;
            if (response.Result.IsSuccess())
            {
                data = response.Data.ToStdDriveString();
            }
            else
            {
                data = Resources.NotSupported;
            }

            data = string.Format(CultureInfo.CurrentCulture, Resources.ProductRevision, data);
            return new DeviceDetailsInfo(data);
        }
        #region Summary
        /// <summary>
        /// Tries the parse product revision.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="value">The value.</param>
        /// <returns>LORLEVEX.Utilities.Result.</returns>
        #endregion
        public static Result TryParseProductRevision(byte[] data, ref int startIndex, out Version value)
        {
            // The default value is set before the size check so the out parameter is assigned on
            // the failure path too.
            value = LORLEVEX.Utilities.Math2.Version0;
            Result result = DpiParsing.VerifyMinSize(data, startIndex, sizeof(byte) * 2);
            if (!result.IsSuccess())
            {
                return result;
            }
            // The first byte is the major and the second byte is the minor, so bytes 05 02 give
            // version 5.2. No build or revision part is set.
            value = new Version(data[startIndex], data[startIndex + 1]);
            // Moves past the two bytes read so the caller's index points at the data that follows.
            startIndex += sizeof(byte) * 2;
            return Result.GetSuccessResult();
        }
        #region Summary
        /// <summary>
        /// Gets the product subminor message.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>DpiMessage.</returns>
        #endregion
        public static DpiMessage GetProductSubminorMessage(byte[] path)
        {
            DpiMessage message = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = path,
                ClassNumber = 1,
                InstanceNumber = 0,
                AttributeNumber = 42
            };
            // This message sets an explicit priority, while the other message builders here leave
            // the default in place.
            message.Priority = MessagePriority.Normal;
            return message;
        }

        #region Summary
        /// <summary>
        /// Gets the product subminor build.
        /// </summary>
        /// <param name="token">The user processing token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="path">The path.</param>
        /// <returns>DeviceDetailsInfo.</returns>
        #endregion
        public static DeviceDetailsInfo GetProductSubminorBuild(TaskToken token, IConnection connection, byte[] path)
        {
            // The build is read as a 32-bit unsigned value from attribute 42.
            var response = connection.BasicSyncRead<uint>(GetProductSubminorMessage(path), TryParseProductSubminorBuild);
            token.ThrowIfEnding(TranslatorConnection.IsValid(connection));

            string data;
            if (response.Result.IsSuccess())
            {
                data = response.Data.ToString(CultureInfo.CurrentCulture);
            }
            else
            {
                data = Resources.NotSupported;
            }

            data = string.Format(CultureInfo.CurrentCulture, Resources.ProductBuild, data);
            return new DeviceDetailsInfo(data);
        }
        #region Summary
        /// <summary>
        /// Tries the parse product subminor build.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="value">The value.</param>
        /// <returns>LORLEVEX.Utilities.Result.</returns>
        #endregion
        public static Result TryParseProductSubminorBuild(byte[] data, ref int startIndex, out uint value)
        {
            value = 0;
            // Checks that four bytes are present before reading, so a short reply returns the size
            // failure instead of a partial value.
            Result result = DpiParsing.VerifyMinSize(data, startIndex, sizeof(uint));
            if (!result.IsSuccess())
            {
                return result;
            }
            DpiParsing.TryGetUInt32(data, ref startIndex, out value);
            // Success is returned without checking the result of the UInt32 read; the size check
            // above is what guards it.
            return Result.GetSuccessResult();
        }

        #region Summary
        /// <summary>
        /// Gets the product revision message.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>DpiMessage.</returns>
        #endregion
        public static DpiMessage GetProductRevisionMessage(byte[] path)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = path,
                ClassNumber = 1,
                InstanceNumber = 0,
                AttributeNumber = 17
            };
        }
        #region Summary
        /// <summary>
        /// Returns a list of the Hardware Components.
        /// </summary>
        /// <param name="token">The user processing token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="path">The path.</param>
        /// <param name="isUnicode">if set to <c>true</c> [is unicode].</param>
        /// <returns>List&lt;DeviceDetailsInfo&gt;.</returns>
        #endregion
        public static List<DeviceDetailsInfo> GetComponents(TaskToken token, IConnection connection, byte[] path, bool isUnicode)
        {
            List<DeviceDetailsInfo> components = new List<DeviceDetailsInfo>();
            // Attribute 4 of instance 0 gives the component count as a single byte, so at most 255
            // components are read.
            var response = connection.BasicSyncRead<byte>(
                GetNumberOfComponentsMessage(path),
                DpiParsing.TryGetByte);
            token.ThrowIfEnding(TranslatorConnection.IsValid(connection));
            if (!response.Result.IsSuccess())
            {
                // When the count cannot be read, an empty list is returned and no child progress
                // is reported.
                return components;
            }

            // A count of zero splits the token into no children and adds no component nodes.
            byte count = response.Data;
            // The number of components determines the amount of  progress to report
            List<TaskToken> children = token.Split(count);
            for (int i = 0; i < count; i++)
            {
                // Component instance 0 is an unknown hardware type
                DeviceDetailsInfo component = GetComponent(children[i], connection, path, isUnicode, (ushort)(i + 1));
                components.Add(component);
            }
            return components;
        }
        #region Summary
        /// <summary>
        /// Gets the number of components message.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>DpiMessage.</returns>
        #endregion
        public static DpiMessage GetNumberOfComponentsMessage(byte[] path)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = path,
                ClassNumber = 1,
                InstanceNumber = 0,
                AttributeNumber = 4
            };
        }
        #region Summary
        /// <summary>
        /// Returns the name, revision, and change number for a single hardware component.
        /// </summary>
        /// <param name="token">The user processing token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="path">The path.</param>
        /// <param name="isUnicode">if set to <c>true</c> [is unicode].</param>
        /// <param name="componentInstance">The component instance.</param>
        /// <returns>DeviceDetailsInfo.</returns>
        #endregion
        public static DeviceDetailsInfo GetComponent(TaskToken token, IConnection connection, byte[] path,
                                                     bool isUnicode, ushort componentInstance)
        {
            List<DeviceDetailsInfo> children = new List<DeviceDetailsInfo>();
            // Component specific action
            var tokens = token.Split(new uint[] { 3, 10 });
            // Component specific properties
            string data = GetComponentName(token, connection, path, isUnicode, componentInstance);
            // The three fixed reads report thirds of the first share: 1/3, then 2/3, then 1.
            tokens[0].Progress.Report(1d / 3);
            children.Add(GetComponentRevision(token, connection, path, componentInstance));
            tokens[0].Progress.Report(2d / 3);
            children.Add(GetComponentChangeNumber(token, connection, path, componentInstance));
            tokens[0].Progress.Report(1d);

            // List of flashable components within the hardware component
            children.AddRange(GetFlashItems(tokens[1], connection, path, isUnicode,
                                            componentInstance));

            // The component name is used as the node label, and its revision, change number and
            // flash files become its children.
            return new DeviceDetailsInfo(data, children);
        }
        #region Summary
        /// <summary>
        /// Returns the name for a single hardware component.
        /// </summary>
        /// <param name="token">The user processing token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="path">The path.</param>
        /// <param name="isUnicode">if set to <c>true</c> [is unicode].</param>
        /// <param name="componentInstance">The component instance.</param>
        /// <returns>System.String.</returns>
        #endregion
        public static string GetComponentName(TaskToken token, IConnection connection, byte[] path, bool isUnicode, ushort componentInstance)
        {
            // A lambda is used because the parser needs the unicode flag, which the standard parse
            // delegate signature cannot carry.
            var response = connection.BasicSyncRead(
                GetComponentNameMessage(path, componentInstance, isUnicode),
                (byte[] buffer, ref int startIndex, out string value) =>
                {
                    return TryParseComponentName(buffer, isUnicode, ref startIndex, out value);
                });
            token.ThrowIfEnding(TranslatorConnection.IsValid(connection));

            string data;
            if (response.Result.IsSuccess())
            {
                data = response.Data;
            }
            else
            {
                // A failed name read still produces a labelled node, shown as question marks, so
                // the component's other details remain visible.
                data = Resources.QuestionMarks;
            }
            return data;
        }
        #region Summary
        /// <summary>
        /// Tries the parse component name.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="isUnicode">if set to <c>true</c> [is unicode].</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="value">The value.</param>
        /// <returns>LORLEVEX.Utilities.Result.</returns>
        #endregion
        public static Result TryParseComponentName(byte[] data, bool isUnicode, ref int startIndex, out string value)
        {
            value = string.Empty;
            Result result;
            if (isUnicode)
            {
                // In unicode mode the reply carries its own length, so no fixed size is passed.
                result = DpiParsing.TryGetStringN(data, ref startIndex, out value);
                if (!result.IsSuccess())
                {
                    return result;
                }
            }
            else
            {
                // In non-unicode mode the name occupies a fixed 32-byte field.
                result = DpiParsing.TryGetString(data, 32, ref startIndex, out value);
                if (!result.IsSuccess())
                {
                    return result;
                }
            }
            // Trailing nulls and white space are stripped, because fixed-size fields are padded to
            // their full length.
            value = value.TrimEndNullWhite();

            return Result.GetSuccessResult();
        }
        #region Summary
        /// <summary>
        /// Gets the component name message.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="componentInstance">The component instance.</param>
        /// <param name="isUnicode">if set to <c>true</c> [is unicode].</param>
        /// <returns>DpiMessage.</returns>
        #endregion
        public static DpiMessage GetComponentNameMessage(byte[] path, ushort componentInstance, bool isUnicode)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = path,
                ClassNumber = 1,
                InstanceNumber = componentInstance,
                AttributeNumber = isUnicode ? (byte)9 : (byte)3
            };
        }
        #region Summary
        /// <summary>
        /// Returns the Name and Revision Number for a single hardware component.
        /// </summary>
        /// <param name="token">The user processing token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="componentInstance">The component instance.</param>
        /// <param name="path">The path.</param>
        /// <returns>DeviceDetailsInfo.</returns>
        #endregion
        public static DeviceDetailsInfo GetComponentRevision(TaskToken token, IConnection connection, byte[] path,
                                                             ushort componentInstance)
        {
            var response = connection.BasicSyncRead<Version>(
                GetComponentRevisionMessage(path, componentInstance),
                TryParseComponentRevision);
            token.ThrowIfEnding(TranslatorConnection.IsValid(connection));

            string data;
            if (response.Result.IsSuccess())
            {
                data = response.Data.ToStdDriveString();
            }
            else
            {
                data = Resources.NotSupported;
            }

            data = string.Format(CultureInfo.CurrentCulture, Resources.ComponentFirmwareRevision, data);
            return new DeviceDetailsInfo(data);
        }
        #region Summary
        /// <summary>
        /// Tries the parse component revision.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="value">The value.</param>
        /// <returns>LORLEVEX.Utilities.Result.</returns>
        #endregion
        public static Result TryParseComponentRevision(byte[] data, ref int startIndex, out Version value)
        {
            value = LORLEVEX.Utilities.Math2.Version0;
            Result result = DpiParsing.VerifyMinSize(data, startIndex, sizeof(byte) * 2);
            if (!result.IsSuccess())
            {
                return result;
            }
            // The first byte is the major and the second is the minor, in the same layout as the
            // product revision.
            value = new Version(data[startIndex], data[startIndex + 1]);
            startIndex += sizeof(byte) * 2;
            return Result.GetSuccessResult();
        }
        #region Summary
        /// <summary>
        /// Gets the component revision message.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="componentInstance">The component instance.</param>
        /// <returns>DpiMessage.</returns>
        #endregion
        public static DpiMessage GetComponentRevisionMessage(byte[] path, ushort componentInstance)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = path,
                ClassNumber = 1,
                InstanceNumber = componentInstance,
                AttributeNumber = 4
            };
        }
        #region Summary
        /// <summary>
        /// Returns the Name and Change Number for a single hardware component.
        /// </summary>
        /// <param name="token">The user processing token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="componentInstance">The component instance.</param>
        /// <param name="path">The path.</param>
        /// <returns>DeviceDetailsInfo.</returns>
        #endregion
        public static DeviceDetailsInfo GetComponentChangeNumber(TaskToken token, IConnection connection, byte[] path, ushort componentInstance)
        {
            var response = connection.BasicSyncRead<byte>(
                GetComponentChangeNumberMessage(path, componentInstance),
                DpiParsing.TryGetByte);
            token.ThrowIfEnding(TranslatorConnection.IsValid(connection));

            string data;
            if (response.Result.IsSuccess())
            {
                // Pads to at least two digits, so 7 is shown as "07" and 12 as "12".
                data = response.Data.ToString("D2", CultureInfo.CurrentCulture);
            }
            else
            {
                data = Resources.NotSupported;
            }

            data = string.Format(CultureInfo.CurrentCulture, Resources.ComponentHardwareChangeNumber, data);
            return new DeviceDetailsInfo(data);
        }
        #region Summary
        /// <summary>
        /// Gets the component change number message.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="componentInstance">The component instance.</param>
        /// <returns>DpiMessage.</returns>
        #endregion
        public static DpiMessage GetComponentChangeNumberMessage(byte[] path, ushort componentInstance)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = path,
                ClassNumber = 1,
                InstanceNumber = componentInstance,
                AttributeNumber = 5
            };
        }
        #region Summary
        /// <summary>
        /// Returns the list of flash items in the identified component.
        /// </summary>
        /// <param name="token">The user processing token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="path">The path.</param>
        /// <param name="isUnicode">if set to <c>true</c> [is unicode].</param>
        /// <param name="componentInstance">The component instance.</param>
        /// <returns>List&lt;DeviceDetailsInfo&gt;.</returns>
        #endregion
        public static List<DeviceDetailsInfo> GetFlashItems(TaskToken token, IConnection connection, byte[] path, bool isUnicode, ushort componentInstance)
        {
            List<DeviceDetailsInfo> flashData = new List<DeviceDetailsInfo>();

            // The first flash instance is read before the flash count; if either read fails the
            // component gets no flash children, and the failure is not an error.
            var firstFlashInstanceResponse = connection.BasicSyncRead<ushort>(
                GetFirstFlashObjectInstanceMessage(path, componentInstance),
                TryParseFirstFlashObjectInstance);
            token.ThrowIfEnding(TranslatorConnection.IsValid(connection));
            if (!firstFlashInstanceResponse.Result.IsSuccess())
            {
                return flashData;
            }

            var numberOfFlashResponse = connection.BasicSyncRead<byte>(
                GetNumberOfFlashObjectsMessage(path, componentInstance),
                TryParseNumberOfFlashObjects);
            token.ThrowIfEnding(TranslatorConnection.IsValid(connection));
            if (!numberOfFlashResponse.Result.IsSuccess())
            {
                return flashData;
            }

            // The count is a byte, so at most 255 flash files are listed for one component.
            int count = numberOfFlashResponse.Data;
            ushort firstInstance = firstFlashInstanceResponse.Data;
            // Allocate token based on the number of flash items to query
            List<TaskToken> children = token.Split(count);
            for (int i = 0; i < count; i++)
            {
                // Flash instances are numbered consecutively from the first instance. The ushort
                // cast wraps if the first instance plus the index goes past 65535.
                DeviceDetailsInfo flash = GetFlash(children[i], connection, path, isUnicode,
                                                  (ushort)(i + firstInstance));
                flashData.Add(flash);
            }

            // The empty string clears any status text a child step left behind when this share is
            // marked complete.
            token.Progress.Report(1d, string.Empty);
            return flashData;
        }
        #region Summary
        /// <summary>
        /// Tries the parse first flash object instance.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="value">The value.</param>
        /// <returns>LORLEVEX.Utilities.Result.</returns>
        #endregion
        public static Result TryParseFirstFlashObjectInstance(byte[] data, ref int startIndex, out ushort value)
        {
            value = 0;
            Result result = DpiParsing.VerifyMinSize(data, startIndex, sizeof(byte));
            if (!result.IsSuccess())
            {
                return result;
            }
            // A reply of exactly one byte is read as an 8-bit instance number. A longer reply is
            // read as a 16-bit number in the machine's byte order, which is little-endian on the
            // usual .NET platforms, so bytes 10 00 give 16.
            if (data.Length == startIndex + 1)//SHORT
            {
                value = (ushort) data[startIndex];
                ++startIndex;
            }
            else //INT
            {
                value = (ushort)System.BitConverter.ToUInt16(data, startIndex);
                // Only two bytes are read even when the reply is longer. The minimum-size check
                // covered one byte, and the length test above makes sure a second byte exists.
                startIndex += sizeof(ushort);
            }
            return Result.GetSuccessResult();
        }
        #region Summary
        /// <summary>
        /// Gets the first flash object instance message.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="componentInstance">The component instance.</param>
        /// <returns>DpiMessage.</returns>
        #endregion
        public static DpiMessage GetFirstFlashObjectInstanceMessage(byte[] path, ushort componentInstance)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = path,
                ClassNumber = 1,
                InstanceNumber = componentInstance,
                AttributeNumber = 6
            };
        }
        #region Summary
        /// <summary>
        /// Tries the parse number of flash objects.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="value">The value.</param>
        /// <returns>LORLEVEX.Utilities.Result.</returns>
        #endregion
        public static Result TryParseNumberOfFlashObjects(byte[] data, ref int startIndex, out byte value)
        {
            value = 0;
            Result result = DpiParsing.VerifyMinSize(data, startIndex, sizeof(byte));
            if (!result.IsSuccess())
            {
                return result;
            }
            // The flash count is a single byte, so it ranges from 0 to 255.
            value = data[startIndex];
            startIndex += sizeof(byte);
            return Result.GetSuccessResult();
        }
        #region Summary
        /// <summary>
        /// Gets the number of flash objects message.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="componentInstance">The component instance.</param>
        /// <returns>DpiMessage.</returns>
        #endregion
        public static DpiMessage GetNumberOfFlashObjectsMessage(byte[] path, ushort componentInstance)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = path,
                ClassNumber = 1,
                InstanceNumber = componentInstance,
                AttributeNumber = 7
            };
        }
        #region Summary
        /// <summary>
        /// Returns the information about a single flash component.
        /// </summary>
        /// <param name="token">The user processing token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="path">The path.</param>
        /// <param name="isUnicode">if set to <c>true</c> [is unicode].</param>
        /// <param name="flashInstance">The flash instance.</param>
        /// <returns>DeviceDetailsInfo.</returns>
        #endregion
        public static DeviceDetailsInfo GetFlash(TaskToken token, IConnection connection, byte[] path,
                                                 bool isUnicode, ushort flashInstance)
        {
            List<DeviceDetailsInfo> children = new List<DeviceDetailsInfo>();

            // The four reads of one flash file report quarters of progress: 0.25, 0.5, 0.75, then
            // 1.
            string name = GetFlashName(token, connection, path, isUnicode, flashInstance);
            token.Progress.Report(0.25);
            children.Add(GetFlashRevision(token, connection, path, flashInstance));
            token.Progress.Report(0.5);
            children.Add(GetFlashBuildNumber(token, connection, path, flashInstance));
            token.Progress.Report(0.75);
            children.Add(GetFlashChecksum(token, connection, path, flashInstance));
            token.Progress.Report(1d);
            return new DeviceDetailsInfo(name, children);
        }
        #region Summary
        /// <summary>
        /// Gets the name of the flash.
        /// </summary>
        /// <param name="token">The user processing token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="path">The path.</param>
        /// <param name="isUnicode">if set to <c>true</c> [is unicode].</param>
        /// <param name="flashInstance">The flash instance.</param>
        /// <returns>System.String.</returns>
        #endregion
        public static string GetFlashName(TaskToken token, IConnection connection, byte[] path, bool isUnicode, ushort flashInstance)
        {
            var response = connection.BasicSyncRead(
                GetFlashNameMessage(path, flashInstance, isUnicode),
                (byte[] buffer, ref int startIndex, out string value) =>
                {
                // Passes the caller's unicode flag through to the parser, because the same flag
                // also chose the attribute number.
                return TryParseFlashName(buffer, isUnicode, ref startIndex, out value);
                });
            token.ThrowIfEnding(TranslatorConnection.IsValid(connection));

            string data;
            if (response.Result.IsSuccess())
            {
                data = response.Data;
            }
            else
            {
                data = Resources.QuestionMarks;
            }
            return data;
        }
        #region Summary
        /// <summary>
        /// Tries the parse flash name.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="isUnicode">if set to <c>true</c> [is unicode].</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="value">The value.</param>
        /// <returns>LORLEVEX.Utilities.Result.</returns>
        #endregion
        public static Result TryParseFlashName(byte[] data, bool isUnicode, ref int startIndex, out string value)
        {
            // The value starts as null rather than empty, and the name is not trimmed here, unlike
            // the component name.
            value = null;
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
                // Non-unicode flash names use the same fixed 32-byte field as component names.
                result = DpiParsing.TryGetString(data, 32, ref startIndex, out value);
                if (!result.IsSuccess())
                {
                    return result;
                }
            }
            return Result.GetSuccessResult();
        }
        #region Summary
        /// <summary>
        /// Gets the flash name message.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="flashInstance">The flash instance.</param>
        /// <param name="isUnicode">if set to <c>true</c> [is unicode].</param>
        /// <returns>DpiMessage.</returns>
        #endregion
        public static DpiMessage GetFlashNameMessage(byte[] path, ushort flashInstance, bool isUnicode)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = path,
                ClassNumber = 21,
                InstanceNumber = flashInstance,
                AttributeNumber = isUnicode ? (byte)0x05 : (byte)0x01
            };
        }
        #region Summary
        /// <summary>
        /// Gets the flash revision.
        /// </summary>
        /// <param name="token">The user processing token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="path">The path.</param>
        /// <param name="flashInstance">The flash instance.</param>
        /// <returns>DeviceDetailsInfo.</returns>
        #endregion
        public static DeviceDetailsInfo GetFlashRevision(TaskToken token, IConnection connection, byte[] path, ushort flashInstance)
        {
            var response = connection.BasicSyncRead<Version>(
                GetFlashRevisionMessage(path, flashInstance),
                TryParseFlashRevision);
            token.ThrowIfEnding(TranslatorConnection.IsValid(connection));

            string data;
            if (response.Result.IsSuccess())
            {
                data = response.Data.ToStdDriveString();
            }
            else
            {
                data = Resources.NotSupported;
            }

            data = string.Format(CultureInfo.CurrentCulture, Resources.Revision_X, data);
            return new DeviceDetailsInfo(data);
        }
        #region Summary
        /// <summary>
        /// Tries the parse flash revision.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="value">The value.</param>
        /// <returns>LORLEVEX.Utilities.Result.</returns>
        #endregion
        public static Result TryParseFlashRevision(byte[] data, ref int startIndex, out Version value)
        {
            value = LORLEVEX.Utilities.Math2.Version0;
            Result result = DpiParsing.VerifyMinSize(data, startIndex, sizeof(byte) * 2);
            if (!result.IsSuccess())
            {
                return result;
            }
            // The first byte is the major and the second is the minor, so bytes 02 0A give version
            // 2.10.
            value = new Version(data[startIndex], data[startIndex + 1]);
            startIndex += sizeof(byte) * 2;
            return Result.GetSuccessResult();
        }
        #region Summary
        /// <summary>
        /// Gets the flash revision message.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="flashInstance">The flash instance.</param>
        /// <returns>DpiMessage.</returns>
        #endregion
        public static DpiMessage GetFlashRevisionMessage(byte[] path, ushort flashInstance)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = path,
                ClassNumber = 21,
                InstanceNumber = flashInstance,
                AttributeNumber = 2
            };
        }
        #region Summary
        /// <summary>
        /// Gets the flash build number.
        /// </summary>
        /// <param name="token">The user processing token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="path">The path.</param>
        /// <param name="flashInstance">The flash instance.</param>
        /// <returns>DeviceDetailsInfo.</returns>
        #endregion
        public static DeviceDetailsInfo GetFlashBuildNumber(TaskToken token, IConnection connection, byte[] path, ushort flashInstance)
        {
            var response = connection.BasicSyncRead<ushort>(
                GetFlashBuildNumMessage(path, flashInstance),
                DpiParsing.TryGetUInt16);
            token.ThrowIfEnding(TranslatorConnection.IsValid(connection));

            string data;
            if (response.Result.IsSuccess())
            {
                data = response.Data.ToString(CultureInfo.CurrentCulture);
            }
            else
            {
                data = Resources.NotSupported;
            }

            data = string.Format(CultureInfo.CurrentCulture, Resources.BuildNumber, data);
            return new DeviceDetailsInfo(data);
        }
        #region Summary
        /// <summary>
        /// Gets the flash build number message.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="flashInstance">The flash instance.</param>
        /// <returns>DpiMessage.</returns>
        #endregion
        public static DpiMessage GetFlashBuildNumMessage(byte[] path, ushort flashInstance)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = path,
                ClassNumber = 21,
                InstanceNumber = flashInstance,
                AttributeNumber = 0x04
            };
        }
        #region Summary
        /// <summary>
        /// Gets the flash checksum.
        /// </summary>
        /// <param name="token">The user processing token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="path">The path.</param>
        /// <param name="flashInstance">The flash instance.</param>
        /// <returns>DeviceDetailsInfo.</returns>
        #endregion
        public static DeviceDetailsInfo GetFlashChecksum(TaskToken token, IConnection connection, byte[] path,
                                                         ushort flashInstance)
        {
            var response = connection.BasicSyncRead<ushort>(
                GetFlashChecksumMessage(path, flashInstance),
                DpiParsing.TryGetUInt16);
            token.ThrowIfEnding(TranslatorConnection.IsValid(connection));

            string data;
            if (response.Result.IsSuccess())
            {
                // Shown as four uppercase hex digits with a prefix, so 0xBEEF stays "0xBEEF" and
                // 0x1F becomes "0x001F".
                data = "0x" + response.Data.ToString("X4", CultureInfo.CurrentCulture);
            }
            else
            {
                data = Resources.NotSupported;
            }

            data = string.Format(CultureInfo.CurrentCulture, Resources.Checksum_X, data);
            return new DeviceDetailsInfo(data);
        }
        #region Summary
        /// <summary>
        /// Gets the flash checksum message.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="flashInstance">The flash instance.</param>
        /// <returns>DpiMessage.</returns>
        #endregion
        public static DpiMessage GetFlashChecksumMessage(byte[] path, ushort flashInstance)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = path,
                ClassNumber = 21,
                InstanceNumber = flashInstance,
                AttributeNumber = 0x03
            };
        }
        #region Summary
        /// <summary>
        /// Begins the read.
        /// </summary>
        /// <param name="updater">The updater.</param>
        /// <param name="userToken">The user token.</param>
        /// <param name="callback">The callback.</param>
        /// <exception cref="ArgumentNullException">callback</exception>
        /// <exception cref="System.ArgumentNullException">callback</exception>
        #endregion
        public async void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
        {
            // A null callback is rejected before any work starts, because the result could not be
            // delivered otherwise.
            if (callback.IsNull())
            {
                throw new ArgumentNullException(nameof(callback));
            }

            // The token is disposed only after the callback has run, so it stays valid for the
            // whole read.
            using (var token = new TaskToken())
            {
                // Read runs as a long task, and any failure is turned into a Result instead of
                // being thrown, so the callback still receives it.
                Result execution = await LongTask.StartAction<UpdatedDataSet>(Read, token, updater).AsResult(false);
                // The caller's user token and the updater are returned with the outcome, so the
                // caller can match this reply to its request.
                callback(new Response<UpdatedDataSet>(userToken, execution, updater, DateTime.UtcNow));
            }
        }
        #endregion
        #endregion
    }
}
