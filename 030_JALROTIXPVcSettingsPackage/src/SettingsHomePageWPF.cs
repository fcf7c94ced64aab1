/*
 * Runs a WPF settings home page hosted inside a Windows Forms parent window, with a navigation
 * tree of settings pages and a ribbon of application actions. InitializeEditor must be called
 * after construction: it binds the shared SettingHomePageViewModel, loads the platform image and
 * builds the tree. The tree's selection handler then creates each editor on first use and places
 * it in ControlContrainer. Ribbon buttons and the edit commands delegate to the project-organizer
 * service or to the Languages editor, while handlers subscribed in the constructor keep the cached
 * application's version and the download and upload buttons' state current. Dispose releases the
 * Windows Forms objects and the Communication and Security editors.
 */
namespace JALROTIX.PVcSettingsPackage
{
    using EnvDTE80;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.VisualStudio.VSHelp;
    using JALROTIX.CommonLibrary.Designtime.Events;
    using JALROTIX.CommonLibrary.Runtime.ApplicationManager;
    using JALROTIX.PVcBridgePackage.Interfaces;
    using JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager;
    using JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher;
    using JALROTIX.PVcGlobalDataService.Interfaces;
    using JALROTIX.PVcPrjOrgPackage.Interfaces;
    using JALROTIX.PVcPrjOrgPackage.Interfaces.Events;
    using JALROTIX.PVcReportViewerLibrary;
    using JALROTIX.PVcSettingsPackage.VM;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;

    public partial class SettingsHomePageWPF : UserControl, System.IDisposable
    {
        /// <summary>
        /// Each editor field stays null until its tree node is first selected.
        /// SettingsTreeView_SelectedItemChanged creates it then and reuses the same instance
        /// afterwards, so a page keeps its state when the user navigates away and back.
        /// </summary>
        public CommunicationEditorWPF CommunicationEditorWPF;
        public LanguagesEditorWPF LanguagesEditorWPF;
        public SecurityEditorWPF SecurityEditorWPF;
        public AdvancedSettingsEditorWPF AdvancedSettingsEditorWPF;
        /// <summary>
        /// Host window whose Handle becomes the view model's HWnd and the owner of the
        /// connection-path dialog. The constructor stores it before InitializeComponent, and
        /// InitializeEditor and editButton_Click read its Handle without a null check.
        /// </summary>
        public System.Windows.Forms.IWin32Window ParentWindow;
        /// <summary>
        /// Application snapshot taken from the project organizer at construction, of which
        /// OnApplicationSaved refreshes only Version after each save. It stays null when the
        /// organizer service is unavailable, and OnApplicationSaved then does nothing.
        /// </summary>
        public PVcApplication PVcApplication;

        /// <summary>
        /// These editors appear only when the platform series is not SLC, because PopulateTreeView
        /// adds their nodes only then. The Email editor is also created when the Communication page
        /// is opened.
        /// </summary>
        public FTPSettingsEditorWPF FTPSettingsEditorWPF;
        public EmailSettingsEditorWPF EmailSettingsEditorWPF;

        #region windows form controls

        /// <summary>
        /// Windows Forms and GDI+ objects created together with the control; each holds native
        /// resources and is released in Dispose(bool).
        /// </summary>
        private readonly System.Drawing.Font font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
        private readonly System.Windows.Forms.TableLayoutPanel tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
        private readonly System.Windows.Forms.Panel m_settingTitlePanel = new System.Windows.Forms.Panel();
        private readonly System.Windows.Forms.DataGridView _pvcSettingGridView = new System.Windows.Forms.DataGridView();
        private readonly System.Windows.Forms.Panel _twoButtonPanel = new System.Windows.Forms.Panel();
        private readonly System.Windows.Forms.DataGridView _controllerGridView = new System.Windows.Forms.DataGridView();
        private readonly System.Windows.Forms.Label _promptMessageLabel = new System.Windows.Forms.Label();
        private readonly System.Windows.Forms.Label _controllerLabel = new System.Windows.Forms.Label();
        private readonly System.Windows.Forms.Panel _panelCheckEthernetEncap = new System.Windows.Forms.Panel();
        private readonly System.Windows.Forms.Button _writeOptiButton = new System.Windows.Forms.Button();
        private readonly System.Windows.Forms.Label _settingTitleLabel = new System.Windows.Forms.Label();
        private readonly System.Windows.Forms.Button _buttonEtherEncaps = new System.Windows.Forms.Button();
        private readonly System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
        private readonly System.Windows.Forms.CheckBox m_encapsuCheckBox = new System.Windows.Forms.CheckBox();
        private readonly System.Windows.Forms.Button _addControllerButton = new System.Windows.Forms.Button();
        private readonly System.Windows.Forms.Button _deleteControllersButton = new System.Windows.Forms.Button();
        private readonly System.Windows.Forms.Button _selectFile = new System.Windows.Forms.Button();
        private readonly System.Windows.Forms.TextBox _showPath = new System.Windows.Forms.TextBox();

