using ZalveLia.Workbench.Core;

namespace ZalveLia.Workbench.Mlge.Core
{
    /// <summary>
    /// The logic editor's document of one POU language container. Its view lives in the
    /// development-environment shell's editor window; what is here is its command history, through
    /// which edits made on the document can be undone and redone.
    /// </summary>
    public class WbLanguageContainerDocument
    {
        private readonly CommandsManager _commandsManager = new CommandsManager();

        public CommandsManager CommandsManager
        {
            get { return _commandsManager; }
        }
    }
}
