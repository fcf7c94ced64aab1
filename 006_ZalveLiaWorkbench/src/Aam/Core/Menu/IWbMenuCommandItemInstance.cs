/*
 * A menu item instance that carries a command, its handler and child instances, and that can be
 * invoked directly.
 */
namespace ZalveLia.Workbench.Aam.Core.Menu {
    using System.Collections.Generic;
    
    
    public interface IWbMenuCommandItemInstance : IWbMenuItemInstance {

        IEnumerable<IWbMenuItemInstance> Children { get; }

        bool HasChildren { get; }

        IWbMenuCommand Command { get; }

        void Invoke();

        IWbMenuCommandHandler Handler { get; }
    }
}
