/*
 * Sets three switches of the current device's MiscellaneousConfiguration2 object (Enip, Modbus and
 * hard-fault auto restart) when a project moves to another controller. Convert clears the shared
 * outputMsgs list, runs the copy and adds whatever it returns. The copy finds the object to write
 * through DeviceInfo.Instance, not in destConfig. It then picks one of two rule sets:
 * ConvertFromBeforeR12Project when the source project has no such object, ConvertBetweenR12Project
 * when it has one. Both rule sets decide by whether the source catalog ID and the current
 * controller are Micro830 parts.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    /// <summary>
    /// Converter Class to convert Miscellaneous Configuration Data
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506 : AvoidExcessiveClassCoupling", Justification = SuppressWarningReason.LegacyCodeReason)]
    public class Miscella2ConfigConverter : FeatureConverterBase
    {
        /// <summary>
        /// Convert Source Controller Configuration to Target Controller Configuration
        /// </summary>
        /// <param name="feature">Target Controller Feature</param>
        /// <param name="srcConfig">Source Controller Configuration</param>
        /// <param name="destConfig">Target Controller Configuration</param>
        /// <returns>output messages</returns>
        public override List<OutputMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            // Clearing first keeps messages from an earlier call on this converter instance out of
            // the result.
            outputMsgs.Clear();
            List<OutputMessage> tmpOutMsgs = CopyMiscella2ConfigToDestinationController(srcConfig, ref destConfig);
            if (tmpOutMsgs.Any())
            {
                outputMsgs.AddRange(tmpOutMsgs);
            }

            return outputMsgs;
        }

        /// <summary>
        /// Copy Miscellaneous Configuration 2 Objects
        /// </summary>
        /// <param name="srcConfig">Source Controller Configuration</param>
        /// <param name="destConfig">Target Controller Configuration</param>
        /// <returns>output messages</returns>
        private List<OutputMessage> CopyMiscella2ConfigToDestinationController(ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            List<OutputMessage> outputMessages = new List<OutputMessage>();
            // A null configuration on either side yields an empty list and changes nothing;
            // destConfig is only checked here, since the object written below belongs to
            // DeviceInfo.Instance.
            if (srcConfig == null || destConfig == null)
            {
                return outputMessages;
            }

            var destMiscellaConfig2 = DeviceInfo.Instance.FindObject<MiscellaneousConfiguration2>(SuperTDBConstants.GUID_MiscellaneousConfig2);
            // When the current device holds no such object there is nothing to write, so the
            // method returns before reading the source.
            if (destMiscellaConfig2 == null)
            {
                return outputMsgs;
            }

            // The source object is looked up among the source CIP objects by GUID; a missing
            // object, or one of another type, gives null and selects the defaults path.
            var srcMiscellaConfig2 = srcConfig.CIPObjects.FirstOrDefault(obj => obj.GetGuid() == SuperTDBConstants.GUID_MiscellaneousConfig2) as MiscellaneousConfiguration2;
            string srcCatalogId = srcConfig.TDBInfo.CustomFields.CatalogID;
            if (srcMiscellaConfig2 == null)
            {
                ConvertFromBeforeR12Project(srcCatalogId, destMiscellaConfig2);
            }
            else
            {
                ConvertBetweenR12Project(srcCatalogId, srcMiscellaConfig2, destMiscellaConfig2);
            }

            return outputMessages;
        }

        /// <summary>
        /// With no source values to copy, this fills in fixed values instead. A Micro830 target
        /// gets Enip and Modbus off. Otherwise a Micro830 source gets Enip on and Modbus off, and
        /// any other source gets both on. Hard-fault auto restart is set off in every branch.
        /// Example: a non-830 source moved to a non-830 controller ends with Enip on, Modbus on and
        /// restart off.
        /// </summary>
        private void ConvertFromBeforeR12Project(string srcCatalogId, MiscellaneousConfiguration2 destMiscellaConfig2)
        {
            if (DeviceInfo.Instance.Controller.IsMicro830())
            {
                destMiscellaConfig2.IsEnableDisEnip = false;
                destMiscellaConfig2.IsEnabledDisModbus = false;
                destMiscellaConfig2.HardFaultAutoRestart = false;
            }
            else if (SuperTDB.IsMicro830Controller(srcCatalogId))
            {
                destMiscellaConfig2.IsEnableDisEnip = true;
                destMiscellaConfig2.IsEnabledDisModbus = false;
                destMiscellaConfig2.HardFaultAutoRestart = false;
            }
            else if (SuperTDB.IsMicro830Controller(srcCatalogId) == false)
            {
                destMiscellaConfig2.IsEnableDisEnip = true;
                destMiscellaConfig2.IsEnabledDisModbus = true;
                destMiscellaConfig2.HardFaultAutoRestart = false;
            }
        }

        /// <summary>
        /// Copies the source values, but forces Enip and Modbus when the move crosses the Micro830
        /// line. Non-830 to 830 turns both off; 830 to non-830 turns Enip on and Modbus off.
        /// Hard-fault auto restart is copied from the source in every case. When both sides are
        /// 830, or neither is, all three values are copied as they stand.
        /// </summary>
        private void ConvertBetweenR12Project(string srcCatalogId, MiscellaneousConfiguration2 srcMiscellaConfig2, MiscellaneousConfiguration2 destMiscellaConfig2)
        {
            if (SuperTDB.IsMicro830Controller(srcCatalogId) == false && DeviceInfo.Instance.Controller.IsMicro830())
            {
                destMiscellaConfig2.IsEnableDisEnip = false;
                destMiscellaConfig2.IsEnabledDisModbus = false;
                destMiscellaConfig2.HardFaultAutoRestart = srcMiscellaConfig2.HardFaultAutoRestart;
            }
            else if (SuperTDB.IsMicro830Controller(srcCatalogId) && DeviceInfo.Instance.Controller.IsMicro830() == false)
            {
                destMiscellaConfig2.IsEnableDisEnip = true;
                destMiscellaConfig2.IsEnabledDisModbus = false;
                destMiscellaConfig2.HardFaultAutoRestart = srcMiscellaConfig2.HardFaultAutoRestart;
            }
            else
            {
                destMiscellaConfig2.IsEnableDisEnip = srcMiscellaConfig2.IsEnableDisEnip;
                destMiscellaConfig2.IsEnabledDisModbus = srcMiscellaConfig2.IsEnabledDisModbus;
                destMiscellaConfig2.HardFaultAutoRestart = srcMiscellaConfig2.HardFaultAutoRestart;
            }
        }
    }
}
