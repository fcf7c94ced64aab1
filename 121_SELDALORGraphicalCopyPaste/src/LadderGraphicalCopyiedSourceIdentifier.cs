/*
 * Classifies a clipboard's format names into one copy source by testing, in a fixed order, whether
 * given format names are present, compared ignoring case under the current culture. Logix Designer
 * matches come first and need the ladder element format; then come RsLogix 500 instructions,
 * RsLogix 500 rungs, a Logix routine, and finally UnKnown. The first match wins, so a list holding
 * several recognized formats resolves to the earliest category.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELDALOR.GraphicalCopyPaste
{
    public class LadderGraphicalCopyiedSourceIdentifier : ICopiedSourceIdentifier
    {
        
        public CopySource IsRecognizedSource(List<string> formats)
        {
            // A null list is UnKnown; an empty list also falls through every check to UnKnown.
            if (formats == null) return CopySource.UnKnown;
          
            var containsCommonLogixFormatFirst = formats.Any(x => string.Equals(x, Common.LogixLadderFormat, StringComparison.CurrentCultureIgnoreCase));
            
            //the sequence of the following checks is important!
            //only when the second condition appears, then set to instruction/instructions
            if (containsCommonLogixFormatFirst)
            {
                var containsInstruction = formats.Any(x => string.Equals(x, Common.LogixInstructionFormat, StringComparison.CurrentCultureIgnoreCase));
                var containsInstructions = formats.Any(x => string.Equals(x, Common.LogixInstructionsFormat, StringComparison.CurrentCultureIgnoreCase));
                // Instruction formats are checked before rung formats, so a list with both Neutral
                // Text Element and Neutral Text Rung, plus the ladder format, is an instruction
                // copy.
                if (containsInstruction || containsInstructions)
                {
                    return CopySource.LogixDesignerInstruction;
                }
            }

            if (containsCommonLogixFormatFirst)
            {
                var containsRung = formats.Any(x => string.Equals(x, Common.LogixRungFormat, StringComparison.CurrentCultureIgnoreCase));
                var containsRungs = formats.Any(x => string.Equals(x, Common.LogixRungsFormat, StringComparison.CurrentCultureIgnoreCase));
                if (containsRung || containsRungs)
                {
                    // Example: RSLogix5000 Ladder Element Ver with Neutral Text Multiple Rungs
                    // skips the instruction block and returns here.
                    return CopySource.LogixDesignerRung;
                }
            }

            //RsLogix 500.
            var containsRsLogix500Instructions =
                formats.Any(x => string.Equals(x, Common.RsLogix500InstructionsFormat, StringComparison.CurrentCultureIgnoreCase));
            var containsRsLogix500Instruction =
                formats.Any(x => string.Equals(x, Common.RsLogix500InstructionFormat, StringComparison.CurrentCultureIgnoreCase));
            if (containsRsLogix500Instruction || containsRsLogix500Instructions)
            {
                return CopySource.RsLogix500Instruction;
            }

            //RsLogix 500.
            var containsRsLogix500Rung =
                formats.Any(x => string.Equals(x, Common.RsLogix500RungFormat, StringComparison.CurrentCultureIgnoreCase));
            if (containsRsLogix500Rung)
            {
                return CopySource.RsLogix500Rung;
            }

            //Logix routine copy
            var containsLogixRoutineFormat =
                formats.Any(x => string.Equals(x, Common.LogixRoutineFormat, StringComparison.CurrentCultureIgnoreCase));

            // Routine is tested after the RsLogix 500 formats, so a list also holding RSLibrary
            // Object returns RsLogix500Rung instead.
            if (containsLogixRoutineFormat)
            {
                return CopySource.LogixDesignerRoutine;
            }

            return CopySource.UnKnown;
        }
    }

}
