/*
 * Combines a variable viewpoint with table import and a flag for subfields in the data.
 */
using ZalveLia.Acf.Control;

namespace ZalveLia.Acf.Internal.Viewpoints
{
    public interface IAcfVariableImportViewpoint : IAcfVariableViewpoint, IAcfImportViewpoint
    {
        bool ImportDataHasSubfields { get; }
    }
}
