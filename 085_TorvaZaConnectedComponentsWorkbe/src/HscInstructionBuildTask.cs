/*
 * Checks the counter settings of HSC instruction mode and turns each out-of-range value into a
 * build error. When the device does not support this mode, or the HSC instruction object is absent
 * from the device info, Execute returns null instead of a list. Otherwise it visits every counter
 * of every instruction info and applies three independent range checks: number of pulses, time
 * period and pulses per user unit. All three errors share one category and one node path, so a
 * single counter can produce up to three entries. An empty list means every counter passed.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface.ViewModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    /// <summary>
    /// The MEF export as ICCWBuildTask is what lets a composition container that imports build
    /// tasks discover this class.
    /// </summary>
    [Export(typeof(ICCWBuildTask))]
    public class HscInstructionBuildTask : Micro800BuildTask
    {
        public override List<Micro800BuildError> Execute()
        {
            // Unsupported devices skip validation entirely and return null, which differs from the
            // empty list returned when validation passes.
            if (!SuperTDB.Instance.IsHscInstructionModeSupported)
            {
                return null;
            }

            // The HSC instruction object is fetched by its GUID from the DeviceInfo singleton, and
            // a missing object also yields null.
            HSCInstructionsCIP hscInstructionsCip =
                DeviceInfo.Instance.FindObject<HSCInstructionsCIP>(SuperTDBConstants.GUID_HSCInstructionCIP);
            if (hscInstructionsCip == null)
            {
                return null;
            }

            var buildErrors = new List<Micro800BuildError>();
            foreach (var hscInstructionInfo in hscInstructionsCip.HscInstructionInfos)
            {
                foreach (var hscInstructionModeCounter in hscInstructionInfo.HscInstructionModeCounters)
                    {
                    // The message prefix is built once per counter by formatting the slot id
                    // followed by a space. Later it is concatenated with the out-of-range message
                    // and a period, and that whole string becomes the format string for a second
                    // string.Format. There the arguments are the counter Id, the field label, the
                    // low limit and the upper limit. For slot 2 the first step inserts "2 ".
                    var hscBuildErrorListMessage = string.Format(DataAndMetadataRes.HSCBuildErrorListMessage, hscInstructionInfo.SlotID + " ");
                        // Whether the limits are inclusive is decided by HSCValidator. The node
                        // path uses SlotID - 1, so slot 1 maps to index 0 in the counter
                        // presenter.
                        if (!HSCValidator.ValidateDataRange(PPICDConstants.HscNumberOfPulseLowLimit, PPICDConstants.HscNumberOfPulseUpperLimit, hscInstructionModeCounter.NumberOfPulse))
                        {
                            buildErrors.Add(
                                new FeaturePageBuildError
                                    {
                                        Type = CCWBuildErrorType.Error,
                                        FeatureCategory = SuperTDBConstants.CAT_HscInstructionCounters,
                                        Description = string.Format(hscBuildErrorListMessage +
                                                                    DataAndMetadataRes.HscInstructionRateOutOfRangeMessage +
                                                                    ".", hscInstructionModeCounter.Id,
                                                                    DataAndMetadataRes.HscNumberOfPulse,
                                                                    PPICDConstants.HscNumberOfPulseLowLimit,
                                                                    PPICDConstants.HscNumberOfPulseUpperLimit),
                                        ErrorPath =
                                            HscInstructionsCounterPresenter.Instance.GetCounterNodePath(
                                                hscInstructionInfo.SlotID - 1, hscInstructionModeCounter.Id)
                                    });
                        }
                        // This check is independent of the pulse check, so a counter failing both
                        // gets two entries with the same path.
                        if (!HSCValidator.ValidateDataRange(PPICDConstants.HscTimePeriodLowLimit, PPICDConstants.HscTimePeriodUpperLimit, hscInstructionModeCounter.TimePeriod))
                        {
                            buildErrors.Add(
                                new FeaturePageBuildError
                                    {
                                        Type = CCWBuildErrorType.Error,
                                        FeatureCategory = SuperTDBConstants.CAT_HscInstructionCounters,
                                        Description = string.Format(hscBuildErrorListMessage +
                                                                    DataAndMetadataRes.HscInstructionRateOutOfRangeMessage +
                                                                    ".", hscInstructionModeCounter.Id,
                                                                    DataAndMetadataRes.HscTimePeriod,
                                                                    PPICDConstants.HscTimePeriodLowLimit,
                                                                    PPICDConstants.HscTimePeriodUpperLimit),
                                        ErrorPath =
                                            HscInstructionsCounterPresenter.Instance.GetCounterNodePath(
                                                hscInstructionInfo.SlotID - 1, hscInstructionModeCounter.Id)
                                    });
                        }
                        // This is the third independent check, and it uses the same message
                        // pattern with the pulses-per-user-unit label and limits.
                        if (!HSCValidator.ValidateDataRange(PPICDConstants.HscPulsePerUserUnitLowLimit, PPICDConstants.HscPulsePerUserUnitUpperLimit, hscInstructionModeCounter.PulsePerUserUnit))
                        {
                            buildErrors.Add(
                                new FeaturePageBuildError
                                    {
                                        Type = CCWBuildErrorType.Error,
                                        FeatureCategory = SuperTDBConstants.CAT_HscInstructionCounters,
                                        Description = string.Format(hscBuildErrorListMessage +
                                                                    DataAndMetadataRes.HscInstructionRateOutOfRangeMessage +
                                                                    ".", hscInstructionModeCounter.Id,
                                                                    DataAndMetadataRes.HscPulsePerUserUnit,
                                                                    PPICDConstants.HscPulsePerUserUnitLowLimit,
                                                                    PPICDConstants.HscPulsePerUserUnitUpperLimit),
                                        ErrorPath =
                                            HscInstructionsCounterPresenter.Instance.GetCounterNodePath(
                                                hscInstructionInfo.SlotID - 1, hscInstructionModeCounter.Id)
                                    });
                        }            
                    }
            }
            // Here the list is never null, but it is empty when all counters are within range.
            return buildErrors;
        }
    }
}
