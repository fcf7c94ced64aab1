using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using IConnection = LORLEVEX.Utilities.Message.IConnection;
using LORLEVEX.Model.Core;
using System.Globalization;

using IDataManager = LORLEVEX.Model.Core.IDataManager;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;

namespace LORLEVEX.Model.DPI.Time
{
    /// <summary>
    /// TimeDefinitionData upgrader
    /// </summary>
    public class TimeDefinitionDpiAdapter : IConnectionDefinitionAdapter, IDefinitionCacheAdapter
    {
        /// <summary>
        /// Class to encapsulate variables needed during the parallel requests to the controller for definition data
        /// </summary>
        internal class InitInfo
        {
#region Properties
            /// <summary>
            /// Gets or sets the token.
            /// </summary>
            /// <value>
            /// The token.
            /// </value>
            public TaskToken Token { get; set; }

            /// <summary>
            /// Gets or sets the owner.
            /// </summary>
            /// <value>
            /// The owner.
            /// </value>
            public IDpiTimeClass Owner { get; set; }

            /// <summary>
            /// Gets or sets the definition data.
            /// </summary>
            /// <value>
            /// The definition data.
            /// </value>
            public TimeDefinitionData DefinitionData { get; set; }

            /// <summary>
            /// Gets or sets the language temporary.
            /// </summary>
            /// <value>
            /// The language temporary.
            /// </value>
            public TimeLanguageData LanguageTemp { get; set; }

            /// <summary>
            /// Gets or sets the connection.
            /// </summary>
            /// <value>
            /// The connection.
            /// </value>
            public IConnection Connection { get; set; }

            /// <summary>
            /// Gets the port.
            /// </summary>
            /// <value>
            /// The port.
            /// </value>
            public byte Port
            {
                get
                {
                    // The port number is read from the owner on each access, so the message path
                    // follows the owner's current port rather than a value captured at
                    // construction.
                    return this.Owner.Port.Number;
                }
            }

            /// <summary>
            /// Gets a value indicating whether this instance is virtual.
            /// </summary>
            /// <value>
            /// <c>true</c> if this instance is virtual; otherwise, <c>false</c>.
            /// </value>
            public bool IsVirtual
            {
                get
                {
                    return this.Owner.IsVirtualDevice;
                }
            }

            /// <summary>
            /// Gets or sets a value indicating whether this instance is international.
            /// </summary>
            /// <value>
            /// <c>true</c> if this instance is international; otherwise, <c>false</c>.
            /// </value>
            public bool IsInternational { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether [updated from connection].
            /// </summary>
            /// <value>
            /// <c>true</c> if [updated from connection]; otherwise, <c>false</c>.
            /// </value>
            public bool UpdatedFromConnection { get; set; }
#endregion
        }

#region IConnectionDefinitionAdapter Implementation

        /// <summary>
        /// Gets the load ratio used to force a timeout to need a higher value for containers that take
        /// an extremely long time to move from connection to connection due to a large amount of asynchronous symbol requests
        /// </summary>
        /// <returns>null for no change or a number for a specific time value</returns>
        public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
        {
            // Unsupported modules keep the default timeout, which matches UpgradeDefinitionData
            // returning early for them.
            if (!((IModuleData)owner).IsSupported)
            {
                return null;
            }

            //
            //EX-34649 - The load time can vary from 2 minutes to about 3.5 minutes
            //

            if (definitionData.Version < DpiModuleData.Version1)
            {
                // Records older than Version1 get a full rebuild: timers, first timer, time zone
                // list and zone data. That is why this branch has the largest ratio, 7 * 32 = 224.
                return 7 * 32;
            }


            // A Version1 record only rereads the first timer and the time zone list and data, so
            // it needs less extra time than the full rebuild.
            if (definitionData.Version == DpiModuleData.Version1)
            {
                return 100;
            }


            // Only records at Version1_1 or later reach this cast. At that version,
            // UpgradeDefinitionData only reads zone data, and only when the first zone has none.
            var data = (TimeDefinitionData)definitionData;
            //EX-39341 - If this is the US version and the timezone not set we don't know how many there will be so call it normal
            if (data.TimeZones.Count > 0 && data.TimeZones[0].TimeZoneData.IsNull())
            {
                return 100;
            }

            //
            //Setting time zone list can slow the time down sometimes to double
            //
            return null;
        }

