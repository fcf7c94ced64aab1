using System;
namespace AxRSWHOLib
{

    /// <summary> Delegate declaration.
    /// </summary>

    public delegate void _DRSWhoEvents_SelChangedEventHandler(object sender, _DRSWhoEvents_SelChangedEvent e);
}
