namespace ZalveLia.ObviFen.Aam.Util
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using System;

	/// <summary>
	/// AcfComplexBodyValue extensions
	/// </summary>
	public class AcfComplexBodyValue
	{
		/// <summary>
		/// Determines if all sub-elements of a value collection are equal to a given value.
		/// </summary>
		/// <param name="value">Value to verify.</param>
		/// <param name="newValue">New value to modify.</param>
		/// <param name="excludeModifiableStatus">Exclude modifiable status validation</param>
		/// <param name="stringComparison">String Comparison type</param> 
		/// <returns>Are all equal</returns>
		public static bool AreAllEqual(IAcfValue value, object newValue, bool excludeModifiableStatus = false, StringComparison stringComparison = StringComparison.InvariantCultureIgnoreCase)
		{
			// An empty complex value or a null value leaves this true, so both count as "all
			// equal".
			bool result = true;

			IAcfComplexValue complexValueProvider = value as IAcfComplexValue;
			if (complexValueProvider != null)
			{
				foreach (IAcfValue childValue in complexValueProvider.Values)
				{
					// Stops at the first unequal leaf, so later children are not visited.
					if (!AreAllEqual(childValue, newValue, excludeModifiableStatus, stringComparison))
					{
						result = false;
						break;
					}
				}
			}
			else if (value != null)
			{
				IAcfValue elementaryValue = value;
				// The Modifiable filter applies only when excludeModifiableStatus is true; leaves
				// failing it are skipped and keep result true.
				if (!excludeModifiableStatus || (((IAcfElement)elementaryValue).Status & AcfElementStatus.Modifiable) == AcfElementStatus.Modifiable)
				{
					if (newValue is bool)
					{
						bool elementaryBool;
						// A leaf whose text does not parse as a Iec61131 bool can never equal a
						// bool target.
						if (Iec61131Bool.TryParse(elementaryValue.ToString(), out elementaryBool))
						{
							bool newBool = (bool)newValue;
							result = elementaryBool == newBool;
						}
						else
						{
							result = false;
						}
					}
					else
					{
						// Non-bool targets compare as text, case-insensitive by default.
						result = elementaryValue.ToString().Equals(newValue.ToString(), stringComparison);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Modifies all sub-elements of a value collection to a given value.
		/// </summary>
		/// <param name="value">Value to verify.</param>
		/// <param name="newValue">New value to modify.</param>
		public static void ChangeAll(IAcfValue value, object newValue)
		{
			IAcfComplexValue complexValueProvider = value as IAcfComplexValue;
			if (complexValueProvider != null)
			{
				foreach (IAcfValue childValue in complexValueProvider.Values)
				{
					ChangeAll(childValue, newValue);
				}
			}
			else
			{
				IAcfElementaryValue elementaryValue = value as IAcfElementaryValue;
				// Leaves without the Modifiable status are silently left unchanged.
				if (elementaryValue != null && (((IAcfElement)elementaryValue).Status & AcfElementStatus.Modifiable) == AcfElementStatus.Modifiable)
				{
					// Every leaf receives the same text, so newValue must not be null when any
					// modifiable leaf exists.
					elementaryValue.StringValue = newValue.ToString();
				}
			}
		}
	}
}
