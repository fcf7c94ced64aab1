namespace SELDALOR.Micro800.Motion
{
    #region FeatureSupported Enumerations
    /// <summary>
    /// Control/Error
    /// </summary>
    public enum MotionControl : int
    {
        /// <summary>
        /// No error
        /// </summary>
        MC_DISABLED=0,
        /// <summary>
        /// axis stopped, no motion
        /// </summary>
        MC_STANDSTILL=1,
        /// <summary>
        /// axis is accelerating/decelerating to active Disconnected Motion End Velocity
        /// </summary>
        MC_DISC_MOTION=2,
        /// <summary>
        /// axis is moving at Connected Motion Velocity
        /// </summary>
        MC_CONT_MOTION=3,
        /// <summary>
        /// axis is homing
        /// </summary>
        MC_HOMING=4,
        /// <summary>
        /// axis as been connected to a master
        /// </summary>
        MC_SYNC_MOTION=5,
        /// <summary>
        /// axis started stopping via the MGS or what ever reason
        /// </summary>
        MC_STOPPING=6,
        /// <summary>
        /// Error stop
        /// </summary>
        MC_ERROR_STOP=7
    }

    /// <summary>
    /// MC Motion Function Block Error
    /// </summary>
    public enum MotionFunctionBlockError : int
    {
        /// <summary>
        /// No Error
        /// </summary>
        MC_FB_ERR_NO = 0,
        /// <summary>
        /// Wrong State
        /// </summary>
        MC_FB_ERR_WRONG_STATE = 1,
        /// <summary>
        /// Range
        /// </summary>
        MC_FB_ERR_RANGE = 2,
        /// <summary>
        /// Param
        /// </summary>
        MC_FB_ERR_PARAM = 3,
        /// <summary>
        /// Axis Num
        /// </summary>
        MC_FB_ERR_AXISNUM = 4,
        /// <summary>
        /// Mechanics
        /// </summary>
        MC_FB_ERR_MECHAN = 5,
        /// <summary>
        /// No Power
        /// </summary>
        MC_FB_ERR_NOPOWER = 6,
        /// <summary>
        /// Resource Busy
        /// </summary>
        MC_FB_ERR_RESOURCE = 7,
        /// <summary>
        /// Profile
        /// </summary>
        MC_FB_ERR_PROFILE = 8,
        /// <summary>
        /// Velocity
        /// </summary>
        MC_FB_ERR_VELOCITY = 9,
        /// <summary>
        /// Soft limit Error
        /// </summary>
        MC_FB_ERR_SOFT_LIMIT = 10,
        /// <summary>
        /// Hard limit Error
        /// </summary>
        MC_FB_ERR_HARD_LIMIT = 11,
        /// <summary>
        /// Logical Limit Error
        /// </summary>
        MC_FB_ERR_LOG_LIMIT = 12,
        /// <summary>
        /// Engine Error
        /// </summary>
        MC_FB_ERR_ENGINE = 13,
        /// <summary>
        /// Axis Not Homed
        /// </summary>
        MC_FB_ERR_NOT_HOMED = 16,
        /// <summary>
        /// MC_FB_PARAM_MODIFIED
        /// </summary>
        MC_FB_PARAM_MODIFIED = 128
    }
    
    /// <summary>
    /// Motion Axis Status Instance
    /// </summary>
    public enum MotionAxisStatusInstanceID : int
    {
        /// <summary>
        /// Motion Axis Status Instance Id - Axis 0
        /// </summary>
        Axis0 = 334,
        /// <summary>
        /// Motion Axis Status Instance Id - Axis 1
        /// </summary>
        Axis1 = 335,
        /// <summary>
        /// Motion Axis Status Instance Id - Axis 2
        /// </summary>
        Axis2 = 336,
        /// <summary>
        /// Motion Axis Status Instance Id - Axis 3
        /// </summary>
        Axis3 = 337
    } 
    #endregion
    
    /// <summary>
    /// Actie Level
    /// </summary>
    public enum ActiveLevel : int
    {
        /// <summary>
        /// Low Active(0)
        /// </summary>
        LowActive=0,
        /// <summary>
        /// High Active(1)
        /// </summary>
        HighActive=1
    }

    /// <summary>
    /// Direction Polarity
    /// </summary>
    public enum DirectionPolarity : int
    {
        /// <summary>
        /// NonInverted(0)
        /// </summary>
        NonInverted=0,
        /// <summary>
        /// Inverted(1)
        /// </summary>
        Inverted=1
    }

    /// <summary>
    /// Counting Mode
    /// </summary>
    public enum CountingMode : int
    {
        /// <summary>
        /// Quadrature x1(6)
        /// </summary>
        QuadratureX1=6,
        /// <summary>
        /// Quadrature x2(10)
        /// </summary>
        QuadratureX2=10,
        /// <summary>
        /// Quadrature x4(8)
        /// </summary>
        QuadratureX4=8
    }

    /// <summary>
    /// Pulse Type
    /// </summary>
    public enum PulseType : int
    {
        /// <summary>
        /// Hold(0)
        /// </summary>
        Hold=0,
        /// <summary>
        /// Reset(1)
        /// </summary>
        Reset=1,
        /// <summary>
        /// Touch Probe Input(2)
        /// </summary>
        TouchProbeInput=2
    }

    /// <summary>
    /// DirectionMode
    /// </summary>
    public enum DirectionMode : int
    {
        /// <summary>
        /// Invalid(0)
        /// </summary>
        Invalid=0,
        /// <summary>
        /// Clock-Wise
        /// </summary>
        CW=1,
        /// <summary>
        /// Counter-Clock-Wise
        /// </summary>
        CCW=2,
        /// <summary>
        /// Both
        /// </summary>
        Both=3
    }

    /// <summary>
    /// Emergency Stop Type
    /// </summary>
    public enum EmergencyStopType : int
    {
        /// <summary>
        /// Emergency stoped immediatly
        /// </summary>
        Immediate = 0,
        /// <summary>
        /// Emergency stop with decelaration
        /// </summary>
        Decelaration = 1,
    }

    /// <summary>
    /// Home Direction Mode
    /// </summary>
    public enum HomeDirectionMode : int
    {
        /// <summary>
        /// ClockWise Direction
        /// </summary>
        CW = 0,
        /// <summary>
        /// CounterClockWise Direction
        /// </summary>
        CCW = 1,
    }

    /// <summary>
    /// Rotary Mode
    /// </summary>
    public enum RotaryMode : int
    {
        /// <summary>
        /// RollOver Mode
        /// </summary>
        Rollover = 0,
        /// <summary>
        /// Linear Axis
        /// </summary>
        Linear = 1,
    }

    /// <summary>
    /// Use the select
    /// </summary>
    public enum UseSelection : int
    {
        /// <summary>
        /// Not Use
        /// </summary>
        NotUse = 0,
        /// <summary>
        /// Use
        /// </summary>
        Use = 1,
    }

    /// <summary>
    /// Software limit use
    /// </summary>
    public enum SoftwareLimitUse : int
    {
        /// <summary>
        /// Disable
        /// </summary>
        Disable = 0,
        /// <summary>
        /// Enable
        /// </summary>
        Enable = 1,
    }

    /// <summary>
    /// Hard stop
    /// </summary>
    public enum HardStop : int
    {
        /// <summary>
        /// Off
        /// </summary>
        Off = 0,
        /// <summary>
        /// On
        /// </summary>
        On = 1,
    }
}
