using System;
using System.Windows;
using System.Windows.Data;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>Attribute for single binding.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class SingleBindingAttribute : Attribute
    {
        /// <summary>Gets or sets the target property.</summary>
        /// <value>The target property.</value>
        public string TargetProperty { get; set; }

        /// <summary>Gets or sets the converter.</summary>
        /// <value>The converter.</value>
        public Type Converter { get; set; }

        /// <summary>Gets or sets the name of the element.</summary>
        /// <value>The name of the element.</value>
        public string ElementName { get; set; }

        /// <summary>Gets or sets a value indicating whether this object is asynchronous.</summary>
        /// <value>true if this object is asynchronous, false if not.</value>
        public bool IsAsync { get; set; }

        /// <summary>Gets or sets the mode.</summary>
        /// <value>The mode.</value>
        public BindingMode Mode { get; set; }

        /// <summary>Gets or sets a value indicating whether the notify when source updated.</summary>
        /// <value>true if notify when source updated, false if not.</value>
        public bool NotifyOnSourceUpdated { get; set; }

        /// <summary>Gets or sets a value indicating whether the notify on target updated.</summary>
        /// <value>true if notify on target updated, false if not.</value>
        public bool NotifyOnTargetUpdated { get; set; }

        /// <summary>Gets or sets a value indicating whether the notify on validation error.</summary>
        /// <value>true if notify on validation error, false if not.</value>
        public bool NotifyOnValidationError { get; set; }

        /// <summary>Gets or sets the path.</summary>
        /// <value>The path.</value>
        public string PropertyPath_Path { get; set; }

        /// <summary>Gets or sets a value indicating whether the source is relative.</summary>
        /// <value>true if source relative, false if not.</value>
        public bool RelativeSource { get; set; }

        /// <summary>Gets or sets the relative source ancestor level.</summary>
        /// <value>The relative source ancestor level.</value>
        public int RelativeSource_AncestorLevel { get; set; }

        /// <summary>Gets or sets the relative source ancestor type.</summary>
        /// <value>The relative source ancestor type.</value>
        public Type RelativeSource_AncestorType { get; set; }

        /// <summary>Gets or sets the relative source mode.</summary>
        /// <value>The relative source mode.</value>
        public RelativeSourceMode RelativeSource_Mode { get; set; }

        /// <summary>Gets or sets the update source trigger.</summary>
        /// <value>The update source trigger.</value>
        public UpdateSourceTrigger UpdateSourceTrigger { get; set; }

        /// <summary>Gets or sets a value indicating whether the validates on data errors.</summary>
        /// <value>true if validates on data errors, false if not.</value>
        public bool ValidatesOnDataErrors { get; set; }

        /// <summary>Gets or sets a value indicating whether the validates on exceptions.</summary>
        /// <value>true if validates on exceptions, false if not.</value>
        public bool ValidatesOnExceptions { get; set; }

        /// <summary>Gets or sets a value indicating whether the validates on notify data errors.</summary>
        /// <value>true if validates on notify data errors, false if not.</value>
        public bool ValidatesOnNotifyDataErrors { get; set; }

        /// <summary>Constructor.</summary>
        /// <param name="targetProperty">The target property.</param>
        public SingleBindingAttribute(string targetProperty)
        {
            // TargetProperty follows the same naming rule as in GetResourceAttribute: it is given
            // without the "Property" suffix.
            TargetProperty = targetProperty;
            // Defaults to true, unlike the other validation flags, so INotifyDataErrorInfo errors
            // are reported unless turned off.
            ValidatesOnNotifyDataErrors = true;
            Mode = BindingMode.Default;
        }

        /// <summary>Gets the binding.</summary>
        /// <param name="source">    Source for the.</param>
        /// <returns>The binding.</returns>
        public Binding GetBinding(object source)
        {
            // Each call builds a fresh Binding, so one attribute can serve many targets.
            Binding b = new Binding()
            {
                IsAsync = IsAsync,
                Mode = Mode,
                NotifyOnSourceUpdated = NotifyOnSourceUpdated,
                NotifyOnTargetUpdated = NotifyOnTargetUpdated,
                NotifyOnValidationError = NotifyOnValidationError,
                UpdateSourceTrigger = UpdateSourceTrigger,
                ValidatesOnDataErrors = ValidatesOnDataErrors,
                ValidatesOnExceptions = ValidatesOnExceptions,
                ValidatesOnNotifyDataErrors = ValidatesOnNotifyDataErrors
            };

            // ElementName, RelativeSource and Source are mutually exclusive on a WPF Binding. This
            // code sets RelativeSource and Source only in separate branches, but setting
            // ElementName too is left to the attribute's user.
            if (!string.IsNullOrEmpty(ElementName))
                b.ElementName = ElementName;
            // The converter type needs a public parameterless constructor and must implement
            // IValueConverter; otherwise the cast throws.
            if (Converter.IsNotNull())
                b.Converter = (IValueConverter)Activator.CreateInstance(Converter);
            if (!string.IsNullOrEmpty(PropertyPath_Path))
                b.Path = new PropertyPath(PropertyPath_Path);

            // When RelativeSource is set, the source argument is ignored. AncestorType and
            // AncestorLevel matter only in FindAncestor mode.
            if (RelativeSource)
                b.RelativeSource = new RelativeSource(RelativeSource_Mode,
                                                      RelativeSource_AncestorType,
                                                      RelativeSource_AncestorLevel);
            else
                if (source.IsNotNull())
                    b.Source = source;

            return b;
        }

        /// <summary>Sets a binding.</summary>
        /// <param name="obj">    The object.</param>
        /// <param name="source">Source for the.</param>
        public void SetBinding(DependencyObject obj, object source = null)
        {
            // The property is resolved by name, as in GetResourceAttribute. For example, "Text"
            // resolves to TextProperty.
            BindingOperations.SetBinding(obj,
                  obj.GetType().GetDependencyPropertyFromName(TargetProperty + "Property"),
                  GetBinding(source));
        }
    }
}
