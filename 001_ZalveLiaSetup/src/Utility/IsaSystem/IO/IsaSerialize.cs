using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace ZalveLia.Setup.Utility.IsaSystem.IO
{
    /// <summary>
    /// Utility class for serialization.
    /// </summary>
    public static class IsaSerialize
    {
        #region Functions
        /// <summary>
        /// Check if the given object is serializable.
        /// </summary>
        /// <param name="obj">Object to examine.</param>
        /// <returns>True if object is serializable. False if not.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static bool IsSerializable(object obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // The object is tested by really serializing its whole object graph into memory,
                // so a large graph costs a full serialization.
                BinaryFormatter formatter = new BinaryFormatter();
                try
                {
                    formatter.Serialize(stream, obj);
                }
                catch(Exception)
                {
                    // Any failure counts as not serializable, including a non-serializable field
                    // deep in the graph. A null object serializes without error and returns true.
                    return false;
                }
            }

            return true;
        }
        #endregion Functions
    }
}
