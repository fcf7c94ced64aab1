/*
 * Presents one runtime Ingredient of a recipe as a bindable row: each editable property is first
 * pushed to the recipe manager service, and the local Ingredient is changed and PropertyChanged
 * raised only when the service reports success. Raising a change also asks the parent RecipeVM to
 * revalidate its other ingredients, while the IDataErrorInfo indexer hands each column's check to
 * RecipeValidator. The Value column is not stored here; it is read and written per dataset, using
 * the parent's selected dataset. ToString and FromString give a tab-separated text form of one
 * row.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using Microsoft.VisualStudio.Shell;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcRecipeManager;
using JALROTIX.CommonLibrary.Runtime.RecipeManager;
using JALROTIX.PVcBridgePackage.Interfaces;
using System.Windows;

namespace JALROTIX.PVcRecipePackage.ViewModel
{
    public class IngredientVM
        : INotifyPropertyChanged
        , IDataErrorInfo
    {
        #region Variables

        private IPVcRecipeManager _RecipeManager;
        private Ingredient _data;
        #endregion

        #region Constructor
        public IngredientVM(RecipeVM parent, Ingredient data)
        {
            Parent = parent;
            _data = data;
        }
        #endregion
        #region Properties
        public int Id
        {
            get { return _data.Id; }
        }

        public string Name
        {
            get { return _data.Name; }
            set
            {
                // Setting the same text again is skipped, so no service call or notification
                // happens.
                if (_data.Name != value)
                {
                    if (SetRuntimeProperty("Name", value))
                    {
                        _data.Name = value;
                        OnPropertyChanged("Name");
                    }
                }
            }
        }

        public double? MaxValue
        {
            get { return _data.MaxValue; }
            set
            {

                // Limits apply only to numeric ingredients; for other types a non-null value is
                // ignored and only clearing to null goes through, whatever the service returns.
                if (DataType == IngredientDataType.Numeric)
                {
                    if (SetRuntimeProperty("MaxValue", value))
                    {
                        if (value != null)
                        {
                            _data.MaxValue = (double)value;
                        }
                        else
                        {
                            _data.MaxValue = null;
                        }
                        // The validators receive the whole ingredient, so a change to one limit
                        // can change the verdict on the other; both columns are re-queried.
                        OnPropertyChanged("MaxValue");
                        OnPropertyChanged("MinValue");
                    }
                }
                else
                {
                    if (value == null)
                    {
                        SetRuntimeProperty("MaxValue", null);
                        _data.MaxValue = null;
                    }
                }
            }
        }

        public double? MinValue
        {
            get { return _data.MinValue; }
            set
            {
                if (DataType == IngredientDataType.Numeric)
                {
                    if (SetRuntimeProperty("MinValue", value))
                    {
                        if (value != null)
                        {
                            _data.MinValue = (double)value;
                        }
                        else
                        {
                            _data.MinValue = null;
                        }
                        // Mirrors MaxValue: both limit columns are refreshed together.
                        OnPropertyChanged("MaxValue");
                        OnPropertyChanged("MinValue");
                    }
                }
                else
                {
                    if (value == null)
                    {
                        SetRuntimeProperty("MinValue", null);
                        _data.MinValue = null;
                    }
                }
            }
        }

        public string Tag
        {
            get { return _data.Tag; }
            set
            {
                if (_data.Tag != value)
                {
                    if (SetRuntimeProperty("Tag", value))
                    {
                        _data.Tag = value;
                        OnPropertyChanged("Tag");
                    }
                }
            }
        }

        public IngredientDataType DataType
        {
            // The service stores the type as an int; Int2DataType turns it back into the enum.
            get { return Int2DataType(_data.DataType); }
            set
            {
                if (_data.DataType != (int)value)
                {
                    if (SetRuntimeProperty("DataType", (int)value))
                    {
                        _data.DataType = (int)value;
                        OnPropertyChanged("DataType");
                        // Because DataType now reads String, these assignments take the
                        // non-numeric branch of the MinValue and MaxValue setters, which send null
                        // to the service and clear the local limits.
                        if (DataType == IngredientDataType.String)
                        {
                            MinValue = null;
                            MaxValue = null;
                            OnPropertyChanged("MinValue");
                            OnPropertyChanged("MaxValue");
                        }
                        // Value is re-announced so its validation is re-queried against the new
                        // type.
                        OnPropertyChanged("Value");
                    }
                }
            }
        }

        public string Value
        {
            get
            {
                // Without a parent there is no selected dataset to read, so bindings see null.
                if (Parent == null)
                {
                    return null;
                }
                return GetDatasetValue(Parent.SelectedDataset);
            }
            set
            {
                // Writes go to whichever dataset the parent currently has selected; the local
                // Ingredient holds no value.
                SetDatasetValue(Parent.SelectedDataset, value);
            }
        }

        public string Error
        {
            // No object-level error is reported; all messages come from the per-column indexer.
            get { return null; }
        }

        /// <summary>
        /// WPF asks this indexer for the bound column name; null means valid, and any column not
        /// listed here is always reported valid.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string message = null;

                switch (columnName)
                {
                    case "Name":
                        message = RecipeValidator.ValidateIngredientName(this, Name);
                        break;
                    case "Tag":
                        message = RecipeValidator.ValidateIngredientTag(Tag);
                        break;
                    case "DataType":
                        message = RecipeValidator.ValidateIngredientDataType(this);
                        break;
                    case "MinValue":
                        message = RecipeValidator.ValidateIngredientMinValue(this);
                        break;
                    case "MaxValue":
                        message = RecipeValidator.ValidateIngredientMaxValue(this);
                        break;
                    case "Value":
                        message = RecipeValidator.ValidateIngredientValue(this);
                        break;
                }

                return message;
            }
        }

        /// <summary>
        /// Assume all the values are valid (data type, min, max, ... )
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Fields follow the order FromString reads them: Name, Tag, DataType as its enum name,
            // MinValue, MaxValue, Value. A null limit appends nothing, so a string ingredient
            // becomes e.g. "Label\tT1\tString\t\t\tabc" and reads back with null limits.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(this.Name);
            stringBuilder.Append("\t");
            stringBuilder.Append(this.Tag);
            stringBuilder.Append("\t");
            stringBuilder.Append(this.DataType);
            stringBuilder.Append("\t");
            stringBuilder.Append(this.MinValue);
            stringBuilder.Append("\t");
            stringBuilder.Append(this.MaxValue);
            stringBuilder.Append("\t");
            stringBuilder.Append(this.Value);
            
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Try to set itself with this string
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public bool FromString(string text)
        {
            // Returns false only for null or empty text; any other text returns true even if the
            // service rejected some fields.
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            // Fields are applied in order through the property setters, so each goes through the
            // runtime service; DataType comes before the limits so the numeric check in MinValue
            // and MaxValue sees the new type. Fewer than six fields leave the remaining properties
            // unchanged.
            string[] items = text.Split('\t');

            int itemIndex = 0;
            bool bStop = false;
            foreach (string item in items)
            {
                switch (itemIndex)
                {
                    case 0: // Name
                        Name = item;
                        break;
                    case 1: // Tag
                        Tag = item;
                        break;
                    case 2: // Data Type
                        // Case-insensitive match, e.g. "numeric" or "STRING"; unknown text falls
                        // back to Numeric.
                        if (string.Compare(item, "Numeric", true) == 0)
                        {
                            DataType = IngredientDataType.Numeric;
                        }
                        else if (string.Compare(item, "String", true) == 0)
                        {
                            DataType = IngredientDataType.String;
                        }
                        else // Default to Numeric
                        {
                            DataType = IngredientDataType.Numeric;
                        }
                        break;
                    case 3: // Min Value
                        if (string.IsNullOrEmpty(item))
                        {
                            MinValue = null;
                        }
                        else
                        {
                            // Unparseable text becomes 0.0, not null, e.g. "abc" sets MinValue to
                            // 0.
                            MinValue = Text2Double(item);
                        }
                        break;
                    case 4: // Max Value
                        if (string.IsNullOrEmpty(item))
                        {
                            MaxValue = null;
                        }
                        else
                        {
                            MaxValue = Text2Double(item);
                        }
                        break;
                    case 5: // Value
                        Value = item;
                        break;
                    // A seventh field ends the loop, so it and any later fields are ignored.
                    default:
                        bStop = true;
                        break;
                }
                itemIndex++;
                if (bStop)
                {
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// Asks the service for this ingredient's value in the given dataset, addressed by recipe
        /// Id, ingredient Id and dataset Index; a null result becomes an empty string.
        /// </summary>
        public string GetDatasetValue(DatasetVM dataset)
        {
            object value = null;
            RecipeManager.GetDatasetValue(Parent.Id, Id, dataset.Index, out value);
            if (value != null)
            {
                return value.ToString();
            }
            return "";
        }
        #endregion
        #region Internal APIs
        /// <summary>
        /// double.TryParse uses the current culture's number format and yields 0 when the text
        /// cannot be parsed.
        /// </summary>
        private double Text2Double(string text)
        {
            double value = 0.0;
            try
            {
                double.TryParse(text, out value);
            }
            catch (Exception ex)
            {
                value = 0.0;
            }
            return value;
        }

        /// <summary>
        /// Code 1 is String; 2 and any other code, including 0, give Numeric.
        /// </summary>
        private IngredientDataType Int2DataType(int code)
        {
            IngredientDataType Type = IngredientDataType.Numeric;
            switch (code)
            {
                case 1:
                    Type = IngredientDataType.String;
                    break;
                case 2:
                    Type = IngredientDataType.Numeric;
                    break;
            }
            return Type;
        }

        /// <summary>
        /// Returns the service's verdict; callers update local state and notify only when it is
        /// true.
        /// </summary>
        private bool SetRuntimeProperty(string name, object value)
        {
            return RecipeManager.SetIngredientProperty(Parent.Id, this.Id, name, value);
        }
        private bool SetDatasetValue(DatasetVM dataset, string value)
        {
            return RecipeManager.SetDatasetValue(Parent.Id, this.Id, dataset.Index, value);
        }
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Besides notifying bindings, lets the parent recipe revalidate its other ingredients
        /// against this change; with no handler attached, neither happens.
        /// </summary>
        public void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(name);
                PropertyChanged(this, args);
                //Validate others
                Parent.ValidateOtherIngredients(this, name);
            }
        }

        /// <summary>
        /// Same notification as OnPropertyChanged but without the call back into the parent recipe.
        /// </summary>
        public void ValidateProperty(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(name);
                PropertyChanged(this, args);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region RuntimeService

        /// <summary>
        /// Recipe Manager Service
        /// </summary>
        public IPVcRecipeManager RecipeManager
        {
            get
            {
                // Resolved lazily from the global service provider and cached; while no matching
                // service is found it stays null and is looked up again on the next access.
                if (_RecipeManager == null)
                {
                    _RecipeManager = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcRecipeManager;
                }
                return _RecipeManager;
            }
        }

        #endregion

        #region Parent
        /// <summary>
        /// Parent Recipe
        /// </summary>
        public RecipeVM Parent
        {
            get;
            set;
        }
        #endregion
    }
}
