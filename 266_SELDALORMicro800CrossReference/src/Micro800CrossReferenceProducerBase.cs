/*
 * Base class for the exported Micro800 cross-reference producers. Derived producers implement
 * CollectCrossReferences and call IsMicro800Project first so they return nothing for other
 * projects. The class also supplies fixed answers for the service interfaces it implements: no
 * sync root and version 0. Its PropertyChanged event is raised only through OnPropertyChanged.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Internal.Core.Authoring;
using ZalveLia.Workbench.Internal.CrossReference;
using ZalveLia.Acf.Core.Authoring;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

#endregion

namespace SELDALOR.Micro800CrossReference
{
    public abstract class Micro800CrossReferenceProducerBase : IWbCrossReferenceProducer, IAcfService, IAcfPart, IAcfVersionCountProvider, INotifyPropertyChanged
    {
        #region Variables

        private static CCWLogger logger; // DO NOT USE DIRECTLY

        #endregion

        #region Functions

        public abstract IEnumerable<IWbCrossReference> CollectCrossReferences(IAcfProject project);

        #endregion


        #region Properties

        // DO NOT USE DIRECTLY
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected static CCWLogger Logger
        {
            get
            {
                // Lazily created and cached; named after this base class because GetCurrentMethod
                // returns this getter.
                return logger ?? (logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType));
            }
        }

        #endregion

        protected bool IsMicro800Project(IAcfProject project)
        {
            // The project name must equal "Controller" exactly, with an ordinal, case-sensitive
            // comparison; "controller" is rejected.
            if (!project.Name.Equals("Controller"))
            {
                return false;
            }
            return true;
        }

        #region Implementation of IAcfPart

        public object SyncRoot
        {
            get { return null; }
        }

        #endregion

        #region Implementation of IAcfVersionCountProvider

        public int Version
        {
            // Constant, so the version never signals a change.
            get { return 0; }
        }

        #endregion

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion


        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copying the delegate first means a handler removed after the null check cannot lead
            // to a call on null.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
