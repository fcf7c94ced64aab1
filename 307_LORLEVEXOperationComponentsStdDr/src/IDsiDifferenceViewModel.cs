/*
 * Defines a Dsi difference view model that combines difference selection, compare results, device
 * configuration and change notification.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;

using System.ComponentModel;

namespace LORLEVEX.OperationComponents.StdDrive
{
    public interface IDsiDifferenceViewModel : IDifferenceSelection, ICompareResult, IDeviceConfiguration, INotifyPropertyChanged
    {
        /// <summary>
        /// Each side is given as both a module record and a module object.
        /// </summary>
        bool InitializeCompare(ModuleRecordInfo offlineConfig, ModuleRecordInfo onlineConfig, IDsiModule offlineModule, IDsiModule onlineModule);

        /// <summary>
        /// Uses the same record-and-module pairing, for configured versus actual data.
        /// </summary>
        bool InitializeConfiguredActualMismatch(ModuleRecordInfo configuredModuleRecord, ModuleRecordInfo actualModuleRecord, IDsiModule configuredDataModule, IDsiModule actualDataModule);
    }
}
