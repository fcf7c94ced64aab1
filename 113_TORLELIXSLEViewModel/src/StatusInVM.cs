/*
 * Defines the Status In function block, which uses a status input terminal. It reports its input
 * configuration with muting blocks expanded. Each input's configured id is listed in pin order.
 * When that id names a muting SMF, the ids of that block's further parts follow it directly, so
 * the array can be longer than InputPinCount. Assigning the configuration passes the value
 * straight to the base.
 */
namespace TORLELIX.SLE.ViewModel
{
    using System;
    using System.Collections.Generic;
    using Interfaces;
    using TORLELIX.ModelInterface.Common;
    using System.Linq;
    public class StatusInVM : SMFFunctionBlockVmV10
    {
        public StatusInVM(ToolboxItemData data, int instanceId, VMBase parent)
            : base(data, instanceId, parent)
        {

        }

        public override InputTerminalVM CreateInputTerminal()
        {
            return new SMFSOFStatusInputTerminalVM(this.EditorVM);
        }

        /// <summary>
        /// InputsConfigs needed special output for muting function block
        /// </summary>
        public override Nullable<byte>[] InputsConfigs
        {
            get
            {
                List<Nullable<byte>> inputIds = new List<Nullable<byte>>();

                //Add those non-muting and normal muting connections
                for (int inputIdx = 0; inputIdx < InputPinCount; inputIdx++)
                {
                    InputPinVM inputVm = InputPinVMs[inputIdx];
                    Nullable<byte> configure = GetConfiguredInput(inputVm);
                    inputIds.Add(configure);

                    //Should add one more if the connected smf is a muting function block
                    if (configure >= StatusInSMFParams.SmfInputTerminalOffset
                        && configure < StatusInSMFParams.SofInputTerminalOffset)
                    {
                        // Expansion needs the editor as parent; any other parent throws here.
                        SafetyEditorVM editorVm = VMParent as SafetyEditorVM;
                        if (editorVm == null)
                        {
                            throw new GsrException(this.GetType().Name, "The parent of StatusInVM is not SLEVM");
                        }

                        List<FunctionBlockVM> mutingsVmList = editorVm.FindMutingList();

                        foreach (FunctionBlockVM item in mutingsVmList)
                        {
                             // Only the first muting block whose instance id matches is used,
                             // because of the break below.
                             if (item.InstanceID == configure)
                            {
                                MuteFunctionBlockVM muteVm = item as MuteFunctionBlockVM;
                                if (muteVm == null)
                                {
                                    throw new GsrException(this.GetType().Name, string.Format("InstanceID:{0} is not a muting function block", item.InstanceID));
                                }
                                List<SMFParams> paramsList = muteVm.MutingConfigVm.GetConfigurationData();
                                // Index 0 is the part already added. For example, configure 5 with
                                // three parameter sets appends 6 and 7, giving 5, 6, 7 in the
                                // array.
                                for (Byte outputIdx = 1; outputIdx < paramsList.Count; outputIdx++)
                                {
                                    inputIds.Add((Byte)(configure.Value + outputIdx));
                                }                               
                                break;
                            }
                        }
                    }
                }

                return inputIds.ToArray();
            }

            set
            {
                base.InputsConfigs = value;
            }
        }
    }
}
