/*
 * Supplies the diagnostics-specific pieces to the inherited parameter language loader: the load
 * ratio, the progress text, the enum-offset read, and per-item requests for names and enumeration
 * text. GetParTextInit and GetEnumInit return tuples of an outgoing message, a callback that
 * parses the reply into info.Data, and a user token. The callback casts that token back to find
 * which item, and which enum index, to fill. Names come from language data cached from the
 * definition when it is available. No messages are built for DDB version V8 or later, or for
 * non-Unicode data at V2 or later.
 */
namespace LORLEVEX.Model.DSI.Diagnostics
{
    using System;
    using System.Collections.Generic;
    using Core;
    using DPI;
    using DPI.Diagnostics;
    using DPI.Parameters;
    using Parameters;
    using Properties;
    using Utilities;
    using Utilities.Message;

    /// <summary>
    /// Class to load language txt for diagnostics.
    /// </summary>
    /// <remarks>
    /// This class just overrides a couple methods for customization.  The big
    /// work is done here in the base.
    /// </remarks>
    public class DiagnosticsLanguageDpiAdapter : Parameters.ParametersLanguageDpiAdapter
    {
        /// <inheritdoc />
        public override uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
        {
            // At Version1 and later, and also for an owner that is not supported, the parameter
            // list in the definition's language data is emptied and null is returned. Otherwise
            // the method returns 200.
            if( definitionData.Version >= DsiModuleData.Version1 )
            {
                // The TXT will have a list of read-only parameters.  We dont' want
                // these in the explorer!  Clear out the list and return
                ((IDsiDiagnosticsClass) owner).LanguageDataFromDefinition().Parameters.Clear();
                return null; // Biggest effort is language data.  Given to language data
            }

            if( !((IDsiDiagnosticsClass) owner).IsSupported )
            {
                ((IDsiDiagnosticsClass) owner).LanguageDataFromDefinition().Parameters.Clear();
                return null; // Biggest effort is language data.  Given to language data
            }

            return 200;
        }

        /// <inheritdoc />
        protected override String SettingUpParText()
        {
            return Resources.SettingUpDiagnosticText;
        }

        /// <inheritdoc />
        protected override ushort GetEnumOffset(InitInfo info, TaskToken token)
        {
            // Blocks on a single synchronous read whose reply is parsed as an unsigned 16-bit
            // value. GetIfValid receives the task token before the value is returned.
            var read = DsiExtensions.BasicSyncRead<ushort>(
                info.Connection,
                DPI.Diagnostics.DiagnosticsLanguageDpiAdapter.MessageReadEnumOffset(info.Port, false),
                DpiParsing.TryGetUInt16)
                .GetIfValid(token);

            return read;
        }

        /// <inheritdoc />
        protected override Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, object>, object>
            GetParTextInit(
                InitInfo info,
                ushort parameter)
        {
            // First, use the data cached from the definition file
            ParametersLanguageItemData definitionData;
            // A name cached from the definition wins. Returning null means no online message is
            // queued for this parameter. The entry in info.Data.Parameters must already exist,
            // because its Name is assigned directly.
            if (info.LanguageFromDef.IsNotNull()
                && info.LanguageFromDef.Parameters.TryGetValue(parameter, out definitionData))
            {
                info.Data.Parameters[parameter].Name = definitionData.Name;
                return null;
            }
            // The checks run in order: definition cache first, then the V8 gate, then the
            // non-Unicode V2 gate. A parameter that is in the cache is named even on V8 data.
            if (info.Data.Version >= DpiModuleData.VersionDdbV8)
            {
                return null;
            }

            if (!info.IsUnicode && info.Data.Version >= DpiModuleData.VersionDdbV2)
            {
                return null; // nothing was read from the ddb
            }
            // Unicode data reads the international item text. Otherwise the full diagnostic item
            // is read and only its DiagnosticName is kept.
            if (info.IsUnicode)
            {
                return new Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, object>, object>(
                    DPI.Diagnostics.DiagnosticsLanguageDpiAdapter.MessageReadIntnlDiagnosticItemText(info.Port, false, parameter),
                    (response, initInfo, userToken) =>
                    {
                        // The user token is the parameter number supplied as the third tuple item.
                        // It is unboxed as ushort, so it has to have been boxed as a ushort.
                        var id = (ushort)userToken;
                        var index = 0;
                        // The base DPI header is interpreted first and advances index, so the item
                        // text parse starts just after it.
                        DsiCommTranslator.InterpretBaseDpi
                            (response, ref index, initInfo.Connection)
                            .ThrowIfEnding(initInfo.Token);

                        var text = default(InternationalParmText);
                        // A failed parse result has the original message appended to the log
                        // before ThrowIfEnding checks it against the token.
                        MessageHelper.AppendOriginalMessageToLog(
                            DPI.Parameters.ParametersLanguageDpiAdapter.TryParseIntnlItemText(
                            response.Data, ref index, out text),
                            response.OriginalMessage)
                            .ThrowIfEnding(initInfo.Token);
                        initInfo.Data.Parameters[id].Name = text.Name;
                    },
                    parameter);
            }
            // The fallback path for non-Unicode data older than V2 reads the full diagnostic
            // record just to get its name.
            return new Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, object>, object>(
                DPI.Diagnostics.DiagnosticsOnlineFullDpiAdapter.GetReadMessage(info.Port, false, parameter, false),
                (response, initInfo, userToken) =>
                {
                    var id = (ushort)userToken;

                    var index = 0;
                    DsiCommTranslator.InterpretBaseDpi
                        (response, ref index, initInfo.Connection)
                        .ThrowIfEnding(initInfo.Token);
                    var data = default(DpiDiagnosticOnlineFull);
                    MessageHelper.AppendOriginalMessageToLog(
                        DPI.Diagnostics.DiagnosticsOnlineFullDpiAdapter.TryParseData(
                        response.Data, false, ref index, out data),
                        response.OriginalMessage)
                        .ThrowIfEnding(initInfo.Token);

                    initInfo.Data.Parameters[id].Name = data.DiagnosticName;
                },
                parameter);
        }

