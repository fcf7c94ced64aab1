using System.Collections.Generic;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Validates module configuration data in the page manager.
    /// </summary>
    public interface IPageMgrValidation
    {
        /// <summary>
        /// Validates the configuration data.
        /// </summary>
        /// <param name="configData">The configuration data to validate.</param>
        /// <returns>List of error messages. Empty if the data is valid.</returns>
        List<string> ValidateConfigData(byte[] configData);
    }
}
