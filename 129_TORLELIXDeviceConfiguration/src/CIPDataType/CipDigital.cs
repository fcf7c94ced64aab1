namespace TORLELIX.DeviceConfiguration.CIPDataType
{
    using System;
    using System.Reflection;
    using TORLELIX.Utility;
    using TORLELIX.Vsx.Globalization;

    /// <summary>
    /// Class of CIP digital Data type
    /// </summary>
    public class CipDigital<T> : CIPDataType where T : struct, IComparable
    {
        /// <summary>
        /// CipDigital construct function
        /// </summary>
        public CipDigital(object parent)
            : base(parent)
        {
            // Value is set before Max, so Max's default of zero does not affect this assignment.
            Value = "0";
            DefaultValue = "0";

            // Max starts at T's own MaxValue, for example 255 for byte. Min keeps default(T),
            // which is zero for numeric structs. The lookup needs T to expose a public static
            // MaxValue field, otherwise fieldInfo is null.
            FieldInfo fieldInfo = typeof(T).GetField("MaxValue");
            object fMaxValue = fieldInfo.GetValue(null);

            Type t = this.GetType();
            PropertyInfo maxProperty = t.GetProperty("Max");
            maxProperty.SetValue(this, fMaxValue, null);
        }

        /// <summary>
        /// gets or sets the minimal value of this CIP Data Type
        /// </summary>
        public T Min { get; set; }

        /// <summary>
        /// gets or sets the maximum value of this CIP Data Type
        /// </summary>
        public T Max { get; set; }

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
                // This conversion is a check only: if the text does not parse as ValueType, a
                // message is returned instead of throwing.
                ConvertUtil.ToType(Value, ValueType);
            }
            catch
            {
                return string.Format(ConfigValidatorRes.ValueIsInvalidForType, strName, Value, ValueType);
            }

            // The value must lie in the range Min to Max, inclusive at both ends. CompareTo takes
            // the boxed RealValue, so ValueType must be T itself for the comparison to succeed.
            if (Min.CompareTo(RealValue) <= 0 &&
                Max.CompareTo(RealValue) >= 0)
            {
                return null;
            }

            return string.Format(ConfigValidatorRes.DigitalValueNotInRange, strName, RealValue.ToString(), Min.ToString(), Max.ToString());
        }
    }
}
