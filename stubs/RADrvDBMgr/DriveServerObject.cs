// Makes the stand-in servers COM objects, as the servers' coclasses are: each class below derives
// from a COM class, and its instances are created with an IUnknown of their own, so that the
// callers' Marshal.ReleaseComObject works on them; their members are the stand-in's managed code.
using System;
using System.Runtime.InteropServices;

namespace Interop.RADrvDBMgr
{
    [ComImport, Guid("60BA0970-B8AF-11D3-9495-0060B0F8E92E")]
    public class DriveServerComObject
    {
    }

    /// <summary>The base of the server classes; its one constructor is the only caller of the COM
    /// class's (Mono notes once that it finds no runtime method for that one).</summary>
    public class DriveServerObject : DriveServerComObject
    {
    }

    public static class DriveServerObjects
    {
        /// <summary>Called from the class constructor of each server class: its instances get a
        /// fresh IUnknown when created.</summary>
        public static void Register()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(outer => Marshal.GetIUnknownForObject(new object()));
        }
    }
}
