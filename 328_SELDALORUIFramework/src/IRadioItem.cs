/*
 * Declares a generic checkable item with a typed value and an event for checked-state changes.
 */
using System;


namespace SELDALOR.UI.Framework
{
    public interface IRadioItem<T>
    {
        event EventHandler CheckedChanged;
        bool Checked { get; set; }
        T Value { get; set; }
    }
}
