/*
 * Represents a PVc project whose application is not open as a single cross reference. The producer
 * returns it in place of tag references, so it refers to the project itself and has no referring
 * element.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.Internal.CrossReference;
using SELDALOR.PVC.vsx;
using System.ComponentModel.Composition;

namespace SELDALOR.PVC.CrossReference
{
    class PvcApplicationNotOpenReference : IWbCrossReference
    {
        /// <summary>
        /// The project passed in by the producer, returned as the referred element.
        /// </summary>
        private IAcfProject _pvcProject;

        internal PvcApplicationNotOpenReference(IAcfProject pvcProject)
        {
            _pvcProject = pvcProject;
        }

        #region IWbCrossReference Members

        /// <summary>
        /// Reported as a read, since no tag-level access information is available while the
        /// application is closed.
        /// </summary>
        public WbCrossReferenceKind Kind
        {
            get { return WbCrossReferenceKind.Read; }
        }

        public IAcfSymbolicElement Referred
        {
            get { return _pvcProject; }
        }

        public IAcfElement Referring
        {
            // Null, because this reference records only the project and carries no tag-level
            // source.
            get { return null; }
        }

        #endregion

        #region IAcfPart Members

        public object SyncRoot
        {
            get { return null; }
        }

        #endregion
    }
}