        #endregion

        /// <summary>
        /// Stores the host window, builds the XAML content, then caches the current application and
        /// subscribes to the save and download events. Each subscription is skipped silently when
        /// its service is not registered.
        /// </summary>
        public SettingsHomePageWPF(System.Windows.Forms.IWin32Window window)
            : base()
        {
            this.ParentWindow = window;
            this.InitializeComponent();


            // Subscribe to ApplicationSaved Event
            IPVcPrjOrgService projectOrganizer = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (null != projectOrganizer)
            {
                // Cached here so that OnApplicationSaved can look the application up by name after
                // every save.
                this.PVcApplication = projectOrganizer.GetCurrentApplicationInfo();

                EventHandler<System.EventArgs> applicationSavedHandler = new EventHandler<System.EventArgs>(this.OnApplicationSaved);
                projectOrganizer.SubscribePVcProjectOrganizerEvent<System.EventArgs>(PVcProjectOrganizerEventType.PVcApplicationSaved, applicationSavedHandler);
            }

            // The same bridge service object is queried here as the event publisher and in
            // OnApplicationSaved as the application manager.
            IPVcEventPublisher eventPublisherService = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcEventPublisher;
            if (null != eventPublisherService)
            {
                // ApplicationDownload notifications drive OnDownloadEventHandler, which enables or
                // disables the download and upload buttons.
                eventPublisherService.SubscribePVcApplicationManagerEvent<NameEventArgs>(PVcApplicationManagerEventType.ApplicationDownload, this.OnDownloadEventHandler);
            }

        }


        /// <summary>
        /// Handle the Application Saved Event to update the application version
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Arguments</param>
        private void OnApplicationSaved(object sender, System.EventArgs e)
        {
            // Reloads the stored application into a fresh PVcApplication and copies its Version
            // into the cached instance, leaving every other cached field as it was.
            IPVcApplicationManager appManager = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcApplicationManager;
            if (null != appManager && null != this.PVcApplication)
            {
                IPVcGlobalDataService data = Package.GetGlobalService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
                PVcApplication tempApp = new PVcApplication(data);

                int tempAppId;
                // The id resolved from the cached name selects which stored application
                // GetApplication fills into tempApp.
                appManager.GetApplicationIdFromName(this.PVcApplication.Name, out tempAppId);
                appManager.GetApplication(tempAppId, tempApp);

                // Only Version is copied, and only when it differs from the reloaded value; equal
                // versions leave the cached object untouched.
                if (this.PVcApplication.Version != tempApp.Version)
                {
                    this.PVcApplication.Version = tempApp.Version;
                }
            }
        }

