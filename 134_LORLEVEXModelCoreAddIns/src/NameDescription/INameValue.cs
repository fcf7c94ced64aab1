/*
 * A writable string value that reports its owning INameDescriptionClass.
 */
namespace LORLEVEX.Model.Core.AddIns.NameDescription
{
    public interface INameValue : IWritableData<string>
    {
        INameDescriptionClass Manager { get; }   
    }
}
