using ZalveLia.Acf.Control;

namespace ZalveLia.Acf.Control.Imperative.Sfc
{
    /// <summary>
    /// A language container holding a sequential function chart.
    /// </summary>
    public interface IAcfSfcLanguageContainer : IAcfLanguageContainer, IAcfSfcStatementCollectionProvider, IAcfSfcMacroCollectionProvider
    {

    }
}
