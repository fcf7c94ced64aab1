/*
 * An import session that manages per-owner parameters through add, remove and list calls, and
 * offers ImportParameterized.
 */
using System;
using System.Collections.Generic;

namespace ZalveLia.Acf.Core.DistributedComponents
{
    public interface IAcfImportSession : IAcfSession, IDisposable
    {
        void ImportParameterized();

        IAcfOwnerParameters AddOwnerParameters(IAcfElement owner);

        void RemoveOwnerParameters(IAcfOwnerParameters owner);

        IEnumerable<IAcfOwnerParameters> GetOwners();
    }
}
