/*
 * Wraps reflection calls that build objects, build closed generic types, and read static fields or
 * properties given by name. CreateInstance looks up the type in the calling assembly, while the
 * getters load an assembly by name. Most failures are rethrown as LcException, which carries the
 * class name and a message.
 */
namespace NORSAREX.Utilities
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    using NORSAREX.Base;
    using NORSAREX.Logger;

    public static class ReflectionHelper
    {
        /// <summary>
        /// Stopping inlining keeps this method's own stack frame, so GetCallingAssembly reports the
        /// caller's assembly and not the one of an inlined call site.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T CreateInstance<T>(string classFullName, params object[] args)
            where T : class
        {
            if (String.IsNullOrWhiteSpace(classFullName))
            {
                throw new ArgumentNullException("classFullName", "The specified class name is null or empty.");
            }
            Type type = Assembly.GetCallingAssembly().GetType(classFullName);
            // An unknown class name returns null instead of throwing, so callers must check for
            // null.
            if (type == null)
            {
                return null;
            }
            object result;
            try
            {
                result = Activator.CreateInstance(type, args);
            }
            catch (Exception)
            {
                // Constructor failures come back as an LcException with the text "error", and the
                // original exception is not attached.
                throw new LcException(typeof(ReflectionHelper).ToString(), "error");
            }
            // The cast sits outside the try, so an instance that is not a T raises
            // InvalidCastException unwrapped.
            return (T)result;
        }

        public static Type CreateGenericType(Type genericType, Type[] argTypes)
        {
            try
            {
                // A wrong number of type arguments, or arguments that break the constraints, ends
                // in the catch with the framework's message.
                var newType = genericType.MakeGenericType(argTypes);
                return newType;
            }
            catch (Exception e)
            {
                throw new LcException(typeof(ReflectionHelper).ToString(), e.Message);
            }
        }

        public static object CreateGenericTypeInstance(Type genericType, Type[] argTypes, params object[] args)
        {
            try
            {
                // An LcException from CreateGenericType is caught below and wrapped again.
                var newType = CreateGenericType(genericType, argTypes);
                var instance = Activator.CreateInstance(newType, args);
                return instance;
            }
            catch (Exception e)
            {
                throw new LcException(typeof(ReflectionHelper).ToString(), e.Message);
            }
        }

        public static T GetFieldValue<T>(string assemblyName, string classFullName, string fieldName)
        {
            try
            {
                Assembly assembly = Assembly.Load(assemblyName);
                Type type = assembly.GetType(classFullName);
                // Both the type and the field must be public; a missing one leaves null and the
                // next call throws, which ends in the catch.
                FieldInfo info = type.GetField(fieldName);

                // A null target reads a static field, and a failed cast is also turned into an
                // LcException.
                return (T) info.GetValue(null);
            }
            catch (Exception)
            {
                var errmsg = string.Format(
                    "Can not get field value with these parameters: assemblyName: {0}, classFullName: {1}, fieldName: {2}",
                    assemblyName, classFullName, fieldName);
                throw new LcException(typeof(ReflectionHelper).ToString(), errmsg);
            }
        }

        public static T GetPropertyValue<T>(string assemblyName, string classFullName, string propertyName)
        {
            try
            {
                Assembly assembly = Assembly.Load(assemblyName);
                Type type = assembly.GetType(classFullName);
                PropertyInfo info = type.GetProperty(propertyName);
                // The null target and null index arguments read a static, non-indexed property.
                return (T) info.GetValue(null, null);
            }
            catch (Exception)
            {
                var errmsg = string.Format(
                    "Can not get property value with these parameters: assemblyName: {0}, classFullName: {1}, propertyName: {2}",
                    assemblyName, classFullName, propertyName);
                throw new LcException(typeof(ReflectionHelper).ToString(), errmsg);
            }
        }
    }
}