        /// <summary>
        /// Binds the page once it has been constructed. With a current application it sets the
        /// package's view model as DataContext and shows the platform image. Without one it returns
        /// before building the tree, leaving the tree empty. If the organizer service itself is
        /// missing, the tree is still built.
        /// </summary>
        public void InitializeEditor()
        {
            IPVcPrjOrgService projectOrganizer = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (null != projectOrganizer)
            {
                PVcApplication appInfo = projectOrganizer.GetCurrentApplicationInfo();
                if (null == appInfo)
                {
                    return;
                }

                // HWnd receives the host window's native handle before the view model becomes the
                // DataContext.
                SettingHomePageViewModel vm = PVcSettingsPackagePackage.GetViewModel(appInfo);
                vm.HWnd = ParentWindow.Handle;

                this.DataContext = vm;
                // PlatformImageLarge is wrapped in a System.Drawing Bitmap and converted, because
                // the WPF Image control needs a BitmapSource rather than a GDI+ bitmap.
                this.m_TerminalImage.Source = CreateBitmapSourceFromBitmap(new Bitmap(appInfo.Platform.PlatformImageLarge));
            }

            this.PopulateTreeView();
        }

        /// <summary>
        /// Converts a GDI+ bitmap to a WPF BitmapSource by way of a GDI bitmap handle; a null
        /// bitmap throws ArgumentNullException before any handle is created.
        /// </summary>
        public static BitmapSource CreateBitmapSourceFromBitmap(Bitmap bitmap)
        {
            if (bitmap == null)
                throw new System.ArgumentNullException("bitmap");

            // GetHbitmap allocates a GDI object that the garbage collector does not free. The
            // finally block deletes it whether or not the conversion throws, so repeated calls
            // don't accumulate GDI handles.
            IntPtr hBitmap = bitmap.GetHbitmap();

            try
            {
                // IntPtr.Zero passes no palette, Int32Rect.Empty converts the whole bitmap and
                // FromEmptyOptions keeps its original size.
                return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                        hBitmap,
                        System.IntPtr.Zero,
                        System.Windows.Int32Rect.Empty,
                        System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                NativeMethods.DeleteObject(hBitmap);
            }
        }

        #region RibbonInteractions

        /// <summary>
        /// In the standalone shell, help goes through InvokeHelp. Otherwise the Visual Studio DTE
        /// Help object displays the topic for the given F1 keyword. A missing service or Help
        /// object makes the click do nothing.
        /// </summary>
        private void helpBtn_Click(object snder, RoutedEventArgs e)
        {
            IPVcPrjOrgService projectOrganizer = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (null == projectOrganizer)
            {
                return;
            }

            if (projectOrganizer.GetPVcShellEnvironment() == PVcShellEnvironment.PVcStandalone)
            {
                PVcApplication.InvokeHelp();
                return;
            }

            DTE2 dte = Package.GetGlobalService(typeof(SDTE)) as DTE2;
            if (dte != null)
            {
                Help help = dte.GetObject("Help") as Help;
                if (help != null)
                {
                    help.DisplayTopicFromF1Keyword("PVc_DesignStation_main");
                }
            }
        }

        private void downloadBtn_Click(object sender, RoutedEventArgs e)
        {
            IPVcPrjOrgService projectOrganizer = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (null == projectOrganizer)
            {
                return;
            }

            // The empty string and the host window are passed straight to the organizer, which
            // carries out the download.
            projectOrganizer.DownloadApplicationToPvc(string.Empty, this.ParentWindow);
        }

        private void uploadBtn_Click(object sender, RoutedEventArgs e)
        {
            IPVcPrjOrgService projectOrganizer = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (null == projectOrganizer)
            {
                return;
            }

            // The upload is directed into the current user's temp folder. The completion handler
            // does nothing, so this page does not react when the upload workflow finishes.
            string tempLocation = System.IO.Path.GetTempPath();
            projectOrganizer.UploadApplicationFromPvc(null, null, tempLocation, new EventHandler<WorkflowEventArgs>((src, args) =>
            {
                return;
            }));
        }

        /// <summary>
        /// Like the other ribbon actions, report generation and validation become no-ops when the
        /// organizer service is unavailable.
        /// </summary>
        private void generateReportBtn_Click(object sender, RoutedEventArgs e)
        {
            IPVcPrjOrgService projectOrganizer = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (null == projectOrganizer)
            {
                return;
            }

            projectOrganizer.GenerateApplicationReport();
        }

