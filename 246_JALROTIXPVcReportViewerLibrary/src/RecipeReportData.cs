/*
 * Serializable holder for one recipe entry. It keeps the recipe name, entry name, tag, data type
 * and value as text, plus optional minimum and maximum limits.
 */
using System;

namespace JALROTIX.PVcReportViewerLibrary
{
    [Serializable]
    public class RecipeReportData
    {
        #region "Local Variables"
        private string _recipename;
        private string _value;
        private string _name;
        private string _tagName;
        private string _dataType;
        /// <summary>
        /// The limits are nullable doubles, so a missing minimum or maximum stays null instead of
        /// reading as 0. Readers must check HasValue before using them.
        /// </summary>
        private Nullable<double> _minValue;
        private Nullable<double> _maxValue;
        #endregion

        #region Properties
        public string RecipeName
        {
            get { return _recipename; }
            set { _recipename = value; }
        }

        /// <summary>
        /// Value is text regardless of DataType. No check against MinValue or MaxValue is made
        /// here.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string TagName
        {
            get { return _tagName; }
            set { _tagName = value; }
        }

        public string DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }

        public Nullable<double> MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        public Nullable<double> MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }
        #endregion
    }
}
