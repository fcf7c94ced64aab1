using System;
using System.Text;
using System.Windows.Forms;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using System.Runtime.InteropServices;
using SELDALOR.Logger;

namespace SELDALOR.CatalogPackage
{
    /// <summary>
    /// This class implements the tool window for the catalog package.
    /// </summary>
    [Guid("fab60ffe-85d2-458a-a6f1-4ae737557552")]
    public class CatalogToolWindow : ToolWindowPane, IVsDebuggerEvents
    {
        /// <summary>
        /// The main user control for the CatalogToolWindowPane
        /// </summary>
        private DeviceBrowserControl _deviceBrowserControl = null;

        /// <summary>
        /// Taken from the service provider in Initialize. The drag and select handlers cast it to
        /// IDeviceCatalogDragEvents, so the service has to implement that too, or those handlers
        /// throw.
        /// </summary>
        private SELDALOR.CatalogService.ICatalogService _deviceCatalog = null;

        /// <summary>
        /// Stays zero when no debugger service is available.
        /// </summary>
        private uint _debugEventsCookie = 0;

        /// <summary>
        /// F1 keyword that SetUserContext adds to the frame's user context.
        /// </summary>
        private string _organizerHelpTopic = "ccw_device_toolbox";
        
		
		// Get a reference to Logger
        private static CCWLogger logger = CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Standard constructor for the tool window.
        /// </summary>
        public CatalogToolWindow() :
            base(null)
        {
            // Set the window title reading it from the resources.
            this.Caption = Resources.ToolWindowTitle;

            // Set the image that will appear on the tab of the window frame
            // when docked with an other window
            // The resource ID correspond to the one defined in the resx file
            // while the Index is the offset in the bitmap strip. Each image in
            // the strip being 16x16.
            this.BitmapResourceID = 302;
            // Index 0 is the first 16x16 image in the strip.
            this.BitmapIndex = 0;
        }

        #region Window Implementation

        /// <summary>
        /// This property returns the handle to the user control that should
        /// be hosted in the Tool Window.
        /// </summary>
        override public IWin32Window Window
        {
            // Null until Initialize has created the control.
            get { return _deviceBrowserControl; }
        }

        #endregion

        #region Initialization

        private void _deviceBrowserControl_OnBeginItemDragEvent(object obj, ItemDragEventArgs e)
        {
            (_deviceCatalog as CatalogService.IDeviceCatalogDragEvents).BeginDragEventRaised(e);
        }

        private void _deviceBrowserControl_OnEndItemDragEvent(object obj, ItemDragEventArgs e)
        {
            (_deviceCatalog as CatalogService.IDeviceCatalogDragEvents).EndDragEventRaised(e);
        }

        void _deviceBrowserControl_OnAfterItemSelectEvent(object obj, TreeViewEventArgs e)
        {
            (_deviceCatalog as CatalogService.IDeviceCatalogDragEvents).ItemAfterSelectEventRaised(e);
        }

        /// <summary>
        /// Window initialization
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            // This may be null when the service is unavailable. The control is still built with
            // it.
            _deviceCatalog = this.GetService(typeof(CatalogService.SCatalogService)) as CatalogService.ICatalogService;

            // The control must exist before the shell colors and font below are applied to it.
            _deviceBrowserControl = new DeviceBrowserControl(_deviceCatalog);
            _deviceBrowserControl.OnBeginItemDragEvent += new DeviceBrowserControl.BeginItemDragEventHandler(_deviceBrowserControl_OnBeginItemDragEvent);
            _deviceBrowserControl.OnEndItemDragEvent += new DeviceBrowserControl.BeginItemDragEventHandler(_deviceBrowserControl_OnEndItemDragEvent);
            _deviceBrowserControl.OnAfterItemSelectEvent += new DeviceBrowserControl.AfterItemSelectEventHandler(_deviceBrowserControl_OnAfterItemSelectEvent);

