/*
 * Validates text meant for a boolean property, and it never returns false. Null throws
 * ArgumentNullException, and blank text passes. Other text passes only if it matches True or False
 * ignoring case, or contains either word in exact case; anything else throws ArgumentException.
 */
using System;
using System.ComponentModel;

namespace  ZalveLia.ObviFen.Viewpoints.Dictionary.TypeConverters
{
    public class StringToBoolConverter : StringConverter
	{
		public override bool IsValid(ITypeDescriptorContext context, object value)
		{
			/// if value is null throw
			if (value == null)
				throw new ArgumentNullException();
			/// empty is valid
			if (value.ToString().Trim().Length == 0)
				return true;

			// For example, "true" passes through the case-insensitive compare and "IsTrue" through
			// the contains test, while "yes" throws.
			if ( (!value.ToString().Contains("False")) && (!value.ToString().Contains("True")) &&
				(string.Compare(value.ToString(), "False", true) != 0) &&
				(string.Compare(value.ToString(), "True", true) != 0) )
				throw new ArgumentException("Invalid " + ((context != null) ? context.PropertyDescriptor.DisplayName : "value"));

			return true;
		}
	}
}
