/*
 * Maps an element to its IAcfElementExtension and carries a project-level dirty flag.
 */
namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfProjectExtension
    {
        IAcfElementExtension GetExtension(IAcfElement component);
        bool IsDirty { get; set; }
    }
}
