/*
 * Moves a resource's I/O device instances, their OEM parameter values and its interrupts onto a
 * new target by matching each old definition against the new target's definitions field by field.
 * The target-change methods take a conflicts list. When the list is null they change the model and
 * print removal warnings to the output window. When a list is given they change nothing and only
 * collect the warning texts, so the same pass can preview a change and later apply it.
 * UpdateInterrupts keeps the Interrupts and Variables collections in step with
 * GetInitialInterrupts. RemoveDuplicatePouInterrupt reacts to POU list changes by pruning
 * interrupt link rows in the ProjectStructure data set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Authoring;

using ZalveLia.ObviFen.Control.Iec61499;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.TypeConverters;
using ZalveLia.ObviFen.DeviceManagement;
using static ZalveLia.ObviFen.ProjectStructure;
using ZalveLia.ObviFen.Core.Authoring;

namespace ZalveLia.ObviFen.Control.Iec61131 {

    /// <summary> Describes a resource (target) in ObviFen.
    /// </summary>
    /// <remarks>
    /// This object corresponds to a target in the solution tree.
    /// </remarks>
    public partial class Isa5Resource : AcfResource, IIsa5Resource {

        /// <summary>
        /// Entry point for device instances. It walks a snapshot copy, because applying a change
        /// can remove instances (a whole compound together with its children) while the loop is
        /// still running.
        /// </summary>
        internal void UpdateIoDeviceReferenceOfInstances(IIsa5Target newTarget, List<string> conflicts) {
            //update ioDevice in instances
            foreach (var item in IoDeviceInstances.ToList()) {
                // An instance removed earlier in this loop, for example as the child of a removed
                // compound, is skipped rather than processed again.
                if (IoDeviceInstances.Contains(item)) {
                    UpdateIoDeviceReferenceOfInstance(newTarget, item, conflicts);
                }
            }
        }

        private void UpdateIoDeviceReferenceOfInstance(IIsa5Target newTarget, IIsa5IODeviceInstance ioDeviceInstance, List<string> conflicts) {
            if (newTarget == null) {
                throw new ArgumentNullException("newTarget");
            }
            if (ioDeviceInstance == null) {
                throw new ArgumentNullException("ioDeviceInstance");
            }

            var oldIoDevice = ioDeviceInstance.IODevice;
            // The device counts as the same on the new target only if package, driver, name,
            // direction, data type and the simple/compound kind all match. Channel limits and OEM
            // parameters may differ and are reconciled below.
            var newIoDevice = newTarget.IODevices.FirstOrDefault(d =>
                d.PackageName == oldIoDevice.PackageName && d.DriverName == oldIoDevice.DriverName && d.Name == oldIoDevice.Name &&
                d.Direction == oldIoDevice.Direction && d.DataType == oldIoDevice.DataType && d.IsSimple == oldIoDevice.IsSimple);
            if (newIoDevice != null) {
                // ioDevice found on new target
                if (conflicts == null) {
                    //update ioDevice
                    ioDeviceInstance.IODevice = newIoDevice;
                }
                // Index 0 holds the minimum channel count and index 1 the maximum, for the old and
                // the new device.
                var oldChannels = new int[] { oldIoDevice.NbMinChannel, oldIoDevice.NbMaxChannel };
                var newChannels = new int[] { newIoDevice.NbMinChannel, newIoDevice.NbMaxChannel };
                // This raises the channel count only when the minimum actually changed and the
                // instance is below it. For example, old minimum 2, new minimum 4 and 3 channels
                // gives 4 channels. This case never produces a conflict message.
                if (oldChannels[0] != newChannels[0] && ioDeviceInstance.NbOfChannels < newChannels[0] && conflicts == null) {
                    //update channels if nb of channel is less than new device's nbMinChannel
                    ChangeNumberOfChannelsOfIoDeviceInstance(ioDeviceInstance, newChannels[0]);
                }
                // This lowers the channel count when the maximum changed and the instance exceeds
                // it. For example, old maximum 16, new maximum 8 and 12 channels gives 8 channels,
                // or a warning that symbols will be removed.
                if (oldChannels[1] != newChannels[1] && ioDeviceInstance.NbOfChannels > newChannels[1]) {
                    if (conflicts == null) {
                        //update channels if nb of channel is greater than new device's nbMaxChannel
                        ChangeNumberOfChannelsOfIoDeviceInstance(ioDeviceInstance, newChannels[1]);
                    } else {
                        conflicts.Add(string.Format(ZalveLia.ObviFen.Globalization.Control.WarningIoSymbolWillBeRemoved, ioDeviceInstance.IODevice.Name));
                    }
                }
                //update OEM parameter values
                UpdateOemParameterValueOfInstanceOfIoDevice(ioDeviceInstance, newIoDevice, conflicts);
                //update ioDevice in compoundDev instances
                if (!newIoDevice.IsSimple) {
                    // A compound device carries its simple child instances, so each child is
                    // matched against the new target in turn, with the same conflicts mode.
                    foreach (var compoundDevInstNode in ioDeviceInstance.SimpleIoDeviceInstanceReferences) {
                        UpdateIoDeviceReferenceOfInstance(newTarget, compoundDevInstNode.SimpleIoDeviceInstance, conflicts);
                    }
                }
            } else {
                // io device not found
                var compoundDevInstances = IoDeviceInstances.Where(i => !i.IODevice.IsSimple);
                // When the missing device is a child of a compound instance, the whole compound
                // and its children are removed or reported instead of just the child.
                foreach (var compoundDevInstNode in compoundDevInstances) {
                    var children = compoundDevInstNode.SimpleIoDeviceInstanceReferences.Select(i => i.SimpleIoDeviceInstance);
                    if (children.Contains(ioDeviceInstance)) {
                        //remove subIoDevice from compoundInst
                        string msg;
                        if (conflicts == null) {
                            msg = string.Format(ZalveLia.ObviFen.Globalization.Control.WarningInstanceOfIoDeviceRemoved, compoundDevInstNode.IODevice.Name, compoundDevInstNode.Index, newTarget.Name);
                            RemoveIoDeviceInstanceAndChildren(compoundDevInstNode);
                            ZalveLia.Acf.AcfOutputUtility.OutputService.PrintToOutputWindow(msg, true);
                        } else {
                            conflicts.Add(string.Format(ZalveLia.ObviFen.Globalization.Control.WarningInstanceOfIoDeviceWillBeRemoved, compoundDevInstNode.IODevice.Name, compoundDevInstNode.Index, newTarget.Name));
                        }
                        // The child is already gone with its compound, or already reported, so the
                        // standalone removal below must not run as well.
                        return;
                    }
                }
                //remove ioDevice
                if (conflicts == null) {
                    // The message is built before the removal, while the instance still has its
                    // device and index to report.
                    var msg = string.Format(ZalveLia.ObviFen.Globalization.Control.WarningInstanceOfIoDeviceRemoved, ioDeviceInstance.IODevice.Name, ioDeviceInstance.Index, newTarget.Name);
                    RemoveIoDeviceInstanceAndChildren(ioDeviceInstance);
                    ZalveLia.Acf.AcfOutputUtility.OutputService.PrintToOutputWindow(msg, true);
                } else {
                    conflicts.Add(string.Format(ZalveLia.ObviFen.Globalization.Control.WarningInstanceOfIoDeviceWillBeRemoved, ioDeviceInstance.IODevice.Name, ioDeviceInstance.Index, newTarget.Name));
                }
            }
        }

        private void UpdateOemParameterValueOfInstanceOfIoDevice(IIsa5IODeviceInstance ioDeviceInstance, IIsa5IODevice newIoDevice, List<string> conflicts) {
            // Missing values are gathered first and removed only after the loop, so
            // OemParameterValues is not changed while it is being enumerated.
            var oemParameterNotFound = new List<IIsa5OemParameterValue>(ioDeviceInstance.OemParameterValues.Count);
            foreach (var oemParameterValue in ioDeviceInstance.OemParameterValues) {
                var oldOemParameter = oemParameterValue.OemParameter;
                // OEM parameters are matched by name and format only. A value whose parameter has
                // no match on the new device is dropped or reported.
                var newOemParameter = newIoDevice.OemParameters.FirstOrDefault(p => p.Name == oldOemParameter.Name && p.Format == oldOemParameter.Format);
                if (newOemParameter != null) {
                    if (conflicts == null) {
                        oemParameterValue.OemParameter = newOemParameter;
                    }
                } else {
                    oemParameterNotFound.Add(oemParameterValue);
                }
            }
            foreach (var oemParameterValue in oemParameterNotFound) {
                string msg;
                if (conflicts == null) {
                    msg = string.Format(ZalveLia.ObviFen.Globalization.Control.WarningOemParameterRemoved, oemParameterValue.OemParameter.Name);
                    ioDeviceInstance.OemParameterValues.Remove(oemParameterValue);
                    ZalveLia.Acf.AcfOutputUtility.OutputService.PrintToOutputWindow(msg, true);
                } else {
                    conflicts.Add(string.Format(ZalveLia.ObviFen.Globalization.Control.WarningOemParameterWillBeRemoved, oemParameterValue.OemParameter.Name));
                }
            }
            // This runs only when applying changes, after the stale values are removed, so the
            // instance gains values for parameters that exist only on the new device.
            if (conflicts == null) {
                //for oem parameters added to the new device, create new oemParameterValue on instance
                ioDeviceInstance.CreateAllOemParameters();
            }
        }

        /// <summary>
        /// Reconciles the current interrupts with the initial set: entries missing from that set
        /// are removed from both Interrupts and Variables, and new entries are added to both.
        /// </summary>
        private void UpdateInterrupts() {
            IEnumerable<IAcfVariable> initialInterrupts = GetInitialInterrupts();
            // The loop runs backwards so that RemoveAt(i) does not shift the entries still to be
            // visited.
            for (int i = Interrupts.Count - 1; i >= 0; i--) {
                var interrupt = Interrupts[i];
                // Local resource interrupts are compared through their proxy form. The proxy is
                // also what gets removed from Variables.
                if (interrupt is Isa5ResourceInterrupt) {
                    // get proxies for remote references
                    interrupt = ((Isa5ResourceInterrupt)interrupt).GetProxy();
                }
                var matchingInterrupt = initialInterrupts.FirstOrDefault(initialInterrupt => initialInterrupt.Equals(interrupt));
                if (matchingInterrupt == null) {
                    // interrupt is no longer there, remove it
                    Variables.Remove(interrupt);
                    Interrupts.RemoveAt(i);
                }
            }
            // Presence is tested against Variables, so an interrupt is added to both lists only
            // when Variables lacks it.
            foreach (var interruptToAdd in initialInterrupts) {
                if (!Variables.Contains(interruptToAdd)) {
                    // interrupt has to be added
                    Interrupts.Add(interruptToAdd);
                    Variables.Add(interruptToAdd);
                }
            }
        }

        /// <summary>
        /// List-change handler for the resource's POU collection. The sender must be that
        /// collection, otherwise an ArgumentException is thrown. e.NewIndex locates the affected
        /// POU.
        /// </summary>
        private void RemoveDuplicatePouInterrupt(object sender, ListChangedEventArgs e) {
            IAcfCollection<IAcfPou> pouCol = sender as IAcfCollection<IAcfPou>;
            if (pouCol == null) {
                throw new ArgumentException("Argument not of appropriate type", "sender");
            }
            Isa5Pou pou = pouCol[e.NewIndex] as Isa5Pou;

            if (pou != null && pou.IsInterrupt) {
                Isa5Configuration configuration = Parent as Isa5Configuration;
                ZalveLia.ObviFen.ProjectStructure cfDB = this.GetDatabase();

                // Collects the rows of this resource's POUs, leaving out rows marked deleted.
                EnumerableRowCollection<POUsRow> pouRowEnumCol = cfDB.POUs.Where(PouRow => (PouRow.RowState != DataRowState.Deleted) && (PouRow.ResourcesRow == GetRow()));

                // Keeps only the non-deleted interrupt-instance rows whose referenced program is
                // one of this resource's POUs. The query is deferred and is re-evaluated by each
                // call below.
                var instanceOfInterru = cfDB.Instance_of_Interrupt.Where(InstanceInterruptRow => (InstanceInterruptRow.RowState != DataRowState.Deleted)).Join(pouRowEnumCol, InstanceInterruptRow => InstanceInterruptRow.RefProg, PouRow => PouRow.RefPOUs, (InstanceInterruptRow, PouRow) => InstanceInterruptRow);
                var instOfUsedInterrup = instanceOfInterru.FirstOrDefault(iir => iir.POUsRow == pou.GetPouRow());
                // A POU without an interrupt link row, or a resource whose parent is not a
                // configuration, loses its interrupt flag.
                if (instOfUsedInterrup == null || configuration == null) {
                    pou.IsInterrupt = false;
                    return;
                }
                InterruptRow interruptRow = instOfUsedInterrup.InterruptRow;

                var samePouInterruptRowEnumerable = instanceOfInterru.Where(iir => iir.InterruptRow == interruptRow);
                // When more than one of this resource's POUs uses the same interrupt, this POU's
                // link row is deleted and the other link stays. Single throws if this POU has
                // several link rows.
                if (samePouInterruptRowEnumerable.Count() > 1) {
                    Instance_of_InterruptRow iirRow = instanceOfInterru.Single(iir => iir.POUsRow == pou.GetPouRow());
                    iirRow.Delete();
                } else {
                    InterruptDataTable interruptTable = cfDB.Interrupt;
                    // Looks for the interrupt row itself, not deleted and belonging to the
                    // configuration's target. If there is no such row, the link points at an
                    // interrupt outside that target and is deleted.
                    EnumerableRowCollection<InterruptRow> interruptRowEnumCol = interruptTable.Where(InterruptRow => (InterruptRow.RowState != DataRowState.Deleted) &&
                                                                                                                ((InterruptRow == interruptRow) && (InterruptRow.RefTarget == configuration.GetRow().RefTarget)));
                    if (interruptRowEnumCol.Any() == false) {
                        Instance_of_InterruptRow iirRow = instanceOfInterru.Single(iir => iir.POUsRow == pou.GetPouRow());
                        iirRow.Delete();
                    }
                }
            }
        }

        private void ChangeTargetInterrupt(IIsa5Target newTarget, List<string> conflicts) {
            if (newTarget == null) {
                throw new ArgumentNullException("newTarget");
            }
            foreach (var variable in Interrupts) {
                // get local resource interrupt, either direct or from proxy
                var instanceOfInterrupt = variable as IIsa5ResourceInterrupt;
                // An interrupt held through a proxy is resolved to its remote resource interrupt.
                // Entries that are neither kind are skipped.
                if (instanceOfInterrupt == null && variable is IIsa5Proxy) {
                    instanceOfInterrupt = ((IIsa5Proxy)variable).Remote as IIsa5ResourceInterrupt;
                }
                if (instanceOfInterrupt != null) {
                    // An interrupt matches on the new target by name, number and data type.
                    var newInterrup = newTarget.Interrupts.FirstOrDefault(i =>
                        i.Name == instanceOfInterrupt.Interrupt.Name && i.Number == instanceOfInterrupt.Interrupt.Number && i.DataType == instanceOfInterrupt.Interrupt.DataType);
                    // In preview mode only unmatched interrupts produce a warning. When applying,
                    // matched interrupts are re-pointed and unmatched ones are left unchanged by
                    // this method.
                    if (conflicts != null) {
                        if (newInterrup == null) {
                            // add warningMsg
                            conflicts.Add(string.Format(ZalveLia.ObviFen.Globalization.Control.WarningInstanceOfInterruptWillBeRemoved, instanceOfInterrupt.Name, instanceOfInterrupt.Program.Name, newTarget.Name));
                        }
                    } else {
                        if (newInterrup != null) {
                            instanceOfInterrupt.Interrupt = newInterrup;
                        }
                    }
                }
            }
        }
    }
}
