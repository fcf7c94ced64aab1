/*
 * Wraps one workbench cross-reference entry for the browser grid by pairing a model of the element
 * being referred to with a model of the place that refers to it. Both models are built once, in
 * the constructor. The access kind, navigation and go-to operations are read from or forwarded to
 * the wrapped entry.
 */
using ZalveLia.Acf;
using ZalveLia.JALRITO.CrossReference.Api;
using ZalveLia.Workbench.Internal.CrossReference;
using SELDALOR.CrossReferenceBrowserPackage.ViewModel;
using SELDALOR.Framework.Types;

namespace SELDALOR.CrossReferenceBrowserPackage.Model
{
    public class CrossReferenceEntryModel
    {
        private SymbolicElementModel _referredElement;
        private ReferringElementModel _referringElement;
        private IWbCrossReference _crossReferenceEntry;

        public CrossReferenceEntryModel(IWbCrossReference crossReferenceEntry)
        {
            _crossReferenceEntry = crossReferenceEntry;
            // With a null entry both element models stay null, and every member here reads through
            // the entry or those models, so a real entry is expected.
            if (crossReferenceEntry != null)
            {
                // The referred model must be built first: the Type passed to the referring model
                // is read from ReferredElement.ElementType, which is still null before this line.
                _referredElement = SymbolicElementModelFactory.ConstructElementModel(crossReferenceEntry.Referred);
                _referringElement = new ReferringElementModel(crossReferenceEntry.Referring, Type, crossReferenceEntry);
            }
        }

        /// <summary>
        /// Navigation is handed to the workbench helper together with the wrapped entry; its
        /// boolean result is passed back unchanged.
        /// </summary>
        public bool GoToCrossReference(IAcfElement element)
        {
            return CrossReferenceEx.GotoReference(_crossReferenceEntry, element);
        }

        public CrossReferenceType Type
        {
            get { return ReferredElement.ElementType; }
        }

        public SymbolicElementModel ReferredElement
        {
            get { return _referredElement; }
        }

        public ReferringElementModel ReferringElement
        {
            get { return _referringElement; }
        }

        public WbCrossReferenceKind Access
        {
            get { return _crossReferenceEntry.Kind; }
        }

        public INavigatable NavigationInterface
        {
            get { return _crossReferenceEntry as INavigatable; }
        }
    }
}
