/*
 * Hosts one design-time panel device on a screen editor surface as a WinForms control that shows a
 * snapshot image of the device and keeps its zoomed on-screen bounds in step with the device's
 * MetaObject. Create asks the bridge service, fetched with Package.GetGlobalService, for a new
 * device id when none is given, builds the MetaObject by reflection and reads its position.
 * Refresh then loads the snapshot PNG from the temp runtime folder and applies the unzoomed
 * coordinates to the control. SetPos pushes the control's current bounds back to the service and
 * the MetaObject, GetProperties loads properties lazily on the first hover, and Delete removes the
 * mouse wiring made in Create.
 */
namespace JALROTIX.PVcScreenEditorPackage
{
	#region Using directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    using JALROTIX.PanelDeviceLibrary;
    using JALROTIX.PanelDeviceLibrary.MetaObjects;
    using JALROTIX.PVcGlobalDataService.Interfaces;
    using JALROTIX.PVcBridgePackage.Interfaces;
    using JALROTIX.PVcBridgePackage.Interfaces.PanelDevices;
    using Microsoft.VisualStudio.Shell;
    #endregion

    /// <summary>
    /// m_ScreenDevice supplies the zoom factor and the mouse handlers, so it must be set, which
    /// Create does, before any Abs property, Refresh or SetPos is used.
    /// </summary>
    [ToolboxItem(false)]
    public class PanelDevice : UserControl
    {
        /// <summary>
        /// Passed by ref to the bridge service's Get calls, so after each call the field holds
        /// whatever that call left in it.
        /// </summary>
        private MetaObject m_MetaObject;
        private int m_ScreenId;
        private ScreenDevice m_ScreenDevice;
        private PanelDeviceUI m_pdUIControl;
        private bool m_bInitialized = false;
        /// <summary>
        /// Drawn stretched over the client area by OnPaint; setting it through the BackImage
        /// property also invalidates the control.
        /// </summary>
        private Image m_BackImage;
        /// <summary>
        /// Set by Refresh from IsImageTransparent on the snapshot file; when false,
        /// OnPaintBackground draws nothing and the control shows only the image.
        /// </summary>
        private bool m_bIsTransparent;
        private PanelDeviceToolTip m_ToolTip = null;

        public MetaObject MetaObject
        {
            get { return m_MetaObject; }
            set { m_MetaObject = value; }
        }