        private void validateBtn_Click(object sender, RoutedEventArgs e)
        {
            IPVcPrjOrgService projectOrganizer = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (null == projectOrganizer)
            {
                return;
            }

            projectOrganizer.ValidateApplication();
        }

        private void secureBtn_Click(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region Actions

        private void eraseButton_Click(object sender, RoutedEventArgs e)
        {
            // Goes through the package's GetViewModel rather than this page's DataContext to clear
            // the communication path.
            PVcSettingsPackagePackage.GetViewModel(null).CommunicationPath = string.Empty;
        }

        /// <summary>
        /// Opens the connection-path dialog over the host window, seeded with the view model's
        /// current path and the application's location, and writes the dialog's ConnectionPath back
        /// to the view model once it closes. Returns early without a project organizer or a current
        /// application.
        /// </summary>
        private void editButton_Click(object sender, RoutedEventArgs e)
        {
            IPVcPrjOrgService projectOrganizer = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (null == projectOrganizer)
            {
                return;
            }

            PVcApplication appInfo = projectOrganizer.GetCurrentApplicationInfo();
            if (null == appInfo)
            {
                return;
            }

            ConnectionPathViewModel openFileDialog = new ConnectionPathViewModel();

            // get ApplicationLocation
            if (string.IsNullOrEmpty(appInfo.Path))
            {
                openFileDialog.ApplicationLocation = appInfo.Name;
            }
            else
            {
                openFileDialog.ApplicationLocation = System.IO.Path.Combine(appInfo.Path, appInfo.Name);
            }

            SettingHomePageViewModel vm = this.DataContext as SettingHomePageViewModel;
            ConnectionPathWindow openWindow = new ConnectionPathWindow(openFileDialog);
            // WindowInteropHelper lets a Win32 handle own a WPF window, which keeps the dialog in
            // front of the Windows Forms host.
            WindowInteropHelper openWindowHelper = new WindowInteropHelper(openWindow);
            openWindowHelper.Owner = this.ParentWindow.Handle;
            openFileDialog.Owner = this.ParentWindow;
            // Without a bound SettingHomePageViewModel, the dialog is never shown and nothing
            // changes.
            if (null != vm)
            {
                openFileDialog.ConnectionPath = vm.CommunicationPath;
                openWindow.ShowDialog();
                // Whatever ConnectionPath holds after ShowDialog returns is copied back, so the
                // dialog's view model decides what a cancelled dialog leaves there.
                vm.CommunicationPath = openFileDialog.ConnectionPath;
            }
        }

        #endregion

        #region TreeView Interactions

        /// <summary>
        /// Populates the treeview.
        /// </summary>
        private void PopulateTreeView()
        {
            // Communication, UserAccount, Languages and Advanced always appear in that order, with
            // Communication preselected. FTP and Email follow only when the current platform
            // series is not SLC. For example, an SLC platform gives four nodes and any other
            // series gives six.
            System.Collections.Generic.List<TreeViewModel> TreeNodes = new System.Collections.Generic.List<TreeViewModel>();
            TreeViewModel CommNode = new TreeViewModel { DisplayName = PVcSettingsPkgStrRes.Communication, Key = TreeViewModel.Items.Communication, IsSelected = true };
            TreeViewModel UserAccNode = new TreeViewModel { DisplayName = PVcSettingsPkgStrRes.UserAccount, Key = TreeViewModel.Items.UserAccount, IsSelected = false };
            TreeViewModel LangNode = new TreeViewModel { DisplayName = PVcSettingsPkgStrRes.Languages, Key = TreeViewModel.Items.Languages, IsSelected = false };
            TreeViewModel AdvanceNode = new TreeViewModel { DisplayName = PVcSettingsPkgStrRes.Advanced, Key = TreeViewModel.Items.Advanced, IsSelected = false };

            TreeNodes.Add(CommNode);
            TreeNodes.Add(UserAccNode);
            TreeNodes.Add(LangNode);
            TreeNodes.Add(AdvanceNode);
            IPVcPrjOrgService projectOrganizer = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (null != projectOrganizer)
            {
                PVcApplication appInfo = projectOrganizer.GetCurrentApplicationInfo();
                if (appInfo.Platform.Series != JALROTIX.CommonLibrary.Runtime.SystemInfo.PlatformSeriesEnum.SLC)
                {
                    TreeViewModel FTPNode = new TreeViewModel { DisplayName = PVcSettingsPkgStrRes.FTP, Key = TreeViewModel.Items.FTP, IsSelected = false };
                    TreeViewModel EmailNode = new TreeViewModel { DisplayName = PVcSettingsPkgStrRes.Email, Key = TreeViewModel.Items.Email, IsSelected = false };
                    TreeNodes.Add(FTPNode);
                    TreeNodes.Add(EmailNode);
                }
            }

            // Assigning ItemsSource replaces the whole list, so calling InitializeEditor again
            // rebuilds the tree from scratch.
            this.SettingsTreeView.ItemsSource = TreeNodes;
        }

        /// <summary>
        /// Changes the window content that was selected from the treeview.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedPropertyChangedEventArgs{Object}"/> instance containing the event data.</param>
        private void SettingsTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<Object> e)
        {
            // Each case creates its editor on first selection, reuses it afterwards and shows it
            // in ControlContrainer. The container holds one editor at a time, while every created
            // instance stays referenced by its field.
            TreeViewModel model = (TreeViewModel)this.SettingsTreeView.SelectedItem;

            switch (model.Key)
            {
                case TreeViewModel.Items.Communication:
                    if (null == this.EmailSettingsEditorWPF)//Ensures this editor is created before CommSettingEditor.
                    {
                        this.EmailSettingsEditorWPF = new EmailSettingsEditorWPF();
                    }
                    if (null == this.CommunicationEditorWPF)
                    {
                        this.CommunicationEditorWPF = new CommunicationEditorWPF();
                    }
                    this.ControlContrainer.Content = this.CommunicationEditorWPF;
                    break;
                case TreeViewModel.Items.Languages:
                    if (null == this.LanguagesEditorWPF)
                    {
                        this.LanguagesEditorWPF = new LanguagesEditorWPF();
                    }

                    this.ControlContrainer.Content = this.LanguagesEditorWPF;
                    break;
                case TreeViewModel.Items.UserAccount:
                    if (null == this.SecurityEditorWPF)
                    {
                        this.SecurityEditorWPF = new SecurityEditorWPF();
                    }

                    this.ControlContrainer.Content = this.SecurityEditorWPF;
                    break;
                case TreeViewModel.Items.Advanced:
                    if (null == this.AdvancedSettingsEditorWPF)
                    {
                        this.AdvancedSettingsEditorWPF = new AdvancedSettingsEditorWPF();
                    }

                    this.ControlContrainer.Content = this.AdvancedSettingsEditorWPF;
                    break;
                case TreeViewModel.Items.FTP:
                    if (null == this.FTPSettingsEditorWPF)
                    {
                        this.FTPSettingsEditorWPF = new FTPSettingsEditorWPF();
                    }
                    this.ControlContrainer.Content = this.FTPSettingsEditorWPF;
                    break;
                case TreeViewModel.Items.Email:
                    if (null == this.EmailSettingsEditorWPF)
                    {
                        this.EmailSettingsEditorWPF = new EmailSettingsEditorWPF();
                    }

                    this.ControlContrainer.Content = this.EmailSettingsEditorWPF;
                    break;
            }
        }

