namespace SELDALOR.MSP.PackageToolBase
{
    public interface IMSPPackageConfigFileLoader
    {
        /// <summary>
        /// Get package config file parser.
        /// </summary>
        /// <param name="filePath"> package config file's path.</param>
        /// <returns></returns>
        IMSPPackageConfigFileParser GetFileParser(string filePath);
    }
}