        /// <summary>
        /// This interface allows for a module to automatically create new items that are added after data was saved
        /// </summary>
        /// <param name="token">The task token</param>
        /// <param name="owner">The owner of the data</param>
        /// <param name="definitionData">The database file data</param>
        /// <param name="connection">The connection to use to get the data</param>
        /// <param name="updatedDataFromConnection">True if the definition was updated from the connection, used for telling if the defintion data should be saved</param>
        public void UpgradeDefinitionData(
            TaskToken token,
            IDataManager owner,
            RecordInfo definitionData,
            IConnection connection,
            out bool updatedDataFromConnection)
        {
            // This is cleared first so that every early return reports no change to be saved.
            updatedDataFromConnection = false;

            //
            //Performance - split the tasks up into pieces
            //
            var initInfo = new InitInfo()
                           {
                               Token = token,
                               Owner = (IDpiTimeClass)owner,
                               DefinitionData = (TimeDefinitionData)definitionData,
                               LanguageTemp = ((IDpiTimeClass)owner).TimeLanguageDataFromDefinition(),
                               Connection = connection,
                               UpdatedFromConnection = false
                           };

            //
            //Protect from non-operational devices
            //
            if (!initInfo.Owner.IsSupported)
            {
                // An unsupported device leaves both the record and its version untouched, so it
                // will be upgraded on a later connection.
                return;
            }

            //
            //To allow for future updates to fix bugs do this first...
            //
            if (initInfo.DefinitionData.Version < DpiModuleData.Version1)
            {
                //
                //
                //
                var workloadAmount     = new[]
                                         {
                                             (uint)1,                                        //reading firmware timer ID
                                             (uint)4,                                        //timers (4 in classic)
                                             (uint)100,                                      //timezones
                                             (uint)100,                                      //timezone data
                                         };

                // The weights split the token's progress 1 : 4 : 100 : 100 out of 205. Reading the
                // first timer therefore moves progress by about 0.5 percent, and each time zone
                // step by about 49 percent.
                List<TaskToken> subTokens = token.Split(workloadAmount);

                InitializeFirstDeviceSpecificTimer(initInfo, subTokens[0]);             //reading firmware timer ID
                // Timers must be read before the time zone list, because InitializeTimeZoneList
                // only runs when a SystemTime timer is present in DefinitionData.Timers.
                InitializeTimers(initInfo, subTokens[1]);                               //timers (4 in classic)
                // The list must be rebuilt before zone data is read. InitializeTimeZoneData reads
                // one entry per zone ID in the list and stores the results by the same index.
                InitializeTimeZoneList(initInfo, subTokens[2]);                         //timezones
                InitializeTimeZoneData(initInfo, subTokens[3]);                         //timezone data
                // This is taken after all four steps, so a change made by any of them marks the
                // record for saving.
                updatedDataFromConnection = initInfo.UpdatedFromConnection;             //did this change anything

                //
                //V2 - no time zone name
                //
                definitionData.Version = DpiModuleData.Version1_1;                      //update to current version   
            }
            else if (initInfo.DefinitionData.Version == DpiModuleData.Version1)
            {
                // A Version1 record keeps its stored timers. The time zone list is therefore gated
                // by the timers saved earlier, not by a fresh read.
                InitializeFirstDeviceSpecificTimer(initInfo, token);                    //reading firmware timer ID

                // The token is split in two here, one half for the list and one for the zone data;
                // the first timer read above runs on the unsplit token.
                List<TaskToken> subTokens = token.Split(2);

                InitializeTimeZoneList (initInfo, subTokens[0]);                        //timezones
                InitializeTimeZoneData (initInfo, subTokens[1]);                        //timezone data

                // A thrown step skips both this flag and the version bump below, so a failed
                // upgrade is retried on the next connection.
                updatedDataFromConnection = initInfo.UpdatedFromConnection;             //did this change anything

                //
                //V2 - no time zone name
                //
                definitionData.Version = DpiModuleData.Version1_1;                   //update to current version   
            }
            else
            {

                //
                //
                //
                InitializeTimeZoneData(initInfo, token);                                //timezone data if needed

                // Records already at Version1_1 only fill in missing zone data. The version is set
                // again here, which leaves it unchanged.
                updatedDataFromConnection = initInfo.UpdatedFromConnection;             //did this change anything

                //
                //V2 - no time zone name
                //
                definitionData.Version = DpiModuleData.Version1_1;                      //update to current version   
            }
        }

        /// <summary>
        /// This interface allows for a module to create a data class that will be shared among multiple modules
        /// </summary>
        /// <returns>The empty db data</returns>
        public RecordInfo CreateEmptyData()
        {
            // This returns a new empty record for the caller to fill or to pass to SetData.
            return new TimeDefinitionData();
        }

        /// <summary>
        /// This interface allows for the encapsulation of module software item to hardware item interaction
        /// </summary>
        /// <param name="databaseData">The database data</param>
        /// <param name="target">The target module to configure</param>
        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiTimeClass)target).DefinitionData = (TimeDefinitionData)databaseData;

        }
#endregion