        public Image BackImage
        {
            get { return m_BackImage; }
            set
            {
                m_BackImage = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Read from the owning screen, so it throws a NullReferenceException until Create has set
        /// m_ScreenDevice.
        /// </summary>
        public float ZoomFactor
        {
            get 
            { 
                return (m_ScreenDevice.ZoomFactor); 
            }
        }

        /// <summary>
        /// Converts between the zoomed pixel Left and the unzoomed device coordinate: with
        /// ZoomFactor 1.5, a Left of 150 reads as 100, and setting 100 puts Left at 150. Math.Round
        /// uses banker's rounding, so 2.5 becomes 2. The other three Abs properties follow the same
        /// rule.
        /// </summary>
        public int AbsX
        {
            get
            {
                return Convert.ToInt32(Math.Round(this.Left / ZoomFactor));
            }
            set
            {
                this.Left = Convert.ToInt32(Math.Round(value * ZoomFactor));
            }
        }

        public int AbsY
        {
            get
            {
                return Convert.ToInt32(Math.Round(this.Top / ZoomFactor));
            }
            set
            {
                this.Top = Convert.ToInt32(Math.Round(value * ZoomFactor));
            }
        }

        public int AbsWidth
        {
            get
            {
                return Convert.ToInt32(Math.Round(this.Width / ZoomFactor));
            }
            set
            {
                this.Width = Convert.ToInt32(Math.Round(value * ZoomFactor));
            }
        }

        public int AbsHeight
        {
            get
            {
                return Convert.ToInt32(Math.Round(this.Height / ZoomFactor));
            }
            set
            {
                this.Height = Convert.ToInt32(Math.Round(value * ZoomFactor));
            }
        }

        /// <summary>
        /// Double-buffered user painting over a transparent back color. The UI control and the
        /// tooltip are built here, so they exist before Create, and the tooltip stays up for 10
        /// seconds.
        /// </summary>
        public PanelDevice()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            this.BackColor = Color.Transparent;

            m_pdUIControl = new PanelDeviceUI();
            m_pdUIControl.SetParent(this);

            m_ToolTip = new PanelDeviceToolTip(this);
            m_ToolTip.AutoPopDelay = 10000;
        }

        /// <summary>
        /// Loads the file a second time and reports whether any pixel is not fully opaque. Only
        /// formats in the list are scanned; any other pixel format returns false without reading
        /// pixels.
        /// </summary>
        public static bool IsImageTransparent(string fullName)
        {
            using (var img = Image.FromFile(fullName) as Bitmap)
            {
                bool bTransparent = false;
                if (new[] {
                    PixelFormat.Indexed, PixelFormat.Gdi, PixelFormat.Alpha,
                    PixelFormat.PAlpha, PixelFormat.Canonical, PixelFormat.Format1bppIndexed,
                    PixelFormat.Format4bppIndexed, PixelFormat.Format8bppIndexed,
                    PixelFormat.Format16bppArgb1555, PixelFormat.Format32bppArgb,
                    PixelFormat.Format32bppPArgb, PixelFormat.Format64bppArgb,
                    PixelFormat.Format64bppPArgb
                }.Contains(img.PixelFormat))
                {
                    // Locks the pixels converted to 64bppArgb, so each pixel is 8 bytes whatever
                    // the file's format, with its 16-bit alpha value in the last two bytes.
                    var data = img.LockBits(new Rectangle(Point.Empty, img.Size), ImageLockMode.ReadOnly, PixelFormat.Format64bppArgb);
                    unsafe
                    {
                        byte* p = (byte*)data.Scan0.ToPointer();
                        int len = img.Width * img.Height;
                        // Walks all width*height pixels as one run and stops at the first one
                        // whose bytes 6 and 7 are not the pair 0 and 32; if every pixel matches,
                        // bTransparent stays false.
                        for (int i = 0; i < len * 8; i += 8)
                        {
                            if (p[i + 6] != 0 || p[i + 7] != 32)
                            {
                                bTransparent = true;
                                break;
                            }
                        }
                    }

                    img.UnlockBits(data);
                }
                return bTransparent;
            }
        }

        /// <summary>
        /// Delegates to the MetaObject, so it needs Create to have run. OnMouseEnter, the tooltip's
        /// size calculation and its draw handler all call it.
        /// </summary>
        public CommonLibrary.Designtime.ToolTipInfo GetToolTipInfo()
        {
            return (m_MetaObject.GetTooltipInfo());
        }

        public PanelDeviceUI UIControl
        {
            get
            {
                return m_pdUIControl;
            }
        }

        public int ScreenId
        {
            get
            {
                return m_ScreenId;
            }
            set
            {
                m_ScreenId = value;
            }
        }

        public bool Initialized 
        {
            get 
            { 
                return m_bInitialized; 
            }
            set
            {
                m_bInitialized = value;
            }
        }

        #region Data transfer interface
        /// <summary>
        /// Get snapshot for panel device
        /// </summary>
        /// <returns></returns>
        public bool GetImage()
        {
            bool bRet = false;
            // Returns false without calling anything when the bridge service is not registered.
            // Refresh calls this before reading the PNG and ignores the result.
            IPVcPanelDevices designtimeProvider = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
            if (designtimeProvider != null)
            {
                bRet = designtimeProvider.GetPanelDeviceSnapshot(m_ScreenId, m_MetaObject.Id, ref m_MetaObject);
            }
            return (bRet);
        }

        /// <summary>
        /// Refresh the panel device, screen and pageflow design
        /// </summary>
        public override void Refresh()
        {
            // Refresh some panel device when set value
            RefreshSomePanelDeviceWhenSetValue();

            // Has the service write a fresh snapshot before the file is read below. The size check
            // just above runs first and compares the MetaObject's stored size with the control's
            // current one.
            GetImage();

            // Read Snapshot
            string TempPath = System.IO.Path.GetTempPath();
            // Snapshots live under the temp folder's PVcRuntime\www tree. With no SnapshotPath the
            // name is built from ids, so screen 3 and device 17 give
            // Cache\Screens_3_PanelDevices_17_.png.
            string szRuntimeInstancePath = TempPath + "PVcRuntime";
            if (szRuntimeInstancePath != string.Empty)
            {
                string szPath = szRuntimeInstancePath + "\\www\\";

                // check for custom snapshot path
                if (m_MetaObject.SnapshotPath == "")
                {
                    // Snapshot\Screen_XXXX_PD_YYYY_.png
                    szPath += "Cache\\Screens_" + m_ScreenId.ToString() + "_PanelDevices_" + m_MetaObject.Id.ToString() + "_.png";
                }
                else
                {
                    // A custom SnapshotPath uses forward slashes and is turned into a Windows path
                    // relative to the www folder.
                    szPath += m_MetaObject.SnapshotPath.Replace("/", "\\");
                }
                // The image is copied into a new Bitmap inside the using blocks, so the stream and
                // the decoded image can be closed without the copy depending on them. If the file
                // is missing, the FileStream constructor throws and Refresh stops here.
                using (System.IO.FileStream fStream = new System.IO.FileStream(szPath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                using (Image streamImage = Image.FromStream(fStream))
                {
                    BackImage = new Bitmap(streamImage);
                }
                // Opens the same file again to test transparency; the result decides whether
                // OnPaintBackground composites what lies beneath.
                m_bIsTransparent = IsImageTransparent(szPath);

                // Applies the MetaObject's unzoomed bounds through the Abs setters, which scale by
                // ZoomFactor. Each assignment goes through SetBoundsCore and invalidates the old
                // area.
                AbsY = m_MetaObject.AbsY;
                AbsX = m_MetaObject.AbsX;
                AbsWidth = m_MetaObject.AbsWidth;
                AbsHeight = m_MetaObject.AbsHeight;

                UIControl.Refresh();
            }
            base.Refresh();
        }

        /// <summary>
        /// Get position for panel device
        /// </summary>
        /// <returns></returns>
        public bool GetPos()
        {
            bool bRet = false;
            // Fills m_MetaObject's position from the service without touching the control. Create
            // calls this before Refresh, which then copies those values onto the control.
            IPVcPanelDevices designtimeProvider = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
            if (designtimeProvider != null)
            {
                bRet = designtimeProvider.GetPanelDevicePosition(m_ScreenId, m_MetaObject.Id, ref m_MetaObject);
            }
            return (bRet);
        }

        /// <summary>
        /// Set position for panel device
        /// </summary>
        /// <returns></returns>
        public bool SetPos()
        {
            // Starts true and is cleared below only when the stored width and height already match
            // the control, so a pure move skips the snapshot reload.
            bool bHeightWidth = true;
            bool bRet = false;
            try
            {
                IPVcPanelDevices designtimeProvider = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
                if (designtimeProvider != null)
                {
                    // Sends the control's bounds converted back to unzoomed coordinates; nothing
                    // else changes unless the service reports success.
                    bRet = designtimeProvider.SetPanelDevicePosition(m_ScreenId, m_MetaObject.Id,
                        m_MetaObject.GetType(), AbsX, AbsY, AbsWidth, AbsHeight);
                    if (bRet)
                    {
                        //Set UpdateRuntime to false, so it's not updated when 
                        //datamembers are set by demo(!) values
                        var temp = m_MetaObject.UpdateRuntime;
                        m_MetaObject.UpdateRuntime = false;

                        // Compared before the copy below, because after it the stored size always
                        // equals the control's and the test would always clear the flag.
                        if (m_MetaObject.AbsHeight == AbsHeight && m_MetaObject.AbsWidth == AbsWidth)
                        {
                            bHeightWidth = false;
                        }
                        m_MetaObject.AbsX = AbsX;
                        m_MetaObject.AbsY = AbsY;
                        m_MetaObject.AbsWidth = AbsWidth;
                        m_MetaObject.AbsHeight = AbsHeight;

                        //Reset
                        m_MetaObject.UpdateRuntime = temp;

                        // For these three device types, the selected devices' properties and the
                        // property browser are refreshed, through the screen device when it
                        // implements IDeviceDataService.
                        if ((m_MetaObject.GetType() == typeof(MOCircularScale)) ||
                            (m_MetaObject.GetType() == typeof(MOAnalogGauge)) ||
                            (m_MetaObject.GetType() == typeof(MOPolygon)))
                        {
                            IDeviceDataService deviceDataService = m_ScreenDevice as IDeviceDataService;
                            if (deviceDataService != null)
                            {
                                deviceDataService.RefreshSelectedPanelDevicesProperties();
                                deviceDataService.RefreshPropertyBrowser();
                            }
                        }

                        if (bHeightWidth)
                        {
                            // Refresh Pannel Device by modify Color
                            if ((m_MetaObject.GetType() == typeof(MOLine)) ||
                                (m_MetaObject.GetType() == typeof(MOPolygon)) ||
                                (m_MetaObject.GetType() == typeof(MOPolyline)) ||
                                (m_MetaObject.GetType() == typeof(MOFreeForm)))
                            {
                                // After a resize of a line-type device, LineColor is set to a
                                // fixed value and then, 50 ms later, back to the MetaObject's own
                                // LineColor, so the service sees a property change for the resized
                                // shape. The sleep blocks the calling thread.
                                Line dataSource = m_MetaObject as Line;

                                designtimeProvider.SetPanelDeviceProperty(m_ScreenId, m_MetaObject.Id,
                                    m_MetaObject.GetType(), "LineColor", 11073784 );
                                System.Threading.Thread.Sleep(50);
                                designtimeProvider.SetPanelDeviceProperty(m_ScreenId, m_MetaObject.Id,
                                    m_MetaObject.GetType(), "LineColor", dataSource.LineColor );
                            }
                        }
                        

                        if (bHeightWidth)
                        {
                            // Only a resize reloads the snapshot and reapplies bounds; a move just
                            // repaints the UI control below.
                            Refresh();
                        }
                        
                        UIControl.Refresh();
                    }
                }
            }
            catch (Exception err)
            {
                // Any exception from the service or from Refresh is caught here, and the method
                // returns whatever bRet held at that point, so a Refresh that throws after a
                // successful position update still returns true.
                string strErrMessage = err.Message;
            }
            return (bRet);
        }

        /// <summary>
        /// Get properties and behavior for panel device
        /// </summary>
        /// <returns></returns>
        public bool GetProperties()
        {
            bool bRet = false;
            IPVcPanelDevices designtimeProvider = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
            if (designtimeProvider != null)
            {
                bRet = designtimeProvider.GetPanelDeviceProperties(m_ScreenId, m_MetaObject.Id, ref m_MetaObject);
            }
            // Initialized is set only on success, so OnMouseEnter tries again on the next hover
            // after a failure; Name is copied from the MetaObject either way.
            if (bRet)
            {
                Initialized = true;
            }
            this.Name = m_MetaObject.Name;
            return (bRet);
        }
        #endregion

        /// <summary>
        /// Remove panel device from screen
        /// </summary>
        /// <returns></returns>
        public bool Delete()
        {
            bool bRet = true;
            // Removes the handlers Create added. Delegates with the same target and method compare
            // equal, so these new instances match the subscribed ones. The method always returns
            // true.
            this.MouseDown -= new MouseEventHandler(m_ScreenDevice.panelDevice_MouseDown);
            this.MouseMove -= new MouseEventHandler(m_ScreenDevice.panelDevice_MouseMove);
            this.MouseUp -= new MouseEventHandler(m_ScreenDevice.panelDevice_MouseUp);
            this.MouseDoubleClick -= OnMouseDoubleClick;
            this.MouseEnter -= OnMouseEnter;

            // Delete UI component
            m_pdUIControl.Delete();
            return (bRet);
        }

        /// <summary>
        /// Create Panel Device on demand.
        /// The deviceId is != 0 for loading
        /// </summary>
        /// <returns></returns>
        public bool Create(ScreenDevice screenDevice,
                            DeviceManager.EnumPanelDeviceType deviceEnum,
                            int nPosX,
                            int nPosY,
                            int nWidth,
                            int nHeight,
                            List<Point> listPoint,
                            int nCurrentScreenId,
                            int deviceId)
        {
            bool bRet = false;
            IPVcPanelDevices designtimeProvider = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;
            // deviceId 0 means a new device: the service creates it and fills deviceId. Without a
            // point list the device is created at the position with zero size; with one, the
            // width, height and points are passed. A failed creation returns false before any
            // state is set, but a missing service lets creation go on with id 0.
            if (deviceId == 0)
            {
                if (designtimeProvider != null)
                {
                    if (listPoint == null)
                        bRet = designtimeProvider.CreatePanelDevice(deviceEnum, nPosX, nPosY, 0, 0, nCurrentScreenId, out deviceId);
                    else
                        bRet = designtimeProvider.CreatePanelDevice(deviceEnum, nPosX, nPosY, nWidth, nHeight, listPoint, nCurrentScreenId, out deviceId);

                    if (!bRet)
                    {
                        return (false);
                    }
                }
            }

            // Must be set before GetPos and Refresh below, because the Abs setters read its
            // ZoomFactor.
            m_ScreenDevice = screenDevice;
            m_pdUIControl.SetContainer(m_ScreenDevice);

            object[] args = new object[1];
            args[0] = this;
            PanelDeviceInfo pdInfo = DeviceManager.PanelDeviceInfo[deviceEnum];
            // The design-time MetaObject type is looked up from the device enum and constructed
            // with this control as its only constructor argument.
            m_MetaObject = (MetaObject)Activator.CreateInstance(pdInfo.DesignTimeType, args);
            m_MetaObject.Id = deviceId;

            m_MetaObject.SetDeviceDataService(m_ScreenDevice as IDeviceDataService);

            IPVcGlobalDataService globalDataProvider = Package.GetGlobalService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
            m_MetaObject.SetGlobalDataService(globalDataProvider);
            // The Id and both services are in place before InitMyStates runs and before GetPos
            // uses the Id.
            m_MetaObject.InitMyStates();

            m_ScreenId = nCurrentScreenId;

            // Position first, then Refresh loads the snapshot and applies that position to the
            // control.
            GetPos();
            Refresh();

            // Look for event
            this.MouseDown += new MouseEventHandler(m_ScreenDevice.panelDevice_MouseDown);
            // Delete removes these handlers against the same m_ScreenDevice, so that field must
            // not be replaced between Create and Delete.
            this.MouseMove += new MouseEventHandler(m_ScreenDevice.panelDevice_MouseMove);
            this.MouseUp += new MouseEventHandler(m_ScreenDevice.panelDevice_MouseUp);
            this.MouseDoubleClick += OnMouseDoubleClick;
            this.MouseEnter += OnMouseEnter;

            string szName;
            // The service's name, when available, overrides the control name; the method returns
            // true even if that lookup fails.
            if ((designtimeProvider != null) && (designtimeProvider.GetPanelDeviceName(nCurrentScreenId, deviceId, out szName)))
            {
                this.Name = szName;
            }

            return (true);
        }

        /// <summary>
        /// A double-click opens the MetaObject's own editor; with no MetaObject nothing happens.
        /// </summary>
        private void OnMouseDoubleClick( object sender, MouseEventArgs e )
        {
            if (m_MetaObject != null)
            {
                m_MetaObject.ShowEditor();
            }
        }

        #region Panel device painting

        /// <summary>
        /// Stretches the snapshot over the client rectangle, so a zoomed control scales the image;
        /// with no image nothing is drawn over the background.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (BackImage != null)
            {
                e.Graphics.DrawImage(BackImage, this.ClientRectangle);
            }
        }

        /// <summary>
        /// Only transparent snapshots get a background. For opaque ones this returns at once, the
        /// base class background is skipped too, and the image covers everything.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (!m_bIsTransparent)
                return;

            // A new bitmap and Graphics are made on every paint; the previous bitmap is released first.
            if (backgroundCache != null)
                backgroundCache.Dispose();
            // Everything below is drawn into this off-screen bitmap of the control's size and
            // copied to the screen with one DrawImage at the end.
            backgroundCache = new Bitmap(this.Width, this.Height);
            // Draw underlying parent and controls
            Graphics g = Graphics.FromImage(backgroundCache);

            Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
            if (this.Parent != null)
            {
                // Make a clone of the PaintEventsArgs
                // adjusting the location of the image 
                // to match the position of the parent
                NativeMethods.POINT pt = new NativeMethods.POINT();
                pt.X = pt.Y = 0;
                // Maps this control's origin into parent client coordinates. A control at 40,30 in
                // its parent gets pt 40,30, so the parent is painted shifted by -40,-30 and the
                // parent pixels under this control land at 0,0.
                NativeMethods.MapWindowPoints(new HandleRef(this, Handle), new HandleRef(this.Parent, this.Parent.Handle), ref pt, 1);
                rect.Offset(pt.X, pt.Y);
                PaintEventArgs e2 = new PaintEventArgs(g, rect);

                // The parent's background and foreground are painted separately, each under its
                // own saved state and translation. The state is restored afterwards so the
                // translation does not carry into the sibling pass.
                GraphicsState state = g.Save();
                try
                {
                    g.TranslateTransform(-pt.X, -pt.Y);
                    this.InvokePaintBackground( this.Parent, e2 );
                    g.Restore(state);
                    state = g.Save();
                    g.TranslateTransform(-pt.X, -pt.Y);
                    this.InvokePaint( this.Parent, e2 );
                }
                finally
                {
                    g.Restore(state);
                }
                // Return to original offset
                rect.Offset(-pt.X, -pt.Y);
            }
            else
            {
                // Draw the default panel background color
                g.FillRectangle(SystemBrushes.Control, rect);
            }

            // Get all the panel devices positioned before this instance in the children collection
            int index = m_ScreenDevice.Controls.GetChildIndex(this);

            System.Windows.Forms.Control.ControlCollection coll = m_ScreenDevice.Controls;

            // Child index 0 is the front of the WinForms z-order, so devices with a larger index
            // lie behind this one; only those are painted into the cache.
            List<PanelDevice> pdColl = coll.OfType<PanelDevice>()
                    .Where(x => coll.GetChildIndex(x) > index).ToList();

            // Iterating from the end paints the rearmost device first, so nearer ones cover it.
            for (int i = pdColl.Count - 1; i >= 0; i--)
            {
                Control c = pdColl[i];
                NativeMethods.POINT pt = new NativeMethods.POINT();
                // Offset from the sibling's origin to this control's. With this control at 100,50
                // and the sibling at 80,40, the translation of -20,-10 places the sibling's
                // overlapping part at this control's origin.
                pt.X = this.Bounds.X - c.Bounds.X;
                pt.Y = this.Bounds.Y - c.Bounds.Y; 

                // Offset to get the proper rectangle
                rect.Offset(pt.X, pt.Y);
                PaintEventArgs e2 = new PaintEventArgs(g, rect);

                GraphicsState state = g.Save();
                try
                {
                    state = g.Save();
                    g.TranslateTransform(-pt.X, -pt.Y); 
                    this.InvokePaint( c, e2 );
                }
                finally
                {
                    g.Restore(state);
                }
            }

            // Finally draw the backgroundCache on top of the combined backgrounds
            Graphics g2 = e.Graphics;

            // The composite is drawn unscaled at 0,0, and OnPaint then draws the snapshot on top
            // of it.
            g2.DrawImage(backgroundCache, 0, 0);
            g.Dispose();

        }

        /* 
            The image to hold the background image
        */
        private Bitmap backgroundCache = null;

        #endregion

        /// <summary>
        /// override a set bound core to refresh other control when we changes this control bound.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="specified"></param>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Before the bounds change, the old area plus a 5-pixel margin on each side is
            // invalidated in the parent, children included, so the spot the control leaves is
            // repainted. Inflate(5,5) turns a 100x40 rectangle at 10,10 into 110x50 at 5,5.
            Rectangle originalBounds = this.Bounds;

            // Inflate size of the original and new bounds
            originalBounds.Inflate(5, 5);

            //Invalidate to force immediate redraw
            if (this.Parent != null) this.Parent.Invalidate(originalBounds, true);
            this.Invalidate();
            base.SetBoundsCore(x, y, width, height, specified);
        }

