/*
 * Deserializes MFC object lists, drawn text items, OLE client item headers and conditional display
 * parameters from a CArchive stream. Derived classes call base.Deserialize first, so bytes are
 * consumed from the most basic class outward: CAboutItem to COleClientItem to CDocItem to
 * CCmdTarget, which reads nothing. CObList and CDrawText resolve embedded objects through
 * CArchive.ReadObject, which registers new class names so that later tags refer back to them. The
 * other readers take raw or packaged values straight from the reader.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ValnoZa
{
    /// <summary>
    /// Corresponds to the MFC CObList class.
    /// </summary>
    class CObList : IMfcSerializable
    {
        private List<IMfcSerializable> m_List = new List<IMfcSerializable>();
        /// <summary>
        /// This is passed to ReadObject for every item to build the type name to look up, so it
        /// should be set before Deserialize runs.
        /// </summary>
        public string NamespaceToSearch { get; set; }

        /// <summary>
        /// Returns the live backing list; entries can be null when a tag resolves to a type that is
        /// not IMfcSerializable.
        /// </summary>
        public List<IMfcSerializable> List
        {
            get { return m_List; }
        }
        #region IMfcSerializable Members

        /// <summary>
        /// The count uses ReadCount's escapes: a 16-bit value, or 0xFFFF followed by 32 bits, or
        /// 0xFFFFFFFF followed by 64 bits. A count of zero adds nothing.
        /// </summary>
        public virtual void Deserialize(CArchive archive, BinaryReader reader)
        {
            // Get the count of how many objects are next.
            ulong count = archive.ReadCount(reader);

            // Read in `count' objects
            while (count-- != 0)
            {
                // Because the item starts as null, ReadObject does not throw when an object tag
                // resolves to a non-serializable type; the item is then added as null.
                IMfcSerializable item = null;

                // CArchive.ReadObject will handle the
                // instantiation and initialization of the
                // proper type for `item'.
                archive.ReadObject(ref item, reader, NamespaceToSearch);

                // Add the deserialized object to the list
                m_List.Add(item);
            }
        }

        #endregion
    }

    /// <summary>
    /// Corresponds to the MFC CDrawText class.
    /// </summary>
    class CDrawText : CDrawObj
    {
        #region "Member Variables"

        public string m_text;
        public uint m_Format;
        public bool m_bSelectable;
        public CTextFont m_TextFont;
        #endregion

        #region IMfcSerializable Members


        public override void Deserialize(CArchive archive, BinaryReader reader)
        {
            // The base call consumes position, pen, brush and, from version 14, an extra color
            // before the text fields.
            base.Deserialize(archive, reader);

            m_text = MfcSerializeHelpers.ReadCString(reader);
            // Version 3 added two 16-bit words; any nonzero selectable word becomes true.
            if (((archive as DiagramArchive).DiagramAccess).DrawDocVersion >= 3)
            {
                ushort iFormat = reader.ReadUInt16();
                ushort iSelectable = reader.ReadUInt16();
                m_Format = iFormat;
                m_bSelectable = (iSelectable != 0);
            }
            if (((archive as DiagramArchive).DiagramAccess).DrawDocVersion >= 4)
            {
                IMfcSerializable obj = new CTextFont();
                // The tagged class in the stream decides the type; m_TextFont stays null if that
                // type is not CTextFont.
                archive.ReadObject(ref obj, reader, "ValnoZa");
                m_TextFont = obj as CTextFont;
            }
        }

        #endregion
    }

    /// <summary>
    /// Corresponds to the MFC CAboutItem class.
    /// </summary>
    class CAboutItem : COleClientItem
    {
        #region IMfcSerializable Members

        public override void Deserialize(CArchive archive, BinaryReader reader)
        {
            base.Deserialize(archive, reader);
        }

        #endregion
    }

    /// <summary>
    /// Corresponds to the MFC COleClientItem class.
    /// </summary>
    class COleClientItem : CDocItem
    {
        #region "Member Variables"

        public uint m_dwItemNumber;

        #endregion

        #region IMfcSerializable Members

        public override void Deserialize(CArchive archive, BinaryReader reader)
        {
            base.Deserialize(archive, reader);
            // After the empty base chain, the first 32-bit word must be exactly 0x100, or a plain
            // Exception stops the read.
            if (reader.ReadUInt32() != 0x100)
                throw new Exception();
            m_dwItemNumber = reader.ReadUInt32();
            // Ten trailing bytes (4 + 2 + 4) are skipped so the stream is positioned at the next
            // object.
            reader.ReadUInt32();
            reader.ReadUInt16();
            reader.ReadUInt32();
        }

        #endregion
    }

    /// <summary>
    /// Corresponds to the MFC CDocItem class.
    /// </summary>
    class CDocItem : CCmdTarget
    {
        #region IMfcSerializable Members

        public override void Deserialize(CArchive archive, BinaryReader reader)
        {
            base.Deserialize(archive, reader);
        }

        #endregion
    }

    /// <summary>
    /// Corresponds to the MFC CCmdTarget class.
    /// </summary>
    class CCmdTarget : IMfcSerializable
    {
        #region IMfcSerializable Members

        /// <summary>
        /// Reads nothing, so COleClientItem's check starts at the object's first byte.
        /// </summary>
        public virtual void Deserialize(CArchive archive, BinaryReader reader)
        {
            // Zero bytes to read from the archive
        }

        #endregion
    }

    class SCondParameter : IMfcSerializable
    {
        public bool m_bSelected;
        public int m_nDisplayParm;
        public int[] m_nConditionalParm;
        public int[] m_CondBitNum;
        public uint[] m_CondValues;

        #region IMfcSerializable Members

        /// <summary>
        /// Always reads exactly eleven raw Int32 words, 44 bytes, regardless of DrawDocVersion; the
        /// three arrays are reallocated on every call.
        /// </summary>
        public void Deserialize(CArchive archive, BinaryReader reader)
        {
            m_nConditionalParm = new int[3];
            m_CondBitNum = new int[3];
            m_CondValues = new uint[3];

            // Any nonzero word counts as selected.
            m_bSelected = reader.ReadInt32() != 0;
            m_nDisplayParm = reader.ReadInt32();
            m_nConditionalParm[0] = reader.ReadInt32();
            m_nConditionalParm[1] = reader.ReadInt32();
            m_nConditionalParm[2] = reader.ReadInt32();
            m_CondBitNum[0] = reader.ReadInt32();
            m_CondBitNum[1] = reader.ReadInt32();
            m_CondBitNum[2] = reader.ReadInt32();
            m_CondValues[0] = reader.ReadUInt32();
            m_CondValues[1] = reader.ReadUInt32();
            m_CondValues[2] = reader.ReadUInt32();
        }

        #endregion
    }
}
