/*
 * Undoable command that renames a POU call's instance, with Execute applying the new name and
 * Reverse the old one, both through UpdateReference.
 */
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control;
using ZalveLia.Workbench.Internal.Command;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.Framework.AutoRenamePackage
{
    class UpdatePouCallInstanceCommand : IWbCommand
    {
        private string _oldName;
        private string _newName;
        private IAcfPouCall _pouCall;

        public UpdatePouCallInstanceCommand(IAcfPouCall pouCall, string oldName, string newName)
        {
            _oldName = oldName;
            _newName = newName;
            _pouCall = pouCall;
        }

        #region IWbCommand Members

        public void Execute()
        {
            UpdateReference(_newName);
        }

        public void Reverse()
        {
            UpdateReference(_oldName);
        }

        #endregion

        /// <summary>
        /// After the name changes, a fresh symbol table is built from the enclosing POU, so the
        /// call resolves its references against the name just set.
        /// </summary>
        private void UpdateReference(string name)
        {
            _pouCall.InstanceName = name;

            IAcfPou applicationPou = AcfUtil.GetParentOfType<IAcfPou>(_pouCall);
            var symbolicElementTable = applicationPou.CreateSymbolicElementTable();
            _pouCall.UpdateReferences(symbolicElementTable);
        }
    }
}
