namespace ZalveLia.Acf
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;

    /// <summary>
    /// Property-grid attributes whose text is a key looked up in a resource class (a class with a
    /// static ResourceManager, such as ZalveLia.Acf.Globalization.Viewpoints) when it is first read.
    /// </summary>
    public static class SRAcf
    {
        private static string GetString(Type resourceType, string key)
        {
            PropertyInfo property = resourceType.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            ResourceManager manager = (ResourceManager)property.GetValue(null, null);
            return manager.GetString(key, CultureInfo.CurrentUICulture) ?? key;
        }

        [AttributeUsage(AttributeTargets.All)]
        public sealed class CategoryAttribute : System.ComponentModel.CategoryAttribute
        {
            private readonly Type _resourceType;

            public CategoryAttribute(Type resourceType, string category) : base(category)
            {
                _resourceType = resourceType;
            }

            protected override string GetLocalizedString(string value)
            {
                return GetString(_resourceType, value);
            }
        }

        [AttributeUsage(AttributeTargets.All)]
        public sealed class DisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
        {
            private readonly Type _resourceType;
            private bool _replaced;

            public DisplayNameAttribute(Type resourceType, string displayName) : base(displayName)
            {
                _resourceType = resourceType;
            }

            public override string DisplayName
            {
                get
                {
                    if (!_replaced)
                    {
                        _replaced = true;
                        DisplayNameValue = GetString(_resourceType, base.DisplayName);
                    }
                    return base.DisplayName;
                }
            }
        }

        [AttributeUsage(AttributeTargets.All)]
        public sealed class DescriptionAttribute : System.ComponentModel.DescriptionAttribute
        {
            private readonly Type _resourceType;
            private bool _replaced;

            public DescriptionAttribute(Type resourceType, string description) : base(description)
            {
                _resourceType = resourceType;
            }

            public override string Description
            {
                get
                {
                    if (!_replaced)
                    {
                        _replaced = true;
                        DescriptionValue = GetString(_resourceType, base.Description);
                    }
                    return base.Description;
                }
            }
        }
    }
}
