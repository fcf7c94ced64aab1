using System;

namespace ZalveLia.GaltaBex.Globalization
{
    [AttributeUsage(AttributeTargets.All)]
    public class ControlCategoryAttribute : System.ComponentModel.CategoryAttribute
    {
        /// <summary>
        /// Resource key looked up in Control's resources, not text shown as is; the shared
        /// SerialConnectionInfo instance is built from it.
        /// </summary>
        public const string SerialConnectionInfoCategoryText = "SerialConnectionInfoCategory";

        public const string TcpIpConnectionInfoCategoryText = "TcpIpConnectionInfoCategory";

        private static ControlCategoryAttribute serialConnectionInfo;

        private static ControlCategoryAttribute tcpIpConnectionInfo;

        public ControlCategoryAttribute(string category)
            : base(category)
        {
        }

        public static ControlCategoryAttribute SerialConnectionInfo
        {
            get
            {
                // Created on first access and reused afterwards, so every use shares one instance.
                return serialConnectionInfo ?? (serialConnectionInfo = new ControlCategoryAttribute(SerialConnectionInfoCategoryText));
            }
        }

        public static ControlCategoryAttribute TcpIpConnectionInfo
        {
            get
            {
                return tcpIpConnectionInfo ?? (tcpIpConnectionInfo = new ControlCategoryAttribute(TcpIpConnectionInfoCategoryText));
            }
        }

        // It is important to that the categories which are defined
        // are displayed in the grid's "catagorized" mode, even in
        // cases where the user hasn't provided localized versions
        // of the category.  This override performs that task.
        protected override string GetLocalizedString(string value)
        {
            // The base marks the value as localized before calling this override, so reading
            // Category here gives the raw key instead of recursing.
            string category = Category;
            // The base only knows the built-in categories and returns null for others, so custom
            // keys such as SerialConnectionInfoCategory fall back to the raw key.
            string searchKey = base.GetLocalizedString(value) ?? category;
            string propertyCategory =
                Control.ResourceManager.GetString(searchKey, Control.Culture);
            if (!string.IsNullOrEmpty(propertyCategory))
            {
                return propertyCategory;
            }
            // A missing or empty translation shows the key itself, so the category still appears
            // in categorized mode.
            return category;
        }
    }        
}
