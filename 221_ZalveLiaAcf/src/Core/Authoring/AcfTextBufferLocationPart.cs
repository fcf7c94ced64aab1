using System;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// The place of a part in the text of its language container: character index, line and column.
    /// </summary>
    [Serializable]
    public class AcfTextBufferLocationPart : AcfPart, IAcfTextBufferLocationPart
    {
        public int TextBufferCharIndex { get; set; }

        public int TextBufferColumn { get; set; }

        public int TextBufferLine { get; set; }
    }
}
