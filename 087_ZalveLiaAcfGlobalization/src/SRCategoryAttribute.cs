/*
 * Defines a category attribute whose constructor argument is a lookup key, resolved with the
 * current UI culture when Category is first read.
 */
namespace ZalveLia.Acf.Globalization
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    [AttributeUsage(AttributeTargets.All)]
    public sealed class SRCategoryAttribute : CategoryAttribute {
        public SRCategoryAttribute(string category) : base(category) {
        }
        /// <summary>
        /// CategoryAttribute calls this once, on first Category access; returning null leaves the
        /// raw key as the category text.
        /// </summary>
        protected override string GetLocalizedString(string value) {
            return SR.GetString(value, CultureInfo.CurrentUICulture);
        }
    }

}
