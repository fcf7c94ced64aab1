/*
 * Per-owner import settings: the owner, lists of excluded and imported elements, and a duplicate
 * action; Overwrite is marked obsolete as an error, so any use of it fails to compile.
 */
using System;
using System.Collections.Generic;

namespace ZalveLia.Acf.Core.DistributedComponents
{
    public interface IAcfOwnerParameters
    {
        IAcfElement Owner { get; }

        List<IAcfElement> ExcludedElements { get; }

        List<IAcfElement> ImportedElements { get; }

        [Obsolete("Use DuplicateAction property instead", true)]
        bool Overwrite { get; set; }

        AcfImportDuplicateAction DuplicateAction { get; set; }
    }
}
