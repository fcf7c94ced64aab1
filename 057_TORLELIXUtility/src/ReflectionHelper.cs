/*
 * Creates an object of a type named by its full name, looking the type up only in the assembly of
 * the method that calls CreateInstance.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace TORLELIX.Utility
{
    public static class ReflectionHelper
    {
        /// <summary>
        /// NoInlining keeps this method as a frame of its own, so Assembly.GetCallingAssembly
        /// reports the direct caller's assembly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T CreateInstance<T>(string classFullName, params object[] args) where T : class
        {
            if (string.IsNullOrWhiteSpace(classFullName))
            {
                throw new ArgumentNullException("classFullName"
                    , "The specified class name is null or empty.");
            }

            Type classType = Assembly.GetCallingAssembly().GetType(classFullName);
            if (classType == null)
            {
                // An unknown type name returns null instead of throwing. Activator picks the
                // constructor that matches args, and the cast throws InvalidCastException when the
                // type is not a T.
                return default(T);
            }

            object instance = Activator.CreateInstance(classType, args);
            return (T)instance;
        }
    }
}
