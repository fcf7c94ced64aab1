/*
 * Wraps either a WPF or a Windows Forms data object so one instance can be handed to code
 * expecting either interface. Each constructor sets exactly one of the two wrapped fields, and
 * every member checks the WPF field first and otherwise uses the Forms one. Only the
 * string-and-flag GetData looks deeper: it follows two private fields by reflection to reach an
 * object of the other framework's interface and reads from that. Presence checks, format lists and
 * writes always go straight to the wrapped object.
 */
using System;
using System.Reflection;

namespace ZalveLia.Workbench.WpfUtilities {
    public class DataObjectWrapper : System.Windows.IDataObject, System.Windows.Forms.IDataObject {
        /// <summary>
        /// Set only by the WPF constructor; null when the Forms constructor was used.
        /// </summary>
        readonly System.Windows.IDataObject _inner;
        /// <summary>
        /// Set only by the Forms constructor; null when the WPF constructor was used.
        /// </summary>
        readonly System.Windows.Forms.IDataObject _innerForm;

        public DataObjectWrapper(System.Windows.IDataObject inner) {
            this._inner = inner;
            this._innerForm = null;
        }

        public DataObjectWrapper(System.Windows.Forms.IDataObject inner) {
            this._inner = null;
            this._innerForm = inner;
        }

        /// <summary>
        /// GetData(Type) and GetData(string) both end up here, so all reads share this reflection
        /// path.
        /// </summary>
        public object GetData(string format, bool autoConvert) {
            if (this._inner != null) {
                // The field is looked up on the runtime type of the wrapped object, so a type
                // without a private "_innerData" field skips straight to the direct read.
                var fi = this._inner.GetType().GetField("_innerData", BindingFlags.NonPublic | BindingFlags.Instance);
                if (fi != null) {
                    var innerdata1 = fi.GetValue(this._inner);

                    // The same field name is looked up a second time on the first value's own
                    // type; the second value is used only if it casts to the Forms interface.
                    fi = innerdata1.GetType().GetField("_innerData", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (fi != null) {
                        var innerdata2 = fi.GetValue(innerdata1) as System.Windows.Forms.IDataObject;

                        if (innerdata2 != null) {
                            return innerdata2.GetData(format, autoConvert);
                        }
                    }
                }
                // Reached when either field lookup or the final cast gives null.
                return this._inner.GetData(format, autoConvert);
            }
            if (this._innerForm != null) {
                // Mirrors the WPF branch, but with the field name "innerData" and a cast to the
                // WPF interface.
                var fi = this._innerForm.GetType().GetField("innerData", BindingFlags.NonPublic | BindingFlags.Instance);
                if (fi != null) {
                    var innerdata1 = fi.GetValue(this._innerForm);

                    fi = innerdata1.GetType().GetField("innerData", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (fi != null) {
                        var innerdata2 = fi.GetValue(innerdata1) as System.Windows.IDataObject;

                        if (innerdata2 != null) {
                            return innerdata2.GetData(format, autoConvert);
                        }
                    }
                }
                return this._innerForm.GetData(format, autoConvert);
            }
            // Both fields are null, which happens only when a constructor was given null.
            return null;
        }

        public object GetData(Type format) {
            if (format == null) {
                return null;
            }

            // The type's full name becomes the format string; for example, typeof(System.String)
            // reads format "System.String" with autoConvert true.
            return this.GetData(format.FullName);
        }

        public object GetData(string format) {
            return this.GetData(format, true);
        }

        /// <summary>
        /// Unlike GetData, the presence checks never unwrap and ask the wrapped object directly.
        /// </summary>
        public bool GetDataPresent(string format, bool autoConvert) {
            if (this._inner != null) {
                return this._inner.GetDataPresent(format, autoConvert);
            }
            return this._innerForm.GetDataPresent(format, autoConvert);
        }

        public bool GetDataPresent(Type format) {
            if (this._inner != null) {
                return this._inner.GetDataPresent(format);
            }
            return this._innerForm.GetDataPresent(format);
        }

        public bool GetDataPresent(string format) {
            if (this._inner != null) {
                return this._inner.GetDataPresent(format);
            }
            return this._innerForm.GetDataPresent(format);
        }

        public string[] GetFormats(bool autoConvert) {
            if (this._inner != null) {
                return this._inner.GetFormats(autoConvert);
            }
            return this._innerForm.GetFormats(autoConvert);
        }

        public string[] GetFormats() {
            if (this._inner != null) {
                return this._inner.GetFormats();
            }
            return this._innerForm.GetFormats();
        }

        /// <summary>
        /// The Forms interface takes autoConvert before data, so the arguments are reordered when
        /// forwarding.
        /// </summary>
        public void SetData(string format, object data, bool autoConvert) {
            if (this._inner != null) {
                this._inner.SetData(format, data, autoConvert);
                return;
            }
            this._innerForm.SetData(format, autoConvert, data);
        }

        public void SetData(Type format, object data) {
            if (this._inner != null) {
                this._inner.SetData(format, data);
                return;
            }
            this._innerForm.SetData(format, data);
        }

        public void SetData(string format, object data) {
            if (this._inner != null) {
                this._inner.SetData(format, data);
                return;
            }
            this._innerForm.SetData(format, data);
        }

        public void SetData(object data) {
            if (this._inner != null) {
                this._inner.SetData(data);
                return;
            }
            this._innerForm.SetData(data);
        }

        /// <summary>
        /// This overload has the Forms interface's parameter order and is reordered for the WPF
        /// call instead.
        /// </summary>
        public void SetData(string format, bool autoConvert, object data) {
            if (this._inner != null) {
                this._inner.SetData(format, data, autoConvert);
                return;
            }
            this._innerForm.SetData(format, autoConvert, data);
        }
    }
}
