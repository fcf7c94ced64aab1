/*
 * Exposes the variables holding failover state, each as an IAcfVariable, alongside a read-only
 * flag saying whether failover is supported at all.
 */
using System.Security.Cryptography.X509Certificates;
using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.Control
{
    public interface IIsa5FailoverVariables
    {
        bool IsSupportingFailover { get; }
        IAcfVariable IsEnable { get; }
        IAcfVariable ErrorCode { get; }
        IAcfVariable IsPrimary { get; }
        IAcfVariable IsActive { get; }
        IAcfVariable DataSyncTimeMs { get; }
        IAcfVariable HeatbeatSyncTimeMs { get; }
    }
}
