/*
 * Represents one memory tag row: name, data type, retentive flag, initial value and description.
 * Each public setter first sends the value to the tag manager through SetRuntimeProperty and
 * commits it, raising TagPropertyChanged, only when the manager accepts; InitialValue instead
 * keeps a refused value and marks a column error. The SetValue(string, object) override writes a
 * field without the manager, raises PropertyChanged and returns the value it replaced.
 */
using System;
using System.Text;
using Microsoft.VisualStudio.Shell;
using System.Windows.Forms;
using JALROTIX.CommonLibrary;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;
using JALROTIX.PVcBridgePackage.Interfaces;

namespace JALROTIX.PVcTagEditorPackage.VM
{
    public class VMMemTag : VMTagBase
    {
        private DataType _dtype;
        private string _name;
        private string _desc;
        private bool  _retainValue;
        private object _initValue;
        private object _lastInitValue;

        public VMMemTag(int id, string name, DataType type, bool retainValue, object initValue, string desc)
        {
            _id = id;
            _name = name;
            _dtype = type;
            _retainValue = retainValue;
            _initValue = SetValue(type, initValue);
            _desc = desc;
        }

        /// <summary>
        /// Copies the values but not the id, error state or _lastInitValue, so the copy has id 0
        /// until SetTagId is called; the type goes through its description and back.
        /// </summary>
        public VMMemTag(VMMemTag tag)
        {
            _name = tag.Name;
            _dtype = DataTypes.FromDesc(tag.Type);
            _retainValue = tag.Retentive;
            _initValue = tag.InitialValue;
            _desc = tag.Description;
        }

