/*
 * Contract for unpacking a package file into a target folder, reporting success as a boolean.
 */
namespace ModuleProfilePackageOperator
{
    public interface IPackageExtraction
    {
        bool Extract(string packageFileFullPath, string targetFullPath);
    }
}
