/*
 * Carries a property name with its value before and after a change, for the TagPropertyChanged
 * event of VMTagBase; VMMemTag passes runtime values, so a "DataType" change carries integer type
 * codes rather than type descriptions.
 */
using System;

namespace JALROTIX.PVcTagEditorPackage.VM
{
    public delegate void TagPropertyChangedEventHandler(object sender, TagPropertyChangedEventArgs e);

    public class TagPropertyChangedEventArgs : EventArgs
    {
        private string _name;
        private object _oldValue;
        private object _newValue;

        public TagPropertyChangedEventArgs(string propertyName, object oldValue, object newValue)
        {
            _name = propertyName; 
            _oldValue = oldValue;
            _newValue = newValue;
        }

        public string PropertyName
        {
            get { return _name; }
        }

        public object OldValue
        {
            get { return _oldValue; }
        }

        public object NewValue
        {
            get { return _newValue; }
        }
    }
}
