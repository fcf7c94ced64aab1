/*
 * Admits a WCF call only when it carries a Key header in the AuthHeader namespace whose text
 * equals the decimal form of CommandsManager.Pid.
 */
using System;
using System.ServiceModel;

namespace Simulator.Service
{
    public class SimulatorAuthorizationManager : ServiceAuthorizationManager
    {
        protected override bool CheckAccessCore(OperationContext operationContext)
        {
            Int32 key = CommandsManager.Pid;
            // FindHeader returns -1 when the header is absent, which denies the call. For a Pid of
            // 4321 the header must be exactly "4321" under an ordinal comparison, so " 4321"
            // fails.
            Int32 index = OperationContext.Current.IncomingMessageHeaders.FindHeader("Key", "AuthHeader");
            if (index != -1 && OperationContext.Current.IncomingMessageHeaders.GetHeader<String>(index).Equals(key.ToString(), StringComparison.Ordinal))
            {
                return true;
            }
            
            return false;
        }

    }
}
