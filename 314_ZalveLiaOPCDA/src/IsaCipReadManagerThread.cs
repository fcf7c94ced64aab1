
/*
 * Specializes the inherited read-manager thread by overriding only its two connection steps: the
 * channel step reports IDeviceConnect.IsConnected() rather than opening a link, and the
 * logical-module step always succeeds.
 */
namespace ZalveLia.OPC.DA
{
    using log4net;

    class IsaCipReadManagerThread : IsaEtcpReadManagerThread
    {

        /// <summary>
        /// Forwards every argument unchanged to the base constructor and adds no state.
        /// </summary>
        public IsaCipReadManagerThread(MyCreator aCreator, ResourceDescriptor theResInfo, IsaComList inputListOfReadVar, IsaComList inputListOfOthersRequest, int theClientCycleTime, bool targetIsMemLarge, IsaComCmgThread theConfigCmgThread, ParamContainer theParams, Isa5Loader theSymbolsLoader, ReadRequestCache theReadRequestCache, LockCache theLockCache, ReadRequestList theOutReadRequestQueue, IsaComResThread theIsaComResThread)
            : base(aCreator, theResInfo, inputListOfReadVar, inputListOfOthersRequest, theClientCycleTime, targetIsMemLarge, theConfigCmgThread, theParams, theSymbolsLoader, theReadRequestCache, theLockCache, theOutReadRequestQueue, theIsaComResThread)
        {
        }

        protected override bool ConnectToCommunicationChannel()
        {
            // Passes the query result straight back; this override makes no connect attempt or
            // retry.
            return IDeviceConnect.IsConnected();
        }

        protected override bool ConnectToLogicalModule()
        {
            // Unconditionally true, so this step never reports a failure here.
            return true;
        }
    }
}
