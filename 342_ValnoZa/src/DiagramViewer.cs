/*
 * Hosts one Diagram child control for each diagram document in a DiagramSet tree, shows only the
 * one the set selects, and lets the user scroll and zoom it. Setting DiagramSet subscribes to the
 * set's selection, add and remove events and recursively builds hidden Diagram controls. A
 * background STA thread then initializes those controls, collects each one's minimum scaling to
 * raise m_ZoomScale, and requests a zoom change. Zoom changes are marshalled through the set's
 * ThreadInvoker to DoOnZoomChanging, which rescales the visible diagram by m_ZoomCurrent times
 * m_ZoomScale. Scroll positions are kept per diagram number in unscaled coordinates, so switching
 * diagrams or zooming returns to the same spot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using ZenmeTro;
using DALMELIO.DrvAPI;

namespace ValnoZa
{
[DefaultProperty("DiagramSet")]
[ToolboxBitmap(typeof(DiagramViewer), "DiagramViewer.bmp")]
[Designer(typeof(NoAddDesigner))]
public class DiagramViewer : Panel
{
    /// <summary>
    /// Per diagram number, the unscaled diagram point that sat under the zoom focus when the
    /// diagram was last left or rezoomed; GetDiagramPositionAtZoom turns it back into a scroll
    /// position.
    /// </summary>
    private Dictionary<int, PointF> m_DiagramLeaveLocation = new Dictionary<int, PointF>();
    /// <summary>
    /// Drag anchor: the screen position at the left press plus the scroll offset; OnMouseMove
    /// subtracts the current screen position from it to get the new scroll position.
    /// </summary>
    private Point m_MouseDownLocation = new Point();
    /// <summary>
    /// Client point to keep in view during the next zoom; NaN in either coordinate means unset, and
    /// the client centre is then used. DoOnZoomChanging resets it to NaN after each change.
    /// </summary>
    private PointF m_ZoomFocus = new PointF(float.NaN, float.NaN);
    internal enum MouseMoveTypes
    {
        Default,
        ClickAndDrag,
        MiddleButtonPan
    }
    /// <summary>
    /// Only ClickAndDrag is ever set in this class; StopAllMouseActions puts it back to Default.
    /// </summary>
    private MouseMoveTypes m_MouseMoveType = MouseMoveTypes.Default;

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public new bool AutoScroll
    {
        get { return base.AutoScroll; }
    }

    protected string Text
    {
        get { return base.Text; }
    }
    public bool CanSelect
    {
        get { return this.Enabled; }
    }

    public bool CanFocus
    {
        get { return this.Enabled; }
    }

    public event EventHandler<ZoomEventArgs> ZoomChanged;

    private bool m_bTooWide = false;
    private bool m_bTooHigh = false;

    private DiagramSet m_DiagramSet;
    private Diagram m_VisibleDiagram;
    private Font m_ZoomFont;
    /// <summary>
    /// Base scale that is multiplied by m_ZoomCurrent to give the factor passed to diagrams; it
    /// only ever grows, to the largest minimum scaling reported by initialized diagrams.
    /// </summary>
    private double m_ZoomScale = 1;
    /// <summary>
    /// User zoom factor, kept within ZoomMin..ZoomMax by the Zoom setter.
    /// </summary>
    private double m_ZoomCurrent = 1;
    /// <summary>
    /// Cancel any initialize that is happening.
    /// </summary>
    private volatile bool m_bCancelInit;
    /// <summary>
    /// Step for ZoomIn and ZoomOut; two steps double or halve the zoom, so starting from 1 the
    /// reachable values are 0.5, about 0.707, 1, about 1.414 and 2.
    /// </summary>
    private double m_ZoomChange = Math.Sqrt(2);
    private double m_ZoomMax = 2;
    private double m_ZoomMin = 0.5;
    private ThreadInvoker m_mainInvoker;

    /// <summary>
    /// Controls keyed by their document's DiagramID, so InitializeDiagramTree can find the control
    /// for a tree node; Dictionary.Add throws if the same ID is added twice.
    /// </summary>
    private Dictionary<DiagramID, Diagram> m_Diagrams =
        new Dictionary<DiagramID, Diagram>();

    public DiagramViewer()
    {
        // initialize the main thread invoker so we can do thread calls later.
        m_mainInvoker = ThreadInvoker.Current;
        
        m_ZoomFont = this.Font;
        base.AutoScroll = true;
        this.DoubleBuffered = true;
        this.Size = new System.Drawing.Size(50, 50);
        this.BackColor = Color.White;
        this.BorderStyle = BorderStyle.Fixed3D;
    }

    /// <summary>
    /// Polled by the background initialization before each diagram; setting it true ends the walk
    /// early, but InitializeFinished is still raised.
    /// </summary>
    [Browsable(false)]
    public bool CancelInitialization
    {
        get { return m_bCancelInit; }
        set { m_bCancelInit = value; }
    }

    /// <summary>
    /// Removes the controls for each removed root and all of its descendants; root IDs the set no
    /// longer resolves are skipped.
    /// </summary>
    void m_DiagramSet_DiagramsRemoved(object sender, DiagramSetCollectionChange e)
    {
        IDiagramTreeNode node;
        foreach (DiagramRootID id in e.RootIDs)
        {
            node = m_DiagramSet.DiagramRoots[id];
            if (node != null)
                RemoveDiagramTree(node);
        }
    }

    /// <summary>
    /// Builds hidden controls on the calling thread, then starts a background thread to initialize
    /// them; if the set's CancelDiagramAdd is set, the method returns before any thread is started.
    /// </summary>
    void m_DiagramSet_DiagramsAdded(object sender, DiagramSetCollectionChange e)
    {
        IDiagramTreeNode node;
        foreach (DiagramRootID id in e.RootIDs)
        {
            node = m_DiagramSet.DiagramRoots[id];
            if (node != null)
            {
                if (this.DiagramSet.CancelDiagramAdd)
                    return;
                AddDiagramTree(node);
            }
        }
        // Marked as a background thread so it cannot keep the process alive; the event args give
        // it the root IDs to initialize.
        Thread initThread = new Thread(InitializeAddedDiagrams);
        initThread.SetApartmentState(ApartmentState.STA); // copy from thread that calls DiagramSet_DiagramsAdded
        initThread.IsBackground = true;
        initThread.Name = "DiagramViewer Init";
        initThread.Start(e);
    }

    /// <summary>
    /// Runs on the init thread: initializes every diagram under the given roots depth first, raises
    /// m_ZoomScale to the largest minimum scaling found, and requests a zoom at the current value
    /// so the visible diagram is rescaled.
    /// </summary>
    private void InitializeAddedDiagrams(object obj)
    {
        try
        {
            DiagramSetCollectionChange e = obj as DiagramSetCollectionChange;
            if (m_DiagramSet.DiagramRoots == null || e.RootIDs.Count == 0)
                return;

            IDiagramTreeNode node;
            SizeF scale;
            // Starts at 1 by 1, so the derived scale never drops below 1; for example, diagrams
            // reporting (1.2, 1.5) and (1.8, 1.1) give (1.8, 1.5), and the larger side, 1.8,
            // becomes the candidate scale.
            SizeF maximum = new SizeF(1, 1);
            foreach (DiagramRootID id in e.RootIDs)
            {
                node = m_DiagramSet.DiagramRoots[id];
                if (node != null)
                {
                    if (CancelInitialization) return;
                    scale = InitializeDiagramTree(node);
                    maximum = new SizeF(Math.Max(maximum.Width, scale.Width),
                        Math.Max(maximum.Height, scale.Height));
                }
            }

            double zoomScale;
            zoomScale = m_ZoomScale;
            zoomScale = Math.Max(maximum.Width, maximum.Height);
            // Never lowers the scale, so a later add of smaller diagrams keeps the earlier value.
            m_ZoomScale = Math.Max(zoomScale, m_ZoomScale);

            if (CancelInitialization) return;
            // Only do invoke if necessary by checking CancelInitialization.
            this.OnZoomChanging(new ZoomEventArgs(this.Zoom));
        }
        catch (Exception)
        {
            // If an exception happens during initialization, just drop out.
            // this should only happen when something is closing down.
        }
        finally
        {
            // Runs after a normal finish, a cancel or an exception alike, so listeners always
            // learn that initialization has ended.
            this.OnInitizeFinished(new EventArgs());

            // Called on the init thread itself, after listeners have been notified.
            m_DiagramSet.CleanUpDeviceAccessOnCurrentThread();
                
        }
    }

    [Browsable(false)]
    public double ZoomMax
    {
        get { return m_ZoomMax; }
    }

    [Browsable(false)]
    public double ZoomMin
    {
        get { return m_ZoomMin; }
    }

    [Browsable(false)]
    public double Zoom
    {
        get { return m_ZoomCurrent; }
        set
        {
            // Clamps first: ZoomIn from 2 asks for about 2.83, which is clamped back to 2, equals
            // the current zoom and raises nothing.
            value = Math.Min(value, this.ZoomMax);
            value = Math.Max(value, this.ZoomMin);
            if (m_ZoomCurrent == value)
                return;
            // Callers such as the mouse wheel set the focus before assigning Zoom; without one,
            // the client centre is used.
            if (float.IsNaN(m_ZoomFocus.X) || float.IsNaN(m_ZoomFocus.Y))
            {
                m_ZoomFocus = new PointF(this.ClientRectangle.Width / 2, this.ClientRectangle.Height / 2);
            }


            // The new value is not stored here; DoOnZoomChanging stores it after marshalling to
            // the set's thread.
            OnZoomChanging(new ZoomEventArgs(value));
        }
    }

    /// <summary>
    /// Get whether or not zoom in will do anything
    /// </summary>
    /// <returns></returns>
    public bool CanZoomIn()
    {
        return (this.Zoom < this.ZoomMax * 0.999); // give a little buffer for rounding errors
    }
    /// <summary>
    /// Get whether or not zoom out will do anything
    /// </summary>
    /// <returns></returns>
    public bool CanZoomOut()
    {
        return (this.Zoom > this.ZoomMin * 1.001); // give a little buffer for rounding errors
    }

    [DefaultValue(null)]
    public DiagramSet DiagramSet
    {
        get { return m_DiagramSet; }
        // Detaches from the old set and discards all child controls and the ID map before
        // attaching the new set, so no control from a previous set survives; the new controls are
        // created hidden and left uninitialized until InitializeAll or an add event runs.
        set
        {
            if (m_DiagramSet != null)
            {
                m_DiagramSet.AfterSelect -= new EventHandler<DiagramSetEventArgs>(m_DiagramSet_AfterSelect);
                m_DiagramSet.DiagramsAdded -= new EventHandler<DiagramSetCollectionChange>(m_DiagramSet_DiagramsAdded);
                m_DiagramSet.DiagramsRemoved -= new EventHandler<DiagramSetCollectionChange>(m_DiagramSet_DiagramsRemoved);
            }
            this.Controls.Clear();
            m_Diagrams.Clear();
            m_VisibleDiagram = null;

            m_DiagramSet = value;
            if (m_DiagramSet != null)
            {
                m_DiagramSet.AfterSelect += new EventHandler<DiagramSetEventArgs>(m_DiagramSet_AfterSelect);
                m_DiagramSet.DiagramsAdded += new EventHandler<DiagramSetCollectionChange>(m_DiagramSet_DiagramsAdded);
                m_DiagramSet.DiagramsRemoved += new EventHandler<DiagramSetCollectionChange>(m_DiagramSet_DiagramsRemoved);
                this.AddDiagramTree(m_DiagramSet.DiagramRoots);
            }
        }
    }

    /// <summary>
    /// Resets the cursor and drag mode; called on button release, leave, focus loss, Escape and
    /// diagram switches.
    /// </summary>
    private void StopAllMouseActions()
    {
        this.Cursor = Cursors.Default;
        m_MouseMoveType = MouseMoveTypes.Default;
    }

    /// <summary>
    /// Finds the child whose document matches the selection (none if the selection is null or
    /// unmatched). It saves the outgoing diagram's position and hides it, then shows the new one at
    /// the current combined scale and scrolls to its saved spot.
    /// </summary>
    void m_DiagramSet_AfterSelect(object sender, DiagramSetEventArgs e)
    {
        Diagram diag = null;
        if (e.DiagramDoc != null)
        {
            Diagram diag1;
            foreach (object o in this.Controls)
            {
                diag1 = o as Diagram;
                if (diag1 != null && diag1.DiagramDoc == e.DiagramDoc)
                {
                    diag = diag1;
                    break;
                }
            }
        }
        // Uses the centre as focus, so the saved point is the middle of the view.
        m_ZoomFocus = (PointF)new Point(this.ClientRectangle.Width / 2, this.ClientRectangle.Height / 2);
        if (m_VisibleDiagram != null)
        {
            this.SaveDiagramPositionAtZoom(m_VisibleDiagram.DiagramDoc.DiagramNumber);
            m_VisibleDiagram.Visible = false;
        }
        m_VisibleDiagram = diag;
        this.StopAllMouseActions();
        if (m_VisibleDiagram != null)
        {
            m_VisibleDiagram.Visible = true;
            m_VisibleDiagram.SetZoomScale(new SizeF((float)(this.m_ZoomCurrent * this.m_ZoomScale),
                (float)(this.m_ZoomCurrent * this.m_ZoomScale)),
                m_ZoomFont);
            this.AutoScrollPosition = this.GetDiagramPositionAtZoom(m_VisibleDiagram.DiagramDoc.DiagramNumber);
        }
    }
    /// <summary>
    /// Inverse of GetScrollPositionAtPoint, centring the saved point in the client area: saved
    /// (300, 200) at combined scale 1.5 in a 400 by 300 client gives (450-200, 300-150) = (250,
    /// 150). A diagram with no saved point uses (1, 1), near its top-left corner.
    /// </summary>
    private Point GetDiagramPositionAtZoom(int diagramNumber)
    {
        PointF value;
        if (m_DiagramLeaveLocation.ContainsKey(diagramNumber))
            value = m_DiagramLeaveLocation[diagramNumber];
        else
            value = new PointF(1, 1);
        return new Point((int)(value.X * m_ZoomCurrent * m_ZoomScale - this.ClientRectangle.Width / 2),
            (int)(value.Y * m_ZoomCurrent * m_ZoomScale - this.ClientRectangle.Height / 2));
    }
    /// <summary>
    /// Stores the diagram coordinate under the zoom focus (the centre if unset), replacing any
    /// earlier entry for that number.
    /// </summary>
    private void SaveDiagramPositionAtZoom(int diagramNumber)
    {
        if (float.IsNaN(m_ZoomFocus.X) || float.IsNaN(m_ZoomFocus.Y))
        {
            m_ZoomFocus = new PointF(this.ClientRectangle.Width / 2, this.ClientRectangle.Height / 2);
        }

        PointF value = this.GetScrollPositionAtPoint(m_ZoomFocus);
        if (m_DiagramLeaveLocation.ContainsKey(diagramNumber))
            m_DiagramLeaveLocation[diagramNumber] = value;
        else
            m_DiagramLeaveLocation.Add(diagramNumber, value);
    }

    /// <summary>
    /// AutoScrollPosition is negative when scrolled, so negating it gives the offset: position
    /// (-250, -150), client point (200, 150) and scale 1.5 give (450/1.5, 300/1.5) = (300, 200).
    /// </summary>
    private PointF GetScrollPositionAtPoint(PointF clientPoint)
    {
        return new PointF(
            (float)((-this.AutoScrollPosition.X + clientPoint.X) / (m_ZoomCurrent * m_ZoomScale)),
            (float)((-this.AutoScrollPosition.Y + clientPoint.Y) / (m_ZoomCurrent * m_ZoomScale)));
    }

    /// <summary>
    /// Matches controls by DiagramID, removes the match from both Controls and the map, then
    /// recurses into children even if no control was found.
    /// </summary>
    private void RemoveDiagramTree(IDiagramTreeNode node)
    {
        Diagram diagram = null;
        Diagram diagram1;
        foreach (object o in this.Controls)
        {
            diagram1 = o as Diagram;
            if (diagram1 != null && diagram1.DiagramDoc.DiagramID == node.DiagramDoc.DiagramID)
            {
                diagram = diagram1;
                break;
            }
        }
        if (diagram != null)
        {
            this.Controls.Remove(diagram);
            m_Diagrams.Remove(diagram.DiagramDoc.DiagramID);
        }

        foreach (DiagramTreeNode childNode in node)
        {
            RemoveDiagramTree(childNode);
        }
    }

    /// <summary>
    /// Nodes without a DiagramDoc get no control but are still walked; the walk stops as soon as
    /// the set's CancelDiagramAdd is set.
    /// </summary>
    private void AddDiagramTree(IDiagramTreeNode node)
    {
        if (node.DiagramDoc != null)
        {
            Diagram diagram = new Diagram(node.DiagramDoc, this);
            m_Diagrams.Add(diagram.DiagramDoc.DiagramID, diagram);
            diagram.Visible = false;
            this.Controls.Add(diagram);
        }

        foreach (DiagramTreeNode childNode in node)
        {
            if (this.DiagramSet.CancelDiagramAdd)
                return;
            AddDiagramTree(childNode);
        }
    }

    private void AddDiagramTree(IDiagramRootCollection roots)
    {
        foreach (IDiagramTreeNode node in roots.Values)
        {
            AddDiagramTree(node);
        }
    }

    /// <summary>
    /// Initializes the node's own diagram before its children and returns the component-wise
    /// maximum of their minimum scalings; nodes with no document or no mapped control contribute
    /// (0, 0).
    /// </summary>
    private SizeF InitializeDiagramTree(IDiagramTreeNode node)
    {
        SizeF maximum = new SizeF(0, 0);
        Diagram diag;
        if (node.DiagramDoc != null)
        {
            if (m_Diagrams.TryGetValue(node.DiagramDoc.DiagramID, out diag))
            {
                if (CancelInitialization)
                    return maximum;
                diag.Initialize();

                maximum = diag.GetMinimumScaling(this.Font);
            }
        }

        // The order of initialization should not be changed because loading diagrams
        // include running expression functions.  This means that one diagram may be 
        // prepared to load bits (by running expression functions) while the other bits
        // needed are many child diagrams away.
        SizeF scale;
        foreach (DiagramTreeNode childNode in node)
        {
            if (CancelInitialization)
                return maximum;

            scale = InitializeDiagramTree(childNode);
            maximum = new SizeF(Math.Max(maximum.Width, scale.Width),
                Math.Max(maximum.Height, scale.Height));
        }

        return maximum;
    }

    private delegate void ZoomChangeDel(ZoomEventArgs zoomEventArgs);

    /// <summary>
    /// The background init thread reaches DoOnZoomChanging only through this call, which passes a
    /// three-minute timeout to the set's invoker.
    /// </summary>
    protected virtual void OnZoomChanging(ZoomEventArgs zoomEventArgs)
    {
        // Invoke on the same thread as the diagram set.
        DiagramSet.ThreadInvoker.TryThreadInvoke(new TimeSpan(0, 3, 0), new ZoomChangeDel(DoOnZoomChanging), new object[] { zoomEventArgs });
    }

    /// <summary>
    /// The order matters: the position is saved while m_ZoomCurrent still holds the old factor,
    /// because GetScrollPositionAtPoint divides by it; only then is the new zoom applied and the
    /// view scrolled back. With a 400 by 300 client at zoom 1 and no scroll, (200, 150) is saved,
    /// and zoom 2 scrolls to (200, 150).
    /// </summary>
    private void DoOnZoomChanging(ZoomEventArgs zoomEventArgs)
    {
        this.UseWaitCursor = true;
        try
        {
            if (m_VisibleDiagram != null)
                SaveDiagramPositionAtZoom(m_VisibleDiagram.DiagramDoc.DiagramNumber);

            m_ZoomCurrent = zoomEventArgs.Zoom;

            // The font scales with the zoom; for example, a 10 pt base font at zoom 2 becomes 20
            // pt.
            m_ZoomFont = new Font(this.Font.Name, (float)(this.Font.Size * m_ZoomCurrent));

            if (m_VisibleDiagram != null)
            {
                m_VisibleDiagram.SetZoomScale(
                    new SizeF((float)(m_ZoomCurrent * m_ZoomScale),
                        (float)(m_ZoomCurrent * m_ZoomScale)),
                    m_ZoomFont);

                this.AutoScrollPosition = GetDiagramPositionAtZoom(m_VisibleDiagram.DiagramDoc.DiagramNumber);
            }
            ThreadInvoker.InvokeEvent<ZoomEventArgs>(this.ZoomChanged, this, zoomEventArgs);

            // Cleared so the next zoom with no explicit focus centres on the client area.
            m_ZoomFocus = new PointF(float.NaN, float.NaN);
        }
        finally
        {
            this.UseWaitCursor = false;
            // Passing true repaints the child diagrams as well.
            this.Invalidate(true);
        }
    }

    /// <summary>
    /// A left press on a visible diagram starts a drag; the cursor shows which axes the diagram
    /// overflows the client area on.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        if (m_VisibleDiagram != null)
        {
            m_bTooWide = m_VisibleDiagram.Bounds.Width > this.ClientRectangle.Width;
            m_bTooHigh = m_VisibleDiagram.Bounds.Height > this.ClientRectangle.Height;

            if (e.Button == MouseButtons.Left)
            {
                this.StopAllMouseActions();
                m_MouseMoveType = MouseMoveTypes.ClickAndDrag;
                if ((m_bTooWide && m_bTooHigh))
                    this.Cursor = Cursors.SizeAll;
                else if (m_bTooHigh)
                    this.Cursor = Cursors.SizeNS;
                else if (m_bTooWide)
                    this.Cursor = Cursors.SizeWE;
                else
                    this.Cursor = Cursors.Default;
                // Example: a press at screen (500, 400) with scroll offset (100, 50) stores (600,
                // 450); moving to (480, 390) then scrolls to (120, 60).
                m_MouseDownLocation = new Point(
                    MousePosition.X - this.AutoScrollPosition.X,
                    MousePosition.Y - this.AutoScrollPosition.Y);
            }
        }
        this.Invalidate();
    }
    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);
        if ((e.Button & MouseButtons.Left) != 0)
        {
            this.StopAllMouseActions();
        }
    }
    protected override void OnLeave(EventArgs e)
    {
        base.OnLeave(e);
        this.StopAllMouseActions();
    }
    protected override void OnLostFocus(EventArgs e)
    {
        base.OnLostFocus(e);
        this.StopAllMouseActions();
    }
    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
        Point currentMousePos = MousePosition;
        // Scrolls only while the left button is still held and OnMouseDown has started a drag.
        if (Control.MouseButtons == MouseButtons.Left
            && m_MouseMoveType == MouseMoveTypes.ClickAndDrag)
        {
            this.AutoScrollPosition = new Point(
                m_MouseDownLocation.X - currentMousePos.X, m_MouseDownLocation.Y - currentMousePos.Y);
            // Repaints at once, so the view follows the pointer during a drag.
            this.Update();
        }
    }

    /// <summary>
    /// Ctrl plus wheel zooms one step about the pointer position; without Ctrl the panel scrolls as
    /// usual.
    /// </summary>
    protected override void OnMouseWheel(MouseEventArgs e)
    {
        if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
        {
            if (e.Delta > 0)
            {
                m_ZoomFocus = (PointF)new Point(e.X, e.Y);
                this.ZoomIn();
            }
            else
            {
                m_ZoomFocus = (PointF)new Point(e.X, e.Y);
                this.ZoomOut();
            }
        }
        else
            base.OnMouseWheel(e);
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
    }

    /// <summary>
    /// The Zoom key zooms in, Ctrl+Zoom zooms out, and keypad plus and minus with no modifier zoom
    /// in and out; each focuses on the client centre.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape)
        {
            this.StopAllMouseActions();
        }
        if (!e.SuppressKeyPress)
        {
            if (e.KeyCode == Keys.Zoom)
            {
                if (e.Modifiers == Keys.Control)
                {
                    m_ZoomFocus = (PointF)new Point(this.ClientRectangle.Width / 2, this.ClientRectangle.Height / 2);
                    this.ZoomOut();
                }
                else if (e.Modifiers == Keys.None)
                {
                    m_ZoomFocus = (PointF)new Point(this.ClientRectangle.Width / 2, this.ClientRectangle.Height / 2);
                    this.ZoomIn();
                }
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Add && e.Modifiers == Keys.None)
            {
                m_ZoomFocus = (PointF)new Point(this.ClientRectangle.Width / 2, this.ClientRectangle.Height / 2);
                this.ZoomIn();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Subtract && e.Modifiers == Keys.None)
            {
                m_ZoomFocus = (PointF)new Point(this.ClientRectangle.Width / 2, this.ClientRectangle.Height / 2);
                this.ZoomOut();
                e.Handled = true;
            }
        }
        base.OnKeyDown(e);
    }

    /// <summary>
    /// After every add, removes any child that is neither a Diagram nor a PanCursorControl;
    /// scanning backwards keeps indices valid while removing.
    /// </summary>
    protected override void OnControlAdded(ControlEventArgs e)
    {
        for (int i = this.Controls.Count - 1; i >= 0; i--)
        {
            if (!(this.Controls[i] is Diagram) && !(this.Controls[i] is PanCursorControl))
            {
                this.Controls.RemoveAt(i);
            }
        }
    }

    protected override void OnScroll(ScrollEventArgs se)
    {
        base.OnScroll(se);
        this.Update();
    }

    /// <summary>
    /// Returns false for a null ID or a failed selection; otherwise it relies on the selection
    /// having made m_VisibleDiagram the diagram that holds the control.
    /// </summary>
    public bool FocusOnDiagramControl(DiagramObjectID controlID)
    {
        if (controlID == null)
            return false;

        if (!this.DiagramSet.SetSelectedDiagramID(new DiagramID(controlID.DeviceAccess,
            controlID.Port, controlID.Diagram)))
            return false;

        return m_VisibleDiagram.FocusOnControl(controlID);
    }

    /// <summary>
    /// Starts the same background initialization for every current root, or does nothing if there
    /// are none; the keys are copied into a list so the thread does not enumerate the live
    /// collection.
    /// </summary>
    public void InitializeAll()
    {
        if (this.DiagramSet.DiagramRoots.Keys.Count == 0)
            return;

        List<DiagramRootID> l = new List<DiagramRootID>(this.DiagramSet.DiagramRoots.Keys);

        Thread initThread = new Thread(InitializeAddedDiagrams);
        initThread.SetApartmentState(ApartmentState.STA); // copy from thread that calls DiagramSet_DiagramsAdded
        initThread.IsBackground = true;
        initThread.Name = "DiagramViewer Init";

        DiagramSetCollectionChange e = new DiagramSetCollectionChange(l);
        initThread.Start(e);
    }

    /// <summary>
    /// Increases the zoom percentage by sq.
    /// </summary>
    public void ZoomIn()
    {
        Zoom *= m_ZoomChange;
    }
    /// <summary>
    /// Reduces the zoom percentage by sq.
    /// </summary>
    public void ZoomOut()
    {
        Zoom /= m_ZoomChange;
    }

    public void ZoomDefault()
    {
        this.Zoom = 1;
    }

    public event EventHandler<EventArgs> InitializeFinished;

    /// <summary>
    /// Called from the init thread's finally block and raised through ThreadInvoker.InvokeEvent.
    /// </summary>
    protected virtual void OnInitizeFinished(EventArgs e)
    {
        ThreadInvoker.InvokeEvent<EventArgs>(this.InitializeFinished, this, e);
    }

    // Trap WM_HSCROLL messages and remove them.
    // This is a workaround for a dotnet2 bug on Win2K. After
    // a double-click on Win2K the ucControlHost gets a bogus WM_HSCROLL
    // message with lParam of 1.
    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
    protected override void WndProc(ref Message m)
    {
        base.WndProc(ref m);
        // The original message reaches the base procedure first; the copy has a zero LParam, so
        // the recursive call does not recurse again.
        if (m.Msg == (int)WindowsMessages.WM_HSCROLL)
        {
            // Ok, we caught a bogus WM_HSCROLL
            // Remove the WM_HSCROLL and re-post it with zero
            // for the lParam.
            if (m.LParam != System.IntPtr.Zero)
            {
                Message m1 = new Message();
                m1.Msg = WindowsMessages.WM_HSCROLL;
                m1.LParam = System.IntPtr.Zero;
                m1.WParam = m.WParam;
                m1.HWnd = m.HWnd;
                this.WndProc(ref m1);
            }
        }
    }
}
}
