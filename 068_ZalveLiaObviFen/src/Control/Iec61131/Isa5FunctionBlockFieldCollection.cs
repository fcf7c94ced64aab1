using System;
using System.Collections.Generic;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    /// <summary>
    /// The fields of a function block type: one field adapter per variable of the block, kept in
    /// step with its variables.
    /// </summary>
    public class Isa5FunctionBlockFieldCollection : Isa5Collection<IAcfField>
    {
        public Isa5FunctionBlockFieldCollection(IEnumerable<IAcfField> fields)
            : base(Isa5ControlFeatures.AddFunctionBlockField, Isa5ControlFeatures.RemoveFunctionBlockField, fields)
        {
        }

        protected override Type GetItemsTypeCore()
        {
            return typeof(IAcfField);
        }
    }
}
