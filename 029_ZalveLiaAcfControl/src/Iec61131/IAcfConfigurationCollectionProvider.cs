using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.Control.Iec61131
{
    /// <summary>
    /// An element holding configurations (a library).
    /// </summary>
    public interface IAcfConfigurationCollectionProvider : IAcfCollectionProvider
    {
        IAcfCollection<IAcfConfiguration> Configurations { get; }
        IAcfConfiguration CreateConfiguration();
    }
}
