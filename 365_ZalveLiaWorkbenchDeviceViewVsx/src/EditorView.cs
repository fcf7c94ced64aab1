/*
 * Editor pane that shows a device view for one configuration. The constructor finds or creates
 * this configuration's Device element inside the package's per-project state and passes it to a
 * DeviceViewContainer as view state. It hosts a WPF DeviceViewUC bound to that container in an
 * element host, which the shell uses as the window. Frame notifications hide, show and refresh the
 * control and may open the navigation tool window. The persistence interfaces report success
 * without reading or writing files, so view state is kept only through the package's solution
 * options.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Xml.Linq;
using System.ComponentModel.Design;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Workbench.DeviceView.Model;
using ZalveLia.Workbench.DeviceView.UI;
using ZalveLia.Workbench.Aam.Deployment;
namespace ZalveLia.Workbench.DeviceView.Vsx
{
    public class EditorView : AcfVsxWindowPane,
                              IWbDeviceViewWindow,
                              IVsWindowFrameNotify3,
                              IVsPersistDocData,
                              IPersistFileFormat
    {
        /// <summary>
        /// Element and attribute names for per-configuration state stored under a Project element.
        /// </summary>
        public const string DEVICE_VIEW = "Device";
        public const string DEVICE_VIEW_ID = "Id";
        /// <summary>
        /// The only format index InitNew accepts and the one GetCurFile reports.
        /// </summary>
        private const uint _myFormat = 0;
        private const int FramePropertyId = -3009;

        private readonly IAcfTreeNode _treeNode;
        private readonly DeviceViewContainer _deviceViewContainer;
        private readonly ElementHost _host;
        private readonly DeviceViewUC _control;
        /// <summary>
        /// Document moniker; it is set only by RenameDocData, reported by GetCurFile and used by
        /// ReloadDocData.
        /// </summary>
        private string _uriName;
        private readonly DeviceViewPackage _pakage;


        //-------------------------------------------------------------------------

        public EditorView(DeviceViewPackage pakage, IAcfTreeNode treeNode)
            : base(null)
        {
            _pakage = pakage;
            _treeNode = treeNode;
            _deviceViewContainer = new DeviceViewContainer(_treeNode.Selection.Configuration);
            // Reading ConfigElement here adds Project and Device elements to the package map when
            // they are missing, so opening a view makes the configuration's state part of what the
            // package saves.
            _deviceViewContainer.ViewState = ConfigElement;
            _deviceViewContainer.WindowPane = this;




            _control = new DeviceViewUC();

            // The WPF control sits in a Windows Forms element host because the pane exposes its
            // window as an IWin32Window.
            _host = new Workbench.WpfUtilities.WbElementHost();
            _host.Child = _control;
            _control.DataContext = _deviceViewContainer;

        }


        /// <summary>
        /// Returns this project's element from the package map, adding an empty Project element on
        /// first use; its Name attribute is filled in only when the package saves.
        /// </summary>
        private XElement ProjectElement
        {
            get
            {
                IAcfProject project = this._treeNode.Selection.Project;
                string id = this._treeNode.Selection.Configuration.Id.Serialize();          

                if (!_pakage.ProjectData.ContainsKey(project))
                {
                    _pakage.ProjectData.Add(project, new XElement(DeviceViewPackage.PROJECT));
                }

                return _pakage.ProjectData[project];
            }
        }

        private XElement ConfigElement
        {
            get
            {
                string id = this._treeNode.Selection.Configuration.Id.Serialize();
                XElement project = ProjectElement;

                XElement element = null;
                // The loop does not stop at the first match, so if several Device elements share
                // the id, the last one is used.
                foreach (XElement e in project.Elements(DEVICE_VIEW))
                {
                    XAttribute attr = e.Attribute(DEVICE_VIEW_ID);
                    if (attr != null && attr.Value == id)
                    {
                        element = e;
                    }
                }

                // The new element is added to the project element, so later views of the same
                // configuration find and reuse it.
                if (element == null)
                {
                    element = new XElement(DEVICE_VIEW);
                    element.SetAttributeValue(DEVICE_VIEW_ID, id);
                    project.Add(element);
                }

                return element;
            }
        }


        

        public override IWin32Window Window
        {
            get
            {
                return _host;
            }
        }

        protected override void OnCreate()
        {
            base.OnCreate();

            // The help service is passed to the container only when the shell provides one.
            IHelpService helpService = this.GetService(typeof(IHelpService)) as IHelpService;
            if (helpService != null)
            {
                this._deviceViewContainer.HelpService = helpService;
            }
        }

        public IWbDeviceView DeviceView
        {
            get { return this._deviceViewContainer; }
        }

        protected override object GetService(Type serviceType)
        {
            // Command routing for this pane goes to the WPF control.
            if (serviceType == typeof(IOleCommandTarget))
            {
                return _control;
            }

            return base.GetService(serviceType);
        }

        public int OnShow(int fShow)
        {   
            __FRAMESHOW show = (__FRAMESHOW)fShow;
            switch (show)
            {
                // Only tab deactivation and window shown are handled; other show states leave the
                // control as it is.
                case __FRAMESHOW.FRAMESHOW_TabDeactivated:
                    _control.Visibility = System.Windows.Visibility.Hidden;
                    break;
              
                // Showing the pane makes the control visible and refreshes its grid. When the
                // option is on, a hidden navigation tool window is shown without activation, so
                // the editor keeps the focus.
                case __FRAMESHOW.FRAMESHOW_WinShown:
                    _control.Visibility = System.Windows.Visibility.Visible;
                    _control.RefreshGrid(true);

                    if (_pakage.OptionsPage.ShowNavigationWindowOnDeviceView)
                    {
                        ToolWindowPane navigationWindow = this._pakage.FindToolWindow(typeof(NavigationToolWindowPane), 0, true);
                        if (navigationWindow != null && navigationWindow.Frame != null)
                        {
                            
                            IVsWindowFrame frame = (IVsWindowFrame)navigationWindow.Frame;
                            int isOnScreen;
                            frame.IsOnScreen(out isOnScreen);
                            int isVisible= frame.IsVisible();
                                object pvtab;
                                frame.GetProperty(FramePropertyId, out pvtab);   
                                // IsVisible returns S_FALSE while the frame is hidden; a failed
                                // ShowNoActivate is thrown as an exception.
                                if (isVisible == VSConstants.S_FALSE)                               
                                {
                                    ErrorHandler.ThrowOnFailure(frame.ShowNoActivate());
                                    
                                }
                        }
                    }            
                    break;
            }
       
            return VSConstants.S_OK;
        }

        public int OnClose(ref uint pgrfSaveOptions)
        {
            // Closing releases the container; the save options are left unchanged.
            this._deviceViewContainer.Close();
            return VSConstants.S_OK;
        }

        public int OnDockableChange(int fDockable, int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        public int OnMove(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        public int OnSize(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        #region IVsPersistDocData
        int IVsPersistDocData.Close()
        {
            return VSConstants.S_OK;
        }

        int IVsPersistDocData.GetGuidEditorType(out Guid pClassID)
        {
            return ((IPersistFileFormat)this).GetClassID(out pClassID);
        }

        /// <summary>
        /// Never reports dirty, so the shell does not prompt to save; the state lives in the
        /// package options instead.
        /// </summary>
        int IVsPersistDocData.IsDocDataDirty(out int pfDirty)
        {
            pfDirty = 0;
            return VSConstants.S_OK;
        }

        int IVsPersistDocData.IsDocDataReloadable(out int pfReloadable)
        {
            pfReloadable = 0;
            return VSConstants.S_OK;
        }

        int IVsPersistDocData.LoadDocData(string pszMkDocument)
        {
            // Delegates to Load, which returns success without reading the file.
            return ((IPersistFileFormat)this).Load(pszMkDocument, 0, 0);
        }

        int IVsPersistDocData.OnRegisterDocData(uint docCookie, IVsHierarchy pHierNew, uint itemidNew)
        {
            return VSConstants.S_OK;
        }

        int IVsPersistDocData.ReloadDocData(uint grfFlags)
        {
            return ((IPersistFileFormat)this).Load(_uriName, grfFlags, 0);
        }

        int IVsPersistDocData.RenameDocData(uint grfAttribs, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew)
        {
            _uriName = pszMkDocumentNew;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Reports success and an empty new moniker without writing anything.
        /// </summary>
        int IVsPersistDocData.SaveDocData(VSSAVEFLAGS dwSave, out string pbstrMkDocumentNew, out int pfSaveCanceled)
        {
            pbstrMkDocumentNew = String.Empty;
            pfSaveCanceled = 0;
            return VSConstants.S_OK;
        }

        int IVsPersistDocData.SetUntitledDocPath(string pszDocDataPath)
        {
            // An untitled path is accepted as the single format index 0.
            return ((IPersistFileFormat)this).InitNew(_myFormat);
        }
        #endregion

        #region IPersistFileFormat
        public int GetClassID(out Guid pClassID)
        {
            pClassID = DeviceViewVsx.guidDeviceViewVsxEditorFactory;
            return VSConstants.S_OK;
        }

        public int GetCurFile(out string ppszFilename, out uint pnFormatIndex)
        {
            pnFormatIndex = _myFormat;
            ppszFilename = _uriName;
            return VSConstants.S_OK;
        }

        public int GetFormatList(out string ppszFormatList)
        {
            ppszFormatList = "";
            return VSConstants.S_OK;
        }

        public int InitNew(uint nFormatIndex)
        {
            // Any format index other than 0 gives E_INVALIDARG.
            if (nFormatIndex != _myFormat)
            {
                return VSConstants.E_INVALIDARG;
            }

            return VSConstants.S_OK;
        }

        public int IsDirty(out int pfIsDirty)
        {
            return ((IVsPersistDocData)this).IsDocDataDirty(out pfIsDirty);
        }

        public int Load(string pszFilename, uint grfMode, int fReadOnly)
        {
            return VSConstants.S_OK;
        }

        public int Save(string pszFilename, int fRemember, uint nFormatIndex)
        {
            return VSConstants.S_OK;
        }

        public int SaveCompleted(string pszFilename)
        {
            return VSConstants.S_OK;
        }
        #endregion
    }
}