        /// <summary>
        /// Returns 1 when the manager accepts, 0 when it refuses and -1 when no manager is found,
        /// matching VerifyResult Ok, Fail and NothingToVerify.
        /// </summary>
        protected override int SetRuntimeProperty(string name, object value)
        {
            IPVcTagManager tmgr = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcTagManager;
            if (tmgr == null)
            {
                return -1;
            }
            bool b = tmgr.SetMemoryTagProperty(_id, name, value);
            if (b)
            {
                return 1; 
            }
            return 0;
        }
        public string Name 
        {
            set
            {
                if (_name != value)
                {
                    int rval = SetRuntimeProperty("Name", value);
                    // Any result other than 1, including -1 for a missing manager, shows the
                    // unique-name message and leaves the name unchanged.
                    if (rval == 1)
                    {
                        string oldVal = _name;
                        _name = value;
                        ClearErrorInfo("Name");
                        NotifyTagPropertyChanged("Name", oldVal, _name);
                    }
                    else
                    {
                        MessageBox.Show(PVcTagEditorPkgStrRes.TagNameMustUnique,
                            PVcTagEditorPkgStrRes.InvalidValue,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                }
            }
            get { return _name; }
        }

        public string Type
        {
            set
            {
                // The description becomes a DataType and then the integer code the manager
                // expects; that code, not the description, goes into the DataType change event.
                DataType dtype = DataTypes.FromDesc(value);
                int iType = DataTypes.GetRuntimeDataType(dtype);
                int rval = SetRuntimeProperty("DataType", iType);
                if(rval == 1)
                {
                    int oldType = DataTypes.GetRuntimeDataType(_dtype);
                    _dtype = dtype;
                    // The initial value from before the change is kept so SetValue("DataType",
                    // ...) can swap it back in.
                    _lastInitValue = InitialValue;

                    // set default value in case new type is not compatible with old type
                    if (_dtype == DataType.Boolean)
                    {
                        // Each assignment here goes through the InitialValue setter, so it is
                        // converted with the new type, sent to the manager and raises its own
                        // change event before the DataType event below.
                        InitialValue = PvcTagNameCst.BoolConstantFalse;
                    }
                    else if (_dtype == DataType.String)
                    {
                        InitialValue = PvcTagNameCst.StrConstEmpty;
                    }
                    else
                    {
                        InitialValue = PvcTagNameCst.UnsSigConstantZero;
                    }
                    NotifyTagPropertyChanged("DataType", oldType, iType);
                }
            }
            get { return DataTypes.ToDesc(_dtype); }
        }

        public bool Retentive 
        {
            set
            {
                bool oldVal = _retainValue;
                // No equality check: every set asks the manager, and a refusal leaves the flag
                // unchanged and raises nothing.
                int rval = SetRuntimeProperty("Retentive", value);
                if (rval == 1)
                {
                    _retainValue = value;
                    NotifyTagPropertyChanged("Retentive", oldVal, _retainValue);
                }
            }
            get { return _retainValue; }
        }

        public object InitialValue 
        {
            set
            {
                object oldVal = _initValue;
                // The value is converted with the current type before the manager sees it; for a
                // numeric type, text that is not a number throws FormatException here.
                object val = SetValue(_dtype, value);
                int rval = SetRuntimeProperty("InitialValue", val);
                if (rval == 1)
                {
                    _initValue = val;
                    ClearErrorInfo("InitialValue");
                    NotifyTagPropertyChanged("InitialValue", oldVal, _initValue);
                }
                else
                {
                    _initValue = val;   // must update value to display UI in case of error, otherwise, DataGrid will not update UI.
                    // Sets both the row error and the column error that the grid reads through
                    // IDataErrorInfo; a later accepted value clears the column entry.
                    SetErrorInfo("InitialValue", GeneralError, PVcTagEditorPkgStrRes.InvalidInitialValue);
                }
            }
            get { return _initValue; }
        }

        public string Description 
        {
            set
            {
                int rval = SetRuntimeProperty("Description", value);
                if (rval == 1)
                {
                    string oldVal = _desc;
                    _desc = value;
                    NotifyTagPropertyChanged("Description", oldVal, _desc);
                }
            }
            get { return _desc; }
        }

        /// <summary>
        /// Converts input to the stored form for a type: null and empty text become string.Empty
        /// for String and the zero constant otherwise; Boolean text becomes a bool when it parses
        /// and is otherwise returned as given; every other type, integer ones included, becomes a
        /// float. For example (real, "12") gives 12f, (Boolean, "True") gives true and (Boolean,
        /// "yes") gives "yes".
        /// </summary>
        private object SetValue(DataType dtype, object value)
        {
            if (value == null)
            {
                value = string.Empty;
            }
            if (string.IsNullOrEmpty(value.ToString()))
            {
                if (dtype == DataType.String)
                {
                    return string.Empty;
                }
                else
                {
                    return PvcTagNameCst.UnsSigConstantZero;
                }
            }
            if (dtype == DataType.String)
            {
                return (string)value;
            }
            // Try to parse it as a boolean first
            else if (dtype == DataType.Boolean)
            {
                bool b;
                if (Boolean.TryParse(value.ToString(), out b))
                {
                    return b;
                }
                return value;
            }

            // Try to parse it as a number
            return float.Parse(value.ToString());
        }
        /// <summary>
        /// propertName must be one of the names SetRuntimeProperty receives; any other name changes
        /// nothing and returns null.
        /// </summary>
        public override object SetValue(string propertName, object value)
        {
            object rval = null;
            if (propertName == "Name")
            {
                rval = Name;
                _name = (string)value; 
                // Name can be duplicated, we just need to do a soft setup
                NotifyPropertyChanged("Name");
            }
            else if (propertName == "DataType")
            {
                rval = DataTypes.GetRuntimeDataType(_dtype);
                // Here value is the runtime integer type code, and the returned old value is a
                // code too.
                int iDataType = (int)(value);
                _dtype = DataTypes.GetDataType(iDataType);
                // Swap initial values
                object tmpVal = InitialValue;
                _initValue = SetValue(_dtype, _lastInitValue);
                _lastInitValue = tmpVal;
                // Need to notify that the initial value has changed as well
                NotifyPropertyChanged("Type");
                NotifyPropertyChanged("InitialValue");
            }
            else if (propertName == "Retentive")
            {
                rval = Retentive; 
                _retainValue = (bool)value; 
                NotifyPropertyChanged("Retentive");
            }
            else if (propertName == "InitialValue")
            {
                rval = InitialValue; 
                _initValue = value; 
                NotifyPropertyChanged("InitialValue");
            }
            else if (propertName == "Description")
            {
                rval = Description;
                _desc = (string)value; 
                NotifyPropertyChanged("Description");
            }
            return rval;
        }

        public override string ToTabbedString()
        {
            StringBuilder sb = new StringBuilder();
            // Five fields in VMMemTagProperty column order, each followed by a tab, with the type
            // as its description and Retentive as True or False.
            sb.AppendFormat("{0}\t{1}\t{2}\t{3}\t{4}\t", this.Name, this.Type, this.Retentive, this.InitialValue, this.Description);
            return sb.ToString();
        }

        
    }
}
