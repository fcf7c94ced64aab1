using System;
using System.Windows;
using System.Windows.Data;

namespace LORLEVEX.Utilities.WPF {
    /// <summary>Monitors a dependency property value and raises an event in response to changes to that value.</summary>
    public sealed class DependencyPropertyChangeNotifier : DependencyObject {
        /// <summary>
        /// The default of false differs from most source values, so the first bound value usually
        /// raises ValueChanged.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
        "Value",
        typeof(object),
        typeof(DependencyPropertyChangeNotifier),
        new FrameworkPropertyMetadata((false), OnValueChanged));

        /// <summary>Initializes a new instance of the <see cref="DependencyPropertyChangeNotifier"/> class.</summary>
        /// <param name="source">The <see cref="DependencyObject"/> which is to be monitored for changes.</param>
        /// <param name="property">The <see cref="DependencyProperty"/> on the source object that is to be monitored.</param>
        public DependencyPropertyChangeNotifier(DependencyObject source, DependencyProperty property) {
            Guard.ArgumentNotNull(source, nameof(source));
            Guard.ArgumentNotNull(property, nameof(property));

            // A one-way binding from the source property makes WPF call OnValueChanged on each
            // change without needing a change event on the source.
            Binding binding = new Binding {
                Path = new PropertyPath(property),
                Mode = BindingMode.OneWay,
                Source = source
            };
            // The binding keeps the source referenced for as long as this notifier lives.
            BindingOperations.SetBinding(this, ValueProperty, binding);
        }

        /// <summary>Gets or sets the value of the <see cref="ValueProperty"/> dependency property.</summary>
        public object Value {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public event EventHandler ValueChanged;

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            DependencyPropertyChangeNotifier notifier = ((DependencyPropertyChangeNotifier)d);

            // Only says that the value changed; read Value for the new one.
            notifier.ValueChanged?.Invoke(notifier, new EventArgs());
        }
    }
}
