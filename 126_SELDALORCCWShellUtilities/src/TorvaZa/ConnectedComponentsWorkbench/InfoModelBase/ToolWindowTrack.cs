/*
 * Reports an ACF tree node to Visual Studio selection tracking as the selected item while leaving
 * the selection container unchanged, and returns without action if the node's hierarchy is not an
 * IVsHierarchy or no tracker is given.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.Core.Authoring;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    public class ToolWindowTrack
    {
        public static void SelectAndTrack(IVsTrackSelectionEx trackSelEx, IAcfTreeNode node)
        {
            IVsHierarchy vsHierarchy = node.Hierarchy as IVsHierarchy;
            if (vsHierarchy == null)
            {
                return;
            }

            if (trackSelEx == null)
            {
                return;
            }

            IntPtr pHier = IntPtr.Zero;
            try
            {
                // GetComInterfaceForObject returns a counted pointer, which the finally block
                // releases even if OnSelectChangeEx throws.
                pHier = System.Runtime.InteropServices.Marshal.GetComInterfaceForObject(vsHierarchy, typeof(IVsHierarchy));
                trackSelEx.OnSelectChangeEx(pHier, node.ItemId, null, Microsoft.VisualStudio.VSConstants.SELCONTAINER_DONTCHANGE);
            }
            finally
            {
                if (pHier != IntPtr.Zero)
                    System.Runtime.InteropServices.Marshal.Release(pHier);
            }
        }
    }
}
