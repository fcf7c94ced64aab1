/*
 * Rebuilds a destination controller's interrupt configuration during a controller change and
 * reports what was lost. Convert creates a fresh set of interrupt objects from the current
 * Micro800 resource, removes entries the destination cannot hold, compares the source's groups and
 * types with what is left, and commits the result to the resource. Messages collect in the
 * inherited outputMsgs list, which Convert clears first, so each call returns only its own
 * messages.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;

using ZalveLia.Acf.Control;

using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using CCWMessage = TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.OutputMessage;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;

using Micro800InterruptData = TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.Micro800InterruptData;
using SELDALOR.Micro800.Globalization;
using SELDALOR.Micro800;
using SELDALOR.CCWShellUtilities;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    public class InterruptConverter : FeatureConverterBase
    {
        public InterruptConverter() : base()
        {
        }

        public override List<CCWMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            // The returned reference is this same list, so a caller that keeps it will see it
            // emptied by the next Convert call.
            outputMsgs.Clear();

            IAcfResource acfResource = Micro800Utility.GetMicro800Resource();
            // The destination config is replaced by objects read from the resource rather than
            // copied from srcConfig; srcConfig is only read when building the warnings below.
            destConfig.InterruptConfig = new UserInterruptObjects(acfResource);

            DoValidation(destConfig.InterruptConfig);
            // This must run after DoValidation, so that entries removed there count as missing and
            // raise a downgrade warning.
            GenerateWarningMessage(srcConfig.InterruptConfig, destConfig.InterruptConfig);

            // Commit comes last, so the pruned list is what gets written back to the resource.
            destConfig.InterruptConfig.Commit(acfResource);

            return outputMsgs;
        }

        /// <summary>
        /// Validation: removes interrupts whose type, POU or input selection is not valid.
        /// </summary>
        /// <param name="data"></param>
        private void DoValidation(UserInterruptObjects data)
        {
            List<Micro800InterruptData.InterruptEntry> deleteList = new List<Micro800InterruptData.InterruptEntry>();
            foreach (var entry in data.InterruptList)
            {
                bool hasInterruptType = data.InterruptTypes.Exists(t => t.Number == entry.InterruptInstance);
                bool hasPou = data.PouList.Exists(p => p.PouNumber == entry.PouNumber);
                // Because || short-circuits, GetInterruptType and the input-selection check run
                // only when both the interrupt type and the POU exist.
                if (!(hasInterruptType && hasPou) ||
                    !IsInputSelectionValid(entry, data.GetInterruptType(entry)))
                {
                    deleteList.Add(entry);
                }
            }

            // Removal is deferred to a second loop because the list must not change while the
            // foreach above is enumerating it.
            foreach (var entry in deleteList)
            {
                data.InterruptList.Remove(entry);
            }
        }

        private void GenerateWarningMessage(UserInterruptObjects srcData, UserInterruptObjects destData)
        {
            System.Collections.Generic.IList<string> destInterruptGroup = destData.InterruptGroups as System.Collections.Generic.IList<string>;
            foreach (var interruptGroup in srcData.InterruptGroups)
            {
                // When a whole group is absent on the destination, one Information message is
                // raised for the group and its individual types are not reported.
                if (!destInterruptGroup.Contains(interruptGroup))
                {
                    outputMsgs.Add(new CCWMessage(string.Format(PresentationAndUIRes.ControllerChangeWarningInterruptTypeSmaller, interruptGroup),
                                                            MessageType.Information));
                }
                else
                {
                    // check the common interrupt type.
                    // if more interrupt type for 830/850, there is no such interrupt type found in 830/850,
                    // a waring message apprear.
                    var srcEntryList = srcData.GetSpecificTypeEntryList(interruptGroup);
                    foreach (var interruptData in srcEntryList)
                    {
                        // Matching is by InterruptType alone, searched across the whole
                        // destination list rather than within the same group.
                        var destEntry = destData.InterruptList.Find(x => x.InterruptType.Equals(interruptData.InterruptType));
                        if (destEntry == null)
                        {
                            outputMsgs.Add(new CCWMessage(string.Format(PresentationAndUIRes.ControllerChangeInterruptTypeDowngradeWarning,  interruptGroup, interruptData.InterruptType),
                                                                    MessageType.Warning));
                        }
                    }
                }
            }
        }

        // different interrupt type for 830 series and 840 seroes.
        // but they have the same field name,so does their order,use the field name to find the valid index of Input Selection
        // if the input selection is not valid, should delete this interrupt.
        private bool IsInputSelectionValid(Micro800InterruptData.InterruptEntry entry, Micro800InterruptData.InterruptType interruptType)
        {
            // Position of the field named "IS" in the type's field list; the same position picks
            // the input selection out of the comma-separated entry.Value.
            int index = 0;
            foreach (var field in interruptType.Fields)
            {
                if (field.Name == "IS")
                {
                    break;
                }
                index++;
            }

            // fields list don't include the index of input selection
            if (index >= interruptType.Fields.Count)
            {
                // When no field is named "IS", index ends equal to Fields.Count and the entry is
                // kept.
                return true;
            }
            
            var valueList = entry.Value.Split(',');
            if (index >= valueList.Length)
            {
                // A value string with too few parts is treated as valid, not as an error.
                return true;
            }

            int numEII = SuperTDB.Instance.NumEII;
            int inputSel = 0;
            // Valid selections lie in 0 to NumEII - 1. Example: Fields [A, IS, B] gives index 1,
            // and Value "3,2,0" yields "2", which is kept when NumEII is 4; a part of "5", "-1" or
            // a non-number returns false and the entry is removed.
            if (!int.TryParse(valueList[index], out inputSel) ||
                inputSel < 0 ||
                inputSel >= numEII)
            {
                return false;
            }

            return true;
        }
    }
}
