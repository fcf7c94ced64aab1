namespace LORLEVEX.Model.DSI.Faults
{
    /// <summary>
    /// Represents the DSI standard fault codes.
    /// </summary>
    public enum DsiFaultCode : ushort
    {
        /// <summary>
        /// No fault is active.
        /// </summary>
        NoFault = 0,

        /// <summary>
        /// A catalog number input is faulted.
        /// </summary>
        CatalogInput = 2,

        /// <summary>
        /// The device has lost power.
        /// </summary>
        PowerLoss = 3,

        /// <summary>
        /// The system DC bus voltage has dropped
        /// below a preset level.
        /// </summary>
        UnderVoltage = 4,

        /// <summary>
        /// The DC bus voltage has exceeded the maximum
        /// trip point.
        /// </summary>
        OverVoltage = 5,

        /// <summary>
        /// The motor has stalled due to an excessive load.
        /// </summary>
        MotorStalled = 6,

        /// <summary>
        /// The drives internal electronic overload trip
        /// has detected excessive motor current.
        /// </summary>
        MotorOverload = 7,

        /// <summary>
        /// The heatsink temperature exceeds a predetermined value.
        /// </summary>
        HeatsinkOvrTmp = 8,

        /// <summary>
        /// The drive output current has exceeded the hardware
        /// current limit.
        /// </summary>
        HWOverCurrent = 9,

        /// <summary>
        /// A current path to earth ground has been detected
        /// at one or more of the drive output terminals.
        /// </summary>
        GroundFault = 10,

        /// <summary>
        /// An analog input option is configured to fault on
        /// signal loss and the signal has been lost.
        /// </summary>
        AnalogInLoss = 29,

        /// <summary>
        /// The drive unsuccessfully attempted to reset a fault
        /// and resume running for the user- selected number of times.
        /// </summary>
        AutoRstrtTries = 33,

        /// <summary>
        /// The drive has detected excessive current flow between
        /// phase U and ground.
        /// </summary>
        PhaseUtoGnd = 38,

        /// <summary>
        /// The drive has detected excessive current flow between
        /// phase V and ground.
        /// </summary>
        PhaseVtoGnd = 39,

        /// <summary>
        /// The drive has detected excessive current flow between
        /// phase W and ground.
        /// </summary>
        PhaseWtoGnd = 40,

        /// <summary>
        /// The drive has detected excessive current flow between
        /// phase U and V.
        /// </summary>
        PhaseUVShort = 41,

        /// <summary>
        /// The drive has detected excessive current flow between
        /// phase U and W.
        /// </summary>
        PhaseUWShort = 42,

        /// <summary>
        /// The drive has detected excessive current flow between
        /// phase V and W.
        /// </summary>
        PhaseVWShort = 43,

        /// <summary>
        /// The drive has detected a short circuit between the
        /// output terminals.
        /// </summary>
        SWOverCurrent = 63,

        /// <summary>
        /// The drive internal electronic overload trip has
        /// detected excessive motor current.
        /// </summary>
        DriveOverload = 64,

        /// <summary>
        /// Indicates that the drive has experienced some
        /// power unit hardware failure.
        /// </summary>
        PowerUnit = 70,

        /// <summary>
        /// Device has lost communication with the network connection adapter.
        /// </summary>
        AdapterNetLoss = 71,        

        /// <summary>
        /// The drive's autotune procedure has failed.
        /// </summary>
        AutoTuneFailure = 80,

        /// <summary>
        /// Communication with the device has been lost.
        /// </summary>
        CommLoss = 81,

        /// <summary>
        /// A function loss input has been detected.
        /// </summary>
        FunctionLoss = 94,

        /// <summary>
        /// The drive NVS has detected corruption in its contents.
        /// </summary>
        ParameterCheckSum = 100,

        /// <summary>
        /// The drive has detected a communication failure between the 
        /// MCB (Main Control Board) and IOB (I/O expansion board).
        /// </summary>
        IOBoardFail = 122,

        /// <summary>
        /// Indicates the highest valid <see cref="DsiFaultCode"/>.
        /// </summary>
        MaxFault = 122
    }
}
