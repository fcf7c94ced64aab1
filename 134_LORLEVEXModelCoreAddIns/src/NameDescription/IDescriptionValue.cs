/*
 * A writable string value that reports its owning INameDescriptionClass.
 */
namespace LORLEVEX.Model.Core.AddIns.NameDescription
{
    public interface IDescriptionValue : IWritableData<string>
    {
        INameDescriptionClass Manager { get; }
    }
}
