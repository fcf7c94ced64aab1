/*
 * Adapts a DeviceNodeViewModel for a property grid. Its fixed properties read and write the view
 * model directly. Beside them it lists properties taken from the node's own property-editor
 * viewpoint, limited to browsable read-only ones, plus an Alias entry when the device supports
 * aliases. Init must be called first, since every member reads the bound view model. The inner
 * viewpoint is fetched on first use and cached, and Alias is the only dynamic property that
 * GetValue and SetValue serve.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ZalveLia.Workbench.IoWiringTool.ViewPoints
{
    using ZalveLia.Acf;
    using ZalveLia.Workbench.ComponentModel.TypeDescription;
    using ZalveLia.Workbench.Globalization;
    using ZalveLia.Workbench.IoWiringTool.ViewModel;

    public sealed class DeviceNodeViewPoint : ITypeProxyProperties, ITypeProxy
    {
        /// <summary>
        /// Set by Init; null when the component passed is not a DeviceNodeViewModel.
        /// </summary>
        private DeviceNodeViewModel _instance;

        /// <summary>
        /// Cache for the node's property-editor viewpoint; it stays null when none is available, so
        /// every access tries again.
        /// </summary>
        private object _innerViewPoint;

        [Browsable(false)]
        private object InnerViewPoint
        {
            get { return _innerViewPoint ?? InitializeInnerViewPoint(); }
        }

        [MergableProperty(false)]
        [IoWiringConstants.CategoryAttribute("CategoryCommon")]
        public string Name
        {
            get
            {
                return _instance.Name;
            }
        }

        [IoWiringConstants.CategoryAttribute("CategoryCommon")]
        public bool IsExpanded
        {
            get
            {
                return _instance.IsExpanded;
            }

            set
            {
                _instance.IsExpanded = value;
            }
        }

        [IoWiringConstants.CategoryAttribute("CategoryCommon")]
        public bool IsSelected
        {
            get
            {
                return _instance.IsSelected;
            }

            set
            {
                _instance.IsSelected = value;
            }
        }

        [IoWiringConstants.CategoryAttribute("CategoryInstance")]
        public bool IsVirtual
        {
            get
            {
                return _instance.IsVirtual;
            }

            set
            {
                _instance.IsVirtual = value;
            }
        }

        [MergableProperty(false)]
        [IoWiringConstants.CategoryAttribute("CategoryInstance")]
        public int Index
        {
            get
            {
                // The index shown in the grid is the view model's Order, read and written
                // unchanged.
                return _instance.Order;
            }

            set
            {
                _instance.Order = value;
            }
        }

        #region ITypeProxyProperties Members
        public void Init(object component)
        {
            _instance = component as DeviceNodeViewModel;
        }

        public string GetClassName()
        {
            return _instance.Name;
        }

        public IList<TypeProxyProperty> GetProperties()
        {
            var properties = new List<TypeProxyProperty>();
            // Stays null if there is no inner viewpoint or its descriptor yields nothing, in which
            // case at most Alias is listed.
            PropertyDescriptorCollection innerProperties = null;
            if (InnerViewPoint != null)
            {
                Type innerType = InnerViewPoint.GetType();

                TypeDescriptionProvider provider = TypeDescriptor.GetProvider(innerType);
                // Asks the type's descriptor provider for a descriptor of this instance, so
                // properties supplied per instance are included.
                ICustomTypeDescriptor typeDescriptor = provider.GetTypeDescriptor(InnerViewPoint.GetType(), InnerViewPoint);

                if (typeDescriptor != null)
                {
                    innerProperties = typeDescriptor.GetProperties();
                }

                if (innerProperties != null)
                {
                    // Copies only properties that are both browsable and read-only, so writable
                    // inner properties never appear. Each entry carries its descriptor and the
                    // inner object, since GetValue here answers only for Alias.
                    properties.AddRange(innerProperties.OfType<PropertyDescriptor>().Where(descriptor => descriptor.IsBrowsable && descriptor.IsReadOnly).Select(descriptor => new TypeProxyProperty(descriptor.Name, descriptor.PropertyType)
                    {
                        DisplayName = descriptor.DisplayName,
                        Category = descriptor.Category,
                        Description = descriptor.Description,
                        IsReadOnly = descriptor.IsReadOnly,
                        Descriptor = descriptor,
                        InnerProxy = InnerViewPoint
                    }));
                }
            }

            // Alias is added last, under the instance category, and only when the view model
            // supports it.
            if (_instance.SupportsAlias)
            {
                properties.Add(new TypeProxyProperty("Alias", typeof(string))
                {
                    Category = IoWiring.CategoryInstance,
                    DisplayName = IoWiring.Alias,
                });
            }

            return properties;
        }

        public object GetValue(string index)
        {
            // Names are matched case-insensitively, so "alias" and "ALIAS" both work; any other
            // name gives null.
            if (index.Equals("Alias", StringComparison.InvariantCultureIgnoreCase))
            {
                return _instance.Alias;
            }

            return null;
        }

        public bool SetValue(string index, object value)
        {
            if (index.Equals("Alias", StringComparison.InvariantCultureIgnoreCase))
            {
                // The value must be a string or null; any other type throws InvalidCastException.
                _instance.Alias = (string)value;
                return true;
            }

            // False tells the caller that the name was not handled here.
            return false;
        }
        #endregion

        private object InitializeInnerViewPoint()
        {
            // Returns null without caching when the proxy is unbound, the node is missing or the
            // node has no property-editor viewpoint.
            if (_innerViewPoint == null && _instance != null)
            {
                var viewProvider = _instance.Node;
                if (viewProvider == null || !viewProvider.HasViewpoint(AcfViewpoint.PropertyEditor))
                {
                    return null;
                }

                _innerViewPoint = viewProvider.GetViewpoint(AcfViewpoint.PropertyEditor);
                if (_innerViewPoint == null)
                {
                    return null;
                }
            }

            return _innerViewPoint;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
