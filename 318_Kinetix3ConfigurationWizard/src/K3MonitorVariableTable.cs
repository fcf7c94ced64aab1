using System;

namespace Kinetix3_Configuration_Wizard
{
    /// <summary>
    /// Each constant is a zero-based slot number for a monitor variable, one below the minor part
    /// of its 11.x label (11.1 is 0). From 11.32 on the labels skip 11.33, so 11.34 maps to 32 and
    /// 11.35 to 33; the slot numbers stay contiguous from 0 to 33.
    /// </summary>
    abstract class K3MonitorVariableTable
    {
        // 11.1 Velocity feedback
        public const int m_VelocityfeedbackNum = 0;
        // 11.2 Velocity command
        public const int m_VelocityCommandNum = 1;
        // 11.3 Velocity error
        public const int m_VelocityErrorNum = 2;
        // 11.4 Current command
        public const int m_CurrentCommandNum = 3;
        // 11.5 Follower position
        public const int m_FollowerPositionNum = 4;
        // 11.6 Master position
        public const int m_MasterPositionNum = 5;
        // 11.7 Position error
        public const int m_PositionErrorNum = 6;
        // 11.8 Position command count frequency
        public const int  m_PosCmmdCountfreqNum = 7;
        // 11.9 Commutation angle(0-10000)
        public const int m_CommutationAngleNum = 8;
        // 11.10 Mechanical angle kp(0-10000)
        public const int m_MechanicalAnglekNum = 9;
        // 11.11 Peak/continuous output current ratio
        public const int m_ShtPLimitRatioNum = 10;
        // 11.12 Bus voltage
        public const int m_BusVoltageNum = 11;
        // 11.13 Absolute rotations from reset to power off or rotary motor position after return to ref. position.
        public const int m_AbsoluteRotationsNum = 12;
        // 11.14 Velocity command(Offset added)
        public const int m_VelocityCmdOffsetNum = 13;
        // 11.15 Current command(Offset added)
        public const int m_CurrentCmdOffsetNum = 14;
        // 11.16 Input output signal state
        public const int m_Input0utputStateNum = 15;
        // 11.17 Current feedback phase U
        public const int m_UPhaseCurrentNum = 16;
        // 11.18 Current feedback phase V
        public const int m_VPhaseCurrentNum = 17;
        // 11.19 Current feedback phase W
        public const int m_WPhaseCurrentNum = 18;
        // 11.20 Main circuit thermal load ratio
        public const int m_MotorTemperatureNum = 19;
        // 11.21 Analog command (velocity)
        public const int m_AnalogCmdVelocityNum = 20;
        // 11.22 Analog command (current)
        public const int m_AnalogCmdCurrentNum = 21;
        // 11.23 Observer velocity feedback
        public const int m_CurrentfeedbackNum = 22;
        // 11.24 Hall state at last phase C of current sensor offset measurement.
        public const int m_HallStatesNum = 23;
        // 11.25 Motor position feedback
        public const int m_MotorFeedbackPosNum = 24;
        // 11.26 DI function state
        public const int m_DiInputFunStateNum = 25;
        // 11.27 DO function state
        public const int m_DiOutputFunStateNum = 26;
        // 11.28 Integrated load factor of regeneration resistance.
        public const int m_InShuntPowerNum = 27;
        // 11.29 Motor dynamic booster value.
        public const int m_DriveUtilizationNum = 28;
        //11.30 indexer DI input function state.
        public const int m_IndInputFunStateNum = 29;
        //11.31 indexer DO input function state.
        public const int m_IndOutputFunStateNum = 30;
        //11.32 CPLD Version
        public const int m_CPLDVersionNum = 31;
        //11.34 Selected indexer
        public const int m_SelectedIndexNum = 32;
        //11.35 Periodic counter
        public const int m_PeriodicCounterNum = 33;
    }
}