            // Get the system colors that we'll use from the UI Shell
            IVsUIShell2 _uiShell2 = this.GetService(typeof(SVsUIShell)) as IVsUIShell2;
            // Without IVsUIShell2 the color block is skipped and the control keeps its own
            // defaults.
            if (_uiShell2 != null)
            {
                uint ws_CategoryGradientBegin = 0;
                // The uint is cast to int for FromWin32, which reads it as a Win32 COLORREF.
                _uiShell2.GetVSSysColorEx(-158, out ws_CategoryGradientBegin);
                _deviceBrowserControl.MainButtonStartColor =
                    System.Drawing.ColorTranslator.FromWin32((int)ws_CategoryGradientBegin);

                uint ws_CategoryGradientEnd = 0;
                _uiShell2.GetVSSysColorEx(-159, out ws_CategoryGradientEnd);
                _deviceBrowserControl.MainButtonEndColor =
                    System.Drawing.ColorTranslator.FromWin32((int)ws_CategoryGradientEnd);

                uint ws_CategoryCaptionGradientMiddle = 0;
                _uiShell2.GetVSSysColorEx(-20, out ws_CategoryCaptionGradientMiddle);
                _deviceBrowserControl.MainButtonAccentColor =
                    System.Drawing.ColorTranslator.FromWin32((int)ws_CategoryCaptionGradientMiddle);

                uint ws_ControlEdge = 0;
                _uiShell2.GetVSSysColorEx(-10, out ws_ControlEdge);
                _deviceBrowserControl.MainButtonAccentBorderColor =
                    System.Drawing.ColorTranslator.FromWin32((int)ws_ControlEdge);

                uint ws_BorderColor = 0;
                _uiShell2.GetVSSysColorEx(-159, out ws_BorderColor);
                _deviceBrowserControl.SubButtonColor =
                    System.Drawing.ColorTranslator.FromWin32((int)ws_BorderColor);

                uint ws_WindowColor = 0;
                _uiShell2.GetVSSysColorEx(-153, out ws_WindowColor);
                _deviceBrowserControl.BackColor =
                    System.Drawing.ColorTranslator.FromWin32((int)ws_WindowColor);
            }

            // Get the environment dialog's font
            IUIHostLocale locale = (IUIHostLocale)this.GetService(typeof(IUIHostLocale));
            if (locale != null)
            {
                // Get environment dialog's font to apply to the toolbox
                UIDLGLOGFONT[] pLOGFONT = new UIDLGLOGFONT[1];
                UIDLGLOGFONT dialogFont;
                int i = 0;


                locale.GetDialogFont(pLOGFONT);
                dialogFont = pLOGFONT[0];

                StringBuilder fontNameBuilder = new StringBuilder();
                // The face name is a fixed 32-character UTF-16 buffer. Copying stops at the first
                // zero, or after 32 characters when the buffer has no terminator.
                while (i < 32)
                {
                    ushort c = dialogFont.lfFaceName[i];
                    if (c != 0)
                    {
                        fontNameBuilder.Append((char)c);
                        i++;
                    }
                    else
                    {
                        break;
                    }
                }

                // Font.FromLogFont needs a sequential-layout object, so the fields are copied into
                // the managed LOGFONT below.
                LOGFONT logfont = new LOGFONT();
                logfont.lfHeight = dialogFont.lfHeight;
                logfont.lfWidth = dialogFont.lfWidth;
                logfont.lfEscapement = dialogFont.lfEscapement;
                logfont.lfOrientation = dialogFont.lfOrientation;
                logfont.lfWeight = dialogFont.lfWeight;
                logfont.lfItalic = dialogFont.lfItalic;
                logfont.lfUnderline = dialogFont.lfUnderline;
                logfont.lfStrikeOut = dialogFont.lfStrikeOut;
                logfont.lfCharSet = dialogFont.lfCharSet;
                logfont.lfOutPrecision = dialogFont.lfOutPrecision;
                logfont.lfClipPrecision = dialogFont.lfClipPrecision;
                logfont.lfQuality = dialogFont.lfQuality;
                logfont.lfPitchAndFamily = dialogFont.lfPitchAndFamily;
                logfont.lfFaceName = fontNameBuilder.ToString();

                // FromLogFont throws ArgumentException for fonts GDI+ cannot create. In that case
                // the control keeps its current font.
                try
                {
                    System.Drawing.Font font = System.Drawing.Font.FromLogFont(logfont);
                    _deviceBrowserControl.Font = font;
                }
                catch (ArgumentException)
                {
                }
            }

