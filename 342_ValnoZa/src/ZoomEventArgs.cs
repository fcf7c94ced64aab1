/*
 * Carries a read-only zoom factor, both to the viewer's zoom-change routine and to ZoomChanged
 * listeners.
 */
using System;

namespace ValnoZa
{
[System.Diagnostics.DebuggerStepThrough]
public class ZoomEventArgs : EventArgs
{
    private double m_zoom;
    public double Zoom
    {
        get { return m_zoom; }
    }

    public ZoomEventArgs(double zoom)
    {
        m_zoom = zoom;
    }
}
}
