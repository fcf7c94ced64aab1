using System;
using System.ComponentModel;

namespace ZalveLia.OPC.DA
{
    internal static class EnumExtensions
    {
        /// <summary>The Description attribute's text of the member; its name when it has none.</summary>
        public static string GetDescription(this Enum value)
        {
            string name = value.ToString();
            var field = value.GetType().GetField(name);
            var attributes = field == null ? null : (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes != null && attributes.Length > 0 ? attributes[0].Description : name;
        }
    }
}
