/*
 * Disposes the referring element of each cross reference whose enclosing language container is of
 * kind FBD, and leaves every other reference untouched. Both overloads have the same body. A List
 * argument binds to the List overload at compile time, and any other sequence binds to the
 * IEnumerable one. A null collection returns at once, and an empty one does nothing.
 */
using ZalveLia.Acf.Control;
using ZalveLia.Workbench.Internal.CrossReference;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using System.Collections.Generic;

namespace SELDALOR.CrossReferenceBrowserPackage
{
    public static class CrossReferenceUtilities
    {
        public static void DisposeStCrossReferences(List<IWbCrossReference> crossReferences)
        {
            if (crossReferences == null)
            {
                return;
            }

            foreach(IWbCrossReference crossReference in crossReferences)
            {
                // Entries must not be null, because Referring is read without a check. A null
                // container result skips the entry.
                IAcfLanguageContainer parentLanguageContainer = AcfUtil.GetParentOfType<IAcfLanguageContainer>(crossReference.Referring);
                if ((parentLanguageContainer != null) && (parentLanguageContainer.Kind == AcfLanguageContainerKind.FBD))
                {
                    // Referring elements that don't implement IDisposable are skipped, even inside
                    // an FBD container.
                    System.IDisposable referringwithDispose = crossReference.Referring as System.IDisposable;
                    if (referringwithDispose != null)
                    {
                        referringwithDispose.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Same rules as the List overload, for any enumerable sequence.
        /// </summary>
        public static void DisposeStCrossReferences(IEnumerable<IWbCrossReference> crossReferences)
        {
            if (crossReferences == null)
            {
                return;
            }

            foreach (IWbCrossReference crossReference in crossReferences)
            {
                IAcfLanguageContainer parentLanguageContainer = AcfUtil.GetParentOfType<IAcfLanguageContainer>(crossReference.Referring);
                if ((parentLanguageContainer != null) && (parentLanguageContainer.Kind == AcfLanguageContainerKind.FBD))
                {
                    System.IDisposable referringwithDispose = crossReference.Referring as System.IDisposable;
                    if (referringwithDispose != null)
                    {
                        referringwithDispose.Dispose();
                    }
                }
            }
        }
    }
}
