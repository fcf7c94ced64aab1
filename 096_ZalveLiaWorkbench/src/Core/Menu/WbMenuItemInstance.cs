/*
 * Empty implementation of IWbMenuItemInstance that declares no members of its own.
 */
using ZalveLia.Workbench.Aam.Core.Menu;

using ZalveLia.Workbench.Aam.Core;

namespace ZalveLia.Workbench.Core.Menu
{
    public class WbMenuItemInstance : IWbMenuItemInstance
    {
    }
}
