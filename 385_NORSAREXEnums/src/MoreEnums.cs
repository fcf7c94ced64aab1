namespace NORSAREX.Enums
{
    /// <summary>Length of a 450L stick, by its catalog digits ("L0300mm" is catalog "0300", value 30).</summary>
    public enum HwLength
    {
        L0060 = 6,
        L0150mm = 15,
        L0300mm = 30,
        L0450mm = 45,
        L0600mm = 60,
        L0750mm = 75,
        L0900mm = 90,
        L1050mm = 105,
        L1200mm = 120,
        L1350mm = 135,
        L1500mm = 150,
        L1650mm = 165,
        L1800mm = 180,
        L1950mm = 195,
        L1500 = L1500mm
    }

    /// <summary>Series of the stick (system information file, series number).</summary>
    public enum HwSeries : byte
    {
        A = 0,
        HL65 = A
    }

    /// <summary>Whether the stick has the laser alignment aid.</summary>
    public enum HwLaser
    {
        None,
        Laser,
        RedLaser = Laser
    }

    /// <summary>Role of a stick (system information file): transmitter or receiver.</summary>
    public enum StickRole
    {
        Tx = 1,
        Rx = 2
    }

    /// <summary>Muting arrangement of the sensors.</summary>
    public enum MutingType
    {
        None,
        TypeT,
        Type4sensors,
        TypeL,
        TypeTWithEnable,
        BiSlot,
        BiSlot90deg,
        Individual90deg
    }

    /// <summary>How the light curtain starts.</summary>
    public enum StartMode
    {
        Automatic,
        ManualStart,
        ManualStartWithOffFunction,
        PowerupStartInterlock
    }

    /// <summary>Start release of the light curtain.</summary>
    public enum StartReleaseMode
    {
        None,
        EdmReset,
        StartRelease
    }

    /// <summary>Operating range of the light curtain.</summary>
    public enum OperatingRange
    {
        Full,
        Reduced,
        Outdoor
    }

    /// <summary>Beam coding of the light curtain.</summary>
    public enum BeamCode
    {
        Uncoded,
        Code_1
    }

    /// <summary>Values of the USB object (its attributes are enumerations).</summary>
    public enum UsbStatus { Disabled, Enabled }

    public enum UsbSuspend { NotSuspend, Suspend }

    public enum UsbBusSpeed { LowSpeed, FullSpeed, HighSpeed }

    public enum UsbMode { Host, Slave }

    public enum UsbState { Initializing, Initialized, Ready, Configured, Fault }
}
