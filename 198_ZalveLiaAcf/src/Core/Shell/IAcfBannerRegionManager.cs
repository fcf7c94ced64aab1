/*
 * Declares a banner region that exposes its bounds, the height it requires and its visibility, and
 * raises a separate change event for each of the three.
 */
namespace ZalveLia.Acf.Core.Shell
{
    using ZalveLia.Acf.Core.Authoring;
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;

    [Guid("895fcfc3-54d6-4131-ba40-a6a0b1d3d1bd")]
    public interface IAcfBannerRegionManager : IDisposable, IServiceProvider, IAcfService, IAcfPart
    {
        event EventHandler BoundsChanged;
        event EventHandler RequiredHeightChanged;
        event EventHandler VisibleChanged;

        Rectangle Bounds { get; }

        int RequiredHeight { get; set; }

        bool Visible { get; set; }
    }
}
