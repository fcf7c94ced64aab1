using System;
namespace AxRSWHOLib
{

    /// <summary> Delegate declaration.
    /// </summary>

    public delegate void _DRSWhoEvents_DoubleClickEventHandler(object sender, _DRSWhoEvents_DoubleClickEvent e);
}
