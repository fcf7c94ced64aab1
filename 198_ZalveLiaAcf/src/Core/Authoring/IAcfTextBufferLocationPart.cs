/*
 * Holds a text buffer position as three settable Int32 values: character index, column and line.
 */
namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfTextBufferLocationPart : IAcfPart
    {
        System.Int32 TextBufferCharIndex
        {
            get;
            set;
        }

        System.Int32 TextBufferColumn
        {
            get;
            set;
        }

        System.Int32 TextBufferLine
        {
            get;
            set;
        }
    }
}
