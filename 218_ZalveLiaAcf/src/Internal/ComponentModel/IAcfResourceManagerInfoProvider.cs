/*
 * Declares a provider that exposes the Type of a resource manager.
 */
using System;

namespace ZalveLia.Acf.Internal.ComponentModel
{
    public interface IAcfResourceManagerInfoProvider
    {
        Type ResourceManagerType { get; }
    }

}
