/*
 * Main window that takes MainViewModel as its data context and places that model's controller view
 * in the window. The view model's IconModeChange event switches the window between taskbar mode
 * and notification-area mode. In notification-area mode, minimizing hides the window, clicking the
 * tray icon brings it back, and the tray menu's exit item shuts the application down. Closing
 * saves the configuration and disposes the tray icon. Activating the window brings the wire-table
 * window forward, F1 runs the help command, and the IP combo box shows a different item property
 * while its list is open.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ccw.Simulator.Interface;
using Ccw.Simulator.Resources;
using Ccw.Simulator.ViewModel;
using System.ComponentModel;

namespace Ccw.Simulator
{
    public partial class MainWindow
    {
        /// <summary>
        /// Window_Activated uses this manager. It defaults to the shared WireTableManager.Instance
        /// and can be replaced through the setter.
        /// </summary>
        public IWireTableManager WireTableManagerInstance
        {
            protected get { return wireTableManager; }
            set { wireTableManager = value; }
        }

        private readonly IMainViewModel mainViewModel;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private IWireTableManager wireTableManager = WireTableManager.Instance;
        private bool isInNotifyMode;
        public MainWindow()
        {
            // When no Application exists yet, App.xaml is loaded so that the application object
            // and its resources are present before InitializeComponent needs them.
            if (Application.Current == null)
            {
                Application.LoadComponent(new Uri("/Micro800Sim;component/App.xaml", UriKind.Relative));
            }

            mainViewModel = new MainViewModel();
            this.DataContext = mainViewModel;
            // Both handlers are attached before InitializeComponent, so display-mode and minimize
            // requests from the view model are caught from construction onward.
            mainViewModel.OnMinimizeWindow += MinimizeWindow;
            mainViewModel.IconModeChange += SetDispalyMode;
            InitializeComponent();
            // controllerStackPanel exists only after InitializeComponent, so the controller view
            // has to be added at this point.
            controllerStackPanel.Children.Add(mainViewModel.ControllerView);
            ResizeMode = ResizeMode.NoResize;
        }

        private void SetDispalyMode(object sender, IconModeChangeEventArgs e)
        {
            if (e.IsInTaskbar)
            {
                InitializeTaskbar();
            }
            else
            {
                InitializeNotifyIcon();
            }
        }

        private void MinimizeWindow(object sender, EventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The configuration is saved before base closing runs, and the tray icon is disposed
            // afterwards so it does not stay in the notification area.
            mainViewModel.SaveConfig();
            base.OnClosing(e);
            if (notifyIcon != null)
            {
                notifyIcon.Dispose();
            }
        }

        /// <summary>
        /// Builds a new tray icon with the entry assembly's icon and an exit menu item, and removes
        /// the window from the taskbar. isInNotifyMode then turns on hiding when the window is
        /// minimized.
        /// </summary>
        private void InitializeNotifyIcon()
        {
            var contextMenu = new System.Windows.Forms.ContextMenu();
            var exitMenu = new System.Windows.Forms.MenuItem
            {
                Text = ResourceTexts.MinWindowExit
            };
            IContainer container = new Container();
            ShowInTaskbar = false;
            contextMenu.MenuItems.AddRange(new[] { exitMenu });
            exitMenu.Click += closeApp_Click;
            notifyIcon = new System.Windows.Forms.NotifyIcon(container)
            {
                Icon = System.Drawing.Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location),
                Text = ResourceTexts.MinWindowTooltip,
                Visible = true
            };
            notifyIcon.MouseClick += notifyIcon_MouseClick;
            notifyIcon.ContextMenu = contextMenu;
            isInNotifyMode = true;
        }

        private void InitializeTaskbar()
        {
            // This acts only when coming from notification-area mode: it disposes the tray icon
            // and puts the window back on the taskbar. In any other case the call does nothing.
            if (isInNotifyMode)
            {
                notifyIcon.Dispose();
                isInNotifyMode = false;
                ShowInTaskbar = true;
            }
        }

        private void notifyIcon_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ChangeStatus();
        }

        private void ChangeStatus()
        {
            if (WindowState == WindowState.Minimized)
            {
                // Show is needed because Window_StateChanged hid the window when it was minimized
                // in notification-area mode.
                Show();
                WindowState = WindowState.Normal;
            }
            else
            {
                if (Application.Current.MainWindow != null)
                    Application.Current.MainWindow.Activate();
            }
        }

        private void closeApp_Click(object sender, EventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            // The window is hidden only in notification-area mode, so in taskbar mode a minimized
            // window keeps its taskbar button.
            if (WindowState == WindowState.Minimized && isInNotifyMode)
            {
                Hide();
            }
        }

        private void OnDropDownClosed(object sender, EventArgs e)
        {
            // The closed combo box shows each item's Ip value, while the open list (see
            // OnDropDownOpened) shows its Display value.
            ipComboBox.DisplayMemberPath = "Ip";
        }

        private void OnDropDownOpened(object sender, EventArgs e)
        {
            ipComboBox.DisplayMemberPath = "Display";
        }
        private void ToolBar_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The overflow button displayed when the toolbar too small.
            if (toolBar.Template.FindName("OverflowGrid", toolBar) is FrameworkElement overflowGrid)
            {
                overflowGrid.Visibility = Visibility.Collapsed;
            }

            if (toolBar.Template.FindName("MainPanelBorder", toolBar) is FrameworkElement mainPanelBorder)
            {
                // A zero margin removes the spacing the toolbar template puts around its main
                // panel.
                mainPanelBorder.Margin = new Thickness(0);
            }
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            // This runs on every activation of the main window, not only the first one.
            WireTableManagerInstance.ActivateWireTableWindow();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F1)
            {
                mainViewModel.HelpCommand.Execute(null);
            }
        }
    }       
}
