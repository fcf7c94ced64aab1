/*
 * Supplies the CIP variant of the Isa5Loader. Each Allocate override builds the CIP version of a
 * communication thread. The IXD, resource and read manager factories take a configuration CMG
 * thread as input. Both the IXD and resource factories cast that thread to IsaComCipCmgThread, so
 * it must come from AllocateComCmgThread here. The class also supplies the SQL text that selects a
 * network's connection parameters, the IP address list, and the management variables added under
 * each resource.
 */
namespace ZalveLia.OPC.DA
{
    using Softing.OPCToolbox;
    using Softing.OPCToolbox.Server;
    using System;
    using System.Collections.Generic;

    internal class CcwLoader : Isa5Loader
    {
        public CcwLoader(MyCreator aCreator, int refreshRate, ParamContainer theUserParams) : base(aCreator, refreshRate, theUserParams)
        {
        }

        protected override IsaComCmgThread AllocateComCmgThread(ResourceDescriptor theResInfo, IsaComList inputListOfRequest, ParamContainer theParams, Isa5Loader theSymbolsLoader, string configPassword, EventDescriptorFile theEventDescriptor)
        {
            return new IsaComCipCmgThread(theResInfo, inputListOfRequest, theParams, this, configPassword, theEventDescriptor);
        }

        protected override IsaComIxdThread AllocateComIxdThread(IsaComList inputListOfRequest, IsaComCmgThread theConfigCmgThread)
        {
            // The cast throws InvalidCastException when theConfigCmgThread is not a CIP CMG
            // thread, which ties this factory to the one above.
            return new IsaComCipIxdThread(inputListOfRequest, (IsaComCipCmgThread) theConfigCmgThread);
        }

        protected override IsaComResThread AllocateComResThread(ResourceDescriptor theResInfo, ReadRequestList inputReadRequest, IsaComList inputRequest, ReadRequestCache outputReadAnswer, LockCache outputLockList, int minClientRefreshRate, uint rdcc, bool isBigEndian, IsaComCmgThread theConfigCmgThread, ParamContainer theParams, Isa5Loader theSymbolsLoader)
        {
            return new IsaComCipResThread(theResInfo, inputReadRequest, inputRequest, outputReadAnswer, outputLockList, minClientRefreshRate, rdcc, isBigEndian, (IsaComCipCmgThread) theConfigCmgThread, theParams, theSymbolsLoader);
        }

        protected override IsaComThread AllocateComReadManagerThread(MyCreator aCreator, ResourceDescriptor theResInfo, IsaComList inputListOfReadVar, IsaComList inputListOfOthersRequest, int theClientCycleTime, bool targetIsMemLarge, IsaComCmgThread theConfigCmgThread, ParamContainer theParams, Isa5Loader theSymbolsLoader, ReadRequestCache theReadRequestCache, LockCache theLockCache, ReadRequestList theOutReadRequestQueue, IsaComResThread theIsaComResThread)
        {
            // The configuration CMG thread is passed on without a cast here, so any
            // IsaComCmgThread is accepted by this factory.
            return new IsaCipReadManagerThread(aCreator, theResInfo, inputListOfReadVar, inputListOfOthersRequest, theClientCycleTime, targetIsMemLarge, theConfigCmgThread, theParams, theSymbolsLoader, theReadRequestCache, theLockCache, theOutReadRequestQueue, theIsaComResThread);
        }

        protected override string GetNetworkQueryString(string netName, string configurationName)
        {
            // Joins each connection parameter instance to its connection, DPM network, network,
            // parameter definition and configuration. It keeps rows for the given network and
            // configuration names where IsWorkbenchNetwork is true, and sorts by [Instance of
            // ConnectPara].Order so parameters come in their defined order within each DPM
            // network. Both names go inside double-quoted literals, hence EscapeSqlText; a null
            // name concatenates as an empty string.
            return "SELECT Network.Name, [DPM Network].Name, Connections.RefConfiguration, ConnectPara.Name, [Instance of ConnectPara].Value, [Instance of ConnectPara].Order, ConnectPara.RefConnectPara, Configurations.Name FROM ((Network INNER JOIN (([Instance of ConnectPara] INNER JOIN Connections ON [Instance of ConnectPara].RefConnection = Connections.RefConnection)  INNER JOIN [DPM Network] ON Connections.RefDPMNetwork = [DPM Network].RefDPMNetwork) ON Network.RefNet = [DPM Network].RefNet) INNER JOIN ConnectPara ON ([Instance of ConnectPara].RefConnectPara = ConnectPara.RefConnectPara) AND (Network.RefNet = ConnectPara.RefNet))  INNER JOIN Configurations ON Connections.RefConfiguration = Configurations.RefConfiguration WHERE Network.Name= \"" + EscapeSqlText(netName) + "\" AND Configurations.Name= \"" + EscapeSqlText(configurationName) + "\" AND [DPM Network].IsWorkbenchNetwork=True ORDER BY Network.Name, [DPM Network].Name, [Instance of ConnectPara].Order, ConnectPara.RefConnectPara;";
        }

        private static string EscapeSqlText(string value)
        {
            // Doubles each double quote so the value stays inside its literal, e.g. a network
            // named A"B is written as A""B; null passes through as null.
            return value == null ? null : value.Replace("\"", "\"\"");
        }

        public override List<string> GetIpAddresses(string projectPath, string netName, string configurationName)
        {
            // Callers get exactly one entry, an empty string, whatever the project path, network
            // or configuration.
            List<string> listIp = new List<string>() { "" };
            return listIp;
        }

        protected override void AddResourceManagementChildrenCore(ZalveLiaDaAddressSpaceElement daMgrDiagnostics, ZalveLiaDaAddressSpaceElement daMgrDSafety, ZalveLiaDaAddressSpaceElement daMgrSecurity)
        {
            // These four diagnostics variables are added under every resource; their names equal
            // the ManagementVar constants CommNumber, RequestNumber, RequestNumberPending and
            // ScheduledOthersRequestsPending.
            base.AddManagementVariable("total etcp messages / minutes", "UDINT", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, false);
            base.AddManagementVariable("Scheduled reads / minutes", "UDINT", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, false);
            base.AddManagementVariable("Scheduled reads pending", "DINT", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, false);
            base.AddManagementVariable("Scheduled others requests pending", "DINT", daMgrDiagnostics, EnumAccessRights.READWRITEABLE, true, false);
            // The safety commands are added only when managementVariable is true, and
            // daMgrSecurity receives no variables from this method in either case.
            if (managementVariable)
            {
                base.AddManagementVariable("FORCE TRANSITION", "BOOL", daMgrDSafety, EnumAccessRights.READWRITEABLE, false, true);
                base.AddManagementVariable("CUSTOM COMMAND", "STRING", daMgrDSafety, EnumAccessRights.READWRITEABLE, false, true);
                base.AddManagementVariable("GET CUSTOM COMMAND SERVER STATE", "UINT32", daMgrDSafety, EnumAccessRights.READWRITEABLE, true, true);
                base.AddManagementVariable("GET CUSTOM COMMAND RETURN CODE", "UINT32", daMgrDSafety, EnumAccessRights.READWRITEABLE, true, true);
                base.AddManagementVariable("GET CUSTOM COMMAND RETURN CODE STRING", "STRING", daMgrDSafety, EnumAccessRights.READWRITEABLE, true, true);
            }
        }
    }
}
