/*
 * Two-phase rename hook for defined words: Pre runs with the solution before the name changes,
 * Post runs afterwards.
 */
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;

namespace SELDALOR.Framework.AutoRenamePackage
{
    public interface IDefinedWordRefactorService
    {
        void PreDefinedWordRename(IAcfDefinedWord definedWord, IAcfSolution2 solution);

        void PostDefinedWordRename(IAcfDefinedWord definedWord);
    }
}
