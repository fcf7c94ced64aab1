using System.Collections.Generic;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.DeviceManagement
{
    public partial class AcfDebugSession
    {
        // The stepping commands reach the device through a product's session; the base session
        // has no device, so they do nothing.
        protected virtual void ResumeCore()
        {
        }

        protected virtual void StepIntoCore()
        {
        }

        protected virtual void StepOverCore()
        {
        }

        protected virtual void StepOutCore()
        {
        }
    }
}
