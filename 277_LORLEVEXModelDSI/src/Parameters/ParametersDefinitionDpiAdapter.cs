/*
 * Decides whether a DSI parameter definition record needs a load ratio and, when a record is out
 * of date, rebuilds it by reading every parameter from the connected device. GetLoadRatio and
 * UpgradeDefinitionData both branch on the record's Version, compared with the DsiModuleData and
 * DpiModuleData constants, and on the device's support bits. The rebuild reads the instance count,
 * queues one offline-full read per parameter, sends them together and turns each reply into a
 * definition item plus a name in the owner's language data, then stamps a new version. The
 * protected virtual message builders and parser let subclasses change the DPI requests and reply
 * format.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI.Parameters
{
    /// <summary>
    /// Interface to the Serial Block specific Database tasks
    /// </summary>
    public class ParametersDefinitionDpiAdapter : IConnectionDefinitionAdapter, IDefinitionCacheAdapter
    {
        #region Load Ratio

        /// <summary>
        /// Gets the load ratio.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="definitionData">The data.</param>
        /// <returns></returns>
        public virtual uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
        {
            // Records at Version2_PF520 or later return null before any cast, so this check runs
            // even when the record is not a ParametersDefinitionData.
            if (definitionData.Version >= DsiModuleData.Version2_PF520)
            {
                return null;
            }

            var data = (ParametersDefinitionData) definitionData;
            if (data.Version == DsiModuleData.Version1)
            {
                // A Version1 record gets ratio 1 only when at least one parameter is flagged
                // NotDatalinkIn; with an empty dictionary Any is false and the result is null.
                if (data.Parameters.Any(kvp => kvp.Value.Descriptor.NotDatalinkIn))
                {
                    return 1;
                }
                return null;
            }

            // Only records between Version1 and Version2_PF520 reach this cast; it throws
            // InvalidCastException if the owner is not an IDsiParametersClass.
            var parameters = (IDsiParametersClass) owner;
            // Non-HS devices whose record is at least VersionDdbV1 get no ratio; HS devices, or
            // records older than VersionDdbV1, fall through to 500.
            if (!parameters.DeviceInfo.ExtendedSupportBits.Data.Value.HasFlag(DsiExtendedSupportBits.IsHsDsiDevice)
                && data.Version >= DpiModuleData.VersionDdbV1)
            {
                return null;
            }

            return 500;
        }

        #endregion

        #region Database Updates

        /// <summary>
        /// Updates the DB data.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="owner">The owner.</param>
        /// <param name="definitionData">The data.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="updatedDataFromConnection">if set to <c>true</c> [updated data from connection].</param>
        public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData, IConnection connection, out bool updatedDataFromConnection)
        {
            // Set first so the flag stays false on every path that changes nothing, such as a
            // device in boot mode.
            updatedDataFromConnection = false;

            IDsiParametersClass parameters = (IDsiParametersClass) owner;
            var data = (ParametersDefinitionData) definitionData;
            // This branch needs no device traffic: the version is raised to Version2_PF520 and the
            // caller is told the record changed.
            if (data.Version == DsiModuleData.Version1
                && data.Parameters.Any(kvp => kvp.Value.Descriptor.NotDatalinkIn))
            {
                definitionData.Version = DsiModuleData.Version2_PF520;
                updatedDataFromConnection = true;
            }
            else if (!parameters.DeviceInfo.SupportBits.Data.Value.HasFlag(DsiSupportBits.BootMode))
            {
                // Bundles the token, owner, record, connection, port and encoding flag that the
                // request loop and the response callback share.
                InitInfo info = new InitInfo
                    {
                        Token = token,
                        Owner = parameters,
                        Data = (ParametersDefinitionData) definitionData,
                        LanguageTemp = new ParametersLanguageData(), 
                        Connection = connection,
                        Port = parameters.PortNumber,
                        IsUnicode = parameters.DeviceInfo.IsUnicode
                    };

                // Number of Instances
                var instancesResponse = ReadNumberInstances(info.Connection, info.Port);
                ushort instances = instancesResponse.GetIfValid(info.Token);
                
                // Read Parameters
                List<Tuple<OnlineMessage, string, object>> messages = new List<Tuple<OnlineMessage, string, object>>();
                string baseText = SettingUpParText();

                // Parameters are numbered from 1 to the instance count inclusive; a count of 0
                // sends no requests, and the record is later cleared to empty.
                for (int index = 1; index <= instances; index++)
                {
                    DpiMessage message = MessageReadOfflineFull(info.Port, (ushort)index, info.IsUnicode);
                    // string.Format puts the parameter number into placeholder {0} of the resource
                    // text, giving each request its own text.
                    string text = string.Format(System.Globalization.CultureInfo.CurrentCulture, baseText, index);
                    messages.Add(new Tuple<OnlineMessage, string, object>(message, text, index));
                }
                // The callback runs once per reply: it checks the DPI header starting at offset 0,
                // and on failure returns that result with no parsed parameter.
                List<DsiOnlineFull> parameterFulls = info.Connection.SendMultipleMessages(token, messages, delegate(OnlineResponseMessage response, object t)
                {
                    int startIndex = 0;
                    var result = DsiCommTranslator.InterpretBaseDpi(response, ref startIndex, info.Connection);
                    if (!result.IsSuccess())
                    {
                        return new Response<DsiOnlineFull>(result);
                    }

                    DsiOnlineFull parameterFull;
                    // Parsing starts where header interpretation left startIndex, so the header
                    // bytes are skipped.
                    result = TryParseOfflineFull(response.Data, ref startIndex, info.IsUnicode, out parameterFull);

                    // Log if data request not successful
                    result.AppendOriginalMessageToLog(response.OriginalMessage);

                    // The parse result is wrapped whether or not it succeeded, together with the
                    // parsed value and the receive time stamp.
                    return new Response<DsiOnlineFull>(null, result, parameterFull, response.ReceiveTimeStamp);
                });
                
                // Translate Data
                info.Data.Parameters.Clear();
                // Names go into the owner's language data, which is cleared first so that entries
                // not read this time do not remain.
                ParametersLanguageData languageTemp = info.Owner.LanguageDataFromDefinition();
                languageTemp.Parameters.Clear();
                // Ids come from list position, so index 0 becomes parameter 1, matching the
                // 1-based request numbers.
                for (int index = 0; index < parameterFulls.Count; index++)
                {
                    ushort parameterId = (ushort)(index + 1);
                    DsiOnlineFull parameterFull = parameterFulls[index];
                    // Each cast to ushort keeps only the low 16 bits in an unchecked context; for
                    // example, 70000 becomes 4464.
                    info.Data.Parameters.Add(parameterId, new ParametersDefinitionItemData
                        {
                            Descriptor = parameterFull.Descriptor,
                            Minimum = (ushort)parameterFull.Minimum,
                            Maximum = (ushort)parameterFull.Maximum,
                            Default = (ushort)parameterFull.Default,
                            Units = parameterFull.Units
                        });
                    languageTemp.Parameters.Add(parameterId, new ParametersLanguageItemData { Name = parameterFull.Name });
                }

                // Version 2 = 5.20 is the first to work with HS DSI Devices.
                definitionData.Version = info.Owner.DeviceInfo.ExtendedSupportBits.Data.Value.HasFlag(DsiExtendedSupportBits.IsHsDsiDevice)
                    ? DsiModuleData.Version2_PF520
                    : DsiModuleData.Version1;
                // Reported as updated once the record has been replaced, even when it is now
                // empty.
                updatedDataFromConnection = true;
            }
        }
        
        #endregion
        
        #region Create

        /// <summary>
        /// Creates the empty data.
        /// </summary>
        /// <returns/>
        public RecordInfo CreateEmptyData()
        {
            return new ParametersDefinitionData();
        }

        /// <summary>
        /// Sets the database data.
        /// </summary>
        /// <param name="databaseData">The database data.</param>
        /// <param name="target"></param>
        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDsiParametersClass)target).DefinitionData = (ParametersDefinitionData) databaseData;
        }

        /// <summary>
        /// Gets the database data.
        /// </summary>
        /// <param name="target"></param>
        /// <returns/>
        public RecordInfo GetData(IDataManager target)
        {
            return ((IDsiParametersClass)target).DefinitionData;
        }

        #endregion

        #region Communication Functions
        
        /// <summary>
        /// Texts for setting up parameter.
        /// </summary>
        /// <returns>The String.</returns>
        protected virtual string SettingUpParText()
        {
            // Subclasses override this to supply another format text for the per-parameter
            // requests.
            return Properties.Resources.SettingUpParameter;
        }

        /// <summary>
        /// Reads the number instances.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="portNumber">The port number.</param>
        /// <returns/>
        private Response<ushort> ReadNumberInstances(IConnection connection, byte portNumber)
        {
            // A single synchronous request whose reply is interpreted as a 16-bit unsigned count.
            DpiMessage message = MessageReadNumberInstances(portNumber);
            OnlineResponseMessage response = connection.SendSyncIfValid(message);
            return DsiCommTranslator.InterpretUInt16Read(response, connection);
        }
        protected virtual DpiMessage MessageReadNumberInstances(byte portNumber)
        {
            return LORLEVEX.Model.DPI.Parameters.ParametersDefinitionDpiAdapter.MessageReadNumberInstances(portNumber, false);
        }

        protected virtual DpiMessage MessageReadOfflineFull(byte portNumber, ushort parameterNumber, bool isUnicode)
        {
            // Unicode devices get the internationalized offline-full request; all others get the
            // plain one.
            if (isUnicode)
            {
                return LORLEVEX.Model.DPI.Parameters.ParametersDefinitionDpiAdapter.MessageReadIntnlOfflineReadFull(portNumber, false, parameterNumber);
            }

            return LORLEVEX.Model.DPI.Parameters.ParametersDefinitionDpiAdapter.MessageReadOfflineReadFull(portNumber, false, parameterNumber);
        }

        /// <summary>
        /// Parsing begins at startIndex, and the ref argument carries the updated position back to
        /// the caller.
        /// </summary>
        protected virtual Result TryParseOfflineFull(byte[] data, ref int startIndex, bool isUnicode, out DsiOnlineFull offlineFull)
        {
            return ParametersOnlineFullDpiAdapter.TryParseData(data, isUnicode, ref startIndex, out offlineFull);
        }

        /// <summary>
        /// Invalid parameter type.
        /// </summary>
        /// <returns/>
        protected virtual string InvalidParamType()
        {
            return Properties.Resources.ParameterInvalid_Message;
        }
        #endregion

        #region Async information holder
        /// <summary>
        /// Holds the per-upgrade state so that the callback passed to SendMultipleMessages can
        /// reach it through a single captured variable.
        /// </summary>
        private class InitInfo
        {
            public IDsiParametersClass Owner;
            public TaskToken Token;
            public ParametersDefinitionData Data;
            public ParametersLanguageData LanguageTemp;
            public IConnection Connection;
            public byte Port;
            public bool IsUnicode;
        }
        #endregion
    }
}
