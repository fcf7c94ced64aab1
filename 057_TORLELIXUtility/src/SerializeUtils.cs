/*
 * Converts serializable objects to base64 text and back with BinaryFormatter, so an object graph
 * can travel or be stored as plain text. The two methods are meant as a pair, and the serialized
 * types must be loadable on the deserializing side.
 */
using System;
using System.IO;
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
            // A null object gives null, and Deserialize maps null or whitespace back to
            // default(T), so null survives the round trip.
            if (obj == null)
            {
                return null;
            }
            IFormatter formatter = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();

            try
            {
                formatter.Serialize(ms, obj);
                // The stream is rewound so the whole serialized payload is copied into buf.
                ms.Position = 0;

                byte[] buf = new byte[ms.Length];
                ms.Read(buf, 0, buf.Length);
                ms.Flush();

                return Convert.ToBase64String(buf);
            }
            catch
            {
                // Any failure, such as a type without [Serializable] in the graph, becomes a plain
                // Exception without the original as its inner exception.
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

                // Decoding runs before the try block, so malformed base64 throws FormatException
                // directly rather than the wrapped exception.
                byte[] buf = Convert.FromBase64String(str);
                MemoryStream ms = new MemoryStream(buf);

                try//Try to deserialize
                {
                    // A mismatched T fails at this cast inside the try block and is reported as
                    // the same generic exception.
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
    }
}
