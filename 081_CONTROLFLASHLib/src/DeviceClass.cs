/*
 * Managed COM proxy for a device object with two extern methods, dispatched by DispIds 6 and 7,
 * that each take a BSTR string and return a COM boolean converted to bool.
 */
namespace CONTROLFLASHLib {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Runtime.CompilerServices;
    
    
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("E717BD10-F20A-11D4-B1D9-000000000000")]
    [ComImport()]
    public class DeviceClass : IDevice, Device {
        
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool LoadRoute([In, MarshalAs(UnmanagedType.BStr)] string CatalogName);
        
        /// <summary>
        /// The argument is named Route, the same term that the DispId 6 method's name refers to.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool LoadDeviceId([In, MarshalAs(UnmanagedType.BStr)] string Route);
    }
}
