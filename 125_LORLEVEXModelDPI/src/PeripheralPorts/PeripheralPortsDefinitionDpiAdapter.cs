/*
 * Brings stored peripheral-port definition data for a DPI device up to Version1_1 by sending
 * DpiGet requests over a connection and parsing the replies into a PeripheralPortsDefinitionData
 * record. UpgradeDefinitionData builds one InitializationInformation and passes it through eleven
 * initializer steps in a fixed order. Each step checks the device's support bits and the record's
 * stored Version, and only then calls a public Read method. Each Read method pairs a Message
 * builder, which addresses the device path built from the port number, with an Interpret parser
 * that checks the base DPI header before decoding the payload. Later steps use fields written by
 * earlier ones, and the record's Version is stamped only after all steps finish. CreateEmptyData
 * and SetData let a cache create records of this type and attach them to a data manager.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    /// <summary>
    /// Handling for loading Peripheral Ports Definition data from the device to the Peripheral Ports Definition module.
    /// </summary>
    public class PeripheralPortsDefinitionDpiAdapter : IConnectionDefinitionAdapter, IDefinitionCacheAdapter
    {
        /// <summary>A helper object for initialization</summary>
        internal class InitializationInformation
        {
            /// <summary>
            /// Gets or sets the task token used to report progress and cancel a task
            /// </summary>
            public TaskToken Token { get; set; }

            /// <summary>
            /// Gets or sets the data manager which owns the definition data.
            /// </summary>
            public IDpiPeripheralPortsClass DataManager { get; set; }

            /// <summary>
            /// Gets or sets the definition data being initialized.
            /// </summary>
            public PeripheralPortsDefinitionData DefinitionData { get; set; }

            /// <summary>
            /// Connection over which every Read call in the initializer steps sends its requests.
            /// </summary>
            public IConnection Connection { get; set; }

            /// <summary>
            /// Read from the data manager on each access; it goes into every message path built by
            /// DpiParsing.GetMessagePath and into the progress text.
            /// </summary>
            public byte Port { get { return DataManager.Port.Number; } }

            /// <summary>
            /// Passed alongside Port to GetMessagePath for every request made during
            /// initialization.
            /// </summary>
            public bool IsVirtual { get { return DataManager.IsVirtualDevice; } }

            /// <summary>
            /// True when the device's extended constant options include InternationalStrings. The
            /// selection readers receive it as isUnicode, which switches requests from class 0x1A
            /// to class 0x2B and string parsing from TryGetString to TryGetStringN.
            /// </summary>
            public bool IsInternational { get { return DataManager.DeviceInfo.ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.InternationalStrings); } }

            /// <summary>
            /// Set to true by any step that stores data it read, or, for port items, data taken
            /// from catalog data. UpgradeDefinitionData copies it to its out parameter at the end.
            /// </summary>
            public bool UpdatedFromConnection { get; set; }
        }

        /// <summary>
        /// Uses the same Version1_1 threshold that UpgradeDefinitionData uses to skip work: null
        /// for records at or above it, and the fixed value 67 for any older record.
        /// </summary>
        public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
        {
            if (definitionData.Version >= DpiModuleData.Version1_1)
                return null;
            return 67;
        }

        /// <summary>
        /// Loads Peripheral Ports Definition data into the PeripheralPortsDefinitionData.
        /// </summary>
        /// <param name="token">
        /// The TaskToken instance which is used to report progress and cancel the operation.
        /// </param>
        /// <param name="owner">
        /// The IDataManager owner of the definitionData Property.
        /// </param>
        /// <param name="definitionData">
        /// The RecordInfo to update from Device with.
        /// </param>
        /// <param name="connection">The connection to the device.</param>
        /// <param name="updatedDataFromConnection">out bool indicating if the data was updated from the connection</param>
        public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData, IConnection connection, out bool updatedDataFromConnection)
        {
            // Assigned first so that both early returns below report that nothing was read from
            // the connection.
            updatedDataFromConnection = false;
            // Both casts throw InvalidCastException if owner or definitionData is of another type.
            // The shared object carries the token, record and connection to each step and collects
            // UpdatedFromConnection.
            var initInfo = new InitializationInformation()
            {
                Token = token,
                DataManager = (IDpiPeripheralPortsClass)owner,
                DefinitionData = (PeripheralPortsDefinitionData)definitionData,
                Connection = connection,
                UpdatedFromConnection = false,
            };

            // return if module data is not supported
            if (!initInfo.DataManager.IsSupported)
            {
                // An unsupported module leaves the record untouched, including its Version.
                return;
            }

            if (initInfo.DefinitionData.Version >= DpiModuleData.Version1_1)
            {
                // Because of this early exit, the Version1_1 checks inside the steps always pass
                // when they are reached from here, while the Version1 checks still filter.
                return;
            }

            // The order of the list matters, because some steps read fields that earlier steps
            // wrote into DefinitionData.
            List<Action<InitializationInformation>> actions = new List<Action<InitializationInformation>>();

            actions.Add(InitializeRequiredVirtualDevices);
            // Must run before InitializeAccessLevelSelections, which reads its selections from the
            // AccessLevelSelectionInstance stored here.
            actions.Add(InitializeAccessLevelSelectionInstance);
            actions.Add(InitializeAccessLevelSelections);
            // Must run before InitializePeripheralPortItems, which uses AvailablePeripheralPorts
            // to choose which port numbers to query.
            actions.Add(InitializeAvailablePeripheralPorts);
            actions.Add(InitializeAvailablePorts);
            actions.Add(InitializePeripheralPortItems);
            actions.Add(InitializeControlSourceSelectParameterList);
            // Must run before InitializeUserSetSelections, which reads from the
            // UserSetSelectionInstance stored here.
            actions.Add(InitializeUserSetSelectionInstance);
            actions.Add(InitializeUserSetSelections);
            actions.Add(InitializeSmartParameterList);
            actions.Add(InitializeStatusParameterList);

            // Held as a double so that i / actionCount divides as floating point. With 11 steps,
            // step 3 reports 3/11 ≈ 0.27 rather than the integer result 0.
            double actionCount = actions.Count;
            for (var i=0; i < actions.Count; ++i)
            {
                // Progress is reported before each step runs, so the values go from 0 up to 10/11
                // ≈ 0.91. The message text is formatted with the port number.
                token.Progress.Report(i / actionCount, string.Format(CultureInfo.CurrentCulture, Properties.Resources.SettingUpConfig, initInfo.Port));
                // If a step throws, the loop ends and the Version stamp below is skipped.
                actions[i](initInfo);
            }
            
            // True if at least one step stored data it obtained during this run.
            updatedDataFromConnection = initInfo.UpdatedFromConnection;
            // Stamped last, so a record is marked upgraded only after all eleven steps have run.
            definitionData.Version = DpiModuleData.Version1_1;
        }

        /// <summary>
        /// The mask is read only for records older than Version1; newer records keep their stored
        /// mask.
        /// </summary>
        private static void InitializeAvailablePeripheralPorts(InitializationInformation initInfo)
        {
            // if our file is out of date or doesn't exist then go read from the coontroller
            if (initInfo.DefinitionData.Version < DpiModuleData.Version1)
            {
                var response = ReadAvailablePeripheralPorts(initInfo.Connection, initInfo.Port, initInfo.IsVirtual);
                // Unlike InitializeAvailablePorts, this step does not test IsSuccess itself; the
                // Result goes to ThrowIfEnding before response.Data is stored.
                initInfo.Token.ThrowIfEnding(response.Result);
                initInfo.DefinitionData.AvailablePeripheralPorts = response.Data;
                initInfo.UpdatedFromConnection = true;
            }
        }

        public static Response<PortBitFlags> ReadAvailablePeripheralPorts(IConnection connection, byte portNumber, bool isVirtual)
        {
            DpiMessage message = MessageReadAvailablePeripheralPorts(portNumber, isVirtual);
            return InterpretReadPortBitFlags(connection.SendSyncIfValid(message), connection);
        }

        /// <summary>
        /// Builds a DpiGet request for class 0x02, instance 0, attribute 0x03 on the port's path.
        /// The other Message builders in this class differ only in class, instance, attribute or
        /// service data.
        /// </summary>
        public static DpiMessage MessageReadAvailablePeripheralPorts(byte portNumber, bool isVirtual)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x02,
                InstanceNumber = 0x0000,
                AttributeNumber = 0x03,
            };
        }

        /// <summary>
        /// Shared decoder for both port-mask attributes. It reads a 16-bit value and casts it
        /// straight to PortBitFlags, so bits with no named flag are kept as they are.
        /// </summary>
        public static Response<PortBitFlags> InterpretReadPortBitFlags(OnlineResponseMessage response, IConnection connection)
        {
            Response<ushort> baseResult = DpiCommTranslator.InterpretUInt16Read(response, connection);
            if (!baseResult.Result.IsSuccess())
            {
                // On failure only the Result is carried forward, with no data.
                return new Response<PortBitFlags>(baseResult.Result);
            }

            // A successful response carries the reply's receive timestamp.
            return new Response<PortBitFlags>((PortBitFlags)baseResult.Data, response.ReceiveTimeStamp);
        }

        /// <summary>
        /// Skipped entirely when the device lacks the SmartListFunction bit, which leaves
        /// SmartParameterList as it was stored.
        /// </summary>
        private static void InitializeSmartParameterList(InitializationInformation initInfo)
        {
            if (!initInfo.DataManager.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.SmartListFunction))
            {
                return;
            }
                
            // if our file is out of date or doesn't exist then go read from the coontroller
            if (initInfo.DefinitionData.Version < DpiModuleData.Version1_1)
            {
                var response = ReadSmartParameterList(initInfo.Connection, initInfo.Port, initInfo.IsVirtual);
                initInfo.Token.ThrowIfEnding(response.Result);
                // The list is cleared before it is filled, so a re-read replaces the entries
                // instead of appending duplicates.
                initInfo.DefinitionData.SmartParameterList.Clear();
                initInfo.DefinitionData.SmartParameterList.AddRange(response.Data);
                initInfo.UpdatedFromConnection = true;
            }
        }

        public static Response<IList<ushort>> ReadSmartParameterList(IConnection connection, byte portNumber, bool isVirtual)
        {
            DpiMessage message = MessageReadSmartParameterList(portNumber, isVirtual);
            // The smart, status and control-source readers all share this decoder; they differ
            // only in attributes 0x05, 0x0A and 0x0E.
            return InterpretReadPeripheralPortsParameterList(connection.SendSyncIfValid(message), connection);
        }

        public static DpiMessage MessageReadSmartParameterList(byte portNumber, bool isVirtual)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x02,
                InstanceNumber = 0x0000,
                AttributeNumber = 0x05,
            };
        }
        
        /// <summary>
        /// Decodes the list layout shared by three attributes: after the base DPI header come a
        /// one-byte count, one padding byte, then count 16-bit values. For example, payload bytes
        /// 02 00 0A 00 14 00 give count 2 and, on a little-endian host, the values 10 and 20.
        /// </summary>
        public static Response<IList<ushort>> InterpretReadPeripheralPortsParameterList(OnlineResponseMessage response, IConnection connection)
        {
            Result result;

            int index = 0;
            result = DpiCommTranslator.InterpretBaseDpi(response, ref index, connection);
            if (!result.IsSuccess())
            {
                return new Response<IList<ushort>>(result);
            }

            // Two bytes must remain for the count and its padding byte before either is read.
            result = DpiParsing.VerifyMinSize(response.Data, index, 2);
            if (!result.IsSuccess())
            {
                MessageHelper.AppendOriginalMessageToLog(result, response.OriginalMessage);
                return new Response<IList<ushort>>(result);
            }

            // The count is a single byte, so a list holds at most 255 entries.
            byte count = response.Data[index++];
            index++;  // padding

            // Checks that all count values are present before any is read, so a short reply fails
            // as a whole instead of yielding a partial list. A count of 0 passes this check and
            // produces an empty list.
            result = DpiParsing.VerifyMinSize(response.Data, index, count * 2);
            if (!result.IsSuccess())
            {
                MessageHelper.AppendOriginalMessageToLog(result, response.OriginalMessage);
                return new Response<IList<ushort>>(result);
            }

            List<ushort> parameterList = new List<ushort>();
            for (int i = 0; i < count; ++i)
            {
                // BitConverter decodes in the host's byte order.
                parameterList.Add(BitConverter.ToUInt16(response.Data, index));
                index += 2;
            }

            return new Response<IList<ushort>>(parameterList, response.ReceiveTimeStamp);
        }

        /// <summary>
        /// When the UserSets bit is missing, the instance is set to 0; InitializeUserSetSelections
        /// checks the same bit and reads nothing in that case.
        /// </summary>
        private static void InitializeUserSetSelectionInstance(InitializationInformation initInfo)
        {
            if (!initInfo.DataManager.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.UserSets))
            {
                initInfo.DefinitionData.UserSetSelectionInstance = 0;
                return;
            }

            // if our file is out of date or doesn't exist then go read from the coontroller
            if (initInfo.DefinitionData.Version < DpiModuleData.Version1_1)
            {
                var response = ReadUserSetSelectionInstance(initInfo.Connection, initInfo.Port, initInfo.IsVirtual);
                initInfo.Token.ThrowIfEnding(response.Result); 
                initInfo.DefinitionData.UserSetSelectionInstance = response.Data;
                initInfo.UpdatedFromConnection = true;
            }
        }

        /// <summary>
        /// Decodes attribute 0x06 as a plain 16-bit value, with no cast to a flags type.
        /// </summary>
        public static Response<ushort> ReadUserSetSelectionInstance(IConnection connection, byte portNumber, bool isVirtual)
        {
            DpiMessage message = MessageReadUserSetSelectionInstance(portNumber, isVirtual);
            return DpiCommTranslator.InterpretUInt16Read(connection.SendSyncIfValid(message), connection);
        }

        public static DpiMessage MessageReadUserSetSelectionInstance(byte portNumber, bool isVirtual)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x02,
                InstanceNumber = 0x0000,
                AttributeNumber = 0x06,
            };
        }

        /// <summary>
        /// Follows the same pattern as the smart list, but is gated by the StatusListFunction bit
        /// and reads attribute 0x0A.
        /// </summary>
        private static void InitializeStatusParameterList(InitializationInformation initInfo)
        {
            if (!initInfo.DataManager.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.StatusListFunction))
            {
                return;
            }

            // if our file is out of date or doesn't exist then go read from the coontroller
            if (initInfo.DefinitionData.Version < DpiModuleData.Version1_1)
            {
                var response = ReadStatusParameterList(initInfo.Connection, initInfo.Port, initInfo.IsVirtual);
                initInfo.Token.ThrowIfEnding(response.Result);
                // The list is replaced rather than appended to, as with the other lists.
                initInfo.DefinitionData.StatusParameterList.Clear();
                initInfo.DefinitionData.StatusParameterList.AddRange(response.Data);
                initInfo.UpdatedFromConnection = true;
            }
        }

        public static Response<IList<ushort>> ReadStatusParameterList(IConnection connection, byte portNumber, bool isVirtual)
        {
            DpiMessage message = MessageReadStatusParameterList(portNumber, isVirtual);
            return InterpretReadPeripheralPortsParameterList(connection.SendSyncIfValid(message), connection);
        }

        public static DpiMessage MessageReadStatusParameterList(byte portNumber, bool isVirtual)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x02,
                InstanceNumber = 0x0000,
                AttributeNumber = 0x0A,
            };
        }

        /// <summary>
        /// When the device reports PasswordObj, the instance is set to 0 and no read is made.
        /// Otherwise it is read only for records older than Version1.
        /// </summary>
        private static void InitializeAccessLevelSelectionInstance(InitializationInformation initInfo)
        {
            if (initInfo.DataManager.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.PasswordObj))
            {
                initInfo.DefinitionData.AccessLevelSelectionInstance = 0;
                return;
            }

            // if our file is out of date or doesn't exist then go read from the coontroller
            if (initInfo.DefinitionData.Version < DpiModuleData.Version1)
            {
                var response = ReadAccessLevelSelectionInstance(initInfo.Connection, initInfo.Port, initInfo.IsVirtual);
                initInfo.Token.ThrowIfEnding(response.Result);
                initInfo.DefinitionData.AccessLevelSelectionInstance = response.Data;
                initInfo.UpdatedFromConnection = true;
            }
        }

        public static Response<ushort> ReadAccessLevelSelectionInstance(IConnection connection, byte portNumber, bool isVirtual)
        {
            DpiMessage message = MessageReadAccessLevelSelectionInstance(portNumber, isVirtual);
            return DpiCommTranslator.InterpretUInt16Read(connection.SendSyncIfValid(message), connection);
        }

        public static DpiMessage MessageReadAccessLevelSelectionInstance(byte portNumber, bool isVirtual)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x02,
                InstanceNumber = 0x0000,
                AttributeNumber = 0x0D,
            };
        }

        /// <summary>
        /// Gated by the PeriphSelParmList bit and read only for records older than Version1; the
        /// stored list is replaced, not extended.
        /// </summary>
        private static void InitializeControlSourceSelectParameterList(InitializationInformation initInfo)
        {
            if (!initInfo.DataManager.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.PeriphSelParmList))
            {
                return;
            }

            // if our file is out of date or doesn't exist then go read from the coontroller
            if (initInfo.DefinitionData.Version < DpiModuleData.Version1)
            {
                var response = ReadControlSourceSelectParameterList(initInfo.Connection, initInfo.Port, initInfo.IsVirtual);
                initInfo.Token.ThrowIfEnding(response.Result);
                initInfo.DefinitionData.ControlSourceSelectParameterList.Clear();
                initInfo.DefinitionData.ControlSourceSelectParameterList.AddRange(response.Data);
                initInfo.UpdatedFromConnection = true;
            }
        }

        public static Response<IList<ushort>> ReadControlSourceSelectParameterList(IConnection connection, byte portNumber, bool isVirtual)
        {
            DpiMessage message = MessageReadControlSourceSelectParameterList(portNumber, isVirtual);
            return InterpretReadPeripheralPortsParameterList(connection.SendSyncIfValid(message), connection);
        }

        public static DpiMessage MessageReadControlSourceSelectParameterList(byte portNumber, bool isVirtual)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x02,
                InstanceNumber = 0x0000,
                AttributeNumber = 0x0E,
            };
        }

        /// <summary>
        /// Unlike the other steps, a failed read here is tolerated: the stored AvailablePorts and
        /// UpdatedFromConnection stay as they were, and initialization continues.
        /// </summary>
        private static void InitializeAvailablePorts(InitializationInformation initInfo)
        {
            // if our file is out of date or doesn't exist then go read from the coontroller
            if (initInfo.DefinitionData.Version < DpiModuleData.Version1)
            {
                var response = ReadAvailablePorts(initInfo.Connection, initInfo.Port, initInfo.IsVirtual);
                if (response.Result.IsSuccess())
                {
                    initInfo.DefinitionData.AvailablePorts = response.Data;
                    initInfo.UpdatedFromConnection = true;
                }
            }
        }

        /// <summary>
        /// Uses the same port-mask decoder as ReadAvailablePeripheralPorts, with attribute 0x12.
        /// </summary>
        public static Response<PortBitFlags> ReadAvailablePorts(IConnection connection, byte portNumber, bool isVirtual)
        {
            DpiMessage message = MessageReadAvailablePorts(portNumber, isVirtual);
            return InterpretReadPortBitFlags(connection.SendSyncIfValid(message), connection);
        }

        public static DpiMessage MessageReadAvailablePorts(byte portNumber, bool isVirtual)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x02,
                InstanceNumber = 0x0000,
                AttributeNumber = 0x12,
            };
        }

        /// <summary>
        /// Devices without the VirtualAccess_Router extended bit get RequiredVirtualDevices.None.
        /// The same bit later decides whether port items are read from the device or taken from
        /// catalog data.
        /// </summary>
        private static void InitializeRequiredVirtualDevices(InitializationInformation initInfo)
        {
            if (!initInfo.DataManager.DeviceInfo.ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.VirtualAccess_Router))
            {
                initInfo.DefinitionData.RequiredVirtualDevs = RequiredVirtualDevices.None;
                return;
            }

            // if our file is out of date or doesn't exist then go read from the coontroller
            if (initInfo.DefinitionData.Version < DpiModuleData.Version1 && initInfo.DefinitionData.Version < DpiModuleData.VersionDdbV10)
            {
                // Reached only when the stored Version is below both Version1 and VersionDdbV10.
                var response = ReadRequiredVirtualDevices(initInfo.Connection, initInfo.Port, initInfo.IsVirtual);
                initInfo.Token.ThrowIfEnding(response.Result);
                initInfo.DefinitionData.RequiredVirtualDevs = response.Data;
                initInfo.UpdatedFromConnection = true;
            }
        }

        public static Response<RequiredVirtualDevices> ReadRequiredVirtualDevices(IConnection connection, byte portNumber, bool isVirtual)
        {
            DpiMessage message = MessageReadRequiredVirtualDevices(portNumber, isVirtual);
            return InterpretReadRequiredVirtualDevices(connection.SendSyncIfValid(message), connection);
        }

        public static DpiMessage MessageReadRequiredVirtualDevices(byte portNumber, bool isVirtual)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x02,
                InstanceNumber = 0x0000,
                AttributeNumber = 0x14,
            };
        }

        /// <summary>
        /// Casts the 16-bit value straight to RequiredVirtualDevices, keeping any bits that have no
        /// name.
        /// </summary>
        public static Response<RequiredVirtualDevices> InterpretReadRequiredVirtualDevices(OnlineResponseMessage response, IConnection connection)
        {
            Response<ushort> baseResult = DpiCommTranslator.InterpretUInt16Read(response, connection);
            if (!baseResult.Result.IsSuccess())
            {
                return new Response<RequiredVirtualDevices>(baseResult.Result);
            }

            return new Response<RequiredVirtualDevices>((RequiredVirtualDevices)baseResult.Data, response.ReceiveTimeStamp);
        }

        /// <summary>
        /// Mirrors InitializeAccessLevelSelectionInstance. With PasswordObj the selections list is
        /// emptied; otherwise, for records older than Version1, it is read from the selection
        /// object at the instance stored by the earlier step.
        /// </summary>
        private static void InitializeAccessLevelSelections(InitializationInformation initInfo)
        {
            if (initInfo.DataManager.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.PasswordObj))
            {
                initInfo.DefinitionData.AccessLevelSelections.Clear();
                return;
            }

            // if our file is out of date or doesn't exist then go read from the coontroller
            if (initInfo.DefinitionData.Version < DpiModuleData.Version1)
            {
                // IsInternational is passed as isUnicode, which selects the selection class and
                // the string format.
                var response = ReadSelectionObjectSelections(initInfo.DefinitionData.AccessLevelSelectionInstance, initInfo.Connection, initInfo.Port, initInfo.IsVirtual, initInfo.IsInternational);
                initInfo.Token.ThrowIfEnding(response.Result);
                initInfo.DefinitionData.AccessLevelSelections.Clear();
                // Only the selection values, which are the keys, are kept; the text of each
                // selection is dropped.
                initInfo.DefinitionData.AccessLevelSelections.AddRange(response.Data.Keys);
                initInfo.UpdatedFromConnection = true;
            }
        }

        /// <summary>
        /// Reads a selection object in two phases: first the number of choices from attribute 1,
        /// then one request per choice at attribute index + 2. For example, choice 0 is at
        /// attribute 2 and choice 3 is at attribute 5.
        /// </summary>
        public static Response<SortedList<ushort, string>> ReadSelectionObjectSelections(uint selectionInstance, IConnection connection, byte portNumber, bool isVirtual, bool isUnicode)
        {
            DpiMessage message = MessageReadSelectionObjectNumberOfChoices(selectionInstance, portNumber, isVirtual, isUnicode);
            Response<ushort> count = DpiCommTranslator.InterpretUInt16Read(connection.SendSyncIfValid(message), connection);
            if (!count.Result.IsSuccess())
            {
                // A device that does not support the count attribute is treated as having no
                // choices, so the caller receives an empty, successful list instead of an error.
                if (count.Result is DpiResult 
                        && ((DpiResult)count.Result).ErrorCode == DpiError.AttributeNotSupported)
                {
                    return new Response<SortedList<ushort, string>>(new SortedList<ushort, string>(), DateTime.UtcNow);
                }

                // Any other failure is passed through without data.
                return new Response<SortedList<ushort, string>>(count);
            }

            // A count of 0 makes no further requests and returns an empty, successful list.
            ushort actualCount = count.Data;
            var result = new SortedList<ushort, string>();
            for (ushort index = 0; index < actualCount; ++index)
            {
                message = MessageReadSelectionObjectSelection(selectionInstance, index, portNumber, isVirtual, isUnicode);
                Response<Tuple<ushort, string>> selection = InterpretReadSelectionObjectSelection(connection.SendSyncIfValid(message), connection, isUnicode);
                if (!selection.Result.IsSuccess())
                {
                    // One failed choice fails the whole read, and the choices gathered so far are
                    // discarded.
                    return new Response<SortedList<ushort, string>>(selection);
                }

                // Keys are the selection values read from the device; the callers keep only these
                // keys.
                result[selection.Data.Item1] = selection.Data.Item2;
            }

            // Timestamped with DateTime.UtcNow, not with the receive time of any single reply.
            return new Response<SortedList<ushort, string>>(result, DateTime.UtcNow);
        }

        /// <summary>
        /// The isUnicode flag selects class 0x2B instead of 0x1A. Both classes use attribute 1 for
        /// the count.
        /// </summary>
        public static DpiMessage MessageReadSelectionObjectNumberOfChoices(uint selectionInstance, byte portNumber, bool isVirtual, bool isUnicode)
        {
            if (isUnicode)
            {
                return new DpiMessage
                {
                    ServiceType = DpiService.DpiGet,
                    Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                    ClassNumber = 0x2B,
                    InstanceNumber = (ushort)selectionInstance,
                    AttributeNumber = 0x01,
                };
            }

            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x1A,
                InstanceNumber = (ushort)selectionInstance,
                AttributeNumber = 0x01,
            };
        }

        /// <summary>
        /// The attribute is accessLevelIndex + 2 taken as a byte, so index 0 asks for attribute 2.
        /// The class is chosen the same way as in MessageReadSelectionObjectNumberOfChoices.
        /// </summary>
        public static DpiMessage MessageReadSelectionObjectSelection(uint instance, ushort accessLevelIndex, byte portNumber, bool isVirtual, bool isUnicode)
        {
            if (isUnicode)
            {
                return new DpiMessage
                {
                    ServiceType = DpiService.DpiGet,
                    Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                    ClassNumber = 0x2B,
                    InstanceNumber = (ushort)instance,
                    AttributeNumber = (byte)(accessLevelIndex + 2),
                };
            }

            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x1A,
                InstanceNumber = (ushort)instance,
                AttributeNumber = (byte)(accessLevelIndex + 2),
            };
        }

        /// <summary>
        /// Decodes one choice: after the base DPI header comes the text, then a 16-bit selection
        /// value. Unicode replies use TryGetStringN, and the others use TryGetString with a length
        /// of 16. The parse results are combined into result and checked once, after the value has
        /// been read.
        /// </summary>
        public static Response<Tuple<ushort, string>> InterpretReadSelectionObjectSelection(OnlineResponseMessage response, IConnection connection, bool isUnicode)
        {
            Result result;

            int index = 0;
            result = DpiCommTranslator.InterpretBaseDpi(response, ref index, connection);
            if (!result.IsSuccess())
            {
                return new Response<Tuple<ushort, string>>(result);
            }

            string value;
            if (isUnicode)
            {
                result |= DpiParsing.TryGetStringN(response.Data, ref index, out value);
            }
            else
            {
                result |= DpiParsing.TryGetString(response.Data, 16, ref index, out value);
            }

            ushort selectionValue;
            // The value follows the string, so index must already be past the string when this is
            // read.
            result |= DpiParsing.TryGetUInt16(response.Data, ref index, out selectionValue);
            if (!result.IsSuccess())
            {
                MessageHelper.AppendOriginalMessageToLog(result, response.OriginalMessage);
                return new Response<Tuple<ushort, string>>(result);
            }

            // The tuple holds the selection value first and the text second.
            return new Response<Tuple<ushort, string>>(new Tuple<ushort, string>(selectionValue, value), response.ReceiveTimeStamp);
        }

        /// <summary>
        /// Runs only for records older than Version1. The list is cleared first, so afterwards it
        /// holds only entries from this run, or nothing if the catalog has no drivers.
        /// </summary>
        private static void InitializePeripheralPortItems(InitializationInformation initInfo)
        {
            // if our file is out of date or doesn't exist then go read from the coontroller
            if (initInfo.DefinitionData.Version < DpiModuleData.Version1)
            {
                initInfo.DefinitionData.PeripheralPortItems.Clear();

                if (initInfo.DataManager.DeviceInfo.ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.VirtualAccess_Router))
                {
                    // Depends on the AvailablePeripheralPorts mask stored by the earlier
                    // InitializeAvailablePeripheralPorts step.
                    var response = ReadPeripheralPortItems(initInfo.Connection, initInfo.Port, initInfo.IsVirtual, initInfo.DefinitionData.AvailablePeripheralPorts);
                    initInfo.Token.ThrowIfEnding(response.Result);
                    initInfo.DefinitionData.PeripheralPortItems.AddRange(response.Data);
                    initInfo.UpdatedFromConnection = true;
                }
                else
                {
                    // Without the router bit, the driver lists come from the data manager's
                    // CatalogData. An empty result leaves UpdatedFromConnection unchanged.
                    var data = InitializePeripheralPortItemsFromCatalogXml(initInfo.DataManager.CatalogData, initInfo.DefinitionData.AvailablePeripheralPorts);
                    if (data.Count > 0)
                    {
                        initInfo.DefinitionData.PeripheralPortItems.AddRange(data);
                        initInfo.UpdatedFromConnection = true;
                    }
                }
            }
        }

        /// <summary>
        /// For each port 1 through 15 whose bit is set in validPorts, reads the driver count and
        /// then the driver list in segments, producing one item per queried port. For example, a
        /// mask of 0x000A sets bits 1 and 3, so ports 1 and 3 are queried; bit 0 is never examined.
        /// </summary>
        public static Response<IList<PeripheralPortsDefinitionItemData>> ReadPeripheralPortItems(IConnection connection, byte portNumber, bool isVirtual, PortBitFlags validPorts)
        {
            IList<PeripheralPortsDefinitionItemData> peripheralPortDatas = new List<PeripheralPortsDefinitionItemData>();
            for (ushort portNo = 1; portNo <= 15; ++portNo)
            {
                // 1 << portNo gives 0x0002 for port 1 and 0x8000 for port 15.
                if ((validPorts & (PortBitFlags)(1 << portNo)) != 0)
                {
                    var message = MessageReadNumberOfCompatibleDrivers(portNumber, isVirtual, portNo);
                    var numDrivers = DpiCommTranslator.InterpretUInt16Read(connection.SendSyncIfValid(message), connection);
                    // Any failed count or segment aborts the whole read and discards the items
                    // already built.
                    if (!numDrivers.Result.IsSuccess())
                    {
                        return new Response<IList<PeripheralPortsDefinitionItemData>>(numDrivers);
                    }

                    var portItemData = new PeripheralPortsDefinitionItemData()
                    {
                        Instance = portNo,
                    };

                    // Reads numDrivers / 24 + 1 segments, numbered from 0. For example, 50 drivers
                    // give 50 / 24 = 2, so segments 0, 1 and 2; exactly 24 give segments 0 and 1;
                    // 0 drivers still make one request for segment 0.
                    for (ushort index = 0; index <= (numDrivers.Data / 24); ++index)
                    {
                        message = MessageReadCompatibleDriversList(portNumber, isVirtual, portNo, index);
                        var drivers = InterpretReadCompatibleDriversList(connection.SendSyncIfValid(message), connection);
                        if (drivers.Result.IsSuccess())
                        {
                            // Segments are appended in the order they were requested, so the
                            // driver list keeps the device's order.
                            portItemData.CompatibleDrivers.AddRange(drivers.Data);
                        }
                        else
                        {
                            return new Response<IList<PeripheralPortsDefinitionItemData>>(drivers);
                        }
                    }

                    peripheralPortDatas.Add(portItemData);
                }
            }

            // Timestamped with DateTime.UtcNow, because the result is built from many replies.
            return new Response<IList<PeripheralPortsDefinitionItemData>>(peripheralPortDatas, DateTime.UtcNow);
        }

        /// <summary>
        /// Initializes PeripheralPortItems dictionary from data in a xml produced by the DriverIdTool for connections to
        /// older controller types which don't support the infrastructrure required to read the drivers via CIP commands.
        /// IntializeCatalogData() must have been called first to properly load the CatalogData object.
        /// </summary>
        /// <param name="peripheralPortCatalogData">PeripheralPortCatalogData created from the information read from the device driver database</param>
        /// <param name="validPorts">Which ports are valid on this device</param>
        /// <returns>IList<PeripheralPortsDefinitionItemData> containing the drivers per port</returns>
        public static IList<PeripheralPortsDefinitionItemData> InitializePeripheralPortItemsFromCatalogXml(PeripheralPortCatalogData peripheralPortCatalogData, PortBitFlags validPorts)
        {
            // Returns an empty list, never null, when there is no catalog data or when no valid
            // port has drivers.
            IList<PeripheralPortsDefinitionItemData> peripheralPortItemData = new List<PeripheralPortsDefinitionItemData>();

            // there is no catalog xml data
            if (peripheralPortCatalogData == null)
            {
                return peripheralPortItemData;
            }

            for (ushort portNo = 1; portNo <= 15; ++portNo)
            {
                // Walks the ports the same way as ReadPeripheralPortItems, checking bits 1 through
                // 15 of validPorts.
                if ((validPorts & (PortBitFlags)(1 << portNo)) != 0)
                {
                    // Ports that are missing from DriverInfo, mapped to null, or that have an
                    // empty driver list get no item at all.
                    if (peripheralPortCatalogData.DriverInfo.ContainsKey(portNo) && peripheralPortCatalogData.DriverInfo[portNo] != null
                        && peripheralPortCatalogData.DriverInfo[portNo].Count > 0) 
                    {
                        var portItemData = new PeripheralPortsDefinitionItemData()
                        {
                            Instance = portNo,
                        };
  
                        portItemData.CompatibleDrivers.AddRange(peripheralPortCatalogData.DriverInfo[portNo]);

                        peripheralPortItemData.Add(portItemData);
                    }
                }
            }

            return peripheralPortItemData;
        }

        /// <summary>
        /// The instance is the peripheral port number, unlike the other class 0x02 requests here,
        /// which use instance 0.
        /// </summary>
        public static DpiMessage MessageReadNumberOfCompatibleDrivers(byte portNumber, bool isVirtual, ushort instance)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x02,
                InstanceNumber = instance,
                AttributeNumber = 0x04,
            };
        }

        /// <summary>
        /// The segment index is sent as service data through BitConverter.GetBytes, giving two
        /// bytes in host byte order.
        /// </summary>
        public static DpiMessage MessageReadCompatibleDriversList(byte portNumber, bool isVirtual, ushort instance, ushort index)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x02,
                InstanceNumber = instance,
                AttributeNumber = 0x05,
                ServiceData = BitConverter.GetBytes(index),
            };
        }
        
        /// <summary>
        /// Interprets one segment of the compatible drivers list.
        /// Each 4-byte entry holds the 16-bit Driver ID followed by two bytes of revision information.
        /// The list is read in segments; the number of segments to read is derived from the
        /// number of compatible drivers divided by 24.
        /// </summary>
        /// <param name="response">The incoming OnlineResponseMessage object to interpret.</param>
        /// <param name="connection">The connection object which originated this request.</param>
        /// <returns>The interpreted OnlineResponseMessage object.</returns>
        public static Response<IList<DriverInfo>> InterpretReadCompatibleDriversList(OnlineResponseMessage response, IConnection connection)
        {
            Result result;

            int indexRead = 0;
            result = DpiCommTranslator.InterpretBaseDpi(response, ref indexRead, connection);
            if (!result.IsSuccess())
            {
                return new Response<IList<DriverInfo>>(result);
            }

            // length is no longer read from the message, it is expected to read the driver info to the end of the message
            if ((response.Data.Length - indexRead) % 4 != 0)
            {
                // Everything after the header must split into whole 4-byte entries. For example,
                // 10 remaining bytes fail here, while 0 remaining bytes pass and give an empty
                // list.
                result = new Result("unexpected size", string.Empty, Properties.Resources.InvalidResponse_Message);
                MessageHelper.AppendOriginalMessageToLog(result, response.OriginalMessage);
                return new Response<IList<DriverInfo>>(result);
            }

            IList<DriverInfo> driverInfos = new List<DriverInfo>();
            while (response.Data.Length > indexRead)
            {
                // The constructor arguments are the third byte as signed, the 16-bit ID from the
                // first two bytes, and the fourth byte unsigned. For example, entry bytes 34 12 02
                // 05 give (2, 0x1234, 5) on a little-endian host.
                driverInfos.Add(
                    new DriverInfo(
                        (sbyte)response.Data[indexRead + 2],
                        BitConverter.ToUInt16(response.Data, indexRead),
                        response.Data[indexRead + 3]));
                indexRead += 4;
            }

            return new Response<IList<DriverInfo>>(driverInfos, response.ReceiveTimeStamp);
        }

        /// <summary>
        /// For records older than Version1_1, reads user-set choices from the instance stored by
        /// InitializeUserSetSelectionInstance; as with access levels, only the keys are kept.
        /// </summary>
        private static void InitializeUserSetSelections(InitializationInformation initInfo)
        {
            if (!initInfo.DataManager.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.UserSets))
            {
                return;
            }

            // if our file is out of date or doesn't exist then go read from the coontroller
            if (initInfo.DefinitionData.Version < DpiModuleData.Version1_1)
            {
                var response = ReadSelectionObjectSelections(initInfo.DefinitionData.UserSetSelectionInstance, initInfo.Connection, initInfo.Port, initInfo.IsVirtual, initInfo.IsInternational);
                initInfo.Token.ThrowIfEnding(response.Result);
                initInfo.DefinitionData.UserSetSelections.Clear();
                initInfo.DefinitionData.UserSetSelections.AddRange(response.Data.Keys);
                initInfo.UpdatedFromConnection = true;
            }
        }

        /// <summary>
        /// Creates an empty data object (RecordInfo).
        /// </summary>
        /// <returns>An implementation of RecordInfo.</returns>
        public RecordInfo CreateEmptyData()
        {
            // Returns the record type that UpgradeDefinitionData and SetData cast definition data
            // to.
            return new PeripheralPortsDefinitionData();
        }

        /// <summary>
        /// Sets data into the target table.
        /// </summary>
        /// <param name="databaseData">
        /// The databaseData to assign to the target.
        /// </param>
        /// <param name="target">
        /// The target of the databaseData assignment.
        /// </param>
        public void SetData(RecordInfo databaseData, IDataManager target)
        {
             ((IDpiPeripheralPortsClass)target).DefinitionData = (PeripheralPortsDefinitionData)databaseData;
        }
    }
}
