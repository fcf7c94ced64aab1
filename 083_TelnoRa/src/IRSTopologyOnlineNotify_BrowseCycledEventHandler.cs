/*
 * Parameterless delegate matching IRSTopologyOnlineNotify.BrowseCycled, hidden from COM.
 */
using System.Runtime.InteropServices;

namespace TelnoRa;

[ComVisible(false)]
public delegate void IRSTopologyOnlineNotify_BrowseCycledEventHandler();
