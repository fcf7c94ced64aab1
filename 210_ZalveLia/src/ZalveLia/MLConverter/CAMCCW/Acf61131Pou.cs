/*
 * Exposes a POU's category, kind, documentation, RTF flag and language containers as plain
 * auto-properties over SymbolicElement; only Documentation has a public setter here, and the rest
 * are set from inside the class.
 */
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;

namespace ZalveLia.MLConverter.CAMCCW
{
    internal partial class Acf61131Pou : SymbolicElement, IAcfPou
    {
        #region IAcfPou Members

        public AcfPouCategory Category { get; private set; }

        public AcfPouKind Kind { get; private set; }

        #endregion

        #region IAcfPou Members

        public string Documentation { get; set; }

        public bool IsRtfAccepted { get; private set; }

        #endregion

        #region IAcfFactory Members

        public IAcfCollection<IAcfLanguageContainer> LangageContainers { get; private set; }

        #endregion
    }
}
