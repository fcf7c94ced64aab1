namespace SELDALOR.IOFramework
{
    /// <summary>
    /// IModuleConfigDataConvertor
    /// The interface in charge of converting the module configuration
    /// data when changing revision.
    /// </summary>
    public interface IModuleConfigDataConvertor
    {
        /// <summary>
        /// CanConvert
        /// Tell the caller does the specified module support to convert from src to dest revision.
        /// </summary>
        /// <param name="src">Source revision</param>
        /// <param name="dest">Destination revision</param>
        /// <returns>Returns true if src revision supports data convert otherwise false returned for  unsupported case.</returns>
        bool CanConvert(ushort src, ushort dest);

        /// <summary>
        /// ConvertConfigData
        /// This method must be called and return src whenever the src and dest versions are same.
        /// The cfgData should be able to mask bit fields of incompatible from source revision.
        /// </summary>
        /// <param name="src">Source revision</param>
        /// <param name="dest">Destination version</param>
        /// <param name="configData">Configuration data structure from source version</param>
        /// <returns>Converted configuration data structure.</returns>
        byte[] ConvertConfigData(ushort src, ushort dest, byte[] configData);
    }
}
