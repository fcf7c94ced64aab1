/*
 * Describes a program for the browser: the name comes from the program, and the defined-by column
 * always shows the user-defined caption.
 */
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using stringResources = SELDALOR.Core.Globalization.CrossReferenceBrowser;

namespace SELDALOR.CrossReferenceBrowserPackage.Model
{
    public class ProgramElementModel : SymbolicElementModel
    {
        private IIsa5Program _program;

        public ProgramElementModel(IIsa5Program program)
            : base(program)
        {
            _program = program;
        }

        protected override string GetName()
        {
            return _program.Name;
        }

        /// <summary>
        /// No category or access check is made here.
        /// </summary>
        protected override string GetDefinedBy()
        {
            //all programs will be user defined
            return stringResources.UserDefinedCaption;
        }
    }
}
