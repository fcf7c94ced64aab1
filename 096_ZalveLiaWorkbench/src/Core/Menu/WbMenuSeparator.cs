/*
 * Marker entry that FillMenuItems adds after each group before trimming the extras.
 */
using ZalveLia.Workbench.Aam.Core.Menu;

using ZalveLia.Workbench.Aam.Core;

namespace ZalveLia.Workbench.Core.Menu
{
    public class WbMenuSeparator : IWbMenuSeparator
    {
    }
}
