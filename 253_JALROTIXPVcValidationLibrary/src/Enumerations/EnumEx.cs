/*
 * Reflection helpers that map between enum members and their Description attributes; the
 * controller converter uses both directions to turn text into a member and back.
 */
using System;
using System.ComponentModel;


namespace JALROTIX.PVcValidationLibrary.Enumerations
{
    public static class EnumEx
    {
        /// <summary>
        /// Scans T's public fields: members with a description match it ignoring case, members
        /// without one match by exact, case-sensitive name; on no match it returns default(T), the
        /// zero value.
        /// </summary>
        public static T GetEnumFromDescription<T>(string description)
        {
            Type type = typeof(T);
            if (!type.IsEnum)
            {
                throw new InvalidOperationException();
            }

            foreach (var field in type.GetFields())
            {
                if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    if (String.Compare(attribute.Description, description, true) == 0)
                    {
                        return (T)field.GetValue(null);
                    }
                }
                else
                {
                    if (field.Name == description)
                    {
                        return (T)field.GetValue(null);
                    }
                }
            }

            return default(T);
        }

        /// <summary>
        /// Returns null when the value is not a single named member, for example an undefined
        /// number, or when that member has no description.
        /// </summary>
        public static string GetDescriptionFromEnum(this Enum value)
        {
            Type type = value.GetType();
            string name = Enum.GetName(type, value);

            if (name != null)
            {
                System.Reflection.FieldInfo field = type.GetField(name);

                if (field != null)
                {
                    if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attr)
                    {
                        return attr.Description;
                    }
                }

            }
            return null;
        }

    }
}
