/*
 * Holds the identifiers of the device view's navigation sections and items. Each one is defined
 * twice: as a string constant, usable where a compile-time constant is required, and as a Guid
 * parsed from that string once when the class is initialized.
 */
using System;

namespace ZalveLia.Workbench.DeviceView
{
	///<summary>
	/// Identifies sections of the device view.
	///</summary>
	public static class NavigationSectionIds
	{
		public const string GlobalString = "791f440f-5cbb-423b-a7ed-7224d2d2fb57";

		public const string NavigationString = "aa989017-d359-429d-aae2-8d23de3d491b";

		public const string DeviceString = "d1fb63bd-fe47-4716-b5d5-7f1f7ebe9098";

		public const string ResourcesString = "2b6bb4df-ff70-4277-b857-e5a5a1f27417";

		public const string ResourceString = "be54f671-74c9-47cc-811d-2c97f34d467c";

		public const string PouString = "241c1a21-dcda-4fd5-b628-060b7a6e2be6";

		public const string DeviceItemString = "c7136fda-7c2c-4f31-a29b-54245737afbf";

		public const string ResourcesItemString = "61998f0b-3e34-48e7-9a38-269b559bcc8f";

		public const string GlobalDeviceItemString = "f0532553-d522-498b-ad48-bd128f24b817";

		public const string VariablesSectionItemString = "70956d47-bdec-49f8-aab7-af8e87300ea0";

		/// <summary>
		/// Each Guid is built from the string constant with the same stem, so the two forms always
		/// agree and an identifier is changed by editing only its string. GlobalSectionSource
		/// returns Global as its SourceId and Navigation as its ParentSourceId.
		/// </summary>
		public readonly static Guid Global = new Guid(GlobalString);

		public readonly static Guid Navigation = new Guid(NavigationString);

		public readonly static Guid Device = new Guid(DeviceString);

		public readonly static Guid Resources = new Guid(ResourcesString);

		public readonly static Guid Resource = new Guid(ResourceString);

		public readonly static Guid Pou = new Guid(PouString);

		public readonly static Guid DeviceItem = new Guid(DeviceItemString);

		public readonly static Guid ResourcesItem = new Guid(ResourcesItemString);

		public readonly static Guid GlobalDeviceItem = new Guid(GlobalDeviceItemString);

		public readonly static Guid VariablesSectionItem = new Guid(VariablesSectionItemString);
	}
}
