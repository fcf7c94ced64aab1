using System;
using TORLELIX.SLE.Globalization;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// Wraps an enum value for selection lists and shows it by its localized text.
    /// </summary>
    public class ListItem<TEnum>
    where TEnum:struct
    {
        public TEnum EnumItemValue { get; set; }


        /// <summary>
        /// Gets the display string. If not defined in resource file then an exceptiong will be thrown.
        /// </summary>
        /// <value>The display string.</value>
        public string DisplayString
        {
            get
            {
                // make sure the default display value in the resource file
                //obtain resource file name
                string resourceFileName = Enum.GetName(typeof(TEnum), EnumItemValue);
                //obtain resource key
                string rsKey = typeof(TEnum).Name + "_" + resourceFileName;
                string rsValue = SafetyLogicEditorVMRes.ResourceManager.GetString(rsKey, SafetyLogicEditorVMRes.Culture);
                string msgFormat = "{0} is not defined in the resource file.";
                // A missing resource throws rather than showing the raw name, so every listed
                // member needs an entry.
                if (rsValue == null)
                    throw new Exception(string.Format(msgFormat, rsKey));
                return rsValue;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ListItem&lt;TEnum&gt;"/> class.
        /// </summary>
        /// <param name="enumType">Type of the enum.</param>
        public ListItem(TEnum enumType)
        {
            EnumItemValue = enumType;
        }


        public override string ToString()
        {
            return DisplayString;
        }

    }
}
