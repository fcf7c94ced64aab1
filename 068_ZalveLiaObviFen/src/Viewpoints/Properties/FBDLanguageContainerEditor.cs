/*
 * Supplies the property-grid description for FBD language containers. The provider is built on the
 * default provider of InterruptParameters. For a non-null instance it wraps the standard
 * descriptor in FBDLanguageContainerTypeDescriptor. That descriptor keeps the instance cast to
 * Isa5FBDLanguageContainer and returns an empty array of activator infos.
 */
using System;
using ZalveLia.ObviFen.ComponentModel;
using System.Collections.Generic;
using ZalveLia.ObviFen.Control.Imperative.Fbd;
using System.ComponentModel;
using ZalveLia.ObviFen.Control;

namespace ZalveLia.ObviFen.Viewpoints.Properties
{
    public class FBDLanguageContainerTypeDescriptor : DynamicCustomTypeDescriptor
    {
        private readonly Isa5FBDLanguageContainer _instance;

        public FBDLanguageContainerTypeDescriptor(ICustomTypeDescriptor parentTypeDescriptor,
            object instance) : base(parentTypeDescriptor)
        {
            // The cast throws InvalidCastException if the provider is given an object that is not
            // an Isa5FBDLanguageContainer.
            _instance = (Isa5FBDLanguageContainer)instance;
        }
        protected override ActivatorInfo[] GetPropertyDescriptorActivatorInfos()
        {
            var targets = new List<ActivatorInfo>
            {
            };
            return targets.ToArray();
        }
    }

    public class FBDLanguageContainerTypeDescriptorProvider : TypeDescriptionProvider
    {
        /// <summary>
        /// Read once when the class is first used; passing it to base makes base.GetTypeDescriptor
        /// delegate to it.
        /// </summary>
        private static readonly TypeDescriptionProvider _defaultTypeProvider =
            TypeDescriptor.GetProvider(typeof(InterruptParameters));

        public FBDLanguageContainerTypeDescriptorProvider()
            : base(_defaultTypeProvider)
        {
        }

        public override ICustomTypeDescriptor? GetTypeDescriptor(Type objectType, object? instance)
        {
            // Get standard TypeDescriptor
            var parentDescriptor = base.GetTypeDescriptor(objectType, instance);
            // Type-level requests have no instance and get the standard descriptor unchanged.
            if (instance == null)
                return parentDescriptor;

            // Wrap it with dynamic type descriptor
            return new FBDLanguageContainerTypeDescriptor(parentDescriptor, instance);
        }
    }
}
