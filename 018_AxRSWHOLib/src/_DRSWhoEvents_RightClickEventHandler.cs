using System;
namespace AxRSWHOLib
{

    /// <summary> Delegate declaration.
    /// </summary>

    public delegate void _DRSWhoEvents_RightClickEventHandler(object sender, _DRSWhoEvents_RightClickEvent e);
}
