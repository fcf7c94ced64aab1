/*
 * Holds the cross-reference entries as one List created in the constructor and handed out directly
 * by CrossReferenceInfos, so callers add, remove and clear entries in place on that same instance.
 * The finalizer and the Dispose override are empty and release nothing.
 */
using System.Collections;
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Workbench.Aam.CrossReference;
using ZalveLia.Workbench.Globalization;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.CrossReference
{
    public class Isa5CrossReferenceInfoListProvider : AcfPart, IWbCrossReferenceInfoListProvider
    {
        List<IWbCrossReferenceInfo> xreferenceInfos;
        #region Constructor and Destructor
        public Isa5CrossReferenceInfoListProvider()
            : base()
        {
            xreferenceInfos = new List<IWbCrossReferenceInfo>();
        }

        ~Isa5CrossReferenceInfoListProvider()
        {
        }
        #endregion Constructor and Destructor

        #region Public methods
        protected override void Dispose(bool disposing)
        {
        }
        #endregion
        public IList<IWbCrossReferenceInfo> CrossReferenceInfos
        {
            get { return xreferenceInfos; }
        }
    }
}
