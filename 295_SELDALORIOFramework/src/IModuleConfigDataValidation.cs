using System.Collections.Generic;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Interface to be implemented by IO Modules to
    /// provide validating the module configuration data
    /// during changing configuration.
    /// </summary>
    public interface IModuleConfigDataValidation
    {
        /// <summary>
        /// Method which can be used to validate the module configuration data
        /// while changing it. This method can provide list of error messages for
        /// the invalid configuration data.
        /// </summary>
        /// <param name="slotId">Slot id of the module in the system</param>
        /// <returns>List of error strings due to conflict when message found
        /// invalid is returned. If the source is valid return empty list.</returns>
        List<string> Validate(ushort slotId);
    }
}
