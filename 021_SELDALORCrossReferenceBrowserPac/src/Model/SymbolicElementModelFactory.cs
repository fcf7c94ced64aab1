/*
 * Picks the symbolic model subclass that matches the runtime type of a referred element, then runs
 * Initialize so that every display column is filled before the model is returned. A separate entry
 * point covers unused elements and accepts variables only. Unsupported element types throw
 * NotSupportedException.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using stringResources = SELDALOR.Core.Globalization.CrossReferenceBrowser;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;

namespace SELDALOR.CrossReferenceBrowserPackage.Model
{
    public static class SymbolicElementModelFactory
    {
        public static SymbolicElementModel ConstructElementModel(IAcfSymbolicElement element)
        {
            SymbolicElementModel symbolicElementModel;
            // Order matters where an element implements several interfaces: variable is tested
            // first, then program, then function, function block or operator, then defined word.
            if (element is IIsa5Variable)
                symbolicElementModel = new VariableElementModel(element as IIsa5Variable);
            else if (element is IIsa5Program)
                symbolicElementModel = new ProgramElementModel(element as IIsa5Program);
            else if (element is IAcfFunction ||
                        element is IAcfFunctionBlock ||
                        element is IAcfOperator)
                symbolicElementModel = new InstructionElementModel(element);
            else if (element is IIsa5DefinedWord)
                symbolicElementModel = new DefinedWordElementModel(element as IIsa5DefinedWord);
            else
                throw new System.NotSupportedException();

            //init all columns to show
            symbolicElementModel.Initialize();

            return symbolicElementModel;
        }

        /// <summary>
        /// Only variables can be reported as unused; any other element type throws.
        /// </summary>
        public static SymbolicElementModel ConstructUnusedElementModel(IAcfSymbolicElement element)
        {
            SymbolicElementModel symbolicElementModel;
            if (element is IIsa5Variable)
                symbolicElementModel = new UnusedVariableElementModel(element as IIsa5Variable);            
            else
                throw new System.NotSupportedException();

            //init all columns to show
            symbolicElementModel.Initialize();

            return symbolicElementModel;
        }
    }
}
