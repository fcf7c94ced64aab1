    /*
     * Builds element names from XAML. The attached BaseName property passes a base name down the
     * element tree. LocalNameExtension reads the inherited value from the element it is applied to
     * and appends its qualifier. UniqueNameExtension returns a fresh random hex string. BaseName
     * must be set on the element or an ancestor before the extension is evaluated.
     */
    using System.Windows;
    using System.Windows.Markup;

    namespace NORSAREX.DeviceConfigPages.View.CommonSettings
{
    public class LocalName
    {
        #region BaseNameプロパティ

        public static string GetBaseName(FrameworkElement obj)
        {
            return (string)obj.GetValue(BaseNameProperty);
        }

        public static void SetBaseName(FrameworkElement obj, string value)
        {
            obj.SetValue(BaseNameProperty, value);
        }

        /// <summary>
        /// With Inherits, a value set on a container reaches every descendant, so one BaseName
        /// serves a whole subtree; the default is null.
        /// </summary>
        public static readonly DependencyProperty BaseNameProperty =
            DependencyProperty.RegisterAttached("BaseName", typeof(string), typeof(LocalName),
                                                new FrameworkPropertyMetadata((string)null,
                                                                              FrameworkPropertyMetadataOptions.Inherits));

        #endregion
    }

    public class LocalNameExtension : MarkupExtension
    {
        private readonly string qualifier_;

        public LocalNameExtension(string qualifier)
        {
            qualifier_ = qualifier;
        }

        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            var service = 
                (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));
            // A target that is not a FrameworkElement makes this cast throw.
            var targetElement = (FrameworkElement)service.TargetObject;
            
            string localName = LocalName.GetBaseName(targetElement);
            if (!string.IsNullOrEmpty(qualifier_))
            {
                // Example: BaseName "Motor" with qualifier "_Speed" gives "Motor_Speed"; with a
                // null BaseName the result is just "_Speed".
                localName += qualifier_;
            }

            return localName;
        }
    }

    public class UniqueNameExtension : MarkupExtension
    {
        private readonly string _name;

        public UniqueNameExtension()
        {
            // The "N" format gives 32 hex digits without dashes.
            _name = System.Guid.NewGuid().ToString("N");
        }

        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            return _name;
        }
    }
}
