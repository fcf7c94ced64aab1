/*
 * The shared menu contract. Handlers are looked up by command id, optionally with all three
 * delegates supplied at once. Key bindings map ids to Keys arrays. Local menu services are created
 * from here.
 */
namespace ZalveLia.Workbench.Aam.Core.Menu {
    using System.Collections.Generic;
    using System.Windows.Forms;


    public interface IWbMenuService {

        IWbMenuCommandHandler GetHandler(string commandId);

        IWbMenuCommandHandler GetHandler(string commandId, System.Func<IWbMenuCommand, IEnumerable<IWbMenuCommand>> createDynamic, System.Action<IWbMenuCommand> query, System.Action<IWbMenuCommand> invoke);

        IWbLocalMenuService CreateLocalMenuService();

        void AddKeyBinding(string commandID, Keys[] keys);

        IDictionary<string, Keys[]> GetKeyBindings();
    }
}
