/*
 * Gives the sensor muting view model its table of maximum mute time texts for a two-sensor T-type
 * muting block, each paired with a type number, and exposes that table through the overridden
 * MuteTimeAndTypeNumberMap property.
 */
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;
using System.Collections.Generic;

namespace TORLELIX.SLE.ViewModel
{
    public class TwoSensorTTypeMutingVM : SensorMutingVM
    {
        /// <summary>
        /// Keys are localized resource strings, so lookups match the text the resources hold at run
        /// time, and two equal texts would make construction throw. Type numbers run from 33 to 42,
        /// with the None entry last.
        /// </summary>
        private Dictionary<string, byte> muteTimeAndTypeNumberMap_ = new Dictionary<string, byte>()
        {
            {SafetyLogicEditorVMRes.MutingMaxMuteTime10s, 33},
            {SafetyLogicEditorVMRes.MutingMaxMuteTime20s, 34},
            {SafetyLogicEditorVMRes.MutingMaxMuteTime30s, 35},            
            {SafetyLogicEditorVMRes.MutingMaxMuteTime60s, 36},            
            {SafetyLogicEditorVMRes.MutingMaxMuteTime300s, 37},
            {SafetyLogicEditorVMRes.MutingMaxMuteTime900s, 38},
            {SafetyLogicEditorVMRes.MutingMaxMuteTime1800s, 39},
            {SafetyLogicEditorVMRes.MutingMaxMuteTime3600s, 40},
            {SafetyLogicEditorVMRes.MutingMaxMuteTime28800s, 41},
            {SafetyLogicEditorVMRes.MutingMaxMuteTimeNone, 42}
        };

        /// <summary>
        /// Construct method.
        /// </summary>
        /// <param name="parent">Parent view model.</param>
        public TwoSensorTTypeMutingVM(VMBase parent)
            : base(parent)
        {
           
        }

        /// <summary>
        /// Passes the default muting time text on to the base constructor.
        /// </summary>
        public TwoSensorTTypeMutingVM(VMBase parent, string defaultMutingTime) : base(parent, defaultMutingTime)
        {
        }

        /// <summary>
        /// Muting SensorMaxTime and TypeNumber map
        /// </summary>
        protected override Dictionary<string, byte> MuteTimeAndTypeNumberMap
        {
            get { return muteTimeAndTypeNumberMap_; }
        }
    }

}
