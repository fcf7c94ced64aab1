namespace TORLELIX.Utility
{
    #region References
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Resources;

    using TORLELIX.Vsx.Globalization;
    #endregion

    /// <summary>
    /// A common utility which is used to handle enum type object.
    /// </summary>
    /// <typeparam name="T">The type of enum.</typeparam>
    public class EnumUtil<T>
        where T : struct
    {
        #region Functions
        /// <summary>
        /// Gets the collection of wrapped enum objects based on generic type declared.
        /// </summary>
        /// <returns>The collection of enum items.</returns>
        public static List<ListItem<T>> GetEnumItems()
        {
            // The struct constraint still admits non-enum value types, so the enum check has to
            // happen at run time.
            Type fieldType = typeof(T);
            if (!fieldType.IsEnum)
            {
                throw new NotSupportedException("The supported generic type is only enum.");
            }

            List<ListItem<T>> itemList = new List<ListItem<T>>();
            ListItem<T> item;
            // Enum.GetValues returns values in ascending numeric order, and aliases with the same
            // value appear more than once.
            var enumValues = Enum.GetValues(fieldType);
            foreach (var value in enumValues)
            {
                // Each item uses the default resource manager and the UI culture current at this
                // call.
                item = new ListItem<T>((T)value);
                itemList.Add(item);
            }

            return itemList;
        }

        /// <summary>
        /// Gets the resource string of the enum object.
        /// </summary>
        /// <param name="enumValue">The enum object.</param>
        /// <param name="resourceMgr">The resource manager.</param>
        /// <param name="culture">The resource culture.</param>
        /// <returns>The right resource string</returns>
        public static string GetEnumDisplayString(T enumValue, ResourceManager resourceMgr = null, CultureInfo culture = null)
        {
            // Missing arguments fall back to the shared enum resources and the current UI culture.
            if (resourceMgr == null)
            {
                resourceMgr = EnumRes.ResourceManager;
            }

            if (culture == null)
            {
                culture = ThreadCultureUtil.CurrentThreadCulture.GetCurrentUICultureInfo();
            }

            // For a value with no named member, GetName returns null and the key ends in "_", so
            // the lookup fails and throws.
            string enumObjValue = Enum.GetName(typeof(T), enumValue);
            // Keys take the form TypeName_MemberName, for example "FaultType_PowerFault".
            string resourceKey = typeof(T).Name + @"_" + enumObjValue;
            var resourceStr = resourceMgr.GetString(resourceKey, culture);
            var errString = string.Format(@"{0} is not defined in the resource file.", resourceKey);
            // A missing resource entry is treated as a programming error rather than shown as a
            // blank.
            if (resourceStr == null)
            {
                throw new Exception(errString);
            }

            return resourceStr;
        }
        #endregion
    }
}
