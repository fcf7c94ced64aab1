/*
 * Delegate with the same parameters as IRSTopologyOnlineNotify.Found, hidden from COM, with
 * address marshalled as a VARIANT.
 */
using System.Runtime.InteropServices;

namespace TelnoRa;

[ComVisible(false)]
public delegate void IRSTopologyOnlineNotify_FoundEventHandler([In][ComAliasName("TelnoRa.RSDeviceKeyType")] RSDeviceKeyType keytype, [In] ref byte key, [In] uint length, [In][MarshalAs(UnmanagedType.Struct)] object address, [In][MarshalAs(UnmanagedType.LPWStr)] string Name);
