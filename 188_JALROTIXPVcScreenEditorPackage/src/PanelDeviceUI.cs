/*
 * Draws eight square resize handles around one panel device on a screen device surface, and moves,
 * resizes and flashes that panel. The constructor builds the handle labels and flash timer, but
 * SetParent and SetContainer must run before Select, Move or any handle mouse event, since those
 * use both references without null checks. Move changes the panel's Abs position, clamped to the
 * container's client size divided by the zoom factor, and StopMoving commits it through SetPos.
 * Dragging a handle builds a zoomed preview rectangle in the screen device's RectResize, and mouse
 * up writes the final Abs bounds, calls SetPos and pushes an undo entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using JALROTIX.CommonLibrary.Designtime;

namespace JALROTIX.PVcScreenEditorPackage
{
    public class PanelDeviceUI : IDisposable
    {
        #region Data members

        /// <summary>
        /// Side length in pixels of each square handle; MoveHandles also uses it to push the handle
        /// ring outward from the panel's edges.
        /// </summary>
        private const int BOX_SIZE = 9;

        /// <summary>
        /// Container that hosts the handle labels and the resize preview; null until SetContainer.
        /// </summary>
        private ScreenDevice m_screenDevice;
        /// <summary>
        /// Panel being edited; null until SetParent.
        /// </summary>
        private PanelDevice m_panelDevice;
        /// <summary>
        /// Fill color given to every handle in CreateLabels.
        /// </summary>
        private Color BOX_COLOR = Color.White;

        // UI panel handles
        PVcLabel[] m_lblHandles = new PVcLabel[8];
        
        /// <summary>
        /// Panel edges in Abs units captured on handle mouse down; lbl_MouseMove offsets these by
        /// the total drag distance, so each event recomputes from the start rather than
        /// accumulating per-event steps.
        /// </summary>
        private int m_startL;
        private int m_startT;
        private int m_startR;
        private int m_startB;

        /// <summary>
        /// Latest preview bounds in Abs units from lbl_MouseMove; lbl_MouseUp copies them to the
        /// panel only when m_bResized is set.
        /// </summary>
        private int m_ResizeL;
        private int m_ResizeT;
        private int m_ResizeW;
        private int m_ResizeH;
        /// <summary>
        /// Point inside the pressed handle where the button went down; mouse move coordinates are
        /// relative to the same label, so subtracting gives the drag distance.
        /// </summary>
        private Point m_ResizeOffSet;

        /// <summary>
        /// Set by the first non-zero Move and by Resize; StopMoving calls SetPos only while this is
        /// true, then clears it.
        /// </summary>
        private bool m_bMoved;
        /// <summary>
        /// Set during a handle drag once the preview size differs from the panel's client size;
        /// cleared on mouse up.
        /// </summary>
        private bool m_bResized;

        /// <summary>
        /// Cursor for each handle, in the same index order as the handle positions.
        /// </summary>
        private Cursor[] arrArrow;

        public bool IsDragging { get; set; }
        /// <summary>
        /// True from a left or middle button press on a handle until its release; mirrored on the
        /// screen device.
        /// </summary>
        public bool IsResizing { get; set; }
        public bool IsMoving { get; set; }

        /// <summary>
        /// Smallest width and height, in Abs units, that Resize and handle dragging allow.
        /// </summary>
        private const int MIN_SIZE = 10;

        /// <summary>
        /// Toggles the panel's visibility to make it blink.
        /// </summary>
        private Timer tmrDeviceFlash = new Timer();

        /// <summary>
        /// Number of ticks since Flash started.
        /// </summary>
        private int flashCounter;

        #endregion

        #region Constructor

        /// <summary>
        /// Labels are created before any container is known, so CreateLabels skips adding them;
        /// SetContainer adds them later. The timer ticks every 500 ms.
        /// </summary>
        public PanelDeviceUI()
        {
            CreateLabels();

            tmrDeviceFlash.Interval = 500;
            tmrDeviceFlash.Tick += new EventHandler(tmrDeviceFlash_Tick);

        }

        public void SetParent(PanelDevice panelDevice)
        {
            m_panelDevice = panelDevice;
        }

        /// <summary>
        /// Adds all eight handle labels to the container's controls so they draw on the same
        /// surface as the panel.
        /// </summary>
        public void SetContainer(ScreenDevice screenDevice)
        {
            m_screenDevice = screenDevice;
             
            for (int j = 0; j < 8; j++)
            {
                this.m_screenDevice.Controls.Add(this.m_lblHandles[j]);
            }
            
        }
        #endregion

        #region public methods

        /// <summary>
        /// Handles are positioned before they are shown so they don't flash up at a stale location.
        /// </summary>
        public void Select()
        {
            MoveHandles();
            ShowHandles();
            m_panelDevice.Cursor = Cursors.SizeAll;

        }

        /// <summary>
        /// Each tick inverts visibility; on the seventh tick (about 3.5 seconds) the timer stops
        /// and the panel is forced visible, so a flash always ends with the panel shown.
        /// </summary>
        private void tmrDeviceFlash_Tick(object sender, EventArgs e)
        {
            m_panelDevice.Visible = !m_panelDevice.Visible;
            flashCounter++;
            if(flashCounter >= 7)
            {
                tmrDeviceFlash.Stop();
                m_panelDevice.Visible = true;
            }
        }

        /// <summary>
        /// Resets the tick count so a repeated Flash gets a full seven toggles, and asks the screen
        /// device to deselect the panel before blinking.
        /// </summary>
        public void Flash()
        {
            flashCounter = 0;
            m_screenDevice.DeselectDevice(m_panelDevice);
            tmrDeviceFlash.Start();
        }

        /// <summary>
        /// Hides the handles and restores the normal cursor on the panel.
        /// </summary>
        public void DeSelect()
        {
            HideHandles();
            m_panelDevice.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Takes deltas in Abs units and adds them to the panel's current AbsX and AbsY.
        /// </summary>
        public void Move(int nPosX, int nPosY)
        {
            /* Return immediately if both nPosX and nPosY are 0. This might happen when padSelection_MouseMove()
             * function is invoked by a pseudo-mouse event. */
            if (nPosX == 0 && nPosY == 0)
            {
                return;
            }
            // Handles are hidden only on the first real movement; m_bMoved keeps later calls from
            // hiding them again.
            if (!m_bMoved)
            {
                // Hide handles when non-zero movement starts.
                if (nPosX != 0 || nPosY != 0)
                {
                    HideHandles();
                    m_bMoved = true;
                }
            }            

            int nNewPosX = m_panelDevice.AbsX + nPosX;
            int nNewPosY = m_panelDevice.AbsY + nPosY;

            int nPanelDeviceWidth = m_panelDevice.AbsWidth;
            int nPanelDeviceHeight = m_panelDevice.AbsHeight;


            // Move nPosX logic
            if (nPosX != 0)
            {
                // Clamps to the left edge and to the client width divided by zoom. Example: width
                // 800 at zoom 2.0 gives a limit of 400; a 100-wide panel at AbsX 290 moved by 20
                // would end at 410, so it is placed at 300.
                nNewPosX = nNewPosX < 0
                               ? 0
                               : ((nNewPosX + nPanelDeviceWidth) >
                                  (int)(m_screenDevice.ClientRectangle.Width / m_screenDevice.ZoomFactor)
                                      ?
                                          (int)(m_screenDevice.ClientRectangle.Width / m_screenDevice.ZoomFactor) -
                                          nPanelDeviceWidth
                                      : nNewPosX);

                m_panelDevice.AbsX = nNewPosX;

            }

            // Move nPosY logic
            if (nPosY != 0)
            {
                // Same clamp as the horizontal one, using the client height divided by zoom and
                // the panel's height.
                nNewPosY = nNewPosY < 0
                            ? 0
                            : ((nNewPosY + nPanelDeviceHeight) >
                                (int)(m_screenDevice.ClientRectangle.Height / m_screenDevice.ZoomFactor)
                                   ?
                                       (int)(m_screenDevice.ClientRectangle.Height / m_screenDevice.ZoomFactor) -
                                       nPanelDeviceHeight
                                   : nNewPosY);

                m_panelDevice.AbsY = nNewPosY;

            }

        }


        /// <summary>
        /// Commits a pending move through SetPos and repositions the handles only when it returns
        /// true. Handles are shown again even when nothing moved.
        /// </summary>
        public void StopMoving()
        {
            if(m_bMoved)
            {
                m_bMoved = false;
                if (m_panelDevice.SetPos())
                {
                    MoveHandles();
                }
            }

            ShowHandles();

        }

        /// <summary>
        /// Skips repositioning while the panel is null or hidden, including the hidden phases of a
        /// flash.
        /// </summary>
        public void Refresh()
        {
            if (m_panelDevice == null ||  !m_panelDevice.Visible)
            {
                return;
            }

            MoveHandles();
        }
        

        /// <summary>
        /// Detaches the three mouse handlers and removes each label from the container, but leaves
        /// the labels allocated in the array, unlike ReleaseLabels.
        /// </summary>
        public void Delete()
        {
            for(int i=0; i< 8; i++)
            {
                if (m_lblHandles[i] != null)
                {
                    this.m_lblHandles[i].MouseDown -= new MouseEventHandler(this.lbl_MouseDown);
                    this.m_lblHandles[i].MouseMove -= new MouseEventHandler(this.lbl_MouseMove);
                    this.m_lblHandles[i].MouseUp -= new MouseEventHandler(this.lbl_MouseUp);
                    this.m_screenDevice.Controls.Remove(this.m_lblHandles[i]);
                }
            }   
        }

        /// <summary>
        /// Grows or shrinks width and height by the deltas without moving the origin, flooring each
        /// at MIN_SIZE; a width of 12 resized by -2 gives 10 and by -5 also gives 10. Setting
        /// m_bMoved makes the next StopMoving commit the change through SetPos.
        /// </summary>
        public void Resize(int nResizeX, int nResizeY)
        {		
            HideHandles();
            m_bMoved = true;

            int newPosX = m_panelDevice.AbsX;
            int newWidth = m_panelDevice.AbsWidth;

            int newPosY = m_panelDevice.AbsY;
            int newHeight = m_panelDevice.AbsHeight;

            newWidth = m_panelDevice.AbsWidth + nResizeX > MIN_SIZE ? m_panelDevice.AbsWidth + nResizeX : MIN_SIZE;
            newHeight = m_panelDevice.AbsHeight + nResizeY > MIN_SIZE ? m_panelDevice.AbsHeight + nResizeY : MIN_SIZE;

            m_panelDevice.AbsWidth = newWidth;
            m_panelDevice.AbsHeight = newHeight;

        }

        #endregion

        #region private methods

        /// <summary>
        /// Bringing each handle to the front keeps it above the panel and other devices in the
        /// container.
        /// </summary>
        private void ShowHandles()
        {
            for (int i = 0; i < 8; i++)
            {                               
                this.m_lblHandles[i].BringToFront();
                this.m_lblHandles[i].Visible = true;
            }
            m_screenDevice.Invalidate();
        }

        private void HideHandles()
        {      
            for (int i = 0; i < 8; i++)
            {                            
                this.m_lblHandles[i].Visible = false;
            }
            m_screenDevice.Invalidate();
        }

        /// <summary>
        /// Uses the panel's control bounds (Left, Top, Width, Height) rather than Abs values.
        /// Example: Left 100, Top 50, Width 200, Height 80 gives nX 91, nY 41, nWidth 209, nHeight
        /// 89 and half box 4, so the top-left handle spans 95–104 and the bottom-right one starts
        /// at 296,126, each straddling a panel corner.
        /// </summary>
        private void MoveHandles()
        {
            int nX, nY, nWidth, nHeight;

            nX = m_panelDevice.Left - BOX_SIZE;
            nY = m_panelDevice.Top - BOX_SIZE;
            nWidth = m_panelDevice.Width + BOX_SIZE;
            nHeight = m_panelDevice.Height + BOX_SIZE;

            // Half of box size to show handle under mouse
            int nHalfBox = BOX_SIZE / 2;

            // Index order runs clockwise from top-left: 0 top-left, 1 top, 2 top-right, 3 right, 4
            // bottom-right, 5 bottom, 6 bottom-left, 7 left. This order matches the cursor array
            // and the TabIndex cases in lbl_MouseMove.
            int[] Xs = new int[8] { nX + nHalfBox, nX + (nWidth / 2), nX + nWidth - nHalfBox, nX + nWidth - nHalfBox, nX + nWidth - nHalfBox, nX + (nWidth / 2),
                    nX + nHalfBox, nX + nHalfBox};

            int[] Ys = new int[8] { nY + nHalfBox, nY + nHalfBox, nY + nHalfBox, nY + (nHeight / 2), nY + nHeight - nHalfBox,
                    nY + nHeight - nHalfBox, nY + nHeight - nHalfBox, nY + (nHeight / 2) };

            for (int i = 0; i < 8; i++)
            {                
                this.m_lblHandles[i].SetBounds(Xs[i], Ys[i], BOX_SIZE, BOX_SIZE);
                
            }
            m_screenDevice.Invalidate();
            
        }

        #endregion
        #region mouse events

        /// <summary>
        /// Right-button presses are ignored. Otherwise records the starting edges and the press
        /// offset, and flags resizing on both this object and the screen device.
        /// </summary>
        private void lbl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                return;
            }
            // Start drawing box
            IsResizing = true;
            m_screenDevice.IsResizing = true;

            m_startL = m_panelDevice.AbsX;
            m_startT = m_panelDevice.AbsY;
            m_startR = m_panelDevice.AbsX + m_panelDevice.AbsWidth;
            m_startB = m_panelDevice.AbsY + m_panelDevice.AbsHeight;

            m_ResizeOffSet.X = e.X;
            m_ResizeOffSet.Y = e.Y;

            HideHandles();

        }

        /// <summary>
        /// Runs for every mouse move over a handle but changes nothing unless a resize started on
        /// mouse down.
        /// </summary>
        private void lbl_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                return;
            }
            int L, R, T, B;

            L = m_panelDevice.AbsX;
            R = m_panelDevice.AbsX + m_panelDevice.AbsWidth;
            T = m_panelDevice.AbsY;
            B = m_panelDevice.AbsY + m_panelDevice.AbsHeight;

            int nWidth, nHeight;

            // Container bounds converted to Abs units for the final clamp.
            nWidth = (int)(m_screenDevice.ClientRectangle.Width / m_screenDevice.ZoomFactor);
            nHeight = (int)(m_screenDevice.ClientRectangle.Height / m_screenDevice.ZoomFactor);

           // Snapping uses a step of twice the grid cell size.
           int nGridCellWidth = (int)this.m_screenDevice.m_ScreenMetaObject.GridCellWidth * 2;
            int nGridCellHeight = (int)this.m_screenDevice.m_ScreenMetaObject.GridCellHeight * 2;

            // Drag distance is converted to Abs units and rounded; a 15-pixel drag at zoom 2.0 is
            // 7.5, which rounds to 8.
            int nDeltaX = (int)Math.Round(((e.X - m_ResizeOffSet.X) / m_screenDevice.ZoomFactor));
            int nDeltaY = (int)Math.Round(((e.Y - m_ResizeOffSet.Y) / m_screenDevice.ZoomFactor));

            if (IsResizing)
            {
                // TabIndex tells which handle is dragged, and each case moves only that handle's
                // edges. A moving edge stops MIN_SIZE short of the opposite starting edge. With
                // the grid on, integer division snaps toward zero, so L 37 with step 20 becomes
                // 20.
                switch (((Label)sender).TabIndex)
                {
                    case 0:
                        L = (m_startL + nDeltaX) < (m_startR - MIN_SIZE) ? m_startL + nDeltaX : (m_startR - MIN_SIZE);
                        T = (m_startT + nDeltaY) < (m_startB - MIN_SIZE) ? m_startT + nDeltaY : (m_startB - MIN_SIZE);
                        if (m_screenDevice.m_screenEditor.IsGridVisible)
                        {
                            L = L / nGridCellWidth * nGridCellWidth;
                            T = T / nGridCellHeight * nGridCellHeight;
                        }
                        break;
                    case 1:
                        T = (m_startT + nDeltaY) < (m_startB - MIN_SIZE) ? m_startT + nDeltaY : (m_startB - MIN_SIZE);
                        if (m_screenDevice.m_screenEditor.IsGridVisible)
                        {
                            T = T / nGridCellHeight * nGridCellHeight;
                        }
                        break;
                    case 2:
                        R = (m_startR + nDeltaX) > (m_startL + MIN_SIZE) ? (m_startR + nDeltaX) : (m_startL + MIN_SIZE);
                        T = (m_startT + nDeltaY) < (m_startB - MIN_SIZE) ? m_startT + nDeltaY : (m_startB - MIN_SIZE);
                        if (m_screenDevice.m_screenEditor.IsGridVisible)
                        {
                            R = R / nGridCellWidth * nGridCellWidth;
                            T = T / nGridCellHeight * nGridCellHeight;
                        }
                        break;
                    case 3:
                        R = (m_startR + nDeltaX) > (m_startL + MIN_SIZE) ? (m_startR + nDeltaX) : (m_startL + MIN_SIZE);
                        if (m_screenDevice.m_screenEditor.IsGridVisible)
                        {
                            R = R / nGridCellWidth * nGridCellWidth;    
                        }
                        
                        break;
                    case 4:
                        R = (m_startR + nDeltaX) > (m_startL + MIN_SIZE) ? (m_startR + nDeltaX) : (m_startL + MIN_SIZE);
                        B = (m_startB + nDeltaY) > (m_startT + MIN_SIZE) ? (m_startB + nDeltaY) : (m_startT + MIN_SIZE);
                        if (m_screenDevice.m_screenEditor.IsGridVisible)
                        {
                            R = R / nGridCellWidth * nGridCellWidth;
                            B = B / nGridCellHeight * nGridCellHeight;
                        }
                        break;
                    case 5:
                        B = (m_startB + nDeltaY) > (m_startT + MIN_SIZE) ? (m_startB + nDeltaY) : (m_startT + MIN_SIZE);
                        if (m_screenDevice.m_screenEditor.IsGridVisible)
                        {
                            B = B / nGridCellHeight * nGridCellHeight;
                        }
                        break;
                    case 6:
                        L = (m_startL + nDeltaX) < (m_startR - MIN_SIZE) ? m_startL + nDeltaX : (m_startR - MIN_SIZE);
                        B = (m_startB + nDeltaY) > (m_startT + MIN_SIZE) ? (m_startB + nDeltaY) : (m_startT + MIN_SIZE);
                        if (m_screenDevice.m_screenEditor.IsGridVisible)
                        {
                            L = L / nGridCellWidth * nGridCellWidth;
                            B = B / nGridCellHeight * nGridCellHeight;
                        }
                        break;
                    case 7:
                        L = (m_startL + nDeltaX) < (m_startR - MIN_SIZE) ? m_startL + nDeltaX : (m_startR - MIN_SIZE);
                        if (m_screenDevice.m_screenEditor.IsGridVisible)
                        {
                            L = L / nGridCellWidth * nGridCellWidth;
                        }
                        break;
                }

                // Clamping to the container happens after snapping, so an edge held at the
                // boundary may not sit on a grid line.
                L = L < 0 ? 0 : L;
                T = T < 0 ? 0 : T;
                B = B > nHeight ? nHeight : B;
                R = R > nWidth ? nWidth : R;

                m_ResizeL = L;
                m_ResizeT = T;
                m_ResizeH = B - T;
                m_ResizeW = R - L;

                // Clamping can shrink the box below MIN_SIZE again. With the grid on, the size is
                // raised to the smallest step multiple at least MIN_SIZE; a step of 8 gives
                // ceil(10/8)*8 = 16.
                if (m_screenDevice.m_screenEditor.IsGridVisible)
                {
                    if (m_ResizeW < MIN_SIZE)
                    {
                        m_ResizeW = (int)Math.Ceiling((double)MIN_SIZE / nGridCellWidth) * nGridCellWidth;
                    }
                    if (m_ResizeH < MIN_SIZE)
                    {
                        m_ResizeH = (int)Math.Ceiling((double)MIN_SIZE / nGridCellHeight) * nGridCellHeight;
                    }
                }
                else
                {
                    m_ResizeW = m_ResizeW < MIN_SIZE ? MIN_SIZE : m_ResizeW;
                    m_ResizeH = m_ResizeH < MIN_SIZE ? MIN_SIZE : m_ResizeH;
                }
                
                // Rectangle is a struct, so the copy is edited and assigned back to RectResize.
                // The preview is stored in zoomed pixels for drawing.
                Rectangle rect = m_screenDevice.RectResize;
                rect.Location = new Point((int)Math.Round(m_ResizeL * m_screenDevice.ZoomFactor), (int)Math.Round(m_ResizeT * m_screenDevice.ZoomFactor));
                rect.Width = (int)Math.Round(m_ResizeW * m_screenDevice.ZoomFactor);
                rect.Height = (int)Math.Round(m_ResizeH * m_screenDevice.ZoomFactor);

                m_screenDevice.RectResize = rect;
                m_screenDevice.Invalidate();
                // Only a change in size sets the flag; a preview that differs from the panel only
                // in location leaves it false.
                if (m_panelDevice.ClientRectangle.Size != rect.Size)
                {
                    m_bResized = true;
                }
            }
        }

        /// <summary>
        /// Right-button releases are ignored, matching mouse down.
        /// </summary>
        private void lbl_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                return;
            }
            // Stop drawing 
            if (IsResizing)
            {
                if (m_bResized)
                {
                    // Applies the preview bounds, then measures each change against the meta
                    // object's bounds before SetPos runs. These four deltas go on the undo stack
                    // only if SetPos succeeds.
                    m_panelDevice.AbsX = m_ResizeL;
                    m_panelDevice.AbsY = m_ResizeT;
                    m_panelDevice.AbsWidth = m_ResizeW;
                    m_panelDevice.AbsHeight = m_ResizeH;

                    //Add undo stack.
                    int nBoundsChangedX = m_panelDevice.AbsX - m_panelDevice.MetaObject.AbsX;
                    int nBoundsChangedY = m_panelDevice.AbsY - m_panelDevice.MetaObject.AbsY;
                    int nNewWidth = m_panelDevice.AbsWidth - m_panelDevice.MetaObject.AbsWidth;
                    int nNewHeight = m_panelDevice.AbsHeight - m_panelDevice.MetaObject.AbsHeight;
                    
                    if (m_panelDevice.SetPos())
                    {
                        MoveHandles();
                        m_screenDevice.InsertBoundsChangedCommandToUndoStack(new List<int> { this.m_panelDevice.MetaObject.Id }, nBoundsChangedX, nBoundsChangedY, nNewWidth, nNewHeight, m_screenDevice);
                    }
                    
                }

                // Flags are reset and handles shown whether or not a resize was applied, so a
                // click without a drag restores the handles.
                IsResizing = false;
                m_bResized = false;
                m_screenDevice.IsResizing = false;

                ShowHandles();
                m_screenDevice.Invalidate();
                m_screenDevice.TrackSelection();
            }
        }
        
        #endregion

        #region IDisposable Implementation

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Called from Dispose(). Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the timer is disposed here; handle labels are torn down separately by
            // ReleaseLabels.
            if (disposing && tmrDeviceFlash != null)
            {
                this.tmrDeviceFlash.Dispose();
                this.tmrDeviceFlash = null;
            }
        }

        #endregion

        /// <summary>
        /// Each label's TabIndex is set to its index because lbl_MouseMove uses it to pick the
        /// handle case. Labels start hidden and are added to the container only if one is already
        /// set.
        /// </summary>
        public void CreateLabels()
        {
            // Diagonal cursors on the corners and straight ones on the sides, in the same
            // clockwise order as MoveHandles.
            arrArrow = new Cursor[] { Cursors.SizeNWSE, Cursors.SizeNS, Cursors.SizeNESW, Cursors.SizeWE, Cursors.SizeNWSE, Cursors.SizeNS, Cursors.SizeNESW, Cursors.SizeWE };

            for (int i = 0; i < 8; i++)
            {
                // Create and initialize the handle
                this.m_lblHandles[i] = new PVcLabel();
                this.m_lblHandles[i].TabIndex = i;
                this.m_lblHandles[i].FlatStyle = FlatStyle.Flat;
                this.m_lblHandles[i].BorderStyle = BorderStyle.FixedSingle;
                this.m_lblHandles[i].BackColor = BOX_COLOR;
                this.m_lblHandles[i].Cursor = arrArrow[i];
                this.m_lblHandles[i].Text = string.Empty;
                // Add event handlers only for resize and move
                this.m_lblHandles[i].BringToFront();
                this.m_lblHandles[i].MouseDown += new MouseEventHandler(this.lbl_MouseDown);
                this.m_lblHandles[i].MouseMove += new MouseEventHandler(this.lbl_MouseMove);
                this.m_lblHandles[i].MouseUp += new MouseEventHandler(this.lbl_MouseUp);

                // Add handle to control
                this.m_lblHandles[i].Visible = false;

                if (m_screenDevice != null)
                {
                    m_screenDevice.Controls.Add(this.m_lblHandles[i]);
                }
            }            
        }

        /// <summary>
        /// Full teardown of the handles: hides them, detaches handlers, removes them from the
        /// container, disposes them and nulls each slot and the cursor array. It uses the container
        /// reference, so SetContainer must have run first.
        /// </summary>
        public void ReleaseLabels()
        {
            for (int i = 0; i < m_lblHandles.Length; ++i)
            {
                if (m_lblHandles[i] != null)
                {
                    this.m_lblHandles[i].Visible = false;
                    this.m_lblHandles[i].Cursor = null;
                    arrArrow[i] = null;
                    this.m_lblHandles[i].MouseDown -= new MouseEventHandler(this.lbl_MouseDown);
                    this.m_lblHandles[i].MouseMove -= new MouseEventHandler(this.lbl_MouseMove);
                    this.m_lblHandles[i].MouseUp -= new MouseEventHandler(this.lbl_MouseUp);
                    this.m_screenDevice.Controls.Remove(this.m_lblHandles[i]);
                    m_lblHandles[i].Dispose(true);
                    m_lblHandles[i] = null;
                }
            }

            arrArrow = null;
        }
    }
}