#region Read Timer (Class 0x18, Instance 0, Attribute 0x02)

        /// <summary>
        /// Reads the firmware number of timers.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="portNumber">The port number (0xF is embedded).</param>
        /// <param name="isVirtual">if set to <c>true</c> the port is virtual.</param>
        /// <returns>
        /// A name if valid
        /// </returns>
        public static Response<ushort> ReadNumberOfTimers (
            IConnection connection,
            byte portNumber,
            bool isVirtual
            )
        {
            // This is attribute 2 of instance 0 in class 0x18, the count of timer instances.
            DpiMessage messageRead            = MessageNumberOfInstances(portNumber, isVirtual); //read using class 0x18 attribute 0x02 GetInstanceAttributeList
            Response<ushort> commandNotice    = connection.SendSyncIfValid (messageRead).InterpretUInt16Read(connection); //#02  90 1234  5831 page 3-66  Time Zone Database Object : TIME ZONE INFORMATION : TIMEZONE INFO File 78 : (WORD DATA)
            
            //
            // Zero Timers is not legal
            //
            if (commandNotice.Result.IsSuccess() && commandNotice.Data == 0)
            {
                // A reported count of zero is raised to 1. Callers that loop over the count
                // therefore always read at least instance 1.
                commandNotice.Data = 1;
            }

            // A failed read is returned unchanged, so callers must check Result before using Data.
            return commandNotice;   // <- Short circuit if parsing fails...
        }

        /// <summary>
        /// Messages the number of instances.
        /// </summary>
        /// <param name="portNumber">The port number.</param>
        /// <param name="isVirtual">if set to <c>true</c> [is virtual].</param>
        /// <returns>A DPI message</returns>
        public static DpiMessage MessageNumberOfInstances(byte portNumber, bool isVirtual)
        {
            // Every message in this adapter uses class 0x18, and instance 0 for the class-wide
            // attributes.
            var messageRead                   = new DpiMessage()
                                                {
                                                    ServiceType        = DpiService.DpiGet,
                                                    Path               = DpiParsing.GetMessagePath(portNumber, isVirtual),
                                                    ClassNumber        = 0x18,                          //stdUint8 - timeClassBase String: Time Zone Database
                                                    InstanceNumber     = 0,                             //stdUint16 - Instance must be 0
                                                    AttributeNumber    = 2                              //Number of instances
                                                };

            // Reads are sent at scan poll priority.
            messageRead.Priority               = MessagePriority.Normal;                              //stdUint8 - priority

            return messageRead;
        }
#endregion

#region Firmware Timer Read (Class 0x18, Instance 0, Attribute 0x03)

        /// <summary>
        /// Reads the firmware timer.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="portNumber">The port number (0xF is embedded).</param>
        /// <param name="isVirtual">if set to <c>true</c> the port is virtual.</param>
        /// <returns>
        /// A name if valid
        /// </returns>
        public static Response<ushort> ReadFirstDeviceSpecificTimer (
            IConnection connection,
            byte portNumber,
            bool isVirtual
            )
        {
            // This is attribute 3 of instance 0, the ID of the first device specific timer.
            // Attribute 3 on an instance above 0 is that timer's descriptor instead; see
            // GetDescriptorReadMessage.
            DpiMessage messageRead            = MessageFirstDeviceSpecificTimer(portNumber, isVirtual); //read using class 0x18 attribute 0x03
            Response<ushort> commandNotice    = connection.SendSyncIfValid(messageRead).InterpretUInt16Read(connection); //#04  90 1234  5831 page 3-66 Time Zone Database Object : First Timer Id


            return commandNotice;   // <- Short circuit if parsing fails...
        }

        /// <summary>
        /// Messages the first device specific timer.
        /// </summary>
        /// <param name="portNumber">The port number.</param>
        /// <param name="isVirtual">if set to <c>true</c> [is virtual].</param>
        /// <returns>A DPI message</returns>
        public static DpiMessage MessageFirstDeviceSpecificTimer(byte portNumber, bool isVirtual)
        {
            var messageRead                   = new DpiMessage()
                                                {
                                                    ServiceType        = DpiService.DpiGet,
                                                    Path               = DpiParsing.GetMessagePath(portNumber, isVirtual),
                                                    ClassNumber        = 0x18,                          //stdUint8 - timeClassBase String: Time Zone Database
                                                    InstanceNumber     = 0,                             //stdUint16 - Instance must be 0
                                                    AttributeNumber    = 3                              //First device specific timer
                                                };

            messageRead.Priority               = MessagePriority.Normal;                              //stdUint8 - priority

            return messageRead;
        }
#endregion

#region Number of Supported Timezones (Class 0x18, Instance 0, Attribute 0x05)

        /// <summary>
        /// Reads the number of supported time zones.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="portNumber">The port number (0xF is embedded).</param>
        /// <param name="isVirtual">if set to <c>true</c> the port is virtual.</param>
        /// <returns>
        /// A name if valid
        /// </returns>
        public static Response<ushort> ReadNumberOfSupportedTimeZones(
            IConnection connection,
            byte portNumber,
            bool isVirtual
            )
        {
            // This returns the count that ReadTimeZoneList uses as the number of list blocks to
            // request, one block per zone.
            DpiMessage messageRead            = MessageNumberOfSupportedTimeZones(portNumber, isVirtual); //read using class 0x18 attribute 0x05
            Response<ushort> commandNotice    = connection.SendSyncIfValid(messageRead).InterpretUInt16Read(connection); //#03  90 1234  5831 page 3-66 Time Zone Database Object : Number of Supported Time Zones

            return commandNotice;   // <- Short circuit if parsing fails...
        }

        /// <summary>
        /// Messages the number of supported time zones.
        /// </summary>
        /// <param name="portNumber">The port number.</param>
        /// <param name="isVirtual">if set to <c>true</c> [is virtual].</param>
        /// <returns>A DPI message</returns>
        public static DpiMessage MessageNumberOfSupportedTimeZones(byte portNumber, bool isVirtual)
        {
            var messageRead                   = new DpiMessage()
                                                {
                                                    ServiceType        = DpiService.DpiGet,
                                                    Path               = DpiParsing.GetMessagePath(portNumber, isVirtual),
                                                    ClassNumber        = 0x18,                          //stdUint8 - timeClassBase String: Time Zone Database
                                                    InstanceNumber     = 0,                             //stdUint16 - Instance must be 0
                                                    AttributeNumber    = 5                              //Number of supported time zones
                                                };

            messageRead.Priority               = MessagePriority.Normal;                              //stdUint8 - priority

            return messageRead;
        }