            // Register for debugger events so we can disable the toolbox while debugging
            IVsDebugger debugger = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(IVsDebugger)) as IVsDebugger;
            if (debugger != null)
            {
                // This window becomes the sink for OnModeChange. The cookie identifies the
                // registration.
                debugger.AdviseDebuggerEvents(this, out _debugEventsCookie);
            }
        }

        /// <summary>
        /// Called to complete the initialization of the ToolWindow.
        /// Good place to set the context.
        /// </summary>
        public override void OnToolWindowCreated()
        {
            base.OnToolWindowCreated();

            // SetUserContext needs Frame, which is set only once the window is created, not in
            // Initialize.
            SetUserContext();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                _deviceBrowserControl.Dispose();
            }
        }

        #endregion

        #region Private methods
        private void SetUserContext()
        {
            //
            // Get the IVsUserContext object for the window frame
            //
            object var;
            IVsWindowFrame frame = (IVsWindowFrame)Frame;
            // HandleCOMerror throws on any failing result, which ends SetUserContext at that
            // point.
            HandleCOMerror(frame.GetProperty((int)__VSFPROPID.VSFPROPID_UserContext, out var));
            IVsUserContext userContext = (IVsUserContext)var;
            // A failure to add the F1 keyword is logged by HandleCOMerror and then ignored, so the
            // subcontext is still set up.
            try
            {
                HandleCOMerror(userContext.AddAttribute(VSUSERCONTEXTATTRIBUTEUSAGE.VSUC_Usage_LookupF1,
                    "keyword", _organizerHelpTopic));
            }
            catch
            {
                // Do nothing
            }

            //
            // Create a new user context for the active selection context
            //
            IVsMonitorUserContext monitorUserContext = (IVsMonitorUserContext)GetService(typeof(SVsMonitorUserContext));
            IVsUserContext activeContext;
            HandleCOMerror(monitorUserContext.CreateEmptyContext(out activeContext));

            //
            // Add the active context as a subcontext of the window's user context
            //
            uint cookie;
            // The returned cookie is not kept.
            HandleCOMerror(userContext.AddSubcontext(activeContext, 1000, out cookie));

            //
            // Store the active user context on the control
            //
            _deviceBrowserControl.SelectionContext = activeContext;
        }

        // utility method
        private void HandleCOMerror(int nExc)
        {
            // Any nonzero result is treated as failure, including positive success codes such as
            // S_FALSE (1).
            if (nExc != 0)
            {
                Exception e = Marshal.GetExceptionForHR(nExc);
                logger.ErrorFormat("Exception thrown when attempting to show window: {0}", e.StackTrace);
                throw e;
            }
        }

        /// <summary>
        /// CharSet.Auto marshals the face name as Unicode on Windows NT, matching the UTF-16 buffer
        /// read above. Field order follows Win32 LOGFONT.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public class LOGFONT
        {
            public int lfHeight;
            public int lfWidth;
            public int lfEscapement;
            public int lfOrientation;
            public int lfWeight;
            public byte lfItalic;
            public byte lfUnderline;
            public byte lfStrikeOut;
            public byte lfCharSet;
            public byte lfOutPrecision;
            public byte lfClipPrecision;
            public byte lfQuality;
            public byte lfPitchAndFamily;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string lfFaceName = string.Empty;
        }

        #endregion

        #region IVsDebuggerEvents Members

        /// <summary>
        /// The mask keeps the low 28 bits and clears the top four before comparing. Only Design
        /// mode enables the toolbox; run and break disable it.
        /// </summary>
        public int OnModeChange(DBGMODE dbgmodeNew)
        {
            // when not debugging/running,
            // the top 28 bits of the enumeration are zero
            DBGMODE debugMode = dbgmodeNew & (DBGMODE)0xfffffff;

            // If we are in debug or run, toolbox is not available
            //
            _deviceBrowserControl.ToolBoxControlsEnabled =
                (debugMode == DBGMODE.DBGMODE_Design);

            return VSConstants.S_OK;
        }

        #endregion

        /// <summary>
        /// Valid only after Initialize has created the control.
        /// </summary>
        public void BrowseAndConnect()
        {
            _deviceBrowserControl.BrowseAndConnect();
        }
    }
}
