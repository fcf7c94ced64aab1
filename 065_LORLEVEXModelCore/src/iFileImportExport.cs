/*
 * Declares the contracts for exporting a module to a file and importing a node from one.
 * FileCompatibility flags describe whether a file applies at node level, module level or both.
 */
using System;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
    [Flags]
    public enum FileCompatibility
    {
        /// <summary>
        /// Incompatible is 0, and Node | Module gives 3 when both levels apply.
        /// </summary>
        Incompatible = 0,
        Node = 1 << 0,
        Module = 1 << 1
    }

    public interface IFileExport
    {
        string FileExtension { get; }
        string FileExtensionDescription { get; }
        FileCompatibility CanExport(IModule module);
        Result Export(IModule module, FileCompatibility exportType, string filePath);
    }

    public interface IFileImport
    {
        string FileExtension { get; }
        string FileExtensionDescription { get; }
        FileCompatibility CanImportTo(IModule module);
        Response<INode> Import(string filePath, Action<INode> nodeInitialized);
    }
}
