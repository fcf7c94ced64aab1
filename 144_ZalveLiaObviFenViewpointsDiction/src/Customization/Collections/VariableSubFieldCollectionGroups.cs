/*
 * Narrows the sub-field collection to VariableSubFieldModelGroupItem items while keeping the base
 * class's field reset on removal and clear.
 */
using System;

using ZalveLia.ObviFen.Viewpoints.Dictionary.Collections;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Variables;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Collections
{
    public class VariableSubFieldCollectionGroups : VariableSubFieldCollectionBase
    {
        protected override Type GetItemsTypeCore()
        {
            return typeof(VariableSubFieldModelGroupItem);
        }

    }
}
