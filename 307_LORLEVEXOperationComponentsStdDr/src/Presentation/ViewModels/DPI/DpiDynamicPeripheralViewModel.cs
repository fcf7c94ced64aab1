using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.DynamicPeripheral;

namespace LORLEVEX.OperationComponents.StdDrive.Presentation.ViewModels.DPI
{
    /// <summary>
    /// View Model for the dynamic peripheral.
    /// </summary>
    public class DpiDynamicPeripheralViewModel : DpiBaseDifferenceSelection
    {
        /// <summary>
        /// Standard ctor for the view model.
        /// </summary>
        public DpiDynamicPeripheralViewModel() : base(typeof(IDpiDynamicPeripheralClass).GUID, DeviceSources.Device)
        {
            // Always reported equal, so this module never shows as differing.
            this.IsEqual = true;
        }

        public override bool GuiDisplayShowsEqual
        {
            get { return true; }
        }


        /// <summary>
        /// Initializes the base compare of the dynamic peripheral data.
        /// </summary>
        /// <param name="baseCompareInfo">Project Dynamic Peripheral data.</param>
        /// <param name="configuredCompareInfo">Configured Dynamic Peripheral data.</param>
        /// <returns>Always false.</returns>
        public override bool InitializeCompare(DpiCompareInfo baseCompareInfo, DpiCompareInfo configuredCompareInfo)
        {
            // The base comparison still runs for its side effects, but the false result means no
            // difference is shown.
            base.InitializeCompare(baseCompareInfo, configuredCompareInfo);
            return false;
        }
    }
}
