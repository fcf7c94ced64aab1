/*
 * Turns each item of a source field collection into a VariableSubFieldModel under the target's
 * VariableFieldModel. Transform first checks three things: Source is an IAcfCollection, its
 * aggregator is an IAcfDataType, and Target's aggregator is a VariableFieldModel. It then uses the
 * aggregator's standard data type to choose the field interface for the item and hands the cast
 * item to the factory. Any failed check ends in the same InvalidOperationException, which carries
 * no message.
 */
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Variables;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Utilities;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.ComponentModel;
using System;
using ZalveLia.Acf;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary.Collections.Synchronizers
{
    internal class VariableFieldCollectionSync : Isa5CollectionSync
    {
        protected override object Transform(object sourceObject)
        {
            var sourceCollection = Source as IAcfCollection;
            if (sourceCollection == null)
                throw InvalidSourceObjectException();

            var aggregatorType = sourceCollection.Aggregator as IAcfDataType;
            if (aggregatorType == null)
                throw InvalidSourceObjectException();

            var variableFieldModel = Target.Aggregator as VariableFieldModel;
            if (variableFieldModel == null)
                throw InvalidSourceObjectException();

            // The aggregator's kind decides the cast. Items of an Array aggregator must be
            // IIsa5ArrayField, of a Structure IIsa5StructureField, and of a FunctionBlock
            // IIsa5FunctionBlockField.
            switch (aggregatorType.StandardDataType)
            {
                case AcfStandardDataType.Array:
                    return
                        FactoryUtilities.GetViewpointElementFromFactory<Customization.Variables.VariableSubFieldModel>(
                            variableFieldModel, (IIsa5ArrayField) sourceObject);
                case AcfStandardDataType.Structure:
                    return
                        FactoryUtilities.GetViewpointElementFromFactory<Customization.Variables.VariableSubFieldModel>(
                            variableFieldModel, (IIsa5StructureField) sourceObject);
                case AcfStandardDataType.FunctionBlock:
                    return
                        FactoryUtilities.GetViewpointElementFromFactory<Customization.Variables.VariableSubFieldModel>(
                            variableFieldModel, (IIsa5FunctionBlockField) sourceObject);
                // Any other data type kind is rejected the same way as a failed check.
                default:
                    throw InvalidSourceObjectException();
            }
        }

        private static Exception InvalidSourceObjectException()
        {
            return new InvalidOperationException();
        }
    }
}
