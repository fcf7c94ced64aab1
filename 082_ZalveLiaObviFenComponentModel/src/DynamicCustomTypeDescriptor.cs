/*
 * Wraps a parent type descriptor and replaces its property list with descriptors built by
 * reflection from activator entries that subclasses supply. Each entry names a descriptor type and
 * constructor arguments whose first item is the name of a parent property. The parent's descriptor
 * for that name is put in front of those arguments, and the type is instantiated with them. The
 * result is cached for one attribute filter, and ResetCustomPropertyDescriptors makes the next
 * GetProperties call rebuild it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ZalveLia.ObviFen.ComponentModel {
    public class DynamicCustomTypeDescriptor : CustomTypeDescriptor {
        /// <summary>
        /// Describes one descriptor to create. Type must derive from PropertyDescriptor and
        /// Arguments must start with a non-empty property name string, or the entry is skipped.
        /// </summary>
        protected struct ActivatorInfo {
            public ActivatorInfo( Type type, params object[] arguments ) {
                Type = type;
                Arguments = arguments;
            }

            public Type Type;
            public Object[] Arguments;
        }

        private PropertyDescriptorCollection _customPropertyDescriptors;
        private Attribute[] _customPropertyDescriptorsAttributes;

        public DynamicCustomTypeDescriptor( ICustomTypeDescriptor parentTypeDescriptor )
            : base( parentTypeDescriptor ) {
        }

        public override PropertyDescriptorCollection GetProperties() {
            // The parameterless overload uses an empty filter, so it shares the cached entry with
            // calls that pass an empty array.
            return GetCustomPropertyDescriptors( new Attribute[0] );
        }

        public override PropertyDescriptorCollection GetProperties( Attribute[] attributes ) {
            return GetCustomPropertyDescriptors( attributes );
        }

        /// <summary>
        /// Clearing only the collection is enough, because the null check in
        /// GetCustomPropertyDescriptors then forces a rebuild whatever attributes are stored.
        /// </summary>
        public void ResetCustomPropertyDescriptors() {
            _customPropertyDescriptors = null;
        }

        /// <summary>
        /// The default returns no entries, so a subclass that does not override this gets an empty
        /// property collection.
        /// </summary>
        protected virtual ActivatorInfo[] GetPropertyDescriptorActivatorInfos() {
            return new ActivatorInfo[0];
        }

        /// <summary>
        /// Only one collection is cached. SequenceEqual compares in order with Equals, so the same
        /// attributes in another order, or calls that alternate filters, rebuild it.
        /// </summary>
        private PropertyDescriptorCollection GetCustomPropertyDescriptors( Attribute[] attributes ) {
            // The cache is reused only when the attributes match those of the call that built it.
            if ( _customPropertyDescriptors != null
                && _customPropertyDescriptorsAttributes.SequenceEqual( attributes ?? new Attribute[0] ) ) {
                return _customPropertyDescriptors;
            }
            return InitializeCustomPropertyDescriptors(attributes);
        }

        private PropertyDescriptorCollection InitializeCustomPropertyDescriptors( Attribute[] attributes ) {
            // Set custom descriptors
            _customPropertyDescriptors = CreateCustomPropertyDescriptors(attributes);
            // ToArray stores a copy, so later changes to the caller's array do not alter the
            // cached filter.
            _customPropertyDescriptorsAttributes = attributes.ToArray();
            return _customPropertyDescriptors;
        }

        private PropertyDescriptorCollection CreateCustomPropertyDescriptors( Attribute[] attributes ) {
            // create custom attributes
            var customAttributes = new List<Attribute>(attributes);

            // This is set when the caller already filters for Browsable(false). The filter is then
            // left as given, and every created descriptor is kept whatever its own IsBrowsable
            // says.
            bool userSpecifiesBrowsableAttributes = false;
            foreach ( Attribute attr in attributes ) {
                var attrBrowsable = attr as BrowsableAttribute;

                if ( attrBrowsable != null && !attrBrowsable.Browsable ) {
                    userSpecifiesBrowsableAttributes = true;
                    break;
                }
            }

            if ( !userSpecifiesBrowsableAttributes ) {
                customAttributes.Add( new BrowsableAttribute( false ) );
            }

            // The parent is queried with the extended filter, so names are looked up only among
            // the properties the parent matches against it.
            PropertyDescriptorCollection parentProperties = base.GetProperties( customAttributes.ToArray() );

            PropertyDescriptorCollection descriptorCollection = new PropertyDescriptorCollection( null );

            // Create property descriptors to add
            foreach ( ActivatorInfo activatorInfo in GetPropertyDescriptorActivatorInfos() ) {
                if ( !IsValidPropertyDescriptorActivatorInfo(activatorInfo) ) {
                    continue;
                }

                string propertyName = activatorInfo.Arguments.First() as string;                

                if (String.IsNullOrEmpty(propertyName)) {
                    continue;
                }

                // Find with ignoreCase true matches names case-insensitively. Entries naming no
                // matching parent property are skipped.
                PropertyDescriptor propertyDescriptor = parentProperties.Find( propertyName, true );

                if ( propertyDescriptor == null ) {
                    continue;
                }

                // Example: ActivatorInfo(typeof(D), "Size", 3) becomes new D(parentSizeDescriptor,
                // "Size", 3). D therefore needs a constructor of that shape, or CreateInstance
                // throws.
                Object[] descriptorArguments = MakePropertyDescriptorArguments( propertyDescriptor, activatorInfo.Arguments );
                PropertyDescriptor descriptor = CreateCustomPropertyDescriptor(activatorInfo.Type, descriptorArguments);

                // Without a Browsable(false) from the caller, only descriptors that report
                // themselves browsable are returned.
                if ( userSpecifiesBrowsableAttributes || descriptor.IsBrowsable ) {
                    descriptorCollection.Add( descriptor );
                }
            }

            return descriptorCollection;
        }

        private static PropertyDescriptor CreateCustomPropertyDescriptor( Type type, Object[] arguments ) {
            return (PropertyDescriptor)Activator.CreateInstance(type, arguments);
        }

        private static bool IsValidPropertyDescriptorActivatorInfo( ActivatorInfo activatorInfo ) {
            return typeof(PropertyDescriptor).IsAssignableFrom(activatorInfo.Type)
                && activatorInfo.Arguments.Any()
                && activatorInfo.Arguments.First() is string;
        }

        private static Object[] MakePropertyDescriptorArguments( PropertyDescriptor baseDescriptor, IEnumerable<Object> sourceArguments ) {
            var arguments = new List<Object> { baseDescriptor };
            arguments.AddRange( sourceArguments );
            return arguments.ToArray();
        }
    }
}
