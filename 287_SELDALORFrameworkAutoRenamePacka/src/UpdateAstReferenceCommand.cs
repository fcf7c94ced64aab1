/*
 * Undoable command that sets one variable access's reference text to the new value on Execute and
 * back to the old value on Reverse.
 */
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Workbench.Internal.Command;

namespace SELDALOR.Framework.AutoRenamePackage
{
    class UpdateAstReferenceCommand : IWbCommand
    {
        /// <summary>
        /// Both strings are fixed at construction, and Reverse writes the stored old text whatever
        /// the current value is.
        /// </summary>
        private string _oldReference;
        private string _newReference;
        private IAcfVariableAccess _access;

        public UpdateAstReferenceCommand(IAcfVariableAccess access, string oldReference, string newReference)
        {
            _oldReference = oldReference;
            _newReference = newReference;
            _access = access;
        }

        #region IWbCommand Members

        public void Execute()
        {
            _access.Reference = _newReference;
        }

        public void Reverse()
        {
            _access.Reference = _oldReference;
        }

        #endregion
    }
}
