/*
 * Declares a debug session provider with no members of its own, so all its behaviour comes from
 * AcfDebugSessionProvider.
 */
namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.DeviceManagement;
    using ZalveLia.Acf.Fieldbus.Debug;
    using System;

    public class Isa5DebugSessionProvider : AcfDebugSessionProvider, IAcfDebugSessionProvider, ZalveLia.Acf.Fieldbus.Monitor.IAcfOnlineSession, ZalveLia.Acf.DeviceManagement.IAcfSession, ZalveLia.Acf.IAcfPart, System.IServiceProvider
    {
    }
}
