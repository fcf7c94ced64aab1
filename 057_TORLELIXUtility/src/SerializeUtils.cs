using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace TORLELIX.Utility
{
    /// <summary>
    /// Utility class containing Serialize and Deserialize methods
    /// </summary>
    public static class SerializeUtils
    {
        /// <summary>
        /// Serializes the specified object.
        /// </summary>
        /// <typeparam name="T">The type of the data to be searialized.</typeparam>
        /// <param name="obj">The object to be serialized.</param>
        /// <returns>A string of base64.</returns>
        public static string Serialize<T>(T obj)
        {
            if (obj == null)
            {
                return null;
            }
            IFormatter formatter = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();

            try
            {
                formatter.Serialize(ms, obj);
                ms.Position = 0;

                byte[] buf = new byte[ms.Length];
                ms.Read(buf, 0, buf.Length);
                ms.Flush();

                return Convert.ToBase64String(buf);
            }
            catch
            {
                throw new Exception("Failed to serialize an non-serializable object!");
            }
            finally
            {
                ms.Close();
            }
        }

        /// <summary>
        /// Deserializes the specified string.
        /// </summary>
        /// <typeparam name="T">The type of the data to be Deserialized.</typeparam>
        /// <param name="str">The string to be Deserialized.</param>
        /// <returns>An instence of the type of the giving path.</returns>
        public static T Deserialize<T>(string str)
        {
            T ret = default(T);

            if (!string.IsNullOrWhiteSpace(str))//If string is valid
            {
                IFormatter formatter = new BinaryFormatter();
                formatter.Binder = new SerializedGraphBinder(typeof(T));

                byte[] buf = Convert.FromBase64String(str);
                MemoryStream ms = new MemoryStream(buf);

                try//Try to deserialize
                {
                    ret = (T)formatter.Deserialize(ms);
                    ms.Flush();
                }
                catch
                {
                    throw new Exception("Failed to deserialize an object");
                }
                finally
                {
                    ms.Close();
                }
            }

            return ret;
        }

        /// <summary>
        /// Restricts the types read by Deserialize to the graph that Serialize writes for a T: T,
        /// its generic arguments and array elements, the serializable classes that implement an
        /// interface or abstract class of that graph, the types of their fields, and the generic
        /// collections over these types. Framework types are bound only where the graph names them.
        /// </summary>
        private sealed class SerializedGraphBinder : SerializationBinder
        {
            private readonly HashSet<Type> _written = new HashSet<Type>();

            public SerializedGraphBinder(Type root)
            {
                Add(root);
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null && IsWritten(type))
                {
                    Add(type);
                    return type;
                }
                throw new SerializationException("Unexpected type in serialized data: " + typeName);
            }

            private bool IsWritten(Type type)
            {
                if (type.IsArray)
                {
                    return IsWritten(type.GetElementType());
                }
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || _written.Contains(type))
                {
                    return true;
                }
                if (IsFramework(type))
                {
                    return type.IsGenericType && type.Namespace == "System.Collections.Generic" &&
                           type.GetGenericArguments().All(IsWritten);
                }
                return type.IsSerializable && !type.IsAbstract &&
                       _written.Any(w => (w.IsInterface || w.IsAbstract) && !IsFramework(w) && w.IsAssignableFrom(type));
            }

            private void Add(Type type)
            {
                if (!_written.Add(type))
                {
                    return;
                }
                if (type.IsArray)
                {
                    Add(type.GetElementType());
                    return;
                }
                foreach (Type argument in type.GetGenericArguments())
                {
                    Add(argument);
                }
                if (type.IsSerializable && !type.IsInterface && !IsFramework(type))
                {
                    foreach (MemberInfo member in FormatterServices.GetSerializableMembers(type))
                    {
                        Add(((FieldInfo)member).FieldType);
                    }
                }
            }

            private static bool IsFramework(Type type)
            {
                return type.Namespace != null && (type.Namespace == "System" || type.Namespace.StartsWith("System.", StringComparison.Ordinal));
            }
        }
    }
}
