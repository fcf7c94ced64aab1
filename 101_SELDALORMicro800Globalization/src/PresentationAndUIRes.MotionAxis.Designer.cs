namespace SELDALOR.Micro800.Globalization {
    using System;
    
    
    public partial class PresentationAndUIRes {

        /// <summary>
        /// Looks up a localized string similar to x5 ms (DC Input)    
        ///.
        /// </summary>
        public static string MICRO820_InputDebounceFilter__default_DC {
            get {
                return ResourceManager.GetString("MICRO820_InputDebounceFilter__default_DC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No filter.
        /// </summary>
        public static string MICRO820_InputDebounceFilter_AC_0ms {
            get {
                return ResourceManager.GetString("MICRO820_InputDebounceFilter_AC_0ms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 16 ms (AC input only).
        /// </summary>
        public static string MICRO820_InputDebounceFilter_AC_16ms {
            get {
                return ResourceManager.GetString("MICRO820_InputDebounceFilter_AC_16ms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 28 ms (AC input only).
        /// </summary>
        public static string MICRO820_InputDebounceFilter_AC_28ms {
            get {
                return ResourceManager.GetString("MICRO820_InputDebounceFilter_AC_28ms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 8 ms (AC Input only).
        /// </summary>
        public static string MICRO820_InputDebounceFilter_AC_8ms {
            get {
                return ResourceManager.GetString("MICRO820_InputDebounceFilter_AC_8ms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Micro830_16pt_200px {
            get {
                object obj = ResourceManager.GetObject("Micro830_16pt_200px", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Microseconds.
        /// </summary>
        public static string MicroSecondCaption {
            get {
                return ResourceManager.GetString("MicroSecondCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Milliseconds.
        /// </summary>
        public static string MilliSecondCaption {
            get {
                return ResourceManager.GetString("MilliSecondCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Broadcast Write Pause Time(msec).
        /// </summary>
        public static string ModbusDriverBroadcastPauseCaption {
            get {
                return ResourceManager.GetString("ModbusDriverBroadcastPauseCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hybrid Mode Modbus Master &amp; Slave.
        /// </summary>
        public static string ModbusDriverEModbusRoleHybridModeRangeValue {
            get {
                return ResourceManager.GetString("ModbusDriverEModbusRoleHybridModeRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modbus Master.
        /// </summary>
        public static string ModbusDriverEModbusRoleModbusMasterRangeValue {
            get {
                return ResourceManager.GetString("ModbusDriverEModbusRoleModbusMasterRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modbus Slave.
        /// </summary>
        public static string ModbusDriverEModbusRoleModbusSlaveRangeValue {
            get {
                return ResourceManager.GetString("ModbusDriverEModbusRoleModbusSlaveRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inter-Character Timeout (msec).
        /// </summary>
        public static string ModbusDriverInterCharTimeoutCaption {
            get {
                return ResourceManager.GetString("ModbusDriverInterCharTimeoutCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Media.
        /// </summary>
        public static string ModbusDriverMediaCaption {
            get {
                return ResourceManager.GetString("ModbusDriverMediaCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RS-232 2-Wire    (RX, TX, GND).
        /// </summary>
        public static string ModbusDriverMediaRS2323WireRangeValue {
            get {
                return ResourceManager.GetString("ModbusDriverMediaRS2323WireRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modbus Role.
        /// </summary>
        public static string ModbusDriverModbusRoleCaption {
            get {
                return ResourceManager.GetString("ModbusDriverModbusRoleCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Response Timeout (msec).
        /// </summary>
        public static string ModbusDriverResponseTimerCaption {
            get {
                return ResourceManager.GetString("ModbusDriverResponseTimerCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RS-232 4-Wire RTS/CTS (RX, TX, RTS, CTS, GND).
        /// </summary>
        public static string ModbusDriverRS232RtsCtsRangeValue {
            get {
                return ResourceManager.GetString("ModbusDriverRS232RtsCtsRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RS-485 3-Wire (+,-, GND).
        /// </summary>
        public static string ModbusDriverRS4853WireRangeValue {
            get {
                return ResourceManager.GetString("ModbusDriverRS4853WireRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RTS Turn-off Delay(msec).
        /// </summary>
        public static string ModbusDriverRtsPostDelayCaption {
            get {
                return ResourceManager.GetString("ModbusDriverRtsPostDelayCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RTS Turn-on Delay(msec).
        /// </summary>
        public static string ModbusDriverRtsPreDelayCaption {
            get {
                return ResourceManager.GetString("ModbusDriverRtsPreDelayCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unit Address (1-247).
        /// </summary>
        public static string ModbusDriverUnitAddressCaption {
            get {
                return ResourceManager.GetString("ModbusDriverUnitAddressCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export/Import.
        /// </summary>
        public static string ModBusMappingViewModelExportImportMessageBoxCaption {
            get {
                return ResourceManager.GetString("ModBusMappingViewModelExportImportMessageBoxCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modbus mapping export failed.
        /// </summary>
        public static string ModBusMappingViewModelExportModbusFailedMessage {
            get {
                return ResourceManager.GetString("ModBusMappingViewModelExportModbusFailedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully exported existing locked Modbus mapping to file {0}.
        /// </summary>
        public static string ModBusMappingViewModelExportModbusReplaceSuccessMessage {
            get {
                return ResourceManager.GetString("ModBusMappingViewModelExportModbusReplaceSuccessMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully exported Modbus mapping to file {0}.
        /// </summary>
        public static string ModBusMappingViewModelExportModbusSuccessMessage {
            get {
                return ResourceManager.GetString("ModBusMappingViewModelExportModbusSuccessMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Files Modbus format(*.modbus;).
        /// </summary>
        public static string ModBusMappingViewModelFileFilterRule {
            get {
                return ResourceManager.GetString("ModBusMappingViewModelFileFilterRule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Importing Modbus mapping failed.
        /// </summary>
        public static string ModBusMappingViewModelImportModbusFailedMessage {
            get {
                return ResourceManager.GetString("ModBusMappingViewModelImportModbusFailedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully imported Modbus mapping from file {0}.
        /// </summary>
        public static string ModBusMappingViewModelImportModbusSuccessMessage {
            get {
                return ResourceManager.GetString("ModBusMappingViewModelImportModbusSuccessMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nothing was exported because the Modbus mapping is locked.
        /// </summary>
        public static string ModBusMappingViewModelNoUpdateMessage {
            get {
                return ResourceManager.GetString("ModBusMappingViewModelNoUpdateMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Go to Modbus Node.
        /// </summary>
        public static string ModbusNavigateCaption {
            get {
                return ResourceManager.GetString("ModbusNavigateCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modbus Serial Rtu Unit Address change has been ignored. Please ensure Unit Address range is between 1 to 247..
        /// </summary>
        public static string ModbusSLUnitAddressInvalidMessage {
            get {
                return ResourceManager.GetString("ModbusSLUnitAddressInvalidMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modbus Port Status.
        /// </summary>
        public static string ModbusTCPPortStatusCaption {
            get {
                return ResourceManager.GetString("ModbusTCPPortStatusCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        public static string ModbusWarningCaption {
            get {
                return ResourceManager.GetString("ModbusWarningCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execute the routine from over-drive position scanning of switch positions 0 and 4 to set E1 = FORWARD (pins 0 and 1) and E2 = REVERSE (pins 2 and 3).
        ///.
        /// </summary>
        public static string Mode0PictureDescription {
            get {
                return ResourceManager.GetString("Mode0PictureDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execute the routine from over-drive position after scanning of switch position 11 to set E1 = ASCII Left Shift, E2 = ASCII Down Arrow, and E3 = Pulse Counter put into the Style Configuration mode.
        ///.
        /// </summary>
        public static string Mode11PictureDescription {
            get {
                return ResourceManager.GetString("Mode11PictureDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execute the routine from over-drive position after scanning of switch position 12 to set Value A to 132.
        ///.
        /// </summary>
        public static string Mode12PictureDescription {
            get {
                return ResourceManager.GetString("Mode12PictureDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execute the routine from over-drive position after scanning of switch position 13 to set Value A to 153.
        ///.
        /// </summary>
        public static string Mode13PictureDescription {
            get {
                return ResourceManager.GetString("Mode13PictureDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execute the routine from over-drive position after scanning of switch positions 1 and 7 to set E1 = ASCII Up Arrow through DEVIO and E2 = ASCII Left.
        ///.
        /// </summary>
        public static string Mode1PictureDescription {
            get {
                return ResourceManager.GetString("Mode1PictureDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execute the routine from over-drive position after scanning of switch positions 9 and 3 to set E1 = Turn off Touch Probe, E2 = Slave2 Enabled, and E3 = IDS enabled.
        ///.
        /// </summary>
        public static string Mode3PictureDescription {
            get {
                return ResourceManager.GetString("Mode3PictureDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execute the routine from over-drive position after scanning of switch positions 10 and 5 to set E1 = Latch 0, E2 = Latch 2, and E3 = Latch 7.
        ///.
        /// </summary>
        public static string Mode5PictureDescription {
            get {
                return ResourceManager.GetString("Mode5PictureDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execute the routine from over-drive position after scanning of switch positions 8 and 2 to set E1 = Pulse Channel 0 Enabled, E2 = Pulse Channel 1 Disable, E3 = Pulse Channel 2 Enabled, and E4 = Pulse Channel 3 Disabled.
        ///.
        /// </summary>
        public static string Mode7PictureDescription {
            get {
                return ResourceManager.GetString("Mode7PictureDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execute the routine from over-drive position after scanning of switch positions 6 and 2 to set E1 = Pulse Slave 2 Enabled, E2 = Pulse Slave 1 Disabled, and E3 = Pulse Slave 0 Disabled.
        ///.
        /// </summary>
        public static string Mode9PictureDescription {
            get {
                return ResourceManager.GetString("Mode9PictureDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analog.
        /// </summary>
        public static string ModuleCategoryAnalogCaption {
            get {
                return ResourceManager.GetString("ModuleCategoryAnalogCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Communication.
        /// </summary>
        public static string ModuleCategoryCommunicationCaption {
            get {
                return ResourceManager.GetString("ModuleCategoryCommunicationCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital.
        /// </summary>
        public static string ModuleCategoryDigitalCaption {
            get {
                return ResourceManager.GetString("ModuleCategoryDigitalCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specialty.
        /// </summary>
        public static string ModuleCategorySpecialtyCaption {
            get {
                return ResourceManager.GetString("ModuleCategorySpecialtyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Module count exceeds maximum.
        /// </summary>
        public static string ModuleInstanceCountExceed {
            get {
                return ResourceManager.GetString("ModuleInstanceCountExceed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configured module is incompatible with the physical module.
        /// </summary>
        public static string ModuleMismatchMessage {
            get {
                return ResourceManager.GetString("ModuleMismatchMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do not fault.
        /// </summary>
        public static string ModuleMissingBehaviorDoNotFault {
            get {
                return ResourceManager.GetString("ModuleMissingBehaviorDoNotFault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fault.
        /// </summary>
        public static string ModuleMissingBehaviorFault {
            get {
                return ResourceManager.GetString("ModuleMissingBehaviorFault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Applicable.
        /// </summary>
        public static string ModuleMissingBehaviorNotApplicable {
            get {
                return ResourceManager.GetString("ModuleMissingBehaviorNotApplicable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Slot in the configuration does not match the physical device.
        /// </summary>
        public static string ModuleSlotNotValid {
            get {
                return ResourceManager.GetString("ModuleSlotNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absolute Velocity (velocity reference for axis .Cmd.Vel) attribute of instruction &quot;{0}&quot; of routine &quot;{1}&quot; has been revised. Consequently, other instructions attributes may have become invalid. Please reconfigure the controller..
        /// </summary>
        public static string MotionAxisAbsoluteVelocity {
            get {
                return ResourceManager.GetString("MotionAxisAbsoluteVelocity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Axis Configuration.
        /// </summary>
        public static string MotionAxisCaption {
            get {
                return ResourceManager.GetString("MotionAxisCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The &quot;{0}&quot; axis name is already taken.
        ///Please type in a different name..
        /// </summary>
        public static string MotionAxisConfigNameAlreadyExists {
            get {
                return ResourceManager.GetString("MotionAxisConfigNameAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The axis name has an invalid format or has invalid characters.
        ///Please make sure the name is not empty, has leading letter and no spaces or other unsupported characters..
        /// </summary>
        public static string MotionAxisConfigNameFormatError {
            get {
                return ResourceManager.GetString("MotionAxisConfigNameFormatError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The axis name format is invalid.
        ///Please ensure it begins with a letter or a underscore and has no spaces or other unsupported characters..
        /// </summary>
        public static string MotionAxisConfigNameInvalidChars {
            get {
                return ResourceManager.GetString("MotionAxisConfigNameInvalidChars", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The axis name is empty, please type in a valid axis name..
        /// </summary>
        public static string MotionAxisConfigNameIsEmpty {
            get {
                return ResourceManager.GetString("MotionAxisConfigNameIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reached max axes record limit of {0}.
        /// </summary>
        public static string MotionAxisConfigNameLengthError {
            get {
                return ResourceManager.GetString("MotionAxisConfigNameLengthError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dynamics.
        /// </summary>
        public static string MotionAxisConfigNodeDynamics {
            get {
                return ResourceManager.GetString("MotionAxisConfigNodeDynamics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        public static string MotionAxisConfigNodeGeneral {
            get {
                return ResourceManager.GetString("MotionAxisConfigNodeGeneral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Homing.
        /// </summary>
        public static string MotionAxisConfigNodeHoming {
            get {
                return ResourceManager.GetString("MotionAxisConfigNodeHoming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Limits.
        /// </summary>
        public static string MotionAxisConfigNodeLimits {
            get {
                return ResourceManager.GetString("MotionAxisConfigNodeLimits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Motor Drive/Load.
        /// </summary>
        public static string MotionAxisConfigNodeMotor {
            get {
                return ResourceManager.GetString("MotionAxisConfigNodeMotor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy Settings From.
        /// </summary>
        public static string MotionAxisCopySettingsFromCaption {
            get {
                return ResourceManager.GetString("MotionAxisCopySettingsFromCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please specify which axis you want to copy settings from. All settings will be copied to current configuration..
        /// </summary>
        public static string MotionAxisCopySettingsInfoMessage {
            get {
                return ResourceManager.GetString("MotionAxisCopySettingsInfoMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Axis Configuration.
        /// </summary>
        public static string MotionAxisCopySettingsTitleCaption {
            get {
                return ResourceManager.GetString("MotionAxisCopySettingsTitleCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deletion.
        /// </summary>
        public static string MotionAxisDeletionCaption {
            get {
                return ResourceManager.GetString("MotionAxisDeletionCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Position units { 0 } was changed. Consequently, other instructions attributes may have become invalid. Please reconfigure the controller..
        /// </summary>
        public static string MotionAxisDisplacement {
            get {
                return ResourceManager.GetString("MotionAxisDisplacement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum Acceleration (Cmd.MaxAccel).
        /// </summary>
        public static string MotionAxisDynamicsMaxAccelerationCaption {
            get {
                return ResourceManager.GetString("MotionAxisDynamicsMaxAccelerationCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum Deceleration (Cmd.MaxDecel).
        /// </summary>
        public static string MotionAxisDynamicsMaxDecelerationCaption {
            get {
                return ResourceManager.GetString("MotionAxisDynamicsMaxDecelerationCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum Jerk (JerkRate).
        /// </summary>
        public static string MotionAxisDynamicsMaxJerkCaption {
            get {
                return ResourceManager.GetString("MotionAxisDynamicsMaxJerkCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum Velocity (Mfg.SpdLmt).
        /// </summary>
        public static string MotionAxisDynamicsMaxVelocityCaption {
            get {
                return ResourceManager.GetString("MotionAxisDynamicsMaxVelocityCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rpm (Mfg.EngMech.RPM).
        /// </summary>
        public static string MotionAxisDynamicsRpmCaption {
            get {
                return ResourceManager.GetString("MotionAxisDynamicsRpmCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start/Stop Velocity (jog start/stop velocity for jog instructions).
        /// </summary>
        public static string MotionAxisDynamicsStartStopVelocityCaption {
            get {
                return ResourceManager.GetString("MotionAxisDynamicsStartStopVelocityCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Emergency Stop  (Cmd.Status.HardwareFault = 1).
        /// </summary>
        public static string MotionAxisEmergencyStopProfile {
            get {
                return ResourceManager.GetString("MotionAxisEmergencyStopProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-stop Deceleration.
        /// </summary>
        public static string MotionAxisEStopDecelerationCaption {
            get {
                return ResourceManager.GetString("MotionAxisEStopDecelerationCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-stop Jerk.
        /// </summary>
        public static string MotionAxisEStopJerkCaption {
            get {
                return ResourceManager.GetString("MotionAxisEStopJerkCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-stop Type.
        /// </summary>
        public static string MotionAxisEStopTypeCaption {
            get {
                return ResourceManager.GetString("MotionAxisEStopTypeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-stop Velocity.
        /// </summary>
        public static string MotionAxisEStopVelocityCaption {
            get {
                return ResourceManager.GetString("MotionAxisEStopVelocityCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Forced PTO Hardware Stop   (Cmd.Status.DecelTransition is 1).
        /// </summary>
        public static string MotionAxisForcedPtoHwStop {
            get {
                return ResourceManager.GetString("MotionAxisForcedPtoHwStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Axis Name (must be unique).
        /// </summary>
        public static string MotionAxisGeneralAxisNameCaption {
            get {
                return ResourceManager.GetString("MotionAxisGeneralAxisNameCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}{1}:{2}{3}/{4}.
        /// </summary>
        public static string MotionAxisGeneralDeviceInputStringFormat {
            get {
                return ResourceManager.GetString("MotionAxisGeneralDeviceInputStringFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}{1}:{2}, {3}/{4}.
        /// </summary>
        public static string MotionAxisGeneralDeviceOutputStringFormat {
            get {
                return ResourceManager.GetString("MotionAxisGeneralDeviceOutputStringFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dir Output.
        /// </summary>
        public static string MotionAxisGeneralDirectionOutputCaption {
            get {
                return ResourceManager.GetString("MotionAxisGeneralDirectionOutputCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drive Enable Active Level:.
        /// </summary>
        public static string MotionAxisGeneralDriveEnableActiveLevelCaption {
            get {
                return ResourceManager.GetString("MotionAxisGeneralDriveEnableActiveLevelCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drive Enable Output.
        /// </summary>
        public static string MotionAxisGeneralDriveEnableOutputCaption {
            get {
                return ResourceManager.GetString("MotionAxisGeneralDriveEnableOutputCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drive Enable Output.
        /// </summary>
        public static string MotionAxisGeneralDriveEnableOutputOutputCaption {
            get {
                return ResourceManager.GetString("MotionAxisGeneralDriveEnableOutputOutputCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drive Ready Active Level.
        /// </summary>
        public static string MotionAxisGeneralDriveReadyActiveLevelCaption {
            get {
                return ResourceManager.GetString("MotionAxisGeneralDriveReadyActiveLevelCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drive Ready Input.
        /// </summary>
        public static string MotionAxisGeneralDriveReadyInputCaption {
            get {
                return ResourceManager.GetString("MotionAxisGeneralDriveReadyInputCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drive Ready Input.
        /// </summary>
        public static string MotionAxisGeneralDriveReadyInputInputCaption {
            get {
                return ResourceManager.GetString("MotionAxisGeneralDriveReadyInputInputCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Feedback Pairing.
        /// </summary>
        public static string MotionAxisGeneralFeedbackPairingCaption {
            get {
                return ResourceManager.GetString("MotionAxisGeneralFeedbackPairingCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In-Position Input Active Level:.
        /// </summary>
        public static string MotionAxisGeneralInPositionInputActiveLevelCaption {
            get {
                return ResourceManager.GetString("MotionAxisGeneralInPositionInputActiveLevelCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In-Position Input.
        /// </summary>
        public static string MotionAxisGeneralInPositionInputCaption {
            get {
                return ResourceManager.GetString("MotionAxisGeneralInPositionInputCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In-Position Input.
        /// </summary>
        public static string MotionAxisGeneralInPositionInputInputCaption {
            get {
                return ResourceManager.GetString("MotionAxisGeneralInPositionInputInputCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PTO Channel.
        /// </summary>
        public static string MotionAxisGeneralPTOChannelCaption {
            get {
                return ResourceManager.GetString("MotionAxisGeneralPTOChannelCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide Wiring Info.
        /// </summary>
        public static string MotionAxisGeneralPTOChannelHideWiringInfo {
            get {
                return ResourceManager.GetString("MotionAxisGeneralPTOChannelHideWiringInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Wiring Info.
        /// </summary>
        public static string MotionAxisGeneralPTOChannelShowWiringInfo {
            get {
                return ResourceManager.GetString("MotionAxisGeneralPTOChannelShowWiringInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}{1}:{2}{3}/{4} ({5}).
        /// </summary>
        public static string MotionAxisGeneralPTOChannelStringFormat {
            get {
                return ResourceManager.GetString("MotionAxisGeneralPTOChannelStringFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;Unassigned&gt;.
        /// </summary>
        public static string MotionAxisGeneralPTOChannelUnAssigned {
            get {
                return ResourceManager.GetString("MotionAxisGeneralPTOChannelUnAssigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} Current Value: {1}, New Value: {2}.
        /// </summary>
        public static string MotionAxisGeneralPTOChannelWarningCurrentValue {
            get {
                return ResourceManager.GetString("MotionAxisGeneralPTOChannelWarningCurrentValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Changing the value of the {0} property can affect other settings in the Controller that are based on the current value of that property.
        ///Do you want to change the value of the {0} property?.
        /// </summary>
        public static string MotionAxisGeneralPTOChannelWarningMessage {
            get {
                return ResourceManager.GetString("MotionAxisGeneralPTOChannelWarningMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Value:.
        /// </summary>
        public static string MotionAxisGeneralPTOChannelWarningNewValue {
            get {
                return ResourceManager.GetString("MotionAxisGeneralPTOChannelWarningNewValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PTO Channel State will be changed to...:.
        /// </summary>
        public static string MotionAxisGeneralPTOChannelWarningProperty {
            get {
                return ResourceManager.GetString("MotionAxisGeneralPTOChannelWarningProperty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse Output.
        /// </summary>
        public static string MotionAxisGeneralPulseOutputCaption {
            get {
                return ResourceManager.GetString("MotionAxisGeneralPulseOutputCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Touch Probe Input Active Level:.
        /// </summary>
        public static string MotionAxisGeneralTouchProbeInputActiveLevelCaption {
            get {
                return ResourceManager.GetString("MotionAxisGeneralTouchProbeInputActiveLevelCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Touch Probe Input.
        /// </summary>
        public static string MotionAxisGeneralTouchProbeInputCaption {
            get {
                return ResourceManager.GetString("MotionAxisGeneralTouchProbeInputCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Touch Probe Input.
        /// </summary>
        public static string MotionAxisGeneralTouchProbeInputInputCaption {
            get {
                return ResourceManager.GetString("MotionAxisGeneralTouchProbeInputInputCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Acceleration.
        /// </summary>
        public static string MotionAxisHomingAccelerationCaption {
            get {
                return ResourceManager.GetString("MotionAxisHomingAccelerationCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Legend.
        /// </summary>
        public static string MotionAxisHomingCreepLegend {
            get {
                return ResourceManager.GetString("MotionAxisHomingCreepLegend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creep Velocity.
        /// </summary>
        public static string MotionAxisHomingCreepVelocityCaption {
            get {
                return ResourceManager.GetString("MotionAxisHomingCreepVelocityCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deceleration.
        /// </summary>
        public static string MotionAxisHomingDecelerationCaption {
            get {
                return ResourceManager.GetString("MotionAxisHomingDecelerationCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Direction.
        /// </summary>
        public static string MotionAxisHomingDirectionCaption {
            get {
                return ResourceManager.GetString("MotionAxisHomingDirectionCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home Marker Input Active Level:.
        /// </summary>
        public static string MotionAxisHomingHomeMarkerInputActiveLevelCaption {
            get {
                return ResourceManager.GetString("MotionAxisHomingHomeMarkerInputActiveLevelCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home Marker Input.
        /// </summary>
        public static string MotionAxisHomingHomeMarkerInputCaption {
            get {
                return ResourceManager.GetString("MotionAxisHomingHomeMarkerInputCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home Marker Input.
        /// </summary>
        public static string MotionAxisHomingHomeMarkerInputInputCaption {
            get {
                return ResourceManager.GetString("MotionAxisHomingHomeMarkerInputInputCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home Marker.
        /// </summary>
        public static string MotionAxisHomingHomeMarkerLegend {
            get {
                return ResourceManager.GetString("MotionAxisHomingHomeMarkerLegend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home Offset.
        /// </summary>
        public static string MotionAxisHomingHomeOffsetCaption {
            get {
                return ResourceManager.GetString("MotionAxisHomingHomeOffsetCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home Switch Input Active Level:.
        /// </summary>
        public static string MotionAxisHomingHomeSwitchInputActiveLevelCaption {
            get {
                return ResourceManager.GetString("MotionAxisHomingHomeSwitchInputActiveLevelCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home Switch Input.
        /// </summary>
        public static string MotionAxisHomingHomeSwitchInputCaption {
            get {
                return ResourceManager.GetString("MotionAxisHomingHomeSwitchInputCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home Switch Input.
        /// </summary>
        public static string MotionAxisHomingHomeSwitchInputInputCaption {
            get {
                return ResourceManager.GetString("MotionAxisHomingHomeSwitchInputInputCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home Switch.
        /// </summary>
        public static string MotionAxisHomingHomeSwitchLegend {
            get {
                return ResourceManager.GetString("MotionAxisHomingHomeSwitchLegend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jerk.
        /// </summary>
        public static string MotionAxisHomingJerkCaption {
            get {
                return ResourceManager.GetString("MotionAxisHomingJerkCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start Home for Homing Method 1, 2, 3, 7, or 13.
        /// </summary>
        public static string MotionAxisHomingStartHomeLegend {
            get {
                return ResourceManager.GetString("MotionAxisHomingStartHomeLegend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop Home for Homing Method 1, 2, 3, 7, or 13.
        /// </summary>
        public static string MotionAxisHomingStopHomeLegend {
            get {
                return ResourceManager.GetString("MotionAxisHomingStopHomeLegend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Velocity.
        /// </summary>
        public static string MotionAxisHomingVelocityCaption {
            get {
                return ResourceManager.GetString("MotionAxisHomingVelocityCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conflict Warning.
        /// </summary>
        public static string MotionAxisInputConflictWarningMessage {
            get {
                return ResourceManager.GetString("MotionAxisInputConflictWarningMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hard Limits (.Soft_Axis is 0).
        /// </summary>
        public static string MotionAxisLimitsHardLimitsCaption {
            get {
                return ResourceManager.GetString("MotionAxisLimitsHardLimitsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hard Stop (Cmd.Status.DecelTransition is 2).
        /// </summary>
        public static string MotionAxisLimitsHardStopCaption {
            get {
                return ResourceManager.GetString("MotionAxisLimitsHardStopCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lower Hard Limit Active Level:.
        /// </summary>
        public static string MotionAxisLimitsLowerHardLimitActiveLevelCaption {
            get {
                return ResourceManager.GetString("MotionAxisLimitsLowerHardLimitActiveLevelCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lower Hard Limit.
        /// </summary>
        public static string MotionAxisLimitsLowerHardLimitCaption {
            get {
                return ResourceManager.GetString("MotionAxisLimitsLowerHardLimitCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lower Soft Limit.
        /// </summary>
        public static string MotionAxisLimitsLowerSoftLimitCaption {
            get {
                return ResourceManager.GetString("MotionAxisLimitsLowerSoftLimitCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning! Soft Limit value should be within Limit region.
        /// </summary>
        public static string MotionAxisLimitsLowerSoftLimitWarning {
            get {
                return ResourceManager.GetString("MotionAxisLimitsLowerSoftLimitWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operational Range.
        /// </summary>
        public static string MotionAxisLimitsSoftLimitInfoLbl {
            get {
                return ResourceManager.GetString("MotionAxisLimitsSoftLimitInfoLbl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Soft Limits (.Soft_Axis is 1).
        /// </summary>
        public static string MotionAxisLimitsSoftLimitsCaption {
            get {
                return ResourceManager.GetString("MotionAxisLimitsSoftLimitsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Limit Switch Input.
        /// </summary>
        public static string MotionAxisLimitsSwitchInputCaption {
            get {
                return ResourceManager.GetString("MotionAxisLimitsSwitchInputCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upper Hard Limit Active Level:.
        /// </summary>
        public static string MotionAxisLimitsUpperHardLimitActiveLevelCaption {
            get {
                return ResourceManager.GetString("MotionAxisLimitsUpperHardLimitActiveLevelCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upper Hard Limit.
        /// </summary>
        public static string MotionAxisLimitsUpperHardLimitCaption {
            get {
                return ResourceManager.GetString("MotionAxisLimitsUpperHardLimitCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upper Soft Limit.
        /// </summary>
        public static string MotionAxisLimitsUpperSoftLimitCaption {
            get {
                return ResourceManager.GetString("MotionAxisLimitsUpperSoftLimitCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning! Soft Limit value should be within Limit region.
        /// </summary>
        public static string MotionAxisLimitsUpperSoftLimitWarning {
            get {
                return ResourceManager.GetString("MotionAxisLimitsUpperSoftLimitWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning! Soft Limit Enabled and Limit Switch Input are same.
        /// </summary>
        public static string MotionAxisLimitsWarningExclusive {
            get {
                return ResourceManager.GetString("MotionAxisLimitsWarningExclusive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ActualPos.
        /// </summary>
        public static string MotionAxisMonitorActualPosCaption {
            get {
                return ResourceManager.GetString("MotionAxisMonitorActualPosCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ActualVel.
        /// </summary>
        public static string MotionAxisMonitorActualVelocityCaption {
            get {
                return ResourceManager.GetString("MotionAxisMonitorActualVelocityCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AxisHomed.
        /// </summary>
        public static string MotionAxisMonitorAxisHomedCaption {
            get {
                return ResourceManager.GetString("MotionAxisMonitorAxisHomedCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AxisState.
        /// </summary>
        public static string MotionAxisMonitorAxisStateCaption {
            get {
                return ResourceManager.GetString("MotionAxisMonitorAxisStateCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CmdPos.
        /// </summary>
        public static string MotionAxisMonitorCommandPosCaption {
            get {
                return ResourceManager.GetString("MotionAxisMonitorCommandPosCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CmdVel.
        /// </summary>
        public static string MotionAxisMonitorCommandVelCaption {
            get {
                return ResourceManager.GetString("MotionAxisMonitorCommandVelCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ErrorDesc.
        /// </summary>
        public static string MotionAxisMonitorErrorDescCaption {
            get {
                return ResourceManager.GetString("MotionAxisMonitorErrorDescCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Movement.
        /// </summary>
        public static string MotionAxisMonitorMovementCaption {
            get {
                return ResourceManager.GetString("MotionAxisMonitorMovementCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Position &amp; Velocity.
        /// </summary>
        public static string MotionAxisMonitorPositionVelocityCaption {
            get {
                return ResourceManager.GetString("MotionAxisMonitorPositionVelocityCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Homed Position.
        /// </summary>
        public static string MotionAxisMonitorTargetPositionCaption {
            get {
                return ResourceManager.GetString("MotionAxisMonitorTargetPositionCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TargetVel.
        /// </summary>
        public static string MotionAxisMonitorTargetVelCaption {
            get {
                return ResourceManager.GetString("MotionAxisMonitorTargetVelCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Direction.
        /// </summary>
        public static string MotionAxisMotorLoadDirectionCaption {
            get {
                return ResourceManager.GetString("MotionAxisMotorLoadDirectionCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Direction Change Delay Time:.
        /// </summary>
        public static string MotionAxisMotorLoadDirectionChangeDelayTimeCaption {
            get {
                return ResourceManager.GetString("MotionAxisMotorLoadDirectionChangeDelayTimeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Direction Mode:.
        /// </summary>
        public static string MotionAxisMotorLoadDirectionModeCaption {
            get {
                return ResourceManager.GetString("MotionAxisMotorLoadDirectionModeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Direction Polarity:.
        /// </summary>
        public static string MotionAxisMotorLoadDirectionPolarityCaption {
            get {
                return ResourceManager.GetString("MotionAxisMotorLoadDirectionPolarityCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Position Units are invalid. Cannot Compute.
        /// </summary>
        public static string MotionAxisMotorLoadInvalidPosUnitMessage {
            get {
                return ResourceManager.GetString("MotionAxisMotorLoadInvalidPosUnitMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Millisec.
        /// </summary>
        public static string MotionAxisMotorLoadMilliSecValue {
            get {
                return ResourceManager.GetString("MotionAxisMotorLoadMilliSecValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modifying the value of the revolutions variable can affect other settings in the Controller that are based on the current value of that property.
        ///Do you want to change the value of the revolutions variable?.
        /// </summary>
        public static string MotionAxisMotorLoadModifyRevolutionWarning {
            get {
                return ResourceManager.GetString("MotionAxisMotorLoadModifyRevolutionWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Motor Rev.
        /// </summary>
        public static string MotionAxisMotorLoadMotorRevCaption {
            get {
                return ResourceManager.GetString("MotionAxisMotorLoadMotorRevCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulses Per Rev.
        /// </summary>
        public static string MotionAxisMotorLoadPulsesPerRevCaption {
            get {
                return ResourceManager.GetString("MotionAxisMotorLoadPulsesPerRevCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sec.
        /// </summary>
        public static string MotionAxisMotorLoadSecValue {
            get {
                return ResourceManager.GetString("MotionAxisMotorLoadSecValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Travel/Rev.
        /// </summary>
        public static string MotionAxisMotorLoadTravelPerRevCaption {
            get {
                return ResourceManager.GetString("MotionAxisMotorLoadTravelPerRevCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User-defined.
        /// </summary>
        public static string MotionAxisMotorLoadUserDefinedCaption {
            get {
                return ResourceManager.GetString("MotionAxisMotorLoadUserDefinedCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Position Units:.
        /// </summary>
        public static string MotionAxisMotorLoadUserDefinedPositionCaption {
            get {
                return ResourceManager.GetString("MotionAxisMotorLoadUserDefinedPositionCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Override:.
        /// </summary>
        public static string MotionAxisMotorLoadUserDefinedTimeCaption {
            get {
                return ResourceManager.GetString("MotionAxisMotorLoadUserDefinedTimeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Normal Operation (Cmd.Status.HardwareFault is 0 and Cmd.Status.DecelTransition is 0).
        /// </summary>
        public static string MotionAxisNormalOperationProfile {
            get {
                return ResourceManager.GetString("MotionAxisNormalOperationProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conflict Warning.
        /// </summary>
        public static string MotionAxisOutputConflictWarningMessage {
            get {
                return ResourceManager.GetString("MotionAxisOutputConflictWarningMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning! No PTO Channel is selected. The selected device for the pulse output cannot be reserved for any other function.
        ///Please click Browse and select a PTO channel..
        /// </summary>
        public static string MotionAxisPTOChannelUnassignedWarningMessage {
            get {
                return ResourceManager.GetString("MotionAxisPTOChannelUnassignedWarningMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accelerating.
        /// </summary>
        public static string MotionAxisStatus_AcceleratingFlag {
            get {
                return ResourceManager.GetString("MotionAxisStatus_AcceleratingFlag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Constant Velocity.
        /// </summary>
        public static string MotionAxisStatus_ConstantVelocityFlag {
            get {
                return ResourceManager.GetString("MotionAxisStatus_ConstantVelocityFlag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Decelerating.
        /// </summary>
        public static string MotionAxisStatus_DeceleratingFlag {
            get {
                return ResourceManager.GetString("MotionAxisStatus_DeceleratingFlag", resourceCulture);
            }
        }
    }
}
