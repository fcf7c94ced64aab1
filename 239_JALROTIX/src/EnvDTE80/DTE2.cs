/*
 * Declares a COM interface, identified by its GUID, with dispatch IDs for its Name property and
 * for GetObject, which takes a name and returns an IDispatch object.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace EnvDTE80
{
    [ComImport]
    [Guid("2EE1E9FA-0AFE-4348-A89F-ED9CB45C99CF")]
    [DefaultMember("Name")]
    [TypeIdentifier]
    public interface DTE2 : EnvDTE._DTE
    {
        [DispId(0)]
        string Name
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(211)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetObject([In, MarshalAs(UnmanagedType.BStr)] string Name);
    }
}
