/*
 * Builds palette entries from the program organization units (POUs) in the editor's symbol table
 * for one language container. GetInstructions reads the POU being edited from the container's
 * services and gets every POU from GetPouHashSet. It wraps each eligible POU in an AcfInstruction,
 * in name order. When the container, the current POU or the set is missing, it returns an empty
 * list, so callers never receive null.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using SELDALOR.InstructionLibrary.Interop;

namespace SELDALOR.Micro800.InstructionLibrary
{
    public class AcfInstructionLibrary : InstructionLibraryBase
    {
        /// <summary>
        /// Other code compares this name ordinally to decide whether a user-defined group is
        /// present, so the exact text matters.
        /// </summary>
        public const string UserDefinedCategoryName = "(User defined)";

        public AcfInstructionLibrary(object editor, IAcfLanguageContainer container) : base(editor, container)
        {
        }

        public override IEnumerable<IInstruction> GetInstructions()
        {
            var retVal = new List<IInstruction>();

            if (LanguageContainer == null)
            {
                return retVal;
            }

            var currentPou = (IAcfPou)LanguageContainer.GetService(typeof(IAcfPou));
            if (currentPou == null)
            {
                return retVal;
            }

            var pouList = GetPouHashSet();
            if (pouList == null)
            {
                return retVal;
            }

            foreach (var p in pouList.OrderBy(b => b.Name))
            {
                // Skips the POU being edited so that it cannot list itself, and never offers
                // programs, GVLs or corner elements in any editor.
                if (currentPou != p && p.Kind != AcfPouKind.Program && p.Kind != AcfPouKind.GVL && !(p is IAcfCorner))
                {
                    // Ladder editors list only function blocks and functions; all other editors
                    // list every other kind.
                    if (LanguageContainer.Kind == AcfLanguageContainerKind.LD)
                    {
                        if (p.Kind == AcfPouKind.FunctionBlock || p.Kind == AcfPouKind.Function)
                        {
                            retVal.Add(new AcfInstruction(EditorView, p));
                        }
                    }
                    else
                    {
                        if (p.Kind != AcfPouKind.FunctionBlock && p.Kind != AcfPouKind.Function)
                        {
                            retVal.Add(new AcfInstruction(EditorView, p));
                        }
                    }
                }
            }

            return retVal;
        }

        private HashSet<IAcfPou> GetPouHashSet()
        {
            if (LanguageContainer == null)
            {
                return null;
            }

            // Each call builds a new symbolic element table, so the result reflects the project as
            // it is at call time.
            var symbolicElements = LanguageContainer.CreateSymbolicElementTable().FindAll<IAcfPou>().ToList();

            var symbolicNameSet = new HashSet<IAcfPou>();
            foreach (var p in symbolicElements.OrderBy(b => b.FullName))
            {
                // Duplicate references collapse in the set, and a set guarantees no enumeration
                // order, which is why GetInstructions sorts again by Name.
                symbolicNameSet.Add(p);
            }

            return symbolicNameSet;
        }
    }
}
