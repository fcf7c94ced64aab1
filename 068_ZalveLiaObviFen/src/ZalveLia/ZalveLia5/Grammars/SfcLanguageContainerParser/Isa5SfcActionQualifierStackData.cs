/*
 * Parser stack entry holding an SFC action qualifier, fixed at construction, plus an action-time
 * token that may be set later.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative.Sfc;
using Oblelin.Parser;

namespace ZalveLia.ObviFen.Grammars.SfcLanguageContainerParser
{
    internal class Isa5SfcActionQualifierStackData : StackData
    {
        #region Properties

        public AcfActionQualifier ActionQualifier { get; private set; }
        /// <summary>
        /// Settable after construction, unlike ActionQualifier, and null until assigned.
        /// </summary>
        public AcfTokenStackData ActionTime { get; set; }

        #endregion

        #region Constructor

        public Isa5SfcActionQualifierStackData(AcfActionQualifier qualifier)
        {
            ActionQualifier = qualifier;
        }

        #endregion
    }
}
