/*
 * Pairs an identifier token with the token giving the next id, passing the identifier to the base
 * record and exposing the second token as NextIdStackData.
 */
using Oblelin.Parser;

namespace ZalveLia.ObviFen.Grammars.SfcLanguageContainerParser
{
    internal class Isa5SfcIdMaxInfoStackData : Isa5SfcCodeInfoStackData
    {
        public ZalveLia.Acf.AcfTokenStackData NextIdStackData { get; private set; }

        #region Constructors

        public Isa5SfcIdMaxInfoStackData(ZalveLia.Acf.AcfTokenStackData identifierStackData, ZalveLia.Acf.AcfTokenStackData nextIdStackData) :
            base(identifierStackData)
        {
            NextIdStackData = nextIdStackData;
        } 

        #endregion
    }
}
