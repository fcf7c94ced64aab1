/*
 * An export session that exports an element, with or without an annex object, and returns an
 * element.
 */
using System;

namespace ZalveLia.Acf.Core.DistributedComponents
{
    public interface IAcfExportSession : IAcfSession, IDisposable
    {
        IAcfElement Export(IAcfElement element);

        IAcfElement Export(IAcfElement element, object annex);
    }
}
