/*
 * Delegate matching IRSTopologyOnlineNotify.NothingAtAddress, hidden from COM, with address as a
 * VARIANT.
 */
using System.Runtime.InteropServices;

namespace TelnoRa;

[ComVisible(false)]
public delegate void IRSTopologyOnlineNotify_NothingAtAddressEventHandler([In][MarshalAs(UnmanagedType.Struct)] object address);
