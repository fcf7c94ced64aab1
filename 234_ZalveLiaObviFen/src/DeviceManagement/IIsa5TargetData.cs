namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.ObviFen.Control;

    /// <summary>
    /// Allows to access to all data produced by the SPMCC/CC.
    /// </summary>
    public interface IIsa5TargetData
    {
        /// <summary>
        /// Generates the resource intermediate code file for the specified resource.
        /// </summary>
        /// <param name="resource">Resource to generate intermediate code file for.</param>
        /// <param name="outputFolder">Output folder to store intermediate code file to. 
        /// Trigfile is also generated here.</param>
        /// <param name="simulator">Generate for simulator instead of normal.</param>
        void GenerateResourceCodeFile(IAcfResource resource, string outputFolder, bool simulator);

        /// <summary>
        /// Generates the resource configuration file for the specified resource (Download.xml).
        /// </summary>
        /// <param name="resource">Resource to generate configuration file for.</param>
        /// <param name="outputFolder">Output folder to store configuration file to.</param>
        void GenerateResrouceConfigurationFile(IAcfResource resource, string outputFolder);

        /// <summary>
        /// Generates the configuration binary files (.taz) for the specified configuration.
        /// </summary>
        /// <param name="configuration">Configuration to generate binary file for.</param>
        /// <param name="outputFolder">Output folder to store binary file to.</param>
        /// <param name="simulator">Generate for simulator instead of normal.</param>
        void GenerateDeviceBinaryFiles(IAcfConfiguration configuration, string outputFolder, bool simulator);

        /// <summary>
        /// Generates the network routing file (location.xml).
        /// </summary>
        /// <param name="configuration">Configuration to generate network routing file for.</param>
        /// <param name="outputFolder">Output folder to store network routing file to.</param>
        void GenerateNetworkRoutingFile(IAcfConfiguration configuration, string outputFolder);

        /// <summary>
        /// Generates the embedded source file for the specified resource.
        /// </summary>
        /// <param name="resource">Resource to generate embedded source file for.</param>
        /// <param name="outputFolder">Output folder to store embedded source file to.</param>
        void GenerateEmbeddedSourceFile(IAcfResource resource, string outputFolder);

        /// <summary>
        /// Generates the embedded source files for the given configuration
        /// </summary>
        /// <param name="configuration">Configuration to generate embedded source file for.</param>
        /// <param name="outputFolder">Output folder to store embedded source file to.</param>
        void GenerateEmbeddedSourceFiles(IAcfConfiguration configuration, string outputFolder);

        /// <summary>
        /// Generates the stb (symbol table) file for the specified resource.
        /// </summary>
        /// <param name="resource">Resource to generate stb file for.</param>
        /// <param name="outputFolder">Output folder to store stb file to.</param>
        void GenerateSymbolTableFile(IAcfResource resource, string outputFolder);

        /// <summary>
        /// Generates the stb (symbol table) files for the specified configuration.
        /// </summary>
        /// <param name="configuration">Configuration to generate stb file for.</param>
        /// <param name="outputFolder">Output folder to store stb file to.</param>
        void GenerateSymbolTableFiles(IAcfConfiguration configuration, string outputFolder);
    }
}
