using System;
namespace AxRSWHOLib
{

    /// <summary> Delegate declaration.
    /// </summary>

    public delegate void _DRSWhoEvents_ClientMenuItemSelectedEventHandler(object sender, _DRSWhoEvents_ClientMenuItemSelectedEvent e);
}
