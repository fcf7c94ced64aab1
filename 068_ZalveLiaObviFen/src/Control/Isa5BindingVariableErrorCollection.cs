/*
 * Holds binding-variable errors and, before one error is removed or all are cleared, empties the
 * BindingList of every collection each affected error exposes, then lets the base collection do
 * the removal.
 */
namespace ZalveLia.ObviFen.Control
{
    using System.Collections.Generic;
    using ZalveLia.Acf;
    using ZalveLia.ObviFen.ComponentModel;
    using ZalveLia.ObviFen.FeatureMatrix;

    public class Isa5BindingVariableErrorCollection : Isa5Collection<IIsa5BindingVariableError>
    {
        public Isa5BindingVariableErrorCollection() : base(Isa5ControlFeatures.AddBindingErrorVariable, Isa5ControlFeatures.RemoveBindingErrorVariable)
        {
        }

        public Isa5BindingVariableErrorCollection(IEnumerable<IIsa5BindingVariableError> bindingVariableErrors) : base(Isa5ControlFeatures.AddBindingErrorVariable, Isa5ControlFeatures.RemoveBindingErrorVariable, bindingVariableErrors)
        {
        }

        protected override void RemoveItemCore(int index)
        {
            // The item is read before the base removal runs, because that removal shifts the
            // indices.
            RemoveDependencies(this[index]);
            base.RemoveItemCore(index);
        }

        protected override void ClearItemsCore()
        {
            foreach (var error in this)
            {
                RemoveDependencies(error);
            }
            base.ClearItemsCore();
        }

        /// <summary>
        /// Clears the BindingList of each collection the element returns from GetCollections; it
        /// does not remove the collections themselves.
        /// </summary>
        private static void RemoveDependencies(IAcfElement element)
        {
            foreach (var acfCollection in element.GetCollections())
            {
                acfCollection.BindingList.Clear();
            }
        }
    }
}
