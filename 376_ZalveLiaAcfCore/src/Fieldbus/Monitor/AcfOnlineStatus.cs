using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Control.Imperative.Sfc;

namespace ZalveLia.Acf.Fieldbus.Monitor
{
    /// <summary>
    /// The state of an online session or of a monitored value.
    /// </summary>
    public enum AcfOnlineStatus
    {
        Undefined,
        Unknown,
        NONE,
        Offline,
        Online,
        NotConnected,
        Connecting,
        Connected,
        ConnectionFailed,
        Disconnecting,
        Disconnected,
        Active,
        Running,
        Started,
        Paused,
        Stopped,
        BreakDebug,
        DebugNextException,
        Executable,
        Normal,
        NotWorking,
        Error,
        Errored,
        Failed,
        INVALID_ITEM_ID,
        OnlineStatusActive,
        OnlineStatusOffline,
    }
}
