/*
 * Reads per-instance texts from a device over a DPI connection and stores them in a cached
 * language record for a status/event data manager. UpgradeDefinitionData walks every instance
 * listed in the manager's already-loaded definition, reading a function name, then event texts and
 * status texts where the instance has them. It gives each instance its own sub-token, split again
 * when both event and status texts are read. The helpers share one InitializationInformation
 * object that carries the connection, port and target record, and each helper flags it after a
 * successful read. Static Message* builders create the class 53 Get requests that the helpers
 * send.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.StatusEvent
{
    public class StatusEventLanguageDpiAdapter : IConnectionDefinitionAdapter, IDefinitionCacheAdapter
    {

        /// <summary>
        /// Returns a load weight only when the record is older than Version1 and the device reports
        /// the AdvancedStatusAndEventObject support bit. Otherwise it returns null, which matches
        /// the cases where UpgradeDefinitionData returns without reading.
        /// </summary>
        public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
        {
            if (definitionData.Version >= DpiModuleData.Version1)
            {
                return null;
            }

            // The owner must also implement IDpiModuleData, or this cast throws
            // InvalidCastException.
            IDpiModuleData ownerPoly = (IDpiModuleData)owner;
            if (!ownerPoly.DeviceInfo.ExtendedSupportBits.Data.Value.HasFlag(DpiProductExtendedSupportOptions.AdvancedStatusAndEventObject))
            {
                return null;
            }
            return 93; //0x5D
        }

        /// <summary>
        /// The owner must implement both IDpiStatusEventClass and IDpiModuleData, and
        /// definitionData must be a StatusEventLanguageData, or the casts below throw. Every early
        /// return leaves updatedDataFromConnection false and the record version unchanged.
        /// </summary>
        public void UpgradeDefinitionData(TaskToken token, IDataManager owner,
            RecordInfo definitionData, IConnection connection, out bool updatedDataFromConnection)
        {
            updatedDataFromConnection = false;

            InitializationInformation initInfo = new InitializationInformation()
            {
                Token = token,
                DataManager = (IDpiStatusEventClass)owner,
                DefinitionData = (StatusEventLanguageData)definitionData,
                Connection = connection,
                UpdatedFromConnection = false,
            };

            if (!initInfo.DataManager.IsSupported)
            {
                return; //Module doesn't support this
            }

            if (!((IDpiModuleData)initInfo.DataManager).DeviceInfo.ExtendedSupportBits.Data.Value.HasFlag(
                DpiProductExtendedSupportOptions.AdvancedStatusAndEventObject))
            {
                return;
            }
            if (initInfo.DefinitionData.Version >= DpiModuleData.Version1)
            {
                return; //Nothing to do, no updates
            }

            // The instance count comes from the owner's existing definition items, so that
            // definition must already be loaded; with zero items the loop is skipped and only the
            // version is stamped.
            ushort count = (ushort)initInfo.DataManager.DefinitionData.Items.Count;
            // The split list is read at instance - 1, so it needs one entry per instance.
            List<TaskToken> split = token.Split(count);

            // Instances are one-indexed. On the Definition, come multiple conditions per instance but, here, we don't care. 
            //Here we're just interested in the languages. 
            for (ushort instance = 1; instance <= count; instance++)
            {
                StatusEventLanguageItemData info = new StatusEventLanguageItemData();
                TaskToken splitToken = split[instance-1];

                InitializeFunctionName(initInfo, instance, info);

                // An instance has events when its definition item lists at least one event code,
                // and status when its item says status is supported.
                bool hasEvent = initInfo.DataManager.DefinitionData.Items[instance - 1].EventCodes.Count > 0;
                bool hasStatus = initInfo.DataManager.DefinitionData.Items[instance - 1].StatusSupported;

                TaskToken tokenNameEvt, tokenNameStat;

                //Both are sent as one token to simplify the code calling it
                if (hasEvent)
                {
                    if (hasStatus)
                    {
                        List<TaskToken> tokensEvtStat = splitToken.Split(2);
                        tokenNameEvt = tokensEvtStat[0];
                        tokenNameStat = tokensEvtStat[1];
                    }
                    else
                    {
                        tokenNameEvt = splitToken;
                        tokenNameStat = null;
                    }
                }
                else
                {
                    tokenNameEvt = null;
                    tokenNameStat = splitToken;
                }

                // An instance with neither events nor status gets only its function name.
                if (hasEvent)
                {
                    InitializeEventText(tokenNameEvt, initInfo, instance, info);
                }

                if (hasStatus)
                {
                    InitializeStatusText(tokenNameStat, initInfo, instance, info);
                }
                
                //Inits finished
                initInfo.DefinitionData.Items.Add(info);
            }
            // The version is stamped only after every instance has been read. A throw from
            // ThrowIfEnding before this point leaves the record below Version1, so GetLoadRatio
            // still reports a weight for it.
            initInfo.DefinitionData.Version = DpiModuleData.Version1;
            updatedDataFromConnection = initInfo.UpdatedFromConnection;
            // Progress is reported once, on the top-level token, after all instances are done.
            token.Progress.Report(1);
        }

        /// <summary>
        /// Holds state shared by the per-instance helpers. Port and IsVirtual are computed on each
        /// access by casting DataManager to IDpiModuleData.
        /// </summary>
        private class InitializationInformation
        {
            public TaskToken Token { get; set; }
            public IDpiStatusEventClass DataManager  { get; set; }
            public StatusEventLanguageData DefinitionData { get; set; }
            public IConnection Connection { get; set; }
            public byte Port => ((IDpiModuleData)DataManager).Port.Number;
            public bool IsVirtual => ((IDpiModuleData)DataManager).IsVirtualDevice;
            public bool UpdatedFromConnection { get; set; }
        }

        private void InitializeFunctionName(InitializationInformation initInfo,
            ushort instance, StatusEventLanguageItemData itemData)
        {
            Response<string> response = ReadFunctionName(initInfo.Connection, initInfo.Port, initInfo.IsVirtual, instance);
            // The result is checked before the record is flagged as updated or the name is stored,
            // so a failing read stores nothing.
            initInfo.Token.ThrowIfEnding(response.Result);
            initInfo.UpdatedFromConnection = true;
            itemData.FunctionName = response.Data;
        }

        /// <summary>
        /// Sends one synchronous read and returns the interpreted string response; it is static, so
        /// it can be used without an adapter instance.
        /// </summary>
        public static Response<string> ReadFunctionName(IConnection connection, byte portNumber, bool isVirtual, ushort instance)
        {
            DpiMessage msg = MessageReadFunctionName(portNumber, isVirtual, instance);
            OnlineResponseMessage rsp = connection.SendSyncIfValid(msg);
            return DpiCommTranslator.InterpretStringNRead(rsp, connection);
        }

        /// <summary>
        /// Builds a high-priority Get for class 53, attribute 1, at the given one-based instance.
        /// </summary>
        public static DpiMessage MessageReadFunctionName(byte port, bool isVirtual, ushort instance)
        {
            DpiMessage msg = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(port, isVirtual),
                ClassNumber = 53,
                InstanceNumber = instance,
                AttributeNumber = 1,
            };
            msg.Priority = MessagePriority.High;
            return msg;
        }
        /// <summary>
        /// Used on each instance
        /// </summary>
        /// <param name="token"></param>
        /// <param name="initInfo"></param>
        /// <param name="instance"></param>
        /// <param name="itemData"></param>
        private void InitializeEventText(TaskToken token, InitializationInformation initInfo,
            ushort instance, StatusEventLanguageItemData itemData)
        {
            // These are the event codes of the matching definition item, and their order decides
            // how texts are paired below.
            IList<ushort> errorCodes = initInfo.DataManager.DefinitionData.Items[instance - 1].EventCodes;

            //First, prepare messages for each condition (event code)
            var messages = new List<Tuple<OnlineMessage, string, object>>();
            // Each message's progress text includes the function name, so InitializeFunctionName
            // has to run before this method.
            foreach (ushort code in errorCodes)
            {
                // The event code itself, not its position in the list, is sent as the index.
                DpiMessage msgEvent = MessageReadEventText(initInfo.Port, initInfo.IsVirtual, instance, code);
                //Command message, progress text, and item owner/params (none)
                messages.Add(new Tuple<OnlineMessage, string, object>(msgEvent,
                    string.Format(CultureInfo.CurrentCulture, Resources.Init_StatusEvent_EventText, itemData.FunctionName), null));
            }

            //Now try sending multiple 
            IList<string> texts = initInfo.Connection.SendMultipleMessages(token, messages,
                (rsp, o) => DpiCommTranslator.InterpretStringNRead(rsp, initInfo.Connection));

            initInfo.UpdatedFromConnection = true;

            // Zip pairs codes and texts by position and stops at the shorter list. For example,
            // codes [5, 12] and texts ["A", "B"] give (5, "A") and (12, "B").
            itemData.EventText.AddRange(errorCodes.Zip(texts, (code, text) => new KeyValuePair<ushort, string>(code, text)));
        }

        /// <summary>
        /// Builds a Get for class 53, attribute 9, with the index bytes sent as service data.
        /// </summary>
        public static DpiMessage MessageReadEventText(byte port, bool isVirtual, ushort instance, ushort index)
        {
            DpiMessage msg = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(port, isVirtual),
                ClassNumber = 53,
                InstanceNumber = instance,
                AttributeNumber = 9,
                ServiceData = index.GetBytes(),
            };
            msg.Priority = MessagePriority.High;
            return msg;
        }

        /// <summary>
        /// Used on each instance
        /// </summary>
        /// <param name="token"></param>
        /// <param name="initInfo"></param>
        /// <param name="instance"></param>
        /// <param name="itemData"></param>
        private void InitializeStatusText(TaskToken token, InitializationInformation initInfo,
            ushort instance, StatusEventLanguageItemData itemData)
        {
            // The number of status codes is read first, with a synchronous request built by the
            // definition adapter, because it sets how many text reads follow.
            DpiMessage msgStatusCount = StatusEventDefinitionDpiAdapter.MessageReadNumberOfStatusCodes(initInfo.Port, initInfo.IsVirtual, instance);
            OnlineResponseMessage msgResponse = initInfo.Connection.SendSyncIfValid(msgStatusCount);

            //Important: if looping through messages next, progress bar won't be able to moveForward if exception thrown
            token.ThrowIfEnding(msgResponse.Result);
            ushort numStatuses = DpiCommTranslator.InterpretUInt16Read(msgResponse, initInfo.Connection).GetIfValid(token);

            //First, prepare messages for each status index
            var messages = new List<Tuple<OnlineMessage, string, object>>();
            // Status indexes are zero-based, so a count of 3 gives indexes 0, 1 and 2. A count of
            // 0 yields an empty message list.
            for (ushort statusIndex = 0; statusIndex < numStatuses; statusIndex++)
            {
                msgStatusCount = MessageReadStatusText(initInfo.Port, initInfo.IsVirtual, instance, statusIndex);
                //Command message, progress text, and item owner/params (none)
                messages.Add(new Tuple<OnlineMessage, string, object>(msgStatusCount,
                    string.Format(CultureInfo.CurrentCulture, Resources.Init_StatusEvent_StatusText, itemData.FunctionName), null));
            }

            //Now try sending multiple messages
            IList<string> texts = initInfo.Connection.SendMultipleMessages(token, messages,
                (rsp, o) => DpiCommTranslator.InterpretStringNRead(rsp, initInfo.Connection));

            initInfo.UpdatedFromConnection = true;

            // Texts are appended in index order, so the text at position i belongs to status index
            // i.
            itemData.StatusText.AddRange(texts);
        }
        /// <summary>
        /// Builds a Get for class 53, attribute 13, with the status index bytes sent as service
        /// data.
        /// </summary>
        public static DpiMessage MessageReadStatusText(byte port, bool isVirtual, ushort instance, ushort index)
        {
            DpiMessage msg = new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(port, isVirtual),
                ClassNumber = 53,
                InstanceNumber = instance,
                AttributeNumber = 0x0D, //13
                ServiceData = index.GetBytes(),
            };
            msg.Priority = MessagePriority.High;
            return msg;
        }


        #region IDefinitionCacheAdapter Members

        /// <summary>
        /// Gives the cache a new, empty record to fill.
        /// </summary>
        public RecordInfo CreateEmptyData()
        {
            return new StatusEventLanguageData();
        }

        #endregion

        #region IDataImportAdapter Members

        /// <summary>
        /// The target must implement IDpiStatusEventClass and the record must be a
        /// StatusEventLanguageData, or the casts throw.
        /// </summary>
        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiStatusEventClass)target).SetLanguageData((StatusEventLanguageData)databaseData);
        }
        #endregion
    }
}
