using System;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Threading;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// Helpers for the visual and logical trees, bindings and windows.
    /// </summary>
    public static class WpfExtensions
    {
        /// <summary>
        /// The parent in the visual tree, or in the logical tree where there is no visual parent
        /// (content in a popup, text elements).
        /// </summary>
        public static DependencyObject GetParent(this DependencyObject element)
        {
            if (element == null) return null;
            DependencyObject parent = null;
            if (element is Visual || element is Visual3D)
            {
                parent = VisualTreeHelper.GetParent(element);
            }
            return parent ?? LogicalTreeHelper.GetParent(element);
        }

        /// <summary>
        /// The nearest ancestor of type T, the element itself excluded; null if none.
        /// </summary>
        public static T FindAncestor<T>(this DependencyObject element) where T : DependencyObject
        {
            for (var current = element.GetParent(); current != null; current = current.GetParent())
            {
                if (current is T found) return found;
            }
            return null;
        }

        /// <summary>
        /// Whether the element shows on screen: it is visible and its bounds meet those of the
        /// scroll viewer (else the window) that holds it.
        /// </summary>
        public static bool IsUserVisible(this Visual element)
        {
            FrameworkElement framework = element as FrameworkElement;
            if (framework == null || !framework.IsVisible) return false;
            FrameworkElement container = (FrameworkElement)framework.FindAncestor<System.Windows.Controls.ScrollViewer>() ?? Window.GetWindow(framework);
            if (container == null) return true;
            Rect bounds = framework.TransformToAncestor(container).TransformBounds(new Rect(0, 0, framework.ActualWidth, framework.ActualHeight));
            return new Rect(0, 0, container.ActualWidth, container.ActualHeight).IntersectsWith(bounds);
        }

        /// <summary>
        /// The nearest TThen above the nearest TFirst of the element, such as the grid that owns
        /// the cell an element is in; null if either is missing.
        /// </summary>
        public static TThen FindFirstAncestorOf<TFirst, TThen>(this DependencyObject element)
            where TFirst : DependencyObject where TThen : DependencyObject
        {
            TFirst first = element as TFirst ?? element.FindAncestor<TFirst>();
            return first?.FindAncestor<TThen>();
        }

        /// <summary>
        /// True if element lies in the visual tree of ancestor (or is ancestor).
        /// </summary>
        public static bool IsDescendant(this DependencyObject ancestor, DependencyObject element)
        {
            if (ancestor == null || element == null) return false;
            if (ReferenceEquals(ancestor, element)) return true;
            return ancestor is Visual && (element is Visual || element is Visual3D) && ((Visual)ancestor).IsAncestorOf(element);
        }

        /// <summary>
        /// True if element lies under ancestor (or is ancestor), following the logical tree where
        /// the visual tree stops, as it does at a popup.
        /// </summary>
        public static bool IsDescendant2(this DependencyObject ancestor, DependencyObject element)
        {
            if (ancestor == null) return false;
            for (var current = element; current != null; current = current.GetParent())
            {
                if (ReferenceEquals(current, ancestor)) return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the binding on the property, or clears the property where binding is null.
        /// </summary>
        public static void ApplyBinding(this DependencyObject target, DependencyProperty property, BindingBase binding)
        {
            if (binding == null) BindingOperations.ClearBinding(target, property);
            else BindingOperations.SetBinding(target, property, binding);
        }

        /// <summary>
        /// True for a binding that cannot write back: none at all, or one whose mode is OneWay or OneTime.
        /// </summary>
        public static bool IsOneWay(this BindingBase binding)
        {
            switch (binding)
            {
                case null:
                    return true;
                case Binding single:
                    return single.Mode == BindingMode.OneWay || single.Mode == BindingMode.OneTime || (single.Path == null && single.XPath == null);
                case MultiBinding multi:
                    return multi.Mode == BindingMode.OneWay || multi.Mode == BindingMode.OneTime;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The value that the binding yields with dataContext as its data context.
        /// </summary>
        public static object Evaluate(this BindingBase binding, object dataContext)
        {
            var evaluator = new BindingEvaluator { DataContext = dataContext };
            BindingOperations.SetBinding(evaluator, BindingEvaluator.ValueProperty, binding);
            object value = evaluator.GetValue(BindingEvaluator.ValueProperty);
            BindingOperations.ClearBinding(evaluator, BindingEvaluator.ValueProperty);
            return value;
        }

        /// <summary>
        /// The dependency property held in the public static field of that name, looked up in the
        /// type and its bases; null if there is none.
        /// </summary>
        public static DependencyProperty GetDependencyPropertyFromName(this Type type, string fieldName)
        {
            for (var current = type; current != null; current = current.BaseType)
            {
                var field = current.GetField(fieldName, BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (field != null && typeof(DependencyProperty).IsAssignableFrom(field.FieldType))
                {
                    return (DependencyProperty)field.GetValue(null);
                }
            }
            return null;
        }

        /// <summary>
        /// Makes the native window the owner of a WPF window.
        /// </summary>
        public static void SetOwner(this Window window, IWin32Window owner)
        {
            new WindowInteropHelper(window).Owner = owner == null ? IntPtr.Zero : owner.Handle;
        }

        /// <summary>
        /// Closes the drawing context; its Dispose is only reachable through IDisposable.
        /// </summary>
        public static void Dispose(this DrawingContext context)
        {
            ((IDisposable)context).Dispose();
        }

        /// <summary>
        /// Runs the dispatcher's queued work down to the given priority before returning, so
        /// that bindings, layout and loading catch up.
        /// </summary>
        public static void DoEvents(DispatcherPriority priority)
        {
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(priority, new DispatcherOperationCallback(f => { ((DispatcherFrame)f).Continue = false; return null; }), frame);
            Dispatcher.PushFrame(frame);
        }

        public static decimal ToDecimal(this int value)
        {
            return value;
        }

        private sealed class BindingEvaluator : FrameworkElement
        {
            public static readonly DependencyProperty ValueProperty =
                DependencyProperty.Register("Value", typeof(object), typeof(BindingEvaluator));
        }
    }
}
