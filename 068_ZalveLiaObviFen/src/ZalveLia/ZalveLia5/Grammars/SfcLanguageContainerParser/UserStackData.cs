/*
 * Parser stack entry with no data whose FinalRelease does nothing.
 */
using ZalveLia.Acf;
using Oblelin.Parser;

namespace ZalveLia.ObviFen.Grammars.SfcLanguageContainerParser
{
    internal class UserStackData : StackData
    {
        public override void FinalRelease()
        {
        }
    }
}
