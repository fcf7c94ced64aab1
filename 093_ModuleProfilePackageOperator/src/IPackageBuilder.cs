/*
 * Contract for turning a source location into a package file at a target path, returning a string
 * result.
 */
namespace ModuleProfilePackageOperator
{
public interface IPackageBuilder
    {
    string FullPath { get; }
    string BuildModuleProfilePackage(string sourceFullPath,string targetFullPath);
}
}
