/*
 * Keeps the I/O terminal list in step with SMF function blocks, giving each one an SMF status
 * input terminal numbered by the block's instance id. When a block is added, the base handling
 * runs first. A status terminal is then added only if none with that number exists, and the list
 * is refreshed even when nothing was added. When a block is deleted, the matching terminal is
 * removed and the list is refreshed only if one was found. AddSmfInstanceToTerminalList builds the
 * first entries by scanning the configuration's SMF slots.
 */
using System;
using System.Collections.Generic;
using TORLELIX.Logger;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    public class IOListVmV10 : IOListVM
    {
        public IOListVmV10(SafetyEditorVM parent) : base(parent)
        {
        }

        protected override void SafetyEditorVm_FunctionBlockAdded(object sender, FunctionBlockEventArgs args)
        {
            base.SafetyEditorVm_FunctionBlockAdded(sender, args);
            // Only blocks in the SMF lane get status terminals; the base handler has already run
            // for every lane.
            if (args.Lane == SafetyFunctionLane.SMF)
            {
                // This lookup by source and number keeps duplicates out, for example when a block
                // with instance 3 is added again while status terminal 3 already exists.
                TerminalItemVM terminal = TerminalItemList.Find(t => t.Source == IOSource.SMFStatus && t.Number == args.InstanceId);
                if (null == terminal)
                {
                    TerminalItemList.Add(new SMFStatusTerminalItemVM(this)
                    {
                        Number = (byte) args.InstanceId,
                        Source = IOSource.SMFStatus,
                        Type = IOPinType.Input
                    });                    
                }
                RefreshList();
            }
        }

        protected override void SafetyEditorVm_FunctionBlockDeleted(object sender, FunctionBlockEventArgs args)
        {
            base.SafetyEditorVm_FunctionBlockDeleted(sender, args);
            if (args.Lane == SafetyFunctionLane.SMF)
            {
                // The terminal is matched by the same source and number rule used when adding, so
                // only the status terminal of the deleted instance is removed.
                TerminalItemVM terminal = TerminalItemList.Find(t => t.Source == IOSource.SMFStatus && t.Number == args.InstanceId);
                if (null != terminal)
                {
                    TerminalItemList.Remove(terminal);
                    RefreshList();
                }
            }
        }

        protected override void AddSmfInstanceToTerminalList()
        {
            // With no active model, nothing is added and the list is left unchanged.
            if (null != ActiveSleModel)
            {
                IApplicationConfigPart1 part1 = ActiveSleModel.AppConfigPart1;
                // Scans SMF slots 0 through 23; a slot with no params or with the not-used type
                // produces no terminal.
                for (byte i = 0; i < 24; ++i)
                {
                    SMFParams param = part1.GetSMFParams(i);
                    if (param != null)
                    {
                        byte type = param.Type;
                        if (type != (byte) ConstDefines.NotUsedTypeId)
                        {
                            TerminalItemList.Add(new SMFStatusTerminalItemVM(this)
                            {
                                Number = i,
                                Source = IOSource.SMFStatus,
                                Type = IOPinType.Input
                            });

                            // For a light curtain type, or the LcForMuteForFw9 type, the next two
                            // slots are skipped. Together with the loop's ++i, a light curtain in
                            // slot 4 adds terminal 4, and slot 7 is the next one examined.
                            if (type == (byte) ConstDefines.LightCurtainTypeId || type == (byte) ConstDefines.LcForMuteForFw9)
                            {
                                i += 2;
                            }
                        }
                    }
                }
            }
        }

    

    }
}
