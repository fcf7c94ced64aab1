/*
 * Builds a DpiDynamicPeripheralModel from a NodeWithHostConnection and returns it only when the
 * node supports dynamic peripherals; otherwise it returns null.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;
using System;

namespace LORLEVEX.DefaultPresentationBuilders
{
    /// <summary>
    ///     A presentation builder for IDynamicPeripherals for which a NodeWithHostConnection is the source object.
    /// </summary>
    public class DpiPresentationBuilder_DynamicPeripheral : IRepositoryItemBuilder
    {
        public IRepositoryItem Create(object source)
        {
            // A source of any other type makes this cast throw InvalidCastException; it does not
            // yield null.
            var model = new DpiDynamicPeripheralModel((NodeWithHostConnection) source);

            if (model.IsSupported)
            {
                return model;
            }

            return null;
        }

        public Type GetInterfaceItemType
        {
            get { return typeof(IDynamicPeripherals); }
        }
    }
}
