/*
 * Parameterless delegate matching IRSTopologyOnlineNotify.BrowseEnded, hidden from COM.
 */
using System.Runtime.InteropServices;

namespace TelnoRa;

[ComVisible(false)]
public delegate void IRSTopologyOnlineNotify_BrowseEndedEventHandler();
