/*
 * Holds an ordered list of named values with unique keys, plus a selected key, and is converted
 * through CustomEnumConverter. AddValue throws on a duplicate key, SelectedText accepts only a key
 * already added, and SelectedValue finds the selection by a linear scan.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace ZalveLia.ObviFen.ComponentModel.TypeConverters
{
    /// <summary>
    /// نمونه ای برای نوع Enum سفارشی
    /// </summary>
    [TypeConverter(typeof(CustomEnumConverter))]
    public class CustomEnum
    {
        // store items in a list:
        private List<KeyValuePair<string, object>> _values = new List<KeyValuePair<string, object>>();

        // return list of keys:
        public IEnumerable<string> Keys
        {
            get { return _values.Select(p => p.Key); }
        }

        private string _selectedText;
        public string SelectedText
        {
            get
            {
                return _selectedText;
            }
            set
            {
                // A key that has not been added is ignored silently and the previous selection
                // stays.
                if (ContainsKey(value))
                {
                    _selectedText = value;
                }
            }
        }

        public object SelectedValue
        {
            get
            {
                foreach (KeyValuePair<string, object> v in _values)
                {
                    if (v.Key == _selectedText)
                        return v.Value;
                }

                // With no selection, or a selection that matches no key, the result is null.
                return null;
            }
        }

        // check is key exists:
        private bool ContainsKey(string key)
        {
            foreach (KeyValuePair<string, object> v in _values)
            {
                if (v.Key == key)
                    return true;
            }

            return false;
        }

        // add new item with check:
        public void AddValue(string key, object value)
        {
            if (!ContainsKey(key))
            {
                _values.Add(new KeyValuePair<string, object>(key, value));
            }
            else
                throw new System.Exception();
        }

        // we need to override this for internal checks:
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            CustomEnum ce = (CustomEnum)obj;
            // Two instances of the same runtime type are equal when their selected keys match,
            // whatever values they hold.
            return _selectedText == ce._selectedText;
        }

        // and do not touch this:
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
