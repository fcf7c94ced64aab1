/*
 * Holds an enumerated CIP value as a string and checks it against a set of allowed values of T.
 * AddEnumItem registers each allowed value under a display text. Validate first runs the base
 * check, then checks that the string converts to ValueType, and then checks that the value is one
 * of the registered values. If it is not, the error message lists the allowed values.
 */
namespace TORLELIX.DeviceConfiguration.CIPDataType
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using TORLELIX.Utility;
    using TORLELIX.Vsx.Globalization;

    /// <summary>
    /// Class of CIP enum Data type
    /// </summary>
    public class CipEnum<T> : CIPDataType where T : struct
    {
        /// <summary>
        /// a list of enum type items
        /// </summary>
        protected Dictionary<string, T> itemsList_ =
            new Dictionary<string, T>();

        /// <summary>
        /// CipEnum construct function
        /// </summary>
        public CipEnum(object parent)
            : base(parent)
        {
            Value = "0";
            DefaultValue = "0";
        }

        /// <summary>
        /// add items into the list
        /// </summary>
        public void AddEnumItem(string text, T value)
        {
            // A text already present is ignored, so its first value stays. Different texts may
            // still map to the same value.
            if (!itemsList_.ContainsKey(text))
            {
                itemsList_.Add(text, value);
            }
        }

        /// <summary>
        /// validate the value
        /// </summary>
        public override string Validate()
        {
            string errMsg = base.Validate();
            string strName = GetDisplayName(this);

            if (!string.IsNullOrEmpty(errMsg))
            {
                return errMsg;
            }

            try
            {
                ConvertUtil.ToType(Value, ValueType);
            }
            catch
            {
                return string.Format(ConfigValidatorRes.ValueIsInvalidForType, strName, Value, ValueType);
            }

            T val = (T)this.RealValue;

            

            // Only the values are compared here, not the texts.
            if (itemsList_.ContainsValue(val))
            {
                return null;
            }

            var subIndexText = new StringBuilder(itemsList_.Count);
           

            foreach (T s in itemsList_.Values)
            {
                subIndexText.Append(s.ToString());
                subIndexText.Append(",");
            }

            // Drops the trailing comma, so values 1 and 2 give "1,2".
            subIndexText.Remove(subIndexText.Length - 1, 1);

            return string.Format(ConfigValidatorRes.ValueNotInValidRange, strName, val.ToString(), subIndexText.ToString());
        }
    }
}
