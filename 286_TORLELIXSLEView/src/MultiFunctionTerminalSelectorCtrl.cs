/*
 * Selector for multi-function terminals that adds a terminal-type dependency property, defaulting
 * to NotConfigured, and keeps the inherited combo box non-editable.
 */
using System.Windows;
using System.Windows.Controls;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.View
{
    public class MultiFunctionTerminalSelectorCtrl : NullableSelectorCtrl
    {
        private static readonly DependencyProperty SelectorTypeProperty =
            DependencyProperty.Register("SelectorType", typeof (EmbededTerminalType), typeof (MultiFunctionTerminalSelectorCtrl),
                                        new FrameworkPropertyMetadata(EmbededTerminalType.NotConfigured));

        public EmbededTerminalType SelectorType
        {
            get { return (EmbededTerminalType) GetValue(SelectorTypeProperty); }
            set { SetValue(SelectorTypeProperty, value); }
        }

        public MultiFunctionTerminalSelectorCtrl()
        {
            // The base constructor has already bound IsEditable to IsTextCustomizable, and this
            // assignment runs after that binding.
            ioComboBox.IsEditable = false;
        }
    }
}
