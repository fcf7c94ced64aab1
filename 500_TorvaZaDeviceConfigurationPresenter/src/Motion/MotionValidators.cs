using System;
using System.Collections.Generic;
using SELDALOR.Micro800.Globalization;
using SELDALOR.Micro800.Motion;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface.ViewModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface.Motion
{
    /// <summary>
    /// The motion-axis pages' rules for a PTO axis, checked by property name. Numeric values must
    /// lie in the Min..Max of the controller's motion template (MotionTDB); enabled I/O signals must
    /// not share a port. Each check returns null when the value is allowed, else the message.
    /// </summary>
    public static class MotionValidators
    {
        private static MotionTDB motionTDB_;

        /// <summary>The motion template whose limits the checks use (the controller's, by default).</summary>
        public static void SetMotionTDB(MotionTDB motionTDB)
        {
            motionTDB_ = motionTDB;
        }

        private static MotionTDB TDB
        {
            get { return motionTDB_ ?? SuperTDB.Instance.Motion; }
        }

        /// <summary>The motion engine's execution time ("MotionEngExecTime"), in the template's range.</summary>
        public static string ValidateMotionEngineProperty(string propertyName, int value)
        {
            MotionTDB tdb = TDB;
            if (propertyName != "MotionEngExecTime" || tdb == null || tdb._McEngInterval == null)
            {
                return null;
            }
            return Range(PresentationAndUIRes.MotionEngineExecTimeCaption ?? propertyName, value, tdb._McEngInterval.Min, tdb._McEngInterval.Max);
        }

        public static string Validate(CIPMotion.PTO pto, string propertyName)
        {
            if (pto == null)
            {
                return null;
            }
            switch (propertyName)
            {
                case "DriveEnableOutput":
                    return OutputPort(propertyName, pto.ServoOnEn, pto.ServoOnPort, pto);
                case "DriveReadyInput":
                    return InputPort(propertyName, pto.ServoReadyEn, pto.ServoReadyPort, pto);
                case "InPositionInputInput":
                    return InputPort(propertyName, pto.InPosEn, pto.InPosPort, pto);
                case "HomeMarkerInputPort":
                    return InputPort(propertyName, pto.HomeMarkEn, pto.HomeMarkPort, pto);
            }
            MotionTDB tdb = TDB;
            if (tdb == null)
            {
                return null;
            }
            switch (propertyName)
            {
                case "UserPositionUnit":
                    return UnitLength(propertyName, pto.UserPositionUnit, tdb._UserPositionUnit == null ? 0 : tdb._UserPositionUnit.WordLength);
                case "StepsPerRevolution":
                    return tdb._StepsPerRev == null ? null : Range(propertyName, pto.StepsPerRev, tdb._StepsPerRev.Min, tdb._StepsPerRev.Max);
                case "TravelPerRevolution":
                    return tdb._TravelPerRev == null ? null : Range(propertyName, pto.TravelPerRev, tdb._TravelPerRev.Min, tdb._TravelPerRev.Max);
                case "MotorDirectionChangeDelayTime":
                    return tdb._Direction == null || tdb._Direction._ChangeDelay == null ? null
                        : Range(propertyName, pto.DirectionChangeDelay, tdb._Direction._ChangeDelay.Min, tdb._Direction._ChangeDelay.Max);
                case "UpperSoftLimitValue":
                    return pto.UpperSWLimOn == SoftwareLimitUse.Disable || tdb._UpperSWLimValue == null ? null
                        : Range(propertyName, pto.UpperSWLimValue, tdb._UpperSWLimValue.Min, tdb._UpperSWLimValue.Max);
                case "LowerSoftLimitValue":
                    return pto.LowerSWLimOn == SoftwareLimitUse.Disable || tdb._LowerSWLimValue == null ? null
                        : Range(propertyName, pto.LowerSWLimValue, tdb._LowerSWLimValue.Min, tdb._LowerSWLimValue.Max);
                case "StartStopVelocity":
                    return tdb._OffsetVelocity == null ? null : Range(propertyName, pto.OffsetVelocity, tdb._OffsetVelocity.Min, tdb._OffsetVelocity.Max);
                case "MaxVelocity":
                    return tdb._MaximumVelocity == null ? null : Range(propertyName, pto.MaximumVelocity, tdb._MaximumVelocity.Min, tdb._MaximumVelocity.Max);
                case "MaxAcceleration":
                    return tdb._MaximumAcceleration == null ? null : Range(propertyName, pto.MaximumAcceleration, tdb._MaximumAcceleration.Min, tdb._MaximumAcceleration.Max);
                case "MaxDeceleration":
                    return tdb._MaximumDecelaration == null ? null : Range(propertyName, pto.MaximumDecelaration, tdb._MaximumDecelaration.Min, tdb._MaximumDecelaration.Max);
                case "MaxJerk":
                    return tdb._MaximumJerk == null ? null : Range(propertyName, pto.MaximumJerk, tdb._MaximumJerk.Min, tdb._MaximumJerk.Max);
                case "EStopVelocity":
                    return tdb._EmergencyStop == null || tdb._EmergencyStop._EOffsetVelocity == null ? null
                        : Range(propertyName, pto.EmergencyStopEOffsetVelocity, tdb._EmergencyStop._EOffsetVelocity.Min, tdb._EmergencyStop._EOffsetVelocity.Max);
                case "EStopDeceleration":
                    return tdb._EmergencyStop == null || tdb._EmergencyStop._Decelaration == null ? null
                        : Range(propertyName, pto.EmergencyStopDecelaration, tdb._EmergencyStop._Decelaration.Min, tdb._EmergencyStop._Decelaration.Max);
                case "EStopJerk":
                    return tdb._EmergencyStop == null || tdb._EmergencyStop._Jerk == null ? null
                        : Range(propertyName, pto.EmergencyStopJerk, tdb._EmergencyStop._Jerk.Min, tdb._EmergencyStop._Jerk.Max);
                case "HomingVelocity":
                    return tdb._HomeVelocity == null ? null : Range(propertyName, pto.HomeVelocity, tdb._HomeVelocity.Min, tdb._HomeVelocity.Max);
                case "CreepVelocity":
                    return tdb._HomeCreepVelocity == null ? null : Range(propertyName, pto.HomeCreepVelocity, tdb._HomeCreepVelocity.Min, tdb._HomeCreepVelocity.Max);
                case "HomingAcceleration":
                    return tdb._HomeAcceleration == null ? null : Range(propertyName, pto.HomeAcceleration, tdb._HomeAcceleration.Min, tdb._HomeAcceleration.Max);
                case "HomingDeceleration":
                    return tdb._HomeDecelaration == null ? null : Range(propertyName, pto.HomeDecelaration, tdb._HomeDecelaration.Min, tdb._HomeDecelaration.Max);
                case "HomingJerk":
                    return tdb._HomeJerk == null ? null : Range(propertyName, pto.HomeJerk, tdb._HomeJerk.Min, tdb._HomeJerk.Max);
                case "HomeOffset":
                    return tdb._HomeOffset == null ? null : Range(propertyName, pto.HomeOffset, tdb._HomeOffset.Min, tdb._HomeOffset.Max);
            }
            return null;
        }

        /// <summary>An enabled output must not be the axis's pulse or direction output.</summary>
        private static string OutputPort(string field, UseSelection enabled, ushort port, CIPMotion.PTO pto)
        {
            if (enabled != UseSelection.Use || (port != pto.PTOPort && port != pto.PTODirPort))
            {
                return null;
            }
            return PortConflict(field, port);
        }

        /// <summary>An enabled input must not share its port with another enabled input of the axis.</summary>
        private static string InputPort(string field, UseSelection enabled, ushort port, CIPMotion.PTO pto)
        {
            if (enabled != UseSelection.Use)
            {
                return null;
            }
            var inputs = new List<KeyValuePair<UseSelection, ushort>>
            {
                new KeyValuePair<UseSelection, ushort>(pto.LowerLimEn, pto.LowerLimPort),
                new KeyValuePair<UseSelection, ushort>(pto.UpperLimEn, pto.UpperLimPort),
                new KeyValuePair<UseSelection, ushort>(pto.HomeSenEn, pto.HomeSenPort),
                new KeyValuePair<UseSelection, ushort>(pto.HomeMarkEn, pto.HomeMarkPort),
                new KeyValuePair<UseSelection, ushort>(pto.TouchProEn, pto.TouchProPort),
                new KeyValuePair<UseSelection, ushort>(pto.ServoReadyEn, pto.ServoReadyPort),
                new KeyValuePair<UseSelection, ushort>(pto.InPosEn, pto.InPosPort)
            };
            // The signal itself is in the list once, so a second enabled user of the port is a conflict.
            return inputs.FindAll(i => i.Key == UseSelection.Use && i.Value == port).Count > 1 ? PortConflict(field, port) : null;
        }

        // Plain text: no resource of the product gives this message.
        private static string PortConflict(string field, ushort port)
        {
            return string.Format("{0}: I/O {1} is already used by another signal of this axis.", field, port);
        }

        internal static string Range(string field, double value, double min, double max)
        {
            return value >= min && value <= max ? null : Validators.RangeMessage(null, field, min, max);
        }

        /// <summary>The unit name is stored in wordLength 2-byte words, so it holds at most 2 × wordLength characters.</summary>
        internal static string UnitLength(string field, string unit, int wordLength)
        {
            int max = wordLength * 2;
            return max == 0 || (unit ?? string.Empty).Length <= max ? null : Validators.RangeMessage(null, field + " length", 0, max);
        }
    }

    /// <summary>The same rules for a feedback-only axis, with the limits of the feedback template (FBMotionTDB).</summary>
    public static class FBAxisValidator
    {
        private static FBMotionTDB TDB
        {
            get { return SuperTDB.Instance.FBMotion; }
        }

        public static string ValidateMotionEngExecTime(ushort value)
        {
            FBMotionTDB tdb = TDB;
            return tdb == null || tdb._McEngInterval == null ? null
                : MotionValidators.Range(PresentationAndUIRes.MotionEngineExecTimeCaption ?? "MotionEngExecTime", value, tdb._McEngInterval.Min, tdb._McEngInterval.Max);
        }

        public static string Validate(FBAxis axis, string propertyName)
        {
            FBMotionTDB tdb = TDB;
            if (axis == null || tdb == null)
            {
                return null;
            }
            switch (propertyName)
            {
                case "UserPositionUnit":
                    return MotionValidators.UnitLength(propertyName, axis.UserPositionUnit, tdb._UserPositionUnit == null ? 0 : tdb._UserPositionUnit.WordLength);
                case "StepsPerRevolution":
                    return tdb._StepsPerRev == null ? null : MotionValidators.Range(propertyName, axis.StepsPerRev, tdb._StepsPerRev.Min, tdb._StepsPerRev.Max);
                case "TravelPerRevolution":
                    return tdb._TravelPerRev == null ? null : MotionValidators.Range(propertyName, axis.TravelPerRev, tdb._TravelPerRev.Min, tdb._TravelPerRev.Max);
                case "UpperSoftLimitValue":
                    return axis.UpperSoftLimitFlag == SoftwareLimitUse.Disable || tdb._UpperSWLimValue == null ? null
                        : MotionValidators.Range(propertyName, axis.UpperSWLimitValue, tdb._UpperSWLimValue.Min, tdb._UpperSWLimValue.Max);
                case "LowerSoftLimitValue":
                    return axis.LowerSoftLimitFlag == SoftwareLimitUse.Disable || tdb._LowerSWLimValue == null ? null
                        : MotionValidators.Range(propertyName, axis.LowerSWLimitValue, tdb._LowerSWLimValue.Min, tdb._LowerSWLimValue.Max);
            }
            return null;
        }
    }
}
