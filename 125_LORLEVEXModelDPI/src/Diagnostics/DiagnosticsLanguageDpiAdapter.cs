namespace LORLEVEX.Model.DPI.Diagnostics
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DPI.BasicParameters;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.Message;

    /// <summary>
    /// Adapters a DPI Module's Diagnostic Language Data Definition to a connections
    /// </summary>
    public class DiagnosticsLanguageDpiAdapter :
        IConnectionDefinitionAdapter
        , IDefinitionCacheAdapter
    {
        /// <summary>
        /// Constructs a read message for the DPI enumeration text data offset
        /// </summary>
        /// <param name="portNumber">The DPI port</param>
        /// <param name="virtualPort">Whether the port is a virtual port</param>
        /// <returns>A message ready to send across a connection</returns>
        public static DpiMessage MessageReadEnumOffset(
            byte portNumber,
            bool virtualPort)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 33,
                InstanceNumber = 0,
                AttributeNumber = 3,
                Priority = MessagePriority.Low
            };
        }

        /// <summary>
        /// Constructs a read message for the DPI* diagnostic item text
        /// </summary>
        /// <param name="portNumber">The DPI port</param>
        /// <param name="virtualPort">Whether the port is a virtual port</param>
        /// <param name="instance">Instance of the diagnostic</param>
        /// <returns>A message ready to send across a connection</returns>
        public static DpiMessage MessageReadIntnlDiagnosticItemText(
            byte portNumber,
            bool virtualPort,
            ushort instance)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 33,
                InstanceNumber = instance,
                AttributeNumber = 2,
                Priority = MessagePriority.Low
            };
        }

        /// <summary>
        /// Constructs a read message for the external enumeration text of the DPI* module
        /// </summary>
        /// <param name="portNumber">The DPI port</param>
        /// <param name="virtualPort">Whether the port is a virtual port</param>
        /// <param name="enumOffset">The enumeration offset (number of parameters)</param>
        /// <param name="parameter">The parameter</param>
        /// <param name="enumToGet">Which enumerations</param>
        /// <returns>A message ready to send across a connection</returns>
        public static DpiMessage MessageReadEnumText(
            byte portNumber,
            bool virtualPort,
            ushort enumOffset,
            ushort parameter,
            byte enumToGet)
        {
            // The device holds diagnostic enumeration texts after the parameter ones, so the
            // parameter-language message is reused with the index shifted by the offset; the
            // ushort cast wraps if parameter plus offset exceeds 65535.
            return Parameters.ParametersLanguageDpiAdapter.MessageReadEnumText(
                portNumber,
                virtualPort,
                (ushort)(parameter + enumOffset),
                enumToGet);
        }

        /// <summary>
        /// Constructs a read message for the DPI* external enumeration text
        /// </summary>
        /// <param name="portNumber">The DPI port</param>
        /// <param name="virtualPort">Whether the port is a virtual port</param>
        /// <param name="enumOffset">The enumeration offset (number of parameters)</param>
        /// <param name="parameter">The parameter</param>
        /// <param name="enumToGet">Which enumerations</param>
        /// <returns>A message ready to send across a connection</returns>
        public static DpiMessage MessageReadIntnlEnumText(
            byte portNumber,
            bool virtualPort,
            ushort enumOffset,
            ushort parameter,
            byte enumToGet)
        {
            // Same shift as the non-international reader: the index sent is parameter plus the
            // enumeration offset, truncated to 16 bits.
            return Parameters.ParametersLanguageDpiAdapter.MessageReadIntnlEnumText(
                portNumber,
                virtualPort,
                (ushort)(parameter + enumOffset),
                enumToGet);
        }


        #region Sync

        /// <summary>
        /// Load Ratio Calculation
        /// </summary>
        /// <param name="owner">The module owner</param>
        /// <param name="definitionData">Definition Data</param>
        /// <returns>Load ratio if known</returns>
        public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
        {
            // Definitions at DDB version 2 or later already carry their texts, so the stored
            // definition language data is dropped and no load ratio is reported.
            if (definitionData.Version >= DpiModuleData.VersionDdbV2)
            {
                ((IDpiDiagnosticsClass)owner).ClearDiagnosticLanguageDataFromDefinition();
                return null;
            }

            // One unit of load per diagnostic item already present in the language record.
            return (uint)(((DiagnosticLanguageData)definitionData).Diagnostics.Count);
        }

        /// <summary>
        /// Fills missing names, units and enumeration texts for pre-DDB-V2 records, preferring
        /// stored definition texts over device reads, then marks the record as Version1.
        /// </summary>
        public void UpgradeDefinitionData(
            TaskToken token,
            IDataManager owner,
            RecordInfo definitionData,
            IConnection connection,
            out bool updatedDataFromConnection)
        {
            // The out flag must be set before the early returns; it stays false when nothing is
            // read.
            updatedDataFromConnection = false;

            if (definitionData.Version >= DpiModuleData.VersionDdbV2)
            {
                return;
            }

            var diag = (IDpiDiagnosticsClass)owner;

            if (!diag.IsSupported)
            {
                return;
            }

            InitInfo info = new InitInfo
            {
                Connection = connection,
                LanguageData = (DiagnosticLanguageData)definitionData,
                Owner = diag,
                Token = token,
                UpdatedDataFromConnection = updatedDataFromConnection,
                LanguageDataFromDef = diag.DiagnosticLanguageDataFromDefinition(),
            };

            InitDiagnosticItems(info);
            // Stored definition texts are consumed once here and then cleared so they are not
            // applied again.
            diag.ClearDiagnosticLanguageDataFromDefinition();
            updatedDataFromConnection = info.UpdatedDataFromConnection;
            // The version is set only after all replies are applied, so a cancelled or failed read
            // leaves the old version in place.
            info.LanguageData.Version = DpiModuleData.Version1;
        }

        /// <summary>
        /// Rebuilds one language entry per defined diagnostic, then sends every text and
        /// enumeration request in one batch and applies replies in request order.
        /// </summary>
        private void InitDiagnosticItems(InitInfo info)
        {
            foreach (var pair in ((DpiDiagnosticsClass)info.Owner).DefinitionData.Diagnostics)
            {
                DiagnosticLanguageItemData data;
                DpiParameterType type = ((DpiParameterDescriptor)pair.Value.DpiDiagnosticDescriptor).ParameterType();
                // Enum-flagged and boolean items get an enum-capable entry so option labels can be
                // stored against them.
                if (((DpiParameterDescriptor)pair.Value.DpiDiagnosticDescriptor).HasFlag(DpiParameterDescriptor.Enum) ||
                    type == DpiParameterType.Bool_8 ||
                    type == DpiParameterType.Bool_16 ||
                    type == DpiParameterType.Bool_32)
                {
                    data = new DiagnosticLanguageItemEnumData();
                }
                else
                {
                    data = new DiagnosticLanguageItemData();
                }

                // Existing entries of a suitable kind are kept, so names from a previous pass
                // survive when no reload is issued.
                DiagnosticLanguageItemData existing;
                if (info.LanguageData.Diagnostics.TryGetValue(pair.Key, out existing) &&
                    (!(data is DiagnosticLanguageItemEnumData) || existing is DiagnosticLanguageItemEnumData))
                {
                    continue;
                }

                info.LanguageData.Diagnostics[pair.Key] = data;
            }

            // read messages can't be batched, because we have to first read the text offset from a diagnostic item class
            // instance, so we just issue all the messages that will be needed now and issue them accordingly later on
            // Reply Action, Userdata
            var msgData = new List<Tuple<Action<OnlineResponseMessage, InitInfo, object>, object>>();
            // requests and msgData are kept index-aligned: reply i is handed to action i, so
            // entries must always be added to both together.
            var requests = new List<Tuple<OnlineMessage, string, object>>();

            // The offset is read once, synchronously, before any enumeration request is built,
            // because every enumeration index depends on it.
            ushort offset = InitializeReadEnumOffset(info);

            // Keys are copied to a list because GetEnumInit replaces entries in the dictionary
            // while looping.
            foreach (var instance in info.LanguageData.Diagnostics.Keys.ToList())
            {
                var textMsg = GetDiagnosticText(info, instance);
                if (textMsg.IsNotNull())
                {
                    requests.Add(new Tuple<OnlineMessage, string, object>(textMsg.Item1, string.Empty, null));
                    msgData.Add(new Tuple<Action<OnlineResponseMessage, InitInfo, object>, object>(textMsg.Item2, textMsg.Item3));
                }

                foreach (var enumMsg in GetEnumInit(info, instance, offset))
                {
                    requests.Add(new Tuple<OnlineMessage, string, object>(enumMsg.Item1, string.Empty, null));
                    msgData.Add(new Tuple<Action<OnlineResponseMessage, InitInfo, object>, object>(enumMsg.Item2, enumMsg.Item3));
                }
            }

            // Replies are assumed to come back in the same order and count as the requests.
            var responses = info.Connection.SendMultipleMessages(info.Token, requests);

            for (int i = 0; i < msgData.Count; i++)
            {
                msgData[i].Item1(responses[i], info, msgData[i].Item2);
            }
        }

        private Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, object>, object> GetDiagnosticText(InitInfo info, ushort item)
        {
            DiagnosticLanguageItemData externalData;
            // Texts from the stored definition win; no device read is issued for that item.
            if (info.LanguageDataFromDef.IsNotNull() && info.LanguageDataFromDef.Diagnostics.TryGetValue(item, out externalData))
            {
                info.LanguageData.Diagnostics[item].Name = externalData.Name;
                info.LanguageData.Diagnostics[item].Units = externalData.Units;
                info.UpdatedDataFromConnection = true;
                return null;
            }
            else if (info.IsInternational)
            {
                // International records at DDB V8 or later already hold their texts, so no read is
                // issued.
                if (info.LanguageData.Version >= DpiModuleData.VersionDdbV8)
                {
                    return null;
                }

                return new Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, object>, object>(
                    MessageReadIntnlDiagnosticItemText(info.Port, info.IsVirtual, item),
                    (response, initInfo, userToken) =>
                    {
                        // The item number travels as the user token because the lambda is shared
                        // by all items.
                        ushort instance = (ushort)userToken;
                        int startIndex = 0;
                        DpiCommTranslator.InterpretBaseDpi(response, ref startIndex, initInfo.Connection).ThrowIfEnding(initInfo.Token);
                        InternationalDiagnosticText diagText;
                        TryParseInternationalItemText(((Response<byte[]>)response).Data, ref startIndex, out diagText).AppendOriginalMessageToLog(response.OriginalMessage).ThrowIfEnding(initInfo.Token);
                        initInfo.LanguageData.Diagnostics[instance].Name = diagText.Name;
                        initInfo.LanguageData.Diagnostics[instance].Units = diagText.Units;
                        initInfo.UpdatedDataFromConnection = true;
                    },
                    item);
            }
            else
            {
                // Non-international records need only DDB V1 to already hold their texts.
                if (info.LanguageData.Version >= DpiModuleData.VersionDdbV1)
                {
                    return null;
                }

                return new Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, object>, object>(
                    DiagnosticsOnlineFullDpiAdapter.GetReadMessage(info.Port, info.IsVirtual, item, info.IsInternational),
                    (response, initInfo, userToken) =>
                    {
                        ushort instance = (ushort)userToken;
                        int startIndex = 0;
                        DpiCommTranslator.InterpretBaseDpi(response, ref startIndex, initInfo.Connection).ThrowIfEnding(initInfo.Token);
                        DpiDiagnosticOnlineFull diagData;
                        DiagnosticsOnlineFullDpiAdapter.TryParseData(((Response<byte[]>)response).Data, initInfo.IsInternational, ref startIndex, out diagData).AppendOriginalMessageToLog(response.OriginalMessage).ThrowIfEnding(initInfo.Token);
                        initInfo.LanguageData.Diagnostics[instance].Name = diagData.DiagnosticName;
                        initInfo.LanguageData.Diagnostics[instance].Units = diagData.Units;
                        initInfo.UpdatedDataFromConnection = true;
                    },
                    item);
            }
        }

        /// <summary>
        /// Reads two consecutive length-prefixed strings, name then units; on failure of the first,
        /// Units stays unset.
        /// </summary>
        private Result TryParseInternationalItemText(byte[] data, ref int startIndex, out InternationalDiagnosticText value)
        {
            value = new InternationalDiagnosticText();
            string text;

            var result = DpiParsing.TryGetStringN(data, ref startIndex, out text);
            value.Name = text.TrimEndNullWhite();
            if (!result.IsSuccess())
            {
                return result;
            }

            result = DpiParsing.TryGetStringN(data, ref startIndex, out text);
            value.Units = text.TrimEndNullWhite();

            if (!result.IsSuccess())
            {
                return result;
            }

            return Result.GetSuccessResult();
        }

        private List<Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, object>, object>> GetEnumInit(InitInfo info, ushort item, ushort offset)
        {
            var reqMessages = new List<Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, object>, object>>();
            // Same version gates as for item text: international from V8, otherwise from V1,
            // nothing is read.
            if (info.LanguageData.Version >= DpiModuleData.VersionDdbV8)
            {
                // Version >8 that means its from the DDB
                return reqMessages;
            }

            if (!info.IsInternational && info.LanguageData.Version >= DpiModuleData.VersionDdbV1)
            {
                // Version >1 that means its from the DDB
                return reqMessages;
            }

            var definition = ((DpiDiagnosticsClass)info.Owner).DefinitionData.Diagnostics[item];
            // Boolean items without the Enum flag keep their enum entry but get no labels read.
            if (!((DpiParameterDescriptor)definition.DpiDiagnosticDescriptor).HasFlag(DpiParameterDescriptor.Enum))
            {
                return reqMessages;
            }

            DiagnosticLanguageItemData lData = info.LanguageData.Diagnostics[item];

            // The entry is swapped for an enum entry while keeping any name and units already
            // copied in.
            info.LanguageData.Diagnostics[item] = new DiagnosticLanguageItemEnumData
            {
                Name = lData.Name,
                Units = lData.Units
            };

            byte min = 0, max = 0;
            switch (((DpiParameterDescriptor)definition.DpiDiagnosticDescriptor).ParameterType())
            {
                case DpiParameterType.Bool_8:
                case DpiParameterType.Bool_16:
                case DpiParameterType.Bool_32:
                    // For bit-field booleans one label is read per bit, from bit 0 up to the
                    // highest bit set in the maximum; for example a maximum of 0x05 gives labels 0
                    // to 2.
                    max = (byte)Math2.MostSignificantBitSet(definition.Maximum);
                    break;

                case DpiParameterType.Byte:
                case DpiParameterType.Int16:
                case DpiParameterType.Int32:
                    uint minAsInt = definition.Minimum;
                    uint maxAsInt = definition.Maximum;
                    // Enumeration indexes are single bytes, so limits above 255 are only logged
                    // and then truncated by the casts below.
                    if (minAsInt > byte.MaxValue || maxAsInt > byte.MaxValue)
                    {
                        Logger.Instance.Warn("Min-Max of parameter is beyond what a value-enum can get enumerations for");
                    }

                    min = (byte)minAsInt;
                    max = (byte)maxAsInt;
                    break;

                case DpiParameterType.Invalid:
                case DpiParameterType.Single:
                default:
                    return reqMessages;
            }

            // Bounds are inclusive; with min 0 and max 3 four requests are built.
            for (int i = min; i <= max; ++i)
            {
                DpiMessage msg;
                object userToken = new Tuple<ushort, byte>(item, (byte)i);
                Action<OnlineResponseMessage, InitInfo, object> replyAction;

                if (info.IsInternational)
                {
                    msg = MessageReadIntnlEnumText(info.Port, info.IsVirtual, offset, item, (byte)i);
                    replyAction = (response, initInfo, userToken2) =>
                    {
                        var itemAndIndex = (Tuple<ushort, byte>)userToken2;
                        var value = DpiCommTranslator.InterpretStringNRead(response, initInfo.Connection).GetIfValid(initInfo.Token);

                        ((DiagnosticLanguageItemEnumData)initInfo.LanguageData.Diagnostics[itemAndIndex.Item1]).Enumerations[itemAndIndex.Item2] = value.Trim();
                        initInfo.UpdatedDataFromConnection = true;
                    };
                }
                else
                {
                    msg = MessageReadEnumText(info.Port, info.IsVirtual, offset, item, (byte)i);
                    replyAction = (response, initInfo, userToken2) =>
                    {
                        var itemAndIndex = (Tuple<ushort, byte>)userToken2;
                        // Non-international enumeration text is read as a fixed 12-character
                        // string.
                        var value = DpiCommTranslator.InterpretStringRead(response, initInfo.Connection, 12).GetIfValid(initInfo.Token);

                        ((DiagnosticLanguageItemEnumData)initInfo.LanguageData.Diagnostics[itemAndIndex.Item1]).Enumerations[itemAndIndex.Item2] = value.Trim();
                        initInfo.UpdatedDataFromConnection = true;
                    };
                }

                reqMessages.Add(new Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, object>, object>(
                    msg, replyAction, userToken));
            }

            return reqMessages;
        }

        private ushort InitializeReadEnumOffset(InitInfo info)
        {
            var response = ReadEnumOffset(info);
            // A failed offset read ends the whole operation before any batch is sent.
            info.Token.ThrowIfEnding(response.Result);
            return response.Data;
        }

        private Response<ushort> ReadEnumOffset(InitInfo info)
        {
            var msg = MessageReadEnumOffset(info.Port, info.IsVirtual);
            return info.Connection.BasicSyncRead<ushort>(msg, ParseEnumOffset);
        }

        /// <summary>
        /// Parses (deserializes) the single unsigned short integer of the DPI*
        /// language data
        /// </summary>
        /// <param name="data">Raw bytes of data from the device</param>
        /// <param name="startIndex">Starting offset in the raw data to parse from</param>
        /// <param name="value">Out - parsed data</param>
        /// <returns>Operation result</returns>
        public static Result ParseEnumOffset(
            byte[] data,
            ref int startIndex,
            out ushort value)
        {
            // Reads two bytes in the host's byte order; data must hold at least two bytes from
            // startIndex or BitConverter throws.
            value = BitConverter.ToUInt16(data, startIndex);
            return Result.GetSuccessResult();
        }

        #endregion Sync

        /// <summary>
        /// Creates an empty language data record
        /// </summary>
        /// <returns>The empty record</returns>
        public RecordInfo CreateEmptyData()
        {
            return new DiagnosticLanguageData();
        }

        /// <summary>
        /// Hands the language data over to the target
        /// </summary>
        /// <param name="databaseData">The language data</param>
        /// <param name="target">The target module</param>
        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiDiagnosticsClass)target).SetLanguageData((DiagnosticLanguageData)databaseData);
        }

        /// <summary>
        /// Per-run state shared by all request builders and reply actions in one upgrade.
        /// </summary>
        private class InitInfo
        {
            /// <summary>
            /// Gets or sets owner
            /// </summary>
            public IDpiDiagnosticsClass Owner
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets language data for <see cref="Owner"/>
            /// </summary>
            public DiagnosticLanguageData LanguageData
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets data from definition
            /// </summary>
            public DiagnosticLanguageData LanguageDataFromDef
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets a value indicating whether obtained data from connection
            /// </summary>
            public bool UpdatedDataFromConnection
            {
                get;
                set;
            }

            /// <summary>
            /// Gets a value indicating whether the data is international
            /// </summary>
            public bool IsInternational
            {
                get
                {
                    // Chooses the international (Unicode) message format from the device's
                    // constant option bits, evaluated on every access.
                    return DpiInterpreter.IsUnicode(this.Owner.DeviceInfo.ExtendedSupportBits.ConstantOptions);
                }
            }

            /// <summary>
            /// Gets a value indicating whether the module is a virtual device
            /// </summary>
            public bool IsVirtual
            {
                get
                {
                    return this.Owner.IsVirtualDevice;
                }
            }

            /// <summary>
            /// Gets the port of the module
            /// </summary>
            public byte Port
            {
                get
                {
                    return this.Owner.PortNumber;
                }
            }

            /// <summary>
            /// Gets or sets connection
            /// </summary>
            public IConnection Connection
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets token
            /// </summary>
            public TaskToken Token
            {
                get;
                set;
            }
        }
    }
}
