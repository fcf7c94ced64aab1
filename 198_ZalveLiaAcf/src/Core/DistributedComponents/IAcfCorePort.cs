namespace ZalveLia.Acf.Core.DistributedComponents
{
    /// <summary>Provides serialization capabilities to <see cref="IAcfElement"/> instance.</summary>
    public interface IAcfCorePort
    {
        /// <summary>Save an element into external file</summary>
        /// <param name="options">Serialization options</param>
        void Serialize(IAcfCorePortArguments options);

        /// <summary>Load an element from external file</summary>
        /// <param name="options">Serialization options</param>
        /// <remarks>The last version of the file will be deserialized</remarks>
        void Deserialize(IAcfCorePortArguments options);

        /// <summary>Default file name without extension</summary>
        string FileDefaultName { get; }

        /// <summary>Default file extension</summary>
        string FileDefaultExtension { get; }
    }
}
