/*
 * Reads a description attribute from the field that a value's ToString names, such as an enum
 * member, and falls back to that string when the field has none.
 */
using System.ComponentModel;

namespace TorvaZa.FactoryTalk.FTACommon
{
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        public LocalizedDescriptionAttribute(string description)
            : base(description)
        {
        }

        public override string Description
        {
            get
            {
                return base.Description;
            }
        }

        public static string DescriptionForObject(object obj)
        {
            // The value must be non-null, and its ToString must name a public field of its type:
            // for an enum value Color.Red, that is the field "Red".
            LocalizedDescriptionAttribute[] attrs =
              (LocalizedDescriptionAttribute[])(obj.GetType().GetField(obj.ToString()))
              .GetCustomAttributes(typeof(LocalizedDescriptionAttribute), false);
            if (attrs.Length > 0)
            {
                return attrs[0].Description;
            }
            else
            {
                return obj.ToString();
            }
        }
    }
}
