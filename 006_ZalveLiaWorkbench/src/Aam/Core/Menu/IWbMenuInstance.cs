/*
 * A built instance of an IWbMenu that exposes its item instances as children.
 */
namespace ZalveLia.Workbench.Aam.Core.Menu {
    using System.Collections.Generic;
    
    
    public interface IWbMenuInstance {

        IEnumerable<IWbMenuItemInstance> Children { get; }

        IWbMenu Menu { get; }

        bool HasChildren { get; }
    }
}
