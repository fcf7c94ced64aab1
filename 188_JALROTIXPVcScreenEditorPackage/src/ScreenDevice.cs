/*
 * Hosts the editing surface for one screen: Create loads the screen meta object from the screen
 * manager service and InitScreen adds one PanelDevice child per runtime device. Mouse, keyboard,
 * drag-drop and context-menu input then create, select, move, resize, align, reorder, delete and
 * paste those children, and each change is sent to the runtime through the bridge service. Each
 * undoable edit is pushed as an IUndoRedoCommands object onto m_UndoCommands, and the
 * ...ForUndoRedo methods replay a change from device ids, offsets or references. The selection
 * lives in m_SelectedPanelDeviceList and is pushed to the property browser by TrackSelection after
 * each change. Many members read m_ScreenMetaObject, so Create must run before the control is
 * used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using EnvDTE;

using System.IO;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using SelectionContainer = Microsoft.VisualStudio.Shell.SelectionContainer;
using Microsoft.VisualStudio.Shell.Interop;

using JALROTIX.PanelDeviceLibrary;
using JALROTIX.PanelDeviceLibrary.MetaObjects;

using JALROTIX.PVcPrjOrgPackage;
using JALROTIX.PVcPrjOrgPackage.Interfaces;

using JALROTIX.PVcValidationUIPackage.Interfaces;
using JALROTIX.PVcGlobalDataService.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PanelDevices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSecurityManager;

using JALROTIX.PVcCommonLibrary.Designtime;

using JALROTIX.PVcCommonLibrary;

using JALROTIX.PVcSettingsPackage;

using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Runtime;

namespace JALROTIX.PVcScreenEditorPackage
{
	public partial class ScreenDevice : System.Windows.Forms.UserControl, IDeviceDataService
	{        
		#region Private Variables

		/// <summary>
		/// Win32 keyboard message ids compared against Message.Msg: key-down and system key-down
		/// drive moves, resizes and deletes in ProcessCmdKey, while key-up and system key-up end a
		/// keyboard move and record its undo entry in ProcessKeyPreview.
		/// </summary>
		private const int WM_KEYDOWN = 0x0100;
		private const int WM_KEYUP = 0x0101;
		private const int WM_SYSKEYDOWN = 0x0104;
		private const int WM_SYSKEYUP = 0x0105;

		/// <summary>
		/// Shape the next clicks are building; screen_MouseDown sets it from the toolbox item's
		/// device type, and CreateMultiPointDevice maps it back to the same device type when the
		/// points are complete.
		/// </summary>
		private enum MultiPointTool
		{
			Polygon = 0,
			PolyLine,
			Line,
			FreeHand
		}

		/// <summary>
		/// Anchor of the selection rectangle in client pixels, set on a mouse-down that does not
		/// place a toolbox item; m_bRubberband stays true until the next mouse-up, and
		/// m_rectRubberband holds the normalized rectangle from the anchor to the cursor.
		/// </summary>
		private Point m_ptRubberBand;
		private bool m_bRubberband;
		/// <summary>
		/// These pens are static, so every ScreenDevice shares them, and the constructor assigns
		/// new ones each time an instance is built.
		/// </summary>
		static private Pen m_RubberbandPen = null;
		private Rectangle m_rectRubberband;

		static private Pen m_SelectionPen = null;

		static private Pen m_BorderPen = null;
		static private Pen m_BorderPenBanner = null;

		/// <summary>
		/// Grid pens are dotted; DrawGrid draws its lines with m_GridPenThin.
		/// </summary>
		static private Pen m_GridPenThick = null;
		static private Pen m_GridPenThin = null;

		/// <summary>
		/// Devices whose meta object has one of these types get a full GetProperties call after
		/// ChangePanelDevicePropertyForUndoRedo has set a single property on them.
		/// </summary>
		private Type[] metaObjectTypes = new Type[]
		{
			typeof(MOCircularScale),
			typeof(MOPolygon),
			typeof(MOAnalogGauge),
			typeof(HeaderSelector),
			typeof(MOListIndicator),
			typeof(MONumericEntry),
			typeof(MONumericIncrDecr),
			typeof(Selector)
		};
		
		/// <summary>
		/// True only while InitScreen loads existing devices; CreatePanelDevice and CheckDeviceInfo
		/// skip their Email-device message box during that time, so loading a screen does not pop
		/// up dialogs.
		/// </summary>
		private bool m_bScreenIsInitializing;
		private List<PanelDevice> m_SelectedPanelDeviceList;
		/// <summary>
		/// One blob per copied device id, holding where its last paste landed and its size;
		/// PastePanelDevices moves each repeat paste 10 units on from those stored positions.
		/// </summary>
		private List<DeviceClipboardBlob> m_ClipboardBlobList;
		/// <summary>
		/// Mouse position where a drag on a device began, in that device's own client coordinates
		/// as reported by its MouseDown; panelDevice_MouseMove measures its deltas from this point.
		/// </summary>
		private int m_dragStartX;
		private int m_dragStartY;
		/// <summary>
		/// Set by screen_MouseEnter when the toolbox holds a PanelDeviceInfo; while true, the next
		/// press on empty screen area places that device instead of starting a rubber band.
		/// </summary>
		private bool m_bIsToolboxItemSelected;
		/// <summary>
		/// Cursor restored when a toolbox placement ends or the mouse leaves; only the constructor
		/// assigns it, to Cursors.Default.
		/// </summary>
		private Cursor m_OldCursor;

		/// <summary>
		/// While true, screen mouse moves and releases feed m_ListMultiPoints instead of the rubber
		/// band; PostCreateDevice and ReleaseToolBoxSelectedDevice reset the flag and clear the
		/// list together.
		/// </summary>
		private bool m_bDrawingMultiPoint;
		private List<Point> m_ListMultiPoints;
		private MultiPointTool m_enumMultiPointTool;

		/// <summary>
		/// Service provider given to the constructor; besides answering GetService calls it is cast
		/// to EditorPane to return focus after a device is created or dropped, so it must be an
		/// EditorPane.
		/// </summary>
		private System.IServiceProvider m_ServiceProvider;
		private SelectionContainer m_SelContainer;
		private ArrayList m_SelItems; // must be an ArrayList to work with SelectionContainer
		/// <summary>
		/// Meta object of the screen being edited, filled by the screen manager in Create and
		/// RefreshScreenMetaObject; its Id is the screen id passed on runtime calls, and its width,
		/// height, grid cells and back color drive sizing and painting.
		/// </summary>
		public ScreenMetaObject m_ScreenMetaObject;
		public ScreenEditor m_screenEditor;
		/// <summary>
		/// Outline of the diagnostics panel copied from its meta object in OnVisibleChanged;
		/// OnPaint draws it as a solid rectangle on other screens when m_DiagDisplayPhantom is
		/// true.
		/// </summary>
		private bool m_DiagDisplayPhantom;
		private int m_DiagPhantomLeft;
		private int m_DiagPhantomTop;
		private int m_DiagPhantomWidth;
		private int m_DiagPhantomHeight;
		/// <summary>
		/// Outline of the alarm banner, filled the same way as the diagnostics fields and drawn by
		/// OnPaint with a dashed pen.
		/// </summary>
		private bool m_AlarmDisplayPhantom;
		private int m_AlarmPhantomLeft;
		private int m_AlarmPhantomTop;
		private int m_AlarmPhantomWidth;
		private int m_AlarmPhantomHeight;

		/// <summary>
		/// Cleared by UpdateSnapshots after it has refreshed each device child.
		/// </summary>
		public bool m_UpdateSnapshots;

		/// <summary>
		/// Rectangle OnPaint outlines with the rubber band pen while IsResizing is true and no
		/// rubber band is active; selection frames are hidden during that time.
		/// </summary>
		public Rectangle RectResize
		{
			get;
			set;
		}

		public bool IsResizing
		{
			get;
			set;
		}

		/// <summary>
		/// Starts true and is cleared whenever the screen meta object has been fetched from the
		/// screen manager, in Create and in RefreshScreenMetaObject.
		/// </summary>
		private bool m_MetaObjectDirty = true;
		/// <summary>
		/// Client position of the last right-click on empty screen area; a paste from the screen
		/// context menu places the group's top-left corner here.
		/// </summary>
		private Point m_ContextMenuPastePoint;

		public List<PanelDevice> SelectedPanelDeviceList
		{
			get { return m_SelectedPanelDeviceList; }
			set { m_SelectedPanelDeviceList = value; }
		}

		/// <summary>
		/// Reads m_ScreenMetaObject, so it needs Create to have run first.
		/// </summary>
		public int GetObjectId()
		{
			return m_ScreenMetaObject.Id;
		}
		
		/// <summary>
		/// Records of deleted devices holding id, type string, child index and the data string the
		/// runtime returned on deletion; RecreatePanelDevicesForUndoRedo consumes them and removes
		/// each record once its device is back.
		/// </summary>
		public List<DeviceRecreationBlob> m_DeviceRecreationBlobList = new List<DeviceRecreationBlob>();

		public List<DeviceRecreationBlob> DeviceRecreationBlobList
		{
			get { return m_DeviceRecreationBlobList; }
			set { m_DeviceRecreationBlobList = value; }
		}

		/// <summary>
		/// Screen pixels per design unit, owned by the editor; mouse positions are divided by it to
		/// get design units. At zoom 2, a click at x 101 becomes Math.Round(50.5) = 50, because
		/// Math.Round rounds halves to the even neighbour.
		/// </summary>
		public float ZoomFactor
		{
			get { return m_screenEditor.ZoomFactor; }
		}

		public List<DeviceClipboardBlob> ClipboardBlobList
		{
			get { return m_ClipboardBlobList; }
			set { m_ClipboardBlobList = value; }
		}

		public bool MetaObjectDirty
		{
			get { return m_MetaObjectDirty; }
			set { m_MetaObjectDirty = value; }
		}

		/// <summary>
		/// Both stacks are built with the argument 10; every Insert...ToUndoStack method pushes
		/// onto the undo stack and clears the redo stack, so any new edit discards the redo
		/// history.
		/// </summary>
		public UndoRedoStack<IUndoRedoCommands> m_UndoCommands = new UndoRedoStack<IUndoRedoCommands>(10);
		public UndoRedoStack<IUndoRedoCommands> m_RedoCommands = new UndoRedoStack<IUndoRedoCommands>(10);

		public List<int> m_PropChangeDeviceList = new List<int>();

		public string m_NewTagNameFromPropertyBrowser = String.Empty;

		#endregion

		#region Constructor

		/// <summary>
		/// Builds the control only: no screen data is loaded and no mouse or drag handlers are
		/// attached until Create(devId) runs InitScreen.
		/// </summary>
		public ScreenDevice(System.IServiceProvider sp, ScreenEditor screenEditor)
		{
			InitializeComponent();

			this.SuspendLayout();
			this.BackColor = Color.White;
			this.BorderStyle = BorderStyle.FixedSingle;
			this.ForeColor = SystemColors.ControlText;
			this.Location = new Point(10, 10);
			this.Name = "Screen";
			this.TabIndex = 0;

			// User painting with all painting in WM_PAINT and optimized double buffering, so the
			// grid, rubber band and selection frames drawn in OnPaint are composed off screen
			// before display.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

			// rubberband (on group selection) drap will use  'e's graphics
			// with 'Dot' style pen (dotted line)
			m_RubberbandPen = new Pen(Color.Black, 1);
			m_RubberbandPen.DashStyle = DashStyle.Dot;

			m_GridPenThick = new Pen(Color.DarkGray, 2);
			m_GridPenThick.DashStyle = DashStyle.Dot;

			m_GridPenThin = new Pen(Color.LightGray, 1);
			m_GridPenThin.DashStyle = DashStyle.Dot;

			// Selection frames are dotted slate gray and drawn 2 pixels outside each selected
			// device's bounds.
			m_SelectionPen = new Pen(Color.LightSlateGray, 1);
			m_SelectionPen.DashStyle = DashStyle.Dot;

			// Border pens: crimson for ordinary screens and gray for screen number 1000, both
			// drawn in OnPaint.
			m_BorderPen = new Pen(Color.Crimson, 1);
			m_BorderPen.DashStyle = DashStyle.Solid;

			m_BorderPenBanner = new Pen(Color.Gray, 1);
			m_BorderPenBanner.DashStyle = DashStyle.Solid;

			m_rectRubberband = new Rectangle();
			this.RectResize = new Rectangle();

			m_SelectedPanelDeviceList = new List<PanelDevice>();

			this.ResumeLayout(false);

			// The editor supplies ZoomFactor and grid visibility to the drawing, snapping and
			// clamping code, so both must be set before the first paint or mouse event.
			m_ServiceProvider = sp;
			m_screenEditor = screenEditor;
			m_ClipboardBlobList = new List<DeviceClipboardBlob>();
			m_ContextMenuPastePoint = new Point();
			m_DeviceRecreationBlobList = new List<DeviceRecreationBlob>();

			m_OldCursor = Cursors.Default;
			m_ListMultiPoints = new List<Point>();
		}
		#endregion
		#region Private Methods
		/// <summary>
		/// Hooks the mouse and drag handlers, sizes the control to the design size plus 2 pixels,
		/// and creates a PanelDevice for each runtime device whose id is not already hosted.
		/// Returns the GetPanelDevices result, or false when the screen manager is missing or
		/// anything throws.
		/// </summary>
		public bool InitScreen()
		{
			bool rtn = false;
			m_bScreenIsInitializing = true;
			try
			{
				// delegate events
				this.MouseDown += new MouseEventHandler(screen_MouseDown);
				this.MouseMove += new MouseEventHandler(screen_MouseMove);
				this.MouseUp += new MouseEventHandler(screen_MouseUp);
				this.MouseEnter += new EventHandler(screen_MouseEnter);
				this.MouseLeave += new EventHandler(screen_MouseLeave);
				this.MouseDoubleClick += new MouseEventHandler(screen_MouseDoubleClick);
				this.AllowDrop = true;
				this.DragEnter += new DragEventHandler(OnDragEnter);
				this.DragDrop += new DragEventHandler(OnDragDrop);


				// The extra 2 pixels leave room for the FixedSingle border; Refresh later
				// recomputes the size with the zoom factor applied.
				this.Size = new Size(m_ScreenMetaObject.AbsWidth + 2, m_ScreenMetaObject.AbsHeight + 2);

				IPVcScreenManager screenManager = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
				if (screenManager == null)
					return false;

				List<Device> dev_List = new List<Device>();
				// Fills dev_List with the devices the runtime holds for this screen id.
				rtn = screenManager.GetPanelDevices(m_ScreenMetaObject.Id, out dev_List);

				SuspendLayout();
				foreach (Device dev in dev_List)
				{
					bool found = false;
					// A device is created only when no child already carries its meta object id,
					// so devices already hosted are not duplicated.
					IEnumerable<PanelDevice> query = from element in this.Controls.OfType<PanelDevice>()
													 where element.MetaObject.Id == dev.Id
													 select element;
					if (query.Count() > 0)
						found = true;

					if (!found)
					{
						PanelDeviceInfo panelDevInfo = DeviceManager.FindPanelDeviceInfoByDeviceType(dev.DeviceType);
						// Zero position and size are passed with the existing runtime id, and
						// false keeps loading out of the undo stack.
						CreatePanelDevice(panelDevInfo.DeviceEnum, 0, 0, 0, 0, null, dev.Id, false);
					}
				}

				ResumeLayout();

				// With nothing selected yet, TrackSelection publishes the screen meta object to
				// the property browser, then the control repaints and resizes.
				TrackSelection();
				Refresh();
			}
			catch (System.Exception ex)
			{
				rtn = false;
				ResumeLayout();
			}
			m_bScreenIsInitializing = false;
			return rtn;
		}

		#endregion
		#region Public Methods
		/// <summary>
		/// Order matters: the meta object gets its id and this control as its data service before
		/// the access-right check and GetScreen use that id, and InitScreen runs last because it
		/// sizes the control from the fetched width and height. The final result is InitScreen's;
		/// any exception yields false.
		/// </summary>
		public virtual bool Create(int devId)
		{
			bool rtn = false;
			try
			{
				IPVcScreenManager screenManager = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
				if (screenManager != null)
				{
					m_ScreenMetaObject = new ScreenMetaObject(this);
					m_ScreenMetaObject.Id = devId;
					m_ScreenMetaObject.SetDeviceDataService(this);
					RefreshScreenAccessRight();
					rtn = screenManager.GetScreen(devId, ref m_ScreenMetaObject);

					m_MetaObjectDirty = false;
					rtn = InitScreen();
				}
			}
			catch (System.Exception ex)
			{
			}
			return rtn;
		}
		/// <summary>
		/// Detaches the handlers added in InitScreen, calls Delete on each PanelDevice child,
		/// removes all children and empties both undo and redo stacks; it returns true in every
		/// case.
		/// </summary>
		public bool Delete()
		{
			// undelegate events
			this.MouseDown -= new MouseEventHandler(screen_MouseDown);
			this.MouseMove -= new MouseEventHandler(screen_MouseMove);
			this.MouseUp -= new MouseEventHandler(screen_MouseUp);
			this.MouseEnter -= new EventHandler(screen_MouseEnter);
			this.MouseLeave -= new EventHandler(screen_MouseLeave);
			this.MouseDoubleClick -= new MouseEventHandler(screen_MouseDoubleClick);
			this.DragEnter -= new DragEventHandler(OnDragEnter);
			this.DragDrop -= new DragEventHandler(OnDragDrop);

			// release the events that were returned by the device
			foreach (Control control in this.Controls)
			{
				if (control is PanelDevice)
				{
					((PanelDevice)control).Delete();
				}
			}
			this.Controls.Clear();
			m_UndoCommands.Clear();
			m_RedoCommands.Clear();

			return true;
		}
		/// <summary>
		/// Fills a fresh ArrayList with the selected devices' meta objects, or with the screen meta
		/// object when nothing is selected, sets UpdateRuntime to true on each published object,
		/// and hands the container to the shell's selection tracking so the property browser
		/// follows the selection.
		/// </summary>
		public void TrackSelection()
		{
			// define a selection container
			if (m_SelContainer == null)
				m_SelContainer = new SelectionContainer();

			// set property browser to show selected object properties
			m_SelItems = new ArrayList();

			if (m_SelectedPanelDeviceList.Count > 0)
			{
				foreach (PanelDevice dev in m_SelectedPanelDeviceList)
				{
					dev.MetaObject.UpdateRuntime = true;
					m_SelItems.Add(dev.MetaObject);
				}
			}
			else if (m_screenEditor.CurrentScreen != null)
			{
				int devId = m_screenEditor.CurrentScreen.m_ScreenMetaObject.ScreenNum;
				m_ScreenMetaObject.UpdateRuntime = true;
				m_SelItems.Add(this.m_ScreenMetaObject);
			}
			else
			{
				m_ScreenMetaObject.UpdateRuntime = true;
				m_SelItems.Add(this.m_ScreenMetaObject);
			}

			m_SelContainer.SelectedObjects = m_SelItems;

			// track selection
			ITrackSelection trackSel = this.m_ServiceProvider.GetService(typeof(STrackSelection)) as ITrackSelection;
			if (trackSel != null)
				trackSel.OnSelectChange((ISelectionContainer)m_SelContainer);
		}
		/// <summary>
		/// Turns a rectangle with negative width or height into the same area with positive size,
		/// so IntersectsWith and DrawRectangle work for a rubber band dragged up or left. Example:
		/// X 100, Width -30 (Right 70) becomes X 70, Width 30.
		/// </summary>
		public void NormalizeRect(ref Rectangle rect)
		{
			Rectangle normalizedRect = new Rectangle(rect.Location, rect.Size);
			if (rect.Left > rect.Right)
			{
				normalizedRect.Width = -rect.Width;
				normalizedRect.X = rect.Right;
			}
			if (rect.Top > rect.Bottom)
			{
				normalizedRect.Height = -rect.Height;
				normalizedRect.Y = rect.Bottom;
			}
			rect = normalizedRect;
		}
		/// <summary>
		/// Marks each device as uninitialized, so SelectDevice and SelectDevices call GetProperties
		/// on it again the next time it is selected.
		/// </summary>
		public void InvalidatePanelDeviceMetaObjects()
		{
			foreach (Control control in this.Controls)
			{
				if (control is PanelDevice)
				{
					PanelDevice panelDevice = (PanelDevice)control;
					panelDevice.Initialized = false;
				}
			}
		}
		/// <summary>
		/// Reloads the screen meta object from the screen manager into the existing reference and
		/// clears the dirty flag; it does not repaint.
		/// </summary>
		public void RefreshScreenMetaObject()
		{
			IPVcScreenManager screenManager = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
			if (screenManager != null)
			{
				screenManager.GetScreen(m_ScreenMetaObject.Id, ref m_ScreenMetaObject);
				m_MetaObjectDirty = false;
			}
		}
		/// <summary>
		/// Clears the screen's AccessRights property in the runtime when it names a right missing
		/// from the security manager's list. A failed read, a null or empty value, or a right found
		/// in the list leaves it alone. Both services come from the same bridge service object cast
		/// to two interfaces.
		/// </summary>
		public void RefreshScreenAccessRight()
		{
			IPVcScreenManager screenManager = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
			IPVcSecurityManager securityManager = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcSecurityManager;

			if ((screenManager == null) || (securityManager == null))
				return;

			object accessRight;
			bool hr = screenManager.GetScreenProperty(m_ScreenMetaObject.Id, "AccessRights", out accessRight);

			if (accessRight == null || !hr)
			{
				return;
			}
			if (accessRight.ToString() == String.Empty)
			{
				return;
			}

			List<string> rightList = new List<string>();
			securityManager.GetRightList(ref rightList);

			// The match uses List.Contains on the string, so it is exact and case-sensitive.
			if (rightList.Contains(accessRight.ToString()))
			{
				return;
			}

			screenManager.SetScreenProperty(m_ScreenMetaObject.Id, "AccessRights", String.Empty, typeof(ScreenMetaObject));
		}
		/// <summary>
		/// Repaints each hosted device and then clears m_UpdateSnapshots.
		/// </summary>
		public void UpdateSnapshots()
		{
			foreach (Control control in this.Controls)
			{
				if (control is PanelDevice)
				{
					PanelDevice panelDevice = (PanelDevice)control;
					panelDevice.Refresh();
				}
			}
			m_UpdateSnapshots = false;
		}
		/// <summary>
		/// Repaints, then applies the meta object's back color through the palette and sets the
		/// size to the design size times zoom plus 2 border pixels. Any exception is caught here,
		/// so a failed refresh does not reach the caller.
		/// </summary>
		public override void Refresh()
		{
			try
			{
				base.Refresh();

				this.BackColor = ColorPalette.TranslateColor(m_ScreenMetaObject.BackColor);

				// Example: a 640 x 480 screen at zoom 1.5 becomes (int)960 + 2 = 962 wide and
				// (int)720 + 2 = 722 high.
				this.Width = (int)(m_ScreenMetaObject.AbsWidth * m_screenEditor.ZoomFactor) + 2;
				this.Height = (int)(m_ScreenMetaObject.AbsHeight * m_screenEditor.ZoomFactor) + 2;
			}
			catch (System.Exception ex)
			{
				StackTrace st = new StackTrace(ex, true);
				System.Diagnostics.StackFrame sf = st.GetFrame(0);
				string fileName = sf.GetFileName();
				int lineNum = sf.GetFileLineNumber();
			}
		}
		/// <summary>
		/// Handles a press on a device child. With Ctrl it toggles the device in or out of the
		/// selection, and adding it also starts a drag; a plain press keeps a multi-selection the
		/// device already belongs to, otherwise replaces the selection, and starts a drag. Any
		/// pending toolbox placement is cancelled first.
		/// </summary>
		public void panelDevice_MouseDown(Object sender, MouseEventArgs e)
		{
			if (this.m_bIsToolboxItemSelected)
			{
				this.ReleaseToolBoxSelectedDevice();
			}

			if (sender is PanelDevice)
			{
				PanelDevice panelDevice = (PanelDevice)sender;

				if ((ModifierKeys & Keys.Control) == Keys.Control)
				{
					if (!m_SelectedPanelDeviceList.Contains(panelDevice))
					{
						SelectDevice(panelDevice);
						m_dragStartX = e.X;
						m_dragStartY = e.Y;
						panelDevice.UIControl.IsDragging = true;
					}
					else
					{
						DeselectDevice(panelDevice);						
					}
				}
				else
				{
					if (!m_SelectedPanelDeviceList.Contains(panelDevice))
					{
						DeselectAllPanelDevices();
					}
					m_dragStartX = e.X;
					m_dragStartY = e.Y;
					panelDevice.UIControl.IsDragging = true;
					SelectDevice(panelDevice);
				}
			}
		}
		/// <summary>
		/// While the pressed device is dragging, converts the mouse offset to design units, snaps
		/// it to the grid when the grid is shown, clamps it so the whole selection stays on the
		/// screen, and moves every selected device by the same delta.
		/// </summary>
		public void panelDevice_MouseMove(Object sender, MouseEventArgs e)
		{
			if (sender is PanelDevice)
			{
				PanelDevice panelDevice = (PanelDevice)sender;
				if (panelDevice.UIControl.IsDragging)
				{
					// Pixel offset divided by zoom and rounded; at zoom 2 a move of 7 pixels gives
					// Math.Round(3.5) = 4 design units.
					int xDelta = (int)Math.Round((e.X - m_dragStartX) / ZoomFactor);
					int yDelta = (int)Math.Round((e.Y - m_dragStartY) / ZoomFactor);
					// The snap step is two grid cells in design units, the same spacing DrawGrid
					// uses for its lines.
					int gridCellNumberWidth = (int)m_ScreenMetaObject.GridCellWidth * 2;
					int gridCellNumberHeight = (int)m_ScreenMetaObject.GridCellHeight * 2;

					if ( m_screenEditor.IsGridVisible )
					{
						// A device off the grid steps to the next grid line in the direction of
						// motion through CalculateNextGridSnapPosition; a device on the grid has
						// its delta truncated toward zero to whole steps. With step 20, delta 37
						// becomes 20 and delta -15 becomes 0.
						if (panelDevice.AbsX % gridCellNumberWidth > 0 && xDelta != 0)
						{
							if (xDelta > 0)
							{
								xDelta = CalculateNextGridSnapPosition( Keys.Right, panelDevice );
							}
							else
							{
								xDelta = CalculateNextGridSnapPosition( Keys.Left, panelDevice );
							}
						}
						else
						{
							xDelta = (xDelta / gridCellNumberWidth) * gridCellNumberWidth;
						}

						if (panelDevice.AbsY % gridCellNumberHeight > 0 && yDelta != 0)
						{
							if (yDelta > 0)
							{
								yDelta = CalculateNextGridSnapPosition( Keys.Down, panelDevice );
							}
							else
							{
								yDelta = CalculateNextGridSnapPosition( Keys.Up, panelDevice );
							}
						}
						else
						{
							yDelta = (yDelta / gridCellNumberHeight) * gridCellNumberHeight;
						}
					}

					// x-axis multipl device movement constraints check
					var querym1 = from element in m_SelectedPanelDeviceList
								  orderby element.AbsX + element.AbsWidth descending
								  select element;
					var querym2 = from element in m_SelectedPanelDeviceList
								  orderby element.AbsY + element.AbsHeight descending
								  select element;
					var querym3 = from element in m_SelectedPanelDeviceList
								  orderby element.AbsX
								  select element;
					var querym4 = from element in m_SelectedPanelDeviceList
								  orderby element.AbsY
								  select element;

					// The queries give the selection's rightmost and bottom edges and its smallest
					// X and Y. An overshoot past the right or bottom is trimmed so the group
					// touches that edge; otherwise one past the left or top is trimmed to 0.
					// Example: screen 640 design units wide, rightmost edge 630, delta 15 is cut
					// to 10.
					if (querym1.First().AbsX + querym1.First().AbsWidth + xDelta > (int)(this.ClientRectangle.Width / ZoomFactor))
					{
						xDelta = (int)(this.ClientRectangle.Width / ZoomFactor) - (querym1.First().AbsX + querym1.First().AbsWidth);
					}
					else if (querym3.First().AbsX + xDelta < 0)
					{
						xDelta = 0 - querym3.First().AbsX;
					}

					// y-axis multipl device movement constraints check
					if (querym2.First().AbsY + querym2.First().AbsHeight + yDelta > (int)(this.ClientRectangle.Height / ZoomFactor))
					{
						yDelta = (int)(this.ClientRectangle.Height / ZoomFactor) - (querym2.First().AbsY + querym2.First().AbsHeight);
					}
					else if (querym4.First().AbsY + yDelta < 0)
					{
						yDelta = 0 - querym4.First().AbsY;
					}

					// Each selected device keeps IsDragging set, so a following move event from
					// any of them continues the same group drag.
					foreach (var each in m_SelectedPanelDeviceList)
					{
						each.UIControl.Move(xDelta, yDelta);
						each.UIControl.IsDragging = true;
					}
				}
			}
		}
		/// <summary>
		/// A right release opens the device menu at the click point. If a drag was under way, it
		/// ends it for every selected device and records one bounds-changed undo entry, using the
		/// first selected device's AbsX/AbsY minus its meta object's AbsX/AbsY as the shared
		/// offset; a zero offset records nothing.
		/// </summary>
		public void panelDevice_MouseUp(Object sender, MouseEventArgs e)
		{
			PanelDevice panelDevice = (PanelDevice)sender;
			if (e.Button == MouseButtons.Right)
			{
				Point point = new Point(e.X, e.Y);
				contextMenuDevice.Show((Control)panelDevice, point);
			}
			List<int> deviceIdList = new List<int>();
			int totalXOffset = 0;
			int totalYOffset = 0;
			bool insertCommand = false;
			if (panelDevice.UIControl.IsDragging)
			{
				if (this.SelectedPanelDeviceList.Count > 0)
				{
					totalXOffset = this.SelectedPanelDeviceList[0].AbsX - this.SelectedPanelDeviceList[0].MetaObject.AbsX;
					totalYOffset = this.SelectedPanelDeviceList[0].AbsY - this.SelectedPanelDeviceList[0].MetaObject.AbsY;
					if (totalXOffset != 0 || totalYOffset != 0)
					{
						insertCommand = true;
					}
				}
				foreach (PanelDevice element in this.m_SelectedPanelDeviceList)
				{
					element.UIControl.StopMoving();
					element.UIControl.IsDragging = false;
					deviceIdList.Add(element.MetaObject.Id);
				}
				// Both operands are bool, so the non-short-circuit & gives the same result as &&.
				if (deviceIdList.Count > 0 & insertCommand)
				{
					this.InsertBoundsChangedCommandToUndoStack(deviceIdList, totalXOffset, totalYOffset, 0, 0, this);
				}
			}
			TrackSelection();
		}

		/// <summary>
		/// A press on empty screen area first clears the selection. With a toolbox item pending, a
		/// single-point device is created at the click, or a multi-point device switches to point
		/// collection; otherwise a rubber band starts at the click.
		/// </summary>
		public void screen_MouseDown(Object sender, MouseEventArgs e)
		{
			DeselectAllPanelDevices();

			if (m_bIsToolboxItemSelected)
			{
				IVsToolbox2 toolbox = (IVsToolbox2)m_ServiceProvider.GetService(typeof(SVsToolbox));
				if (toolbox != null)
				{
					Microsoft.VisualStudio.OLE.Interop.IDataObject dao;
					toolbox.GetData(out dao);

					if (dao != null)
					{
						OleDataObject data = new OleDataObject(dao);
						if (data.GetDataPresent(typeof(JALROTIX.PanelDeviceLibrary.PanelDeviceInfo)))
						{
							JALROTIX.PanelDeviceLibrary.PanelDeviceInfo info = (JALROTIX.PanelDeviceLibrary.PanelDeviceInfo)data.GetData(typeof(JALROTIX.PanelDeviceLibrary.PanelDeviceInfo));

							if (!info.MultiPointDevice)
							{
								if (!CheckDeviceInfo(info))
									return;

								// Example: zoom 2, grid cell 5 (step 10), click at (57, 33) rounds
								// to design (28, 16) and, with the grid shown, floors to (20, 10).
								Point pt = new Point((int)Math.Round(e.X / this.ZoomFactor), (int)Math.Round(e.Y / this.ZoomFactor));
								if (m_screenEditor.IsGridVisible)
								{
									int gridCellWidth = (int)m_ScreenMetaObject.GridCellWidth * 2;
									int gridCellHeight = (int)m_ScreenMetaObject.GridCellHeight * 2;
									pt.X = (pt.X / gridCellWidth) * gridCellWidth;
									pt.Y = (pt.Y / gridCellHeight) * gridCellHeight;
								}

								PanelDevice deviceAdded = CreatePanelDevice(info.DeviceEnum, pt.X, pt.Y, 0, 0, null, 0, true);

								PostCreateDevice(deviceAdded);
							}
							else
							{
								// No device exists yet: screen_MouseUp adds the points, building a
								// line after two of them and a freehand shape on release, while
								// polygon and polyline wait for a double-click.
								this.m_bDrawingMultiPoint = true;

								if (info.DeviceEnum == DeviceManager.EnumPanelDeviceType.Polygon)
								{
									this.m_enumMultiPointTool = MultiPointTool.Polygon;
								}
								else if (info.DeviceEnum == DeviceManager.EnumPanelDeviceType.Polyline)
								{
									this.m_enumMultiPointTool = MultiPointTool.PolyLine;
								}
								else if (info.DeviceEnum == DeviceManager.EnumPanelDeviceType.Line)
								{
									this.m_enumMultiPointTool = MultiPointTool.Line;
								}
								else if (info.DeviceEnum == DeviceManager.EnumPanelDeviceType.FreeForm)
								{
									this.m_enumMultiPointTool = MultiPointTool.FreeHand;
								}
							}
							// Once toolbox data of this type is found, the rubber band is not
							// started, even when CheckDeviceInfo rejected the device.
							return;
						}
					}
				}
			}

			// The anchor stays in client pixels, the same space as the device Bounds tested on
			// mouse-up.
			m_ptRubberBand.X = e.X;
			m_ptRubberBand.Y = e.Y;
			m_bRubberband = true;
			m_rectRubberband.Width = 0;
			m_rectRubberband.Height = 0;
		}
		/// <summary>
		/// In freehand mode every move is recorded as a point; other multi-point tools only
		/// repaint. Otherwise, with a rubber band active, the rectangle is rebuilt from the anchor
		/// to the cursor and repainted.
		/// </summary>
		public void screen_MouseMove(Object sender, MouseEventArgs e)
		{
			if (m_bDrawingMultiPoint)
			{
				if (this.m_enumMultiPointTool == MultiPointTool.FreeHand)
				{
					this.m_ListMultiPoints.Add(new Point(e.X, e.Y));
				}

				this.Invalidate();
			}
			else
			{
				if (m_bRubberband)
				{
					// Location is reset to the anchor on each move because NormalizeRect may have
					// shifted it on the previous one.
					m_rectRubberband.Location = m_ptRubberBand;
					Point ptMove = new Point(e.X, e.Y);
					m_rectRubberband.Width = ptMove.X - m_ptRubberBand.X;
					m_rectRubberband.Height = ptMove.Y - m_ptRubberBand.Y;
					NormalizeRect(ref m_rectRubberband);
					this.Invalidate();
				}
			}
		}
		/// <summary>
		/// In multi-point mode, adds the release point and completes a line at two points or a
		/// freehand shape at once. Otherwise it selects the devices touched by the rubber band,
		/// ends the band, and on a right release opens the screen menu, or the device menu on the
		/// first selected device when something is selected.
		/// </summary>
		public void screen_MouseUp(Object sender, MouseEventArgs e)
		{
			if (m_bDrawingMultiPoint)
			{
				this.m_ListMultiPoints.Add(new Point(e.X, e.Y));

			    if (m_enumMultiPointTool == MultiPointTool.Line)
				{
					if (m_ListMultiPoints.Count == 2)
					{
						this.CreateMultiPointDevice();
					}
				}
				else if (m_enumMultiPointTool == MultiPointTool.FreeHand)
				{
					this.CreateMultiPointDevice();
				}

				this.Invalidate();
			}
			else
			{
				if (m_bRubberband)
				{
					Rectangle rect;
					List<PanelDevice> selectedDevices = new List<PanelDevice>();
					foreach (PanelDevice panelDevice in this.Controls.OfType<PanelDevice>())
					{
						rect = panelDevice.Bounds;
						rect = RectangleToScreen(rect);
						rect = RectangleToClient(rect);
						// Any overlap selects a device; it does not have to lie fully inside the
						// band.
						if (m_rectRubberband.IntersectsWith(rect))
						{
							selectedDevices.Add(panelDevice);
						}
					}
					this.SelectDevices(selectedDevices);
				}
				m_bRubberband = false;
				if (e.Button == MouseButtons.Right)
				{
					// Stored in client pixels; PastePanelDevices treats it as the target for the
					// pasted group's top-left corner.
					m_ContextMenuPastePoint.X = e.X;
					m_ContextMenuPastePoint.Y = e.Y;

					if (this.m_SelectedPanelDeviceList.Count == 0)
					{
						contextMenuScreen.Show((Control)this, m_ContextMenuPastePoint);
					}
					else
					{
						contextMenuDevice.Show(this.m_SelectedPanelDeviceList.First(), new Point(0, 0));
					}
				}
				this.Invalidate();

				TrackSelection();
			}
		}
		/// <summary>
		/// Checks whether the toolbox holds a PanelDeviceInfo and sets the cross cursor and
		/// m_bIsToolboxItemSelected to match; when the toolbox returns no data the flag stays false
		/// and the cursor is left as it is.
		/// </summary>
		public void screen_MouseEnter(Object sender, EventArgs e)
		{
			m_bIsToolboxItemSelected = false;
			IVsToolbox2 toolbox = (IVsToolbox2)m_ServiceProvider.GetService(typeof(SVsToolbox));
			Microsoft.VisualStudio.OLE.Interop.IDataObject dao;
			toolbox.GetData(out dao);
			if (dao != null)
			{
				OleDataObject data = new OleDataObject(dao);
				if (data.GetDataPresent(typeof(JALROTIX.PanelDeviceLibrary.PanelDeviceInfo)))
				{
					m_bIsToolboxItemSelected = true;
					this.Cursor = Cursors.Cross;
				}
				else
				{
					m_bIsToolboxItemSelected = false;
					this.Cursor = m_OldCursor;
				}
			}
		}
		public void screen_MouseLeave(Object sender, EventArgs e)
		{
			this.Cursor = m_OldCursor;
		}
		/// <summary>
		/// A double-click ends point collection for polygon and polyline tools, building the device
		/// from the points gathered so far.
		/// </summary>
		public void screen_MouseDoubleClick(Object sender, MouseEventArgs e)
		{
			if (m_bDrawingMultiPoint)
			{
				if (m_enumMultiPointTool == MultiPointTool.Polygon
					|| m_enumMultiPointTool == MultiPointTool.PolyLine)
				{
					this.CreateMultiPointDevice();
				}
			}
		}
		/// <summary>
		/// Deselects and stops dragging on each device child, empties the selection list, raises
		/// the selection-changed event and republishes the screen meta object to the property
		/// browser.
		/// </summary>
		public void DeselectAllPanelDevices()
		{
			foreach (PanelDevice element in this.Controls.OfType<PanelDevice>())
			{
				element.UIControl.DeSelect();
				element.UIControl.IsDragging = false;
			}
			m_SelectedPanelDeviceList.Clear();

			IScreenEditorService screenEditorService = Package.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
			screenEditorService.FirePanelDeviceSelectionChangedEvent();
			this.TrackSelection();
		}
		public void SelectAllPanelDevices()
		{
			// Selects every device child through SelectDevices, which raises a single
			// selection-changed event for the whole set.
			this.SelectDevices(this.Controls.OfType<PanelDevice>().ToList());
		}
		public int GetSelectedPanelDeviceCount()
		{
			return m_SelectedPanelDeviceList.Count;
		}
		public int GetPanelDeviceCount()
		{
			var query = from element in this.Controls.OfType<PanelDevice>()
						select element;
			return query.Count();
		}
		/// <summary>
		/// Adds one device to the selection. A device already in the list is only re-selected in
		/// its UI and republished, with no event; a new one loads its properties first if
		/// uninitialized, and an Email meta object also updates its attachment property status.
		/// </summary>
		public void SelectDevice(PanelDevice device)
		{
			device.UIControl.Select();
			if (!m_SelectedPanelDeviceList.Contains(device))
			{
				m_SelectedPanelDeviceList.Add(device);
				if (!device.Initialized)
				{
					device.GetProperties();
				}
				if (device.MetaObject is JALROTIX.PanelDeviceLibrary.MetaObjects.MOEmail)
				{
					((JALROTIX.PanelDeviceLibrary.MetaObjects.MOEmail)device.MetaObject).UpdateAttachmentPropertyStatus();
				}

				IScreenEditorService screenEditorService = Package.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
				screenEditorService.FirePanelDeviceSelectionChangedEvent();
			}

			this.TrackSelection();
		}
		/// <summary>
		/// Deselects the device's UI and stops its drag in all cases; the event fires only when the
		/// device was in the list, but the property browser is republished either way.
		/// </summary>
		public void DeselectDevice(PanelDevice device)
		{
			device.UIControl.DeSelect();
			device.UIControl.IsDragging = false;
			if (m_SelectedPanelDeviceList.Contains(device))
			{
				m_SelectedPanelDeviceList.Remove(device);
				IScreenEditorService screenEditorService = Package.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
				screenEditorService.FirePanelDeviceSelectionChangedEvent();
			}

			this.TrackSelection();
		}
		/// <summary>
		/// Replaces the list contents with the given devices, selecting each in its UI and loading
		/// properties of uninitialized ones, then raises one selection-changed event. DeSelect is
		/// not called on devices that drop out of the list.
		/// </summary>
		public void SelectDevices(List<PanelDevice> devices)
		{
			m_SelectedPanelDeviceList.Clear();
			foreach(PanelDevice device in devices)
			{
				device.UIControl.Select();
				m_SelectedPanelDeviceList.Add(device);
				if (!device.Initialized)
				{
					device.GetProperties();
				}
			}

			IScreenEditorService screenEditorService = Package.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
			screenEditorService.FirePanelDeviceSelectionChangedEvent();
			this.TrackSelection();
		}

		/// <summary>
		/// Reads the VersionSupportAttribute on the enum member for this device type by reflection.
		/// A member without the attribute gets the platform value used for universal support; the
		/// device is allowed when the attribute carries that value or when its Platform equals the
		/// current application series number.
		/// </summary>
		static bool platformSupported(DeviceManager.EnumPanelDeviceType type, int currentAppSeries)
		{
			FieldInfo fi = type.GetType().GetField(type.ToString());
			VersionSupportAttribute va = null;
			if (fi != null)
			{
				object[] attrs = fi.GetCustomAttributes(typeof(VersionSupportAttribute), false);
				if (attrs.Length > 0)
				{
					va = attrs[0] as VersionSupportAttribute;
				}
			}
			if (va == null)
			{
				// device without a version support attribute is considered to be supported on all platform
				va = new VersionSupportAttribute();
				va.Platform = PlatformSupported.PVcAndPV800;
			}

			if (PlatformSupported.PVcAndPV800 == va.Platform)
				return true;

			if (currentAppSeries == (int)va.Platform)
				return true;

			return false;
		}

		/// <summary>
		/// True only when the settings service exists and the current driver name equals one exact,
		/// case-sensitive string; a missing service gives false.
		/// </summary>
		static bool IsCompactLogix()
		{
			ISettingsService settingsService = Package.GetGlobalService(typeof(SSettingsService)) as ISettingsService;
			if (settingsService == null)
				return false;
			
			string DriverName = settingsService.GetCurrentCHMIDriverName();

			return (DriverName.Equals("Allen-Bradley CompactLogix"));
		}

		/// <summary>
		/// Asks the global data service for the current application series; returns 0 when the
		/// service is missing or the call throws.
		/// </summary>
		static int CurrentAppSeries()
		{
			int iCurrentAppSeries = 0;
			try
			{
				IPVcGlobalDataService iPVcGlobalDataService = Package.GetGlobalService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
				if (iPVcGlobalDataService != null)
				{
					iPVcGlobalDataService.GetCurrentApplicationSeries(ref iCurrentAppSeries);
				}
			}
			catch(System.Exception ex)
			{
				iCurrentAppSeries = 0;
			}
			return iCurrentAppSeries;
		}

		/// <summary>
		/// Factory used when loading, placing, drawing, pasting, placing UDOs and recreating for
		/// undo. It refuses types the current series does not support, creates and adds a
		/// PanelDevice as the front child, optionally records an add undo entry, and removes Email
		/// devices again when the driver check matches. Callers pass deviceId 0 for a new device
		/// and a runtime id when loading one; every refusal returns null.
		/// </summary>
		public PanelDevice CreatePanelDevice(DeviceManager.EnumPanelDeviceType devType, int nPosX, int nPosY,
			int nWidth, int nHeight, List<Point> listPoints, int deviceId, bool bUndoableCommand)
		{
			// check platform
			int iCurrentAppSeries = CurrentAppSeries();

			if (!platformSupported(devType, iCurrentAppSeries))
			{
				// device not supported on the current platform, warn the user
				string deviceNotSupported = String.Format(PVcPanelDeviceLibStrRes.DevicePlatFormNotSupport, DeviceManager.PanelDeviceInfo[devType].DisplayName);
				string strProductName = SystemInfo.CurrentApplicationName;
				MessageBox.Show(deviceNotSupported, strProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return null;
			}

			PanelDevice panelDevice = new PanelDevice();

			// When PanelDevice.Create fails, an error box is shown and nothing is added to
			// Controls.
			if (!panelDevice.Create(this, devType, nPosX, nPosY, nWidth, nHeight, listPoints, m_ScreenMetaObject.Id, deviceId))
			{
				MessageBox.Show(PVcPanelDeviceLibStrRes.FailedCreateDeviceMessage,
					PVcPanelDeviceLibStrRes.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}

			if (panelDevice.MetaObject != null)
			{
				// UpdateAttribuetDynamicByVersion receives the same series number used for the
				// platform check above.
				panelDevice.MetaObject.UpdateAttribuetDynamicByVersion(iCurrentAppSeries);
			}

			this.Controls.Add(panelDevice);
			// BringToFront moves the new child to index 0 of Controls, the front position; the
			// z-order code below treats lower child indices as nearer the front.
			panelDevice.BringToFront();

			// The add entry is pushed before the Email check, so when that check deletes the
			// device with bUndoableCommand true, a delete entry lands on the undo stack after the
			// add.
			if (bUndoableCommand)
			{
				List<int> listId = new List<int>();
				listId.Add(panelDevice.MetaObject.Id);
				InsertAddCommandToUndoStack(listId, this);
			}

			// if CompactLogix is current driver, and this device is email button, delete it
			if (devType == DeviceManager.EnumPanelDeviceType.Email && IsCompactLogix())
			{
				List<PanelDevice> DeleteDevices = new List<PanelDevice>();
				DeleteDevices.Add(panelDevice);
				this.DeletePanelDevices(DeleteDevices, bUndoableCommand);
				// The message is skipped during InitScreen, so loading a screen with such a device
				// deletes it from the runtime without a dialog.
				if (m_bScreenIsInitializing == false)
				{
					string strProductName = SystemInfo.CurrentApplicationName;
					MessageBox.Show(PVcPanelDeviceLibStrRes.EmailButtonErrorOfCompactLogix, strProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				return null;
			}

			return panelDevice;
		}

		/// <summary>
		/// Needs at least two points; with fewer it only ends the tool through PostCreateDevice.
		/// Points are rebased so the smallest X and Y become 0 and then divided by zoom; the
		/// location is that minimum divided by zoom and the size is the largest rebased coordinate
		/// plus 1.
		/// </summary>
		public PanelDevice CreateMultiPointDevice()
		{
			if (this.m_ListMultiPoints.Count <= 1)
			{
				this.PostCreateDevice(null);
				return null;
			}

			PanelDevice panelDevice = null;

			IPVcPanelDevices panelDevices = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
			if (panelDevices != null)
			{
				// reset coords
				List<Point> points = new List<Point>();

				// Example at zoom 2: points (100, 80) and (160, 180) give location (50, 40),
				// rebased points (0, 0) and (30, 50), and a size of 31 x 51.
				int left = m_ListMultiPoints.Min(item => item.X);
				int top = m_ListMultiPoints.Min(item => item.Y);

				// Change coords accordingly to zoomFactor
				points = m_ListMultiPoints.Select(x => new Point((int)Math.Round((x.X - left) / this.ZoomFactor), (int)Math.Round((x.Y - top) / this.ZoomFactor))).ToList();

				left = (int)Math.Round(left / this.ZoomFactor);
				top = (int)Math.Round(top / this.ZoomFactor);

				int width = points.Max(item => item.X) + 1;
				int height = points.Max(item => item.Y) + 1;

				// The tool chosen in screen_MouseDown picks the device type; each case creates the
				// device with an undo entry.
				switch (m_enumMultiPointTool)
				{
					case MultiPointTool.Polygon:
						panelDevice = CreatePanelDevice(DeviceManager.EnumPanelDeviceType.Polygon,
							left, top, width, height, points, 0, true);
						break;

					case MultiPointTool.FreeHand:
						panelDevice = CreatePanelDevice(DeviceManager.EnumPanelDeviceType.FreeForm,
							left, top, width, height, points, 0, true);
						break;

					case MultiPointTool.PolyLine:
						panelDevice = CreatePanelDevice(DeviceManager.EnumPanelDeviceType.Polyline,
							left, top, width, height, points, 0, true);
						break;

					case MultiPointTool.Line:
						panelDevice = CreatePanelDevice(DeviceManager.EnumPanelDeviceType.Line,
							left, top, width, height, points, 0, true);
						break;
				}

				// PostCreateDevice runs even when creation returned null, so the tool state is
				// reset in either case.
				this.PostCreateDevice(panelDevice);
			}

			return panelDevice;
		}
		/// <summary>
		/// Passes the live selection list; DeletePanelDevices reads it completely before
		/// DeselectAllPanelDevices clears it at the end.
		/// </summary>
		public void DeleteSelectedPanelDevices(bool bUndoableCommand)
		{
			DeletePanelDevices(m_SelectedPanelDeviceList, bUndoableCommand);
		}

		/// <summary>
		/// Deletes the devices in the runtime first, and only when that succeeds saves a recreation
		/// record per device and removes the controls. The undo entry is pushed whenever requested
		/// and the service exists; the selection is cleared, the control refreshed, the function
		/// key list reloaded and the selection event raised in all cases.
		/// </summary>
		public void DeletePanelDevices(List<PanelDevice> listDevices, bool bUndoableCommand)
		{
			List<string> dataList;
			IPVcPanelDevices panelDevices = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;

			if (panelDevices != null)
			{
				List<int> lisIds = listDevices.Select(x => x.MetaObject.Id).ToList();

				bool rtn = panelDevices.DeletePanelDevices(m_ScreenMetaObject.Id, lisIds, out dataList);
				if (rtn)
				{
					int deviceDataListIndex = 0;
					foreach (PanelDevice element in listDevices)
					{
						DeviceRecreationBlob record = new DeviceRecreationBlob();
						record.m_DeletedDevice = new Device();
						record.m_DeletedDevice.Id = element.MetaObject.Id;
						record.m_DeletedDevice.DeviceType = DeviceManager.FindPanelDeviceInfoByDesignTimeType(element.MetaObject.GetType()).DeviceType;
						// Each child index is read before any removal, so every record holds the
						// position the device had in the full child list.
						record.m_ZIndex = this.Controls.GetChildIndex(element);
						// dataList is read by position, so the runtime has to return one data
						// string per id in the same order as lisIds.
						record.m_DeviceData = dataList[deviceDataListIndex];
						this.DeviceRecreationBlobList.Add(record);
						++deviceDataListIndex;
					}
					// Removal is a separate pass so the child indices recorded above are not
					// shifted by earlier removals.
					foreach (PanelDevice element in listDevices)
					{
						this.Controls.Remove(element);
						element.Delete();
					}
				}
				if (bUndoableCommand)
				{
					this.InsertDeleteCommandToUndoStack(lisIds, this);
				}
			}

			this.DeselectAllPanelDevices();

			m_SelectedPanelDeviceList.Clear();
			Refresh();

			IDeviceDataService designServiceProvider = this as IDeviceDataService;
			designServiceProvider.RefreshFunctionKeyList();

			IScreenEditorService screenEditorService = Package.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
			screenEditorService.FirePanelDeviceSelectionChangedEvent();
		}

		/// <summary>
		/// Collects the selected devices' ids from back to front, asks for a name and, if a library
		/// object with that name exists (compared ignoring case), asks whether to overwrite it. Yes
		/// removes the old entry, adds the new one and shows the library; No adds nothing. Returns
		/// true whenever the dialog was confirmed and the UDO collection was read.
		/// </summary>
		public bool AddUDOToLibrary()
		{
			IScreenEditorService screenEditorService = Package.GetGlobalService(typeof(SScreenEditorService)) as IScreenEditorService;
			IPVcScreenManager screenManager = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;

			if (screenEditorService == null || screenManager == null)
				return false;

			// Descending child index puts the backmost device first in udoIds.
			var query = from element in m_SelectedPanelDeviceList.OfType<PanelDevice>()
						orderby this.Controls.GetChildIndex(element) descending
						select element;

			List<int> udoIds = new List<int>();
			foreach (var each in query)
			{
				udoIds.Add(each.MetaObject.Id);
			}

			UDONameDialog dlg = new UDONameDialog();
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				int udoId = 0;
				List<Device> deviceList;
				bool rtn = false;
				bool isValid = true;

				rtn = screenManager.GetUDOCollection(out deviceList);
				if (!rtn)
					return false;

				// Only the first name match is considered; the loop breaks after the prompt either
				// way.
				foreach (JALROTIX.CommonLibrary.Runtime.Device dev in deviceList)
				{
					string udoName = string.Empty;
					screenManager.GetUDOName(dev.Id, out udoName);
					if (!udoName.Equals(dlg.UDOName, StringComparison.OrdinalIgnoreCase))
						continue;
					
					if (MessageBox.Show(PVcScreenEditorPkgStrRes.OverWriteUDO, 
						PVcScreenEditorPkgStrRes.Confirm, 
						MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						int delDevId = dev.Id;
						screenManager.RemoveUDOFromLibrary(delDevId, udoName);
						isValid = true;
						break;
					}
					else
					{
						isValid = false;
						break;
					}
				}

				// isValid starts true, so a name with no match is added directly without a prompt.
				if (isValid)
				{
					screenManager.AddUDOToLibrary(m_ScreenMetaObject.Id, udoIds, dlg.UDOName, out udoId);
					screenEditorService.ShowUDOLib(true);
				}
				dlg.Dispose();
				screenEditorService.RefreshUDOLib();

				return true;
			}

			return false;
		}
		/// <summary>
		/// Places a user-defined object from the library on this screen with its top-left corner
		/// at (x, y): the runtime copies its devices onto the screen; they are shown, selected and
		/// undone together. Returns false when the runtime makes no device.
		/// </summary>
		public bool CreateUDO(int udoId, int x, int y)
		{
			IPVcScreenManager screenManager = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
			List<Device> udoDevices;
			if (screenManager == null || !screenManager.CreateUDO(m_ScreenMetaObject.Id, udoId, x, y, out udoDevices))
				return false;

			List<int> deviceIds = new List<int>();
			foreach (Device dev in udoDevices)
			{
				// Children are created with bUndoableCommand false; ids whose creation fails are
				// left out of both the selection and the undo entry.
				PanelDevice panelDevice = this.CreatePanelDevice(
					DeviceManager.FindPanelDeviceInfoByDeviceType(dev.DeviceType).DeviceEnum, 0, 0, 0, 0, null, dev.Id, false);
				if (panelDevice != null)
				{
					deviceIds.Add(dev.Id);
				}
			}
			this.Refresh();
			this.SelectDevices(this.Controls.OfType<PanelDevice>().Where(d => deviceIds.Contains(d.MetaObject.Id)).ToList());
			if (deviceIds.Count > 0)
			{
				this.InsertAddCommandToUndoStack(deviceIds, this);
			}
			return deviceIds.Count > 0;
		}
		/// <summary>
		/// Ends any toolbox or multi-point placement: clears the toolbox selection, restores the
		/// cursor and empties the point list. A created device is then selected and focus returns
		/// to the editor pane, which requires m_ServiceProvider to be an EditorPane.
		/// </summary>
		public void PostCreateDevice(PanelDevice device)
		{
			IVsToolbox2 toolbox = (IVsToolbox2)m_ServiceProvider.GetService(typeof(SVsToolbox));
			if (toolbox != null)
			{
				// clear selecteditem
				toolbox.SelectItem(null);
			}

			m_bIsToolboxItemSelected = false;
			this.Cursor = m_OldCursor;
			m_bDrawingMultiPoint = false;
			m_ListMultiPoints.Clear();

			if (device != null)
			{
				SelectDevice(device);

				// set focus back to screen
				EditorPane ep = (EditorPane)m_ServiceProvider;
				ep.SetFocus();
				TrackSelection();
			}
		}
		/// <summary>
		/// Same reset as PostCreateDevice without selecting anything; panelDevice_MouseDown uses it
		/// when a device is pressed while a toolbox item is pending.
		/// </summary>
		public void ReleaseToolBoxSelectedDevice()
		{
			IVsToolbox2 toolbox = (IVsToolbox2)m_ServiceProvider.GetService(typeof(SVsToolbox));
			if (toolbox != null)
			{
				// clear selecteditem
				toolbox.SelectItem(null);
			}

			m_bIsToolboxItemSelected = false;
			this.Cursor = m_OldCursor;
			m_bDrawingMultiPoint = false;
			m_ListMultiPoints.Clear();
		}
		#endregion
		#region Graphic Drawing
		/// <summary>
		/// Paints in layers: a border for every screen except numbers 1001 and 1002, drawn through
		/// a DC taken with GetDCEx; then, except for screen 1000, the grid, the rubber band or
		/// resize outline, phantom outlines of the diagnostics panel and alarm banner, dotted
		/// frames around selected devices that are not moving, and the multi-point preview.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if (m_ScreenMetaObject.ScreenNum != 1001 && m_ScreenMetaObject.ScreenNum != 1002)
			{
				IntPtr h_screenDevice = this.Handle;
				IntPtr h_screenDevice_DC = NativeMethods.GetDCEx(h_screenDevice, IntPtr.Zero, 1027);
				using (Graphics graphics_outF = Graphics.FromHdc(h_screenDevice_DC))
				{
					// Width-1 and Height-1 keep the right and bottom edges inside the control,
					// because DrawRectangle covers one pixel beyond the given width and height.
					Rectangle rect = new Rectangle(0, 0, this.Width-1, this.Height-1);
					if (m_ScreenMetaObject.ScreenNum == 1000)
					{
						graphics_outF.DrawRectangle(m_BorderPenBanner, rect);
					}
					else
					{
						graphics_outF.DrawRectangle(m_BorderPen, rect);
					}
				}
				// The DC is released after the Graphics made from it has been disposed by the
				// using block.
				NativeMethods.ReleaseDC(h_screenDevice, h_screenDevice_DC);
			}

			if (m_ScreenMetaObject.ScreenNum == 1000)
				return;

			if (m_screenEditor.IsGridVisible)
			{
				DrawGrid(e);
			}

			if (m_bRubberband)
			{
				e.Graphics.DrawRectangle(m_RubberbandPen, m_rectRubberband);
			}
			else if (this.IsResizing)
			{
				e.Graphics.DrawRectangle(m_RubberbandPen, this.RectResize);
			}

			int screenNum = m_ScreenMetaObject.ScreenNum;

			// The GetType comparisons exclude DiagnosticsDevice and AlarmBannerDevice instances,
			// so those screens draw no phantom outlines at all.
			if (this.GetType() != typeof(DiagnosticsDevice) && this.GetType() != typeof(AlarmBannerDevice))
			{
				// Draw phantom rectangle outlines for Diagnostics Panel and Alarm Banner when visible on other screens
				if (screenNum != 1001 && m_DiagDisplayPhantom)
				{
					// A pen is created and disposed on each paint for the solid diagnostics
					// outline.
					Pen pen = new Pen(Color.Black, 1.0f);
					e.Graphics.DrawRectangle(pen, m_DiagPhantomLeft, m_DiagPhantomTop, m_DiagPhantomWidth - 2, m_DiagPhantomHeight);
					pen.Dispose();
				}

				if (screenNum != 1002 && m_AlarmDisplayPhantom)
				{
					// The alarm banner outline uses a 5-on, 5-off dash pattern, unlike the solid
					// diagnostics outline.
					float[] dashValues = {5, 5, 5, 5};
					Pen pen = new Pen(Color.Black, 1.0f);
					pen.DashPattern = dashValues;

					e.Graphics.DrawRectangle(pen, m_AlarmPhantomLeft, m_AlarmPhantomTop, m_AlarmPhantomWidth - 2, m_AlarmPhantomHeight);
					pen.Dispose();
				}
			}
				
			// Selection frames are skipped during a resize and for devices that are dragging or
			// being moved by keys; each frame is the device bounds inflated by 2 on every side.
			if (!this.IsResizing)
			{
				foreach(PanelDevice device in m_SelectedPanelDeviceList)
				{
					if (!device.UIControl.IsDragging && !device.UIControl.IsMoving)
					{
						Rectangle displayDeviceRect = device.Bounds;
						displayDeviceRect.Inflate(new Size(2, 2));
						e.Graphics.DrawRectangle(m_SelectionPen, displayDeviceRect);
					}
				}
			}

			// Freehand previews as a connected polyline once it has two points; other tools show
			// each point as a filled 5 x 5 square, a 1 x 1 rectangle inflated by 2 on each side.
			if (m_bDrawingMultiPoint)
			{
				if (this.m_enumMultiPointTool == MultiPointTool.FreeHand)
				{
					if (this.m_ListMultiPoints.Count > 1)
					{
						e.Graphics.DrawLines(Pens.Black, this.m_ListMultiPoints.ToArray());
					}
				}
				else
				{
					foreach (Point point in m_ListMultiPoints)
					{
						Rectangle rect = new Rectangle(point.X, point.Y, 1, 1);
						rect.Inflate(new Size(2, 2));
						e.Graphics.DrawRectangle(Pens.Black, rect);
						e.Graphics.FillRectangle(Brushes.Black, rect);
					}
				}
			}
		}
		#endregion
		#region PanelDevice Resource Handling
		/// <summary>
		/// Creates each device's labels when the screen becomes visible and releases them when it
		/// is hidden; ToList takes a snapshot of the children before iterating.
		/// </summary>
		private void PanelDeviceResourceHandler(bool isVisible)
		{
			if (isVisible)
			{
				foreach (var panelDevice in this.Controls.OfType<PanelDevice>().ToList())
				{
					if (panelDevice.UIControl != null)
					{
						panelDevice.UIControl.CreateLabels();
					}
				}
			}
			else
			{
				foreach (var panelDevice in this.Controls.OfType<PanelDevice>().ToList())
				{
					if (panelDevice.UIControl != null)
					{
						panelDevice.UIControl.ReleaseLabels();
					}
				}
			}
		}

		/// <summary>
		/// On becoming visible, copies the phantom flag and bounds from the editor's diagnostics
		/// device on screen 1001 and alarm banner device on screen 1002 so OnPaint can outline
		/// them; the values are kept while hidden. Labels are created or released to match
		/// visibility in both cases.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
 			base.OnVisibleChanged(e);
			if (this.Visible)
			{
				// Diagnostics Device or Alarm Banner Device should already have initialized their values
				// Account for the situation when ScreenDevice is instantiated and  
				// Diagnostics Device or Alarm Banner Device is not yet initialized
				foreach (Control control in m_screenEditor.Controls)
				{
					if (control is DiagnosticsDevice)
					{
						DiagnosticsDevice diagnosticsDevice = (DiagnosticsDevice)control;
						DiagnosticsMetaObject diagMetaObject = (DiagnosticsMetaObject)diagnosticsDevice.m_ScreenMetaObject;
						if (diagMetaObject.ScreenNum == 1001)
						{
							m_DiagDisplayPhantom = diagMetaObject.DisplayPhantom;
							m_DiagPhantomHeight = diagMetaObject.AbsHeight;
							m_DiagPhantomLeft = diagMetaObject.AbsX;
							m_DiagPhantomTop = diagMetaObject.AbsY;
							m_DiagPhantomWidth = diagMetaObject.AbsWidth;
						}
					}
					else if (control is AlarmBannerDevice)
					{
						AlarmBannerDevice alarmBannerDevice = (AlarmBannerDevice)control;
						AlarmBannerMetaObject alarmMetaObject = (AlarmBannerMetaObject)alarmBannerDevice.m_ScreenMetaObject;
						if (alarmMetaObject.ScreenNum == 1002)
						{
							m_AlarmDisplayPhantom = alarmMetaObject.DisplayPhantom;
							m_AlarmPhantomHeight = alarmMetaObject.AbsHeight;
							m_AlarmPhantomLeft = alarmMetaObject.AbsX;
							m_AlarmPhantomTop = alarmMetaObject.AbsY;
							m_AlarmPhantomWidth = alarmMetaObject.AbsWidth;
						}
					}
				}
			}

			PanelDeviceResourceHandler(this.Visible);
		}

		#endregion
		#region Keyboard Handling
		/// <summary>
		/// On key-down, applies the key to every selected device. With the grid shown, each arrow
		/// combination uses the snap delta; without it, plain arrows step 5 units and Ctrl steps 1.
		/// Shift resizes instead of moving. Combinations with Alt match no case, and every key is
		/// still passed to the base class.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message m, Keys keyData)
		{
			// Hint: All Users' idea to process 
			//		<up>, <down>, <left>, <right>, <ctrl> + <up>, <ctrl> + <down>...are the same
			//		So we can declare up 16 plans to control the screen
			//		KeyDown event:
			//			<up>: Move the device up
			//			<ctrl> + <up>: move the device up in pixels
			//			<lshift> + <up>: resize the device one grid length
			//			<ctrl> + <lshift> + <up>: resize the device one pixel
			//		The others are the same as that of <up>

			if ((m.Msg == WM_KEYDOWN) || (m.Msg == WM_SYSKEYDOWN))
			{
				// Delete is acted on once after the loop so the selection list is not changed
				// while being iterated; with nothing selected the loop never runs and Delete does
				// nothing.
				bool needDelete = false;
				foreach (var each in m_SelectedPanelDeviceList)
				{
					// Computed for every key; non-arrow keys give 0. For Shift resizing the delta
					// is still measured from the device's position to the next grid line.
					int delta = CalculateNextGridSnapPosition(keyData, each);
					switch (keyData)
					{
						case Keys.Up:
							each.UIControl.IsMoving = true;
							each.UIControl.Move(0, (m_screenEditor.IsGridVisible) ? delta : -5);
							break;
						case Keys.Up | Keys.Control:
							each.UIControl.IsMoving = true;
							each.UIControl.Move(0, (m_screenEditor.IsGridVisible) ? delta : -1);
							break;
						case Keys.Up | Keys.Shift:
							each.UIControl.Resize(0, (m_screenEditor.IsGridVisible) ? delta : -5);
							break;
						case Keys.Up | Keys.Shift | Keys.Control:
							each.UIControl.Resize(0, (m_screenEditor.IsGridVisible) ? delta : -1);
							break;
						case Keys.Down:
							each.UIControl.IsMoving = true;
							each.UIControl.Move(0, (m_screenEditor.IsGridVisible) ? delta : 5);
							break;
						case Keys.Down | Keys.Control:
							each.UIControl.IsMoving = true;
							each.UIControl.Move(0, (m_screenEditor.IsGridVisible) ? delta : 1);
							break;
						case Keys.Down | Keys.Shift:
							each.UIControl.Resize(0, (m_screenEditor.IsGridVisible) ? delta : 5);
							break;
						case (Keys.Down | Keys.Shift | Keys.Control):
							each.UIControl.Resize(0, (m_screenEditor.IsGridVisible) ? delta : 1);
							break;
						case Keys.Left:
							each.UIControl.IsMoving = true;
							each.UIControl.Move((m_screenEditor.IsGridVisible) ? delta : -5, 0);
							break;
						case Keys.Left | Keys.Control:
							each.UIControl.IsMoving = true;
							each.UIControl.Move((m_screenEditor.IsGridVisible) ? delta : -1, 0);
							break;
						case Keys.Left | Keys.Shift:
							each.UIControl.Resize((m_screenEditor.IsGridVisible) ? delta : -5, 0);
							break;
						case Keys.Left | Keys.Shift | Keys.Control:
							each.UIControl.Resize((m_screenEditor.IsGridVisible) ? delta : -1, 0);
							break;
						case Keys.Right:
							each.UIControl.IsMoving = true;
							each.UIControl.Move((m_screenEditor.IsGridVisible) ? delta : 5, 0);
							break;
						case Keys.Right | Keys.Control:
							each.UIControl.IsMoving = true;
							each.UIControl.Move((m_screenEditor.IsGridVisible) ? delta : 1, 0);
							break;
						case Keys.Right | Keys.Shift:
							each.UIControl.Resize((m_screenEditor.IsGridVisible) ? delta : 5, 0);
							break;
						case Keys.Right | Keys.Shift | Keys.Control:
							each.UIControl.Resize((m_screenEditor.IsGridVisible) ? delta : 1, 0);
							break;
						case Keys.Delete:
							needDelete = true;
							break;
					}
				}

				if (needDelete)
				{
					DeleteSelectedPanelDevices(true);
				}
			}

			return base.ProcessCmdKey(ref m, keyData);
		}

		/// <summary>
		/// On key-up, ends keyboard moves and records one bounds-changed undo entry, using the
		/// first selected device's X, Y, width (totalZOffset) and height differences from its meta
		/// object. Only arrow releases add ids, so other key-ups record nothing; the shell then
		/// updates its command UI.
		/// </summary>
		protected override bool ProcessKeyPreview(ref Message m)
		{
			if ((m.Msg == WM_KEYUP) || (m.Msg == WM_SYSKEYUP))
			{
				List<int> deviceIdList = new List<int>();
				int totalXOffset = 0;
				int totalYOffset = 0;
				int totalZOffset = 0;
				int totalHOffset = 0;
				bool insertCommand = false;
				if (this.SelectedPanelDeviceList.Count > 0)
				{
					totalXOffset = this.SelectedPanelDeviceList[0].AbsX - this.SelectedPanelDeviceList[0].MetaObject.AbsX;
					totalYOffset = this.SelectedPanelDeviceList[0].AbsY - this.SelectedPanelDeviceList[0].MetaObject.AbsY;
					totalZOffset = this.SelectedPanelDeviceList[0].AbsWidth - this.SelectedPanelDeviceList[0].MetaObject.AbsWidth;
					totalHOffset = this.SelectedPanelDeviceList[0].AbsHeight - this.SelectedPanelDeviceList[0].MetaObject.AbsHeight;
					if (totalXOffset != 0 || totalYOffset != 0 || totalZOffset != 0 || totalHOffset != 0)
					{
						insertCommand = true;
					}
				}

				// WParam carries the virtual-key code of the message; masking with Keys.KeyCode
				// below compares only that code.
				Keys keyData = (Keys)(int)(long)m.WParam;

				foreach (var each in m_SelectedPanelDeviceList)
				{
					if ((keyData & Keys.KeyCode) == Keys.Up || (keyData & Keys.KeyCode) == Keys.Down
						|| (keyData & Keys.KeyCode) == Keys.Right || (keyData & Keys.KeyCode) == Keys.Left)
					{
						each.UIControl.StopMoving();
						each.UIControl.IsMoving = false;
						deviceIdList.Add(each.MetaObject.Id);
					}
				}

				if (deviceIdList.Count > 0 & insertCommand)
				{
					InsertBoundsChangedCommandToUndoStack(deviceIdList, totalXOffset, totalYOffset,
						totalZOffset, totalHOffset, this);
				}

				// Ui notification bit of a hack to disable command.  Need to determine if there is a better way of doing this.
				IVsUIShell shell = Package.GetGlobalService(typeof(SVsUIShell)) as IVsUIShell;
				if (shell != null)
				{
					shell.UpdateCommandUI(0);
				}
			}

			return base.ProcessKeyPreview(ref m);
		}
		#endregion
		#region Drap and Drop Handling
		/// <summary>
		/// Allows a copy for single-point panel device infos and any allowed effect for a runtime
		/// Device whose type string is IMvUserDefinedObject; other data leaves e.Effect at its
		/// incoming value.
		/// </summary>
		private void OnDragEnter(Object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(PanelDeviceInfo)))
			{
				PanelDeviceInfo info = (PanelDeviceInfo)(e.Data.GetData(typeof(PanelDeviceInfo)));
				if (!info.MultiPointDevice)
				{
					e.Effect = DragDropEffects.Copy;
				}
			}
			else if (e.Data.GetDataPresent(typeof(JALROTIX.CommonLibrary.Runtime.Device)))
			{
				JALROTIX.CommonLibrary.Runtime.Device dev = (JALROTIX.CommonLibrary.Runtime.Device)(e.Data.GetData(typeof(JALROTIX.CommonLibrary.Runtime.Device)));
				if (dev.DeviceType == "IMvUserDefinedObject")
				{
					e.Effect = e.AllowedEffect;
				}
			}
		}

		/// <summary>
		/// Rejects Email devices when the driver check matches, showing a message unless the screen
		/// is loading; every other device type passes.
		/// </summary>
		public bool CheckDeviceInfo(PanelDeviceInfo info)
		{
			if (info.DeviceEnum == DeviceManager.EnumPanelDeviceType.Email && IsCompactLogix())
			{
				if (m_bScreenIsInitializing == false)
				{
					string strProductName = SystemInfo.CurrentApplicationName;
					MessageBox.Show(PVcPanelDeviceLibStrRes.EmailButtonErrorOfCompactLogix, strProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Converts the drop point from screen to client pixels, floors it to single grid cells
		/// when the grid is shown, and divides by zoom afterwards. Example: cell 5, zoom 2, drop at
		/// client (57, 33) floors to (55, 30) and gives design position (27, 15).
		/// </summary>
		private void OnDragDrop(Object sender, DragEventArgs e)
		{
			Point pt = this.PointToClient(new Point(e.X, e.Y));
			if (m_screenEditor.IsGridVisible)
			{
				int gridCellWidth = (int)m_ScreenMetaObject.GridCellWidth;
				int gridCellHeight = (int)m_ScreenMetaObject.GridCellHeight;
				pt.X = (pt.X / gridCellWidth) * gridCellWidth;
				pt.Y = (pt.Y / gridCellHeight) * gridCellHeight;
			}

			// The drop is handled here, so no copy or move effect is reported back to the drag
			// source.
			e.Effect = DragDropEffects.None;

			if (e.Data.GetDataPresent(typeof(PanelDeviceInfo)))
			{
				// Toolbox device: clear the selection, create it at the drop point with an undo
				// entry, then reset the tool state and select it.
				PanelDeviceInfo info = (PanelDeviceInfo)(e.Data.GetData(typeof(PanelDeviceInfo)));
				if (!CheckDeviceInfo(info))
					return;

				this.DeselectAllPanelDevices();

				PanelDevice device = CreatePanelDevice(info.DeviceEnum, (int)(pt.X / this.ZoomFactor), (int)(pt.Y / this.ZoomFactor), 0, 0, null, 0, true);

				this.PostCreateDevice(device);
			}
			else if (e.Data.GetDataPresent(typeof(JALROTIX.CommonLibrary.Runtime.Device)))
			{
				JALROTIX.CommonLibrary.Runtime.Device dev = (JALROTIX.CommonLibrary.Runtime.Device)(e.Data.GetData(typeof(JALROTIX.CommonLibrary.Runtime.Device)));
				// User-defined object: placed through CreateUDO at the drop point, then focus
				// returns to the editor pane.
				if (dev.DeviceType == "IMvUserDefinedObject")
				{
					this.DeselectAllPanelDevices();

					this.CreateUDO(dev.Id, (int)(pt.X / this.ZoomFactor), (int)(pt.Y / this.ZoomFactor));

					EditorPane ep = (EditorPane)m_ServiceProvider;
					ep.SetFocus();
				}
			}
		}
		#endregion
		#region Event Handler
		private void menuScreenProperties_Click(object sender, EventArgs e)
		{
			IPVcPrjOrgService prgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
			if (prgService != null)
			{
				prgService.ShowPropertyBrowser();
			}
		}
		private void menuScreenSetAsStartup_Click(object sender, EventArgs e)
		{
			IPVcPrjOrgService prgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
			if (prgService != null)
			{
				prgService.SetStartupScreen(m_ScreenMetaObject.ScreenNum);
			}
		}
		private void menuScreenPaste_Click(object sender, EventArgs e)
		{
			m_screenEditor.DoPaste(true);
		}
		private void menuScreenZoomIn_Click(object sender, EventArgs e)
		{
			m_screenEditor.ZoomIn();
		}
		private void menuScreenZoomOut_Click(object sender, EventArgs e)
		{
			m_screenEditor.ZoomOut();
		}
		private void menuScreenShowGrid_Click(object sender, EventArgs e)
		{
			m_screenEditor.ToggleGrid();
		}
		/// <summary>
		/// Set As Startup is disabled for screen numbers 1001 and 1002; paste, zoom and grid
		/// entries follow the editor's state each time the menu opens, and the grid entry's text
		/// flips between show and hide.
		/// </summary>
		private void contextMenuScreen_Opening(object sender, CancelEventArgs e)
		{
			if (m_ScreenMetaObject.ScreenNum == 1001 || m_ScreenMetaObject.ScreenNum == 1002)
			{
				contextMenuScreen.Items["menuScreenSetAsStartup"].Enabled = false;
			}

			// Items are found by the Name values set in InitializeComponent.
			contextMenuScreen.Items["menuScreenPaste"].Enabled = m_screenEditor.CanPaste();
			contextMenuScreen.Items["menuScreenZoomIn"].Enabled = m_screenEditor.CanZoomIn();
			contextMenuScreen.Items["menuScreenZoomOut"].Enabled = m_screenEditor.CanZoomOut();
			if (m_screenEditor.IsGridVisible)
			{
				contextMenuScreen.Items["menuScreenShowGrid"].Text = PVcScreenEditorPkgStrRes.HideGrid;
			}
			else
			{
				contextMenuScreen.Items["menuScreenShowGrid"].Text = PVcScreenEditorPkgStrRes.ShowGrid;
			}
		}
		private void menuDeviceCut_Click(object sender, EventArgs e)
		{
			m_screenEditor.DoCut();
		}
		private void menuDeviceCopy_Click(object sender, EventArgs e)
		{
			m_screenEditor.DoCopy();
		}
		private void menuDeviceProperties_Click(object sender, EventArgs e)
		{
			IPVcPrjOrgService prgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
			if (prgService != null)
			{
				prgService.ShowPropertyBrowser();
			}
		}
		private void menuDeviceDelete_Click(object sender, EventArgs e)
		{
			this.DeleteSelectedPanelDevices(true);
		}
		private void menuDeviceBringToFront_Click(object sender, EventArgs e)
		{
			this.BringDevicesToFront();
		}
		private void menuDeviceSendToBack_Click(object sender, EventArgs e)
		{
			this.SendDevicesToBack();
		}
		private void menuAddToLibrary_Click(object sender, EventArgs e)
		{
			this.AddUDOToLibrary();
		}
		/// <summary>
		/// Bring to front and send to back are enabled only when exactly one device is selected and
		/// the screen has at least one other device; Add to Library needs at least one selected
		/// device.
		/// </summary>
		private void contextMenuDevice_Opening(object sender, CancelEventArgs e)
		{
			bool flag = GetSelectedPanelDeviceCount() == 1 && GetSelectedPanelDeviceCount() != GetPanelDeviceCount();
			contextMenuDevice.Items["menuDeviceBringToFront"].Enabled = flag;
			contextMenuDevice.Items["menuDeviceSendToBack"].Enabled = flag;
			flag = GetSelectedPanelDeviceCount() > 0;
			contextMenuDevice.Items["menuAddToLibrary"].Enabled = flag;
		}
		#endregion
		#region Snap To Grid
		/// <summary>
		/// Draws dotted lines every two grid cells scaled by zoom, keeping float positions and
		/// rounding each line, so spacing stays even at fractional zooms. Example: cell 5 at zoom
		/// 1.5 gives lines at 0, 15, 30 and so on.
		/// </summary>
		public void DrawGrid(PaintEventArgs e)
		{
			Rectangle rect = this.ClientRectangle;

			for (float xCur = 0; xCur < rect.Width; xCur += ((int)m_ScreenMetaObject.GridCellWidth) * ZoomFactor * 2)
			{
				e.Graphics.DrawLine(m_GridPenThin, new Point((int)Math.Round(xCur), 0), new Point((int)Math.Round(xCur), rect.Height));
			}
			for (float yCur = 0; yCur < rect.Height; yCur += ((int)m_ScreenMetaObject.GridCellHeight) * ZoomFactor * 2)
			{
				e.Graphics.DrawLine(m_GridPenThin, new Point(0, (int)Math.Round(yCur)), new Point(rect.Width, (int)Math.Round(yCur)));
			}
		}

		/// <summary>
		/// Returns the signed offset in design units from a device's X or Y to the next grid line
		/// in the arrow's direction, with a step of two cells; non-arrow keys give 0. On a line, or
		/// one unit before the next, a further full step is added. Step 20: Right from X 45 gives
		/// 15, from X 59 gives 21; Up from Y 40 gives -20.
		/// </summary>
		int CalculateNextGridSnapPosition( Keys keyData, PanelDevice panelDevice )
		{
			int xLeapValue = ((int)m_ScreenMetaObject.GridCellWidth) * 2;
			int yLeapValue = ((int)m_ScreenMetaObject.GridCellHeight) * 2;

			int xNextValue = 0;
			if ((keyData & Keys.KeyCode) == Keys.Up)
			{
				xNextValue = ( ( panelDevice.AbsY / yLeapValue ) * yLeapValue) - panelDevice.AbsY;
				xNextValue = (xNextValue == 0 || xNextValue == -1)? -yLeapValue + xNextValue : xNextValue;
			}
			else if ((keyData & Keys.KeyCode) == Keys.Down)
			{
				xNextValue = (((panelDevice.AbsY / yLeapValue) * yLeapValue) - panelDevice.AbsY) + yLeapValue;
				xNextValue = (xNextValue == 0 || xNextValue == 1 )? yLeapValue + xNextValue : xNextValue;
			}
			else if ((keyData & Keys.KeyCode) == Keys.Left)
			{
				xNextValue = ( ( panelDevice.AbsX / xLeapValue ) * xLeapValue) - panelDevice.AbsX;
				xNextValue = (xNextValue == 0 || xNextValue == -1)? -xLeapValue + xNextValue : xNextValue;
			}
			else if ((keyData & Keys.KeyCode) == Keys.Right)
			{
				xNextValue = (((panelDevice.AbsX / xLeapValue) * xLeapValue) - panelDevice.AbsX) + xLeapValue;
				xNextValue = (xNextValue == 0 || xNextValue == 1)? xLeapValue + xNextValue : xNextValue;
			}

			return xNextValue;
		}

		#endregion
		#region Align Controls
		/// <summary>
		/// Needs at least two selected devices. Moves each to the smallest AbsY in the selection,
		/// applies it with SetPos, and records per-device {0, y} offsets from the meta object
		/// position in one alignment undo entry.
		/// </summary>
		public void AlignTop()
		{
			if (this.m_SelectedPanelDeviceList.Count < 2)
				return;

			var query = from element in this.m_SelectedPanelDeviceList
						orderby element.AbsY
						select element;

			Dictionary<int, List<int>> offsetList = new Dictionary<int, List<int>>();

			// Change position
			foreach (var each in m_SelectedPanelDeviceList)
			{
				// The query re-runs on each First() call inside the loop; the result stays the
				// same because moving devices onto the minimum AbsY does not change that minimum.
				each.AbsY = query.First().AbsY;

				int yOffset = each.AbsY - each.MetaObject.AbsY;
				each.SetPos();

				offsetList.Add(each.MetaObject.Id, new List<int>() { 0, yOffset });
			}

			if (offsetList.Count > 0)
			{
				InsertAlignmentChangedCommandToUndoStack(offsetList, this);
			}
		}
		/// <summary>
		/// Aligns right edges to the largest AbsX + AbsWidth. Example: devices at X 10 width 50 and
		/// X 100 width 20 share edge 120, so the first moves to X 70.
		/// </summary>
		public void AlignRight()
		{
			if (this.m_SelectedPanelDeviceList.Count < 2)
				return;

			var query = from element in this.m_SelectedPanelDeviceList
						orderby element.AbsX + element.AbsWidth descending
						select element;

			Dictionary<int, List<int>> offsetList = new Dictionary<int, List<int>>();

			// Change Position
			foreach (var each in m_SelectedPanelDeviceList)
			{
				each.AbsX = (query.First().AbsX + query.First().AbsWidth) - each.AbsWidth;

				int xOffset = each.AbsX - each.MetaObject.AbsX;
				each.SetPos();

				offsetList.Add(each.MetaObject.Id, new List<int>() { xOffset, 0 });

			}

			if (offsetList.Count > 0)
			{
				InsertAlignmentChangedCommandToUndoStack(offsetList, this);
			}
		}
		/// <summary>
		/// Aligns every selected device to the smallest AbsX and records {x, 0} offsets in one undo
		/// entry.
		/// </summary>
		public void AlignLeft()
		{
			if (this.m_SelectedPanelDeviceList.Count < 2)
				return;

			var query = from element in this.m_SelectedPanelDeviceList
						orderby element.AbsX
						select element;

			Dictionary<int, List<int>> offsetList = new Dictionary<int, List<int>>();

			// Change position
			foreach (var each in m_SelectedPanelDeviceList)
			{
				each.AbsX = query.First().AbsX;

				int xOffset = each.AbsX - each.MetaObject.AbsX;
				each.SetPos();

				offsetList.Add(each.MetaObject.Id, new List<int>() { xOffset, 0 });
			}

			if (offsetList.Count > 0)
			{
				InsertAlignmentChangedCommandToUndoStack(offsetList, this);
			}
		}
		/// <summary>
		/// Aligns bottom edges to the largest AbsY + AbsHeight. Example: Y 0 height 30 and Y 50
		/// height 10 share bottom 60, so the first moves to Y 30.
		/// </summary>
		public void AlignBottom()
		{
			if (this.m_SelectedPanelDeviceList.Count < 2)
				return;

			var query = from element in this.m_SelectedPanelDeviceList
						orderby element.AbsY + element.AbsHeight descending
						select element;

			Dictionary<int, List<int>> offsetList = new Dictionary<int, List<int>>();

			// Change Position
			foreach (var each in m_SelectedPanelDeviceList)
			{
				each.AbsY = (query.First().AbsY + query.First().AbsHeight) - each.AbsHeight;

				int yOffset = each.AbsY - each.MetaObject.AbsY;
				each.SetPos();

				offsetList.Add(each.MetaObject.Id, new List<int>() { 0, yOffset });
			}

			if (offsetList.Count > 0)
			{
				InsertAlignmentChangedCommandToUndoStack(offsetList, this);
			}
		}
		/// <summary>
		/// The widest device sets the center line, and integer halves truncate. Example: widest at
		/// X 10 width 101 gives center 60, so a device of width 30 moves to X 45.
		/// </summary>
		public void AlignCenters()
		{
			if (this.m_SelectedPanelDeviceList.Count < 2)
				return;

			var query = from element in this.m_SelectedPanelDeviceList
						orderby element.AbsWidth descending
						select element;

			int newCenter = query.First().AbsX + query.First().AbsWidth / 2;

			Dictionary<int, List<int>> offsetList = new Dictionary<int, List<int>>();

			// Change Position
			foreach (var each in m_SelectedPanelDeviceList)
			{
				each.AbsX = newCenter - each.AbsWidth / 2;

				int xOffset = each.AbsX - each.MetaObject.AbsX;
				each.SetPos();

				offsetList.Add(each.MetaObject.Id, new List<int>() { xOffset, 0 });
			}

			if (offsetList.Count > 0)
			{
				InsertAlignmentChangedCommandToUndoStack(offsetList, this);
			}
		}
		/// <summary>
		/// The tallest device sets the middle line, computed once before the loop; each device is
		/// centered on it with truncated integer halves.
		/// </summary>
		public void AlignMiddles()
		{
			if (this.m_SelectedPanelDeviceList.Count < 2)
				return;

			var query = from element in this.m_SelectedPanelDeviceList
						orderby element.AbsHeight descending
						select element;

			int newMiddle = query.First().AbsY + query.First().AbsHeight / 2;

			Dictionary<int, List<int>> offsetList = new Dictionary<int, List<int>>();

			// Change position
			foreach (var each in m_SelectedPanelDeviceList)
			{
				each.AbsY = newMiddle - each.AbsHeight / 2;

				int yOffset = each.AbsY - each.MetaObject.AbsY;
				each.SetPos();
				offsetList.Add(each.MetaObject.Id, new List<int>() { 0, yOffset });
			}

			if (offsetList.Count > 0)
			{
				InsertAlignmentChangedCommandToUndoStack(offsetList, this);
			}
		}
		#endregion
		#region Distribute Controls
		/// <summary>
		/// Needs three or more devices, sorted by AbsX; the first and last stay put and the inner
		/// ones get equal gaps. Example: first X 0 width 10, middle width 10, last X 50: space 40,
		/// inner widths 10, spread 30, gap 15, so the middle moves to X 25. With no spare room the
		/// devices are packed edge to edge instead.
		/// </summary>
		public void DistributeHorizontally()
		{
			if (this.m_SelectedPanelDeviceList.Count < 3)
				return;

			var query = from element in this.m_SelectedPanelDeviceList
						orderby element.AbsX
						select element;

			List<PanelDevice> leftSide = query.ToList();

			Dictionary<int, List<int>> offsetList = new Dictionary<int, List<int>>();

			int expandWidthLeft = (leftSide.First().AbsX + leftSide.First().AbsWidth);
			int expandWidthRight = leftSide.Last().AbsX;
			int expandWidth = expandWidthRight - expandWidthLeft;
			int deviceWidth = (m_SelectedPanelDeviceList.Sum(item => item.AbsWidth)) -
				(leftSide.First().AbsWidth + leftSide.Last().AbsWidth); // width without first and last widths
			int spreadDistance = expandWidth - deviceWidth;
			int gap = spreadDistance / (leftSide.Count() - 1);

			if (spreadDistance > 0)
			{
				for (int each = 1; each < leftSide.Count() - 1; each++)
				{
					leftSide.ElementAt(each).AbsX = ((leftSide.ElementAt(each - 1).AbsX + leftSide.ElementAt(each - 1).AbsWidth) + gap);

					int xOffset = leftSide.ElementAt(each).AbsX - leftSide.ElementAt(each).MetaObject.AbsX;
					leftSide.ElementAt(each).SetPos();

					offsetList.Add(leftSide.ElementAt(each).MetaObject.Id, new List<int>() { xOffset, 0 });
				}
			}
			else
			{
				if (m_SelectedPanelDeviceList.Sum(item => item.AbsWidth) > this.ClientRectangle.Width)
				{
					return; // can not expand more in current screen
				}

				// When the packed row would pass the right edge, the last device is placed flush
				// with the client's right edge and each earlier one directly left of its
				// successor.
				if (m_SelectedPanelDeviceList.Sum(item => item.AbsWidth) > this.ClientRectangle.Width - leftSide.First().AbsX)
				{
					// Re-arrange device position
					// Decrease right end devices' positions
					leftSide.Last().AbsX = this.ClientRectangle.Width - leftSide.Last().AbsWidth;
					int xOffset = leftSide.Last().AbsX - leftSide.Last().MetaObject.AbsX;
					leftSide.Last().SetPos();

					offsetList.Add(leftSide.Last().MetaObject.Id, new List<int>() { xOffset, 0 });

					for (int each = leftSide.Count() - 2; each >= 0; each--)
					{
						leftSide.ElementAt(each).AbsX = leftSide.ElementAt(each + 1).AbsX - leftSide.ElementAt(each).AbsWidth;
						xOffset = leftSide.ElementAt(each).AbsX - leftSide.ElementAt(each).MetaObject.AbsX;
						leftSide.ElementAt(each).SetPos();

						offsetList.Add(leftSide.ElementAt(each).MetaObject.Id, new List<int>() { xOffset, 0 });
					}
				}
				else
				{
					// Otherwise the devices are packed edge to edge to the right of the first one,
					// which stays in place.
					for (int each = 1; each < leftSide.Count(); each++)
					{
						leftSide.ElementAt(each).AbsX = ((leftSide.ElementAt(each - 1).AbsX + leftSide.ElementAt(each - 1).AbsWidth));

						int xOffset = leftSide.ElementAt(each).AbsX - leftSide.ElementAt(each).MetaObject.AbsX;
						leftSide.ElementAt(each).SetPos();

						offsetList.Add(leftSide.ElementAt(each).MetaObject.Id, new List<int>() { xOffset, 0 });
					}
				}
			}

			if (offsetList.Count > 0)
			{
				InsertAlignmentChangedCommandToUndoStack(offsetList, this);
			}
		}
		/// <summary>
		/// Same scheme as DistributeHorizontally on the vertical axis, with devices sorted by the
		/// control's Top and gaps computed from AbsY and AbsHeight.
		/// </summary>
		public void DistributeVertically()
		{
			if (this.m_SelectedPanelDeviceList.Count < 3)
				return;

			var query = from element in this.m_SelectedPanelDeviceList
						orderby element.Top
						select element;

			List<PanelDevice> topSide = query.ToList();

			Dictionary<int, List<int>> offsetList = new Dictionary<int, List<int>>();

			int expandHeightTop = (topSide.First().AbsY + topSide.First().AbsHeight);
			int expandHeightBottom = topSide.Last().AbsY;
			int expandHeight = expandHeightBottom - expandHeightTop;

			int deviceHeight = (m_SelectedPanelDeviceList.Sum(item => item.AbsHeight)) -
				(topSide.First().AbsHeight + topSide.Last().AbsHeight); // height without first and last object height

			int spreadDistance = expandHeight - deviceHeight;
			int gap = spreadDistance / (topSide.Count() - 1);

			if (spreadDistance > 0)
			{
				for (int each = 1; each < topSide.Count() - 1; each++)
				{
					topSide.ElementAt(each).AbsY = ((topSide.ElementAt(each - 1).AbsY + topSide.ElementAt(each - 1).AbsHeight) + gap);

					int yOffset = topSide.ElementAt(each).AbsY - topSide.ElementAt(each).MetaObject.AbsY;
					topSide.ElementAt(each).SetPos();

					offsetList.Add(topSide.ElementAt(each).MetaObject.Id, new List<int>() { 0, yOffset });
				}
			}
			else
			{
				if (m_SelectedPanelDeviceList.Sum(item => item.AbsHeight) > this.ClientRectangle.Height)
				{
					return; // can not expand more in current screen
				}

				if (m_SelectedPanelDeviceList.Sum(item => item.AbsHeight) > this.ClientRectangle.Height - topSide.First().AbsY)
				{
					// Re-arrange device position
					// Decrease position of devices at end
					topSide.Last().AbsY = this.ClientRectangle.Height - topSide.Last().AbsHeight;
					int yOffset = topSide.Last().AbsY - topSide.Last().MetaObject.AbsY;
					topSide.Last().SetPos();

					offsetList.Add(topSide.Last().MetaObject.Id, new List<int>() { 0, yOffset });

					for (int each = topSide.Count() - 2; each >= 0; each--)
					{
						topSide.ElementAt(each).AbsY = topSide.ElementAt(each + 1).AbsY - topSide.ElementAt(each).AbsHeight;
						yOffset = topSide.ElementAt(each).AbsY - topSide.ElementAt(each).MetaObject.AbsY;
						topSide.ElementAt(each).SetPos();

						offsetList.Add(topSide.ElementAt(each).MetaObject.Id, new List<int>() { 0, yOffset });
					}
				}
				else
				{
					for (int each = 1; each < topSide.Count(); each++)
					{
						topSide.ElementAt(each).AbsY = ((topSide.ElementAt(each - 1).AbsY + topSide.ElementAt(each - 1).AbsHeight));

						int yOffset = topSide.ElementAt(each).AbsY - topSide.ElementAt(each).MetaObject.AbsY;
						topSide.ElementAt(each).SetPos();

						offsetList.Add(topSide.ElementAt(each).MetaObject.Id, new List<int>() { 0, yOffset });
					}
				}
			}

			if (offsetList.Count > 0)
			{
				InsertAlignmentChangedCommandToUndoStack(offsetList, this);
			}
		}
		#endregion
		#region Z Order
		/// <summary>
		/// Acts on the first selected device. Child index 0 is the front, so a device already there
		/// is left alone. Otherwise the runtime moves it with a null reference, the same value
		/// ChangeZOrderForUndoRedo turns into child index 0, and the undo entry records the device
		/// that was directly in front of it as the old reference.
		/// </summary>
		public void BringDevicesToFront()
		{
			IPVcPanelDevices panelDevices = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
			if (panelDevices != null)
			{
				var query = from element in this.Controls.OfType<PanelDevice>()
							orderby this.Controls.GetChildIndex(element)
							select element;

				if (query.First() == this.m_SelectedPanelDeviceList[0])
				{
					//Clicked device is already top device. So nothing need to do
					return;
				}

				List<JALROTIX.CommonLibrary.Runtime.Device> devices = new List<JALROTIX.CommonLibrary.Runtime.Device>();
				JALROTIX.CommonLibrary.Runtime.Device dev = new JALROTIX.CommonLibrary.Runtime.Device();
				dev.Id = m_SelectedPanelDeviceList[0].MetaObject.Id;
				devices.Add(dev);

				int? oldReference;
				int currentIndex = query.ToList().IndexOf(m_SelectedPanelDeviceList[0]);
				oldReference = query.ElementAt(currentIndex - 1).MetaObject.Id;
				bool hr = panelDevices.ChangeZOrder(m_ScreenMetaObject.Id, devices, null);
				if (hr)
				{
					this.Controls.SetChildIndex(this.m_SelectedPanelDeviceList[0], 0);
					this.SelectDevice(m_SelectedPanelDeviceList[0]);
					InsertZOrderChangedCommandToUndoStack(dev.Id, null, oldReference, this);
				}
			}
		}
		/// <summary>
		/// The back is the highest child index. The runtime moves the device relative to the
		/// current backmost device, the control takes that device's index, and the undo entry keeps
		/// the device that was directly in front of it, or null if it was the front one.
		/// </summary>
		public void SendDevicesToBack()
		{
			IPVcPanelDevices panelDevices = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
			if (panelDevices != null)
			{
				var query = from element in this.Controls.OfType<PanelDevice>()
							orderby this.Controls.GetChildIndex(element)
							select element;

				if (query.Last() == this.m_SelectedPanelDeviceList[0])
				{
					//Clicked device is already Bottom device. So nothing need to do
					return;
				}

				int zIndex = this.Controls.GetChildIndex(query.Last());

				List<JALROTIX.CommonLibrary.Runtime.Device> devices = new List<JALROTIX.CommonLibrary.Runtime.Device>();
				JALROTIX.CommonLibrary.Runtime.Device dev = new JALROTIX.CommonLibrary.Runtime.Device();
				dev.Id = m_SelectedPanelDeviceList[0].MetaObject.Id;
				devices.Add(dev);
				JALROTIX.CommonLibrary.Runtime.Device refDev = new JALROTIX.CommonLibrary.Runtime.Device();
				refDev.Id = query.Last().MetaObject.Id;

				int? oldReference;
				int hasOldReference = query.ToList().IndexOf(m_SelectedPanelDeviceList[0]) - 1;
				oldReference = (hasOldReference < 0) ? null : (int?)query.ElementAt(hasOldReference).MetaObject.Id;
				bool hr = panelDevices.ChangeZOrder(m_ScreenMetaObject.Id, devices, refDev);
				if (hr)
				{
					this.Controls.SetChildIndex(this.m_SelectedPanelDeviceList[0], zIndex);
					this.SelectDevice(m_SelectedPanelDeviceList[0]);
					InsertZOrderChangedCommandToUndoStack(dev.Id, refDev.Id, oldReference, this);
				}
			}
		}
		/// <summary>
		/// Moves the first selected device one step toward the front, taking the index of the
		/// device directly in front of it. The new reference is the device in front of that one, or
		/// null when the moved device becomes the front one; the old reference is the device it
		/// passes.
		/// </summary>
		public void BringDevicesForward()
		{
			IPVcPanelDevices panelDevices = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
			if (panelDevices != null)
			{
				var query = from element in this.Controls.OfType<PanelDevice>()
							orderby this.Controls.GetChildIndex(element)
							select element;

				if (query.First() == this.m_SelectedPanelDeviceList[0])
				{
					//Clicked device is already top device. So nothing need to do
					return;
				}

				int bringDeviceToZIndex = 0;                                 //Temporary value. No real use

				int currentIndex = 0;
				currentIndex = query.ToList().IndexOf(m_SelectedPanelDeviceList[0]) - 1;

				bringDeviceToZIndex = this.Controls.GetChildIndex(query.ElementAt(currentIndex));
				List<JALROTIX.CommonLibrary.Runtime.Device> devices = new List<JALROTIX.CommonLibrary.Runtime.Device>();
				JALROTIX.CommonLibrary.Runtime.Device dev = new JALROTIX.CommonLibrary.Runtime.Device();
				dev.Id = m_SelectedPanelDeviceList[0].MetaObject.Id;
				devices.Add(dev);

				int? oldReference;
				int? newReference;
				// Example: children [A, B, C] with A at the front and B selected: currentIndex 0,
				// so the new reference is null, the old reference is A, and B moves to index 0.
				newReference = (currentIndex - 1 < 0) ? null : (int?)query.ElementAt(currentIndex - 1).MetaObject.Id;
				oldReference = query.ElementAt(currentIndex).MetaObject.Id;

				bool hr = false;
				if (currentIndex - 1 < 0)
				{
					hr = panelDevices.ChangeZOrder(m_ScreenMetaObject.Id, devices, null);
				}
				else
				{
					JALROTIX.CommonLibrary.Runtime.Device refDev = new JALROTIX.CommonLibrary.Runtime.Device();
					refDev.Id = (int)query.ElementAt(currentIndex - 1).MetaObject.Id;
					hr = panelDevices.ChangeZOrder(m_ScreenMetaObject.Id, devices, refDev);
				}
				if (hr)
				{
					this.Controls.SetChildIndex(this.m_SelectedPanelDeviceList[0], bringDeviceToZIndex);
					this.SelectDevice(m_SelectedPanelDeviceList[0]);
					InsertZOrderChangedCommandToUndoStack(dev.Id, newReference, oldReference, this);
				}
			}
		}
		/// <summary>
		/// Moves the first selected device one step back, to the index of the device directly
		/// behind it, which also serves as the runtime reference; the old reference is the device
		/// directly in front, or null if it was the front one.
		/// </summary>
		public void SendDevicesBackward()
		{
			IPVcPanelDevices panelDevices = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
			if (panelDevices != null)
			{
				var query = from element in this.Controls.OfType<PanelDevice>()
							orderby this.Controls.GetChildIndex(element)
							select element;

				if (query.Last() == this.m_SelectedPanelDeviceList[0])
				{
					//Clicked device is already Bottom device. So nothing need to do
					return;
				}

				int sendDeviceToZIndex = 0;                                 //Temporary value. No real use

				int currentIndex = query.ToList().IndexOf(m_SelectedPanelDeviceList[0]) + 1;
				sendDeviceToZIndex = this.Controls.GetChildIndex(query.ElementAt(currentIndex));

				List<JALROTIX.CommonLibrary.Runtime.Device> devices = new List<JALROTIX.CommonLibrary.Runtime.Device>();
				JALROTIX.CommonLibrary.Runtime.Device dev = new JALROTIX.CommonLibrary.Runtime.Device();
				dev.Id = m_SelectedPanelDeviceList[0].MetaObject.Id;
				devices.Add(dev);
				JALROTIX.CommonLibrary.Runtime.Device refDev = new JALROTIX.CommonLibrary.Runtime.Device();
				refDev.Id = query.ElementAt(currentIndex).MetaObject.Id;

				int? oldReference;
				int newReference = refDev.Id;
				int hasOldReference = query.ToList().IndexOf(m_SelectedPanelDeviceList[0]) - 1;
				oldReference = (hasOldReference < 0) ? null : (int?)query.ElementAt(hasOldReference).MetaObject.Id;

				bool hr = panelDevices.ChangeZOrder(m_ScreenMetaObject.Id, devices, refDev);
				if (hr)
				{
					this.Controls.SetChildIndex(this.m_SelectedPanelDeviceList[0], sendDeviceToZIndex);
					this.SelectDevice(m_SelectedPanelDeviceList[0]);
					InsertZOrderChangedCommandToUndoStack(dev.Id, newReference, oldReference, this);
				}
			}
		}
		#endregion
		#region Cut, Copy and Paste
		/// <summary>
		/// Appends one blob per selected device with its id and the meta object's position and
		/// size; the list is not cleared here, so earlier blobs stay in it.
		/// </summary>
		public void CreateClipboardBlob()
		{
			foreach (var each in m_SelectedPanelDeviceList)
			{
				DeviceClipboardBlob clipboardDataBlob = new DeviceClipboardBlob();

				Device dev = new Device();
				dev.Id = each.MetaObject.Id;
				clipboardDataBlob.m_clipboardDevice = dev;

				clipboardDataBlob.m_LastPastedX = each.MetaObject.AbsX;
				clipboardDataBlob.m_LastPastedY = each.MetaObject.AbsY;
				clipboardDataBlob.m_Height = each.MetaObject.AbsHeight;
				clipboardDataBlob.m_Width = each.MetaObject.AbsWidth;
				ClipboardBlobList.Add(clipboardDataBlob);
			}
		}
		/// <summary>
		/// Adds controls for devices the runtime has already pasted and positions them. From the
		/// context menu, the group's top-left moves to the right-click point, or to (0, 0) when it
		/// would overflow. A repeat paste shifts each device 10 units from its last paste, wrapping
		/// to (0, 0) near the edge. A first paste keeps the runtime position and stores it as a
		/// blob.
		/// </summary>
		public void PastePanelDevices(List<DeviceClipboardData> deviceClipboardDataList, bool bPasteFromContextMenu)
		{
			int xOffset = 10;
			int yOffset = 10;

			bool firstTime = true;
			bool isError = false;
			this.DeselectAllPanelDevices();

			// Check to see if any part of the pasted objects are off screen and deal with it accordingly
			if (bPasteFromContextMenu)
			{
				firstTime = false;
				var widthquery = from element in deviceClipboardDataList
								 orderby element.copiedDevicePos.X + element.copiedDeviceWidth descending
								 select element;

				var heightquery = from element in deviceClipboardDataList
								  orderby element.copiedDevicePos.Y + element.copiedDeviceHeight descending
								  select element;

				var xquery = from element in deviceClipboardDataList
							 orderby element.copiedDevicePos.X
							 select element;

				var yquery = from element in deviceClipboardDataList
							 orderby element.copiedDevicePos.Y
							 select element;

				// Example: right-click at (200, 150), copied group's smallest X 40 and smallest Y
				// 30, giving offsets (160, 120).
				xOffset = m_ContextMenuPastePoint.X - xquery.First().copiedDevicePos.X;
				yOffset = m_ContextMenuPastePoint.Y - yquery.First().copiedDevicePos.Y;

				if (widthquery.First().copiedDevicePos.X + widthquery.First().copiedDeviceWidth + xOffset > m_ScreenMetaObject.AbsWidth
				 || heightquery.First().copiedDevicePos.Y + heightquery.First().copiedDeviceHeight + yOffset > m_ScreenMetaObject.AbsHeight)
				{
					xOffset = -xquery.First().copiedDevicePos.X;
					yOffset = -yquery.First().copiedDevicePos.Y;
				}
			}
			else if (this.ClipboardBlobList.Count > 0)
			{
				firstTime = false;
				var widthquery = from element in ClipboardBlobList
								 orderby element.m_LastPastedX + element.m_Width descending
								 select element;
				var heightquery = from element in ClipboardBlobList
								  orderby element.m_LastPastedY + element.m_Height descending
								  select element;

				var xquery = from element in ClipboardBlobList
							 orderby element.m_LastPastedX
							 select element;

				var yquery = from element in ClipboardBlobList
							 orderby element.m_LastPastedY
							 select element;

				// The overflow test uses the last paste positions plus the fixed step of 10 that
				// this paste would add.
				if (widthquery.First().m_LastPastedX + widthquery.First().m_Width + 10 > m_ScreenMetaObject.AbsWidth
				 || heightquery.First().m_LastPastedY + heightquery.First().m_Height + 10 > m_ScreenMetaObject.AbsHeight)
				{
					xOffset = -xquery.First().m_LastPastedX;
					yOffset = -yquery.First().m_LastPastedY;
				}
			}

			// Highest child index (backmost) comes first; each new control is brought to the front
			// on creation, so the originally frontmost device ends up at index 0.
			var zIndexSorted = from element in deviceClipboardDataList
							   orderby element.copiedDeviceZIndex descending
							   select element;

			List<int> deviceIds = new List<int>();
			// Paste in zindex order so that we dont need to reorder after pasting
			foreach (DeviceClipboardData deviceClipboardData in zIndexSorted)
			{
				if (null == deviceClipboardData.pastedDevice)
				{
					string platFormNotSupportedName = string.Empty;
					var temp = DeviceManager.FindPanelDeviceInfoByDeviceType(deviceClipboardData.copiedDevice.DeviceType);
					if (null != temp)
					{
						platFormNotSupportedName = temp.DisplayName;
					}
					string deviceNotSupported = String.Format(PVcPanelDeviceLibStrRes.DevicePlatFormNotSupport, platFormNotSupportedName);
					MessageBox.Show(deviceNotSupported, PVcPanelDeviceLibStrRes.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					continue;
				}

				PanelDevice device = CreatePanelDevice(DeviceManager.FindPanelDeviceInfoByDeviceType(deviceClipboardData.pastedDevice.DeviceType).DeviceEnum,
					0, 0, 0, 0, null, deviceClipboardData.pastedDevice.Id, false);
				if (null == device)
				{
					isError = true;
					continue;
				}

				deviceIds.Add(device.MetaObject.Id);

				int x, y;
				if (firstTime)
				{
					DeviceClipboardBlob clipboardDataBlob = new DeviceClipboardBlob();
					Device dev = new Device();
					dev.Id = deviceClipboardData.copiedDevice.Id;
					clipboardDataBlob.m_clipboardDevice = dev;

					x = device.MetaObject.AbsX;
					y = device.MetaObject.AbsY;

					clipboardDataBlob.m_LastPastedX = x;
					clipboardDataBlob.m_LastPastedY = y;
					clipboardDataBlob.m_Height = device.MetaObject.AbsHeight;
					clipboardDataBlob.m_Width = device.MetaObject.AbsWidth;
					this.ClipboardBlobList.Add(clipboardDataBlob);
				}
				else
				{
					if (bPasteFromContextMenu)
					{

						x = deviceClipboardData.copiedDevicePos.X + xOffset;
						y = deviceClipboardData.copiedDevicePos.Y + yOffset;
					}
					else
					{
						// Looks up the blob by copied device id and advances its stored position,
						// so the next repeat paste moves on from here.
						var current = from element in this.ClipboardBlobList
									  where element.m_clipboardDevice.Id == deviceClipboardData.copiedDevice.Id
									  select element;

						x = current.First().m_LastPastedX + xOffset;
						y = current.First().m_LastPastedY + yOffset;

						current.First().m_LastPastedX = x;
						current.First().m_LastPastedY = y;
					}
				}

				device.AbsX = x;
				device.AbsY = y;

				device.SetPos();
			}

			// Clearing the blobs after a failed creation makes the next paste take the first-paste
			// path again.
			if( true == isError )
			{
				this.ClipboardBlobList.Clear();
			}

			this.Refresh();

			this.SelectDevices(this.Controls.OfType<PanelDevice>().Where(x => deviceIds.Contains(x.MetaObject.Id)).ToList());

			if (deviceIds.Count > 0)
			{
				this.InsertAddCommandToUndoStack(deviceIds, this);
			}
		}
		#endregion
		#region Flash Device
		/// <summary>
		/// Flashes the first child carrying the given device id; an id with no matching child does
		/// nothing.
		/// </summary>
		public void Flash(int deviceId)
		{
			foreach (Control control in this.Controls)
			{
				if (control is PanelDevice)
				{
					PanelDevice panelDevice = control as PanelDevice;
					if (panelDevice.MetaObject.Id == deviceId)
					{
						((PanelDevice)control).UIControl.Flash();
						return;
					}
				}
			}
		}
		#endregion
		#region Undo Redo
		/// <summary>
		/// Replays up to levels commands, stopping early once the redo stack is empty; each
		/// replayed command is pushed back onto the undo stack.
		/// </summary>
		public void Redo(int levels)
		{
			for (int level = 1; level <= levels; level++)
			{
				if (m_RedoCommands.Count == 0)
				{
					break;
				}
				IUndoRedoCommands command = m_RedoCommands.Pop();
				command.Redo();
				m_UndoCommands.Push(command);
			}
		}
		/// <summary>
		/// Reverts up to levels commands, stopping early once the undo stack is empty; each
		/// reverted command moves onto the redo stack.
		/// </summary>
		public void Undo(int levels)
		{
			for (int level = 1; level <= levels; level++)
			{
				if (m_UndoCommands.Count == 0)
				{
					break;
				}
				IUndoRedoCommands command = m_UndoCommands.Pop();
				command.Undo();
				m_RedoCommands.Push(command);
			}
		}
		/// <summary>
		/// Each Insert...ToUndoStack method wraps its arguments in a command, pushes it onto the
		/// undo stack and clears the redo stack.
		/// </summary>
		public void InsertAddCommandToUndoStack(List<int> deviceIdList, ScreenDevice sd)
		{
			IUndoRedoCommands command = new AddCommand(deviceIdList, sd);
			m_UndoCommands.Push(command);
			m_RedoCommands.Clear();
		}
		public void InsertDeleteCommandToUndoStack(List<int> deviceIdList, ScreenDevice sd)
		{
			IUndoRedoCommands command = new DeleteCommand(deviceIdList, sd);
			m_UndoCommands.Push(command);
			m_RedoCommands.Clear();
		}
		public void InsertPropertyChangedCommandToUndoStack(List<int> deviceIdList, string propName,
			object propValue, object oldPropValue, ScreenDevice screenDevice)
		{
			IUndoRedoCommands command = new PropertyChangedCommand(deviceIdList, propName,
				propValue, oldPropValue, screenDevice);
			m_UndoCommands.Push(command);
			m_RedoCommands.Clear();
		}
		public void InsertScreenPropertyChangedCommandToUndoStack(string propName, object propValue,
			object oldPropValue, ScreenDevice screenDevice)
		{
			IUndoRedoCommands command = new ScreenPropertyChangedCommand(propName,
				propValue, oldPropValue, screenDevice);
			m_UndoCommands.Push(command);
			m_RedoCommands.Clear();
		}
		/// <summary>
		/// A null reference stands for the front position, as in BringDevicesToFront.
		/// </summary>
		public void InsertZOrderChangedCommandToUndoStack(int deviceId, int? newReference, int? oldReference,
			ScreenDevice screenDevice)
		{
			IUndoRedoCommands command = new ZOrderChangedCommand(deviceId, newReference, oldReference, screenDevice);
			m_UndoCommands.Push(command);
			m_RedoCommands.Clear();
		}
		/// <summary>
		/// One set of offsets for the whole list, matching ChangeBoundsForUndoRedo, which adds the
		/// same values to every listed device.
		/// </summary>
		public void InsertBoundsChangedCommandToUndoStack(List<int> deviceIdList, int xOffset, int yOffset,
			int wOffset, int hOffset, ScreenDevice screenDevice)
		{
			IUndoRedoCommands command = new BoundsChangedCommand(deviceIdList, xOffset, yOffset, wOffset, hOffset, screenDevice);
			m_UndoCommands.Push(command);
			m_RedoCommands.Clear();
		}
		/// <summary>
		/// Each device id maps to its own {x, y} offset pair, the shape
		/// ChangeAlignmentPropertyForUndoRedo reads.
		/// </summary>
		public void InsertAlignmentChangedCommandToUndoStack(Dictionary<int, List<int>> offsetList, ScreenDevice screenDevice)
		{
			IUndoRedoCommands command = new AlignmentChangedCommand(offsetList, screenDevice);
			m_UndoCommands.Push(command);
			m_RedoCommands.Clear();
		}
		/// <summary>
		/// Brings deleted devices back from their recreation records. When the driver check
		/// matches, Email records are dropped first; the runtime recreates the rest, each gets a
		/// control with no undo entry, and after all exist each control returns to its saved child
		/// index and its record is removed. Ids without a record are skipped.
		/// </summary>
		public void RecreatePanelDevicesForUndoRedo(List<int> deviceIds)
		{
			this.DeselectAllPanelDevices();

			if (IsCompactLogix())
			{
				// ignore the remove record if target device is email button
				this.DeviceRecreationBlobList = this.DeviceRecreationBlobList.Where(x => x.m_DeletedDevice.DeviceType != "IMvKeyEmail").ToList();
			}

			var query = from x in this.DeviceRecreationBlobList
						where deviceIds.Contains(x.m_DeletedDevice.Id)
						select x;
			List<DeviceRecreationBlob> devices = query.ToList();
			if (devices.Count == 0)
			{
				return;
			}
			IPVcPanelDevices panelDevices = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
			if (panelDevices != null)
			{
				List<Device> newDevices;
				bool hr = panelDevices.RecreatePanelDevicesForUndoRedo(m_ScreenMetaObject.Id, devices, out newDevices);
				if (hr)
				{
					foreach (Device dev in newDevices)
					{
						PanelDevice panelDevice = this.CreatePanelDevice(
							DeviceManager.FindPanelDeviceInfoByDeviceType(dev.DeviceType).DeviceEnum, 0, 0, 0, 0, null, dev.Id, false);
						if (panelDevice != null)
						{
							panelDevice.SetPos(); // need to ask server for updated values
							panelDevice.Refresh();
						}
					}

					// Set proper Z-Index after all devices are recreated
					this.SelectDevices(this.Controls.OfType<PanelDevice>().Where(x => newDevices.Select(y => y.Id).ToList().Contains(x.MetaObject.Id)).ToList());
					// Indices are restored only after every control exists so each saved index
					// refers to a complete child list, and each record is removed once used.
					foreach (Device dev in newDevices)
					{
						PanelDevice ctl = this.Controls.OfType<PanelDevice>().Where(x => x.MetaObject.Id == dev.Id).First();
						this.Controls.SetChildIndex(ctl, this.DeviceRecreationBlobList.Where(x => x.m_DeletedDevice.Id == dev.Id).First().m_ZIndex);
						this.DeviceRecreationBlobList.RemoveAll(x => x.m_DeletedDevice.Id == dev.Id);
					}
				}
			}

			((IDeviceDataService)this).RefreshPropertyBrowser();
		}
		/// <summary>
		/// Passes false so deleting during undo or redo pushes no new undo entry.
		/// </summary>
		public void DeletePanelDevicesForUndoRedo(List<int> deviceIds)
		{
			this.DeletePanelDevices(this.Controls.OfType<PanelDevice>().Where(x => deviceIds.Contains(x.MetaObject.Id)).ToList(), false);
		}
		/// <summary>
		/// For each matching device the runtime write comes first; only on success is the meta
		/// object property set by reflection, with UpdateRuntime held false during the set and
		/// restored afterwards, then the device is repainted.
		/// </summary>
		public void ChangePanelDevicePropertyForUndoRedo(List<int> deviceIds, string propName, object propValue)
		{
			this.DeselectAllPanelDevices();

			var query = this.Controls.OfType<PanelDevice>().Where(element => deviceIds.Contains(element.MetaObject.Id));
			IPVcPanelDevices panelDevices = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
			if (panelDevices == null)
				return;

			foreach (PanelDevice pnlDev in query)
			{
				Type type = pnlDev.MetaObject.GetType();
				bool hr = panelDevices.SetPanelDeviceProperty(m_ScreenMetaObject.Id, pnlDev.MetaObject.Id, type, propName, propValue);
				if (hr)
				{
					PropertyInfo prop = type.GetProperty(propName);
					bool flag = pnlDev.MetaObject.UpdateRuntime;
					pnlDev.MetaObject.UpdateRuntime = false;
					prop.SetValue(pnlDev.MetaObject, propValue, null);
					pnlDev.MetaObject.UpdateRuntime = flag;

					pnlDev.Refresh();
					// Devices whose meta object type is listed in metaObjectTypes also reload all
					// their properties through GetProperties.
					if (metaObjectTypes.Contains(pnlDev.MetaObject.GetType()))
					{
						pnlDev.GetProperties();
					}
				}
			}

			// query is deferred, so ToList here re-evaluates it against the current children.
			this.SelectDevices(query.ToList());

			((IDeviceDataService)this).RefreshPropertyBrowser();
		}
		/// <summary>
		/// Moves a device relative to a reference id: null puts it at child index 0. Otherwise it
		/// ends directly behind the reference. Example: [D, R, X] moves D to index 1 and [R, X, D]
		/// moves D to index 0 + 1; both give [R, D, X], because SetChildIndex shifts the other
		/// children.
		/// </summary>
		public void ChangeZOrderForUndoRedo(int deviceId, int? referenceDeviceId)
		{
			this.DeselectAllPanelDevices();

			var query = this.Controls.OfType<PanelDevice>().Where(element => deviceId == element.MetaObject.Id);

			PanelDevice pnlDev = query.First();
			IPVcPanelDevices panelDevices = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
			if (panelDevices == null)
				return;

			JALROTIX.CommonLibrary.Runtime.Device dev = new JALROTIX.CommonLibrary.Runtime.Device();
			dev.Id = pnlDev.MetaObject.Id;
			JALROTIX.CommonLibrary.Runtime.Device refDev = new JALROTIX.CommonLibrary.Runtime.Device();
			if (referenceDeviceId != null)
			{
				refDev.Id = (int)referenceDeviceId;
			}
			bool hr = panelDevices.ChangeZOrder(m_ScreenMetaObject.Id, new List<JALROTIX.CommonLibrary.Runtime.Device>() { dev }, (referenceDeviceId == null) ? null : refDev);
			if (hr)
			{
				if (referenceDeviceId == null)
				{
					this.Controls.SetChildIndex(pnlDev, 0);
				}
				else
				{
					query = this.Controls.OfType<PanelDevice>().Where(element => referenceDeviceId == element.MetaObject.Id);
					PanelDevice referencePnlDev = query.First();
					int? index0 = this.Controls.GetChildIndex(pnlDev);
					int? index1 = this.Controls.GetChildIndex(referencePnlDev);
					if (index0 < index1)
					{
						this.Controls.SetChildIndex(pnlDev,
							this.Controls.GetChildIndex(query.First()));
					}
					else
					{
						this.Controls.SetChildIndex(pnlDev,
							this.Controls.GetChildIndex(query.First()) + 1);
					}

					
				}
				this.SelectDevice(pnlDev);
			}

			((IDeviceDataService)this).RefreshPropertyBrowser();
		}
		/// <summary>
		/// Adds the same x, y, width and height offsets to every listed device, writes them with
		/// SetPos, then reselects the devices and refreshes the property browser.
		/// </summary>
		public void ChangeBoundsForUndoRedo(List<int> deviceIds, int xOffset, int yOffset, int wOffset, int hOffset)
		{
			this.DeselectAllPanelDevices();

			var query = this.Controls.OfType<PanelDevice>().Where(element => deviceIds.Contains(element.MetaObject.Id));
			foreach (var each in query)
			{
				each.AbsX = each.AbsX + xOffset;
				each.AbsY = each.AbsY + yOffset;
				each.AbsWidth = each.AbsWidth + wOffset;
				each.AbsHeight = each.AbsHeight + hOffset;
				each.SetPos();
			}

			this.SelectDevices(query.ToList());
			((IDeviceDataService)this).RefreshPropertyBrowser();
		}
		/// <summary>
		/// Same runtime-then-reflection pattern as for device properties, applied to the screen
		/// meta object, followed by Refresh so color or size changes take effect.
		/// </summary>
		public void ChangeScreenPropertyForUndoRedo(string propName, object propValue)
		{
			this.DeselectAllPanelDevices();

			IPVcScreenManager screenManager = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
			if (screenManager == null)
				return;

			Type type = m_ScreenMetaObject.GetType();
			bool hr = screenManager.SetScreenProperty(m_ScreenMetaObject.Id, propName, propValue, type);
			if (hr)
			{
				PropertyInfo prop = type.GetProperty(propName);
				bool flag = m_ScreenMetaObject.UpdateRuntime;
				m_ScreenMetaObject.UpdateRuntime = false;
				prop.SetValue(m_ScreenMetaObject, propValue, null);
				m_ScreenMetaObject.UpdateRuntime = flag;

				Refresh();
			}

			((IDeviceDataService)this).RefreshPropertyBrowser();
		}
		/// <summary>
		/// Applies each device's own {x, y} offset from the dictionary. The loop runs once per key
		/// and indexes the deferred query by position, so every key needs a matching control.
		/// </summary>
		public void ChangeAlignmentPropertyForUndoRedo(Dictionary<int, List<int>> offsetList)
		{
			this.DeselectAllPanelDevices();

			var query = this.Controls.OfType<PanelDevice>().Where(element => offsetList.Keys.Contains(element.MetaObject.Id));
			for (int each = 0; each < offsetList.Count; each++)
			{
				query.ElementAt(each).AbsX = query.ElementAt(each).AbsX + offsetList[query.ElementAt(each).MetaObject.Id][0];
				query.ElementAt(each).AbsY = query.ElementAt(each).AbsY + offsetList[query.ElementAt(each).MetaObject.Id][1];
				query.ElementAt(each).SetPos();
			}

			this.SelectDevices(query.ToList());
			((IDeviceDataService)this).RefreshPropertyBrowser();
		}
		/// <summary>
		/// Design size of the screen, without zoom or the 2 border pixels.
		/// </summary>
		public Size GetScreenSize()
		{
			return new Size(0, 0)
			{
				Width = m_ScreenMetaObject.AbsWidth,
				Height = m_ScreenMetaObject.AbsHeight
			};
		}
		#endregion
		#region IDeviceDataService Members
		/// <summary>
		/// Sends one property of a device on this screen to the runtime.
		/// </summary>
		bool IDeviceDataService.SetRuntimePropertyValue<T>(int deviceId, Type metaObjectType, string propName, ref T propValue)
		{
			bool rtn = false;
			IPVcPanelDevices panelDevices = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
			if (panelDevices != null)
			{
				rtn = panelDevices.SetPanelDeviceProperty(m_ScreenMetaObject.Id, deviceId, metaObjectType, propName, propValue);
			}
			return rtn;
		}
		bool IDeviceDataService.DeleteRuntimePanelDeviceT(int deviceId, List<int> listIds, string T)
		{
			// This and the forwarders down to NewRuntimeRecord return false when the bridge
			// service is unavailable and otherwise return its result, passing this screen's id
			// first.
			bool rtn = false;
			IPVcPanelDevices panelDevices = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
			if (panelDevices != null)
			{
				rtn = panelDevices.DeletePanelDeviceT(m_ScreenMetaObject.Id, deviceId, listIds, T);
			}
			return rtn;
		}
		bool IDeviceDataService.SetRuntimeModifies<T>(int deviceId, List<T> modifiedStates, string typeName, List<string> propNameIgnoredList)
		{
			bool rtn = false;
			IPVcPanelDevices panelDevices = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
			if (panelDevices != null)
			{
				rtn = panelDevices.SetRuntimeModifies(m_ScreenMetaObject.Id, deviceId, modifiedStates, typeName, propNameIgnoredList);
			}
			return rtn;
		}
		bool IDeviceDataService.SetRuntimeModifiedRow<T>(int deviceId, T modifiedStates, string typeName)
		{
			bool rtn = false;
			IPVcPanelDevices panelDevices = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
			if (panelDevices != null)
			{
				rtn = panelDevices.SetRuntimeModifiedRow(m_ScreenMetaObject.Id, deviceId, modifiedStates, typeName);
			}
			return rtn;
		}
		bool IDeviceDataService.SetRuntimeCurrentStateIndex(int deviceId, uint curStateIndex)
		{
			bool rtn = false;
			IPVcPanelDevices panelDevices = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
			if (panelDevices != null)
			{
				rtn = panelDevices.SetRuntimeCurrentStateIndex(m_ScreenMetaObject.Id, deviceId, curStateIndex);
			}
			return rtn;
		}
		bool IDeviceDataService.NewRuntimeRecord<T>(int deviceId, T dataInfo, ref int newId, int? curId, string typeName)
		{
			bool rtn = false;
			IPVcPanelDevices panelDevices = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
			if (panelDevices != null)
			{
				rtn = panelDevices.NewRuntimeRecord(m_ScreenMetaObject.Id, deviceId, dataInfo, ref newId, curId, typeName);
			}
			return rtn;
		}
		/// <summary>
		/// Copies the first 12 entries of the screen's function key flags into a new array, so
		/// FuncKeyList must hold at least 12 entries.
		/// </summary>
		void IDeviceDataService.GetFunctionKeyList(out bool[] funcKeyList)
		{
			funcKeyList = new bool[12];
			for (int i = 0; i < 12; ++i)
			{
				funcKeyList[i] = m_ScreenMetaObject.FuncKeyList[i];
			}
		}
		/// <summary>
		/// Reloads the UnAssignedKeyList screen property into the meta object; DeletePanelDevices
		/// calls it after devices are removed.
		/// </summary>
		void IDeviceDataService.RefreshFunctionKeyList()
		{
			IPVcScreenManager screenManager = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcScreenManager;
			if (screenManager != null)
			{
				screenManager.GetScreenProperty(m_ScreenMetaObject.Id, "UnAssignedKeyList", ref m_ScreenMetaObject);
			}
		}
		void IDeviceDataService.RefreshPropertyBrowser()
		{
			// Refresh screen properties in the Property Browser
			IVsUIShell shell = Package.GetGlobalService(typeof(SVsUIShell)) as IVsUIShell;
			if (shell != null)
			{
				shell.RefreshPropertyBrowser(0);
			}
		}
		/// <summary>
		/// Reloads properties of each selected device with UpdateRuntime held false, restoring each
		/// device's own flag afterwards.
		/// </summary>
		void IDeviceDataService.RefreshSelectedPanelDevicesProperties()
		{
			foreach (var pnlDevs in m_SelectedPanelDeviceList)
			{
				bool flag = pnlDevs.MetaObject.UpdateRuntime;
				pnlDevs.MetaObject.UpdateRuntime = false;
				pnlDevs.GetProperties();
				pnlDevs.MetaObject.UpdateRuntime = flag;
			}

			// Refresh screen properties in the Property Browser
			((IDeviceDataService)this).RefreshPropertyBrowser();
		}

		/// <summary>
		/// Returns an empty table when the bridge service is unavailable.
		/// </summary>
		DataTable IDeviceDataService.GetScreenList(int deviceId)
		{
			DataTable dt = new DataTable();
			IPVcPanelDevices designServiceProvider = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
			if (designServiceProvider != null)
			{
				dt = designServiceProvider.GetScreenList(m_ScreenMetaObject.Id, deviceId);
			}
			return dt;
		}
		/// <summary>
		/// Returns an empty list when the bridge service is unavailable; this call does not take
		/// the screen id.
		/// </summary>
		List<string> IDeviceDataService.GetTagList()
		{
			List<string> dt = new List<string>();
			IPVcPanelDevices designServiceProvider = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
			if (designServiceProvider != null)
			{
				dt = designServiceProvider.GetTagList();
			}
			return dt;
		}

		#endregion
	}
}
