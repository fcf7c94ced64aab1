/*
 * Provides a shared error-template style, plus attached properties and a warning colour that such
 * a template can bind to. The style is loaded on the first read of ErrorStyle from the
 * Themes/generic.xaml dictionary of the LORLEVEX.Utilities assembly, under the component key of
 * EmptyElement named winFormsErrorTemplate, and is then sealed. ErrorIconPlacement defaults to
 * InsideRight, and ErrorIconBorderThickness defaults to 1 on every side.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace LORLEVEX.Utilities.WPF
{
    public class WinFormsErrorTemplate : DependencyObject
    {
        /// <summary>
        /// Lazy, in its default thread-safe mode, builds the style once. If the key is absent, the
        /// indexer yields null and Seal throws; Lazy caches that exception and rethrows it on every
        /// later read.
        /// </summary>
        private static Lazy<Style> s_errorStyle = new Lazy<Style>(() =>
        {
            var resources = (ResourceDictionary)Application.LoadComponent(new Uri("/LORLEVEX.Utilities;component/Themes/generic.xaml", UriKind.Relative));
            var key = new ComponentResourceKey(typeof(EmptyElement), "winFormsErrorTemplate");
            var style = (Style)resources[key];
            // Sealing makes the style read-only, so the single instance can be shared by every
            // element that uses it.
            style.Seal();
            return style;
        });
        public static Style ErrorStyle
        {
            get { return s_errorStyle.Value; }
        }

        public static readonly DependencyProperty ErrorIconPlacementProperty =
            DependencyProperty.RegisterAttached("ErrorIconPlacement", typeof(ErrorIconPlacement), typeof(WinFormsErrorTemplate),
                                                new FrameworkPropertyMetadata(ErrorIconPlacement.InsideRight));

        /// <summary>
        /// The accessors take FrameworkElement, so these attached properties can be set only on
        /// framework elements.
        /// </summary>
        public static ErrorIconPlacement GetErrorIconPlacement(FrameworkElement element)
        {
            return (ErrorIconPlacement)element.GetValue(ErrorIconPlacementProperty);
        }
        public static void SetErrorIconPlacement(FrameworkElement element, ErrorIconPlacement errorIconPlacement)
        {
            element.SetValue(ErrorIconPlacementProperty, errorIconPlacement);
        }

        public static readonly DependencyProperty ErrorIconBorderThicknessProperty =
            DependencyProperty.RegisterAttached("ErrorIconBorderThickness", typeof(Thickness), typeof(WinFormsErrorTemplate),
                                                new FrameworkPropertyMetadata(new Thickness(1.0)));

        public static Thickness GetErrorIconBorderThickness(FrameworkElement element)
        {
            return (Thickness)element.GetValue(ErrorIconBorderThicknessProperty);
        }
        public static void SetErrorIconBorderThickness(FrameworkElement element, Thickness errorIconBorderThickness)
        {
            element.SetValue(ErrorIconBorderThicknessProperty, errorIconBorderThickness);
        }

        public static Color WarningColor { get; } = Color.FromRgb(255, 210, 0);
        /// <summary>
        /// Built once from WarningColor, and the same instance is handed to every reader.
        /// </summary>
        public static Brush WarningBrush { get; } = new SolidColorBrush(WarningColor);
    }
}