        /// <summary>
        /// Returns a list of lambda's to initialize the enumerations of a diagnostic parameter.
        /// </summary>
        /// <param name="info">Init info class</param>
        /// <param name="enumOffset">Enumeration offset value from load of parameter text</param>
        /// <param name="parameter">Parameter requiring enums initialization</param>
        /// <returns>List of lambda's to initialize enums of specified parameter</returns>
        protected override List<Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, object>, object>>
            GetEnumInit(
                InitInfo info,
                ushort enumOffset,
                ushort parameter)
        {
            var messages =
                new List<Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, object>, object>>();

            // These are the same version gates as in GetParTextInit. The returned list is empty
            // rather than null, so callers can always iterate it.
            if (info.Data.Version >= DpiModuleData.VersionDdbV8) //responses from drive include # enums..
            {
                return messages; // no enumerations, nothing to read.
            }

            if (!info.IsUnicode && info.Data.Version >= DpiModuleData.VersionDdbV2)
            {
                return messages; // nothing was read from the ddb
            }

            // Only BitEnum and ValueEnum parameters get enumeration requests. Every other type
            // returns the empty list.
            var definitionParameter = info.Owner.DefinitionData.Parameters[parameter];
            switch (definitionParameter.Descriptor.ParameterType)
            {
                case DsiParameterType.BitEnum:
                case DsiParameterType.ValueEnum:
                    break;
                default:
                    return messages;
            }

            // The entry is replaced by enum-capable data that keeps its name. The callbacks below
            // cast the entry to ParametersLanguageItemEnumData, so this replacement must happen
            // before any reply is handled.
            var textData = info.Data.Parameters[parameter];
            info.Data.Parameters[parameter] =
                new ParametersLanguageItemEnumData { Name = textData.Name };

            // valueenums have pairs of min / max, different R2/R4 etc..
            // I've seen bad data in firmware V2.01.00. random enum counts
            // that are too high for the one bit enums.
            // PC56_2P2-120-149 HS is outside of range max: 31  obs count: 39  rand id 61875(3053)
            byte minIdx = 0;
            byte maxIdx = 0;
            if (definitionParameter.Descriptor.ParameterType == DsiParameterType.BitEnum)
            {
                // For a BitEnum, the index range starts at 0 and ends at the MostSignificantBitSet
                // result for Maximum. One request is made for each index in that range.
                maxIdx = (byte)((uint)definitionParameter.Maximum).MostSignificantBitSet();
            }
            else
            {
                // An out-of-range ValueEnum minimum or maximum is only logged. It does not stop
                // the loop, and both values are still cast to byte below.
                if (definitionParameter.Minimum < 0
                    || definitionParameter.Minimum > 255
                    || definitionParameter.Maximum < 0
                    || definitionParameter.Maximum > 255)
                {
                    if (Logger.Instance.IsWarnEnabled)
                    {
                        Logger.Instance.Warn("Min-Max of parameter is beyond what a value-enum can get enumerations for");
                    }
                }

                minIdx = (byte)definitionParameter.Minimum;
                maxIdx = (byte)definitionParameter.Maximum;
            }

            // The counter is an int, so a maxIdx of 255 still ends the loop; a byte counter would
            // wrap around and never pass 255. If minIdx is greater than maxIdx, no requests are
            // made.
            for (int i = minIdx; i <= maxIdx; i++)
            {
                DpiMessage parameterEnum;

                // The token pairs the parameter with the enum index. This lets each callback write
                // into the correct Enumerations slot of the correct entry.
                var userToken = new Tuple<ushort, byte>(parameter, (byte)i);
                Action<OnlineResponseMessage, InitInfo, object> exFunc;
                // Unicode data uses the international enum-text message and InterpretStringNRead.
                // Other data uses the plain enum-text message and passes 12 to
                // InterpretStringRead.
                if (info.IsUnicode)
                {
                    parameterEnum = DPI.Diagnostics.DiagnosticsLanguageDpiAdapter.MessageReadIntnlEnumText(
                        info.Port, false, enumOffset, parameter, (byte)i);

                    exFunc = (response, initInfo, mToken) =>
                    {
                        var messageParts =
                            (Tuple<ushort, byte>)mToken;

                        var enumText = DsiCommTranslator.InterpretStringNRead(
                            response, initInfo.Connection).
                            GetIfValid(initInfo.Token);
                        ((ParametersLanguageItemEnumData)initInfo.Data.Parameters[
                            messageParts.Item1]).Enumerations[messageParts.Item2] = enumText;
                    };
                }
                else
                {
                    parameterEnum = DPI.Diagnostics.DiagnosticsLanguageDpiAdapter.MessageReadEnumText(
                        info.Port, false, enumOffset, parameter, (byte)i);

                    exFunc = (response, initInfo, mToken) =>
                    {
                        var messageParts =
                            (Tuple<ushort, byte>)mToken;

                        var enumText = DsiCommTranslator.InterpretStringRead(
                            response, initInfo.Connection, 12).GetIfValid(initInfo.Token);
                        ((ParametersLanguageItemEnumData)initInfo.Data.Parameters[
                            messageParts.Item1]).Enumerations[messageParts.Item2] = enumText;
                    };
                }

                // One message, callback and token tuple is added per enum index, in ascending
                // index order.
                messages.Add(
                    new Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, object>, object>(
                        parameterEnum,
                        exFunc,
                        userToken));
            }

            return messages;
        }
    }
}
