/*
 * Adapts the AcfCategory base to the IWbCrossReferenceFilter interface without adding behaviour of
 * its own. Both constructors forward to the base, passing name, displayed name, description and
 * help link through unchanged. The finalizer and the virtual Dispose are empty, so nothing is
 * released here.
 */
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.Aam.CrossReference;
using ZalveLia.Workbench.Globalization;
using ZalveLia.ObviFen.Globalization;
using SWindows = System.Windows;
using SWinMedia = System.Windows.Media;

namespace ZalveLia.ObviFen.CrossReference
{
    public class Isa5CrossReferenceFilter : AcfCategory, IWbCrossReferenceFilter
    {
        public Isa5CrossReferenceFilter()
            : base()
        {
        }

        public Isa5CrossReferenceFilter(
            string name,
            string displayedName,
            string description,
            string helpLink)
            : base(name, displayedName, description, helpLink)
        {
        }

        ~Isa5CrossReferenceFilter()
        {
        }

        virtual public void Dispose()
        {
        }
    }
}
