/*
 * Adapts one data object, from either WPF or Windows Forms, for code expecting either interface.
 * It holds at most one of two inner references, and its members forward to whichever is set,
 * checking the WPF one first. GetData also uses reflection to look two private fields deep for an
 * object of the other framework and reads from that directly, falling back to the held object.
 * WrapDragEventArgs hands Windows Forms drag handlers wrapped data and copies their chosen effect
 * back.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Reflection;
using ZalveLia.Acf;

namespace ZalveLia.Workbench.Core.Shell
{
    public class DataObjectWrapper : System.Windows.Forms.IDataObject, IDataObjectWrapper, System.Windows.IDataObject, IAcfPart
    {
        /// <summary>The part itself is the object to lock on (IAcfPart).</summary>
        public object SyncRoot { get { return this; } }

        /// <summary>
        /// _inner and _innerForm: at most one is non-null. Every constructor and Initialize
        /// overload sets one and nulls the other, and the parameterless constructor leaves both
        /// null.
        /// </summary>
        private System.Windows.IDataObject _inner;
        private System.Windows.Forms.IDataObject _innerForm;

        public DataObjectWrapper()
        {
        }

        public DataObjectWrapper(System.Windows.IDataObject inner)
        {
            _inner = inner;
            _innerForm = null;
        }
        public DataObjectWrapper(System.Windows.Forms.IDataObject inner)
        {
            _inner = null;
            _innerForm = inner;
        }

        #region IDataObjectWrapper Members

        /// <summary>
        /// Lets a part created empty by the factory be pointed at a data object later, or
        /// repointed; calling it replaces whatever was wrapped before.
        /// </summary>
        public void Initialize(System.Windows.IDataObject inner)
        {
            _inner = inner;
            _innerForm = null;
        }

        public void Initialize(System.Windows.Forms.IDataObject inner)
        {
            _inner = null;
            _innerForm = inner;
        }
        #endregion

        #region IDataObject Members

        public object GetData(string format, bool autoConvert)
        {
            try
            {
                if (_inner != null)
                {
                    // Reflection walk: reads the held WPF object's private _innerData field, then
                    // the same-named field of that value. If the final value is a Windows Forms
                    // data object, the read goes to it directly. A missing field, or a value of
                    // another type, drops through to the plain read below.
                    FieldInfo field = _inner.GetType().GetField("_innerData", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (field != null)
                    {
                        object value = field.GetValue(_inner);
                        field = value.GetType().GetField("_innerData", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (field != null)
                        {
                            System.Windows.Forms.IDataObject val = field.GetValue(value) as System.Windows.Forms.IDataObject;
                            if (val != null)
                            {
                                return val.GetData(format, autoConvert);
                            }
                        }
                    }
                    return _inner.GetData(format, autoConvert);
                }
                else if (_innerForm != null)
                {
                    // Mirror of the branch above for a held Windows Forms object, using fields
                    // named innerData without the underscore and looking for a WPF data object at
                    // the end.
                    FieldInfo field = _innerForm.GetType().GetField("innerData", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (field != null)
                    {
                        object value = field.GetValue(_innerForm);
                        field = value.GetType().GetField("innerData", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (field != null)
                        {
                            System.Windows.IDataObject val = field.GetValue(value) as System.Windows.IDataObject;
                            if (val != null)
                            {
                                return val.GetData(format, autoConvert);
                            }
                        }
                    }
                    return _innerForm.GetData(format, autoConvert);
                }
            }
            catch (InvalidCastException)
            {
                // when shell tab is enabled ctrl+v will cause this exception.
            }
            // Reached when neither inner object is set or when an InvalidCastException was
            // swallowed; callers get null in both cases.
            return null;
        }

        public object GetData(Type format)
        {
            if (format == null)
            {
                return null;
            }
            // Uses the type's full name as the format string, e.g. typeof(System.String) looks up
            // "System.String", and goes through the string overload, so auto-conversion is on.
            return this.GetData(format.FullName);
        }

        public object GetData(string format)
        {
            return GetData(format, true);
        }

        public bool GetDataPresent(string format, bool autoConvert)
        {
            // Unlike GetData, the presence checks, format lists and SetData overloads forward to
            // the held object without reflection and need one inner object to be set.
            if (_inner != null)
            {
                return _inner.GetDataPresent(format, autoConvert);
            }
            return _innerForm.GetDataPresent(format, autoConvert);
        }

        public bool GetDataPresent(Type format)
        {
            if (_inner != null)
            {
                return _inner.GetDataPresent(format);
            }
            return _innerForm.GetDataPresent(format);
        }

        public bool GetDataPresent(string format)
        {
            if (_inner != null)
            {
                return _inner.GetDataPresent(format);
            }
            return _innerForm.GetDataPresent(format);
        }

        public string[] GetFormats(bool autoConvert)
        {
            if (_inner != null)
            {
                return _inner.GetFormats(autoConvert);
            }
            return _innerForm.GetFormats(autoConvert);
        }

        public string[] GetFormats()
        {
            if (_inner != null)
            {
                return _inner.GetFormats();
            }
            return _innerForm.GetFormats();
        }

        public void SetData(string format, object data, bool autoConvert)
        {
            if (_inner != null)
            {
                _inner.SetData(format, data, autoConvert);
                return;
            }
            // The Windows Forms interface takes autoConvert before data, so the arguments are
            // reordered here; the overload with that order below maps back the other way for the
            // WPF side.
            _innerForm.SetData(format, autoConvert, data);
        }

        public void SetData(Type format, object data)
        {
            if (_inner != null)
            {
                _inner.SetData(format, data);
                return;
            }
            _innerForm.SetData(format, data);
        }

        public void SetData(string format, object data)
        {
            if (_inner != null)
            {
                _inner.SetData(format, data);
                return;
            }
            _innerForm.SetData(format, data);
        }

        public void SetData(object data)
        {
            if (_inner != null)
            {
                _inner.SetData(data);
                return;
            }
            _innerForm.SetData(data);
        }

        public void SetData(string format, bool autoConvert, object data)
        {
            if (_inner != null)
            {
                _inner.SetData(format, data, autoConvert);
                return;
            }
            _innerForm.SetData(format, autoConvert, data);
        }

        public static void WrapDragEventArgs(System.Windows.Forms.DragEventArgs args, Action<System.Windows.Forms.DragEventArgs> action)
        {
            // Only Data is replaced with a wrapper; key state, cursor position, allowed effect and
            // current effect are copied as they are.
            System.Windows.Forms.DragEventArgs argsLocal = new System.Windows.Forms.DragEventArgs(new DataObjectWrapper(args.Data), args.KeyState, args.X, args.Y, args.AllowedEffect, args.Effect);
            action.Invoke(argsLocal);
            // The action sees the copy, so its chosen drop effect is written back onto the
            // original args; no other change to the copy is carried over.
            args.Effect = argsLocal.Effect;
        }

        #endregion
    }
}
