/*
 * Entry point for creating or opening solutions and for reaching the device catalog provider.
 */
using SELDALOR.AutomationInterface.Types.Interfaces;

namespace SELDALOR.AutomationInterface.Types
{
    public interface IAIFactory
    {
        IDeviceCatalogProvider DeviceCatalogProvider { get; }
        ICcwSolution CreateCcwSolution(string name, string solutionPath, bool useCleanSolutionDirectory = true);
        ICcwSolution OpenCcwSolution(string solutionFilePath, bool strict = false);
    }
}
