/*
 * Two attributes, each holding one value set at construction: a setting key read from the
 * complexity enum type, and a complexity level that decides whether a property descriptor is
 * shown.
 */
using System;

namespace ZalveLia.ObviFen.ComponentModel.Attributes
{
	internal class Isa5ConfigKeyAttribute : Attribute
	{
		readonly string _configKey;

		public string ConfigKey
		{
			get
			{
				return _configKey;
			}
		}

		public Isa5ConfigKeyAttribute(string configKey)
		{
			_configKey = configKey;
		}

	}

	[AttributeUsage(AttributeTargets.All)]
	public class CustomBrowsabilityAttribute : Attribute
	{
		readonly PropertyComplexityEnum _complexity;

		public PropertyComplexityEnum Complexity
		{
			get
			{
				return _complexity;
			}
		}

		public CustomBrowsabilityAttribute(PropertyComplexityEnum complexity)
		{
			_complexity = complexity;
		}
	}
}
