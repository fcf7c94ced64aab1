using System;
namespace AxRSWHOLib
{

    /// <summary> Delegate declaration.
    /// </summary>

    public delegate void _DRSWhoEvents_EnterEventHandler(object sender, _DRSWhoEvents_EnterEvent e);
}
