/*
 * Attaches a HelpTopic string to elements and handles the Help command for every FrameworkElement.
 * The command is enabled only on elements whose topic is set. Running it publishes the topic
 * synchronously through the shared event aggregator, so subscribers handle it before Executed
 * returns.
 */
using LORLEVEX.Utilities.EventAggregator;
using System.Windows;
using System.Windows.Input;

namespace LORLEVEX.Utilities.WPF {
    /// <summary>Provides helper function to support generic 'HELP' button on supported controls.</summary>
    public static class HelpProvider {
        public static readonly DependencyProperty HelpTopicProperty =
        DependencyProperty.RegisterAttached(
            "HelpTopic",
            typeof(string),
            typeof(HelpProvider));

        /// <summary>
        /// Runs once, the first time the class is touched, such as when XAML reads
        /// HelpTopicProperty; after that the binding applies to all FrameworkElement instances.
        /// </summary>
        static HelpProvider() {
            CommandManager.RegisterClassCommandBinding(
            typeof(FrameworkElement),
            new CommandBinding(ApplicationCommands.Help, Executed, CanExecute));
        }

        private static void CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            if (GetHelpTopic(sender as FrameworkElement) != null) {
                e.CanExecute = true;
            }
        }

        private static void Executed(object sender, ExecutedRoutedEventArgs e) {
            HelpProviderEventArgs helpArgs = new HelpProviderEventArgs();
            helpArgs.HelpTopic = GetHelpTopic(sender as FrameworkElement);

            EventAggregatorSingleton.Instance.EventAggregator.SynchronousPublish(helpArgs);
        }

        public static string GetHelpTopic(DependencyObject obj) {
            return (string)obj.GetValue(HelpTopicProperty);
        }

        public static void SetHelpTopic(DependencyObject obj, string value) {
            obj.SetValue(HelpTopicProperty, value);
        }
    }
}
