/*
 * Exposes a lazily created breakpoint collection: the first read of Breakpoints under SyncRoot
 * calls CreateBreakpointsCore and caches the result. The base hook returns null, so without an
 * override nothing is cached and every read retries creation and returns null.
 */
using ZalveLia.Acf.Fieldbus.Debug;

namespace ZalveLia.Acf.DeviceManagement
{
    public class AcfBreakpointCollectionProvider : AcfServiceProviderElement, IAcfBreakpointCollectionProvider
    {
        private IAcfCollection<IAcfBreakpoint> breakpoints;

        protected virtual IAcfCollection<IAcfBreakpoint> CreateBreakpointsCore()
        {
            return null;
        }

        private IAcfCollection<IAcfBreakpoint> InitializeBreakpoints()
        {
            this.breakpoints = this.CreateBreakpointsCore();
            return this.breakpoints;
        }

        public IAcfCollection<IAcfBreakpoint> Breakpoints
        {
            get
            {
                lock (this.SyncRoot)
                {
                    return this.breakpoints ?? this.InitializeBreakpoints();
                }
            }
        }
    }
}
