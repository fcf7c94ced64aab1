using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;

namespace ZalveLia.Acf.Control.Iec61131
{
    /// <summary>
    /// An IEC 61131 library: its POUs, data types and configurations.
    /// </summary>
    public interface IAcf61131Library : IAcfLibrary, IAcfPouCollectionProvider, IAcfDataTypeCollectionProvider, IAcfConfigurationCollectionProvider
    {

    }
}
