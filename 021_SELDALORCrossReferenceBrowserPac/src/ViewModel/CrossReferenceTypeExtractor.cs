using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Workbench.Internal.CrossReference;

namespace SELDALOR.CrossReferenceBrowserPackage.ViewModel
{
    /// <summary>
    /// Static utility class used by the row view model to resolve what the 
    /// symbolic element this cross reference refers to into the cross
    /// reference type used by the cross reference browser.
    /// </summary>
    public static class CrossReferenceTypeExtractor
    {
        // Resolves the type of cross reference for a symbolic element.
        public static CrossReferenceType Resolve(IAcfSymbolicElement element)
        {
            // Defaults to Variables, so an element of none of the checked kinds, or a null
            // element, is reported as a variable.
            CrossReferenceType refType = CrossReferenceType.Variables;
            if ((element as IAcfVariable) != null)
            {
                refType = CrossReferenceType.Variables;
            }
            else if ((element as IAcfProgram) != null)
            {
                refType = CrossReferenceType.Programs;
            }
            else if (element as IAcfFunction != null ||
                     element as IAcfFunctionBlock != null ||
                     element as IAcfOperator != null)
            {
                refType = CrossReferenceType.Instructions;
            }
            else if (element as IAcfDefinedWord != null)
            {
                refType = CrossReferenceType.DefinedWords;
            }

            return refType;
        }
    }
}
