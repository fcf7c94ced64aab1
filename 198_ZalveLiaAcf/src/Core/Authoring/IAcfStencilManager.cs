/*
 * Enumerates stencils and fetches one by Guid, all of them as a list, or those of one language
 * kind.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Control;

namespace ZalveLia.Acf.Core.Authoring
{
    [GuidAttribute("DF82FE62-13BB-4f34-A902-0CF6DB0758FB")]
    public interface IAcfStencilManager: IAcfPart, IEnumerable<IAcfStencil>
    {
        IAcfStencil GetStencil(Guid guid);

        IList<IAcfStencil> GetStencils();

        /// <summary>
        /// Returns an IEnumerator, so callers step through it with MoveNext rather than with
        /// foreach.
        /// </summary>
        IEnumerator<IAcfStencil> GetStencils(AcfLanguageContainerKind stencilType);
    }
}
