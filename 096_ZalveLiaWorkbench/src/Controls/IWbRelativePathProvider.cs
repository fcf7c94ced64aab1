/*
 * Exposes one read-only relative path string for implementers to supply.
 */
namespace ZalveLia.Workbench.Controls
{
    public interface IWbRelativePathProvider
    {
        string RelativePath { get; }
    }
    
}
