/*
 * Uses the base paste unchanged, running the pasted graphics' Do when they are set.
 */
namespace SELDALOR.GraphicalCopyPaste
{
    public class LogixGraphicToCcwGraphicalPaste : CcwInstructionsGraphicalPaste
    {

    }
}
