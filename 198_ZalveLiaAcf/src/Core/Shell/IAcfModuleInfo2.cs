namespace ZalveLia.Acf.Core.Shell
{
    using System;

    // Adds further version information about the module.
    public interface IAcfModuleInfo2 : IAcfModuleInfo
    {
        /// <summary>
        /// The private build of this module.
        /// </summary>
        String PrivateBuild { get; }

        /// <summary>
        /// The special build of the module.
        /// </summary>
        String SpecialBuild { get; }

        /// <summary>
        /// The product version of the module.
        /// </summary>
        String ProductVersion { get; }

        /// <summary>
        /// The assembly version of the module.
        /// </summary>
        String AssemblyVersion { get; }

        /// <summary>
        /// The comments of the module.
        /// </summary>
        String Comments { get; }

        /// <summary>
        /// The internal name of the module.
        /// </summary>
        String InternalName { get; }
    }
}
