namespace SELDALOR.MSP.PackageToolBase
{
    /// <summary>
    /// Provide method operate the registry system.
    /// </summary>
   public interface IMSPRegisterSystem
    {
       /// <summary>
       /// Null for a blank argument or a missing key, and 0 for a missing value.
       /// </summary>
       object GetLocalMachinekeyValue(string subKey, string keyName);
    }
}
