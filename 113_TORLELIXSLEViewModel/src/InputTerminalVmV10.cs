/*
 * Chooses terminal items for input terminals, letting an SMF block reuse an item already assigned
 * elsewhere under lock-control rules. SelectFirstAvailableItem first marks reusable items
 * available, then selects the first available item in the ordered list, then recomputes every
 * item's availability from its assignment count. The three steps must run in that order: without
 * the restore step, items marked reusable would stay available for other terminals. Lists of
 * assigned terminals and blocks come from the editor's full terminal list.
 */
using System.Linq;
using System.Collections.Generic;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    public class InputTerminalVmV10 : InputTerminalVM
    {
        public InputTerminalVmV10(VMBase parent)
            : base(parent)
        {
        }

        public override void SelectFirstAvailableItem()
        {
            // Runs before the scan so that reusable items count as available for this one
            // selection.
            UpdateItemAvailableStateForReuse();

            foreach (TerminalItemVM item in GetOrderedTerminalListForSelection())
            {
                if (item.Available)
                {
                    // If no item is available, SelectedItem is left unchanged.
                    SelectedItem = item;
                    break;
                }
            }

            RestoreItemAvailableStateForReuse();
        }

        public override void UpdateItemAvailableStateForReuse()
        {
            // Only terminals connected to an SMF block get reuse treatment; for others no
            // availability is changed.
            SMFFunctionBlockVM smfFbVm = ConnectedFBVM as SMFFunctionBlockVM;
            if (null == smfFbVm)
            {
                return;
            }

            foreach (TerminalItemVM item in GetOrderedTerminalListForSelection())
            {
                if (!item.Available)
                {
                    List<FunctionBlockVM> lfVmList = GetAssignedFbs(item);

                    // If this SMF block is not lock-control, a used item becomes reusable only
                    // when every block already assigned to it is lock-control. An embedded item
                    // must also be unconfigured or match this terminal's configured embedded type.
                    if (!ConstDefines.IsLockControl(smfFbVm.Type))
                    {
                        EmbeddedTerminalItemVM embeddedTerminalItemVM = item as EmbeddedTerminalItemVM;
                        if (embeddedTerminalItemVM == null || embeddedTerminalItemVM.ConfiguredType == ConfiguredEmbeddedType ||
                            embeddedTerminalItemVM.ConfiguredType == EmbededTerminalType.NotConfigured)
                        {
                            bool found =
                                lfVmList.Exists(
                                    lf => !(ConstDefines.IsLockControl(lf.Type)));
                        if (!found)
                        {
                            item.Available = true;
                                Logger.DebugFormat("Terminal {0} Available Changed to {1}", item.DisplayText, item.Available);
                            }
                        }
                    }
                    else if (!lfVmList.Contains(smfFbVm))
                    {
                        EmbeddedTerminalItemVM embeddedTerminalItemVM = item as EmbeddedTerminalItemVM;
                        if (embeddedTerminalItemVM == null || embeddedTerminalItemVM.ConfiguredType == ConfiguredEmbeddedType ||
                            embeddedTerminalItemVM.ConfiguredType == EmbededTerminalType.NotConfigured)

                        {
                            bool found = false;
                            List<TerminalVMBase> tVmList = GetAssignedTerminals(item);
                            foreach (TerminalVMBase tm in tVmList)
                            {
                                // A terminal with this terminal's own Index is ignored. Any other
                                // terminal holding the item for a lock-control block keeps the
                                // item unavailable.
                                if (ConstDefines.IsLockControl(tm.ConnectedFBVM.Type) && tm.Index != Index)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                item.Available = true;
                                Logger.DebugFormat("Terminal {0} Available Changed to {1}", item.DisplayText, item.Available);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Availability is recomputed purely from AssignedCount (available only when zero), which
        /// undoes any change made by UpdateItemAvailableStateForReuse. A log line is written only
        /// for items whose state actually changed.
        /// </summary>
        public override void RestoreItemAvailableStateForReuse()
        {
            foreach (TerminalItemVM item in GetOrderedTerminalListForSelection())
            {
                bool originalAvail = item.Available;
                if (item.AssignedCount > 0)
                {
                    item.Available = false;
                }
                else
                {
                    item.Available = true;
                }
                if (originalAvail != item.Available)
                {
                    Logger.DebugFormat("Terminal {0} Available Changed to {1}", item.DisplayText, item.Available);
                }
            }
        }

        /// <summary>
        /// Returns every terminal in the editor whose selected item is the given item; the list may
        /// be empty.
        /// </summary>
        private List<TerminalVMBase> GetAssignedTerminals(TerminalItemVM input)
        {
            return EditorVM.TerminalVMList.FindAll(t => t.SelectedItem == input);
        }

        /// <summary>
        /// Adds one entry per assigned terminal, so the same block can appear more than once.
        /// </summary>
        private List<FunctionBlockVM> GetAssignedFbs(TerminalItemVM input)
        {
            List<FunctionBlockVM> fbvms = new List<FunctionBlockVM>();
            List<TerminalVMBase> tms = GetAssignedTerminals(input);
            foreach (TerminalVMBase tm in tms)
            {
                fbvms.Add(tm.ConnectedFBVM);
            }
            return fbvms;
        }
    }
}
