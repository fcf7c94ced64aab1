/*
 * Looks up attributes of type T on an object that is either a PropertyDescriptor or a
 * PropertyInfo. Any other object, including null, falls through both branches, so it gives null
 * from GetAttribute and an empty list from GetAllAttributes. The descriptor path reads the
 * component model's attribute collection. The PropertyInfo path asks reflection with inheritance
 * requested. Both callers are told apart only by these two casts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// This is a class that selects attributes of a certain type on a specific property based on whether it is a PropertyDescriptor
    /// or plain object.
    /// </summary>
    public static class AttributeRetriever
    {
        public static T GetAttribute<T>(object property)
            where T : Attribute
        {
            PropertyDescriptor descriptor = property as PropertyDescriptor;

            if (descriptor != null)
            {
                var attribute = descriptor.Attributes[typeof(T)] as T;
                if (attribute != null && !attribute.IsDefaultAttribute())
                    return attribute;
            }
            else
            {
                PropertyInfo info = property as PropertyInfo;

                if (info != null)
                {
                    // Reflection can return several instances; the loop returns the first one that
                    // is not a default-valued attribute, in the order reflection gives them.
                    var attributes = info.GetCustomAttributes(typeof(T), true);

                    foreach (var attributeObject in attributes)
                    {
                        var attribute = attributeObject as T; ;
                        if (attribute != null && !attribute.IsDefaultAttribute())
                            return attribute;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Never returns null. In the descriptor branch every attribute castable to T is kept,
        /// default-valued ones included. The PropertyInfo branch drops default-valued attributes,
        /// so the two paths can differ in count for the same property.
        /// </summary>
        public static List<T> GetAllAttributes<T>(object property)
                    where T : Attribute
        {
            List<T> retVal = new List<T>();

            PropertyDescriptor descriptor = property as PropertyDescriptor;

            if (descriptor != null)
            {
                foreach (var attributeObject in descriptor.Attributes)
                {
                    var attribute = attributeObject as T;
                    if (ReferenceEquals(attribute, null))
                        continue;

                    retVal.Add(attribute);
                }
            }
            else
            {
                PropertyInfo info = property as PropertyInfo;

                if (info != null)
                {
                    var attributes = info.GetCustomAttributes(typeof(T), true);

                    foreach (var attributeObject in attributes)
                    {
                        var attribute = attributeObject as T; ;
                        if (attribute != null && !attribute.IsDefaultAttribute())
                            retVal.Add(attribute);
                    }
                }
            }

            return retVal;
        }
    }
}
