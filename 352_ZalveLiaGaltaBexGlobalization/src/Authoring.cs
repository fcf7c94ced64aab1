using System;
using System.ComponentModel;

namespace ZalveLia.GaltaBex.Globalization
{
	/// <summary>
	/// Category attribute that uses string resource with the same name as the category.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class AuthoringCategoryAttribute : CategoryAttribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AuthoringCategoryAttribute"/> class.
		/// </summary>
		public AuthoringCategoryAttribute(string category)
			: base(category)
		{
		}

		/// <summary>
		/// The built-in lookup returns text only for the standard categories, and null otherwise.
		/// In that case the category text itself is used as the resource key.
		/// </summary>
		protected override string GetLocalizedString(string value)
		{
			string defaultCategory = this.Category;
			string key = base.GetLocalizedString(value) ?? defaultCategory;
			string localizedString = Authoring.ResourceManager.GetString(key, Authoring.Culture);
			// An empty translation counts as missing, so a blank entry in the resources falls back
			// to the given category rather than showing an empty group.
			if (!string.IsNullOrEmpty(localizedString))
				return localizedString;
			return defaultCategory;
		}
	}

	/// <summary>
	/// Description attribute the uses resource string.
	/// </summary>
	public class AuthoringDescriptionAttribute : DescriptionAttribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AuthoringDescriptionAttribute"/> class.
		/// </summary>
		/// <param name="displayName">Resource string base name.</param>
		public AuthoringDescriptionAttribute(string displayName)
			: base(displayName)
		{
		}

		/// <summary>
		/// Gets a localized version of description.
		/// </summary>
		/// <value>Localized description.</value>
		public override string Description
		{
			get {
				var defaultDescription = base.Description;
				// The given description doubles as the resource key, so the attribute argument
				// must match a resource name for a translation to be found.
				var description = Authoring.ResourceManager.GetString(base.Description);
				if (!string.IsNullOrEmpty(description))
					return description;
				return defaultDescription;
			}
		}
	}

	/// <summary>
	/// Display name attribute the uses resource string.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
	public class AuthoringDisplayNameAttribute : DisplayNameAttribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AuthoringDisplayNameAttribute"/> class.
		/// </summary>
		/// <param name="displayName">Display name base.</param>
		public AuthoringDisplayNameAttribute(string displayName)
			: base(displayName)
		{
		}

		/// <summary>
		/// Gets the localized version of the display name.
		/// </summary>
		public override string DisplayName
		{
			// The given display name is the resource key. If no resource has that name, or its
			// value is empty, the given name is shown unchanged.
			get {
				string defaultName = base.DisplayName;
				var localizedString = Authoring.ResourceManager.GetString(defaultName, Authoring.Culture);
				if (!string.IsNullOrEmpty(localizedString))
					return localizedString;
				return defaultName;
			}
		}
	}
}
