/*
 * Lets a direct variable's address be set from a list of unsigned integers.
 */
using ZalveLia.Acf.Control;
using System.Collections.Generic;

namespace ZalveLia.ObviFen.Control
{

    public interface IIsa5DirectVariable : IAcfDirectVariable
    {
        void SetAddress(IList<uint> address);
    }

}
