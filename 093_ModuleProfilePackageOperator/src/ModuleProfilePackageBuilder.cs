/*
 * Builds a package from the whole folder that contains the given path: it lists every file under
 * that folder recursively, wraps each in a part file holding its absolute path and its path
 * relative to the folder, hands the list to a packer and returns the packer's message. The file
 * system accessor and the packer and part-file factories are overridable, so subclasses can
 * replace disk access or packing.
 */
using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace ModuleProfilePackageOperator
{
public class ModuleProfilePackageBuilder : IPackageBuilder
{
    private IModuleProfileFileSystem moduleProfileIOSystem;

    public string FullPath { get; protected set; }

    protected IModuleProfileFileSystem ModuleProfileIOSystem
    {
        // Created on first use when nothing was assigned.
        get { return moduleProfileIOSystem ?? (moduleProfileIOSystem = new ModuleProfileFileSystem()); }
        set { moduleProfileIOSystem = value; }
    }

    public string BuildModuleProfilePackage(string sourceFullPath, string targetFullPath)
    {
        var filesForPackage = GetFilesForPackage(sourceFullPath);
        var mspack = GetNewPacker();
        mspack.PackagingFiles = filesForPackage;
        return mspack.CreatePackage(targetFullPath);
    }

    private List<IPackagePartFile> GetFilesForPackage(string sourceFullPath)
    {
        List<IPackagePartFile> filesForPackage = new List<IPackagePartFile>();

        // The folder packed is the directory of sourceFullPath, not the path itself; a root path
        // or bare file name gives null or empty here, and an empty list is returned.
        string parentPath = Path.GetDirectoryName(sourceFullPath);
        if (string.IsNullOrWhiteSpace(parentPath)) return filesForPackage;
        var files = ModuleProfileIOSystem.GetDirectoryFiles(parentPath, "*.*", SearchOption.AllDirectories).ToList();
        // Each relative name is the full path with the folder prefix cut off, keeping the leading
        // separator: folder C:\p and file C:\p\sub\a.xml give \sub\a.xml.
        filesForPackage.AddRange(
            files.Select(
                file =>
                GetNewPackagePartFile(file,file.Substring(parentPath.Length))
                )
            );
        return filesForPackage;
    }
    protected virtual IModuleProfilePacker GetNewPacker()
    {
        return new ModuleProfilePacker();
    }

    protected virtual IPackagePartFile GetNewPackagePartFile(string fullPathName, string relativeName)
    {
        return new PackagePartFile(fullPathName, relativeName);
    }

}
}
