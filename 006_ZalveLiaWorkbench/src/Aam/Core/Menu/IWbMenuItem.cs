/*
 * Describes an item by id, text, icon and CommandID, can own group holders of its own, and creates
 * an IWbMenuCommand from a tag.
 */
namespace ZalveLia.Workbench.Aam.Core.Menu {
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using System.Drawing;


    public interface IWbMenuItem {
        bool IsDynamic { get; }
        string Id { get; }

        CommandID CommandID { get; }

        IEnumerable<IWbMenuGroupHolder> MenuGroupHolders { get; }

        Icon Icon { get; }

        string Text { get; }

        IWbMenuCommand CreateCommand(object tag);
    }
}
