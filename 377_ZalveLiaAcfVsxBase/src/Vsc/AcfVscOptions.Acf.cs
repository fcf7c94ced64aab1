namespace ZalveLia.Acf.VsxBase.Vsc
{
    using System;
    using System.IO;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.VsxBase.Utility;

    /// <summary>
    /// Version control (VSC) state of the shell: whether a source control provider is installed,
    /// whether an element's file is controlled by it, and saving before a bulk change.
    /// </summary>
    public static class AcfVscOptions
    {
        /// <summary>True when the shell has a source control provider.</summary>
        public static bool SupportSourceControl
        {
            get
            {
                IVsSccManager2 manager = Utilities.GetGlobalService(typeof(SVsSccManager)) as IVsSccManager2;
                int installed;
                return manager != null && ErrorHandler.Succeeded(manager.IsInstalled(out installed)) && installed != 0;
            }
        }

        /// <summary>True when the file of the element is under source control.</summary>
        public static bool IsUnderSourceControl(IAcfElement element)
        {
            IAcfFileSystemBound bound = element as IAcfFileSystemBound;
            FileSystemInfo path = bound != null ? bound.GetFileSystemPath(AcfFileSystemBindingKind.Active) : null;
            IVsSccManager2 manager = Utilities.GetGlobalService(typeof(SVsSccManager)) as IVsSccManager2;
            if (path == null || manager == null)
            {
                return false;
            }
            VsStateIcon[] glyphs = new VsStateIcon[1];
            uint[] status = new uint[1];
            if (ErrorHandler.Failed(manager.GetSccGlyph(1, new[] { path.FullName }, glyphs, status)))
            {
                return false;
            }
            return status[0] != (uint)__SccStatus.SCC_STATUS_NOTCONTROLLED;
        }

        /// <summary>Saves every changed open document (after a bulk change of the owner); false if a save failed.</summary>
        public static bool SaveAll(object owner)
        {
            if (owner == null)
            {
                return false;
            }
            IVsRunningDocumentTable rdt = Utilities.GetGlobalService(typeof(SVsRunningDocumentTable)) as IVsRunningDocumentTable;
            if (rdt == null)
            {
                return false;
            }
            return rdt.SaveDocuments((uint)__VSRDTSAVEOPTIONS.RDTSAVEOPT_SaveIfDirty, null, VSConstants.VSITEMID_NIL, 0) == VSConstants.S_OK;
        }
    }
}
