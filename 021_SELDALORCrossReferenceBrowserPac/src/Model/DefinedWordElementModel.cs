/*
 * Describes a defined word for the browser's symbol columns: the name comes from the word itself,
 * and it counts as user defined when its access rights include write access.
 */
using ZalveLia.ObviFen.Control;
using stringResources = SELDALOR.Core.Globalization.CrossReferenceBrowser;

namespace SELDALOR.CrossReferenceBrowserPackage.Model
{
    public class DefinedWordElementModel : SymbolicElementModel
    {
        private IIsa5DefinedWord _definedWord;

        public DefinedWordElementModel(IIsa5DefinedWord definedWord)
            : base(definedWord)
        {
            _definedWord = definedWord;
        }

        protected override string GetName()
        {
            return _definedWord.Name;
        }

        protected override string GetDefinedBy()
        {
            IIsa5DefinedWord definedWord = SymbolicElement as IIsa5DefinedWord;
            if (definedWord != null)
            {
                // Write access is the only test used; a word with write rights shows the
                // user-defined caption, and one without shows the system-defined caption.
                if (definedWord.AccessRights.HasFlag(ZalveLia.Acf.Core.Authoring.AcfReadWriteAccess.Write))
                    return stringResources.UserDefinedCaption;
                else
                    return stringResources.SystemDefinedCaption;
            }
            // Reached only when the symbolic element is not a defined word, which leaves the
            // column blank.
            return string.Empty;
        }
    }
}
