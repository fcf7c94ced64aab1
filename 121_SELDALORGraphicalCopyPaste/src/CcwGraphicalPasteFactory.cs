/*
 * Maps a recognized copy source to the paste object that performs the paste; the caller assigns
 * the pasted graphics to it before calling DoPaste.
 */
namespace SELDALOR.GraphicalCopyPaste
{
    /// <summary>
    /// Factory class used to instantiate the graphical paste class.
    /// </summary>
    public class CcwGraphicalPasteFactory : ICcwGraphicalPasteFactory
    {
        public ICcwGraphicalPaste InstantiateGraphicalPaste(CopySource source)
        {
            switch (source)
            {
                case CopySource.LogixDesignerRoutine:
                    return new LogixRoutineToCcw();


                // Logix rungs and instructions share one paste class, and RsLogix 500 instructions
                // below reuse it; only RsLogix 500 rungs get the class that adds rung comments.
                case CopySource.LogixDesignerRung:
                    /* fall-through */
                case CopySource.LogixDesignerInstruction:
                    return new LogixGraphicToCcwGraphicalPaste();

                case CopySource.RsLogix500Rung:
                    return new RsLogix500ToCcwGraphicalPaste();

                case CopySource.RsLogix500Instruction:
                    return new LogixGraphicToCcwGraphicalPaste();

                // UnKnown yields null, which the caller treats as nothing to paste.
                default:
                    return null;

            }

        }


    }
}
