/*
 * Keeps the editor-side state of one recipe ingredient and pushes each edit to the recipe manager
 * service from the shell's global service provider. Name, TagName, DataType, MinValue and MaxValue
 * are sent to the service, and so are the 50 data set slots. When the service rejects a value, the
 * value is still stored and an error is recorded per column, which the IDataErrorInfo members
 * report. The description provider at the bottom gives the class 50 extra properties named
 * DATASET_01 to DATASET_50, so property-based binding can read and write each slot as its own
 * column. Every service call passes _recipeId and _id, and _id stays 0 until Id is assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcRecipeManager;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;


namespace JALROTIX.PVcRecipePackage.VM
{
   /// <summary>
   /// The attribute routes TypeDescriptor queries for this class through
   /// IngredientDescriptionProvider, which adds the per-data-set properties.
   /// </summary>
   [TypeDescriptionProvider(typeof(IngredientDescriptionProvider))]
   public class VMIngredient : IDataErrorInfo, INotifyPropertyChanged
   {
        /// <summary>
        /// Slot count, and the length of _dataSets. IngredientTypeDescriptor also creates exactly
        /// 50 descriptors, so the two counts line up.
        /// </summary>
        const int Max = 50;
 
        string _name;
        string _tagName;
        IngredientDT _dataType;
        /// <summary>
        /// The constructor fills every element, so lookups by Name never meet a null slot.
        /// </summary>
        DataSetInfo[] _dataSets = new DataSetInfo[Max];
        int _id;
        int _recipeId;
        double? _minValue;
        double? _maxValue;

        /// <summary>
        /// Supplies the display order used as the service's data set index, and the list of data
        /// sets in use that ReverifyDataSet walks.
        /// </summary>
        RecipeEditorVM _recipeEditorVM;

        /// <summary>
        /// Row-level text returned by Error. _errorInfo holds one message per column name, and
        /// GeneralError is the row text used by most setters.
        /// </summary>
        protected string _errorDesc = "";
        protected Dictionary<string, string> _errorInfo = new Dictionary<string, string>();
        protected string GeneralError = PVcRecipePkgStrRes.IngredientContainsInvalidProperty;
        public VMIngredient(RecipeEditorVM recipeEditorVM, int recipeId, string name)
        {
            _recipeEditorVM = recipeEditorVM;
            _recipeId = recipeId;
            _name = name;
            _dataType = IngredientDT.Numeric;

            // Builds two-digit slot names: i=0 gives "DATASET_01", i=8 gives "DATASET_09", i=9
            // gives "DATASET_10", and i=49 gives "DATASET_50".
            for (int i = 0; i < Max; ++i)
            {
                string no = "DATASET_";
                if ((i + 1) < 10)
                {
                    no += "0" + (i + 1);
                }
                else
                {
                    no += (i + 1);
                }
                _dataSets[i] = new DataSetInfo(no);
            }
        }


        /// <summary>
        /// Linear search by slot name. It returns null both when no slot matches and when the
        /// matching slot holds no value.
        /// </summary>
        public object getDataSetValue(string name)
        {
            object value = null;
            for (int i = 0; i < Max; ++i)
            {
                if (_dataSets[i].Name == name)
                {
                    value = _dataSets[i].Value;
                    break;
                }
            }

            return value;
        }

        /// <summary>
        /// Returns -1 when the service cannot be obtained, 1 when the service accepts the value,
        /// and 0 when it refuses it.
        /// </summary>
        protected int SetRuntimeDSValue(int index, object value)
        {

            IPVcRecipeManager recipeService = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcRecipeManager;
            if (recipeService == null) return -1;// ERROR_UNKNOWN;

            var ret = recipeService.SetDatasetValue(_recipeId, _id, index, value);
            if (ret == true) return 1;// ERROR_SUCCESS;
            return 0;// ERROR_INVALID_OPERATION;

        }

        /// <summary>
        /// Only the first slot with a matching name is updated, and an unknown name changes
        /// nothing.
        /// </summary>
        public void setDataSetValue(string name, object val)
        {
            for (int i = 0; i < Max; ++i)
            {
                if (_dataSets[i].Name == name)
                {
                    // The service is addressed by the data set's display order from the editor,
                    // not by the slot position i.
                    int index = _recipeEditorVM.GetDSDisplayOrder(name);
                    var bresult = SetRuntimeDSValue(index, val);
                    if (bresult == 1) // ERROR_SUCCESS
                    {
                        this.ClearErrorInfo(name);
                        _dataSets[i].Value = val;
                    }
                    else
                    {
                        // The rejected value is kept, so the cell still shows what was entered,
                        // and the column gets an error marker.
                        _dataSets[i].Value = val;
                        this.SetErrorInfo(name, GeneralError, PVcRecipePkgStrRes.IllegalDatasetValue);
                    }

                    break;
                }
            }
        }

        protected int SetRuntimeProperty(string name, object value)
        {

            IPVcRecipeManager recipeService = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcRecipeManager;
            if (recipeService == null) return -1;// ERROR_UNKNOWN;

            var ret = recipeService.SetIngredientProperty(_recipeId, _id, name, value);
            if (ret == true) return 1;// ERROR_SUCCESS;
            return 0;// ERROR_INVALID_OPERATION;

        }

        /// <summary>
        /// Like the other service-backed setters, this one stores the value even on failure and
        /// does not raise PropertyChanged. SetName does raise it.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                var result = this.SetRuntimeProperty("Name", value);
                if (result == 1) // ERROR_SUCCESS
                {
                    this.ClearErrorInfo("Name");
                    _name = value;
                }
                else
                {
                    _name = value;
                    this.SetErrorInfo("Name", GeneralError, PVcRecipePkgStrRes.IngredientNameMustBeUnique);
                }
            }
        }


        public string TagName
        {
            get { return _tagName; }
            set
            {
                // The service key is "Tag", while errors are filed under the binding name
                // "TagName".
                var result = this.SetRuntimeProperty("Tag", value);
                if (result == 1) // ERROR_SUCCESS
                {
                    this.ClearErrorInfo("TagName");

                    _tagName = value;
                }
                else
                {
                    _tagName = value;
                    this.SetErrorInfo("TagName", GeneralError, PVcRecipePkgStrRes.InvalidTagName);
                }
            }
        }


        public IngredientDT DataTypeValue
        {
            get { return _dataType; }
        }

        public string DataType
        {
            get
            {
                if (_dataType == IngredientDT.Numeric)
                    return "Numeric";
                return "String";
            }
            // Any string other than "Numeric" maps to String. If the service refuses, _dataType
            // keeps its old value, but the data sets are still re-sent and MinValue and MaxValue
            // are still announced as changed.
            set
            {
                IngredientDT newvalue = IngredientDT.String;
                if (value == "Numeric")
                    newvalue = IngredientDT.Numeric;
                if (_dataType != newvalue)
                {
                    var result = this.SetRuntimeProperty("DataType", (int)newvalue);
                    if (result == 1)
                        _dataType = newvalue;
                    // Re-sends every in-use data set value, so the service checks each one again
                    // under the new type and the error markers are refreshed.
                    ReverifyDataSet();
                    NotifyPropertyChanged("MinValue");
                    NotifyPropertyChanged("MaxValue");
                }
            }
        }

        /// <summary>
        /// A null value is always accepted. Otherwise it must not exceed a set MaxValue: with
        /// MaxValue 10, a value of 12 skips the service call, is stored anyway and marks MinValue
        /// as invalid.
        /// </summary>
        public double? MinValue
        {
            get { return _minValue; }
            set
            {
                bool rangevalid = false;
                if (value != null)
                {
                    // This bounds test passes for every double except NaN, because comparisons
                    // with NaN are false.
                    if (value.Value <= double.MaxValue && value.Value >= double.MinValue)
                    {
                        if (MaxValue != null)
                        {
                            if (value.Value <= MaxValue.Value)
                            {
                                rangevalid = true;
                            }
                        }
                        else
                        {
                            rangevalid = true;
                        }
                    }
                }
                else rangevalid = true;

                if (rangevalid)
                {
                    // The service is contacted only after the local range check passes, and a
                    // refusal turns the result into an error as well.
                    var result = this.SetRuntimeProperty("MinValue", value);
                    if (result != 1)
                        rangevalid = false;

                }

                if (rangevalid)
                {
                    this.ClearErrorInfo("MinValue");
                    _minValue = value;
                }
                else
                {
                    _minValue = value;
                    this.SetErrorInfo("MinValue", GeneralError, PVcRecipePkgStrRes.InvalidMinValue);
                }

            }
        }

        /// <summary>
        /// Mirror of MinValue: a non-null value must not be below a set MinValue. With MinValue 5,
        /// a value of 3 is stored but marked invalid without contacting the service.
        /// </summary>
        public double? MaxValue
        {
            get { return _maxValue; }
            set
            {
                bool rangevalid = false;
                if (value != null)
                {
                    if (value.Value <= double.MaxValue && value.Value >= double.MinValue)
                    {
                        if (MinValue != null)
                        {
                            if (value.Value >= MinValue.Value)
                            {
                                rangevalid = true;
                            }
                        }
                        else
                        {
                            rangevalid = true;
                        }
                    }
                }
                else rangevalid = true;

                if (rangevalid)
                {
                    var result = this.SetRuntimeProperty("MaxValue", value);
                    if (result != 1)
                        rangevalid = false;

                }
                if (rangevalid)
                {
                    this.ClearErrorInfo("MaxValue");
                    _maxValue = value;
                }
                else
                {
                    _maxValue = value;
                    this.SetErrorInfo("MaxValue", GeneralError, PVcRecipePkgStrRes.InvalidMaxValue);
                }

            }
        }

        /// <summary>
        /// These setters change only local fields: they make no service call and leave error state
        /// untouched. SetName and SetTag raise PropertyChanged, while SetMin, SetMax and
        /// SetDataType raise nothing.
        /// </summary>
        public void SetName(string name)
        {
            _name = name;
            NotifyPropertyChanged("Name");
        }

        public void SetTag(string tag)
        {
            _tagName = tag;
            NotifyPropertyChanged("TagName");
        }
        public void SetMin(double? min)
        {
            _minValue = min;
        }
        public void SetMax(double? max)
        {
            _maxValue = max;
        }
        public void SetDataType(IngredientDT dt)
        {
            _dataType = dt;
        }

        /// <summary>
        /// Exposes the live array, so changes made through it bypass the service and error
        /// tracking.
        /// </summary>
        public DataSetInfo[] DataSets
        {
            get { return _dataSets; }
        }

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Reads each in-use data set's current value and writes it back through setDataSetValue,
        /// which triggers a fresh service call per slot.
        /// </summary>
        private void ReverifyDataSet()
        {
            var infoList = _recipeEditorVM.DataSetDispInfo;
            foreach (var dsDispInfo in infoList)
            {
                if (dsDispInfo.InUse)
                {
                    var name = dsDispInfo.Name;
                    object val = getDataSetValue(name);
                    setDataSetValue(name, val);
                }
            }
        }

        /// <summary>
        /// An empty string means the column has no error, which is what the IDataErrorInfo indexer
        /// reports for a valid cell.
        /// </summary>
        public virtual string GetErrorDesc(string columnName)
        {
            if (_errorInfo.ContainsKey(columnName))
            {
                return _errorInfo[columnName];
            }
            else
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Resets the row-level Error text even when other columns still hold entries in
        /// _errorInfo.
        /// </summary>
        public virtual void ClearErrorInfo(string columnName)
        {
            _errorDesc = "";
            if (_errorInfo.ContainsKey(columnName))
            {
                _errorInfo.Remove(columnName);
            }
        }
        /// <summary>
        /// Overwrites any earlier message for the column and replaces the row-level text.
        /// </summary>
        public virtual void SetErrorInfo(string columnName, string rowError, string columnError)
        {
            _errorDesc = rowError;
            _errorInfo[columnName] = columnError;
        }

        #region IDataErrorInfo Members

        public string Error { get { return _errorDesc; } }

        public string this[string columnName] { get { return GetErrorDesc(columnName); } }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }



   /// <summary>
   /// One instance exists per data set column, named after its slot. The parent descriptor, which
   /// is the DataSets property, only supplies ComponentType.
   /// </summary>
   public class IngredientPropertyDescriptor : PropertyDescriptor
   {
       PropertyDescriptor _parentPD;
       string _pdname;
       public IngredientPropertyDescriptor(PropertyDescriptor parentPD, string pdname)
           : base(pdname, null)
       {
           this._parentPD = parentPD;
           _pdname = pdname;
       }

       public override bool IsReadOnly
       {
           get
           {
               return false;
           }
       }

       #region PropertyDescriptor Members


       public override void ResetValue(object component)
       {
       }

       public override bool CanResetValue(object component)
       {
           return false;
       }

       public override bool ShouldSerializeValue(object component)
       {
           return true;
       }

       public override Type ComponentType
       {
           get { return this._parentPD.ComponentType; }
       }

       public override Type PropertyType
       {
           // Typed as object because a slot can hold a double, a string or null.
           get { return typeof(object); }
       }

       /// <summary>
       /// Looks up the slot whose name matches this descriptor's name.
       /// </summary>
       public override object GetValue(object component)
       {
           VMIngredient caller = component as VMIngredient;
           return caller.getDataSetValue(_pdname);
       }

       /// <summary>
       /// Nulls clear the slot and its error. For a Numeric ingredient, text is parsed and stored
       /// as a double. For a String ingredient, the value is stored as given.
       /// </summary>
       public override void SetValue(object component, object value)
       {
           VMIngredient caller = component as VMIngredient;

           if (value == null)
           {
               caller.setDataSetValue(_pdname, null);
                // Runs after setDataSetValue, so it removes any error that call recorded for a
                // service refusal.
                caller.ClearErrorInfo(_pdname);
               OnValueChanged(component, EventArgs.Empty);
               return;
           }
           // The check compares the display string of DataType, which is "Numeric" only for
           // IngredientDT.Numeric.
           if (caller.DataType == "Numeric")
           {
               double  dvl=0; 
               // Double.TryParse uses the current culture's number format.
               if (Double.TryParse((string)value, out dvl))
               {
                   caller.setDataSetValue(_pdname,   dvl);
                   OnValueChanged(component, EventArgs.Empty);

                   // As on the null path, this clears any rejection recorded by setDataSetValue
                   // just before.
                   caller.ClearErrorInfo(_pdname);
               }
               else
               {
                   // Unparseable text is still stored, so the cell keeps showing it, and both the
                   // row and column error messages are replaced.
                   caller.setDataSetValue(_pdname, value);
                   caller.SetErrorInfo(_pdname, PVcRecipePkgStrRes.InvalidValue, PVcRecipePkgStrRes.FieldContainsIllegalCharacters);

               }
           }
           else
           {
               // String ingredients are stored without parsing, and the column error is cleared
               // afterwards.
               caller.setDataSetValue(_pdname, value);
               caller.ClearErrorInfo(_pdname);

               OnValueChanged(component, EventArgs.Empty);
           }
       }

       #endregion PropertyDescriptor Members
   }


   /// <summary>
   /// Wraps the default descriptor and extends its property list with the data set columns.
   /// </summary>
   public class IngredientTypeDescriptor : CustomTypeDescriptor
   {
       /// <summary>
       /// Initializes a new IngredientTypeDescriptor
       /// </summary>
       /// <param name="parent">The parent ICustomTypeDescriptor</param>
       public IngredientTypeDescriptor(ICustomTypeDescriptor parent)
           : base(parent)
       {
       }

       /// <summary>
       /// Copies the base descriptors and appends 50 data set descriptors. For example, with 8 base
       /// properties the array has 58 entries and the new ones fill indexes 8 to 57. The names are
       /// built the same way as in the VMIngredient constructor, so each descriptor finds its slot.
       /// </summary>
       PropertyDescriptorCollection GetCustomProperties(PropertyDescriptorCollection propDescCollection)
       {
           var col = propDescCollection;
           var pdDataSets = col["DataSets"];

           var pds = new PropertyDescriptor[col.Count + 50];
           col.CopyTo(pds, 0);

           for (int i = 0; i < 50; ++i)
           {
               string no = "DATASET_";
               if ((i + 1) < 10)
               {
                   no += "0" + (i + 1);
               }
               else
               {
                   no += (i + 1);
               }
               pds[col.Count + i] = new IngredientPropertyDescriptor(pdDataSets, no);
           }

           var newpdcol = new PropertyDescriptorCollection(pds);
           return newpdcol;
       }

       #region ICustomTypeDescriptor Members
       /// <summary>
       /// Retrieves the properties, extended by the data set properties
       /// </summary>
       /// <param name="attributes">An array of Attributes</param>
       /// <returns>A PropertyDescriptorCollection</returns>
       public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
       {
           return GetCustomProperties(base.GetProperties(attributes));
       }

       /// <summary>
       /// Retrieves the properties, extended by the data set properties
       /// </summary>
       /// <returns>A PropertyDescriptorCollection</returns>
       public override PropertyDescriptorCollection GetProperties()
       {
           return GetCustomProperties(base.GetProperties());
       }
       #endregion
   }


   /// <summary>
   /// Registered through the attribute on VMIngredient. Its parameterless constructor chains to the
   /// provider TypeDescriptor currently holds for that type.
   /// </summary>
   public class IngredientDescriptionProvider : System.ComponentModel.TypeDescriptionProvider
   {
       #region Class Methods
       System.ComponentModel.ICustomTypeDescriptor td;
       /// <summary>
       /// Initializes a new IngredientDescriptionProvider using TypeDescriptor's
       /// current provider for VMIngredient as parent.
       /// </summary>
       public IngredientDescriptionProvider()
           : this(TypeDescriptor.GetProvider(typeof(VMIngredient)))
       {
       }

       /// <summary>
       /// Initializes a new IngredientDescriptionProvider using a specific parent TypeDescriptionProvider
       /// </summary>
       /// <param name="parent">The parent TypeDescriptionProvider</param>
       public IngredientDescriptionProvider(System.ComponentModel.TypeDescriptionProvider parent)
           : base(parent)
       {
       }

       /// <summary>
       /// The descriptor built on the first call is cached and returned for every later call,
       /// whatever objectType or instance is passed.
       /// </summary>
       public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
       {
           if (td == null)
           {
               td = base.GetTypeDescriptor(objectType, instance);
               td = new IngredientTypeDescriptor(td);
           }
           return td;
       }
       #endregion
   }

}
