/*
 * Maps each cross-reference category chosen in the browser to its own DIB client manager, each
 * built over the same solution data, so callers get the right subclass through the shared
 * DIBClientManager base type.
 */
using TorvaZa.UI.WindowsControl.DIBClient;
using SELDALOR.CrossReferenceBrowserPackage.SolutionData;
using SELDALOR.CrossReferenceBrowserPackage.ViewModel;
using System;

namespace SELDALOR.CrossReferenceBrowserPackage.DIB
{
    public static class DIBClientManagerFactory
    {
        public static DIBClientManager GetDIBClientManager(CrossReferenceType type, SolutionItemData solutionData)
        {
            // Categories are matched one by one; any value without a branch, including one added
            // to the enum later, ends in an ArgumentException that carries the enum's name.
            if (type == CrossReferenceType.AllTypes)
                return new DIBClientManagerAllTypeName(solutionData);
            else if (type == CrossReferenceType.Variables)
                return new DIBClientManagerVariableName(solutionData);
            else if (type == CrossReferenceType.Programs)
                return new DIBClientManagerProgramName(solutionData);
            else if (type == CrossReferenceType.Instructions)
                return new DIBClientManagerInstructionName(solutionData);
            else if (type == CrossReferenceType.DefinedWords)
                return new DIBClientManagerDefinedWordName(solutionData);
            else
                throw new ArgumentException(type.ToString());
        }
    }
}
