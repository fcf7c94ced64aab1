using System.Diagnostics;
using System.Drawing;
using System.IO;

namespace ValnoZa
{
    /// <summary>
    /// A port of the MFC CDrawObj. We so far don't need members, so we just have a few
    /// property accessors on the important values and all design support things
    /// are not done, as we just need to be able to read the contents of them.
    /// </summary>
    public class CDrawObj : IMfcSerializable
    {
        private Rectangle m_Position;

        /// <summary>
        /// The position of the control on the screen.
        /// </summary>
        protected Rectangle Position
        {
            [DebuggerStepThrough]
            get { return m_Position; }
        }

        #region IMfcSerializable Members

        public virtual void Deserialize(CArchive archive, BinaryReader reader)
        {
            m_Position = MfcSerializeHelpers.ReadArchiveRectangle(archive, reader);

            // WORD ALIGN after rectangle
            reader.ReadUInt16();
            LogPen lp = new LogPen();
            lp.Deserialize(archive, reader);

            // WORD ALIGN after lp
            reader.ReadUInt16();
            LogBrush lb = new LogBrush();
            lb.Deserialize(archive, reader);

            // An extra pad and colour exist only from version 14; the colour is read and
            // discarded.
            if (((archive as DiagramArchive).DiagramAccess).DrawDocVersion >= 14)
            {
                // WORD ALIGN after lb
                reader.ReadUInt16();
                MfcSerializeHelpers.ReadColor(reader);
            }
        }
        #endregion
    }
}
