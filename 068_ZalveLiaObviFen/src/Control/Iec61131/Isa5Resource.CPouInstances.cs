using System.ComponentModel;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.TypeConverters;
using ZalveLia.ObviFen.DeviceManagement;
using static ZalveLia.ObviFen.ProjectStructure;
using System;
using System.Collections.Generic;
using System.Data;
using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    public partial class Isa5Resource
    {
        #region Internal Methods (1) 

        /// <summary>
        /// Updates the CPou instances withing this resource following
        /// an update of the device (in case the device's RefCPou has
        /// been updated by another topic).
        /// Checks if for each instance of CPou, there is a counterpart
        /// in the new CPou. If not, a warning is generated.
        /// </summary>
        /// <param name="oldTarget">Target before update.</param>
        /// <param name="newTarget">Target after update.</param>
        /// <param name="conflicts">List to which to add any conflicts due to the update.</param>
        internal void UpdateInstanceOfCPou(
            IIsa5Target oldTarget,
            IIsa5Target newTarget,
            List<string> conflicts)
        {
            // Both targets are required even in check-only mode, since their Pous lists are
            // compared.
            if (oldTarget == null)
            {
                throw new ArgumentNullException("oldTarget");
            }

            if (newTarget == null)
            {
                throw new ArgumentNullException("newTarget");
            }

            // A resource with no row or a deleted row has nothing to remap, so neither conflicts
            // nor data types are touched.
            if (_row == null || _row.RowState == DataRowState.Deleted)
            {
                return;
            }

            // The project database is read only after the null checks and the row-state guard
            // pass.
            var projDb = ((IIsa5DatabaseWrapper)this).GetDatabase();

            // Get all CPous for target before the update.
            var oldTargetCpous = oldTarget.Pous.OfType<Isa5Pou>()
                    .Where(p => p.Category == AcfPouCategory.CPou)
                    .ToList();

            // Get all CPous for target after the update.
            var newTargetCpous = newTarget.Pous.OfType<Isa5Pou>()
                    .Where(p => p.Category == AcfPouCategory.CPou)
                    .ToList();

            // For each cpou, check if a counter-part exist. If so, place it into a map.
            // Key is instance before the device update. Value is instance after the device
            // update.
            var map = new Dictionary<Isa5Pou, Isa5Pou>(oldTargetCpous.Count());

            // The checked increment throws on overflow rather than wrapping to a negative index.
            for (var i = 0; i < oldTargetCpous.Count(); i = checked(i + 1))
            {
                var oldCpou = oldTargetCpous.ElementAt(i);

                // A counterpart must match on both Name and Kind. When several new CPous match,
                // only the first is kept.
                var newCpou = newTargetCpous.FirstOrDefault(
                    p => p.Name == oldCpou.Name && p.Kind == oldCpou.Kind);

                if (newCpou != null)
                {
                    // Add throws on a duplicate key, so each old CPou instance must appear only
                    // once in the old target's list.
                    map.Add(oldCpou, newCpou);
                }
                else
                {
                    // Passing a conflicts list turns the call into a check only. Missing CPous are
                    // reported by name and the method returns before any row is changed.
                    if (conflicts != null)
                    {
                        // The warning text is formatted with the CPou name, such as a missing
                        // block "MyBlock" producing one entry for it.
                        conflicts.Add(
                            string.Format(
                                ZalveLia.ObviFen.Globalization.Control.WarningMissingCPOU,
                                oldCpou.Name
                                )
                            );
                    }
                }
            }

            // In case the user simply wants to detect any conflicts.
            if (conflicts != null)
            {
                // No need to go further.
                return;
            }

            // Prepare selection of all non-deleted Pous.
            var pouRows = projDb.POUs.Where(
                pouRow => (pouRow.RowState != DataRowState.Deleted)
                );

            // Prepare selection of all non-deleted Symbols.
            var symbolRows = projDb.Symbols.Where(
                symbolRow => (symbolRow.RowState != DataRowState.Deleted)
                );

            // Prepare selection of all non-deleted Function_and_FB_Parameters.
            var parameterRows = projDb.Functions_and_FB_Parameters.Where(
                parameterRow => (parameterRow.RowState != DataRowState.Deleted)
                );

            // Update symbol data types for public variables directly
            // available from this resource context.
            var publicVariables = symbolRows
                .Where(
                    symbolRow =>
                        symbolRow.RefScope == (int)Isa5Scope.Global &&
                        symbolRow.RefResourcePOU == _row.RefResource &&
                        symbolRow.RefVarInstance == (int)Isa5VariableTypeModifier.POUInstance &&
                        !symbolRow.IsRefDefTypeNull())
                .Join(pouRows,
                    symbolRow => symbolRow.RefDefType,
                    pouRow => pouRow.RefPOUs,
                    (symbolRow, pouRow) => new { symbolRow, pouRow })
                .Where(a => !(a.pouRow.IsRefLocalizationNull()) && a.pouRow.RefLocalization == (int)Isa5FunctionLocalization.Prj)
                .Select(a => a.symbolRow.GetWrapper());

            // Update symbol data types for non-deleted public variables
            // available from the pous owned by this resource context.
            var internalPrivateVariables = symbolRows
                .Where(
                    symbolRow =>
                        symbolRow.RefScope == (int)Isa5Scope.Local &&
                        symbolRow.RefVarInstance == (int)Isa5VariableTypeModifier.POUInstance &&
                        !symbolRow.IsRefDefTypeNull()
                    ).Join(pouRows,
                        symbolRow => symbolRow.RefResourcePOU,
                        parentPouRow => parentPouRow.RefPOUs,
                        (symbolRow, parentPouRow) => new { symbolRow, parentPouRow })
                    .Where(a => (a.parentPouRow.RowState != DataRowState.Deleted) && !a.parentPouRow.IsRefResourceNull() && a.parentPouRow.RefResource == _row.RefResource).Join(pouRows,
                        a => a.symbolRow.RefDefType,
                        pouRow => pouRow.RefPOUs,
                        (a, pouRow) => new { ebr = a, pouRow })
                    .Where(a => !(a.pouRow.IsRefLocalizationNull()) && a.pouRow.RefLocalization == (int)Isa5FunctionLocalization.Prj)
                    .Select(a => a.ebr.symbolRow.GetWrapper());

            // Both queries are deferred LINQ over live DataTables and run only when enumerated
            // here. The loop body changes data types through the wrappers while those tables are
            // being read.
            var symbols = publicVariables.Concat(internalPrivateVariables);

            foreach (var symbol in symbols)
            {
                // The query keeps only symbols whose type row is programmer-defined, so a non-pou
                // type here means the dataset and the wrappers disagree.
                var pou = symbol.DataType as Isa5Pou;

                // This serious error should not happen if the tools works appropriately.
                if (pou == null)
                {
                    throw new InvalidOperationException(
                        "Symbol data type must be a pou in the current context. Possible dataset corruption!");
                }

                if (map.ContainsKey(pou))
                {
                    // A symbol whose data type was not a CPou of the old target, or a CPou with no
                    // counterpart, is also nulled by the else branch. Every programmer-defined
                    // public variable type therefore ends up as a mapped CPou or null.
                    symbol.DataType = map[pou] as IAcfDataType;
                }
                else
                {
                    // Prevents a crash within the environment.
                    symbol.DataType = null;
                }
            }

            // Update parameters' data types.
            var parameters = parameterRows
                .Where(
                    parameterRow => parameterRow.RefParamInstance == (int)Isa5VariableTypeModifier.POUInstance)
                .Join(pouRows,
                    parameterRow => parameterRow.RefPOUs,
                    pouRow => pouRow.RefPOUs,
                    (parameterRow, pouRow) => new { parameterRow, pouRow })
                .Where(a => a.pouRow.RefResource == _row.RefResource)
                .Select(a => a.parameterRow.GetWrapper());

            foreach (var parameter in parameters)
            {
                // Unlike symbols, a parameter whose type is not a pou, or is a pou but not a CPou,
                // is left unchanged rather than thrown on or cleared.
                var pou = parameter.DataType as Isa5Pou;

                if (pou != null)
                {
                    // Do we have a match?
                    if (pou.Category == AcfPouCategory.CPou)
                    {
                        if (map.ContainsKey(pou))
                        {
                            parameter.DataType = map[pou] as IAcfDataType;
                        }
                        else
                        {
                            // Prevents a crash within the environment.
                            parameter.DataType = null;
                        }
                    }
                }
            }

            // Update 'io' direct variable conversion functions.
            var ioSymbolRows = projDb._I_O_Symbols.Where(
                                ioSymbolRow => (ioSymbolRow.RowState != DataRowState.Deleted)
                                );

            // Only I/O symbols attached to a non-deleted device instance take part. The join does
            // not restrict them to this resource.
            var instanceDeviceRows = projDb.Instance_of_device.Where(
                    instanceDeviceRow => (instanceDeviceRow.RowState != DataRowState.Deleted)
                    );

            // Zero is treated like null: such an I/O symbol has no conversion function and is
            // skipped.
            var directVariables = ioSymbolRows.Where(ioSymbolRow => !(ioSymbolRow.IsRefConvFunctionNull()) && ioSymbolRow.RefConvFunction != 0)
                .Join(instanceDeviceRows,
                    ioSymbolRow => ioSymbolRow.RefInstance,
                    instanceDeviceRow => instanceDeviceRow.RefInstance,
                    (ioSymbolRow, instanceDeviceRow) => ioSymbolRow.GetWrapper());

            // Each I/O symbol with a conversion function is yielded once per non-deleted device
            // instance sharing its RefInstance, so several matches remap it several times. A
            // conversion function already remapped, or set to null by an earlier pass, is then
            // cast again and throws here.
            foreach (var directVariable in directVariables)
            {
                var pou = directVariable.ConvFunction as Isa5Pou;

                // This serious error should not happen if the tools works appropriately.
                if (pou == null)
                {
                    throw new InvalidOperationException(
                        "Conversion function must be a pou in the current context. Possible dataset corruption!");
                }

                // The map is keyed on the old target's CPou objects. A match therefore needs the
                // wrapper returned by ConvFunction to be one of those objects.
                if (map.ContainsKey(pou))
                {
                    // The hard cast throws if the mapped CPou is not an IIsa5Function.
                    directVariable.ConvFunction = (IIsa5Function)map[pou];
                }
                else
                {
                    // Prevents a crash within the environment.
                    directVariable.ConvFunction = null;
                }
            }
        }

        #endregion Internal Methods 
    }
}
