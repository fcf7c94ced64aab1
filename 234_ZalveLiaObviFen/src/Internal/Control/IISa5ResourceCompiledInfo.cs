namespace ZalveLia.ObviFen.Internal.Control
{
    /// <summary>
    /// What the last build of a resource put in the controller's embedded file; a size is null
    /// until a build has produced it.
    /// </summary>
    public interface IISa5ResourceCompiledInfo
    {
        uint? CompressedFileSize { get; }

        uint? SymbolTableMapSize { get; }
    }

    /// <summary>
    /// The memory that the last build of a resource uses; a figure is null until a build has
    /// produced it.
    /// </summary>
    public interface IIsa5ResourceCompiledInfo2 : IISa5ResourceCompiledInfo
    {
        uint? MemoryUsageByCode { get; }

        uint? MemoryUsageByData { get; }

        uint? MemoryUsageByRetain { get; }

        uint? MemoryUsageNumberOfRetainBlocks { get; }

        uint? TemporaryVariablesSize { get; }
    }
}
