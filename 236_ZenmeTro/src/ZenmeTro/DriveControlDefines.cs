namespace ZenmeTro
{
    /// <summary>Result of a DeviceAccess call, as the wizards compare it (0 is success, any other
    /// value an error code).</summary>
    public enum RESULTCODE
    {
        SUCCESS = 0
    }

    /// <summary>Logic commands that a wizard page gives the drive through its drive control (the
    /// bits of the logic command word).</summary>
    public static class DriveControl_Commands
    {
        public const int None = 0;
        public const int Stop = 1;
        public const int Start = 2;
    }
}
