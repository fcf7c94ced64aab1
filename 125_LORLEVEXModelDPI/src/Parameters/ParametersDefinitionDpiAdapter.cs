/*
 * Brings a DPI device's cached parameter definition data up to DpiModuleData.Version1 by querying
 * the device over an IConnection, and supplies empty records and load ratios for the definition
 * cache. UpgradeDefinitionData builds one InitInfo that every step shares. It then runs, in order,
 * the class-level reads (maximum password value, SI datalink count), the per-parameter item reads
 * with their extra data, and the indirect selector lists, and finally stamps the record's version.
 * Which per-parameter path runs depends on the record's starting version, whether the device is
 * virtual, and whether it uses Unicode strings. Every device request is a DpiGet on class 0x03,
 * built by the public MessageRead* helpers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.Message;
using Tuple = System.Tuple;

namespace LORLEVEX.Model.DPI.Parameters
{
    // ReSharper disable BitwiseOperatorOnEnumWithoutFlags
    // ReSharper disable once ClassNeverInstantiated.Global
    public class ParametersDefinitionDpiAdapter : IConnectionDefinitionAdapter, IDefinitionCacheAdapter
    {
        /// <summary>
        /// Byte length of the fixed ANSI offline record parsed by TryGetAnsiOfflineFull: its last
        /// field, Offset, is two bytes at offset 66, so the record ends at 68.
        /// </summary>
        public const int OfflineFullByteSize = 68;
        /// <summary>
        /// Returns a fresh ParameterDefinitionData, which is the concrete record type that SetData
        /// and the upgrade steps cast to.
        /// </summary>
        public RecordInfo CreateEmptyData()
        {
            return new ParameterDefinitionData();
        }

        /// <summary>
        /// Both casts throw InvalidCastException if the cache passes any other record or owner
        /// type.
        /// </summary>
        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiParametersClass)target).DefinitionData = (ParameterDefinitionData)databaseData;
        }

        /// <summary>
        /// The first threshold the record's version meets decides the value: Version1 and later
        /// gives null, VersionDdbV8 or VersionDdbV1 gives 20, and anything older gives 500.
        /// </summary>
        public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
        {
            // return updated version
            if (definitionData.Version >= DpiModuleData.Version1)
                return null;

            // return old version
            if (definitionData.Version >= DpiModuleData.VersionDdbV8)
                return 20; // for V8 enough new messages to not require more slowdown then old version

            // return old version
            if (definitionData.Version >= DpiModuleData.VersionDdbV1)
                return 20; // 50 msg/sec + extra calls at bottom -> 20 sec

            // return old version
            return 500;// for V1 cam be slower since 2 messages are used per parameter, so max 25 msg/sec with 500
        }

        /// <summary>
        /// Each Init* helper returns early once Version reaches Version1, so the version is raised
        /// only at the very end. Raising it earlier would turn every later step into a no-op. Once
        /// the version has been raised, later calls return at the first check.
        /// </summary>
        public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData,
            IConnection connection, out bool updatedDataFromConnection)
        {
            // Assigned before any early return, because C# requires out parameters to be set on
            // every path.
            updatedDataFromConnection = false;

            var dpiParameter = (IDpiParametersClass)owner;

            // trivial case
            if (definitionData.Version >= DpiModuleData.Version1)
                return;

            // wait until definition data for boot mode n/a
            var supportOptions = dpiParameter.DeviceInfo.SupportBits.Data.Value;
            // Returns without raising Version, so a later call, made once the device has left boot
            // mode, repeats the whole upgrade.
            if (DpiInterpreter.IsInBootMode(supportOptions))
                return;

            // Every step receives this single object. Steps read the connection details from it
            // and write results into Data, LanguageTemp and UpdatedDataFromConnection.
            var info = new InitInfo()
            {
                Token = token,
                Owner = dpiParameter,
                Data = (ParameterDefinitionData)definitionData,
                LanguageTemp = dpiParameter.ParLanguageDataFromDefinition(),
                Connection = connection,
                Port = dpiParameter.PortNumber,
                IsVirtual = dpiParameter.IsVirtualDevice,
                IsInternational = DpiInterpreter.IsUnicode(dpiParameter.DeviceInfo.ExtendedSupportBits.ConstantOptions),
            };

            /// Special cases:
            // Prior to version 1 (before kFirmRevAttribReads) online
            // Ethernet RemoteIO Dual had problems getting ddb file
            // online. In these cases short pcm off connects but long pcm on
            // connects. With the pcm on, we are able to "manually" read
            // from the device memory to get the file. Delay until limited dpi
            // implementation. Assume long pcm on.

            info.ReloadBadVirtualDdbOnDual = info.IsVirtual && info.Owner.Port.IsDual && info.Data.Version < DpiModuleData.Version1;

            token.Progress.Report(info.IsVirtual ? Resources.SettingUpHostParameters : Resources.SettingUpParameters);

            // These two steps read class-level attributes that do not depend on the parameter
            // list, so they run before the per-parameter work.
            List<Action<InitInfo>> updates = new List<Action<InitInfo>>();
            updates.Add(InitMaxPasswordValue);          // Re-evaluated at runtime, based on target status
            updates.Add(InitNumSiDatalinks);            // Re-evaluated at runtime, based on target status

            for (var i = 0; i < updates.Count; ++i)
            {
                updates[i].Invoke(info);
            }

            // Progress is split with weights 19 and 1 between the per-parameter items and the
            // class indirect lists.
            var tokens = token.Split(new uint[] { 19, 1 });
            InitParameterItems(info, tokens[0]);
            InitIndirectLists(info, tokens[1]);

            // The flag collected by the steps is handed back to the caller before the record's
            // version is raised below.
            updatedDataFromConnection = info.UpdatedDataFromConnection;
            
            // update internal values
            definitionData.Version = DpiModuleData.Version1;
        }

        /// <summary>
        /// Picks one of three ways to fill the parameter items from the record's starting version
        /// and the device type. Two of those paths re-read only the Bool descriptors and return at
        /// once, which skips InitExtraData. The other paths rebuild or extend the items, then fetch
        /// each parameter's default link, bit mask and indirect selector list.
        /// </summary>
        private void InitParameterItems(InitInfo info, TaskToken token)
         {
            // The progress is reported as complete so that the parent token still reaches 100%
            // when nothing is left to do.
            if (info.Data.Version >= DpiModuleData.Version1)
            {
                token.Progress.Report(1.0);
                return;
            }

            // The main item reads get weight 10 and the per-parameter extra data gets weight 3.
            var mainTokens = token.Split(new uint[] { 10, 3 });

            // retrieve main parameter items
            if (info.IsInternational)
            {
                // A Unicode record at VersionDdbV8 or later already holds the item data, so only
                // the Bool descriptors are refreshed.
                if (info.Data.Version >= DpiModuleData.VersionDdbV8)
                {
                    InitBitParameterDescriptors(info, mainTokens[0]);
                    return;
                }
                else
                {
                    //DPI_International parameter descriptor can have bad description if mask bit not supported
                    InitParameterItems_International(info, mainTokens[0]);
                }
            }
            else
            {
                // A non-virtual record at VersionDdbV1 or later takes the same shortcut. Virtual
                // devices always fall through to the old path, where they still get InitExtraData.
                if (info.Data.Version >= DpiModuleData.VersionDdbV1 && !info.IsVirtual)
                {
                    InitBitParameterDescriptors(info, mainTokens[0]);
                    return;
                }
                else
                {
                    // Below VersionDdbV1 this rebuilds every item from attribute 6. Between
                    // VersionDdbV1 and VersionDdbV8 it only adds the extended descriptors. From
                    // VersionDdbV8 on (virtual devices only) it does nothing.
                    InitParameterItems_Old(info, mainTokens[0]);
                }
            }

            // Reported explicitly so the first sub-token reads as finished, even on paths whose
            // reads report little progress of their own.
            mainTokens[0].Progress.Report(1.0); // 100% complete

            // retrieve extra data items (bit mask, help instance and default link)
            InitExtraData(info, mainTokens[1]);
            mainTokens[1].Progress.Report(1.0); // 100% complete
        }

        /// <summary>
        /// Runs three sequential round trips per parameter: default link, bit mask and indirect
        /// list. Each step decides for itself whether the parameter needs it.
        /// </summary>
        private void InitExtraData(InitInfo info, TaskToken token)
        {
            var count = (double)info.Data.Parameters.Count;
            var written = 0;
            var extraDataMask = info.IsVirtual ? Resources.SettingUpHostParameterAux : Resources.SettingUpParameterAux;
            // InitBitMask and InitParameterIndirectList write replacement items back into
            // Parameters, so the loop walks a snapshot of the keys rather than the live
            // collection.
            foreach (var p in info.Data.Parameters.Keys.ToList())
            {
                // The count is a double so the ratio is fractional, and progress is reported
                // before each parameter's work, starting at 0. For example, 4 parameters report 0,
                // 0.25, 0.5 and 0.75. With no parameters the loop body never runs, so nothing is
                // divided by zero.
                token.Progress.Report(written / count, string.Format(CultureInfo.CurrentCulture, extraDataMask, p));
                InitDfltLink(info, p);
                InitBitMask(info, p);
                InitParameterIndirectList(info, p);
                written++;
            }
        }

        /// <summary>
        /// Retrieves Maximum Password Value attribute from parameter class, and stores it.
        /// </summary>
        /// <param name="info"></param>
        private static void InitMaxPasswordValue(InitInfo info)
        {
            // Records already at Version1 keep their stored value.
            if (info.Data.Version >= DpiModuleData.Version1)
                return;

            // no ability to support entering in parameter passwords or parameter maximum password
            // hence - dont need to read it in
            if (!DpiInterpreter.IsParamPasswordSupported(info.Owner.DeviceInfo.SupportBits.ConstantOptions))
            {
                // Without password support the maximum is stored as 0 and no request is sent.
                info.Data.MaximumPasswordValue = 0;
                return;
            }


            // "Some products with old firmwares do not support parameter instance 29"
            // don't use parameter instance for these products
            if (!info.Owner.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.Parm_Max_PasswordValue))
            {
                // Devices that lack the Parm_Max_PasswordValue option get 65535, the largest
                // ushort, instead of a read.
                info.Data.MaximumPasswordValue = 65535;
                return;
            }

            // read from device
            var response = ReadMaximumPasswordValue(info.Connection, info.Port, info.IsVirtual);
            // A failed read ends the task through the shared token before anything is stored, so
            // the record keeps its previous value.
            response.Result.ThrowIfEnding(info.Token);

            info.Data.MaximumPasswordValue = response.Data;
            info.UpdatedDataFromConnection = true;
        }

        /// <summary>
        /// Retrieves Maximum Password Value attribute from parameter class
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="portNumber"></param>
        /// <param name="virtualPort"></param>
        /// <returns></returns>
        public static Response<ushort> ReadMaximumPasswordValue(IConnection connection, byte portNumber, bool virtualPort)
        {
            // The request is sent synchronously and its payload is interpreted as a single UInt16.
            var message = MessageReadMaximumPasswordValue(portNumber, virtualPort);
            return connection.SendSyncIfValid(message).InterpretUInt16Read(connection);
        }

        /// <summary>
        /// A DpiGet of attribute 11 on instance 0 of class 0x03, addressed through the path for
        /// this port and virtual flag.
        /// </summary>
        public static DpiMessage MessageReadMaximumPasswordValue(byte portNumber, bool virtualPort)
        {
            return new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 0x03,
                InstanceNumber = 0,
                AttributeNumber = (byte)11,
            };
        }

        /// <summary>
        /// Retrieves Num SI Dalinks attribute from parameter class, and stores it.
        /// </summary>
        /// <param name="info"></param>
        private static void InitNumSiDatalinks(InitInfo info)
        {
            // Same version guard as the other init steps, so upgraded records are left untouched.
            if (info.Data.Version >= DpiModuleData.Version1)
                return;

            // The datalink count is read only when the extended support options include
            // DatalinkListAttr. Otherwise it is stored as 0.
            if(!info.Owner.DeviceInfo.ExtendedSupportBits.ConstantOptions.HasFlag((DpiProductExtendedSupportOptions.DatalinkListAttr)))
            {
                info.Data.NumberOfSiDatalinks = 0;
                return;
            }

            // Any failure ends the task through the shared token. On success the value is stored
            // and the connection flag is set.
            var response = ReadNumberSIDatalinks(info.Connection, info.Port, info.IsVirtual);
            response.Result.ThrowIfEnding(info.Token);

            info.Data.NumberOfSiDatalinks = response.Data;
            info.UpdatedDataFromConnection = true;
        }

        /// <summary>
        /// Synchronous UInt16 read of the message below.
        /// </summary>
        public static Response<ushort> ReadNumberSIDatalinks(IConnection connection, byte portNumber, bool virtualPort)
        {
            var message = MessageReadNumberSIDatalinks(portNumber, virtualPort);
            return connection.SendSyncIfValid(message).InterpretUInt16Read(connection);
        }

        /// <summary>
        /// A DpiGet of attribute 16 on instance 0 of class 0x03.
        /// </summary>
        public static DpiMessage MessageReadNumberSIDatalinks(byte portNumber, bool virtualPort)
        {
            return new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 0x03,
                InstanceNumber = 0,
                AttributeNumber = (byte)16,
            };
        }

        /// <summary>
        /// The returned count is the upper bound that ReadOfflineInfo loops to when it reads
        /// instances 1 to N.
        /// </summary>
        public static Response<ushort> ReadNumberInstances(IConnection connection, byte portNumber, bool virtualPort)
        {
            var message = MessageReadNumberInstances(portNumber, virtualPort);
            return connection.SendSyncIfValid(message).InterpretUInt16Read(connection);
        }

        /// <summary>
        /// A DpiGet of attribute 0 on instance 0 of class 0x03.
        /// </summary>
        public static DpiMessage MessageReadNumberInstances(byte portNumber, bool virtualPort)
        {
            return new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 0x03,
                InstanceNumber = 0,
                AttributeNumber = (byte)0,
            };
        }

        /// <summary>
        /// Reads all fourteen type-specific selector lists, using each enum value as an instance
        /// number, and stores them in IndirectLists under that enum key. A physical device is
        /// queried only when at least one parameter's extended descriptor is indirect. A virtual
        /// device always reads all fourteen lists. Records at VersionDdbV8 or later skip the step
        /// entirely.
        /// </summary>
        private void InitIndirectLists(InitInfo info, TaskToken token)
        {
            if (info.Data.Version >= DpiModuleData.VersionDdbV8)
                return;

            // only init if not virtual device
            if (!info.IsVirtual)
            {
                // must verify if indirection used
                if (!info.Data.Parameters.Values.Any(a => a.ExtendedDescriptor.IsIndirect()))
                    return;
            }

            // update status
            if(info.IsVirtual)
                token.Progress.Report(Resources.SettingUpHostParameterClassAux);
            else
                token.Progress.Report(Resources.SettingUpParameterClassAux);

            // create all tokens
            var instances = new List<DpiIndirectTypeSpecificInstances>
            {
                DpiIndirectTypeSpecificInstances.AnalogInputList,
                DpiIndirectTypeSpecificInstances.DigitalInputList,
                DpiIndirectTypeSpecificInstances.FeedBackList,
                DpiIndirectTypeSpecificInstances.AnalogOutputList,
                DpiIndirectTypeSpecificInstances.DigitalOutputList,
                DpiIndirectTypeSpecificInstances.UndefinedType5,
                DpiIndirectTypeSpecificInstances.UndefinedType6,
                DpiIndirectTypeSpecificInstances.UndefinedType7,
                DpiIndirectTypeSpecificInstances.UndefinedType8,
                DpiIndirectTypeSpecificInstances.UndefinedType9,
                DpiIndirectTypeSpecificInstances.UndefinedType10,
                DpiIndirectTypeSpecificInstances.UndefinedType11,
                DpiIndirectTypeSpecificInstances.UndefinedType12,
                DpiIndirectTypeSpecificInstances.UndefinedType13,
            };

            // Each list gets an equal share of this step's progress.
            var tokens = token.Split(instances.Count);

            for (var ii = 0; ii < instances.Count; ++ii)
            {
                var instance = instances[ii];
                // The enum value is cast to ushort to serve as the instance number. An existing
                // entry for the same enum key is overwritten.
                var list = InitSingleIndirectList(info, (ushort)instance, tokens[ii]);
                info.Data.IndirectLists[instance] = list;
            }

            // Set even when every list comes back empty, because the lists were still read from
            // the device.
            info.UpdatedDataFromConnection = true;
        }

        /// <summary>
        /// For one indirect parameter, swaps its item for a ParameterDefinitionItemIndirectData and
        /// appends the selector numbers read from that parameter's own instance.
        /// </summary>
        private void InitParameterIndirectList(InitInfo info, ushort parameter)
        {
            if (info.Data.Version >= DpiModuleData.VersionDdbV8)
                return;

            var parameterDef = info.Data.Parameters[parameter];

            if (!parameterDef.ExtendedDescriptor.IsIndirect())
                return;

            // force unsigned
            if (parameterDef.Descriptor.HasFlag(DpiParameterDescriptor.SignType))
            {
                Logger.Instance.Error("Parameter reference has signed data type");                
                // The sign flag is cleared before the item is wrapped, so the wrapped item is
                // created from the unsigned descriptor.
                parameterDef.Descriptor &= ~DpiParameterDescriptor.SignType;
            }
            
            // update item
            info.Data.Parameters[parameter] = new ParameterDefinitionItemIndirectData(parameterDef);

            // This uses a child of the overall task token rather than the per-step token that
            // InitExtraData drives. That keeps these short reads from changing InitExtraData's
            // progress.
            var childToken = info.Token.GetZeroChild();

            // retrieve all indirect parameter numbers
            var indirects = InitSingleIndirectList(info, parameter, childToken);

            // and append list
            ((ParameterDefinitionItemIndirectData)info.Data.Parameters[parameter]).SelectorList.AddRange(indirects);
        }

        // For Each instance - need to determine num instances in that instance
        // based on that number - send an appropriate amount of messages to read through item structure
        private List<ushort> InitSingleIndirectList(InitInfo info, ushort instance, TaskToken token)
        {
            // get list length
            ushort indirectCount = ReadNumberOfIndirects(info.Connection, info.Port, info.IsVirtual, instance).GetIfValid(token);

            // cannot support more than 240 indirect parameters, since firmware is limited to 255 bytes of data
            if (indirectCount > 240)
            {
                // The count comes from attribute 1 of the instance, and a failed read ends the
                // task. A count above 240 ends the task with TooManyIndirectPars before any list
                // data is requested.
                token.ThrowIfEnding(new Result("too many indirect parameters", string.Empty,
                    Resources.TooManyIndirectPars));
            }

            // Each message fetches one chunk of the list from consecutive attributes starting at
            // 2, one per 48 entries. So 240 entries need five messages, at attributes 2 to 6, and
            // a count of 0 sends none and returns an empty list.
            List<Tuple<OnlineMessage, string, object>> list = new List<Tuple<OnlineMessage, string, object>>();
            byte attributeNumber = 2; // indirect lists are all stored starting at attribute 2
            // The loop only decides how many chunk messages to build; ii itself is not used inside
            // it.
            for (var ii = 0; ii < indirectCount; ii += 6 * 8)
            {
                var message = MessageReadIndirectList(info.Port, info.IsVirtual, instance);
                message.AttributeNumber = attributeNumber;
                attributeNumber++;
                list.Add(new Tuple<OnlineMessage, string, object>(message, null, null));
            }

            // All chunk requests are sent together, and responses are matched to chunks by
            // position. Response ii therefore holds entries ii*48 onward.
            var responses = info.Connection.SendMultipleMessages(token, list);

            List<ushort> result = new List<ushort>();
            for (var ii = 0; ii < responses.Count; ++ii)
            {
                var res = responses[ii];

                // Each response carries at most 48 selector numbers; the last one carries the
                // remainder. Example: indirectCount = 100 gives lengths 48, 48 and 4.
                var length = Math.Min(indirectCount - ii * 6 * 8, 6 * 8); // get byte length of indirect list

                var index = 0;
                // Skips the DPI response header, leaving index at the first data byte, and ends
                // the task on an error reply.
                DpiCommTranslator.InterpretBaseDpi(res, ref index, info.Connection).ThrowIfEnding(token);
                // Each selector is two bytes, so a chunk of 48 needs at least 96 data bytes after
                // the header. A shorter reply ends the task and logs the original message.
                res.Data.VerifyMinSize(index, length * 2).AppendOriginalMessageToLog(res.OriginalMessage).ThrowIfEnding(token);

                var shorts = new ushort[length];
                // The bytes are copied directly into ushort values, so each selector is read in
                // the machine's byte order.
                Buffer.BlockCopy(res.Data, index, shorts, 0, length * 2);

                result.AddRange(shorts);
            }

            return result;
        }

        /// <summary>
        /// Attribute 1 of a list instance holds its entry count. Attributes 2 and up hold the
        /// chunks that InitSingleIndirectList reads.
        /// </summary>
        public static Response<ushort> ReadNumberOfIndirects(IConnection connection, byte portNumber, bool virtualPort,
            ushort instance)
        {
            var message = MessageReadIndirectList(portNumber, virtualPort, instance);
            message.AttributeNumber = 1;
            return connection.SendSyncIfValid(message).InterpretUInt16Read(connection);
        }

        /// <summary>
        /// Leaves AttributeNumber unset, so every caller assigns it: 1 for the count, or 2 and up
        /// for chunks.
        /// </summary>
        public static DpiMessage MessageReadIndirectList(byte portNumber, bool virtualPort, ushort instance)
        {
            return new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 0x03,
                InstanceNumber = instance,
            };
        }

        /// <summary>
        /// Re-reads the descriptor (attribute 8) only for parameters of type Bool_8, Bool_16 or
        /// Bool_32, and overwrites the stored descriptor with the device's value. Other parameters
        /// keep their stored descriptor.
        /// </summary>
        private void InitBitParameterDescriptors(InitInfo info, TaskToken token)
        {
            // Boolean & Bit enum parameters are handled differently from others
            // mark them in index vector for further processing
            var keys = new List<ushort>();

            var messages = new List<Tuple<OnlineMessage, string, object>>();
            // keys grows in step with messages, so position ii in the responses maps back to the
            // parameter number keys[ii].
            foreach (var kvp in info.Data.Parameters)
            {
                var type = kvp.Value.Descriptor.ParameterType();
                if (type == DpiParameterType.Bool_16 || type == DpiParameterType.Bool_32 || type == DpiParameterType.Bool_8)
                {
                    var message = MessageReadDpiDescriptor(info.Port, info.IsVirtual, kvp.Key);
                    var mask = string.Format(CultureInfo.CurrentCulture, Resources.SettingUpParameter, kvp.Key);
                    messages.Add(new Tuple<OnlineMessage, string, object>(message, mask, null));
                    keys.Add(kvp.Key);
                }
            }

            // With no Bool parameters, nothing is sent and UpdatedDataFromConnection is left
            // unchanged.
            if (keys.Count == 0)
                return;

            // send all messages and drive/update progress
            var responses = info.Connection.SendMultipleMessages(token, messages,
                (response, t) =>
                {
                    // Each reply is read as a UInt32 and cast to the descriptor flags. A failed
                    // read is passed on as a failed response carrying the same result.
                    var result = DpiCommTranslator.InterpretUInt32Read(response, info.Connection);
                    if (!result.Result.IsSuccess())
                        return new Response<DpiParameterDescriptor>(result);

                    return new Response<DpiParameterDescriptor>(null, Result.GetSuccessResult(), (DpiParameterDescriptor)result.Data, result.ReceiveTimeStamp);
                });

            // Assigns each response straight to the Descriptor property.
            for (var ii = 0; ii < responses.Count; ++ii)
            {
                info.Data.Parameters[keys[ii]].Descriptor = responses[ii];
            }

            info.UpdatedDataFromConnection = true;
        }

        public static DpiMessage MessageReadDpiDescriptor(byte portNumber, bool virtualPort, ushort instance)
        {
            return new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 0x03,
                InstanceNumber = instance,
                AttributeNumber = (byte)8,
            };
        }

        /// <summary>
        /// Fetches attribute 21 for every parameter whose descriptor has the ExtendedDescriptor
        /// flag. keys lines up with the responses by position, in the same way as in
        /// InitBitParameterDescriptors.
        /// </summary>
        private void InitExtendedDescriptor(InitInfo info, TaskToken token)
        {
            var keys = new List<ushort>();
            var messages = new List<Tuple<OnlineMessage, string, object>>();
            foreach (var parameter in info.Data.Parameters)
            {
                // Parameters without the flag keep whatever ExtendedDescriptor they already hold.
                if (parameter.Value.Descriptor.HasFlag(DpiParameterDescriptor.ExtendedDescriptor))
                {
                    var message = MessageReadDpiExtendedDescriptor(info.Port, info.IsVirtual, parameter.Key);
                    var mask = string.Format(CultureInfo.CurrentCulture, Resources.SettingUpExtDesc, parameter.Key);
                    messages.Add(new Tuple<OnlineMessage, string, object>(message, mask, null));
                    keys.Add(parameter.Key);
                }
            }

            // send all messages and drive/update progress
            var responses = info.Connection.SendMultipleMessages(token, messages,
                (response, t) =>
                    DpiCommTranslator.InterpretUInt32Read(response, info.Connection).To(
                        a => (DpiParameterExtendedDescriptor)a));

            // Assigns each response to the ExtendedDescriptor of the matching parameter.
            for (var ii = 0; ii < responses.Count; ++ii)
            {
                info.Data.Parameters[keys[ii]].ExtendedDescriptor = responses[ii];
            }
        }

        public static DpiMessage MessageReadDpiExtendedDescriptor(byte portNumber, bool virtualPort, ushort instance)
        {
            return new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 0x03,
                InstanceNumber = instance,
                AttributeNumber = (byte)21,
            };
        }

        /// <summary>
        /// Handles the non-Unicode path. Records below VersionDdbV1 are rebuilt from the ANSI
        /// offline record and then given extended descriptors. Records between VersionDdbV1 and
        /// VersionDdbV8 only get the extended descriptors.
        /// </summary>
        private void InitParameterItems_Old(InitInfo info, TaskToken token)
        {
            if (info.Data.Version >= DpiModuleData.VersionDdbV8)
                return;

            // Items at this version already exist in the record, so only the extended descriptors
            // are fetched.
            if (info.Data.Version >= DpiModuleData.VersionDdbV1)
            {
                InitExtendedDescriptor(info, token);
                return;
            }

            // we need to catch up to v7 (firmware rev <= 7.0)
            token.Progress.Report((string)null);
            // The offline reads get weight 10 and the extended descriptor reads get weight 2.
            var tokens = token.Split(new uint[] { 10, 2 });

            // The ANSI layout has no extended descriptor field, which is why
            // InitExtendedDescriptor has to run afterwards.
            ReadOfflineInfo(info, tokens[0], MessageReadOfflineReadFull, TryGetAnsiOfflineFull);

            InitExtendedDescriptor(info, tokens[1]);
            tokens[1].Progress.Report(1.0, null);
        }

        /// <summary>
        /// Discards the existing items and names and rebuilds them from the device. It reads the
        /// instance count, requests instances 1 to N with messageFunc, and parses each reply with
        /// interpretFunc. Only instances whose descriptor has ParameterExists are added, so
        /// parameter numbers can have gaps.
        /// </summary>
        private void ReadOfflineInfo(InitInfo info, TaskToken token, Func<byte, bool, ushort, DpiMessage> messageFunc, DpiExtensions.TryParseDel<DpiOfflineFull> interpretFunc)
        {
            // This read uses the overall task token, while the batch below drives the step token
            // passed in.
            var number = ReadNumberInstances(info.Connection, info.Port, info.IsVirtual).GetIfValid(info.Token);

            var list = new List<Tuple<OnlineMessage, string, object>>();
            
            // Hostsniff: Wrong mask leading to parameter index issue.
            var mask = info.IsVirtual ? Resources.SettingUpHostParameter : Resources.SettingUpParameter;
            // Instance numbers start at 1. A count of 0 builds no messages, so Parameters and the
            // language names are left empty after the clears below.
            for (int ii = 1; ii <= number; ii++)
            {
                var message = messageFunc.Invoke(info.Port, info.IsVirtual, (ushort)ii);
                var pri = string.Format(CultureInfo.CurrentCulture, mask, ii);
                list.Add(new Tuple<OnlineMessage, string, object>(message, pri, ii));
            }

            // Each reply has its DPI header skipped, then its payload is parsed from that index. A
            // parse failure keeps the original message in the log.
            var responses = info.Connection.SendMultipleMessages(token, list,
                (response, t) =>
                {
                    var index = 0;
                    var result = DpiCommTranslator.InterpretBaseDpi(response, ref index, info.Connection);
                    if (!result.IsSuccess())
                        return new Response<DpiOfflineFull>(result);

                    DpiOfflineFull pars;
                    result = interpretFunc.Invoke(response.Data, ref index, out pars);
                    result.AppendOriginalMessageToLog(response.OriginalMessage);
                    return new Response<DpiOfflineFull>(null, result, pars, response.ReceiveTimeStamp);
                });


            // Both collections are cleared only after every reply has been received. A failure
            // during sending therefore leaves the old items in place.
            info.Data.Parameters.Clear();
            info.LanguageTemp.Parameters.Clear();

            for (int ii = 0; ii < list.Count; ++ii)
            {
                var item = responses[ii];

                // [Definition] indicates existence by a specific flag
                if (item.DpiDescriptor.HasFlag(DpiParameterDescriptor.ParameterExists))
                {
                    // Responses are zero-based, so response ii belongs to instance ii + 1. Each
                    // rebuilt item is stamped Version1.
                    info.Data.Parameters.Add((ushort)(ii + 1), new ParameterDefinitionItemData()
                    {
                        Base = item.Base,
                        BaseInstance = item.BaseParameter,
                        DefaultInstance = item.OnlineDefaultParameter,
                        Descriptor = item.DpiDescriptor,
                        Divisor = item.Divisor,
                        DivisorInstance = item.DivisorParameter,
                        ExtendedDescriptor = item.DpiExtendedDescriptor,
                        FormulaNumber = item.FormulaNumber,
                        HelpInstance = item.HelpInstance,
                        MaximumInstance = item.OnlineMaxParameter,
                        MinimumInstance = item.OnlineMinParameter,
                        Multiplier = item.Multiplier,
                        MultiplierInstance = item.MultiplierParameter,
                        OfflineDefault = item.Default,
                        OfflineMaximum = item.Maximum,
                        OfflineMinimum = item.Minimum,
                        Offset = item.Offset,
                        OffsetInstance = item.OffsetParameter,
                        Version = DpiModuleData.Version1,
                    });

                    // The name and units go into the language data under the same parameter number
                    // as the definition item.
                    info.LanguageTemp.Parameters.Add((ushort)(ii + 1), new ParameterLanguageItemData()
                    {
                        Name = item.ParameterName,
                        Units =  item.Units,
                    });
                }
            }
            
            // Set whenever the items were rebuilt, even if no instance reported ParameterExists.
            info.UpdatedDataFromConnection = true;
        }

        /// <summary>
        /// A DpiGet of attribute 6 of a parameter instance. Its reply is the 68-byte ANSI offline
        /// record.
        /// </summary>
        public static DpiMessage MessageReadOfflineReadFull(byte portNumber, bool virtualPort,
            ushort instance)
        {
            return new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 0x03,
                InstanceNumber = instance,
                AttributeNumber = (byte)6,
            };
        }

        /// <summary>
        /// parses offline parameter data in either the international (unicode) or the ansi layout
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isUnicode"></param>
        /// <param name="startIndex"></param>
        /// <param name="offlineFull"></param>
        /// <returns></returns>
        public static Result TryGetOfflineFull(byte[] data, bool isUnicode, ref int startIndex, out DpiOfflineFull offlineFull)
        {
            // International devices use the variable-length Unicode record; all others use the
            // fixed ANSI record.
            if (isUnicode)
            {
                return TryGetIntnlOfflineFull(data, ref startIndex, out offlineFull);
            }
            return TryGetAnsiOfflineFull(data, ref startIndex, out offlineFull);
        }

        /// <summary>
        /// Parses the fixed 68-byte record using BitConverter's machine byte order. The name is 16
        /// bytes and the units 4 bytes, decoded with the WestEurope encoding and not trimmed. This
        /// layout leaves DpiExtendedDescriptor unset.
        /// </summary>
        private static Result TryGetAnsiOfflineFull(byte[] data, ref int startIndex, out DpiOfflineFull offlineFull)
        {
            offlineFull = null;
            // Fails before parsing any field when fewer than 68 bytes remain after startIndex.
            if (data.Length < startIndex + OfflineFullByteSize)
                return new Result("not enough data to get through static part of structure", string.Empty, Resources.NotEnoughData);

            // Offset is read as a signed 16-bit value, unlike the other scaling fields, which are
            // unsigned.
            offlineFull = new DpiOfflineFull()
            {
                DpiDescriptor = (DpiParameterDescriptor)BitConverter.ToUInt32(data, startIndex),
                Minimum = BitConverter.ToUInt32(data, startIndex + 4),
                Maximum = BitConverter.ToUInt32(data, startIndex + 8),
                Default = BitConverter.ToUInt32(data, startIndex + 12),
                ParameterName = OtherEncoding.WestEurope.GetString(data, startIndex + 16, 16),
                Units = OtherEncoding.WestEurope.GetString(data, startIndex + 32, 4),
                OnlineMinParameter = BitConverter.ToUInt16(data, startIndex + 36),
                OnlineMaxParameter = BitConverter.ToUInt16(data, startIndex + 38),
                OnlineDefaultParameter = BitConverter.ToUInt16(data, startIndex + 40),
                MultiplierParameter = BitConverter.ToUInt16(data, startIndex + 42),
                DivisorParameter = BitConverter.ToUInt16(data, startIndex + 44),
                BaseParameter = BitConverter.ToUInt16(data, startIndex + 46),
                OffsetParameter = BitConverter.ToUInt16(data, startIndex + 48),
                FormulaNumber = data[startIndex + 50],
                // startIndex + 51 - no info
                HelpInstance = BitConverter.ToUInt16(data, startIndex + 52),
                // startIndex + 54, 55 - no info
                ParameterValue = BitConverter.ToUInt32(data, startIndex + 56),
                Multiplier = BitConverter.ToUInt16(data, startIndex + 60),
                Divisor = BitConverter.ToUInt16(data, startIndex + 62),
                Base = BitConverter.ToUInt16(data, startIndex + 64),
                Offset = BitConverter.ToInt16(data, startIndex + 66),
            };

            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Parses a 52-byte fixed part followed by two strings. Unlike the ANSI layout, it carries
        /// the extended descriptor at offset 48, and it advances startIndex past everything it
        /// consumed.
        /// </summary>
        private static Result TryGetIntnlOfflineFull(byte[] data, ref int startIndex, out DpiOfflineFull offlineFull)
        {
            offlineFull = null;
            // Only the fixed part is checked here. Each string is checked by TryGetStringN.
            if (data.Length < startIndex + 52)
                return new Result("not enough data to get through static part of structure", string.Empty, Resources.NotEnoughData);

            offlineFull = new DpiOfflineFull()
            {
                DpiDescriptor = (DpiParameterDescriptor)BitConverter.ToUInt32(data, startIndex),
                Minimum = BitConverter.ToUInt32(data, startIndex + 4),
                Maximum = BitConverter.ToUInt32(data, startIndex + 8),
                Default = BitConverter.ToUInt32(data, startIndex + 12),
                OnlineMinParameter = BitConverter.ToUInt16(data, startIndex + 16),
                OnlineMaxParameter = BitConverter.ToUInt16(data, startIndex + 18),
                OnlineDefaultParameter = BitConverter.ToUInt16(data, startIndex + 20),
                MultiplierParameter = BitConverter.ToUInt16(data, startIndex + 22),
                DivisorParameter = BitConverter.ToUInt16(data, startIndex + 24),
                BaseParameter = BitConverter.ToUInt16(data, startIndex + 26),
                OffsetParameter = BitConverter.ToUInt16(data, startIndex + 28),
                FormulaNumber = data[startIndex + 30],
                // startIndex + 31 - N/A
                HelpInstance = BitConverter.ToUInt16(data, startIndex + 32),
                // startIndex + 34, 35 - N/A
                ParameterValue = BitConverter.ToUInt32(data, startIndex + 36),
                Multiplier = BitConverter.ToUInt16(data, startIndex + 40),
                Divisor = BitConverter.ToUInt16(data, startIndex + 42),
                Base = BitConverter.ToUInt16(data, startIndex + 44),
                Offset = BitConverter.ToInt16(data, startIndex + 46),
                DpiExtendedDescriptor = (DpiParameterExtendedDescriptor)BitConverter.ToUInt32(data, startIndex + 48),
            };

            // Moves past the fixed part to where the parameter name string begins.
            startIndex = startIndex + 52;

            Result result;
            var text = string.Empty;

            // Reads the parameter name; a failure returns right away, leaving offlineFull partly
            // filled and without a name.
            result = DpiParsing.TryGetStringN(data, ref startIndex, out text);
            if (!result.IsSuccess())
                return result;
            // Trailing nulls and whitespace are trimmed and bad characters replaced, which the
            // ANSI parser does not do.
            offlineFull.ParameterName = text.TrimEndNullWhite().ReplaceBadCharacters();

            result = DpiParsing.TryGetStringN(data, ref startIndex, out text);
            if (!result.IsSuccess())
                return result;
            offlineFull.Units = text.TrimEndNullWhite().ReplaceBadCharacters();

            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Reads attribute 17 and stores its second 16-bit value as the parameter's DefaultLink. A
        /// non-virtual device is queried only below VersionDdbV1, while a virtual device is queried
        /// at any version that reaches this step.
        /// </summary>
        private void InitDfltLink(InitInfo info, ushort parameter)
        {
            // persisted in structure for virtual file (not supported on host anyway)
            if (info.Data.Version >= DpiModuleData.VersionDdbV1 && !info.IsVirtual)
                return;

            // Both conditions must hold: the device supports links, and the parameter can be a
            // link sink, meaning NotALinkSink is clear.
            bool supportsLinks = info.Owner.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.ParmSupportsLinks);
            // A parameter without the NotALinkSink flag counts as a sink.
            bool isSink = !info.Data.Parameters[parameter].Descriptor.HasFlag(DpiParameterDescriptor.NotALinkSink);

            if (!supportsLinks || !isSink)
                return;

            var message = MessageReadDpiLinkDefault(info.Port, info.IsVirtual, parameter);

            var response = info.Connection.SendSyncIfValid(message);
            // An AttributeNotSupported DPI error leaves DefaultLink unchanged. Any other failure
            // falls through to the header check below.
            if (!response.Result.IsSuccess())
            {
                var dpiError = response.Result as DpiResult;
                // The as-cast yields null for results that are not DpiResult, and the null check
                // covers that case.
                if (dpiError.IsNotNull() && (dpiError.ErrorCode == DpiError.AttributeNotSupported))
                    return;

            }

            var index = 0;
            DpiCommTranslator.InterpretBaseDpi(response, ref index, info.Connection).ThrowIfEnding(info.Token);
            // The reply needs six data bytes. The default is taken from offset 3, an odd offset,
            // so it is not aligned with the first value.
            response.Data.VerifyMinSize(index, 6).AppendOriginalMessageToLog(response.OriginalMessage).ThrowIfEnding(info.Token);
            LinkDefault linkDef = new LinkDefault()
            {
                Value = BitConverter.ToUInt16(response.Data, index), // a/k/a high fault value
                Default = BitConverter.ToUInt16(response.Data, index + 3), // a/k/a low fault value
            };

            // Only Default is stored; Value is read into linkDef but never written to the item.
            info.Data.Parameters[parameter].DefaultLink = linkDef.Default;
        }

        public static DpiMessage MessageReadDpiLinkDefault(byte portNumber, bool virtualPort, ushort instance)
        {
            return new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 0x03,
                InstanceNumber = instance,
                AttributeNumber = (byte)17,
            };
        }

        /// <summary>
        /// Unicode counterpart of the offline rebuild. It pairs attribute 22 with the Unicode
        /// parser, and it needs no extra extended descriptor pass because that layout already
        /// carries the field.
        /// </summary>
        private void InitParameterItems_International(InitInfo info, TaskToken token)
        {
            if (info.Data.Version >= DpiModuleData.VersionDdbV8)
                return;

            // Instances are read over the same 1-to-N range and with the same ParameterExists
            // filter as the ANSI path.
            ReadOfflineInfo(info, token, MessageReadIntnlOfflineReadFull, TryGetIntnlOfflineFull);
        }

        public static DpiMessage MessageReadIntnlOfflineReadFull(byte portNumber, bool virtualPort, ushort instance)
        {
            return new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 0x03,
                InstanceNumber = instance,
                AttributeNumber = (byte)22,
            };
        }

        /// <summary>
        /// For parameters whose descriptor has UsesBitEnumMask, swaps in a
        /// ParameterDefinitionItemBitData and fills its 32-bit mask from attribute 23.
        /// </summary>
        private void InitBitMask(InitInfo info, ushort parameter)
        {
            var param = info.Data.Parameters[parameter];
            if (!(param.Descriptor.HasFlag(DpiParameterDescriptor.UsesBitEnumMask)))
                return;


            // The wrapped item replaces the original under the same key before the read, so the
            // mask is set on the new object.
            info.Data.Parameters[parameter] = new ParameterDefinitionItemBitData(param);


            var message = MessageReadBitEnumMask(info.Port, info.IsVirtual, parameter);
            var response = info.Connection.SendSyncIfValid(message);

            var index = 0;
            // Unlike the default link read, any failed reply here ends the task, including an
            // unsupported attribute.
            DpiCommTranslator.InterpretBaseDpi(response, ref index, info.Connection).ThrowIfEnding(info.Token);
            // A mask is four bytes, so the reply must hold at least four data bytes after the
            // header.
            response.Data.VerifyMinSize(index, sizeof(uint)).AppendOriginalMessageToLog(response.OriginalMessage).ThrowIfEnding(info.Token);

            ((ParameterDefinitionItemBitData)info.Data.Parameters[parameter]).BitEnumMask = BitConverter.ToUInt32(response.Data, index);
        }

        /// <summary>
        /// A DpiGet of attribute 23 of a parameter instance.
        /// </summary>
        public static DpiMessage MessageReadBitEnumMask(byte portNumber, bool virtualPort, ushort instance)
        {
            return new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 0x03,
                InstanceNumber = instance,
                AttributeNumber = (byte)23,
            };
        }

        /// <summary>
        /// State shared by every upgrade step for a single UpgradeDefinitionData call. It is
        /// created fresh each time and never stored.
        /// </summary>
        private class InitInfo
        {
            public TaskToken Token;
            public IDpiParametersClass Owner;
            public ParameterDefinitionData Data;
            public ParameterLanguageData LanguageTemp;
            public IConnection Connection;
            public byte Port;
            public bool IsVirtual;
            public bool IsInternational;
            /// <summary>
            /// Set by any step that wrote values read from the device, then copied to the caller's
            /// out parameter.
            /// </summary>
            public bool UpdatedDataFromConnection;
            public bool ReloadBadVirtualDdbOnDual;
        }
    }

// ReSharper restore BitwiseOperatorOnEnumWithoutFlags
}
