namespace ZalveLia.Acf.VsxBase
{
    using System;
    using System.Drawing;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.VsxBase.Hierarchy;

    /// <summary>
    /// Puts the stencils of the ACF packages in the shell's toolbox: a tab for each active stencil
    /// and an item for each of its active parts, which an editor receives when one is dropped.
    /// </summary>
    public static class VsToolbox
    {
        public static void FillToolbox(IServiceProvider provider, IAcfStencilManager stencils)
        {
            IVsToolbox toolbox = provider.GetService(typeof(SVsToolbox)) as IVsToolbox;
            if (toolbox == null || stencils == null)
            {
                return;
            }
            foreach (IAcfStencil stencil in stencils)
            {
                if (!stencil.Active)
                {
                    continue;
                }
                ErrorHandler.ThrowOnFailure(toolbox.AddTab(stencil.Name));
                foreach (IAcfStencilPart part in stencil)
                {
                    if (!part.Active)
                    {
                        continue;
                    }
                    TBXITEMINFO[] info = new TBXITEMINFO[1];
                    info[0].bstrText = part.Name;
                    info[0].hBmp = part.Icon != null ? part.Icon.GetHbitmap() : IntPtr.Zero;
                    info[0].clrTransparent = (uint)ColorTranslator.ToWin32(Color.Magenta);
                    var data = new System.Windows.Forms.DataObject(typeof(IAcfStencilPart).FullName, part);
                    ErrorHandler.ThrowOnFailure(toolbox.AddItem(new OleDataObject(data), info, stencil.Name));
                }
            }
        }
    }
}
