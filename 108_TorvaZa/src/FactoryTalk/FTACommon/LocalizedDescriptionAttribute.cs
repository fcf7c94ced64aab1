/*
 * Attaches description text to enum members and looks it up by reflection, falling back to the
 * value's own name.
 */
using System.Reflection;
using System.ComponentModel;

namespace TorvaZa.FactoryTalk.FTACommon
{
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        public LocalizedDescriptionAttribute(string description) : base(description)
        {
        }

        /// <summary>
        /// Returns the text given to the constructor unchanged, for example a key such as
        /// "PathValidationErrorNull".
        /// </summary>
        public override string Description
        {
            get
            {
                return base.Description;
            }
        }

        /// <summary>
        /// Looks up the field named by obj.ToString(), as for a single enum value, and returns the
        /// first attribute's text or else that name.
        /// </summary>
        public static string DescriptionForObject(object obj)
        {
            FieldInfo fi = obj.GetType().GetField(obj.ToString());
            LocalizedDescriptionAttribute[] attributes = (LocalizedDescriptionAttribute[])fi.GetCustomAttributes(typeof(LocalizedDescriptionAttribute), false);
            if (attributes.Length > 0)
            {
                return attributes[0].Description;
            }
            else
            {
                return obj.ToString();
            }
        }
    }

}
