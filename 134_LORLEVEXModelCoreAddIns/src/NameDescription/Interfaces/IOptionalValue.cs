/*
 * A writable boolean value that reports its owning INameDescriptionClass.
 */
namespace LORLEVEX.Model.Core.AddIns.NameDescription.Interfaces
{
    public interface IOptionalValue : IWritableData<bool>
    {
        INameDescriptionClass Manager { get; }
    }
}
