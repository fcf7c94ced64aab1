using ZalveLia.Acf.Core.Authoring;

namespace SELDALOR.AutomationInterface.Micro800.Types
{
    /// <summary>
    /// Defines entity for getting IAcfCamProject
    /// </summary>
    internal interface IAcfCamProjectProvider
    {
        /// <summary>
        /// Gets the IAcfCamProject instance.
        /// </summary>
        /// <returns>IAcfCamProject instance</returns>
        IAcfCamProject GetCamProject();
    }
}
