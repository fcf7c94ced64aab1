/*
 * Declares a window component that holds a decimal value with minimum and maximum bounds, a
 * settable value type, and an event raised when the value changes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SELDALOR.UI.Framework
{
    public interface IIntegerControl : IComponent, IDropTarget, IWin32Window
    {
        event EventHandler ValueChanged;

        decimal Maximum { get; set; }
        decimal Minimum { get; set; }
        Type ValueType { get; set; }
        decimal Value { get; set; }

    }
}
