/*
 * Builds the rows of variable labels and names shown for a module's input, output, status and
 * control data. Expansion modules are named from a logical slot looked up in the device's
 * ExpansionIOConfig. Plug-in modules use the displayed slot number directly. Every public method
 * returns a new list, and returns an empty one when the module is null.
 */
using SELDALOR.IOFramework.Variable.ViewModel;
using SELDALOR.IOFramework.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SELDALOR.IOFramework.Variable
{
    /// <summary>
    /// Provides helper methods for IOFramework variable logic
    /// </summary>
    public static class VariableHelper
    {
        /// <summary>
        /// Get Variable data for the Expansion I/O
        /// </summary>
        /// <param name="inOut">input or output</param>
        /// <param name="module"><see cref="IIOModule"/></param>
        /// <returns>list of the data view models</returns>
        public static List<VariableViewModel> GetExpansionVariableData(ExpansionIODeviceTypeConstants.eInputOutput inOut, IIOModule module, int slotIndex)
        {
            List<VariableViewModel> variableData = new List<VariableViewModel>();
            if (module == null)
            {
                return variableData;
            }
            // The offset is added to the channel count. NumOfInputs 8 with InputsOffset 2 gives
            // ten rows, with indices 0 to 9.
            int count = inOut == ExpansionIODeviceTypeConstants.eInputOutput.input ? module.NumOfInputs + module.InputsOffset : module.NumOfOutputs + module.OutputsOffset;
            string type = inOut == ExpansionIODeviceTypeConstants.eInputOutput.input ? "I" : "O";
            string iotype = inOut == ExpansionIODeviceTypeConstants.eInputOutput.input ? Resource.VariableInputCaption : Resource.VariableOutputCaption;

            var expansionIOConfig = DeviceInfo.Instance.FindObject<ExpansionIOConfig>(SuperTDBConstants.GUID_ExpansionIOConfig);
            // The name uses the logical slot index taken from the expansion configuration, not
            // slotIndex itself.
            var logicalSlot = ExpansionIOUtility.GetExpansionIOLogicalSlotIndex(expansionIOConfig, slotIndex) + 1;// increment 1 as IO_X1 is name for the 1st slot
            for (int i = 0; i < count; ++i)
            {
                var varName = "IO_";
                varName += "X" + logicalSlot + "_";
                // ProductType 7 puts D in the name, and any other product type puts A.
                if (module.ProductType == 7)
                {
                    varName += "D";
                }
                else
                {
                    varName += "A";
                }
                // Indices below 10 get a leading zero so that names stay two digits. An input on
                // logical slot 1 with ProductType 7 and i 3 gives IO_X1_DI_03.
                var indexPad = i < 10 ? "0" + i : i.ToString();
                varName = varName + type + "_" + indexPad;
                // Single-digit labels get a leading space instead. The label then reads the
                // caption, two spaces, 3 and a colon, which lines up with two-digit labels.
                var label = i < 10 ? " " + i : i.ToString();
                var labelTotal = iotype + " " + label + ":";
                variableData.Add(new VariableViewModel() { Lable = labelTotal, LableIndex = i.ToString(), VariableName = varName });
            }
            return variableData;
        }

        /// <summary>
        /// Get status variable data for the Expansion I/O
        /// </summary>
        public static List<VariableViewModel> GetExpansionStatusVariableData(IIOModule module, int slotIndex)
        {
            if (module == null)
                return new List<VariableViewModel>();

            // No offset is added here, unlike for inputs and outputs. The count is a byte, so
            // there are at most 255 rows.
            byte count = module.NumOfStatus;
            var expansionIOConfig = DeviceInfo.Instance.FindObject<ExpansionIOConfig>(SuperTDBConstants.GUID_ExpansionIOConfig);
            var logicalSlot = ExpansionIOUtility.GetExpansionIOLogicalSlotIndex(expansionIOConfig, slotIndex) + 1;// increment 1 as IO_X1 is name for the 1st slot
            // With logical slot 2 and i 3, the format yields IO_X2_ST_03. {1:D2} pads the index to
            // two digits without the manual padding used for inputs and outputs.
            return GetExpansionVariableData(count, logicalSlot, "IO_X{0}_ST_{1:D2}", Resource.VariableStatusCaption);
        }

        /// <summary>
        /// Get control variable data for the Expansion I/O
        /// </summary>
        public static List<VariableViewModel> GetExpansionControlVariableData(IIOModule module, int slotIndex)
        {
            if (module == null)
                return new List<VariableViewModel>();

            byte count = module.NumOfControls;
            var expansionIOConfig = DeviceInfo.Instance.FindObject<ExpansionIOConfig>(SuperTDBConstants.GUID_ExpansionIOConfig);
            var logicalSlot = ExpansionIOUtility.GetExpansionIOLogicalSlotIndex(expansionIOConfig, slotIndex) + 1;// increment 1 as IO_X1 is name for the 1st slot
            // This works the same as the status path but names rows with CO, so the first row of
            // logical slot 1 is IO_X1_CO_00.
            return GetExpansionVariableData(count, logicalSlot, "IO_X{0}_CO_{1:D2}", Resource.VariableControlsCaption);
        }

        /// <summary>
        /// Shared by the status and control paths. A count of 0 returns an empty list, and labels
        /// carry no space padding, so index 3 reads as the caption, a space, 3 and a colon.
        /// </summary>
        private static List<VariableViewModel> GetExpansionVariableData(int count, int logicalSlot, string variableFormat, string labelCaption)
        {
            List<VariableViewModel> variableData = new List<VariableViewModel>();
            for (int i = 0; i < count; ++i)
            {
                var label = string.Format("{0} {1}:", labelCaption, i);
                var varName = string.Format(variableFormat, logicalSlot, i);
                variableData.Add(new VariableViewModel() { Lable = label, LableIndex = i.ToString(), VariableName = varName });
            }
            return variableData;
        }

        public static List<VariableViewModel> GetPluginVariableData(IUPIOModule module, UPDeviceTypeConstants.eInputOutput direction, int displayModuleSlot)
        {
            List<VariableViewModel> variableData = new List<VariableViewModel>();

            if (module == null) return variableData;

            // The plug-in channel count comes from NumInputChan or NumOutputChan, with no offset
            // added.
            int length = (direction == UPDeviceTypeConstants.eInputOutput.input) ? module.NumInputChan : module.NumOutputChan;
            string type = (direction == UPDeviceTypeConstants.eInputOutput.input) ? "I" : "O";

            string iotype = (direction == UPDeviceTypeConstants.eInputOutput.input) ? Resource.VariableInputCaption : Resource.VariableOutputCaption;

            // D is used for the DigitalModule product type or for physical IDs that IsUPIOHSC
            // accepts, and A otherwise. This compares against the ProductType enum rather than a
            // literal.
            string dateType = ((IUPModule)module).ProductType == (int)ProductType.DigitalModule || PPICDConstants.IsUPIOHSC((ushort)((IUPModule)module).PhysicalID) ? "D" : "A";

            for (int i = 0; i < length; ++i)
            {
                // The name uses displayModuleSlot as given: slot 2, a digital input and i 5 give
                // IO_P2_DI_05. These labels have no trailing colon.
                VariableViewModel vm = new VariableViewModel
                {
                    Lable = $"{iotype} {i}",
                    LableIndex = i.ToString(),
                    VariableName = $"IO_P{displayModuleSlot}_{dateType}{type}_{i:D2}"
                };

                variableData.Add(vm);
            }

            return variableData;
        }
    }
}
