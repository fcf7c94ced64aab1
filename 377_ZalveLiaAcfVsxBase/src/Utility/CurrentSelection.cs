namespace ZalveLia.Acf.VsxBase.Utility
{
    using System;
    using System.Collections;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// The objects of the shell's current selection container (what the Properties window shows).
    /// </summary>
    public static class CurrentSelection
    {
        public static object[] GetSelection()
        {
            IVsMonitorSelection monitor = Utilities.GetGlobalService(typeof(SVsShellMonitorSelection)) as IVsMonitorSelection;
            if (monitor == null)
            {
                return new object[0];
            }
            IntPtr hierarchy = IntPtr.Zero, container = IntPtr.Zero;
            IVsMultiItemSelect multi;
            uint itemId;
            try
            {
                if (ErrorHandler.Failed(monitor.GetCurrentSelection(out hierarchy, out itemId, out multi, out container)) || container == IntPtr.Zero)
                {
                    return new object[0];
                }
                Microsoft.VisualStudio.Shell.Interop.ISelectionContainer selection =
                    System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(container) as Microsoft.VisualStudio.Shell.Interop.ISelectionContainer;
                return GetObjects(selection);
            }
            finally
            {
                if (hierarchy != IntPtr.Zero) System.Runtime.InteropServices.Marshal.Release(hierarchy);
                if (container != IntPtr.Zero) System.Runtime.InteropServices.Marshal.Release(container);
            }
        }

        /// <summary>The selected objects of a selection container, or none.</summary>
        public static object[] GetObjects(Microsoft.VisualStudio.Shell.Interop.ISelectionContainer selection)
        {
            uint count;
            if (selection == null || ErrorHandler.Failed(selection.CountObjects((uint)Constants.GETOBJS_SELECTED, out count)) || count == 0)
            {
                return new object[0];
            }
            object[] objects = new object[count];
            ErrorHandler.ThrowOnFailure(selection.GetObjects((uint)Constants.GETOBJS_SELECTED, count, objects));
            return objects;
        }
    }
}
