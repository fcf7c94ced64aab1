using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Windows;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// Abstract base class for a Visual Studio WPF view.
    /// </summary>
    /// <remarks>
    /// Derived types must provide definitions for the following abstract members:
    ///     CreateWPFView
    /// </remarks>
    public abstract class AcfWpfVsView : AcfVsView
    {
        private const int WM_ACTIVATEAPP = 0x1C;

        private AcfWpfHost _window;

        #region Initialization

        protected AcfWpfVsView(AcfVsCommandTargetDocument vsDocument)
            : base(vsDocument)
        {
            // Runs in the constructor, so CreateWpfView is called before any derived constructor
            // body has run and must not depend on derived fields.
            InitializeWindow();
        }

        /// <summary>
        /// Creates a new instance of an AcfWpfHost hosting the WPF view
        /// </summary>
        /// <returns></returns>
        private AcfWpfHost InitializeWindow()
        {
            _window = new AcfWpfHost();
            _window.Child = CreateWpfView(AcfDocument);
            return _window;
        }

        #endregion Initialization

        /// <summary>
        /// Creates the WPF view for the document.
        /// </summary>
        protected abstract UIElement CreateWpfView(IAcfDocument document);

        #region Public Properties

        public UIElement WPFView
        {
            get
            {
                if (_window == null)
                    return null;

                return _window.Child;
            }
        }

        #endregion Public Properties

        protected override void Dispose(bool disposing)
        {
            if (_window != null)
            {
                // Detaching the child first keeps the WPF tree from holding on to the host after
                // disposal.
                _window.Child = null; //we'll still be referenced after the AcfWpfVsView is destroyed, by WPF
                _window.Dispose();
                _window = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Null after Dispose.
        /// </summary>
        public override IWin32Window Window
        {
            get
            {
                return _window;
            }
        }
    }
}
