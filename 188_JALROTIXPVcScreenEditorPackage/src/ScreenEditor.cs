/*
 * Hosts the screen editor surface inside a Visual Studio tool window. It keeps one ScreenDevice
 * child control per opened screen, shows only the current one, and draws corner marks around it in
 * OnPaint. ShowScreen is the central path: opening, reporting, zooming and deletion all go through
 * it or through the child collection it fills. The storeUpdateSnopshot dictionary and the
 * per-screen dirty flags hold pending refresh work until a screen is shown again. Editing commands
 * act on CurrentScreen, so ShowScreen or InitializeScreens must run first. The constructor
 * subscribes to bridge, selection and clipboard-chain notifications, and Delete undoes each of
 * them and releases the pens.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System.Diagnostics;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.Events;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PanelDevices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher;
using JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcReportViewerLibrary;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;

namespace JALROTIX.PVcScreenEditorPackage
{
	/// <summary>
	/// Implements IVsSelectionEvents so the shell can report frame switches; only
	/// OnElementValueChanged acts on them, to apply deferred language-text refreshes.
	/// </summary>
	public class ScreenEditor : System.Windows.Forms.UserControl, Microsoft.VisualStudio.Shell.Interop.IVsSelectionEvents
	{
		#region Constructor

		/// <summary>
		/// InitializeComponent runs first. Reading Handle for SetClipboardViewer then creates the
		/// window handle if it does not exist yet, and the returned handle is kept as the next
		/// viewer in the chain. Every subscription made here has a matching removal in Delete.
		/// </summary>
		public ScreenEditor(IServiceProvider serviceProvider)
		{
			m_serviceProvider = serviceProvider;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Register Clipboard Viewer
			nextClipboardViewer = (IntPtr)NativeMethods.SetClipboardViewer((int)this.Handle);

			IPVcEventPublisher screenManagerEventPublisher = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcEventPublisher;
			if (screenManagerEventPublisher != null)
			{
				/* Subscribe for ScreenNameChanged event notification from ScreenManagerEventPublisher */
				EventHandler<ScreenEventArgs> screenNameChangedHandler = new EventHandler<ScreenEventArgs>(OnScreenNameChanged);
				// Both screen-manager handlers ignore events for any screen other than
				// CurrentScreen, and they only rewrite the window title.
				screenManagerEventPublisher.SubscribePVcScreenManagerEvent<ScreenEventArgs>(PVcScreenManagerEventType.ScreenNameChanged, screenNameChangedHandler);

				/* Subscribe for ScreenNumberChanged event notification from ScreenManagerEventPublisher */
				EventHandler<ScreenEventArgs> screenNumberChangedHandler = new EventHandler<ScreenEventArgs>(OnScreenNumberChanged);
				screenManagerEventPublisher.SubscribePVcScreenManagerEvent<ScreenEventArgs>(PVcScreenManagerEventType.ScreenNumberChanged, screenNumberChangedHandler);
			}

			// Subscribe selection events
			IVsMonitorSelection monitorSelection = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(Microsoft.VisualStudio.Shell.Interop.SVsShellMonitorSelection)) as IVsMonitorSelection;
			if (monitorSelection != null)
			{
				// The cookie returned here is the only key UnadviseSelectionEvents accepts in
				// Delete, so it is kept in a field.
				monitorSelection.AdviseSelectionEvents(this, out m_SelectionEventsCookie);
			}

			// Subscribe for AppLanguage events
			IPVcEventPublisher localeManagerEventPublisher = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcEventPublisher;
			if (localeManagerEventPublisher != null)
			{
				// AppLanguageTextChanged only raises a flag, and the refresh waits until an editor
				// frame is activated (see OnElementValueChanged). AppLanguageChanged refreshes at
				// once.
				EventHandler<EventArgs> appLanguageTextChangedHandler = new EventHandler<EventArgs>(OnAppLanguageTextChanged);
				localeManagerEventPublisher.SubscribePVcLocaleManagerEvent<EventArgs>(JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher.PVcLocaleManagerEventType.AppLanguageTextChanged, appLanguageTextChangedHandler);

				EventHandler<EventArgs> appLanguageChangedHandler = new EventHandler<EventArgs>(OnAppLanguageChanged);
				localeManagerEventPublisher.SubscribePVcLocaleManagerEvent<EventArgs>(JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher.PVcLocaleManagerEventType.AppLanguageChanged, appLanguageChangedHandler);
			}

			IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
			if (prjOrgService != null)
			{
				ApplicationInfo appInfo;
				prjOrgService.GetCurrentApplicationInfo(out appInfo);
				// Without the project service the zoom level keeps its field default of 1.
				m_CurrentZoomLevel = appInfo.PlatformInfo.InitialZoom;
			}

			// Initialize Screen and PanelDevice highlighting Color and Pen
			m_BorderPen = new Pen(Color.Crimson, 4f);
			// Each editor instance owns its pens, and Delete() disposes them.
			m_BorderPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			// Screens 1001 and 1002 are framed with this gray pen instead of the crimson one; see
			// OnPaint.
			m_BorderPenBanner = new Pen(Color.Gray, 4f);
			m_BorderPenBanner.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
		}

		#endregion

		#region Definitions

		// The screen which this screen editor will open as an information source.
		private ScreenDevice m_CurrentScreen;

		/// <summary>
		/// Used to construct every ScreenDevice and to look up the window frame for the tab
		/// caption.
		/// </summary>
		private IServiceProvider m_serviceProvider;

		// Zoom level of the screens.
		// This property can be retrieved/set by ScreenEditor::CurrentZoomLevel.
		private int m_CurrentZoomLevel = 1; // default is 1
		// This one is used to store zoomfactor information of all specific screens.
		// When the screen will be shown at the next time,
		// the screen control compare the zoomfactor of it's own with this Dictionary element.
		// If there is a change of zoomfactor, set the m_UpdateSnapshots true.
		// So, the specific screen can modify it's snapshot information
		// with latest zoomfactor.
		private Dictionary<int, float> storeUpdateSnopshot = new Dictionary<int, float>();

		// Whether we draw grid on the control's background.
		private bool m_bDrawGrid;

		/// <summary>
		/// Set by OnAppLanguageTextChanged and cleared by OnElementValueChanged after it runs
		/// InvalidateScreen, so several text changes between activations cause a single refresh.
		/// </summary>
		private bool m_AppLanguageTextChanged;

		// The pen object with which we'll perform drawing
		private Pen m_BorderPen;
		private Pen m_BorderPenBanner;

		private uint m_SelectionEventsCookie;

		#endregion

		#region Properties

		// Ratio of current zoom level.
		public float ZoomFactor
		{
			get
			{
				// The factor is looked up from the current application's platform info for
				// m_CurrentZoomLevel on every read, so it follows level changes immediately.
				// Without the project service it is 1, meaning no scaling.
				IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
				if (prjOrgService == null)
					return 1f;

				ApplicationInfo appInfo;
				prjOrgService.GetCurrentApplicationInfo(out appInfo);

				return appInfo.PlatformInfo.GetZoomFactor(this.m_CurrentZoomLevel);
			}

		}

		// gets or sets the zoom level of the underlying screen control
		public int CurrentZoomLevel
		{
			get { return m_CurrentZoomLevel; }
			// Neither this setter nor ZoomIn or ZoomOut checks the range; CanZoomIn and CanZoomOut
			// are what keep the level within 0 to 3.
			set { m_CurrentZoomLevel = value; }
		}

		// gets whether to draw grid in the screen control
		public bool IsGridVisible
		{
			get { return m_bDrawGrid; }
		}

		// gets the currently opened screen information as metaobject type
		public ScreenDevice CurrentScreen
		{
			get { return m_CurrentScreen; }
		}

		#endregion

		#region Helper Methods

		/// <summary>
		/// Returns false when the screen manager is unavailable or reports no startup screen;
		/// otherwise the result is ShowScreen's.
		/// </summary>
		public bool InitializeScreens()
		{
			/* Load default screen by getting the startup screen from screen manager. */
			int startUpScreenNum = 0;
			IPVcScreenManager screenManager = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
			if (screenManager == null)
				return false;

			/* Get start up screen number. */
			bool bSuccess = false;
			bSuccess = screenManager.GetStartupScreen(out startUpScreenNum);
			if (!bSuccess)
				return false;

			bSuccess = ShowScreen(startUpScreenNum);

			return bSuccess;
		}

		/// <summary>
		/// Shows every project screen in turn so that each gets a ScreenDevice child, then returns
		/// to the screen that was current. It stops at the first ShowScreen failure, but the final
		/// switch back overwrites bSuccess. Example: screens 1, 2 and 3 with 2 active give
		/// ShowScreen(1), ShowScreen(2), ShowScreen(3), then ShowScreen(2) again.
		/// </summary>
		public bool OpenAllScreens()
		{
			IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
			if (prjOrgService == null)
				return false;

			List<ScreenInfo> screenInfoList;
			bool bSuccess = prjOrgService.GetScreenInfoList(out screenInfoList);
			if (!bSuccess)
				return false;

			// -1 means no screen was current, in which case the last listed screen stays shown.
			int activeScreen = -1;
			if (this.CurrentScreen != null)
			{
				activeScreen = this.CurrentScreen.m_ScreenMetaObject.ScreenNum;
			}

			foreach (ScreenInfo screenInfo in screenInfoList)
			{
				bSuccess = ShowScreen(screenInfo.ScreenNum);
				if (!bSuccess)
					break;
			}

			if (activeScreen != -1)
			{
				bSuccess = ShowScreen(activeScreen);
			}

			return bSuccess;
		}

		/// <summary>
		/// Tears down in reverse of the constructor. It removes the four bridge subscriptions and
		/// the selection advise, deletes every ScreenDevice child, clears the collection, disposes
		/// both pens and leaves the clipboard viewer chain. Always returns true.
		/// </summary>
		public bool Delete()
		{
			/* Unsubscribe for ScreenNameChanged event notification from ScreenManagerEventPublisher */
			IPVcEventPublisher screenManagerEventPublisher = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcEventPublisher;
			if (screenManagerEventPublisher != null)
			{
				// A new delegate is built for the removal. .NET delegates over the same instance
				// and method compare equal, so this matches the one created in the constructor for
				// a publisher that removes by equality.
				EventHandler<ScreenEventArgs> screenNameChangedHandler = new EventHandler<ScreenEventArgs>(OnScreenNameChanged);
				screenManagerEventPublisher.UnsubscribePVcScreenManagerEvent<ScreenEventArgs>(PVcScreenManagerEventType.ScreenNameChanged, screenNameChangedHandler);
			}

			if (screenManagerEventPublisher != null)
			{
				/* Unsubscribe for ScreenNumberChanged event notification from ScreenManagerEventPublisher */
				EventHandler<ScreenEventArgs> screenNumberChangedHandler = new EventHandler<ScreenEventArgs>(OnScreenNumberChanged);
				screenManagerEventPublisher.UnsubscribePVcScreenManagerEvent<ScreenEventArgs>(PVcScreenManagerEventType.ScreenNumberChanged, screenNumberChangedHandler);
			}

			// Unsubscribe selection events
			IVsMonitorSelection monitorSelection = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(Microsoft.VisualStudio.Shell.Interop.SVsShellMonitorSelection)) as IVsMonitorSelection;
			if (monitorSelection != null)
			{
				monitorSelection.UnadviseSelectionEvents(m_SelectionEventsCookie);
			}

			// Unsubscribe for AppLanguage events
			IPVcEventPublisher localeManagerEventPublisher = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcEventPublisher;
			if (localeManagerEventPublisher != null)
			{
				EventHandler<EventArgs> appLanguageTextChangedHandler = new EventHandler<EventArgs>(OnAppLanguageTextChanged);
				localeManagerEventPublisher.UnsubscribePVcLocaleManagerEvent<EventArgs>(JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher.PVcLocaleManagerEventType.AppLanguageTextChanged, appLanguageTextChangedHandler);

				EventHandler<EventArgs> appLanguageChangedHandler = new EventHandler<EventArgs>(OnAppLanguageChanged);
				localeManagerEventPublisher.UnsubscribePVcLocaleManagerEvent<EventArgs>(JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher.PVcLocaleManagerEventType.AppLanguageChanged, appLanguageChangedHandler);
			}

			// 1. Let every ScreenDevice object released allocated resources.
			foreach (Control ctrl in this.Controls)
			{
				// Each ScreenDevice releases its own panel devices and metaobjects before the
				// collection is cleared.
				if (ctrl is ScreenDevice)
				{
					((ScreenDevice)ctrl).Delete();
				}
			}

			// 2. Remove ScreenDevices from child control list.
			this.Controls.Clear();

			// 3. Release own allocated resources.
			m_BorderPen.Dispose();
			// ChangeClipboardChain splices this window out by handing its successor to the chain,
			// so later viewers keep receiving notifications.
			m_BorderPenBanner.Dispose();

			// 4. Leave the clipboard viewer chain.
			NativeMethods.ChangeClipboardChain(this.Handle, nextClipboardViewer);

			// Everything is successfully done.
			return true;
		}

		/// <summary>
		/// For each selected panel device it records the id, the device type resolved from the
		/// metaobject's design-time type, the absolute position and size, and the z-order index.
		/// The panel device manager then processes the list, which is stored in DeviceClipboard, on
		/// the system clipboard, and as a blob on the current screen. Exceptions are swallowed and
		/// the method returns whatever bSuccess held; any false result resets DeviceClipboard.
		/// CurrentScreen must be set.
		/// </summary>
		public bool DoCopy()
		{
			bool bSuccess = false;
			try
			{
				/* Build DevicClipboardData list for making metaobject list that going to be copied. */
				List<DeviceClipboardData> devClipboardDataList = new List<DeviceClipboardData>();
				foreach (PanelDevice pd in this.CurrentScreen.SelectedPanelDeviceList)
				{
					DeviceClipboardData data = new DeviceClipboardData();

					Device device = new Device();
					device.Id = pd.MetaObject.Id;
					Type pdType = pd.MetaObject.GetType();
					device.DeviceType = DeviceManager.FindPanelDeviceInfoByDesignTimeType(pdType).DeviceType;
					data.copiedDevice = device;
					data.copiedDevicePos = new Point(pd.MetaObject.AbsX, pd.MetaObject.AbsY);
					// GetChildIndex gives the device's z-order within the screen, where index 0 is
					// topmost in WinForms.
					data.copiedDeviceZIndex = this.CurrentScreen.Controls.GetChildIndex(pd);
					data.copiedDeviceWidth = pd.AbsWidth;
					data.copiedDeviceHeight = pd.AbsHeight;

					devClipboardDataList.Add(data);
				}

				/* Transmit metaobjects to device manager. */
				IPVcPanelDevices panelDevicesManager = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
				if (panelDevicesManager != null)
				{
					// The list is passed by ref, so the manager may replace or extend the entries
					// that are then put on the clipboard.
					bSuccess = panelDevicesManager.CopyPanelDevices(CurrentScreen.m_ScreenMetaObject.Id, ref devClipboardDataList);

					if (bSuccess)
					{
						DeviceClipboard.Copy(devClipboardDataList);
						// Place the data on the system clipboard so that it can be
						// shared between applications.
						CopyToClipboard(devClipboardDataList);
						// The blob records what this screen copied. ValidatePaste later compares
						// pasted data against it, and OnClipboardDataChanged clears it whenever
						// new screen-format data reaches the clipboard.
						CurrentScreen.CreateClipboardBlob();
					}
				}

			}
			catch (Exception e)
			{
			}

			if (!bSuccess)
			{
				// Something goes wrong
				DeviceClipboard.Reset();
			}

			return bSuccess;
		}

		/// <summary>
		/// Stores the list under the editor's private clipboard format without auto-conversion. The
		/// true argument to SetDataObject keeps the data on the clipboard after the process exits.
		/// </summary>
		private void CopyToClipboard(List<DeviceClipboardData> deviceClipboardDataList)
		{
			System.Windows.Forms.IDataObject ido = new System.Windows.Forms.DataObject();
			ido.SetData(PVcClipBoardFormats.PVC_CBF_SCREEN_FORMAT, false, deviceClipboardDataList);

			// Okay, now commit the data
			Clipboard.SetDataObject(ido, true);
		}

		/// <summary>
		/// Leaves the list null when the clipboard holds nothing in the screen format or when the
		/// stored object is not a List of DeviceClipboardData.
		/// </summary>
		private void GetFromClipboard(out List<DeviceClipboardData> deviceClipboardDataList)
		{
			deviceClipboardDataList = null;

			IDataObject data = Clipboard.GetDataObject();
			if (data.GetDataPresent(PVcClipBoardFormats.PVC_CBF_SCREEN_FORMAT))
			{
				deviceClipboardDataList = data.GetData(PVcClipBoardFormats.PVC_CBF_SCREEN_FORMAT) as List<DeviceClipboardData>;
			}
		}

		/// <summary>
		/// Runs on each WM_DRAWCLIPBOARD. When the new clipboard content is in the screen format,
		/// every screen's blob list is emptied, so ValidatePaste accepts the next paste without
		/// comparing ids.
		/// </summary>
		private void OnClipboardDataChanged()
		{
			IDataObject data = Clipboard.GetDataObject();
			if (data.GetDataPresent(PVcClipBoardFormats.PVC_CBF_SCREEN_FORMAT))
			{
				foreach (Control ctrl in this.Controls)
				{
					if (ctrl is ScreenDevice)
					{
						((ScreenDevice)ctrl).ClipboardBlobList.Clear();
					}
				}
			}
		}

		/// <summary>
		/// Reads the screen-format list from the system clipboard and lets the panel device manager
		/// prepare it for the current screen. It then checks the list with ValidatePaste and hands
		/// it to CurrentScreen.PastePanelDevices; bPasteFromContextMenu is passed through
		/// unchanged. Returns false for a missing or empty list, a missing manager, any failing
		/// step or a swallowed exception, and every false result resets DeviceClipboard.
		/// </summary>
		public bool DoPaste(bool bPasteFromContextMenu)
		{
			bool bSuccess = false;

			try
			{
				List<DeviceClipboardData> devClipboardDataList;
				GetFromClipboard(out devClipboardDataList);
				if (devClipboardDataList == null)
				{
					return bSuccess;
				}

				if (devClipboardDataList.Count == 0)
				{
					return bSuccess;
				}

				/* Transmit metaobjects to device manager. */
				IPVcPanelDevices panelDevicesManager = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
				if (panelDevicesManager != null)
				{
					bSuccess = panelDevicesManager.PastePanelDevices(CurrentScreen.m_ScreenMetaObject.Id, ref devClipboardDataList);
					if (bSuccess)
					{
						bSuccess = ValidatePaste(devClipboardDataList);
						if (bSuccess)
						{
							// paste SelectedPanelDevicesList to screen device control
							CurrentScreen.PastePanelDevices(devClipboardDataList, bPasteFromContextMenu);
						}
					}
				}
			}
			catch (Exception e)
			{
			}

			if (!bSuccess)
			{
				// Something goes wrong
				DeviceClipboard.Reset();
			}

			return bSuccess;
		}

		public void DoSelectAll()
		{
			CurrentScreen.SelectAllPanelDevices();
		}

		/// <summary>
		/// Accepts the list when the current screen has no blob. Otherwise the blob must have
		/// exactly as many entries as the list, and each copied device id must occur exactly once
		/// among them. Example: list ids {4, 7} with blob ids {4, 7} gives true, while blob ids {4,
		/// 4} gives false because id 4 matches twice.
		/// </summary>
		public bool ValidatePaste(List<DeviceClipboardData> deviceClipboardDataList)
		{
			bool bSuccess = true;
			// if when last ctrl+c there is no devices selected.
			if (CurrentScreen.ClipboardBlobList.Count == 0)
				return true;

			// if number of copied devices is not the same
			if (deviceClipboardDataList.Count != CurrentScreen.ClipboardBlobList.Count)
				bSuccess = false;

			// if copied devices not exist in blob list
			if (bSuccess)
			{
				foreach (DeviceClipboardData data in deviceClipboardDataList)
				{
					// A deferred LINQ query; Count() enumerates the whole blob list once for each
					// pasted entry.
					var blob = from element in CurrentScreen.ClipboardBlobList
							   where element.m_clipboardDevice.Id == data.copiedDevice.Id
							   select element;

					if (blob.Count() != 1)
					{
						bSuccess = false;
						break;
					}
				}
			}

			return bSuccess;
		}

		/// <summary>
		/// Cut is a copy followed by deletion, and nothing is deleted unless DoCopy succeeded.
		/// </summary>
		public void DoCut()
		{
			// First, copy selection to clipboard
			bool bSuccess = DoCopy();
			/* Stop when copy was failed. */
			if (!bSuccess)
			{
				return;
			}

			// Now, delete every selected panel devices in the control
			CurrentScreen.DeleteSelectedPanelDevices(true);
			//Because this is different "cut" , clear the clipboard blob list and clipboard info
			CurrentScreen.ClipboardBlobList.Clear();
		}

		/// <summary>
		/// Same deletion call DoCut makes after copying, but here the screen's blob list is left as
		/// it was.
		/// </summary>
		public void DoDelete()
		{
			// Delete every selected panel devices in the control
			CurrentScreen.DeleteSelectedPanelDevices(true);
		}

		/// <summary>
		/// Undoes one step on the current screen; CanUndo reports whether its undo stack is
		/// non-empty.
		/// </summary>
		public void DoUndo()
		{
			CurrentScreen.Undo(1);
		}

		/// <summary>
		/// Copy, cut and delete are all enabled exactly when the current screen has at least one
		/// selected panel device.
		/// </summary>
		public bool CanCopy()
		{
			if (GetSelectedPanelDeviceCount() <= 0)
				return false;

			return true;
		}

		/// <summary>
		/// Only the presence of the private screen format is checked. ValidatePaste and the panel
		/// device manager decide later whether the data can actually be pasted.
		/// </summary>
		public bool CanPaste()
		{
			IDataObject data = Clipboard.GetDataObject();
			if (data.GetDataPresent(PVcClipBoardFormats.PVC_CBF_SCREEN_FORMAT))
				return true;

			return false;
		}

		public bool CanCut()
		{
			return CanCopy();
		}

		/// <summary>
		/// Takes part in the Win32 clipboard viewer chain joined in the constructor.
		/// WM_DRAWCLIPBOARD signals changed content; it is handled here and then forwarded to the
		/// next viewer. WM_CHANGECBCHAIN carries in wParam the window leaving the chain and in
		/// lParam its successor. Neither message is passed to the base WndProc.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			const int WM_DRAWCLIPBOARD = 0x0308;
			const int WM_CHANGECBCHAIN = 0x030D; 
			switch (m.Msg)
			{
				case WM_DRAWCLIPBOARD:
					OnClipboardDataChanged();
					// send the message to the next clipboard viewer
					NativeMethods.SendMessage(nextClipboardViewer, m.Msg, m.WParam, m.LParam);
					break;

				case WM_CHANGECBCHAIN:
					// If the window leaving is this editor's direct successor, the editor links to
					// that window's successor instead; otherwise the notice travels on down the
					// chain.
					if (m.WParam == nextClipboardViewer)
					{
						// clipboard viewer chain changed, need to fix it
						nextClipboardViewer = m.LParam;
					}
					else
					{
						// pass the message on to the next viewer
						NativeMethods.SendMessage(nextClipboardViewer, m.Msg, m.WParam, m.LParam);
					}
					break;

				default:
					base.WndProc(ref m);
					break;

			}
		}

		/// <summary>
		/// Redoes one step; CanRedo checks the screen's redo stack.
		/// </summary>
		public void DoRedo()
		{
			CurrentScreen.Redo(1);
		}

		public bool CanDelete()
		{
			return CanCopy();
		}

		public bool CanUndo()
		{
			if (this.CurrentScreen.m_UndoCommands.Count <= 0)
				return false;

			return true;
		}

		public bool CanRedo()
		{
			if (this.CurrentScreen.m_RedoCommands.Count <= 0)
				return false;

			return true;
		}

		/// <summary>
		/// Raises the level by one, then redraws and re-snapshots the current screen at once. It
		/// records the screen's new factor under its metaobject id, so ShowScreen does not redo
		/// those snapshots. Other screens keep their stored value, which ShowScreen compares with
		/// their ZoomFactor when they are next shown. For screens 1001 and 1002 the banner frame is
		/// refreshed too.
		/// </summary>
		public void ZoomIn()
		{
			this.CurrentZoomLevel++;
			CurrentScreen.Refresh();
			CurrentScreen.UpdateSnapshots();
			storeUpdateSnopshot[CurrentScreen.m_ScreenMetaObject.Id] = CurrentScreen.ZoomFactor;
			if (CurrentScreen.m_ScreenMetaObject.ScreenNum == 1001 || CurrentScreen.m_ScreenMetaObject.ScreenNum == 1002)
				FindBannerFrame().Refresh();
			// Repaints the editor so OnPaint redraws the corner marks around the screen's current
			// bounds.
			this.Invalidate();
		}

		/// <summary>
		/// Mirror of ZoomIn with the level lowered by one.
		/// </summary>
		public void ZoomOut()
		{
			this.CurrentZoomLevel--;
			CurrentScreen.Refresh();
			CurrentScreen.UpdateSnapshots();
			storeUpdateSnopshot[CurrentScreen.m_ScreenMetaObject.Id] = CurrentScreen.ZoomFactor;

			if (CurrentScreen.m_ScreenMetaObject.ScreenNum == 1001 || CurrentScreen.m_ScreenMetaObject.ScreenNum == 1002)
				FindBannerFrame().Refresh();

			this.Invalidate();
		}

		public bool CanZoomIn()
		{
			// Levels stop at 3 going up and at 0 going down. Example: starting at 1, two ZoomIn
			// calls reach 3 and CanZoomIn turns false.
			if (this.CurrentZoomLevel >= 3)
				return false;

			return true;
		}

		public bool CanZoomOut()
		{
			if (this.CurrentZoomLevel <= 0)
				return false;

			return true;
		}

		/// <summary>
		/// Flips the flag exposed through IsGridVisible and repaints only the current screen.
		/// </summary>
		public void ToggleGrid()
		{
			m_bDrawGrid = !m_bDrawGrid;
			CurrentScreen.Invalidate();
		}

		#endregion

		#region EventHandlers

		///<summary>
		///A call back method when PVcScreenManager event fired.
		///</summary>
		private void OnScreenNameChanged(object sender, ScreenEventArgs args)
		{
			// Events for screens other than the current one are ignored. The title has the form
			// number, dash, name: 5 and "Main" give "5 - Main".
			if (args.Id != CurrentScreen.m_ScreenMetaObject.Id)
				return;

			string strTitle = args.Number.ToString() + " - " + args.Name;
			UpdateWindowTitle(strTitle);
		}

		///<summary>
		///A call back method when PVcScreenManager event fired.
		///</summary>
		private void OnScreenNumberChanged(object sender, ScreenEventArgs args)
		{
			// Same handling as OnScreenNameChanged, since both events carry the number and the
			// name together.
			if (args.Id != CurrentScreen.m_ScreenMetaObject.Id)
				return;

			string strTitle = args.Number.ToString() + " - " + args.Name;
			UpdateWindowTitle(strTitle);
		}

		private void OnAppLanguageTextChanged(object sender, EventArgs args)
		{
			m_AppLanguageTextChanged = true;
		}

		private void OnAppLanguageChanged(object sender, EventArgs args)
		{
			// A full language switch refreshes all screens at once, unlike the deferred
			// text-change path.
			InvalidateScreen();
		}

		#endregion

		#region OnPaint

		/// <summary>
		/// Draws L-shaped corner marks 20 pixels long in a 4-pixel pen around the current screen,
		/// or around the banner frame when screen 1001 or 1002 is shown. Horizontal strokes start 2
		/// pixels (half the pen width) beyond the vertical stroke, so each corner is closed.
		/// Example: bounds (10, 10, 100, 50) give right 110 and bottom 60, and the top-left mark is
		/// (10,10)-(10,30) plus (8,10)-(30,10).
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			//Determine whether the current screen is a Normal screen, Banner screen, or Diagnostic Screen
			if (this.CurrentScreen == null)
				return;
			ScreenDevice screenDevice = null;
			Pen borderPen;
			if (this.CurrentScreen.m_ScreenMetaObject.ScreenNum == 1001 || this.CurrentScreen.m_ScreenMetaObject.ScreenNum == 1002)
			{
				borderPen = m_BorderPenBanner;
				screenDevice = FindBannerFrame();
			}
			else
			{
				borderPen = m_BorderPen;
				screenDevice = this.CurrentScreen;
			}
			// Banner screens get no frame drawn until CreateBannerFrame has added the banner
			// frame.
			if (screenDevice == null)
				return;

			//Show the red or gray selection marker around the current screen or banner frame -- for Alarm Banners, select the banner frame instead of the banner contents
			int left = screenDevice.Bounds.X;
			int top = screenDevice.Bounds.Y;
			int right = left + screenDevice.Bounds.Width;
			int bottom = top + screenDevice.Bounds.Height;
			Point p1 = new Point();
			Point p2 = new Point();
			p1.X = left;
			p1.Y = top;
			p2.X = left;
			p2.Y = top + 20;
			e.Graphics.DrawLine(borderPen, p1, p2);
			p1.X = left - 2;
			p1.Y = top;
			p2.X = left + 20;
			p2.Y = top;
			e.Graphics.DrawLine(borderPen, p1, p2);
			p1.X = right;
			p1.Y = top;
			p2.X = right - 20;
			p2.Y = top;
			e.Graphics.DrawLine(borderPen, p1, p2);
			p1.X = right;
			p1.Y = top - 2;
			p2.X = right;
			p2.Y = top + 20;
			e.Graphics.DrawLine(borderPen, p1, p2);
			p1.X = right;
			p1.Y = bottom;
			p2.X = right;
			p2.Y = bottom - 20;
			e.Graphics.DrawLine(borderPen, p1, p2);
			p1.X = right + 2;
			p1.Y = bottom;
			p2.X = right - 20;
			p2.Y = bottom;
			e.Graphics.DrawLine(borderPen, p1, p2);
			p1.X = left;
			p1.Y = bottom;
			p2.X = left;
			p2.Y = bottom - 20;
			e.Graphics.DrawLine(borderPen, p1, p2);
			p1.X = left - 2;
			p1.Y = bottom;
			p2.X = left + 20;
			p2.Y = bottom;
			e.Graphics.DrawLine(borderPen, p1, p2);

		}

		#endregion

		#region Interfaces

		/// <summary>
		/// Makes screen number showScreenNum current. It informs the screen manager, resolves the
		/// number to a metaobject id and deselects the old screen. It then reuses the matching
		/// ScreenDevice child or creates one (DiagnosticsDevice for 1001, AlarmBannerDevice for
		/// 1002, ScreenDevice otherwise) and hides every other ScreenDevice. Finally it applies
		/// pending metaobject and snapshot refreshes, focuses the screen and updates the tab
		/// caption. Exceptions are traced and swallowed, and the return value is the last stored
		/// success flag.
		/// </summary>
		public bool ShowScreen(int showScreenNum)
		{
			/* Check out global services. */
			
			bool bSucceed = false;
			bool bScreenExist = false;
			string strScreenName = string.Empty;
			int screenId = 0;

			ScreenDevice currentScreenDevice = null;
			ScreenDevice bannerScreenDevice = null;

			this.SuspendLayout();

			try
			{
				IPVcScreenManager screenManager = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
				if (screenManager == null)
				{
					return false;
				}

				// Set current screen number.
				bSucceed = screenManager.SetCurrentScreenNumber(showScreenNum);
				if (!bSucceed)
				{
					return false;
				}

				// Get screen control from child control collection whose screen number is the same as the new one's.
				List<Device> screenList;
				bSucceed = screenManager.GetScreens(out screenList);
				if (!bSucceed)
				{
					return false;
				}

				// GetScreen maps each listed id to its number. If none matches, screenId stays 0
				// and the child lookup below searches for id 0.
				foreach(Device screen in screenList)
				{
					string strScreenLocale = string.Empty;
					int screenNum = 0;
					screenManager.GetScreen(screen.Id, out strScreenLocale, out screenNum);
					if(showScreenNum == screenNum)
					{
						screenId = screen.Id;
						strScreenName = strScreenLocale;
						break;
					}
				}

				// The outgoing screen's selection is cleared before switching, even when the same
				// screen is shown again.
				if (m_CurrentScreen != null)
				{
					m_CurrentScreen.DeselectAllPanelDevices();
				}

				/* Check whether there is already ScreenDevice object in child control collection. */
				foreach (Control ctrl in this.Controls)
				{

					// The banner frame (number 1000) is a ScreenDevice too, so this loop hides it;
					// it is made visible again below only for screens 1001 and 1002.
					if (ctrl is ScreenDevice)
					{
						ScreenDevice screenDevice = (ScreenDevice)ctrl;
						if (screenDevice.m_ScreenMetaObject.Id == screenId)
						{
							currentScreenDevice = screenDevice;
							bScreenExist = true;
							// Update the snapshot, if zoomfactor issue
							if (storeUpdateSnopshot != null && storeUpdateSnopshot.ContainsKey(screenId))
							{
								if (currentScreenDevice.ZoomFactor != storeUpdateSnopshot[screenId])
								{
									currentScreenDevice.m_UpdateSnapshots = true;
									storeUpdateSnopshot[screenId] = currentScreenDevice.ZoomFactor;
								}
							}
						}
						else
						{
							// If a ScreenDevice instance is not current screen, hide it.
							screenDevice.Visible = false;
						}
					}

				}

				/* Make new screen object from scratch in case there is no screen control for the screen. */
				if (!bScreenExist)
				{
					// These numbers select the special device types that OnPaint, GetScreenDevices
					// and the banner logic also test for.
					if (showScreenNum == 1001)
					{
						// If screen is user screens( BannerScreen or DiagnosticsScreen), create screen with correct metaObjects.
						currentScreenDevice = new DiagnosticsDevice(m_serviceProvider, this);
					}
					else if (showScreenNum == 1002)
					{
						currentScreenDevice = new AlarmBannerDevice(m_serviceProvider, this);
					}
					else
					{
						// Only plain screens get a zoom entry at creation; Dictionary.Add throws
						// if the id is already a key.
						currentScreenDevice = new ScreenDevice(m_serviceProvider, this);

						// Keep the screen device zoom factor in Global Structure.
						// This information will be used in case of Zoom in/out
						storeUpdateSnopshot.Add(screenId, currentScreenDevice.ZoomFactor);
					}

					/* Create the ScreenDevice */
					if (!currentScreenDevice.Create(screenId))
					{
						// On a creation failure the user is told and false is returned, and the
						// new control is never added to Controls.
						MessageBox.Show(PVcPanelDeviceLibStrRes.FailedCreateScreenMessage, PVcPanelDeviceLibStrRes.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return false;
					}

					/* Add to child control list */
					this.Controls.Add(currentScreenDevice);

				}

				// From here on CurrentScreen and all editing commands refer to the new screen.
				m_CurrentScreen = currentScreenDevice;

				// InvalidateScreenMetaObjects sets MetaObjectDirty on every screen, but refreshes
				// only the current one. The others are refreshed here, when they are next shown.
				if (currentScreenDevice.MetaObjectDirty)
				{
					currentScreenDevice.RefreshScreenMetaObject();
				}

				// m_UpdateSnapshots is set by InvalidatePanelDeviceSnapshots or by the zoom
				// comparison above.
				if(m_CurrentScreen.m_UpdateSnapshots)
				{
					m_CurrentScreen.UpdateSnapshots();
				}

				currentScreenDevice.Visible = true;
				currentScreenDevice.Refresh();

				//If we opened a user's screen update the information about the Banner -- otherwise show or create an empty banner frame
				if (showScreenNum == 1001 || showScreenNum == 1002)
				{
					// The frame is created once and reused after that. BringToFront then places
					// the screen above the frame, which CreateBannerFrame sizes to the whole
					// monitor.
					bannerScreenDevice = FindBannerFrame();
					if (bannerScreenDevice == null)
						CreateBannerFrame(out bannerScreenDevice);

					bannerScreenDevice.Visible = true;
					bannerScreenDevice.Refresh();

					currentScreenDevice.BringToFront();
				}

				/* Provide input focus to created ScreenDevice. */
				currentScreenDevice.Focus();
				currentScreenDevice.TrackSelection();

				// The caption uses the metaobject DisplayName, whereas the change handlers build
				// the number-dash-name text themselves.
				UpdateWindowTitle(currentScreenDevice.m_ScreenMetaObject.DisplayName);

				this.Invalidate();
			}
			catch (Exception e)
			{
				Trace.WriteLine("ShowScreen Method: " + e.Message);
				Trace.WriteLine(e.StackTrace);
			}

			this.ResumeLayout();

			return bSucceed;
		}

		/// <summary>
		/// Renames a screen. If a ScreenDevice for the number is open, only its metaobject Name is
		/// set, without the screen manager or the undo stack, and the method returns true.
		/// Otherwise the name goes to the manager's property; names over 50 characters are cut to
		/// their first 50 after a warning. On success an undo entry with the new and old names is
		/// pushed onto the current screen.
		/// </summary>
		public bool SetScreenName(int screenNum, string screenName)
		{
			bool bSuccess = true;
			bool bScreenExist = false;

			/* Check whether there is already ScreenDevice object in child control collection. */
			foreach (Control ctrl in this.Controls)
			{
				// ShowScreen stores AlarmBannerDevice and DiagnosticsDevice in ScreenDevice
				// variables, so they derive from ScreenDevice and the cast holds for every branch
				// of this test.
				if (ctrl is ScreenDevice || ctrl is AlarmBannerDevice || ctrl is DiagnosticsDevice)
				{
					ScreenDevice screenDevice = (ScreenDevice)ctrl;

					if (screenDevice.m_ScreenMetaObject.ScreenNum == screenNum)
					{
						screenDevice.m_ScreenMetaObject.Name = screenName;
						bScreenExist = true;
						break;
					}
				}
			}

			if (!bScreenExist)
			{
				IPVcScreenManager screenManager = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
				if (screenManager != null)
				{
					int screenId = 0;
					string strScreenName = string.Empty;
					// strScreenName receives the current name, which the undo entry keeps as the
					// old value.
					screenManager.GetScreenByNumber(screenNum, out screenId, out strScreenName);

					if (screenName.Length > 50)
					{
						string message = string.Format(PVcPanelDeviceLibStrRes.TextLengthExceedAndTruncate, PVcPanelDeviceLibStrRes.Name, 50);
						screenName = screenName.Substring(0, 50);
						
						MessageBox.Show(message, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);	
					}

					bSuccess = screenManager.SetScreenProperty(screenId, "Name", (object)screenName, typeof(ScreenMetaObject));
					if (bSuccess)
						CurrentScreen.InsertScreenPropertyChangedCommandToUndoStack("Name", screenName, strScreenName, CurrentScreen);
				}
			}

			return bSuccess;
		}

		/// <summary>
		/// Builds the dark blue frame shown behind banner screens. It is a plain ScreenDevice with
		/// screen number 1000, which is how FindBannerFrame recognizes it, and Create is never
		/// called on it. Its size is the monitor resolution plus 2 pixels in each direction;
		/// without the project service the resolution stays 0 and the frame is 2 by 2 pixels.
		/// </summary>
		private void CreateBannerFrame(out ScreenDevice bannerFrameDevice)
		{
			//Create the MetaObject to represent the outer frame
			bannerFrameDevice = new ScreenDevice(m_serviceProvider, this);
			bannerFrameDevice.m_ScreenMetaObject = new ScreenMetaObject(bannerFrameDevice);
			if (bannerFrameDevice.m_ScreenMetaObject != null)
			{
				//Determine the resolution of the current project
				ApplicationInfo appInformation;
				Size screenSize = new Size();

				IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
				if (prjOrgService != null)
				{
					prjOrgService.GetCurrentApplicationInfo(out appInformation);
					screenSize.Width = appInformation.MonitorWidth;
					screenSize.Height = appInformation.MonitorHeight;
					bannerFrameDevice.m_ScreenMetaObject.AbsHeight = appInformation.MonitorHeight;
					bannerFrameDevice.m_ScreenMetaObject.AbsWidth = appInformation.MonitorWidth;
				}

				//Only display it externally -- do not db save the banner frame or include it in the printing, metaobject storage, etc.
				bannerFrameDevice.Size = new Size(screenSize.Width + 2, screenSize.Height + 2);
				// Screen number of the banner container frame
				bannerFrameDevice.m_ScreenMetaObject.ScreenNum = 1000;
				bannerFrameDevice.BackColor = Color.DarkBlue;
				// The metaobject gets the same colour as the control's BackColor above, converted
				// through ColorPalette.TranslateColor.
				bannerFrameDevice.m_ScreenMetaObject.BackColor = ColorPalette.TranslateColor(Color.DarkBlue);
				this.Controls.Add(bannerFrameDevice);
			}
		}

		/// <summary>
		/// Returns the first ScreenDevice child whose metaobject number is 1000, or null when no
		/// frame has been created yet.
		/// </summary>
		private ScreenDevice FindBannerFrame()
		{
			//Find the banner frame within the currently shown controls
			foreach (Control screenDevice in this.Controls)
			{
				if (screenDevice is ScreenDevice)
				{
					ScreenDevice banner = (ScreenDevice)screenDevice;
					if(banner.m_ScreenMetaObject.ScreenNum == 1000)
						return banner;
				}
			}

			return null;
		}

		//==============================================================================
		// Method:      GetSelectedPanelDeviceCount
		// Parameter:   None
		// Return:      Count of selected panel devices
		//==============================================================================
		public int GetSelectedPanelDeviceCount()
		{
			// Delegates to m_CurrentScreen, as GetPanelDeviceCount does, so a screen must be shown
			// first.
			return m_CurrentScreen.GetSelectedPanelDeviceCount();
		}

		public int GetPanelDeviceCount()
		{
			return m_CurrentScreen.GetPanelDeviceCount();
		}

		/// <summary>
		/// Deletes a screen by number. It resolves the screen's id and name, removes its trend
		/// devices, and asks the screen manager to delete the screen. It then deletes the matching
		/// child control and drops its zoom entry. Because of this order, trend devices are removed
		/// even if the manager's delete then fails. Returns false when a lookup or manager step
		/// fails; exceptions are traced and leave the flag's last value.
		/// </summary>
		public bool DeleteScreen(int deleteScreenNum)
		{
			bool bSuccess = false;

			try
			{
				/* Delete screen from screen manager. */
				string strScreenName = string.Empty;
				int deleteScreenId = 0;
				IPVcScreenManager screenManager = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
				if (screenManager == null)
				{
					return false;
				}
				
				ScreenDevice screenDevice = null;

				bSuccess = screenManager.GetScreenByNumber(deleteScreenNum, out deleteScreenId, out strScreenName);
				if (!bSuccess)
				{
					return false;
				}
				DeleteTrendWhenDeleteScreen(deleteScreenNum);
				bSuccess = screenManager.DeleteScreen(deleteScreenId, deleteScreenNum, strScreenName);
				if (!bSuccess)
				{
					return false;
				}
				/* Let the screen delete own allocated resources and remove from child control list.*/
				foreach (Control ctrl in this.Controls)
				{
					if (ctrl is ScreenDevice)
					{
						screenDevice = (ScreenDevice)ctrl;
                        
						if (screenDevice.m_ScreenMetaObject.ScreenNum == deleteScreenNum)
						{
							/* Delete PanelDevice objects and metaobjects for the screen. */
							bSuccess = screenDevice.Delete();
							if (bSuccess)
							{
								// The control is removed only if its own Delete succeeded, but the
								// zoom entry is dropped either way. The loop ends right after, so
								// the modified collection is never enumerated further.
								this.Controls.Remove(screenDevice);
							}
                            
							//ZoomFactor: remove the snapshot information of the screen deleted.
							storeUpdateSnopshot.Remove(screenDevice.m_ScreenMetaObject.Id);
							break;
						}

					}
				}
			}
			catch (Exception e)
			{
				Trace.WriteLine("DeleteScreen Method: " + e.Message);
				Trace.WriteLine(e.StackTrace);
			}

			return bSuccess;
		}

		/// <summary>
		/// Refreshes access rights on every screen and marks its metaobject dirty. Only the current
		/// screen is refreshed and its property browser updated now; the rest wait for ShowScreen.
		/// </summary>
		public void InvalidateScreenMetaObjects()
		{
			foreach (Control ctrl in this.Controls)
			{
				if (ctrl is ScreenDevice)
				{
					ScreenDevice scr = (ScreenDevice)ctrl;
					scr.RefreshScreenAccessRight();
					scr.MetaObjectDirty = true;
					if (scr == m_CurrentScreen)
					{
						IDeviceDataService deviceDataService = (IDeviceDataService)scr;
						scr.RefreshScreenMetaObject();
						deviceDataService.RefreshPropertyBrowser();
					}
				}
			}
		}

		/// <summary>
		/// Each screen invalidates its own panel device metaobjects. The current screen also
		/// refreshes the properties of its selected devices and the property browser.
		/// </summary>
		public void InvalidatePanelDeviceMetaObjects()
		{
			foreach (Control ctrl in this.Controls)
			{
				if (ctrl is ScreenDevice)
				{
					ScreenDevice scr = (ScreenDevice)ctrl;
					scr.InvalidatePanelDeviceMetaObjects();
					if(scr == m_CurrentScreen)
					{
						IDeviceDataService deviceDataService = (IDeviceDataService)scr;
						deviceDataService.RefreshSelectedPanelDevicesProperties();
						deviceDataService.RefreshPropertyBrowser();
					}
				}
			}
		}

		/// <summary>
		/// Flags every screen for new snapshots; only the current one is redrawn now, and the
		/// others when ShowScreen finds the flag.
		/// </summary>
		public void InvalidatePanelDeviceSnapshots()
		{
			foreach (Control ctrl in this.Controls)
			{
				if (ctrl is ScreenDevice)
				{
					ScreenDevice scr = (ScreenDevice)ctrl;
					scr.m_UpdateSnapshots = true;
					if (scr == m_CurrentScreen)
					{
						scr.UpdateSnapshots();
					}
				}
			}
		}

		/// <summary>
		/// Looks up the frame through the instance's service provider, not the global one; when no
		/// frame is returned the caption is left unchanged. The caption is the resource prefix
		/// followed by title.
		/// </summary>
		public void UpdateWindowTitle(string title)
		{
			string tabTitle = string.Empty;

			// change title of the window through shell access from global container.
			IVsWindowFrame windowFrame = (IVsWindowFrame)m_serviceProvider.GetService(typeof(SVsWindowFrame));
			if (windowFrame != null)
			{
				tabTitle = PVcScreenEditorPkgStrRes.WindowTitle + title;
				windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_Caption, tabTitle);
			}
		}

		/// <summary>
		/// Used for language changes; runs the three invalidations in this order, with snapshots
		/// last.
		/// </summary>
		private void InvalidateScreen()
		{
			InvalidatePanelDeviceMetaObjects();
			InvalidateScreenMetaObjects();
			InvalidatePanelDeviceSnapshots();
		}

		/// <summary>
		/// Builds one report entry per project screen by showing each screen in turn through
		/// ShowScreen, then returning to the screen that was current. As a side effect every screen
		/// gets a ScreenDevice child. It stops at the first screen that cannot be shown and keeps
		/// the entries made so far. CurrentScreen must be set before the call.
		/// </summary>
		public void GetScreenReportData(out List<ScreenReportData> listScreenData)
		{
			listScreenData = new List<ScreenReportData>();

			IPVcPrjOrgService prjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
			if (prjOrgService == null)
				return;

			List<ScreenInfo> screenInfoList;
			bool bSuccess = prjOrgService.GetScreenInfoList(out screenInfoList);
			if (!bSuccess)
				return;
			int activeScreen = CurrentScreen.m_ScreenMetaObject.ScreenNum;
			// For all screens, generate the report data
			foreach (ScreenInfo screenInfo in screenInfoList)
			{
				bSuccess = ShowScreen(screenInfo.ScreenNum);
				if (!bSuccess)
					break;

				ScreenReportData screenData = new ScreenReportData();
				//Store the ID
				screenData.ScreenId = CurrentScreen.m_ScreenMetaObject.Id;
				//Store the Name
				screenData.ScreenName = CurrentScreen.m_ScreenMetaObject.Name;
				//Store the snapshot image
				Bitmap bmp = GenerateSnapshot(CurrentScreen);
				MemoryStream stream = new MemoryStream();

				// The snapshot is stored as uncompressed BMP bytes, and the bitmap and stream are
				// disposed once copied into the array.
				bmp.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
				screenData.ScreenImage = stream.ToArray();

				bmp.Dispose();
				stream.Dispose();
				//Store the screen number
				screenData.ScreenNum = CurrentScreen.m_ScreenMetaObject.ScreenNum;
				//Store the description
				screenData.ScreenDesc = CurrentScreen.m_ScreenMetaObject.Description;
				//Store the security rights
				screenData.ScreenRights = CurrentScreen.m_ScreenMetaObject.AccessRights;
				//Store the screen color
				JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.ColorConverter colorConvert = new JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.ColorConverter();
				String strColor = (string)colorConvert.ConvertTo(CurrentScreen.m_ScreenMetaObject.BackColor, typeof(string));
				screenData.ScreenColor = strColor;
				//Store the tag connections
				screenData.PanelDeviceList = new List<PanelDeviceReportData>();
				foreach (PanelDevice pd in CurrentScreen.Controls.OfType<PanelDevice>())
				{
					// Devices not yet initialized load their properties first, so the metaobject
					// values read below are filled.
					if (!pd.Initialized)
						pd.GetProperties();

					PanelDeviceReportData pdData = new PanelDeviceReportData();

					Type typePDMetaObject = pd.MetaObject.GetType();

					pdData.m_AbsX = pd.AbsX;
					pdData.m_AbsY = pd.AbsY;
					pdData.m_AbsWidth = pd.AbsWidth;
					pdData.m_AbsHeight = pd.AbsHeight;
					pdData.DeviceName = pd.MetaObject.Name;

					// Accept Focus
					PropertyInfo pf = typePDMetaObject.GetProperty("AcceptFocus");
					if (pf != null)
					{
						pdData.Focus = pf.GetValue(pd.MetaObject, null).ToString();
						if (pdData.Focus.ToUpperInvariant() == "TRUE")
							pdData.Focus = PVcScreenEditorPkgStrRes.True;
						if (pdData.Focus.ToUpperInvariant() == "FALSE")
							pdData.Focus = PVcScreenEditorPkgStrRes.False;
					}
					else
						pdData.Focus = "N/A";

					// Touch Enable
					pf = typePDMetaObject.GetProperty("TouchEnable");
					if (pf != null)
					{
						pdData.Touch = pf.GetValue(pd.MetaObject, null).ToString();
						if (pdData.Touch.ToUpperInvariant() == "TRUE")
							pdData.Touch = PVcScreenEditorPkgStrRes.True;
						if (pdData.Touch.ToUpperInvariant() == "FALSE")
							pdData.Touch = PVcScreenEditorPkgStrRes.False;
					}
					else
						pdData.Touch = "N/A";

					// KeyAssignment == Functionkey
					pf = typePDMetaObject.GetProperty("KeyAssignment");
					if (pf != null)
						pdData.Functionkey = pf.GetValue(pd.MetaObject, null).ToString();
					else
						pdData.Functionkey = "N/A";

					// Connection Info
					Dictionary<string, string> connList;
					GetPanelDeviceConnections(pd, out connList);

					// Each device gets one row with its geometry and first connection, and each
					// further connection adds a row with only tag type and name. Example:
					// connections A and B give two rows, the second carrying B alone. A device
					// with no connections gives one row with "-" for both.
					if (connList.Count == 0)
					{
						pdData.TagType = "-";
						pdData.TagName = "-";
						screenData.PanelDeviceList.Add(pdData);
						continue;
					}
					else
					{
						pdData.TagType = connList.ElementAt(0).Key;
						pdData.TagName = connList.ElementAt(0).Value;
						screenData.PanelDeviceList.Add(pdData);
					}

					for (int i = 1; i < connList.Count; i++)
					{
						PanelDeviceReportData newPdData = new PanelDeviceReportData();
						newPdData.TagType = connList.ElementAt(i).Key;
						newPdData.TagName = connList.ElementAt(i).Value;
						screenData.PanelDeviceList.Add(newPdData);
					}

				}

				listScreenData.Add(screenData);
			}

			// Switch to current screen
			ShowScreen(activeScreen);
		}

		/// <summary>
		/// Renders a screen without calling its own painting. It fills the client area with the
		/// screen's back colour, then draws each panel device at its location. Controls index 0 is
		/// topmost in WinForms, so the reversed order draws bottom devices first and top ones last.
		/// The caller owns and disposes the returned bitmap.
		/// </summary>
		public Bitmap GenerateSnapshot(ScreenDevice screenDevice)
		{
			Bitmap bitmap = new Bitmap(screenDevice.ClientRectangle.Width, screenDevice.ClientRectangle.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			Graphics gr = Graphics.FromImage(bitmap);

			SolidBrush brush_bg = new SolidBrush(screenDevice.BackColor);
			gr.FillRectangle(brush_bg, screenDevice.ClientRectangle);

			IEnumerable<PanelDevice> pdList = screenDevice.Controls.OfType<PanelDevice>().Reverse();
			foreach (PanelDevice pd in pdList)
			{
				pd.DrawToBitmap(bitmap, new Rectangle(pd.Location, pd.Size));
			}

			brush_bg.Dispose();
			gr.Dispose();

			return bitmap;
		}

		/// <summary>
		/// Collects the connection properties of a panel device's metaobject: those whose first
		/// CategoryExAttribute names the localized Connections category. The key is the
		/// DisplayNameExAttribute text, or empty when that attribute is absent, and the value is
		/// the property's string form. Empty values are skipped, and two collected properties with
		/// the same display name make Add throw.
		/// </summary>
		void GetPanelDeviceConnections(PanelDevice pd, out Dictionary<string, string> connList)
		{
			connList = new Dictionary<string, string>();

			Type typePD = pd.MetaObject.GetType();
			PropertyInfo[] props = typePD.GetProperties();
			foreach (PropertyInfo prop in props)
			{
				CategoryExAttribute[] attrCategory = prop.GetCustomAttributes(typeof(CategoryExAttribute), true) as CategoryExAttribute[];
				if (attrCategory != null && attrCategory.Length > 0 && attrCategory[0].Category == PVcPanelDeviceLibStrRes.Connections)
				{
					// Get name of this property
					string name = string.Empty;
					DisplayNameExAttribute[] attrDisplayName = prop.GetCustomAttributes(typeof(DisplayNameExAttribute), true) as DisplayNameExAttribute[];
					if (attrDisplayName != null && attrDisplayName.Length > 0)
					{
						name = attrDisplayName[0].DisplayName;
					}

					// Get value of this property
					string strValue = string.Empty;
					strValue = prop.GetValue(pd.MetaObject, null).ToString();

					if (strValue != string.Empty)
					{
						// Save current display name as well as value itself
						connList.Add(name, strValue);
					}
				}
			}
		}

		/// <summary>
		/// May be called from any thread. Off the UI thread it queues itself through BeginInvoke
		/// and returns at once, so Enabled changes later on the UI thread.
		/// </summary>
		public void EnableWindow(bool bEnable)
		{
			// InvokeRequired checks whether the method called from another thread.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new EnableWindowDelegate(this.EnableWindow), new object[] { bEnable });
				return;
			}
			this.Enabled = bEnable;
		}

		#endregion

		#region IVsSelectionEvens

		public int OnCmdUIContextChanged(uint dwCmdUICookie, int fActive)
		{
			return VSConstants.S_OK;
		}

		public int OnElementValueChanged(uint elementid, object varValueOld, object varValueNew)
		{
			// Only window-frame and document-frame switches matter here; the old frame value is
			// cast but not used.
			if (elementid == (uint)VSConstants.VSSELELEMID.SEID_WindowFrame || elementid == (uint)VSConstants.VSSELELEMID.SEID_DocumentFrame)
			{
				IVsWindowFrame windowFrame = varValueOld as IVsWindowFrame;
				IVsWindowFrame windowFrameNew = varValueNew as IVsWindowFrame;

				if (windowFrameNew != null)
				{
					object frameDocView;
					int hr = windowFrameNew.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out frameDocView);

					if (!ErrorHandler.Failed(hr))
					{
						EditorPane frameView = frameDocView as EditorPane;
						// A pending language text change is applied when the newly active frame's
						// view is an EditorPane. The flag is then cleared so the refresh runs
						// once.
						if (frameView != null && m_AppLanguageTextChanged)
						{
							InvalidateScreen();

							m_AppLanguageTextChanged = false;
						}
					}
				}
			}

			return VSConstants.S_OK;
		}

		public int OnSelectionChanged(Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHierOld,
		   uint itemidOld,
		   Microsoft.VisualStudio.Shell.Interop.IVsMultiItemSelect pTORVODEXOld,
		   Microsoft.VisualStudio.Shell.Interop.ISelectionContainer pSCOld,
		   Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHierNew,
		   uint itemidNew,
		   Microsoft.VisualStudio.Shell.Interop.IVsMultiItemSelect pTORVODEXNew,
		   Microsoft.VisualStudio.Shell.Interop.ISelectionContainer pSCNew)
		{
			return VSConstants.S_OK;
		}

		#endregion

		/// <summary>
		/// Fills two parallel lists across all open ScreenDevice children. One holds each panel
		/// device's metaobject; the other holds, at the same index, the part of its screen's
		/// DisplayName starting two characters after the first "-". Example: "12 - Main" has "-" at
		/// index 3, so the name is "Main". Returns false only when the screen manager is missing.
		/// </summary>
		public bool GetPannelDeviceMetaObjectFromScreen(out List<MetaObject> metaObject, out List<string> screenNamList)
		{
			metaObject = new List<MetaObject>();
			screenNamList = new List<string>();

			/* Check out global services. */
			IPVcScreenManager screenManager = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
			if (screenManager == null)
			{
				return false;
			}

			foreach (Control ctrl in this.Controls)
			{
				if (ctrl is ScreenDevice)
				{
					ScreenDevice screenDevice = (ScreenDevice)ctrl;
					foreach (PanelDevice pd in screenDevice.Controls.OfType<PanelDevice>())
					{
						if (!pd.Initialized)
							pd.GetProperties();

						metaObject.Add(pd.MetaObject);

						String str = screenDevice.m_ScreenMetaObject.DisplayName;
						// Without a "-", IndexOf returns -1, so the start index is 1 and the whole
						// text except its first character is used.
						screenNamList.Add(str.Substring(str.IndexOf("-") + 2, str.Length - (str.IndexOf("-") + 2)));
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Lists the open ScreenDevice children that the screen manager recognizes by object id,
		/// leaving out screens 1001 and 1002.
		/// </summary>
		public void GetScreenDevices(out List<ScreenDevice> output)
		{
			output = new List<ScreenDevice>();

			/* Check out global services. */
			IPVcScreenManager screenManager = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
			if (screenManager == null)
			{
				return;
			}

			string strScreenName;
			int screenNum;

			foreach (Control ctrl in this.Controls)
			{
				if (ctrl is ScreenDevice)
				{
					ScreenDevice screenDevice = (ScreenDevice)ctrl;
					bool bResult = screenManager.GetScreen(screenDevice.GetObjectId(), out strScreenName, out screenNum);
					if (bResult == true && screenNum != 1001 && screenNum != 1002)
						output.Add(screenDevice);
				}
			}
		}

		/// <summary>
		/// Removes every panel device whose metaobject type is exactly MOEmail from all open
		/// screens, with one DeletePanelDevices call per screen that has matches. Subclasses of
		/// MOEmail do not match. Always returns true.
		/// </summary>
		public bool DeleteEmailButton()
		{
			List<PanelDevice> emailButtonList = new List<PanelDevice>();

			foreach (Control ctrl in this.Controls)
			{
				if (ctrl is ScreenDevice)
				{
					// The list is emptied for each screen, so every call receives only that
					// screen's devices.
					emailButtonList.Clear();

					ScreenDevice screenDevice = (ScreenDevice)ctrl;
					foreach (PanelDevice pd in screenDevice.Controls.OfType<PanelDevice>())
					{
						if (!pd.Initialized)
							pd.GetProperties();
						if (pd.MetaObject.GetType().Equals(typeof(MOEmail)))
						{
							emailButtonList.Add(pd);
						}
					}

					if (emailButtonList.Count > 0)
					{
						screenDevice.DeletePanelDevices(emailButtonList, false);
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Same pattern as DeleteEmailButton, restricted to the screen being deleted and to MOTrend
		/// devices. DeleteScreen calls it before asking the screen manager to remove the screen,
		/// and a screen with no open control is skipped.
		/// </summary>
		private void DeleteTrendWhenDeleteScreen(int deleteScreenNum)
		{
			ScreenDevice screenDevice = null;

			List<PanelDevice> TrendButtonList = new List<PanelDevice>();

			foreach (Control ctrl in this.Controls)
			{
				if (ctrl is ScreenDevice)
				{
					TrendButtonList.Clear();

					screenDevice = (ScreenDevice)ctrl;
			   		if(screenDevice.m_ScreenMetaObject.ScreenNum == deleteScreenNum)
					{
						foreach (PanelDevice pd in screenDevice.Controls.OfType<PanelDevice>())
						{
							if (!pd.Initialized)
								pd.GetProperties();
							if (pd.MetaObject.GetType().Equals(typeof(MOTrend)))
							{
								TrendButtonList.Add(pd);
							}
						}

						if (TrendButtonList.Count > 0)
						{
							screenDevice.DeletePanelDevices(TrendButtonList, false);
						}
					}

				}
			}
		}
		
		#region Component Designer generated code

		/// <summary>
		/// Disposes only the designer components; pens, subscriptions and the clipboard chain are
		/// released in Delete.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.printDialog1 = new System.Windows.Forms.PrintDialog();
			this.SuspendLayout();
			// 
			// printDialog1
			// 
			this.printDialog1.UseEXDialog = true;
			// 
			// ScreenEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMargin = new System.Drawing.Size(10, 10);
			this.Name = "ScreenEditor";
			this.Size = new System.Drawing.Size(225, 247);
			this.ResumeLayout(false);

		}
		#endregion

		private IContainer components;

		private PrintDialog printDialog1;

		/// <summary>
		/// Next window in the clipboard viewer chain, from SetClipboardViewer. WM_CHANGECBCHAIN
		/// updates it, and Delete passes it to ChangeClipboardChain.
		/// </summary>
		private IntPtr nextClipboardViewer;

		/// <summary>
		/// Lets EnableWindow re-invoke itself on the UI thread.
		/// </summary>
		private delegate void EnableWindowDelegate(bool bEnable);
	}
}
