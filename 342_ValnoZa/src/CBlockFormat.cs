/*
 * Reads font, pen and brush records from a diagram archive in the field order the MFC writer
 * stored them, branching on the DrawDocVersion of the archive's DiagramAccess. CBlockFormat
 * chooses between an inline LogFont and a tagged CTextFont object, and CTextFont in turn pulls its
 * LogFont through CArchive.ReadObject, so class tags and back-references are tracked. Every
 * Deserialize here casts the archive to DiagramArchive, so it must be one, or the version lookup
 * throws NullReferenceException. Packaged integers go through MfcSerializeHelpers, whose width
 * depends on that same version.
 */
using System.IO;

namespace ValnoZa
{
    /// <summary>
    /// Corresponds to a DrawDocVersion block.
    /// </summary>
    class CBlockFormat : IMfcSerializable
    {
        #region IMfcSerializable Members

        public void Deserialize(CArchive archive, BinaryReader reader)
        {
            // Below version 5 the font is stored bare with no class tag, so LogFont is read
            // directly; from version 5 on, a class tag or object tag comes before it.
            if (((archive as DiagramArchive).DiagramAccess).DrawDocVersion < 5)
            {
                LogFont lf = new LogFont();
                lf.Deserialize(archive, reader);
            }
            else
            {
                IMfcSerializable obj = new CTextFont();
                // ReadClass overwrites the CTextFont passed in on every path, so the type actually
                // deserialized is the one the archive's tag names.
                archive.ReadObject(ref obj, reader, "ValnoZa");
            }
        }

        #endregion
    }

    class CTextFont : IMfcSerializable
    {
        /// <summary>
        /// Null when the tagged object resolves to a type other than LogFont, since the assignment
        /// uses as.
        /// </summary>
        public LogFont m_LogFont;

        #region IMfcSerializable Members

        public void Deserialize(CArchive archive, BinaryReader reader)
        {
            IMfcSerializable obj = new LogFont();
            archive.ReadObject(ref obj, reader, "ValnoZa");
            m_LogFont = obj as LogFont;
        }

        #endregion
    }

    /// <summary>
    /// Corresponds to the Windows LOGFONT structure as documented in MSDN.
    /// </summary>
    class LogFont : IMfcSerializable
    {
        #region members

        public int lfHeight;
        public int lfWidth;
        public int lfEscapement;
        public int lfOrientation;
        public int lfWeight;
        public byte lfItalic;
        public byte lfUnderline;
        public byte lfStrikeOut;
        public byte lfCharSet;
        public byte lfOutPrecision;
        public byte lfClipPrecision;
        public byte lfQuality;
        public byte lfPitchAndFamily;
        public string lfFaceName;

        #endregion members

        #region IMfcSerializable Members

        /// <summary>
        /// The order is fixed: five packaged ints, eight raw bytes, then the face name. With
        /// DrawDocVersion 6, a height stored as bytes F4 FF reads as the short -12; under version 8
        /// every int is a plain four-byte read.
        /// </summary>
        public void Deserialize(CArchive archive, BinaryReader reader)
        {
            lfHeight = MfcSerializeHelpers.ReadArchiveInt(archive, reader);
            lfWidth = MfcSerializeHelpers.ReadArchiveInt(archive, reader);
            lfEscapement = MfcSerializeHelpers.ReadArchiveInt(archive, reader);
            lfOrientation = MfcSerializeHelpers.ReadArchiveInt(archive, reader);
            lfWeight = MfcSerializeHelpers.ReadArchiveInt(archive, reader);

            lfItalic = reader.ReadByte();
            lfUnderline = reader.ReadByte();
            lfStrikeOut = reader.ReadByte();
            lfCharSet = reader.ReadByte();
            lfOutPrecision = reader.ReadByte();
            lfClipPrecision = reader.ReadByte();
            lfQuality = reader.ReadByte();
            lfPitchAndFamily = reader.ReadByte();

            // Archives older than version 11 carry no face name, so lfFaceName stays null.
            if (((archive as DiagramArchive).DiagramAccess).DrawDocVersion >= 11)
                lfFaceName = MfcSerializeHelpers.ReadCString(reader);
        }

        #endregion
    }

    /// <summary>
    /// Corresponds to the Windows LOGPEN structure, as documented in MSDN, but
    /// with a Color instead of a ColorRef.
    /// </summary>
    class LogPen : IMfcSerializable
    {
        #region members

        public uint lopnStyle;
        public System.Drawing.Point lopnWidth;
        public System.Drawing.Color lopenColor;

        #endregion members

        #region IMfcSerializable Members

        public void Deserialize(CArchive archive, BinaryReader reader)
        {
            lopnStyle = MfcSerializeHelpers.ReadArchiveUInt(archive, reader);
            // Width x is read before y; C# evaluates arguments left to right, so the two reads
            // match the stream order.
            lopnWidth = new System.Drawing.Point(
                MfcSerializeHelpers.ReadArchiveInt(archive, reader),
                MfcSerializeHelpers.ReadArchiveInt(archive, reader));
            // The color is a raw four-byte Win32 COLORREF, not a packaged value.
            lopenColor = MfcSerializeHelpers.ReadColor(reader);
        }

        #endregion
    }

    /// <summary>
    /// Corresponds to the Windows LOGBrush structure, as documented in MSDN, but
    /// with a Color instead of a ColorRef.
    /// </summary>
    class LogBrush : IMfcSerializable
    {
        #region members

        public uint lbStyle;
        public System.Drawing.Color lbColor;
        public ulong lbHatch;

        #endregion members

        #region IMfcSerializable Members

        public void Deserialize(CArchive archive, BinaryReader reader)
        {
            // Unlike LogPen, the color sits between the style and the hatch.
            lbStyle = MfcSerializeHelpers.ReadArchiveUInt(archive, reader);
            lbColor = MfcSerializeHelpers.ReadColor(reader);
            // The hatch is read signed and reinterpreted as uint, so a stored -1 becomes
            // 4294967295 before widening to ulong.
            lbHatch = (uint)MfcSerializeHelpers.ReadArchiveInt(archive, reader);
        }

        #endregion
    }
}
