using System.Linq;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.ZalveLia5.Build;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.MLConverter.CAMCCW
{
    public static class CCWCamProvider
    {
        /// <summary>
        /// Gets the IAcfCorePort of the current CAM.
        /// </summary>
        /// <returns>The first IAcfCorePort found. Null otherwise.</returns>
        public static IAcfCorePort GetAcfCorePort()
        {
            IAcfCorePort corePort = null;

            // Retrieve the current isa5 library
            var isaLibrary = CCWCamProvider.GetIsa5Library();

            // Cast to IAcfCorePort or, less certainly, get the associated corePort using the IServiceProvider interface
            if (isaLibrary != null)
            {
                // A direct cast is tried first; the service lookup is only a fallback when the
                // library is not itself a core port.
                corePort = (isaLibrary as IAcfCorePort) ?? isaLibrary.GetService(typeof(IAcfCorePort)) as IAcfCorePort;
            }

            return corePort;
        }

        /// <summary>
        /// Gets the current IIsa5Library of the current CCW CAM.
        /// </summary>
        /// <returns>Null if the CAM project does not provide it.</returns>
        public static IIsa5Library GetIsa5Library()
        {
            // GetCCWProject throws rather than returning null when the solution service is
            // missing.
            var acfProject = GetCCWProject();

            // Also reached when the solution has no projects at all.
            if (acfProject == null)
            {
                throw new System.InvalidOperationException("Cannot obtain AcfProject, SLC file name may be unsupported in CCW");
            }

            if(acfProject.CamProject == null)
            {
                throw new System.InvalidOperationException("Cannot obtain CamProject");
            }

            // May still return null if the CAM project does not offer the library service.
            return (acfProject.CamProject as System.IServiceProvider)?.GetService(typeof(IIsa5Library)) as IIsa5Library;
        }

        /// <summary>
        /// Gets the current project in CCW
        /// </summary>
        /// <returns>null if there are no projects</returns>
        public static IAcfProject GetCCWProject()
        {
            var acfSolution = GetAcfSolution();
            if (acfSolution == null)
            {
                throw new System.InvalidOperationException("IAcfSolution service is unavailable.");
            }

            // Prefers the project whose CAM id matches by serialized form; projects without a
            // CamProject are skipped.
            return acfSolution.Projects.FirstOrDefault(prj=>prj.CamProject != null && prj.CamProject.CamId.Serialize() == Isa5Info.Cam5Id.Serialize())
                // no project with the expected CAM id, fall back to the first project.
                ?? acfSolution.Projects.FirstOrDefault();
        }

        /// <summary>
        /// Gets the Acf solution
        /// </summary>
        /// <returns>null if service unavailable. Otherwise, the service object.</returns>
        public static IAcfSolution GetAcfSolution()
        {
            // A missing provider is treated as an error instead of returning null, so the null
            // branch below is not reached in practice.
            if (Singleton<ServiceProviderContainer>.Instance.ServiceProvider == null)
            {
                throw new System.InvalidOperationException("ServiceProviderContainer is not initialized.");
            }

            var provider = Singleton<ServiceProviderContainer>.Instance.ServiceProvider;

            return provider != null ? (IAcfSolution)provider.GetService(typeof(IAcfSolution)) : null;
        }

        /// <summary>
        /// Gets the IIsa5resource by its name within an IAcfConfiguration.
        /// </summary>
        /// <param name="configuration">configuration to search within</param>
        /// <param name="resourceName">The name of the resource to look for.</param>
        /// <returns>null if not found.</returns>
        public static IIsa5Resource GetIsa5Resource(IAcfConfiguration configuration, string resourceName)
        {
            IIsa5Resource isa5Resource = null;
            
            // A null configuration or resource collection yields null instead of throwing.
            if (configuration != null && configuration.Resources != null)
            {
                // Names match case-insensitively; a match that is not an IIsa5Resource also gives
                // null.
                isa5Resource = configuration.Resources.FirstOrDefault(acfResource => 
                    string.Compare(acfResource.Name, 
                    resourceName, System.StringComparison.InvariantCultureIgnoreCase) == 0) as IIsa5Resource;
            }

            return isa5Resource;
        }

        /// <summary>
        /// Gets the IIsa5pou by its name within an IIsa5Resource.
        /// </summary>
        /// <returns>null if not found.</returns>
        public static IIsa5Pou GetIsa5Pou(IIsa5Resource resource, string pouName)
        {
            IIsa5Pou isa5Pou = null;
            if (resource != null && resource.Pous != null)
            {
                // Case-insensitive name match; only the first matching POU is returned.
                isa5Pou = resource.Pous.FirstOrDefault(acf => string.Compare(acf.Name, pouName, System.StringComparison.InvariantCultureIgnoreCase) == 0) as IIsa5Pou;
            }

            return isa5Pou;
        }

        /// <summary>
        /// Gets the IIsa5Configuration by its name.
        /// </summary>
        /// <returns>null if not found.</returns>
        public static IIsa5Configuration GetIsa5Configuration(IIsa5Library isa5Library, string configurationName)
        {
            IIsa5Configuration isa5Config = null;

            if (isa5Library != null && isa5Library.Configurations != null)
            {
                // Case-insensitive; if the first match is not an IIsa5Configuration the result is
                // null.
                isa5Config = isa5Library.Configurations.FirstOrDefault(acfConfiguration =>
                    string.Compare(acfConfiguration.Name, configurationName, System.StringComparison.InvariantCultureIgnoreCase) == 0) as IIsa5Configuration;
            }

            return isa5Config;
        }
    }
}