        #endregion

        #region METHODS
        /// <summary>
        /// Hands out the Communication editor's data tables, protocol and connection for reporting.
        /// The outputs start as empty tables and empty strings, so callers get non-null values when
        /// that editor was never opened, and the two ReportSettings then come back unchanged.
        /// </summary>
        public void GetCommDataSets(out DataTable pvcCommSettingsDs, out DataTable controllerSettingsDs, out string protocol, out string connection
            , ref ReportSettings pvcReportSettings, ref ReportSettings contReportSettings)
        {
            pvcCommSettingsDs = new DataTable();
            controllerSettingsDs = new DataTable();
            protocol = "";
            connection = "";

            if (this.CommunicationEditorWPF != null)
                this.CommunicationEditorWPF.GetCommDataSets(out pvcCommSettingsDs,
                out controllerSettingsDs, out protocol, out connection,
                ref pvcReportSettings, ref contReportSettings);
        }
        #endregion

        #region EDITING COMMANDS

        /// <summary>
        /// Cut, copy and paste apply only while the Languages node is selected and its editor
        /// exists. Each Can method returns false in every other case and writes a Trace line when
        /// the tree or the Languages editor is missing.
        /// </summary>
        public bool CanCopy()
        {
            bool bEnabled = false;

            if (null != this.SettingsTreeView)
            {
                TreeViewModel model = (TreeViewModel)this.SettingsTreeView.SelectedItem;

                // The null check covers a tree with no selected node, where SelectedItem is null.
                if (null != model && model.Key == TreeViewModel.Items.Languages) // LanguagesEditorWPF view
                {
                    if (this.LanguagesEditorWPF != null)
                        bEnabled = this.LanguagesEditorWPF.CanCopy();
                    else
                        Trace.WriteLine("SettingsHomePageWPF::CanCopy() ****LanguagesEditorWPF Not Yet created,can't launch Copy Command");
                }
            }
            else
                Trace.WriteLine("SettingsHomePageWPF::CanCopy() ****SettingsTreeView Not Yet created,can't launch Copy Command");

            return bEnabled;
        }

