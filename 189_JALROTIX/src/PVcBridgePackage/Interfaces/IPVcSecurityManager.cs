namespace PVcBridgePackage.Interfaces
{
    /// <summary>
    /// Security Manager Interface provides the means to control the Security rights.
    /// This is designed to work with Drop-Down lists and should not be used to obtain text and pixel values.
    /// </summary>
    public interface IPVcSecurityManager
    {
    }
}