#endregion

#region Read Time Zone List (Class 0x18, Instance 0, Attribute 0x06)

        /// <summary>
        /// Reads the state of all time zones.
        /// </summary>
        /// <param name="token">The task token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="portNumber">The port number (0xF is embedded).</param>
        /// <param name="isVirtual">if set to <c>true</c> the port is virtual.</param>
        /// <param name="numberOfBlocks">The number of blocks.</param>
        /// <returns>
        /// A name if valid
        /// </returns>
        public static List<DpiTimeZone> ReadTimeZoneList (
            TaskToken token,
            IConnection connection,
            byte portNumber,
            bool isVirtual,
            ushort numberOfBlocks
            )
        {
            // Each message carries its block index as the tuple's state object, alongside the
            // progress title.
            var messages                      = new List<Tuple<OnlineMessage, string, object>>();
            // A count of zero builds no messages.
            for (int currentBlock = 0; currentBlock < numberOfBlocks; currentBlock++)
            {
                DpiMessage messageRead        = MessageReadTimeZoneListBlock(portNumber, isVirtual, (ushort)currentBlock);
                var title                     = Properties.Resources.ReadingTimeZoneListDataBlock;

                messages.Add(new Tuple<OnlineMessage, string, object>(messageRead, title, currentBlock));
            }

            return connection.SendMultipleMessages(token,
                                                   messages,
                                                   (response, myToken) =>
                                                   {
                                                       DpiTimeZone someData = null;
                                                       int startIndex = 0;
                                                       // startIndex is advanced past the DPI header here,
                                                       // so the block parse starts at the payload.
                                                       Result result = response.InterpretBaseDpi(ref startIndex, connection);
                                                       if (!result.IsSuccess())
                                                       {
                                                           // A failed header yields a failed response with no
                                                           // zone, rather than an exception for this block.
                                                           return new Response<DpiTimeZone>(result);
                                                       }
                                                       
                                                       // The block is the zone ID, then its name.
                                                       result = TryParseTimeZoneListBlock (response.Data, ref startIndex, out someData);
                                                       result.AppendOriginalMessageToLog(response.OriginalMessage);
                                                       return new Response<DpiTimeZone>(null, result, someData, response.ReceiveTimeStamp);
                                                   });
        }

        /// <summary>
        /// Tries to parse a timezone list block
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="value">The value if successful.</param>
        /// <returns>
        /// The successful result if parsed
        /// </returns>
        public static Result TryParseTimeZoneListBlock(byte[] data, ref int startIndex, out DpiTimeZone value)
        {
            value = null;

            // At least 6 bytes must remain: 2 for the ID plus the counted name string. Shorter
            // data fails before any field is read.
            Result result = data.VerifyMinSize(startIndex, 6);    //Id,Name, NameLen
            if (result.IsSuccess())
            {
                ushort id = 0;
                result = data.TryGetUInt16(ref startIndex, out id);
                if (result.IsSuccess())
                {
                    string name = null;
                    result = data.TryGetStringN (ref startIndex, out name);
                    if (result.IsSuccess())
                    {
                        // value stays null unless both the ID and the name parse.
                        value = new DpiTimeZone(id, name);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Messages the read time zone list.
        /// </summary>
        /// <param name="portNumber">The port number.</param>
        /// <param name="isVirtual">if set to <c>true</c> [is virtual].</param>
        /// <param name="index">The index.</param>
        /// <returns>A DPI message</returns>
        public static DpiMessage MessageReadTimeZoneListBlock(
            byte portNumber,
            bool isVirtual, 
            ushort index)
        {
            var messageRead                   = new DpiMessage()
                                                {
                                                    ServiceType        = DpiService.DpiGet,
                                                    Path               = DpiParsing.GetMessagePath(portNumber, isVirtual),
                                                    ClassNumber        = 0x18,                          //stdUint8 - timeClassBase String: Time Zone Database
                                                    InstanceNumber     = 0,                             //stdUint16 - Instance must be 0
                                                    AttributeNumber    = 6                              //Time zone list

                                                };

            messageRead.Priority               = MessagePriority.Normal;                              //stdUint8 - priority

            // The block index is sent as two little-endian bytes, as BitConverter gives on
            // little-endian hosts; index 3 is sent as 03 00.
            messageRead.ServiceData            = BitConverter.GetBytes(index);                       //GetBytes returns LittleEndian...

            return messageRead;
        }
#endregion

#region Read Time Zone Data (Class 0x18, Instance 0, Attribute 0x08)

        /// <summary>
        /// Reads the time zone data as needed.
        /// </summary>
        /// <param name="token">The task token.</param>
        /// <param name="timeZones">The time zones.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="portNumber">The port number (0xF is embedded).</param>
        /// <param name="isVirtual">if set to <c>true</c> the port is virtual.</param>
        /// <returns>
        /// A name if valid
        /// </returns>
        public static List<DpiTimeZoneData> ReadTimeZoneData (
            TaskToken token,
            List<ushort> timeZones,
            IConnection connection,
            byte portNumber,
            bool isVirtual
            )
        {
            //
            //Shortcut early if there is no work needed...
            //
            if (timeZones.Count == 0)
            {
                // An empty list returns before the active zone is read or changed, so the device
                // sees no traffic.
                return new List<DpiTimeZoneData>();
            }

            //
            //First - Remember the active time zone
            //
            DpiMessage messageRead       = ActiveTimeZoneIDDpiAdapter.GetReadMessage(portNumber, isVirtual); //Class 0x18 Attri 0x04 Time Zone Database Active ID Attribute : SINT

            // The active zone is saved before any Set, so the finally block can put the device
            // back to it.
            ushort current = connection.SendSyncIfValid (messageRead).InterpretUInt16Read(connection).GetIfValid(token);

            //
            //Second - Prepare the message that changes the active time zone
            //
            DpiMessage messageSet        = ActiveTimeZoneIDDpiAdapter.GetReadMessage(portNumber, isVirtual);
            messageSet.ServiceType       = DpiService.DpiSet;

            // The device gives data only for its active zone. Each zone is therefore made active
            // in turn and then read through this one message.
            DpiMessage messageWrite      = GetActiveTimeZoneDataMessage(portNumber, isVirtual); //GetInstanceAttributeList, Class 0x18 Attri 0x08 Time Zone Database Data Attribute
            try
            {
                var results              = new List<DpiTimeZoneData>();
                // Results are added in the order of timeZones, so results[i] belongs to
                // timeZones[i].
                for (int i = 0; i < timeZones.Count; i++)
                {
                    ushort timeZone            = timeZones[i];

                    //Time zone setup
                    token.Progress.Report(1.0 * i / timeZones.Count, Properties.Resources.SettingUpTimeZoneInfo);

                    int someIndex              = 0;
                    // The zone ID is sent as two little-endian bytes.
                    messageSet.ServiceData     = BitConverter.GetBytes(timeZone);
                    // The Set must succeed before the read. Otherwise attribute 8 would return the
                    // data of the previously active zone.
                    connection.SendSyncIfValid(messageSet).InterpretBaseDpi(ref someIndex, connection).ThrowIfEnding(token);
                    
                    //
                    //Third - Perform the read
                    //
                    someIndex        = 0;

                    OnlineResponseMessage response = connection.SendSyncIfValid(messageWrite);
                    response.InterpretBaseDpi(ref someIndex, connection).ThrowIfEnding(token);

                    DpiTimeZoneData someData;

                    // A parse failure throws here, and nothing is added for that zone. A partial
                    // list is never returned.
                    CustomTimeZoneDataDpiAdapter.TryParseData (response.Data, ref someIndex, out someData).AppendOriginalMessageToLog(messageWrite).ThrowIfEnding(token);

                    results.Add (someData);

                }
                return results;
            }
            finally
            {
                //
                //Last reset the time zone info back to what it was...
                //
                messageSet.ServiceData = BitConverter.GetBytes(current);
                // The result of the restore is not checked, so a failure here neither replaces an
                // exception already in flight nor changes the returned data.
                connection.SendSyncIfValid(messageSet);

                //
                //We done...
                //
                token.Progress.Report(1.0);
            }
        }

        /// <summary>
        /// Gets the active time zone data message.
        /// </summary>
        /// <param name="portNumber">The port number.</param>
        /// <param name="isVirtual">if set to <c>true</c> [is virtual].</param>
        /// <returns>A DPI message</returns>
        public static DpiMessage GetActiveTimeZoneDataMessage(byte portNumber, bool isVirtual)
        {
            // Attribute 8 is the data of whichever zone is currently active, not of a zone chosen
            // in the request.
            var messageRead                              = new DpiMessage()
                                                           {
                                                               Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                                                               ServiceType                     = DpiService.DpiGet,
                                                               ClassNumber                     = 0x18,                          //stdUint8 - timeClassBase String: Time Zone Database
                                                               InstanceNumber                  = 0,                             //stdUint16 - Instance must be 0
                                                               AttributeNumber                 = 8                              //Active time zone data
                                                           };

            messageRead.Priority               = MessagePriority.Normal;                              //stdUint8 - priority
            return messageRead;
        }
#endregion

#region Read all Timer Descriptors (Class 0x18, Attribute 0x03)

        /// <summary>
        /// Reads all timer descriptors.
        /// </summary>
        /// <param name="token">The task token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="portNumber">The port number (0xF is embedded).</param>
        /// <param name="isVirtual">if set to <c>true</c> the port is virtual.</param>
        /// <param name="numberOfInstances">The number of instances.</param>
        /// <returns>
        /// A name if valid
        /// </returns>
        public static List<DpiTimerDescriptorOptions> ReadAllTimerDescriptors(
            TaskToken token,
            IConnection connection,
            byte portNumber,
            bool isVirtual,
            uint numberOfInstances
            )
        {
            // Instances are numbered from 1, so descriptor i + 1 lands at list index i, which
            // InitializeTimers relies on.
            var messages              = new List<Tuple<OnlineMessage, string, object>>();
            for (int instance = 1; instance <= numberOfInstances; instance++)
            {
                DpiMessage messageRead    = GetDescriptorReadMessage(portNumber, isVirtual, (ushort)instance); //read using Class 0x18 attri 3 - Timer Descriptors
                var title                 = String.Format(CultureInfo.CurrentCulture, Properties.Resources.ReadingTimerDescriptor, instance);
                
                messages.Add(new Tuple<OnlineMessage, string, object>(messageRead, title, instance));
            }

            return connection.SendMultipleMessages(token,
                                                   messages,
                                                   (response, myToken) =>
                                                   {
                                                       // The default is returned only when parsing fails.
                                                       var value = DpiTimerDescriptorOptions.NoneElapsedTimeClock;
                                                       int startIndex = 0;
                                                       Result result = response.InterpretBaseDpi(ref startIndex, connection);
                                                       if (!result.IsSuccess())
                                                       {
                                                           return new Response<DpiTimerDescriptorOptions>(result);
                                                       }
                                                       result = TryParseDescriptorOptions (response.Data, ref startIndex, out value).AppendOriginalMessageToLog(response.OriginalMessage);
                                                       return new Response<DpiTimerDescriptorOptions>(null, result, value, response.ReceiveTimeStamp);
                                                   });
        }

        /// <summary>
        /// Tries to parse timer descriptor options
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="value">The value if successful.</param>
        /// <returns>
        /// The successful result if parsed
        /// </returns>
        public static Result TryParseDescriptorOptions(byte[] data, ref int startIndex, out DpiTimerDescriptorOptions value)
        {
            value = DpiTimerDescriptorOptions.NoneElapsedTimeClock;

            // The payload must be exactly 2 bytes. Extra or missing bytes fail the parse.
            Result result = data.VerifyMinMaxSize(startIndex, sizeof(Int16), sizeof(Int16));
            if (result.IsSuccess())
            {
                // The 16-bit value is a flags set, read little-endian. Callers test it with
                // HasFlag.
                value            = (DpiTimerDescriptorOptions)BitConverter.ToInt16(data, startIndex);
                startIndex       = startIndex + sizeof(Int16);
            }

            return result;
        }

        /// <summary>
        /// Gets the descriptor read message.
        /// </summary>
        /// <param name="portNumber">The port number.</param>
        /// <param name="isVirtual">if set to <c>true</c> [is virtual].</param>
        /// <param name="instance">The instance.</param>
        /// <returns>A DPI message</returns>
        public static DpiMessage GetDescriptorReadMessage(byte portNumber, bool isVirtual, ushort instance)
        {
            var messageRead            = new DpiMessage()
                                         {
                                             ServiceType        = DpiService.DpiGet,
                                             Path               = DpiParsing.GetMessagePath(portNumber, isVirtual),
                                             ClassNumber        = 0x18,                          //stdUint8 - timeClassBase String: Time Zone Database
                                             InstanceNumber     = instance,                      //stdUint16 - Instance
                                             AttributeNumber    = 3                              //Timer descriptor
                                         };

            messageRead.Priority       = MessagePriority.Normal;                              //stdUint8 - priority
            return messageRead;
        }
#endregion



 #region Read Timer Clock Options (Class 0x18, Attribute 0x09)

        /// <summary>
        /// Reads the timer clock options.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="portNumber">The port number (0xF is embedded).</param>
        /// <param name="isVirtual">if set to <c>true</c> the port is virtual.</param>
        /// <param name="instance">The instance.</param>
        /// <returns>
        /// A name if valid
        /// </returns>
        public static Response<DpiClockOptions> ReadTimerClockOptions(
            IConnection connection,
            byte portNumber,
            bool isVirtual,
            ushort instance
            )
            {
                // Only attribute 9 of a single instance is sent, synchronously, for one timer at a
                // time.
                DpiMessage messageRead         = MessageTimerClockOptions(portNumber, isVirtual, instance); //SendSyncIfValid of Class 0x18 Instance N Attribute 0x09 Timer Clock Rate Base     
                OnlineResponseMessage response = connection.SendSyncIfValid(messageRead);
                int startIndex                 = 0;
                Result result                  = response.InterpretBaseDpi(ref startIndex, connection);
                if (!result.IsSuccess())
                {
                    return new Response<DpiClockOptions>(result);
                }

                DpiClockOptions someData;
                result                 = TryParseTimerClockOptions (response.Data, ref startIndex, out someData).AppendOriginalMessageToLog(messageRead);
                return new Response<DpiClockOptions>(null, result, someData, response.ReceiveTimeStamp);
            }

        /// <summary>
        /// Tries to parse timer clock options
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="value">The value if successful.</param>
        /// <returns>
        /// The successful result if parsed
        /// </returns>
        public static Result TryParseTimerClockOptions(byte[] data, ref int startIndex, out DpiClockOptions value)
        {
            int result = 0;
            // The 4-byte value is cast to DpiClockOptions even when the read fails, in which case
            // it is 0.
            Result goodFlag = data.TryGetInt32(ref startIndex, out result);
            value = (DpiClockOptions)result;
            return goodFlag;
        }

        /// <summary>
        /// Messages the timer clock options.
        /// </summary>
        /// <param name="portNumber">The port number.</param>
        /// <param name="isVirtual">if set to <c>true</c> [is virtual].</param>
        /// <param name="instance">The instance.</param>
        /// <returns>A DPI message</returns>
        public static DpiMessage MessageTimerClockOptions(byte portNumber, bool isVirtual, ushort instance)
        {

            
            // This is attribute 9 of the given timer instance.
            var messageRead        = new DpiMessage()
                                     {
                                         ServiceType                    = DpiService.DpiGet,
                                         Path                           = DpiParsing.GetMessagePath(portNumber, isVirtual),
                                         ClassNumber                    = 0x18,                          //stdUint8 - timeClassBase String: Time Zone Database
                                         InstanceNumber                 = instance,                      //stdUint16 - Instance
                                         AttributeNumber                = 9                              //Timer clock rate base
                                     };

            messageRead.Priority       = MessagePriority.Normal;                                          //stdUint8 - priority
            return messageRead;
        }
#endregion

#region Initialize Time Zone List, if needed
        /// <summary>
        /// Determines if the time zone list needs to be set from the device and does it
        /// </summary>
        /// <param name="initInfo">The initialize information.</param>
        /// <param name="token">The token.</param>
        private void InitializeTimeZoneList(InitInfo initInfo, TaskToken token)
        {
            //
            //EX-37099 - Only timers with system time need the time zone list
            //
            if (initInfo.DefinitionData.Timers.Where (x => x.Type == DpiTimerType.SystemTime).Count() == 0)
            {
                return;  //Don't do anything, the time zone list isn't needed...
            }

            // Only tokens[0] is used, for the list read.
            List<TaskToken> tokens         = token.Split(2); 
            // The device read happens before either list is cleared, so a thrown read leaves the
            // stored zones intact.
            List<DpiTimeZone> connectionTimeZones = ReadAllTimeZoneList(initInfo, tokens[0]);


            // Both lists are rebuilt together, so a zone's definition entry and its language entry
            // share one index.
            initInfo.DefinitionData.TimeZones.Clear();
            initInfo.LanguageTemp.TimeZones.Clear();

            foreach (DpiTimeZone timeZone in connectionTimeZones)
            {
                //
                //Copy flash Database
                //
                var def = new TimeDefinitionTimeZoneData();
                // Only the ID is stored in the definition. TimeZoneData stays empty until
                // InitializeTimeZoneData fills it.
                def.ID = timeZone.ID;
                initInfo.DefinitionData.TimeZones.Add(def);

                //
                //Copy language data (temporary in case the real temporary is wrong
                //
                var lang = new TimeLanguageTimeZoneData();
                // The display name goes into the temporary language data, not the definition
                // record.
                lang.DisplayName = timeZone.DisplayName;
                initInfo.LanguageTemp.TimeZones.Add(lang);
            }
            
            //
            //We made a change...
            //
            initInfo.UpdatedFromConnection = true;

        }

        /// <summary>
        /// Reads all time zone list.
        /// </summary>
        /// <param name="initInfo">The initialize information.</param>
        /// <param name="token">The token.</param>
        /// <returns>The time zones read from the device</returns>
        private static List<DpiTimeZone> ReadAllTimeZoneList(InitInfo initInfo, TaskToken token)
        {
            var results                        = new List<DpiTimeZone>();
            Response<ushort> numberOf          = ReadNumberOfSupportedTimeZones (initInfo.Connection, initInfo.Port, initInfo.IsVirtual);
            // A failed count read stops the step before any list block is requested.
            numberOf.Result.ThrowIfEnding(token);
            results                            = ReadTimeZoneList (token, initInfo.Connection, initInfo.Port, initInfo.IsVirtual, numberOf.Data);
            return results;
        }
#endregion

#region Initialize Time Zone Data, if needed
        /// <summary>
        /// Determines if the time zone data needs to be set from the device and does it
        /// </summary>
        /// <param name="initInfo">The initialize information.</param>
        /// <param name="token">The token.</param>
        private void InitializeTimeZoneData(InitInfo initInfo, TaskToken token)
        {
            //
            //Performance - Don't read the time zones if we already have them...
            //
            if (initInfo.DefinitionData.TimeZones.FirstOrDefault()?.TimeZoneData.IsNotNull() == true)
            {
                token.Progress.Report(1.0);
                return;
            }


            //
            //Performance - Don't read the time zones if we don't need to...
            //
            var aoc = ((IStdDriveDeviceInfoClass)initInfo.Owner.DeviceInfo).AdcConfigSignature;
            // When the configuration signature is supported and not Guid.Empty, zone data is not
            // read.
            if (aoc.IsSupported && aoc.OpeningRead(token).Value.Value != Guid.Empty)
            {
                token.Progress.Report(1.0);
                return;
            }


            //
            //Performance - Can we perform a write, the data can't be read if we can't write it...
            //
            if (!initInfo.Owner.Node.WriteEnabled.IsSupported)
            {
                token.Progress.Report(1.0);
                return;
            }
            // Write access is refreshed from the device before CanWrite is checked.
            initInfo.Owner.Node.WriteEnabled.OpeningRead(token);
            if (!initInfo.Owner.Node.CanWrite(null, initInfo.Owner).IsSuccess())
            {
                token.Progress.Report(1.0);
                return;
            }

            //
            //Read the custom time zone data from the device...
            //
            var data = default(List<DpiTimeZoneData>);
            try
            {
                data = ReadTimeZoneData(token,
                                        initInfo.DefinitionData.TimeZones.Select(a => a.ID).ToList(),
                                        initInfo.Connection,
                                        initInfo.Port,
                                        initInfo.IsVirtual);
            }
            catch (Exception ex)
            {
                //
                //Devices that report the resource as not available are skipped...
                //
                var result = ex.GetAsResult() as DpiResult;
                // ResourceNotAvailable ends the step without marking a change, so the version
                // still advances but zones keep no data.
                if (result.IsNotNull() && result.ErrorCode == DpiError.ResourceUnavailable)
                {
                    return;
                }

                //
                //other exceptions need to through upwards...
                //
                throw;
            }

            //
            //Set whatever length of data is returned...
            //
            for (int i = 0; i < data.Count; i++)
            {
                initInfo.DefinitionData.TimeZones[i].TimeZoneData = data[i];
            }

            //
            //Did something...
            //
            initInfo.UpdatedFromConnection = true;
        }

#endregion

#region Initialize Timers, if needed
        /// <summary>
        /// Determines if the timer needs to be set from the device and does it
        /// </summary>
        /// <param name="initInfo">The initialize information.</param>
        /// <param name="token">The token.</param>
        private void InitializeTimers(InitInfo initInfo, TaskToken token)
        {

            //
            //Clean up the flash and language data
            //
            initInfo.DefinitionData.Timers.Clear();
            initInfo.LanguageTemp.Timers.Clear();

            //
            //Start with loading the number of instances
            //
            Response<ushort> numberOfInstances = ReadNumberOfTimers(initInfo.Connection, initInfo.Port, initInfo.IsVirtual);
            numberOfInstances.Result.ThrowIfEnding(token);

            // There is one descriptor per instance, and index i holds instance i + 1.
            List<DpiTimerDescriptorOptions> timerDescriptors = ReadAllTimerDescriptors (token, initInfo.Connection, initInfo.Port, initInfo.IsVirtual, numberOfInstances.Data);
            var clockOptions      = new List<DpiClockOptions>();

            //
            //Need the time clock options
            //
            for (int i = 0; i < numberOfInstances.Data; i++)
            {
                token.Progress.Report((1.0 * i - 1) / numberOfInstances.Data, string.Format(CultureInfo.CurrentCulture, Properties.Resources.ReadingTimerClockOptions, (i + 1)));
                DpiClockOptions option = DpiClockOptions.None;
                // Clock options are only read for timers flagged as system time clocks; the others
                // keep None.
                if (timerDescriptors[i].HasFlag(DpiTimerDescriptorOptions.SystemTimeClock))
                {
                    // Instances are numbered from 1, so index i is sent as instance i + 1.
                    Response<DpiClockOptions> response = ReadTimerClockOptions (initInfo.Connection, initInfo.Port, initInfo.IsVirtual, (ushort)(i + 1));
                    response.Result.ThrowIfEnding(token);
                    option = response.Data;
                }
                clockOptions.Add(option);
            }
            
            //
            //Set the data into the definition data
            //
            for (int i = 0; i < numberOfInstances.Data; i++)
            {
                var timer         = new TimeDefinitionTimerData();
                // RealTimeClock takes precedence. A descriptor with both flags becomes a
                // RealTimeClock timer, and it still keeps any clock options read above.
                if (timerDescriptors[i].HasFlag(DpiTimerDescriptorOptions.RealTimeClock))
                {
                    timer.Type    = DpiTimerType.RealTimeClock;
                }
                else if (timerDescriptors[i].HasFlag(DpiTimerDescriptorOptions.SystemTimeClock))
                {
                    timer.Type    = DpiTimerType.SystemTime;
                }
                else
                {
                    // A descriptor with neither flag becomes an elapsed time timer.
                    timer.Type    = DpiTimerType.ElapsedTime;
                }

                timer.ClockOptions  = clockOptions[i];

                // Timers are added in instance order, matching the order of descriptors and clock
                // options.
                initInfo.DefinitionData.Timers.Add(timer);
            }

            //
            //Did something...
            //
            initInfo.UpdatedFromConnection = true;
        }
        #endregion

#region Initialize First Firmware Timer, if needed
        /// <summary>
        /// Determines if the first firmware timer needs to be set from the device and does it
        /// </summary>
        /// <param name="initInfo">The initialize information.</param>
        /// <param name="token">The token.</param>
        private void InitializeFirstDeviceSpecificTimer(InitInfo initInfo, TaskToken token)
        {
            // This step always reads from the device and always marks the record changed when the
            // read succeeds.
            Response<ushort> response = ReadFirstDeviceSpecificTimer (initInfo.Connection, initInfo.Port, initInfo.IsVirtual);
            // A failed read throws before the stored value is replaced.
            response.Result.ThrowIfEnding(token);

            //
            //Did something...
            //
            initInfo.DefinitionData.FirstDeviceSpecificTimer = response.Data;
            initInfo.UpdatedFromConnection                   = true;
        }
#endregion
    }
}
