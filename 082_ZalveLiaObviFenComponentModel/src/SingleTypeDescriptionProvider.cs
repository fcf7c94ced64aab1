/*
 * TypeDescriptionProvider that answers every request with an instance of TDescriptorType. Each
 * instance is created by Activator from the default descriptor that the provider for TBaseItemType
 * gives for the requested type. Created descriptors are cached and reused per requested type, and
 * the instance argument plays no part.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace ZalveLia.ObviFen.ComponentModel
{
    public class SingleTypeDescriptionProvider<TDescriptorType, TBaseItemType> :
        TypeDescriptionProvider
    {
        private readonly TypeDescriptionProvider _baseDescriptionProvider;
        private readonly Collection<ICustomTypeDescriptor> _customTypeDescriptors;

        public SingleTypeDescriptionProvider()
        {
            // Resolved once, so the provider registered for TBaseItemType at construction time
            // serves every later request.
            _baseDescriptionProvider = TypeDescriptor.GetProvider(GetItemType());
            _customTypeDescriptors = new Collection<ICustomTypeDescriptor>();
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            // The first request for a type builds and caches a descriptor, and later requests
            // return the cached one.
            return FindCustomTypeDescriptor(objectType) ?? InitializeCustomTypeDescriptor(objectType);
        }

        protected Type GetItemType()
        {
            return typeof(TBaseItemType);
        }

        protected Type GetCustomTypeDescriptorType()
        {
            return typeof(TDescriptorType);
        }

        private ICustomTypeDescriptor FindCustomTypeDescriptor(Type objectType)
        {
            // A cached descriptor matches when its GetClassName() equals objectType.ToString();
            // the search is a linear scan.
            return _customTypeDescriptors.FirstOrDefault(
                typeDescriptor => typeDescriptor.GetClassName() == objectType.ToString());
        }

        private ICustomTypeDescriptor InitializeCustomTypeDescriptor(Type effectiveObjectType)
        {
            // TDescriptorType needs a public constructor that takes the base descriptor as its
            // single argument, and it must implement ICustomTypeDescriptor, otherwise this throws
            // at run time.
            var typeDescriptor = (ICustomTypeDescriptor) Activator.CreateInstance(
                GetCustomTypeDescriptorType(), _baseDescriptionProvider.GetTypeDescriptor(effectiveObjectType));
            _customTypeDescriptors.Add(typeDescriptor);
            return typeDescriptor;
        }
    }
}
