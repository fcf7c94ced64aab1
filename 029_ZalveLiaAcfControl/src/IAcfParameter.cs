/*
 * A read-only name and text value, with its access rights.
 */
namespace ZalveLia.Acf.Control
{
    public interface IAcfParameter
    {
        string Name { get; }

        string Value { get; }

        Core.Authoring.AcfReadWriteAccess Access { get; }
    }
}