        /// <summary>
        /// Copy, Cut and Paste read SelectedItem.Key without a null check, so they rely on a node
        /// being selected, which CanCopy, CanCut and CanPaste confirm first.
        /// </summary>
        public void Copy()
        {
            TreeViewModel model;
            if (null != this.SettingsTreeView)
            {
                model = (TreeViewModel)this.SettingsTreeView.SelectedItem;

                if (model.Key == TreeViewModel.Items.Languages) // LanguagesEditorWPF view
                {
                    if (this.LanguagesEditorWPF != null)
                        this.LanguagesEditorWPF.Copy();
                    else
                        Trace.WriteLine("SettingsHomePageWPF::Copy() ****LanguagesEditorWPF Not Yet created,can't launch Copy Command");
                }
            }
            else
                Trace.WriteLine("SettingsHomePageWPF::Copy() ****SettingsTreeView Not Yet created,can't launch Copy Command");
        }

        public bool CanCut()
        {
            bool bEnabled = false;

            if (null != this.SettingsTreeView)
            {
                TreeViewModel model = (TreeViewModel)this.SettingsTreeView.SelectedItem;

                if (null != model && model.Key == TreeViewModel.Items.Languages) // LanguagesEditorWPF view
                {
                    if (this.LanguagesEditorWPF != null)
                        bEnabled = this.LanguagesEditorWPF.CanCut();
                    else
                        Trace.WriteLine("SettingsHomePageWPF::CanCut() ****LanguagesEditorWPF Not Yet created,can't launch Cut Command");
                }
            }
            else
                Trace.WriteLine("SettingsHomePageWPF::CanCut() ****SettingsTreeView Not Yet created,can't launch Cut Command");

            return bEnabled;
        }

        public void Cut()
        {
            TreeViewModel model;
            if (null != this.SettingsTreeView)
            {
                model = (TreeViewModel)this.SettingsTreeView.SelectedItem;

                if (model.Key == TreeViewModel.Items.Languages) // LanguagesEditorWPF view
                {
                    if (this.LanguagesEditorWPF != null)
                        this.LanguagesEditorWPF.Cut();
                    else
                        Trace.WriteLine("SettingsHomePageWPF::Cut() ****LanguagesEditorWPF Not Yet created,can't launch Cut Command");
                }
            }
            else
                Trace.WriteLine("SettingsHomePageWPF::Cut() ****SettingsTreeView Not Yet created,can't launch Cut Command");

        }

