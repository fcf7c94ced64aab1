/*
 * Fills the time language record, which holds timer texts and time zone display names, by reading
 * them from a connected device, and it also creates and applies those records. GetLoadRatio
 * reports whether an upgrade is pending. UpgradeDefinitionData then runs InitializeTimers and
 * InitializeTimeZoneList on an InitInfo holding the owner, the definition and language records,
 * the connection and a temporary language record. Timer texts are read in one batch of get
 * messages, one per timer instance. The message attribute depends on whether the device reports
 * Unicode support. Both paths end by clearing the owner's temporary language data.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

using Math = System.Math;


namespace LORLEVEX.Model.DPI.Time
{
    /// <summary>
    /// Connection adapter for the time language record, which it builds from the definition data
    /// and the device.
    /// </summary>
    public class TimeLanguageDpiAdapter :
        IConnectionDefinitionAdapter
    {
        /// <summary>
        /// Returns null for unsupported modules and for records that are already current. Returns 3
        /// only when the language record is older than Version1, which is the same condition
        /// UpgradeDefinitionData uses to read from the device.
        /// </summary>
        public uint? GetLoadRatio(
            IDataManager owner,
            RecordInfo definitionData)
        {
            if (!((IModuleData)owner).IsSupported)
            {
                return null;
            }

            if (definitionData.Version < DpiModuleData.Version1)
            {
                return 3;
            }
            (((IDpiTimeClass)owner)).ClearTimeLanguageDataFromDefinition();
            return null;
        }

        /// <summary>
        /// Sets updatedDataFromConnection to true only when an upgrade ran and InitializeTimers
        /// completed, since that method always sets the flag.
        /// </summary>
        public void UpgradeDefinitionData(
            TaskToken token,
            IDataManager owner,
            RecordInfo definitionData,
            IConnection connection,
            out bool updatedDataFromConnection)
        {
            updatedDataFromConnection = false;

            // LanguageTemp is taken from the owner here, before the clear at the end of the
            // method. InitializeTimeZoneList can therefore still reuse its zones.
            var initInfo = new InitInfo
            {
                Token = token,
                Owner = (IDpiTimeClass)owner,
                DefinitionData =
                    ((IDpiTimeClass)owner).DefinitionData,
                LanguageData =
                    (TimeLanguageData)definitionData,
                LanguageTemp =
                    ((IDpiTimeClass)owner).TimeLanguageDataFromDefinition(),
                Connection = connection,
                IsInternational =
                    (((IDpiModuleData)((IDpiTimeClass)owner)).DeviceInfo.ExtendedSupportBits.ConstantOptions).IsUnicode(),
                UpdatedFromConnection = false
            };

            // This return comes before the final clear, so an unsupported module keeps its
            // temporary language data.
            if (!((IModuleData)initInfo.Owner).IsSupported)
            {
                return;
            }

            // Timers are read before time zones; InitializeTimeZoneList reads the definition
            // timers, not the language timers, so this order only affects which device read
            // happens first.
            if (initInfo.LanguageData.Version < DpiModuleData.Version1)
            {
                InitializeTimers(initInfo, token);
                InitializeTimeZoneList(initInfo, token);

                updatedDataFromConnection =
                    initInfo.UpdatedFromConnection;

                // Raising the version makes GetLoadRatio return null next time, so the device is
                // not read again.
                definitionData.Version = DpiModuleData.Version1;
            }

            initInfo.Owner.ClearTimeLanguageDataFromDefinition();
        }

        public RecordInfo CreateEmptyData()
        {
            return new TimeLanguageData();
        }

        public void SetData(
            RecordInfo databaseData,
            IDataManager target)
        {
            ((IDpiTimeClass)target).SetLanguageData(
                (TimeLanguageData)databaseData);
        }

        /// <summary>
        /// Reads one text per timer instance in a single batch call and returns the texts that
        /// SendMultipleMessages gathers through the interpreter below.
        /// </summary>
        public static List<string> ReadAllTimerTexts(
            TaskToken token,
            IConnection connection,
            byte portNumber,
            bool isVirtual,
            uint numberOfInstances)
        {
            var messages = new List<Tuple<OnlineMessage, string, object>>();
            // The loop index starts at zero but instances are numbered from one; with
            // numberOfInstances 3, messages go to instances 1, 2 and 3. Each instance number is
            // also the tag and the argument of the description.
            for (var instance = 0;
                instance < numberOfInstances;
                instance++)
            {
                var msg = MessageTimerText(
                    portNumber,
                    isVirtual,
                    (ushort)(instance + 1));

                var desc = string.Format(Resources.ReadingTimerText, instance + 1);
                messages.Add(
                    Tuple.Create(
                        (OnlineMessage)msg,
                        desc,
                        (object)(instance + 1)
                        ));
            }

            // Each response is turned into a string by InterpretStringRead, using the connection
            // and the fixed argument 16.
            var texts = connection.SendMultipleMessages(
                token,
                messages,
                (response, myToken) =>
                {
                    return DpiCommTranslator.InterpretStringRead(
                        response,
                        connection,
                        16);
                });

            return texts;
        }

        /// <summary>
        /// Builds the get request for attribute 1 of one class 24 instance. The port and virtual
        /// flag choose the message path.
        /// </summary>
        public static DpiMessage MessageTimerText(
            byte portNumber,
            bool isVirtual,
            ushort instance)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 24,
                InstanceNumber = instance,
                AttributeNumber = 1,
                Priority = MessagePriority.Normal
            };
        }

        /// <summary>
        /// Same batching as ReadAllTimerTexts, but it builds attribute 8 requests and uses
        /// InterpretStringNRead, which takes no length argument.
        /// </summary>
        public static List<string> ReadAllInternationalTimerTexts(
            TaskToken token,
            IConnection connection,
            byte portNumber,
            bool isVirtual,
            uint numberOfInstances)
        {
            var messages = new List<Tuple<OnlineMessage, string, object>>();
            // Counts from one directly, so the instance, the description and the tag need no
            // offset.
            for (var instance = 1;
                instance <= numberOfInstances;
                instance++)
            {
                var msg = MessageInternationalTimerText(
                    portNumber,
                    isVirtual,
                    (ushort)instance);

                var desc = string.Format(Resources.ReadingTimerText, instance);
                messages.Add(
                    Tuple.Create(
                        (OnlineMessage)msg,
                        desc,
                        (object)instance));
            }

            var texts = connection.SendMultipleMessages(
                token,
                messages,
                (response, myToken) =>
                {
                    return DpiCommTranslator.InterpretStringNRead(
                        response,
                        connection);
                });

            return texts;
        }

        public static DpiMessage MessageInternationalTimerText(
            byte portNumber,
            bool isVirtual,
            ushort instance)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 24,
                InstanceNumber = instance,
                AttributeNumber = 8,
                Priority = MessagePriority.Normal
            };
        }

        /// <summary>
        /// Replaces the language timer list with one entry per text read from the device, then
        /// marks the data as updated from the connection.
        /// </summary>
        void InitializeTimers(
            InitInfo initInfo,
            TaskToken token)
        {
            initInfo.LanguageData.Timers.Clear();

            var getNumberOfTimersResponse =
                TimeDefinitionDpiAdapter.ReadNumberOfTimers(
                    initInfo.Connection,
                    initInfo.Port,
                    initInfo.IsVirtual);

            // The count result is checked with the token before its Data is used as the number of
            // instances to read.
            getNumberOfTimersResponse.Result.ThrowIfEnding(token);
            List<string> timerTexts;
            if (initInfo.IsInternational)
            {
                timerTexts = ReadAllInternationalTimerTexts(
                    token,
                    initInfo.Connection,
                    initInfo.Port,
                    initInfo.IsVirtual,
                    getNumberOfTimersResponse.Data);
            }
            else
            {
                timerTexts = ReadAllTimerTexts(
                    token,
                    initInfo.Connection,
                    initInfo.Port,
                    initInfo.IsVirtual,
                    getNumberOfTimersResponse.Data);
            }

            // The list holds exactly as many entries as texts returned, in the order
            // SendMultipleMessages returned them.
            foreach (var text in timerTexts)
            {
                var timerData =
                    new TimeLanguageTimerData();

                timerData.Text = text;

                initInfo.LanguageData.Timers.Add(timerData);
            }

            initInfo.UpdatedFromConnection = true;
        }

        /// <summary>
        /// Runs only when some definition timer has the SystemTime type. Otherwise it returns
        /// before touching the zone list or the updated flag.
        /// </summary>
        void InitializeTimeZoneList(
            InitInfo initInfo,
            TaskToken token)
        {
            if (!(initInfo.DefinitionData.Timers.Where(x => x.Type == DpiTimerType.SystemTime).Count() > 0))
            {
                return;
            }

            initInfo.LanguageData.TimeZones.Clear();

            // Zones from the temporary language record are added as they are, with no device read.
            // The updated flag is still set below.
            if (initInfo.LanguageTemp.TimeZones.Count > 0)
            {
                foreach (var timeZone in initInfo.LanguageTemp.TimeZones)
                {
                    initInfo.LanguageData.TimeZones.Add(timeZone);
                }
            }
            else
            {
                // With no temporary zones, the count of supported zones is read first, then the
                // list. Only each zone's DisplayName is copied into the language record.
                var timeZoneList = ReadAllTimeZoneList(
                    initInfo,
                    token);
                initInfo.LanguageData.TimeZones.Clear();
                foreach (var timeZone in timeZoneList)
                {
                    var languageData = new TimeLanguageTimeZoneData();
                    languageData.DisplayName = timeZone.DisplayName;

                    initInfo.LanguageData.TimeZones.Add(languageData);
                }
            }

            initInfo.UpdatedFromConnection = true;
        }

        /// <summary>
        /// Two device reads: the supported zone count, checked with the token, then that many zones
        /// through TimeDefinitionDpiAdapter.ReadTimeZoneList.
        /// </summary>
        static List<DpiTimeZone> ReadAllTimeZoneList(
            InitInfo initInfo,
            TaskToken token)
        {
            var getNumberOfTimeZonesResponse =
                TimeDefinitionDpiAdapter.ReadNumberOfSupportedTimeZones(
                    initInfo.Connection,
                    initInfo.Port,
                    initInfo.IsVirtual);

            getNumberOfTimeZonesResponse.Result.ThrowIfEnding(token);

            var timeZoneList =
                TimeDefinitionDpiAdapter.ReadTimeZoneList(
                    token,
                    initInfo.Connection,
                    initInfo.Port,
                    initInfo.IsVirtual,
                    getNumberOfTimeZonesResponse.Data);

            return timeZoneList;
        }

        /// <summary>
        /// State shared by the initialization steps for one upgrade call; UpdatedFromConnection
        /// carries their outcome back to UpgradeDefinitionData.
        /// </summary>
        internal class InitInfo
        {
            public TaskToken Token
            { set; get; }

            public IDpiTimeClass Owner
            { set; get; }

            public TimeDefinitionData DefinitionData
            { set; get; }

            public TimeLanguageData LanguageData
            { set; get; }

            public TimeLanguageData LanguageTemp
            { set; get; }

            public IConnection Connection
            { set; get; }

            /// <summary>
            /// Port and IsVirtual are read from Owner on each access, so Owner must be set before
            /// either is used.
            /// </summary>
            public byte Port
            {
                get { return Owner.Port.Number; }
            }

            public bool IsVirtual
            {
                get { return Owner.IsVirtualDevice; }
            }

            public bool IsInternational
            { set; get; }

            public bool UpdatedFromConnection
            { set; get; }
        }
    }
}