        private void OnMouseEnter(object sender, EventArgs e)
        {
            // The tooltip is deactivated while it is set up and reactivated at the end. The
            // SetToolTip text is never painted, because the owner-drawn tooltip draws the
            // MetaObject's tooltip info; the call only binds the tooltip to this control when the
            // first section has text. Properties are loaded only on the first such hover.
            m_ToolTip.Active = false;
            if (GetToolTipInfo().Text[0] != String.Empty)
            {
                m_ToolTip.SetToolTip(this, "xxx");
                if (!Initialized)
                {
                    GetProperties();
                }
            }
            m_ToolTip.Active = true;
        }

        private void RefreshSomePanelDeviceWhenSetValue()
        {
            // True when the stored MetaObject size differs from the control's current unzoomed
            // size. It drives the same colour toggle as SetPos: a fixed LineColor, a 50 ms sleep,
            // then the model's own LineColor, which is restored only when the MetaObject is a
            // Line.
            bool bHeightWidth = ((m_MetaObject.AbsHeight != AbsHeight) || (m_MetaObject.AbsWidth != AbsWidth));
            IPVcPanelDevices designtimeProvider = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcPanelDevices;

            if (designtimeProvider != null)
            {
                if (bHeightWidth)
                {
                    // Refresh Pannel Device by modify Color
                    if ((m_MetaObject.GetType() == typeof(MOLine)) ||
                        (m_MetaObject.GetType() == typeof(MOPolygon)) ||
                        (m_MetaObject.GetType() == typeof(MOPolyline)) ||
                        (m_MetaObject.GetType() == typeof(MOFreeForm)))
                    {
                        Line dataSource = m_MetaObject as Line;

                        designtimeProvider.SetPanelDeviceProperty(m_ScreenId, m_MetaObject.Id,
                            m_MetaObject.GetType(), "LineColor", 11073784);
                        System.Threading.Thread.Sleep(50);

                        if (dataSource != null)
                        {
                            designtimeProvider.SetPanelDeviceProperty(m_ScreenId, m_MetaObject.Id,
                                m_MetaObject.GetType(), "LineColor", dataSource.LineColor);
                        }
                    }
                }
            }
        }
    }
}
