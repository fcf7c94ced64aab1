/*
 * Declares a single call that adds a resource and its configuration under a project.
 */
using Softing.OPCToolbox.Server;
using System.Collections;
using ZalveLia.OPC.DA;
using ZalveLia.Opc.ConfigurationInfo;
using ZalveLia.Opc.Api;

namespace EvvoLor.Loader
{
    interface IResourceAndConfigurationManager
    {
        /// <summary>
        /// Receives the address-space root and the project's root branch to attach under, a
        /// duplicate limit for request lists, and the project's other resources.
        /// </summary>
        void AddResourceAndConfig(IProjectDescriptor theProjectInfo,
                                 ResourceDescriptor theResourceInfo,
                                 DaAddressSpaceRoot daRoot,
                                 ZalveLiaDaAddressSpaceElement theProjectRootBranch,
                                 int maxDuplicateInRequestList,
                                 ArrayList allResourcesInProject,
                                 EventDescriptorFile theEventDescriptor);

    }
}
