/*
 * Hides properties by complexity level. The static constructor loads a config file next to the
 * core assembly and takes the setting key from the complexity enum's attribute. IsBrowsable then
 * compares that setting against the complexity attribute on each descriptor.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen.ComponentModel.Attributes;
using System.Linq;

namespace ZalveLia.ObviFen.ComponentModel
{
	internal abstract class PropertyDescriptorProxyBase : PropertyDescriptor
	{
		static readonly Configuration _configSettings;
		static readonly string _complexityConfigKey;
		public static string[] _propertyComplexityEnumNamesArray;

		static PropertyDescriptorProxyBase()
		{
			var sAssemblyCodeBase = typeof(PropertyDescriptorProxyBase).Assembly.CodeBase;
			// For example, a code base ".../ZalveLia.ObviFen.ComponentModel.dll" becomes
			// ".../ZalveLia.ObviFen.dll", so the file read is ".../ZalveLia.ObviFen.dll.config".
			var sCoreAssemblyCodeBase = sAssemblyCodeBase.Replace("ZalveLia.ObviFen.ComponentModel", "ZalveLia.ObviFen");
			var uriConfig = new Uri(sCoreAssemblyCodeBase + ".config");
			_configSettings = uriConfig.GetConfigFileEx();

			// If the enum carries no key attribute, _complexityConfigKey stays null.
			var isa5ConfigKeyAttr = typeof(PropertyComplexityEnum).GetAttributeOfType<Isa5ConfigKeyAttribute>().ToList().FirstOrDefault();
			if (isa5ConfigKeyAttr != null)
			{
				_complexityConfigKey = isa5ConfigKeyAttr.ConfigKey;
			}
			_propertyComplexityEnumNamesArray = Enum.GetNames(typeof(PropertyComplexityEnum));
		}

		protected PropertyDescriptorProxyBase(string displayName, Attribute[] attibutes)
			: base(displayName, attibutes)
		{
		}

		public override bool IsBrowsable
		{
			get
			{
				var isBrowsable = base.IsBrowsable;

				// The custom check can only hide a property that the base already shows; it never
				// reveals one that is hidden.
				if (isBrowsable)
				{
					return GetCustomBrowsability();
				}

				return isBrowsable;
			}
		}

		bool GetCustomBrowsability()
		{
			if (_configSettings != null)
			{
				var customBrowsabilityAttribute = ComponentModelUtil.GetAttribute<CustomBrowsabilityAttribute>(this);

				if (customBrowsabilityAttribute != null)
				{
					var propertyComplexity = customBrowsabilityAttribute.Complexity;

					// A missing setting shows the property and an empty setting hides it.
					// Otherwise the match is a case-insensitive substring test, so a setting of
					// "low;high" shows a property whose complexity value is named "High".
					var complexity = _configSettings.GetValueEx(_complexityConfigKey);
					if (complexity == null)
						return true;
					if (complexity == string.Empty)
						return false;

					return complexity.ToLowerInvariant().Contains(propertyComplexity.ToString().ToLowerInvariant());
				}
			}
			// With no config loaded, or with no complexity attribute on the property, the property
			// stays visible.
			return true;
		}
	}
}
