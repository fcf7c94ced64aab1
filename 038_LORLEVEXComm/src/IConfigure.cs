/*
 * Declares one hook that launches configuration for a window handle.
 */
using System;

namespace LORLEVEX.Comm
{
    public interface IConfigure
    {
    	void LaunchConfig(IntPtr hwnd);
    }
}
