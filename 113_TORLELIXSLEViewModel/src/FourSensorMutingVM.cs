/*
 * Supplies the four-sensor muting element's table from muting-time strings to type-number bytes.
 * The SensorMutingVM base reads it through the MuteTimeAndTypeNumberMap override, both for the
 * TypeNumber lookup and for the reverse lookup in its setter.
 */
using System.Collections.Generic;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.Globalization;

namespace TORLELIX.SLE.ViewModel
{
    public class FourSensorMutingVM : SensorMutingVM
    {
        /// <summary>
        /// Keys must match the muting times offered by the base class, or reading TypeNumber throws
        /// for that choice. Each byte value is distinct, so the reverse lookup in the TypeNumber
        /// setter matches at most one entry.
        /// </summary>
        private Dictionary<string, byte> muteTimeAndTypeNumberMap_ = new Dictionary<string, byte>()
        {
            {SafetyLogicEditorVMRes.MutingMaxMuteTime10s, 0x31}, //'1'
            {SafetyLogicEditorVMRes.MutingMaxMuteTime20s, 0x32}, //'2'
            {SafetyLogicEditorVMRes.MutingMaxMuteTime30s, 0x33}, //'3'
            {SafetyLogicEditorVMRes.MutingMaxMuteTime60s, 0x34}, //'4'
            {SafetyLogicEditorVMRes.MutingMaxMuteTime300s, 0x35}, //'5'
            {SafetyLogicEditorVMRes.MutingMaxMuteTime900s, 0x36}, //'6'
            {SafetyLogicEditorVMRes.MutingMaxMuteTime1800s, 0x37}, //'7'
            {SafetyLogicEditorVMRes.MutingMaxMuteTime3600s, 0x38}, //'8'
            {SafetyLogicEditorVMRes.MutingMaxMuteTime28800s, 0x39}, //'9'
            {SafetyLogicEditorVMRes.MutingMaxMuteTimeNone, 0x3a}, //':',
        };

        public FourSensorMutingVM(VMBase parent)
            : base(parent)
        { }
    
        /// <summary>
        /// The initial muting time goes to the base unchecked against this table.
        /// </summary>
        public FourSensorMutingVM(VMBase parent, string defaultMutingTime)
            : base(parent, defaultMutingTime)
        { }

        override protected Dictionary<string, byte> MuteTimeAndTypeNumberMap
        {
            get { return this.muteTimeAndTypeNumberMap_; }
        }
    }
}
