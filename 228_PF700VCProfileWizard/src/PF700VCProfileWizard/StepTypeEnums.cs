namespace PF700VCProfileWizard
{
    /// <summary>
    /// The step types of the drive's step type parameter (P720 + 10 per step), in its order; the
    /// step page's tables and AllStepsInformation's table of used parameters follow it.
    /// Vel_Invalid is no type of the drive: a step that has none yet.
    /// </summary>
    public enum StepTypeEnums
    {
        Vel_Invalid = -1,
        Vel_End,
        Vel_Time,
        Vel_TimeBlend,
        Vel_DigInput,
        Pos_EncoderIncr,
        Vel_EncoderIncrBlend,
        Pos_EncoderAbs,
        Pos_EndHoldPos,
        Vel_ParamLevel
    }

    /// <summary>The parameters of a step, in the order of its block (P720 + 0..7).</summary>
    public enum StepParamEnums
    {
        StepType,
        Velocity,
        AccelTime,
        DecelTime,
        Value,
        Dwell,
        Batch,
        Next
    }

    /// <summary>The drive's motor control modes (P53, 0-5).</summary>
    public enum MotorControlTypes
    {
        SensorlessVector,
        SV_Economize,
        Custom_V_per_Hz,
        FanPump_V_per_Hz,
        FVC_Vector,
        PM_Control
    }

    public enum DirectionModeTypes
    {
        Unipolar,
        Bipolar,
        ReverseDisable
    }

    /// <summary>With RPM, the speeds are turned to revolutions per second.</summary>
    public enum SpeedUnitsTypes
    {
        Hz,
        RPM
    }
}
