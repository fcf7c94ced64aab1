/*
 * Defines a Dpi difference view model that can start either a base-versus-configured comparison or
 * a configured-versus-actual mismatch check.
 */
using System.ComponentModel;

namespace LORLEVEX.OperationComponents.StdDrive
{
    public interface IDpiDifferenceViewModel : IDifferenceSelection, ICompareResult, IDeviceConfiguration, INotifyPropertyChanged
    {
        /// <summary>
        /// Returns a bool to report the outcome.
        /// </summary>
        bool InitializeCompare(DpiCompareInfo baseCompareInfo, DpiCompareInfo configuredCompareInfo);

        bool InitializeConfiguredActualMismatch(DpiCompareInfo configuredDataInfo, DpiCompareInfo actualDataInfo);
    }
}
