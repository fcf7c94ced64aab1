/*
 * A command carries settable display state (visibility, check, enablement, icon, text and key
 * binding) and read-only links to its menu tag, item tag and IWbMenuItem.
 */
namespace ZalveLia.Workbench.Aam.Core.Menu {
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel.Design;


    public interface IWbMenuCommand {
        bool IsVisible { get; set; }

        bool IsChecked { get; set; }

        bool IsEnabled { get; set; }

        Icon Icon { get; set; }

        string Text { get; set; }

        object MenuItemTag { get; }

        object MenuTag { get; }

        IWbMenuItem MenuItem { get; }

        Keys[] KeyBinding { get; set; }
    }
}
