using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace ValnoZa
{
    /// <summary>
    /// A reader for MFC CArchive serialized data. MFC does not store type or
    /// version information besides class names and schema numbers, so values
    /// are read in the same order as they were stored in MFC. Classes that can
    /// be read implement the IMfcSerializable interface, whose
    /// Deserialize(CArchive archive, BinaryReader reader) method reads the
    /// class's data from the reader, passing the same CArchive on to embedded
    /// objects.
    ///
    /// ReadObject reads the class identification from the stream. When a new
    /// class name is encountered it is remembered so that later references by
    /// tag resolve to the same class. Classes are instantiated via GetClass,
    /// which may be overridden; it returns null when a class is unknown.
    /// </summary>
    public class CArchive
    {
        /// <summary>
        /// Index is the MFC class tag. Slot 0 holds null because tag 0 means a null reference.
        /// </summary>
        private List<string> m_FoundObjects = new List<string>();

        /// <summary>
        /// Default empty archive's constructor.
        /// </summary>
        public CArchive()
        {
            m_FoundObjects.Add(null);
        }

        /// <summary>
        /// Read an MFC count packaged value according to the packaging rules.
        /// </summary>
        /// <param name="reader">Stream to read from</param>
        /// <returns>An unsigned integer count</returns>
        public ulong ReadCount(BinaryReader reader)
        {
            // 0xFFFF escapes to 32 bits, and 0xFFFFFFFF escapes again to 64 bits.
            ushort short1 = reader.ReadUInt16();
            if (short1 != 0xffff)
                return short1;

            uint int1 = reader.ReadUInt32();
            if (int1 != UInt32.MaxValue)
                return int1;

            return reader.ReadUInt64();
        }

        /// <summary>
        /// Given an MFC CObject graph, read an object from the archive. If the read class
        /// is known it is deserialized; otherwise the object is looked up by its tag. If toRead
        /// is not null and the object found by tag is not an IMfcSerializable, an exception is thrown.
        /// </summary>
        /// <param name="toRead">Object that is a subclass of an instance we either already have in the graph,
        /// or will become instantiated when we ensure the embedded object is fully deserialized.</param>
        /// <param name="reader">Stream reader on current archive</param>
        /// <param name="namespaceToSearch">Namespace in which to look up the class names read.</param>
        public void ReadObject(ref IMfcSerializable toRead, BinaryReader reader, string namespaceToSearch)
        {
            IMfcSerializable objToRead = toRead;
            uint nSchema;
            uint obTag;
            ReadClass(ref objToRead, reader, namespaceToSearch, out nSchema, out obTag);
            // A null result means a tag refers back to something already seen; it is resolved by
            // re-instantiating the class recorded at that tag, not by returning a shared instance.
            if (objToRead is IMfcSerializable == false)
            {
                if (obTag >= m_FoundObjects.Count)
                    throw new Exception();
                object foundObject = GetForTag((int)obTag, namespaceToSearch);
                if (foundObject != null
                    && toRead != null
                    && foundObject is IMfcSerializable == false)
                {
                    throw new Exception();
                }
                objToRead = foundObject as IMfcSerializable;
            }
            else // We read the class in
            {
                // A new object takes the next tag, matching MFC's numbering, so later
                // back-references resolve. It must be recorded before Deserialize, because nested
                // objects take later tags.
                m_FoundObjects.Add(objToRead.GetType().Name);
                objToRead.Deserialize(this, reader);
            }
            toRead = objToRead;
        }

        private object GetForTag(int obTag, string namespaceToSearch)
        {
            if( obTag >= m_FoundObjects.Count)
                return null;

            string hashOfName = m_FoundObjects[obTag];
            return GetClass(hashOfName, namespaceToSearch);
        }


        /// <summary>
        /// Get a class of a given name. Assumes no graph handling. It also assumes that
        /// the class name is the same thing as the schema name. Returns a new instance
        /// created with the class's parameterless constructor.
        /// </summary>
        /// <param name="name">Name of the class</param>
        /// <param name="namespaceToSearch">Namespace of the class</param>
        /// <returns>An instance of the class or null if there is no class with the given
        /// name or it has no parameterless constructor.</returns>
        protected virtual object GetClass(string name, string namespaceToSearch)
        {
            // The lookup goes by name within the executing assembly and mscorlib; unknown names
            // give null rather than throwing.
            Type type = Type.GetType(namespaceToSearch + "." + name, false);
            if( type == null)
                return null;

            ConstructorInfo ci = type.GetConstructor(new Type[0]);
            if (ci == null)
                return null;

            return ci.Invoke(new object[0]);
        }

        /// <summary>
        /// Reads a class from the archive, also tracking the pointer/graph dependency. Like a
        /// CArchive::ReadClass function.
        /// </summary>
        /// <param name="toRead">Set to a new instance of the class read, or null if an object tag was read</param>
        /// <param name="reader">The desired sub stream to read from</param>
        /// <param name="namespaceToSearch">Namespace in which to look up the class names read.</param>
        /// <param name="nSchema">The schema number if a new class was read, else zero</param>
        /// <param name="ObTag">The tag that was read</param>
        private void ReadClass(ref IMfcSerializable toRead, BinaryReader reader, string namespaceToSearch, out uint nSchema, out uint ObTag)
        {
            nSchema = 0;
            ObTag = 0;
            uint wClassTag;
            ushort wClassTag1 = reader.ReadUInt16();
            // 0x7FFF escapes to a 32-bit tag that already has the class flag in bit 31.
            if (wClassTag1 == 0x7FFF)
            {
                wClassTag = reader.ReadUInt32();
            }
            else
            {
                // Move the class flag from bit 15 to bit 31.
                wClassTag = ((wClassTag1 & 0x8000u) << 16) | (wClassTag1 & ~0x8000u);
            }

            if ((wClassTag & 0x80000000) == 0)       // not a class - means it was an object, a pointer to object
            {
                ObTag = wClassTag;
                toRead = null;
                return;
            }
            else
            {
                string id = string.Empty;
                // 0xFFFF is the new-class marker: the class name and schema follow.
                if (wClassTag1 == 0xFFFF)
                {
                    // A new class - load its name and schema.
                    uint nSchemaTemp;
                    id = Load(reader, out nSchemaTemp);
                    nSchema = nSchemaTemp;
                    object obj = GetClass(id, namespaceToSearch);
                    toRead = obj as IMfcSerializable;
                    // The class name is appended even when no matching type exists, so tag
                    // numbering stays aligned.
                    m_FoundObjects.Add(id);
                }
                else
                {
                    // Get the tag number, and ensure it is not zero, and it was previously loaded
                    // if not throw an exception.
                    uint iTag = wClassTag & 0x7fffffff;
                    // Tag 0 and tags not yet assigned are malformed references.
                    if (iTag == 0 || iTag >= m_FoundObjects.Count)
                        throw new Exception();
                    id = m_FoundObjects[(int)iTag];
                    object obj = GetClass(id, namespaceToSearch);
                    toRead = obj as IMfcSerializable;
                }
            }
            ObTag = wClassTag;
        }


        /// <summary>
        /// Loads a class name stored as a schema number, a length and single-byte characters.
        /// </summary>
        /// <param name="reader">Stream to read from</param>
        /// <param name="schemaNum">Set to the schema number of the class at the time of serialization.</param>
        /// <returns>The name of the class that was in the archive</returns>
        private string Load(BinaryReader reader, out uint schemaNum)
        {
            ushort schemaNum16 = reader.ReadUInt16();
            schemaNum = schemaNum16;
            ushort count = reader.ReadUInt16();
            StringBuilder builder = new StringBuilder(count);
            for (int i = 0; i < count; i++)
            {
                // Class names are single-byte characters.
                builder.Append((char)reader.ReadByte());
            }
            return builder.ToString();
        }
    }
}
