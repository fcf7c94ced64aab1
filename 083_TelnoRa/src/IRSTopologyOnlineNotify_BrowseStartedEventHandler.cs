/*
 * Parameterless delegate matching IRSTopologyOnlineNotify.BrowseStarted, hidden from COM.
 */
using System.Runtime.InteropServices;

namespace TelnoRa;

[ComVisible(false)]
public delegate void IRSTopologyOnlineNotify_BrowseStartedEventHandler();
