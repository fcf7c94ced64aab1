/*
 * Holds three replaceable delegates for one menu item: a dynamic command factory, a query callback
 * and an invoke callback.
 */
namespace ZalveLia.Workbench.Aam.Core.Menu {
    using System;
    using System.Collections.Generic;


    public interface IWbMenuCommandHandler {
        IWbMenuItem Item { get; }

        Func<IWbMenuCommand, IEnumerable<IWbMenuCommand>> CreateDynamicCommands { get; set; }

        Action<IWbMenuCommand> Invoke { get; set; }

        Action<IWbMenuCommand> Query { get; set; }

    }
}
