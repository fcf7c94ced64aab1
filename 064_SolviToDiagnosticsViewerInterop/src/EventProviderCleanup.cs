// Releases an event provider's COM connection point; 064 and 083 compile this one file.
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

internal static class EventProviderCleanup
{
    /// <summary>
    /// Unadvises every sink still advised on the connection point, releases it, and clears both
    /// fields of the provider.
    /// </summary>
    internal static void Release(object owner, ref IConnectionPoint connectionPoint, ref ArrayList sinkHelpers, Func<object, int> cookieOf)
    {
        lock (owner)
        {
            try
            {
                if (connectionPoint != null)
                {
                    if (sinkHelpers != null)
                    {
                        foreach (object sinkHelper in sinkHelpers)
                        {
                            connectionPoint.Unadvise(cookieOf(sinkHelper));
                        }
                    }
                    Marshal.ReleaseComObject(connectionPoint);
                }
            }
            catch (Exception)
            {
                // The COM server may already be gone during finalization.
            }
            connectionPoint = null;
            sinkHelpers = null;
        }
    }
}
