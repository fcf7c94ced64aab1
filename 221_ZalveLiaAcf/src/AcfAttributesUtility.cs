/*
 * Decodes a packed integer of attribute flags. The low four bits hold an element access modifier,
 * and single higher bits mark named properties as read-only.
 */
namespace ZalveLia.Acf
{
	using System.Collections.Generic;

	public static class AcfAttributesUtility
	{
		public const int ElementsModifiersMask = 15;
		public const int PropertiesModifiersMask = 240;

		public const int Name = 0x0010;
		public const int DataType = 0x0020;
		public const int Alias = 0x0040;
		public const int Comment = 0x0080;
		public const int InitialValue = 0x0100;

		public static readonly Dictionary<string, int> PropertyToAttributesMask = new Dictionary<string, int>()
		{	{ "Name", Name },
			{ "DataType", DataType },
			{ "Alias", Alias },
			{ "Comment", Comment },
			{ "InitialValue", InitialValue }
		};

		public static readonly List<string> ReadOnlyProperties = new List<string>()
		{ "Name", "DataType", "Alias", "Comment", "InitialValue" };

		/// <summary>
		/// Keeps only the low four bits, so 0x93 yields modifier value 3. The enum cast does not
		/// check that 3 is a defined member.
		/// </summary>
		public static AcfUserAccessModifier GetElementModifier (int attributes)
		{
			return (AcfUserAccessModifier)(attributes & ElementsModifiersMask);
		}

		/// <summary>
		/// True when the element carries an access modifier other than Unprotected (103's export
		/// leaves such variables out).
		/// </summary>
		public static bool IsElementModifierProtected(object element)
		{
			var attributes = element as ZalveLia.Acf.Core.Authoring.IAcfAttributes;
			return attributes != null && GetElementModifier(attributes.Attributes) != AcfUserAccessModifier.Unprotected;
		}

		/// <summary>
		/// Names without a dictionary entry are never read-only. A null name throws from
		/// ContainsKey.
		/// </summary>
		public static bool IsPropertyReadOnly(string propertyName, int attributes)
		{
			if (PropertyToAttributesMask.ContainsKey(propertyName))
			{ int mask = PropertyToAttributesMask[propertyName];
			  // Every bit of the mask must be set. For "Comment" (0x80) and attributes 0x93, 0x93
			  // & 0x80 = 0x80, so it is read-only.
			  if ((attributes & mask) == mask)
				{ return true; }
			}

			return false;
		}
	}
}
