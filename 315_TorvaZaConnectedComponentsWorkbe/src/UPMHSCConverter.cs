/*
 * Converts one plug-in slot's high-speed counter setup when a project moves from a source
 * controller configuration to a destination one. Convert stores the slot index and source
 * configuration in fields. It then copies the slot's UP module IO entry, the motion HSC entry, the
 * HSC instruction entry and the feedback axis, in that order, and finally clears input filters in
 * one mode combination. Every lookup finds a CIP object by GUID and then the entry whose SlotID is
 * the zero-based slot index plus one. Destination changes go both through the passed destConfig
 * and through the working configuration returned by ControllerChangeHelper.GetWorkingConfigObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using SELDALOR.Micro800.Motion;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    public class UPMHSCConverter : FeatureConverterBase
    {
        /// <summary>
        /// Slot indexes passed to Convert are zero-based, but SlotID values are one-based, so slot
        /// 0 matches SlotID 1.
        /// </summary>
        private const int PhysicalSlotIndexBase = 1;
        private const bool PairedFlagDefaultValue = false;
        private const ushort PairedPTODefaultValue = 0;
        private const int FilterAIndex = 0;
        private const int FilterBIndex = 1;
        private const int FilterZIndex = 2;
        private const int DefaultFilterValue = 0;
        /// <summary>
        /// Source firmware with major revision 11 or higher counts as supporting HSC instructions;
        /// a source at revision 10 does not.
        /// </summary>
        private const int HscInstructionSupportedMajorRev = 11;
        /// <summary>
        /// Set at the start of each Convert call and read by every helper, so no helper gives a
        /// meaningful result before Convert has set it.
        /// </summary>
        private int currentSlotIndex;
        private ControllerConfiguration sourceControllerConfig;
        
        /// <summary>
        /// The order matters. ConvertIOConfig adds the UP module before the motion step, which may
        /// delete it again for identification mode. ResetIOConfig runs last so it sees the
        /// destination's final HSC mode. The returned list is the shared outputMsgs field, so the
        /// next Convert call clears it.
        /// </summary>
        public override List<OutputMessage> Convert(ControllerFeature feature, int slotIndex, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            outputMsgs.Clear();
            this.currentSlotIndex = slotIndex;
            this.sourceControllerConfig = srcConfig;
            ConvertIOConfig();
            ConstructDestHscMotionObj(ref destConfig);
            ConstructDestInstructionObj(ref destConfig);
            outputMsgs.AddRange(ConstructDestFBMotionObj(ref destConfig));
            ResetIOConfig(destConfig);
            return outputMsgs;
        }
        /// <summary>
        /// Returns null when the configuration has no motion HSC object or no entry for the current
        /// slot.
        /// </summary>
        private MotionHSCInfo GetSpecificSlotHSCInfo(ControllerConfiguration controllerConfig)
        {
            MotionHSCApplicationCIP appCip = GetSpecificMotionHSCObj(controllerConfig);
            if (appCip == null)
            {
                return null;
            }
            int physicalSlotIndex = currentSlotIndex + PhysicalSlotIndexBase;
            return appCip.ConfiguredMotionHSC.FirstOrDefault(configuredHSC => configuredHSC.SlotID == physicalSlotIndex);
        }

        private MotionHSCApplicationCIP GetSpecificMotionHSCObj(ControllerConfiguration controllerConfig)
        {
            // Only the first object with this GUID is considered, and the as-cast gives null if
            // that object is of another type.
            return (from obj in controllerConfig.CIPObjects where obj.GetGuid() == SuperTDBConstants.GUID_MotionHSCApplicationCIP select obj).FirstOrDefault() as MotionHSCApplicationCIP;
        }

        private FBAxis GetSpecificSlotFBAxis(ControllerConfiguration controllerConfig)
        {
            CIPFBMotion fbMotion = GetSpecificFeedbackMotionObj(controllerConfig);
            if (fbMotion == null)
            {
                return null;
            }
            int physicalSlotIndex = currentSlotIndex + PhysicalSlotIndexBase;
            return fbMotion.ConfiguredFBAxis.FirstOrDefault(configuredHSC => configuredHSC.SlotID == physicalSlotIndex);
        }

        private CIPFBMotion GetSpecificFeedbackMotionObj(ControllerConfiguration controllerConfig)
        {
            return (from obj in controllerConfig.CIPObjects where obj.GetGuid() == SuperTDBConstants.GUID_CIPFBMotion select obj).FirstOrDefault() as CIPFBMotion;
        }

        /// <summary>
        /// Unlike the sibling lookups, this one also returns null when the configuration or its
        /// CIPObjects list is null.
        /// </summary>
        private HSCInstructionsCIP GetSpecificHscInstructionsCipObj(ControllerConfiguration controllerConfig)
        {
            if (controllerConfig == null || controllerConfig.CIPObjects == null)
            {
                return null;
            }
            return (from obj in controllerConfig.CIPObjects where obj.GetGuid() == SuperTDBConstants.GUID_HSCInstructionCIP select obj).FirstOrDefault() as HSCInstructionsCIP;
        }

        private HSCInstructionInfo GetSpecificSlotHscInstructionInfo(ControllerConfiguration controllerConfig)
        {
            HSCInstructionsCIP hscSettings = GetSpecificHscInstructionsCipObj(controllerConfig);
            if (hscSettings == null)
            {
                return null;
            }
            int physicalSlotIndex = currentSlotIndex + PhysicalSlotIndexBase;
            return hscSettings.HscInstructionInfos.FirstOrDefault(configuredHsc => configuredHsc.SlotID == physicalSlotIndex);
        }

        /// <summary>
        /// There are four cases. If the source has no entry for the slot, the working destination
        /// entry is forced to identification. If the destination lacks the motion HSC object,
        /// nothing happens. If the destination entry already has the same axis ID and mode, only
        /// identification mode's IO cleanup runs. Otherwise the destination slot axis is removed
        /// and re-added with the source mode, possibly remapped.
        /// </summary>
        private void ConstructDestHscMotionObj(ref ControllerConfiguration destConfig)
        {
            MotionHSCInfo sourceSpecificHscInfo = GetSpecificSlotHSCInfo(sourceControllerConfig);
            if (sourceSpecificHscInfo == null)
            {
                ForceIdentificationMode();
                return;
            }
            MotionHSCApplicationCIP destMotionHscAppObj = GetSpecificMotionHSCObj(destConfig);
            if (destMotionHscAppObj == null)
            {
                return;
            }
            MotionHSCInfo destSpecificHscInfo = GetSpecificSlotHSCInfo(destConfig);
            // ForceChangeMode may rewrite this through ref, and the rewritten mode is what
            // ForceDisableHscInstructionCounters then tests.
            eMotionHscMode currentHscMode = sourceSpecificHscInfo.MotionHSCApplicationMode;
            if ((destSpecificHscInfo != null) && (destSpecificHscInfo.MotionHSCAxisID == sourceSpecificHscInfo.MotionHSCAxisID) && (destSpecificHscInfo.MotionHSCApplicationMode == sourceSpecificHscInfo.MotionHSCApplicationMode))
            {
                DeleteIOConfigForIdentificationMode(currentHscMode);
                return;
            }
            destMotionHscAppObj.RemoveHscAxis(currentSlotIndex);
            ForceChangeMode(ref currentHscMode, destMotionHscAppObj);
            ForceDisableHscInstructionCounters(currentHscMode);
        }
        private bool IsSourceControllerSupportHscInstruction()
        {
            // For example, MajorRev 10 gives false and MajorRev 11 gives true.
            return sourceControllerConfig.TDBInfo.FWOSRevision.MajorRev >= HscInstructionSupportedMajorRev;
        }
        /// <summary>
        /// Disables counters A and B only when all three hold: the source firmware predates
        /// instruction support, the target supports instruction mode, and the final mode is not
        /// HSCCounting. It writes to the working configuration's instruction entry, and the Z
        /// counter is left unchanged.
        /// </summary>
        private void ForceDisableHscInstructionCounters(eMotionHscMode currentHscMode)
        {
            if (!IsSourceControllerSupportHscInstruction() && SuperTDB.Instance.IsHscInstructionModeSupported && currentHscMode != eMotionHscMode.HSCCounting)
            {
                HSCInstructionsCIP destHscInstructionInfo = ControllerChangeHelper.GetWorkingConfigObject(SuperTDBConstants.GUID_HSCInstructionCIP) as HSCInstructionsCIP;
                int physicalSlotIndex = currentSlotIndex + PhysicalSlotIndexBase;
                if (destHscInstructionInfo != null)
                {
                    HSCInstructionInfo destHscInstructionObj = destHscInstructionInfo.HscInstructionInfos.FirstOrDefault(x => x.SlotID == physicalSlotIndex);
                    if (destHscInstructionObj != null)
                    {
                        destHscInstructionObj.HscInstructionModeCounters[FilterAIndex].Mode = PPICDConstants.HscInstructionDisabledCounterMode;
                        destHscInstructionObj.HscInstructionModeCounters[FilterBIndex].Mode = PPICDConstants.HscInstructionDisabledCounterMode;
                    }
                }
            }
        }
        /// <summary>
        /// On a Micro820 target, any mode other than Identification becomes HSCCounting when
        /// instruction mode is supported, and Identification otherwise; FBMotion, for example,
        /// becomes HSCCounting on a supporting target. The axis is then added, and its UP module is
        /// dropped if the final mode is Identification.
        /// </summary>
        private void ForceChangeMode(ref eMotionHscMode currentHscMode, MotionHSCApplicationCIP destMotionHscAppObj)
        {
            if (IsMicro820Controller() && currentHscMode != eMotionHscMode.Identification)
            {
                currentHscMode = SuperTDB.Instance.IsHscInstructionModeSupported ? eMotionHscMode.HSCCounting : eMotionHscMode.Identification;
            }
            destMotionHscAppObj.AddHscAxis(currentSlotIndex, currentHscMode);
            DeleteIOConfigForIdentificationMode(currentHscMode);
        }

        /// <summary>
        /// Only identification mode removes the slot's UP module from the working IO config; other
        /// modes leave it in place.
        /// </summary>
        private void DeleteIOConfigForIdentificationMode(eMotionHscMode currentHSCMode)
        {
            if (currentHSCMode == eMotionHscMode.Identification)
            {
                IOConfig destIOConfigInfo = ControllerChangeHelper.GetWorkingConfigObject(SuperTDBConstants.GUID_IOConfig) as IOConfig;
                if (destIOConfigInfo == null)
                {
                    return;
                }
                destIOConfigInfo.DeleteUPModule(currentSlotIndex);
            }
        }
        private bool IsMicro820Controller()
        {
            return SuperTDB.IsMicro820Controller(ControllerChangeHelper.GetControllerCatalogID());
        }

        /// <summary>
        /// Returns an empty list when the source has no feedback axis for the slot or the
        /// destination lacks a feedback motion object. Pairing is adjusted first, so the axis
        /// object added below already carries the remapped or cleared PTO ID. An existing
        /// destination axis is replaced, and its variable is deleted before the variable for the
        /// source axis is created.
        /// </summary>
        private List<OutputMessage> ConstructDestFBMotionObj(ref ControllerConfiguration destConfig)
        {
            List<OutputMessage> outputMessages = new List<OutputMessage>();
            FBAxis sourceSpecificFBInfo = GetSpecificSlotFBAxis(sourceControllerConfig);
            if (sourceSpecificFBInfo == null)
            {
                return outputMessages;
            }
            CIPFBMotion destFBMotionInfo = GetSpecificFeedbackMotionObj(destConfig);
            if (destFBMotionInfo == null)
            {
                return outputMessages;
            }

            outputMessages.AddRange(InitializePairedValue(sourceSpecificFBInfo));
            FBAxis destSpecificFBInfo = GetSpecificSlotFBAxis(destConfig);
            if (destSpecificFBInfo == null)
            {
                destFBMotionInfo.AddFBAxis(sourceSpecificFBInfo);
                MotionConfigPresenter.Instance.CreateFeedbackAxisVariable(sourceSpecificFBInfo);
                return outputMessages;
            }
            destFBMotionInfo.RemoveFBAxis(destSpecificFBInfo);
            MotionConfigPresenter.Instance.DeleteFeedbackAxisVariable(destSpecificFBInfo);
            destFBMotionInfo.AddFBAxis(sourceSpecificFBInfo);
            MotionConfigPresenter.Instance.CreateFeedbackAxisVariable(sourceSpecificFBInfo);
            return outputMessages;
        }

        /// <summary>
        /// Skips the slot when the source has no instruction entry, the destination has no
        /// instruction object, or the source mode is Identification. On a Micro820 target the mode
        /// is remapped just as in ForceChangeMode.
        /// </summary>
        private void ConstructDestInstructionObj(ref ControllerConfiguration destConfig)
        {
            HSCInstructionInfo srcInstructionInfo = GetSpecificSlotHscInstructionInfo(sourceControllerConfig);
            if (srcInstructionInfo == null)
            {
                return;
            }
            eMotionHscMode currentHscMode = srcInstructionInfo.HSCApplicationMode;
            HSCInstructionsCIP destHscObj = GetSpecificHscInstructionsCipObj(destConfig);
            if (destHscObj == null)
            {
                return;
            }
            if (currentHscMode == eMotionHscMode.Identification)
            {
                return;
            }
            if (IsMicro820Controller())
            {
                currentHscMode = SuperTDB.Instance.IsHscInstructionModeSupported ? eMotionHscMode.HSCCounting : eMotionHscMode.Identification;
                // This must run before HSCApplicationMode is overwritten below, because its check
                // reads the motion HSC entry's mode, not this entry's mode.
                EnableHscInstructionModeCounters(srcInstructionInfo, currentHscMode);
            }
            // The source entry object is changed in place, and that same object is then added to
            // the destination, replacing any existing entry for the slot.
            srcInstructionInfo.HSCApplicationMode = currentHscMode;
            HSCInstructionInfo destHscInfo = GetSpecificSlotHscInstructionInfo(destConfig);
            if (destHscInfo == null)
            {
                destHscObj.AddHscAxis(srcInstructionInfo);
            }
            else
            {
                destHscObj.RemoveHscAxis(destHscInfo);
                destHscObj.AddHscAxis(srcInstructionInfo);
            }
        }

        /// <summary>
        /// Resets counters A and B to their defaults only when the new mode is HSCCounting and the
        /// source's motion HSC entry for the slot was FBMotion. If there is no such entry, nothing
        /// changes.
        /// </summary>
        private void EnableHscInstructionModeCounters(HSCInstructionInfo srcInstructionInfo, eMotionHscMode currentHscMode)
        {
            MotionHSCInfo sourceSpecificHscInfo = GetSpecificSlotHSCInfo(sourceControllerConfig);
            if (sourceSpecificHscInfo == null)
            {
                return;
            }
            if (currentHscMode == eMotionHscMode.HSCCounting && sourceSpecificHscInfo.MotionHSCApplicationMode == eMotionHscMode.FBMotion)
            {
                srcInstructionInfo.HscInstructionModeCounters[FilterAIndex].DefaultSet();
                srcInstructionInfo.HscInstructionModeCounters[FilterBIndex].DefaultSet();                   
            }
        }

        /// <summary>
        /// Unpaired axes pass through without messages. If the working target has no CIP motion
        /// object, pairing is cleared with a warning that the target lacks motion support. If the
        /// paired PTO axis cannot be mapped, pairing is cleared with a different warning. Otherwise
        /// IsPairedPTOAxisExist has already rewritten PairedPtoID to the destination's logical axis
        /// ID.
        /// </summary>
        private List<OutputMessage> InitializePairedValue(FBAxis originalFBAxisInfo)
        {
            List<OutputMessage> outputMessages = new List<OutputMessage>();
            if (!originalFBAxisInfo.PairingFlag)
            {
                return outputMessages;
            }
            CIPMotion targetCIPMotion = ControllerChangeHelper.GetWorkingConfigObject(SuperTDBConstants.GUID_CIPMotion) as CIPMotion;
            if (targetCIPMotion == null)
            {
                return HandleTargetNotSupportMotion(originalFBAxisInfo);                
            }
            if (!IsPairedPTOAxisExist(targetCIPMotion, originalFBAxisInfo))
            {
                return ResetPairedFlag(originalFBAxisInfo);
            }

            return outputMessages;
        }

        private List<OutputMessage> HandleTargetNotSupportMotion(FBAxis originalFBAxisInfo)
        {
            List<OutputMessage> outputMessages = new List<OutputMessage>();
            // Pairing is cleared by setting the flag to false and the PTO ID to 0.
            originalFBAxisInfo.PairingFlag = PairedFlagDefaultValue;
            originalFBAxisInfo.PairedPtoID = PairedPTODefaultValue;

            // The caption is formatted with the target catalog ID and the feedback axis name.
            outputMessages.Add(new OutputMessage(string.Format(PresentationAndUIRes.ControllerChangeTargetNotSupportMotionCaption, ControllerChangeHelper.GetControllerCatalogID(), originalFBAxisInfo.Name), MessageType.Warning));
            return outputMessages;
        }

        private List<OutputMessage> ResetPairedFlag(FBAxis originalFBAxisInfo)
        {
            List<OutputMessage> outputMessages = new List<OutputMessage>();
            originalFBAxisInfo.PairingFlag = PairedFlagDefaultValue;
            originalFBAxisInfo.PairedPtoID = PairedPTODefaultValue;

            // The caption is formatted with the feedback axis name only.
            outputMessages.Add(new OutputMessage(string.Format(PresentationAndUIRes.ControllerChangeAxisNumberSmallCaption, originalFBAxisInfo.Name), MessageType.Warning));
            return outputMessages;
        }
        /// <summary>
        /// Besides answering the question, a true result also overwrites PairedPtoID on the
        /// feedback axis with the destination logical axis ID. A false result leaves it unchanged.
        /// </summary>
        private bool IsPairedPTOAxisExist(CIPMotion targetCIPMotion, FBAxis originalFBAxisInfo)
        {
            CIPMotion sourceCIPMotion = (from obj in sourceControllerConfig.CIPObjects where obj.GetGuid() == SuperTDBConstants.GUID_CIPMotion select obj).FirstOrDefault() as CIPMotion;
            if (sourceCIPMotion == null)
            {
                return false;
            }

            var destLogicalAxisId = GetDestLogicalAxisId(sourceCIPMotion, targetCIPMotion, originalFBAxisInfo.PairedPtoID);
            if (!destLogicalAxisId.HasValue)
            {
                return false;
            }
            originalFBAxisInfo.PairedPtoID = destLogicalAxisId.Value;
            return true;
        }
        /// <summary>
        /// Finds the source axis with the given logical ID, then scans the destination axes in
        /// order for one with the same name, ignoring case, whose PTO ID matches or which is
        /// unassigned. For example, source axis "Axis1" with logical ID 2 and destination axis
        /// "AXIS1" with logical ID 5, unassigned, returns 5.
        /// </summary>
        private ushort? GetDestLogicalAxisId(CIPMotion srcCIPMotion, CIPMotion destCIPMotion, ushort srcLogicalAxisID)
        {
            var srcTargetAxis = srcCIPMotion.ConfiguredAxis.FirstOrDefault(srcMotionItem => srcMotionItem.LogicalAxisId == srcLogicalAxisID);
            if (srcTargetAxis == null)
            {
                return null;
            }
            foreach (CIPMotion.Axis destMotionItem in destCIPMotion.ConfiguredAxis)
            {
                if (string.Equals(srcTargetAxis.Name, destMotionItem.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // A same-named destination axis bound to a different PTO is skipped, and the
                    // scan continues.
                    if (srcTargetAxis.Pto.MotionPtoId == destMotionItem.Pto.MotionPtoId || destMotionItem.IsAxisUnAssigned)
                    {
                        return destMotionItem.LogicalAxisId;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Runs when the source has no HSC entry for the slot. If the working destination has an
        /// entry, its mode is set to Identification and its UP module is removed. If not, nothing
        /// changes.
        /// </summary>
        private void ForceIdentificationMode()
        {
            MotionHSCApplicationCIP destMotionHscAppObj = ControllerChangeHelper.GetWorkingConfigObject(SuperTDBConstants.GUID_MotionHSCApplicationCIP) as MotionHSCApplicationCIP;
            if (destMotionHscAppObj == null)
            {
                return;
            }
            int physicalSlotIndex = currentSlotIndex + PhysicalSlotIndexBase;
            MotionHSCInfo destSpecificHscInfo = destMotionHscAppObj.ConfiguredMotionHSC.FirstOrDefault(configuredHSC => configuredHSC.SlotID == physicalSlotIndex);
            if (destSpecificHscInfo == null)
            {
                return;
            }
            destSpecificHscInfo.MotionHSCApplicationMode = eMotionHscMode.Identification;
            DeleteIOConfigForIdentificationMode(eMotionHscMode.Identification);
        }

        private void ConvertIOConfig()
        {
            // Copies the source UP module for this slot into the working IO config. It returns
            // without change when the source has no such module or there is no working IO config.
            IOConfig sourceIOConfig = sourceControllerConfig.GetConfigObject(SuperTDBConstants.GUID_IOConfig) as IOConfig;
            IOObjectUP sourceIOObject = sourceIOConfig.FindModule(IOObjectStructureElement.eIOType.UP, currentSlotIndex) as IOObjectUP;
            if (sourceIOObject == null)
            {
                return;
            }
            IOConfig destIOConfig = ControllerChangeHelper.GetWorkingConfigObject(SuperTDBConstants.GUID_IOConfig) as IOConfig;
            if (destIOConfig == null)
            {
                return;
            }
            destIOConfig.AddUPModule(sourceIOObject);
        }

        /// <summary>
        /// Acts only when both source and destination have an entry for the slot, the source was
        /// FBMotion, the destination ended as HSCCounting, and the target is a Micro820. In that
        /// case it zeroes the UP module's filter settings.
        /// </summary>
        private void ResetIOConfig(ControllerConfiguration destConfiguration)
        {
            MotionHSCInfo sourceSpecificHscInfo = GetSpecificSlotHSCInfo(sourceControllerConfig);
            MotionHSCInfo destSpecificHscInfo = GetSpecificSlotHSCInfo(destConfiguration);
            if ((sourceSpecificHscInfo == null) || (destSpecificHscInfo == null))
            {
                return;
            }
            if (sourceSpecificHscInfo.MotionHSCApplicationMode == eMotionHscMode.FBMotion
                && destSpecificHscInfo.MotionHSCApplicationMode == eMotionHscMode.HSCCounting
                && IsMicro820Controller())
            {

                IOConfig destIOConfigInfo = ControllerChangeHelper.GetWorkingConfigObject(SuperTDBConstants.GUID_IOConfig) as IOConfig;
                if (destIOConfigInfo == null)
                {
                    return;
                }
                IOObjectUP destModel = destIOConfigInfo.FindModule(IOObjectStructureElement.eIOType.UP, currentSlotIndex) as IOObjectUP;
                if (destModel != null)
                {
                    // Data positions 0, 1 and 2 hold the filters for inputs A, B and Z, and all
                    // three are set to 0.
                    destModel.DataElement.Data[FilterAIndex] = DefaultFilterValue;
                    destModel.DataElement.Data[FilterBIndex] = DefaultFilterValue;
                    destModel.DataElement.Data[FilterZIndex] = DefaultFilterValue;
                }
            }
        }
    }
}
