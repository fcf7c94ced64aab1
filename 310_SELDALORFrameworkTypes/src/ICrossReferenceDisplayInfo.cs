/*
 * Read-only strings an implementer supplies for displaying a cross-reference entry.
 */
namespace SELDALOR.Framework.Types
{
    public interface ICrossReferenceDisplayInfo
    {
        string Name { get; }
        string Location { get; }
        string Container { get; }
        string Device { get; }
    }
}
