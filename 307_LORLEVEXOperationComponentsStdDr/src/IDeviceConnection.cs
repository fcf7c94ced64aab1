/*
 * Declares what a device connection exposes: read-only connection flags, settable per-network
 * counts, a module path, module info and an address.
 */
using System.Collections.Generic;

namespace LORLEVEX.OperationComponents.StdDrive
{
    public interface IDeviceConnection
    {
        bool DuplicateCommTypes { get; }
        bool CanRemoveConnection { get; }
        bool IsThereSavedConnection { get; }
        int NumOfCNet { get; set; }
        int NumOfDNet { get; set; }
        int NumOfIP { get; set; }
        string DirectToModulePath { get; }
        List<CommModuleInfo> GetCommModulesInfoList();
        string GetNetworkAddress();
        /// <summary>
        /// The only member here that changes connection state.
        /// </summary>
        void RemovePreviousConnection();
    }
}
