/*
 * Gives a debug session a Break call that forwards to an empty, overridable BreakCore hook.
 */
using ZalveLia.Acf.Fieldbus.Debug;

namespace ZalveLia.Acf.DeviceManagement
{
    public class AcfBreakDebugSession : AcfDebugSession, IAcfBreakDebugSession
    {
        public void Break()
        {
            this.BreakCore();
        }

        protected virtual void BreakCore()
        {
        }
    }
}
