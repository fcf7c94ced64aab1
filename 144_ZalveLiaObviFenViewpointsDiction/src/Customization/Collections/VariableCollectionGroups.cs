/*
 * Holds variable group items. The collection neither creates new items nor treats its aggregator
 * as their owner. A property change on a member variable becomes an ItemChanged list notification
 * at that member's position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Aam.Util;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Variables;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Collections
{
    public class VariableCollectionGroups : VariableCollectionBase
    {
        protected override object AddNewCore()
        {
            return null;
        }
        protected override bool IsAggregatorOwnsItem(IAcfVariable item)
        {
            return false;
        }

        protected override Type GetItemsTypeCore()
        {
            return typeof(VariableFieldGroupItem);
        }

        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            var variable = sender as IAcfVariable;
            if (variable != null)
            {
                // Senders that are not variables, or are not in Items, produce no notification,
                // and the base handler is not called.
                var variableIndex = Items.IndexOf(variable);
                if (variableIndex != -1)
                {
                    //new ListChangedEventArg and pass the new property descriptor
                    var pd = GetItemProperties(null).Find(e.PropertyName, false);
                    // The descriptor is matched case-sensitively and is null when no item property
                    // has that name.
                    NotifyListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, variableIndex, pd));
                    return;
                }
            }
        }        


    }
}
