/*
 * Helpers around the Visual Studio automation object. One resolves the IAcfSolution shell service
 * and logs whether it was found to the output window. One creates a tool window that hosts a
 * Windows Forms control from this assembly. The others query a shell service by type or GUID
 * through the OLE IServiceProvider interface.
 */
#region

using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.VsxBase.Utility;
using Microsoft.VisualStudio.Shell;
using IServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;


#endregion

namespace ixmeRex.WorkBench
{
    /// <summary>
    ///     Addin utility.
    /// </summary>
    internal static class AddinUtility
    {
        /// <summary>
        ///     Gets IAcfSolution service.
        /// </summary>
        /// <param name="application"></param>
        /// <returns></returns>
        internal static IAcfSolution GetSolution(DTE2 application)
        {
            // The DTE object is cast to the OLE IServiceProvider so that the managed
            // ServiceProvider wrapper can query shell services from it.
            var sp = new ServiceProvider((IServiceProvider)application);
            var solution = sp.GetService(typeof (IAcfSolution));
            var acfSolution = solution as IAcfSolution;
            if (acfSolution != null)
            {
                try
                {
                    // If logging throws ArgumentException, the message is logged through the plain
                    // overload instead. The lookup result does not depend on logging.
                    VsOutput.PrintToOutputWindow("Info: service 'IAcfSolution' set to " + acfSolution, true, "ixmeRex");
                }
                catch (ArgumentException ex)
                {
                    VsOutput.PrintToOutputWindow(ex.Message);
                }
            }
            else
            {
                try
                {
                    VsOutput.PrintToOutputWindow("error: service 'IAcfSolution' is not available.", "ixmeRex");
                }
                catch (ArgumentException ex)
                {
                    VsOutput.PrintToOutputWindow(ex.Message);
                }
            }
            // Null when the service is unavailable, so callers must check the result.
            return acfSolution;
        }

        /// <summary>
        ///     Create a tool window
        /// </summary>
        /// <typeparam name="TControl"></typeparam>
        /// <param name="addInInstance"></param>
        /// <param name="toolWins"></param>
        /// <param name="controlType"></param>
        /// <param name="guidWnd"></param>
        /// <param name="controlCaption"></param>
        /// <param name="ctrl"></param>
        /// <returns></returns>
        internal static Window CreateWindow<TControl>(AddIn addInInstance, Windows2 toolWins, Type controlType, string guidWnd, string controlCaption, out TControl ctrl)
            where TControl : UserControl
        {
            
            // guidWnd and controlCaption are passed through without checks.
            if (addInInstance == null) throw new ArgumentNullException("addInInstance");
            if (toolWins == null) throw new ArgumentNullException("toolWins");
            if (controlType == null) throw new ArgumentNullException("ControlType");
            ctrl = default(TControl);
            // The executing assembly's path is handed to CreateToolWindow2, so controlType must be
            // defined in this assembly for its full name to resolve.
            string assemblyPath = Assembly.GetExecutingAssembly().Location;
            // Receives the control that CreateToolWindow2 creates inside the window.
            object ctlName = null;
            string typeName = controlType.FullName;
            Window window = toolWins.CreateToolWindow2(addInInstance, assemblyPath, typeName,
                controlCaption, guidWnd, ref ctlName);
            if (window != null)
                ctrl = (TControl)ctlName;
            return window;
        }

        /// <summary>
        ///     Get service  via type.
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <param name="serviceType"></param>
        /// <returns></returns>
        internal static object GetService(DTE2 serviceProvider, Type serviceType)
        {
            // The type's GUID is used as the service identifier.
            return GetService(serviceProvider, serviceType.GUID);
        }

        /// <summary>
        ///     Get service via guid. 
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <param name="guid"></param>
        /// <returns></returns>
        private static object GetService(DTE2 serviceProvider, Guid guid)
        {
            object service = null;
            IntPtr service_ptr;

            Guid guidService = guid;
            // This is the IID of IUnknown, so the service is requested as a plain COM object.
            Guid guidIUnknown = new Guid("00000000-0000-0000-C000-000000000046");

            var isp = (IServiceProvider)serviceProvider;

            int hr = isp.QueryService(ref guidService, ref guidIUnknown, out service_ptr);
            // ThrowExceptionForHR throws only for failure codes. A positive success code such as
            // S_FALSE throws nothing, and null is returned.
            if (hr != 0)
                Marshal.ThrowExceptionForHR(hr);
            else if (!service_ptr.Equals(IntPtr.Zero))
            {
                service = Marshal.GetObjectForIUnknown(service_ptr);
                // The runtime wrapper holds its own reference, so the reference added by
                // QueryService is released here.
                Marshal.Release(service_ptr);
            }

            return service;
        }

    }
}
