namespace TORLELIX.Main
{
    /// <summary>
    /// Runs the verification of the configuration against the device.
    /// </summary>
    public class VerifyHandler
    {
    }
}
