/*
 * Base for tag rows: holds the tag id used in tag manager calls, a row error and a per-column
 * error map exposed through IDataErrorInfo, and two events. TagPropertyChanged carries a
 * property's old and new values, while PropertyChanged carries only its name. The virtual defaults
 * refuse every runtime write, apply nothing in SetValue and give an empty tabbed string, so
 * subclasses supply the real behavior.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using JALROTIX.CommonLibrary;

namespace JALROTIX.PVcTagEditorPackage.VM
{
    public class VMTagBase : IDataErrorInfo, INotifyPropertyChanged
    {
        protected int _id;

        public int GetTagId()
        {
            return _id;
        }

        public void SetTagId(int id)
        {
            _id = id;
        }

        /// <summary>
        /// 0 is VerifyResult.Fail, so a subclass that does not override this has every write
        /// treated as refused.
        /// </summary>
        protected virtual int SetRuntimeProperty(string name, object value)
        {
            return 0;
        }

        public virtual object SetValue(string propertName, object value)
        {
            return null;
        }

        protected string _errorDesc = PvcTagNameCst.stringEmpty;
        protected Dictionary<string, string> _errorInfo = new Dictionary<string, string>();
        /// <summary>
        /// Row-level text that subclasses pass as the row error when they mark a column error.
        /// </summary>
        protected string GeneralError = PVcTagEditorPkgStrRes.TagContainsInvalidProperty;

        protected virtual string GetErrorDesc(string columnName)
        {
            if (_errorInfo.ContainsKey(columnName))
            {
                return _errorInfo[columnName];
            }
            return string.Empty;
        }

        /// <summary>
        /// Clearing any one column also clears the row error, even if other columns still hold
        /// errors.
        /// </summary>
        protected virtual void ClearErrorInfo(string columnName)
        {
            _errorDesc = PvcTagNameCst.stringEmpty;
            if (_errorInfo.ContainsKey(columnName))
            {
                _errorInfo.Remove(columnName);
            }
        }

        /// <summary>
        /// A later call for the same column replaces its text rather than adding to it.
        /// </summary>
        protected virtual void SetErrorInfo(string columnName, string rowError, string columnError)
        {
            _errorDesc = rowError;
            _errorInfo[columnName] = columnError;
        }

        public virtual string ToTabbedString()
        {
            return PvcTagNameCst.stringEmpty;
        }
        #region IDataErrorInfo Members

        public string Error
        {
            get { return _errorDesc; }
        }

        /// <summary>
        /// Columns with no entry give an empty string, which IDataErrorInfo consumers treat as
        /// valid.
        /// </summary>
        public string this[string columnName]
        {
            get { return GetErrorDesc(columnName); }
        }

        #endregion IDataErrorInfo Members

        #region ITagPropertyChange Members

        public event TagPropertyChangedEventHandler TagPropertyChanged;

        protected void NotifyTagPropertyChanged(string info, object oldValue, object newValue)
        {
            if (TagPropertyChanged != null)
            {
                TagPropertyChanged(this, new TagPropertyChangedEventArgs(info, oldValue, newValue));
            }
        }
        #endregion ITagPropertyChange Members

        #region IPropertyContainer Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion IPropertyContainer Members
    }
}
