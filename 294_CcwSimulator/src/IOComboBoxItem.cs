/*
 * Wraps a wireable element for a combo box, using the element's tooltip text as its displayed
 * name.
 */
using Ccw.Simulator.Interface;

namespace Ccw.Simulator
{
    public class IOComboBoxItem
    {
        public IOComboBoxItem(IWireableElementViewModel wireableElement)
        {
            WireableElement = wireableElement;
        }

        public string IOName { get { return WireableElement.ToolTipContent; } }

        public IWireableElementViewModel WireableElement { get; set; }
    }
}
