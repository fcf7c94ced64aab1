#region

using System;
using System.Runtime.InteropServices;
using EnvDTE;
using EnvDTE80;
using Guid = System.Guid;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using IServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

#endregion

namespace ixmeRex.WorkBench
{
    /// <summary>
    ///     Addin utility.
    /// </summary>
    public static class AddinDteUtil
    {
        /// <summary>
        ///     Gets the currently-selected objects.
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <returns></returns>
        public static object[] GetSelection(DTE2 serviceProvider)
        {
            var sp = new ServiceProvider((IServiceProvider) serviceProvider);
            var monitorSelection =
                (IVsMonitorSelection) sp.GetService(typeof (SVsShellMonitorSelection));

            IntPtr hierarchyPtr;
            IntPtr selectionContainerPtr;
            uint projectItemId;
            IVsMultiItemSelect multiItemSelect;

            monitorSelection.GetCurrentSelection(out hierarchyPtr, out projectItemId, out multiItemSelect,
                out selectionContainerPtr);

            // ToInt32 throws OverflowException in a 64-bit process for a pointer above the 32-bit
            // range.
            if (selectionContainerPtr.ToInt32() != 0)
            {
                // The object behind the pointer is the container itself (Mono has no typed
                // wrapper lookup for it), so the plain lookup is cast.
                var selectionContainer =
                    Marshal.GetObjectForIUnknown(selectionContainerPtr) as
                        ISelectionContainer;
                return GetObjects(selectionContainer);
            }

            return new object[0];
        }

        /// <summary>
        ///     Get array of selected items.
        /// </summary>
        /// <param name="container"></param>
        /// <returns></returns>
        public static object[] GetObjects(ISelectionContainer container)
        {
            uint fetchSelected = 1;

            uint count;
            int hr = container.CountObjects(fetchSelected, out count);

            var pElements = new object[count];

            hr = container.GetObjects(fetchSelected, count, pElements);

            return pElements;
        }

        /// <summary>
        ///     New guid string
        /// </summary>
        /// <returns></returns>
        public static string CreateNewGuid()
        {
            // Braced form, for example "{" + 36 chars + "}", 38 chars in all.
            string sGuid = "{" + Guid.NewGuid().ToString() + "}";
            return sGuid;
        }

        /// <summary>
        ///     Get service by type.
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <param name="serviceType"></param>
        /// <returns></returns>
        public static object GetService(DTE2 serviceProvider, Type serviceType)
        {
            return GetService(serviceProvider, serviceType.GUID);
        }

        /// <summary>
        ///     Get service by guid.
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static object GetService(DTE2 serviceProvider, Guid guid)
        {
            object service = null;
            IntPtr service_ptr;

            Guid guidService = guid;
            Guid guidIUnknown = new Guid("00000000-0000-0000-C000-000000000046");

            IServiceProvider isp = (IServiceProvider) serviceProvider;

            int hr = isp.QueryService(ref guidService, ref guidIUnknown, out service_ptr);
            // A failing HRESULT is thrown as an exception; success with a null pointer returns
            // null.
            if (hr != 0)
                Marshal.ThrowExceptionForHR(hr);
            else if (!service_ptr.Equals(IntPtr.Zero))
            {
                service = Marshal.GetObjectForIUnknown(service_ptr);
                // The runtime wrapper holds its own reference, so the one from QueryService is
                // released here.
                Marshal.Release(service_ptr);
            }

            return service;
        }
    }
}
