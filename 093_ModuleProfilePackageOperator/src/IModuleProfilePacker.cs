/*
 * Contract for writing a list of part files into one package file; callers assign PackagingFiles
 * before calling CreatePackage.
 */
using System.Collections.Generic;
using System.IO.Packaging;

namespace ModuleProfilePackageOperator
{
    public interface IModuleProfilePacker
    {
        List<IPackagePartFile> PackagingFiles { get; set; }
        string CreatePackage(string packageName);
    }
}
