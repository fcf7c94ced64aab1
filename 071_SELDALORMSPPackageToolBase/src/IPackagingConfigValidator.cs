using System.Collections.Generic;
using SELDALOR.MSP.Validation.Base;

namespace SELDALOR.MSP.PackageToolBase
{
    /// <summary>
    /// Provide method operate the xml validate func.
    /// </summary>
    public interface IPackagingConfigValidator
    {
        /// <summary>
        /// Validate the xml file.
        /// </summary>
        /// <returns></returns>
        List<ValidationIssue> Verify(string packagingConfgFile);
    }
}
