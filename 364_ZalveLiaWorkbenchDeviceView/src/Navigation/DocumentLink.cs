/*
 * A navigation link that names a document by Path and opens it in the shell when followed, raising
 * a change notification only when the path actually differs.
 */
using System;

using System.Linq.Expressions;

using ZalveLia.Acf.Core.Shell;

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalveLia.Workbench.DeviceView.Navigation
{

    public class DocumentLink : NavigationLink
    {
        #region Fields
        string _path;

        #endregion

        #region Properties

        public string Path
        {
            get
            {
                return _path;
            }
            set
            {
                if (_path != value)
                {
                    _path = value;
                    NotifyPropertyChanged(() => Path);
                }
            }
        }

        #endregion

        #region Methods

        public override void GoToLink()
        {
            IVsWindowFrame windowFrame;
            IVsUIHierarchy hierarchy;
            uint itemId;
            // Opens the document with the default editor; the returned hierarchy, item id and
            // frame are discarded. DeviceViewLink overrides this method without calling it.
            VsShellUtilities.OpenDocument(AcfShell.Shell, Path, Guid.Empty, out hierarchy, out itemId, out windowFrame);
        }

        #endregion
    }
}