        public bool CanPaste()
        {
            bool bEnabled = false;

            if (null != this.SettingsTreeView)
            {
                TreeViewModel model = (TreeViewModel)this.SettingsTreeView.SelectedItem;

                if (null != model && model.Key == TreeViewModel.Items.Languages) // LanguagesEditorWPF view
                {
                    if (this.LanguagesEditorWPF != null)
                        bEnabled = this.LanguagesEditorWPF.CanPaste();
                    else
                        Trace.WriteLine("SettingsHomePageWPF::CanPaste() ****LanguagesEditorWPF Not Yet created,can't launch Copy Command");
                }
            }
            else
                Trace.WriteLine("SettingsHomePageWPF::CanPaste() ****SettingsTreeView Not Yet created,can't launch Copy Command");

            return bEnabled;
        }

        public void Paste()
        {
            if (null != this.SettingsTreeView)
            {
                TreeViewModel model = (TreeViewModel)this.SettingsTreeView.SelectedItem;

                if (model.Key == TreeViewModel.Items.Languages) // LanguagesEditorWPF view
                {
                    if (this.LanguagesEditorWPF != null)
                        this.LanguagesEditorWPF.Paste();
                    else
                        Trace.WriteLine("SettingsHomePageWPF::Paste() ****LanguagesEditorWPF Not Yet created,can't launch Paste Command");
                }
            }
            else
                Trace.WriteLine("SettingsHomePageWPF::Paste() ****SettingsTreeView Not Yet created,can't launch Paste Command");
        }
        #endregion

        /// <summary>
        /// Dispatcher.Invoke runs the update on this control's UI thread, where WPF controls must
        /// be touched, and blocks the publishing thread until the update completes. An Id of 0
        /// disables the download and upload buttons, 1 re-enables them, and any other Id leaves
        /// them as they are.
        /// </summary>
        private void OnDownloadEventHandler(object sender, NameEventArgs args)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (0 == args.Id)
                {
                    this.downloadBtn.IsEnabled = false;
                    this.uploadBtn.IsEnabled = false;
                    return;
                }
                else if (1 == args.Id)
                {
                    this.downloadBtn.IsEnabled = true;
                    this.uploadBtn.IsEnabled = true;
                }
            }), DispatcherPriority.Normal);
        }

        #region DISPOSE
        /// <summary>
        /// Acts only when called with disposing true from Dispose(). It releases the font and the
        /// Windows Forms objects created with this control, then the Communication and Security
        /// editors if they were created.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            if (null != this.font)
                this.font.Dispose();
            if (null != this.tableLayoutPanel2)
                this.tableLayoutPanel2.Dispose();

            if (null != this.m_settingTitlePanel)
                this.m_settingTitlePanel.Dispose();

            if (null != this._pvcSettingGridView)
                this._pvcSettingGridView.Dispose();
            if (null != this._twoButtonPanel)
                this._twoButtonPanel.Dispose();
            if (null != this._controllerGridView)
                this._controllerGridView.Dispose();
            if (null != this._promptMessageLabel)
                this._promptMessageLabel.Dispose();
            if (null != this._controllerLabel)
                this._controllerLabel.Dispose();
            if (null != this._panelCheckEthernetEncap)
                this._panelCheckEthernetEncap.Dispose();
            if (null != this._writeOptiButton)
                this._writeOptiButton.Dispose();
            if (null != this._settingTitleLabel)
                this._settingTitleLabel.Dispose();
            if (null != this._buttonEtherEncaps)
                this._buttonEtherEncaps.Dispose();
            if (null != this.label1)
                this.label1.Dispose();
            if (null != this.m_encapsuCheckBox)
                this.m_encapsuCheckBox.Dispose();
            if (null != this._addControllerButton)
                this._addControllerButton.Dispose();
            if (null != this._deleteControllersButton)
                this._deleteControllersButton.Dispose();
            if (null != this._selectFile)
                this._selectFile.Dispose();
            if (null != this._showPath)
                this._showPath.Dispose();

            if (null != this.CommunicationEditorWPF) // Dispose WPF user control
                this.CommunicationEditorWPF.Dispose();

            if (this.SecurityEditorWPF != null) // Dispose WPF user control
                this.SecurityEditorWPF.Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize tells the runtime that cleanup has already happened, so no
            // finalizer pass is needed for this object.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
