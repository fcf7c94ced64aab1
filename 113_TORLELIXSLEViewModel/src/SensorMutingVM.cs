/*
 * Holds the selected maximum mute time of a sensor muting element as a resource string and derives
 * two values from it. SyncTime comes from a fixed table in this class, and TypeNumber comes from a
 * byte table each subclass supplies. Setting MutingTime marks the model dirty and announces both
 * MutingTime and SyncTime. Setting TypeNumber maps the byte back to a muting time through that
 * same setter. Both getters throw if the current muting time is not a key of their table.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using TORLELIX.SLE.Model;
using TORLELIX.SLE.Interfaces;
using TORLELIX.Logger;
using TORLELIX.SLE.Globalization;
using TORLELIX.Utility;

namespace TORLELIX.SLE.ViewModel
{
    public abstract class SensorMutingVM : VMBase
    {
        private string mutingTime_;

        /// <summary>
        /// Pairs each maximum mute time with its synchronization time; for example, the 60 s entry
        /// gives a 6 s sync time. Its keys also form MutingTimesList.
        /// </summary>
        private Dictionary<string, string> configMap_ = new Dictionary<string, string>()
        {
            {SafetyLogicEditorVMRes.MutingMaxMuteTime10s, SafetyLogicEditorVMRes.MutingSynchTime3s},
            {SafetyLogicEditorVMRes.MutingMaxMuteTime20s, SafetyLogicEditorVMRes.MutingSynchTime3s},
            {SafetyLogicEditorVMRes.MutingMaxMuteTime30s, SafetyLogicEditorVMRes.MutingSynchTime3s},
            {SafetyLogicEditorVMRes.MutingMaxMuteTime60s, SafetyLogicEditorVMRes.MutingSynchTime6s},
            {SafetyLogicEditorVMRes.MutingMaxMuteTime300s, SafetyLogicEditorVMRes.MutingSynchTime30s},
            {SafetyLogicEditorVMRes.MutingMaxMuteTime900s, SafetyLogicEditorVMRes.MutingSynchTime90s},
            {SafetyLogicEditorVMRes.MutingMaxMuteTime1800s, SafetyLogicEditorVMRes.MutingSynchTime180s},
            {SafetyLogicEditorVMRes.MutingMaxMuteTime3600s, SafetyLogicEditorVMRes.MutingSynchTime180s},
            {SafetyLogicEditorVMRes.MutingMaxMuteTime28800s, SafetyLogicEditorVMRes.MutingSynchTime180s},
            {SafetyLogicEditorVMRes.MutingMaxMuteTimeNone, SafetyLogicEditorVMRes.MutingSynchTimeNone},
        };

        protected abstract Dictionary<string, byte> MuteTimeAndTypeNumberMap { get; }

        public SensorMutingVM(VMBase parent) : this(parent, SafetyLogicEditorVMRes.MutingMaxMuteTime10s) { }

        public SensorMutingVM(VMBase parent, string defaultMutingTime) : base(parent)
        {
            // Assigns through the property rather than the field, so the dirty trigger and
            // notifications run during construction. The value is not checked against either table
            // until a getter reads it.
            MutingTime = defaultMutingTime;
        }

        public List<string> MutingTimesList
        {
            // ToList builds a new list on each read, so callers can change it without touching
            // configMap_.
            get { return configMap_.Keys.ToList(); }
        }

        public string MutingTime
        {
            get { return mutingTime_; }
            set
            {
                // An unchanged value raises no events and does not mark the model dirty.
                if (!mutingTime_.EqualsOrdinal(value))
                {
                    mutingTime_ = value;
                    OnPropertyChangedAndTriggerDirty("MutingTime");
                    
                    // send sync time notification
                    OnPropertyChanged("SyncTime");
                }
            }
        }
        #region ModuleRelevantData

        /// <summary>
        /// Determines the length of synchronization of the sensor muting process.
        /// </summary>
        public string SyncTime
        {
            get
            {
                string syncTime = string.Empty;
                // A muting time missing from configMap_, such as one passed to the constructor, is
                // logged and thrown rather than returned as an empty string.
                if (configMap_.ContainsKey(MutingTime))
                {
                    syncTime = configMap_[MutingTime];
                }
                else
                {
                    string errMsg = string.Format("The Max Mute Time '{0}' is not included in the Muting configuration map", MutingTime);
                    Logger.Debug(errMsg);
                    throw new Exception(errMsg);
                }

                return syncTime;
            }
        }

        /// <summary>
        /// GR Type number representative
        /// </summary>
        public byte TypeNumber
        {
            get
            {
                byte typeNumber = 0;
                // Looks up the subclass table, so the result depends on the concrete type.
                if (MuteTimeAndTypeNumberMap.ContainsKey(MutingTime))
                {
                    typeNumber = MuteTimeAndTypeNumberMap[MutingTime];
                }
                else
                {         
                    string errMsg = string.Format("The Max Mute Time '{0}' is not included in the Muting configuration map", MutingTime);
                    Logger.Debug(errMsg);
                    throw new Exception(errMsg);
                }

                return typeNumber;
            }
            set
            {
                // The first entry whose byte equals value sets MutingTime. A byte found in no
                // entry leaves MutingTime unchanged and raises no error.
                foreach (var keyValuePair in MuteTimeAndTypeNumberMap)
                {
                    if (keyValuePair.Value == value)
                    {
                        MutingTime = keyValuePair.Key;
                        break;
                    }
                }
            }
        }

        #endregion

    }
}
