/*
 * Asks whether one part or several may be edited, optionally including descendants, and returns a
 * bool; it is COM-identified by a fixed Guid.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZalveLia.Acf.Core.Rights
{
    [GuidAttribute("32827aee-5333-4dcf-98cb-c16caeec65ee")]
    public interface IAcfQueryEdit : IAcfService, IAcfPart
    {
        bool QueryEdit(IAcfQueryEditPart subject, bool isQueryingDescendants);
        bool QueryEdit(IEnumerable<IAcfQueryEditPart> subjects, bool isQueryingDescendants);
    }
}
