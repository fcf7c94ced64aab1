/*
 * A Windows Forms control draws one contact of a zoomable diagram from the state of an
 * IContactDoc. It draws a two-terminal contact symbol, an optional text label beside it and a
 * cropped piece of the diagram background. The document's events drive it: parameter, info and
 * enabled changes refresh the label text, the button colour and the layout. SetZoomScale is the
 * only path that resizes and moves the control. It sets m_bSelfSizing around the change so that
 * OnResize and OnMove accept the change rather than undo it. Layout work sets the button
 * rectangle, the label position and a clipping Region, and OnPaint reads those values when it
 * draws.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;

using ZenmeTro;
using System.Drawing.Drawing2D;

namespace ValnoZa
{
    [ToolboxItem(false)]
    public class Contact : Control, IDiagramControl
    {
        /// <summary>
        /// Source of every displayed value and event; it is set once by the internal constructor
        /// and never replaced.
        /// </summary>
        private IContactDoc m_Document;

        //I am _so_ glad that .net lets labels change size as they please. This causes me so much headache, because I can
        //set the position of a parametric label, and draw it at that position. I cannot, however, then use the label's size
        //to set the position of the next label, because the size can be calculated to be something other than what was _clearly_
        //specified in the origninal set, causing overlap and stuff.
        private Rectangle m_ContactButtonRectangle;
        /// <summary>
        /// Top-left point of the label in client coordinates, computed by UpdatePos_Size from the
        /// measured text and the display position.
        /// </summary>
        private Point m_ContactLabelLocal;
        /// <summary>
        /// False when the document's display position matches none of the six handled positions;
        /// OnPaint and the clipping Region then leave the label out.
        /// </summary>
        private bool m_ContactLabelVisible;

        private string m_ContactLabelText = "";

        private Color m_ContactButtonBackColor = Color.White;

        /// <summary>
        /// Tracks hover over the button so that OnMouseMove repaints only when the state flips, and
        /// OnPaint uses the thicker hover pen.
        /// </summary>
        private bool m_MouseOverContactButton;

        /// <summary>
        /// Button size at scale 1; every drawing coordinate in OnPaint is a fraction of this size,
        /// scaled to the current button rectangle.
        /// </summary>
        private Size m_UnscaledContactButtonSize = new Size(28, 29);

        /// <summary>
        /// True while the control changes its own size or location; OnResize and OnMove check it to
        /// tell their own changes from outside ones.
        /// </summary>
        private bool m_bSelfSizing;

        /// <summary>
        /// Whole-control size at scale 1. It is multiplied by the zoom scale, and the control is
        /// centred on the document's unscaled location.
        /// </summary>
        private Size m_UnscaledSize = new Size(96, 64);
        /// <summary>
        /// A value of (-1, -1) means no scale has been applied yet; it also never equals a real
        /// scale, so it defeats the early return in SetZoomScale.
        /// </summary>
        private SizeF m_OldScale = new SizeF(-1, -1);

        /// <summary>
        /// Cached copy of the background area under the control at the current size. It is disposed
        /// when the scale changes or the parent is hidden, and rebuilt by UpdateBackgroundImage.
        /// </summary>
        private Bitmap m_ScaledBackgroundImage;

        /// <summary>
        /// Keeps the parent whose VisibleChanged handler was attached, so OnParentChanged can
        /// detach it when the control moves to another parent.
        /// </summary>
        private Control m_CurrentParent;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Hides the base setter so that callers can only read Enabled; the enabled state comes
        /// from the document's EnabledChanged event.
        /// </summary>
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
        }
        /// <summary>
        /// Read-only view of the size; only SetZoomScale writes base.Size, so outside code cannot
        /// resize the contact through this type.
        /// </summary>
        public new Size Size
        {
            get
            {
                return base.Size;
            }
        }
        /// <summary>
        /// Read-only view of the location; only SetZoomScale writes base.Location, from the
        /// document's unscaled location and the zoom.
        /// </summary>
        public new Point Location
        {
            get
            {
                return base.Location;
            }
        }
        public IDiagramObjDoc Document
        {
            get
            {
                return m_Document;
            }
        }

        /// <summary>
        /// Subscribes to the document and the diagram owner, but does not set the label text or
        /// colour; Initialize must be called afterwards for that.
        /// </summary>
        internal Contact(IContactDoc document)
        {
            this.m_Document = document;

            this.InitializeComponent();

            this.DoubleBuffered = true;
            this.BackColor = Color.White;
            // FixedWidth and FixedHeight keep WinForms from changing the size by itself.
            // AllPaintingInWmPaint together with DoubleBuffered reduces flicker.
            this.SetStyle(ControlStyles.FixedWidth | ControlStyles.FixedHeight | ControlStyles.AllPaintingInWmPaint, true);

            m_Document.Active_ParameterChanged += new EventHandler<EventArgs>(m_Document_Active_ParameterChanged);
            m_Document.Active_ParameterValueChanged += new EventHandler<EventArgs>(m_Document_Active_ParameterValueChanged);
            m_Document.Contact_InfoChanged += new EventHandler<EventArgs>(m_Document_Contact_InfoChanged);
            m_Document.EnabledChanged += new EventHandler<EnableChangeEventArgs>(m_Document_EnabledChanged);
            m_Document.LocationChanged += new EventHandler<EventArgs>(m_Document_LocationChanged);
            m_Document.ParametersRead_HandledChanged += new System.EventHandler<System.EventArgs>(this.m_Document_ParametersRead_HandledChanged);
			m_Document.DiagramDocOwner.UnscaledBackgroundChanged += new EventHandler<System.EventArgs>(DiagramDocOwner_UnscaledBackgroundChanged);
        }

        /// <summary>
        /// Parameterless constructor with no document and no event subscriptions; members that read
        /// m_Document cannot be used on an instance made this way.
        /// </summary>
        private Contact()
        {
            InitializeComponent();
            DoubleBuffered = true;
        }

        /// <summary>
        /// Final set up of the contact's text and color.
        /// </summary>
        public bool Initialize()
        {
            UpdateText();
            UpdateColor();

            return true;
        }

        /// <summary>
        /// Gets the minimum X and Y scaling we need to avoid clipping overlap with another object.
        /// </summary>
        /// <param name="font">The font that will be used.</param>
        /// <param name="g">The graphics object to use.</param>
        public SizeF GetMinimumScaling(Font font, Graphics g)
        {
            // The label text must already be set by UpdateText; an empty label measures as 1x1 and
            // so never raises the scale above 1.
            Size sz = GetTextSize(font, g);

            double newX = 1D;
            double newY = 1D;

            switch (m_Document.Contact_DisplayValuePosition)
            {
                //There is a factor of 2 here, the idea being that I want to see continuous movement in contact spacing when increasing
                //the objects' zoom levels. I get this by multiplying the text size by two extra times, mentally 'reserving' the spaces
                //to the left&right/top&bottom (in addition to simply fitting the text) for the purposes of handling zoom.
                case ZenmeTro.DisplayValuePosition.TopCenter:
                case ZenmeTro.DisplayValuePosition.BottomCenter:
                    // For a centred label only the height shares space with the button. A 120x20
                    // label gives newX = 120/96 = 1.25 and newY = 40/(64-29) ≈ 1.14.
                    newX = Math.Max(newX, sz.Width / (1D * m_UnscaledSize.Width));
                    newY = Math.Max(newY, 2D * sz.Height / (m_UnscaledSize.Height - m_UnscaledContactButtonSize.Height));
                    break;
                case ZenmeTro.DisplayValuePosition.BottomLeft:
                case ZenmeTro.DisplayValuePosition.BottomRight:
                case ZenmeTro.DisplayValuePosition.TopLeft:
                case ZenmeTro.DisplayValuePosition.TopRight:
                    // For a corner label the width shares space with the button. A 120x20 label
                    // gives newY = 40/64 → stays 1 and newX = 240/(96-28) ≈ 3.53.
                    newY = Math.Max(newY, 2D * sz.Height / m_UnscaledSize.Height);
                    newX = Math.Max(newX, 2D * sz.Width / (m_UnscaledSize.Width - m_UnscaledContactButtonSize.Width));
                    break;
            }

            // Positions outside the switch keep the default of 1 on both axes, so they never ask
            // for extra zoom.
            return new SizeF((float)newX, (float)newY);
        }

        /// <summary>
        /// Sets the zoom scale for the contact.
        /// </summary>
        /// <param name="scale">The scale by which to correctly relocate/resize the contact.</param>
        /// <param name="font">The font to set the contact label text to.</param>
        /// <returns>true if successful, false otherwise.</returns>
        public bool SetZoomScale(SizeF scale, Font font)
        {
            // Skips all work when neither the scale nor the font has changed.
            // m_Document_LocationChanged resets m_OldScale to force a relayout at the same scale.
            if (scale == m_OldScale && Font == font)
            {
                return true;
            }

            //It's important for prettiness that we set this before relocating ourselves, otherwise in the default case
            //the parametricdiagrammodule will try to refresh and adjust our position again.
            m_bSelfSizing = true;
            try
            {
                bool bSizeChanged = false;
                bool bLocationChanged = false;
                Size DesiredSize;
                Point DesiredLocation;

                // Only the new size and location are worked out under the lock. Applying them
                // happens outside it, because doing so raises OnResize and OnMove, which take the
                // same lock.
                lock (this)
                {
                    // The cached background was cut for the old size. Dropping it here lets
                    // UpdateBackgroundImage rebuild it at the new size.
                    if (m_ScaledBackgroundImage != null)
                    {
                        m_ScaledBackgroundImage.Dispose();
                        m_ScaledBackgroundImage = null;
                    }

                    // At scale (1.5, 1.5) the 96x64 size becomes 144x96.
                    DesiredSize = new Size((int)Math.Round(m_UnscaledSize.Width * scale.Width), (int)Math.Round(m_UnscaledSize.Height * scale.Height));
                    if (!Size.Equals(DesiredSize))
                    {
                        bSizeChanged = true;
                    }


                    // Centres the control on the scaled document point. Unscaled point (200,100)
                    // at scale 1.5 with size 144x96 gives (300-72, 150-48) = (228,102). The
                    // half-size is integer-divided before the subtraction.
                    DesiredLocation = new Point((int)Math.Round(m_Document.UnscaledLocation.X * scale.Width - DesiredSize.Width / 2), (int)Math.Round(m_Document.UnscaledLocation.Y * scale.Height - DesiredSize.Height / 2));
                    if (!Location.Equals(DesiredLocation))
                    {
                        bLocationChanged = true;
                    }

                    // Stored before UpdatePos_Size runs, because that method and the
                    // OnResize/OnMove restore paths all compute sizes from m_OldScale.
                    m_OldScale = scale;

                    if (Font != font)
                    {
                        Font = font;
                    }
                }

                // With m_bSelfSizing true, these setters go through the base path of OnResize and
                // OnMove and are not reverted.
                if (bSizeChanged)
                {
                    base.Size = DesiredSize;
                }
                if (bLocationChanged)
                {
                    base.Location = DesiredLocation;
                }
                // Always rebuilt, even when neither size nor location changed, because a font
                // change alone moves and resizes the label.
                UpdatePos_Size();
                Invalidate();

                return true;
            }
            finally
            {
                // Cleared even if something throws, otherwise every later outside resize or move
                // would be accepted and never put back.
                m_bSelfSizing = false;
            }
        }

        public void SetUseParamAwareControl(bool UseParamAwareControl) {}

        //The Control's size should never change!
        protected override void OnResize(EventArgs e)
        {
            // A resize that the control did not start itself is reverted to the size that matches
            // the last applied scale, or scale 1 if none has been applied yet.
            if (!m_bSelfSizing)
            {
                lock (this)
                {
                    // Set before the restoring call, so the resize raised by that call sees the
                    // flag and takes the base path instead of reverting again.
                    m_bSelfSizing = true;
                    try
                    {
                        //Calling control.Size from a different thread is dangerous, since it will not trigger
                        //control invalidations, autoresizing, etc. UI updates will take place _no matter what_.
                        //This is why this usually fails, because control that were previously created on the UI
                        //thread are being messed about by a different thread on control.Size. The solution is to
                        //invoke the Size through the UIThread... but that requires the ThreadInvoker...

                        SetSize_del setSize = delegate(Control c, Size s)
                        {
                            c.Size = s;
                        };

                        // This restores the size for the current zoom scale and waits up to three
                        // minutes for the UI thread.
                        SizeF scale = m_OldScale.Width > 0 ? m_OldScale : new SizeF(1, 1);
                        Size scaledSize = new Size((int)Math.Round(m_UnscaledSize.Width * scale.Width), (int)Math.Round(m_UnscaledSize.Height * scale.Height));
                        // The size is set on the UI thread through the diagram set's
                        // ThreadInvoker, not directly on the calling thread.
                        Document.DiagramDocOwner.DiagramSet.ThreadInvoker.TryThreadInvoke(new TimeSpan(0, 3, 0), setSize, new object[] {this, scaledSize});
                    }
                    finally
                    {
                        m_bSelfSizing = false;
                    }
                }

                return;
            }

            // Reached only for resizes the control started itself; UpdatePos_Size then re-centres
            // the button and relays out the label for the new size.
            base.OnResize(e);

            UpdatePos_Size();
        }

        //The Control's location should never change
        protected override void OnMove(EventArgs e)
        {
            // The same revert pattern as OnResize, applied to location: an outside move is
            // reverted to the centred position for the current scale.
            if (!m_bSelfSizing)
            {
                lock (this)
                {
                    m_bSelfSizing = true;
                    try
                    {
                        SetLocation_del setLocation = delegate(Control c, Point p)
                        {
                            c.Location = p;
                        };

                        // The location is put back to the one derived from the document's unscaled
                        // location and the current zoom scale.
                        SizeF scale = m_OldScale.Width > 0 ? m_OldScale : new SizeF(1, 1);
                        Size scaledSize = new Size((int)Math.Round(m_UnscaledSize.Width * scale.Width), (int)Math.Round(m_UnscaledSize.Height * scale.Height));
                        // The same formula as in SetZoomScale, so a reverted position equals the
                        // one SetZoomScale would compute.
                        Point scaledLocation = new Point((int)Math.Round(m_Document.UnscaledLocation.X * scale.Width - scaledSize.Width / 2), (int)Math.Round(m_Document.UnscaledLocation.Y * scale.Height - scaledSize.Height / 2));
                        Document.DiagramDocOwner.DiagramSet.ThreadInvoker.TryThreadInvoke(new TimeSpan(0, 3, 0), setLocation, new object[] {this, scaledLocation});
                    }
                    finally
                    {
                        m_bSelfSizing = false;
                    }
                }

                return;
            }

            base.OnMove(e);

            UpdatePos_Size();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            lock (this)
            {
                bool oldStatus = m_MouseOverContactButton;
                // The hit test uses only the button rectangle, not the whole control. The wider
                // clipping Region still passes mouse events from the label area.
                if (m_ContactButtonRectangle.Contains(e.Location))
                {
                    m_MouseOverContactButton = true;
                }
                else
                {
                    m_MouseOverContactButton = false;
                }

                if (oldStatus != m_MouseOverContactButton)
                {
                    Invalidate();
                }
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            lock (this)
            {
                // Invalidates only if the hover state was actually on, so leaving the control
                // without hovering the button costs no repaint.
                if (m_MouseOverContactButton)
                {
                    m_MouseOverContactButton = false;
                    Invalidate();
                }
            }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            //The contact is the only control that needs special treatment. It's big, so it takes up a lot of space in
            //memory. Moreover, the cool fade effect amidst contacts' labels and other aesthetic business cost resources.
            //Thus, we only keep a background image (upon contact visibility change, see below) when visible.
            if (m_CurrentParent != null)
            {
                m_CurrentParent.VisibleChanged -= new EventHandler(this.m_CurrentParent_VisibleChanged);
            }

            // Stored after the old handler is detached, so at most one parent at a time holds this
            // control's VisibleChanged handler.
            m_CurrentParent = Parent;

            if (m_CurrentParent != null)
            {
                m_CurrentParent.VisibleChanged += new EventHandler(m_CurrentParent_VisibleChanged);
            }
        }

        private void m_CurrentParent_VisibleChanged(System.Object sender, System.EventArgs e)
        {
            // In WinForms, Visible reads false when any parent is hidden, so this check covers the
            // parent that raised the event. The bitmap is rebuilt by UpdateBackgroundImage when
            // needed.
            if (!Visible && m_ScaledBackgroundImage != null)
            {
                m_ScaledBackgroundImage.Dispose();
                m_ScaledBackgroundImage = null;
            }
        }
        
        /// <summary>
        /// Both focus handlers repaint so that OnPaint adds or removes the focus rectangle around
        /// the button.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            Invalidate();
        }

        //Handles painting of the contact.
        protected override void OnPaint(PaintEventArgs e)
        {
            // Drawing order: button fill, background cutout, base paint, focus rectangle, contact
            // symbol, label, then the hatch overlay on top.
            lock (this)
            {
                using (Brush b = new SolidBrush(m_ContactButtonBackColor))
                {
                    e.Graphics.FillRectangle(b, m_ContactButtonRectangle);
                }

                if (m_ScaledBackgroundImage != null)
                {
                    // The background is drawn after the fill. White was made transparent in it, so
                    // the button colour shows through the white areas.
                    e.Graphics.DrawImage(m_ScaledBackgroundImage, ClientRectangle.Location);
                }

                base.OnPaint(e);

                if (Focused)
                {
                    ControlPaint.DrawFocusRectangle(e.Graphics, m_ContactButtonRectangle);
                }

                //Create and configure the pen in order to draw a standard no-normally-open type NC button
                Pen p;
                if (m_MouseOverContactButton && m_Document.Enabled)
                {
                    // Pen width scales with the button: at scale 1 the hover pen is 3 px wide and
                    // the normal pen is 1 px, and at scale 2 they are 6 px and 2 px.
                    p = new Pen(SystemColors.WindowText, (int)Math.Round(m_ContactButtonRectangle.Width * 3D / m_UnscaledContactButtonSize.Width));
                    p.StartCap = LineCap.Triangle;
                    p.EndCap = LineCap.Triangle;
                }
                else
                {
                    p = new Pen(SystemColors.WindowText, (int)Math.Round(m_ContactButtonRectangle.Width * 1D / m_UnscaledContactButtonSize.Width));
                }

                try
                {
                    p.Alignment = PenAlignment.Center;

                    // Vertical midline of the button, where the two horizontal terminal leads are
                    // drawn.
                    int height = (int)Math.Round(m_ContactButtonRectangle.Height / 2D) + m_ContactButtonRectangle.Top;

                    // At scale 1 with the button's left edge at 34, the leads run from 32 to 42
                    // and from the right edge, 62, back to 54. The vertical bars span y 3 to 24
                    // below the top.
                    int LineStart = (int)Math.Round(m_ContactButtonRectangle.Width * (-2D) / m_UnscaledContactButtonSize.Width) + m_ContactButtonRectangle.Left;
                    int LineEndLeft = m_ContactButtonRectangle.Right;
                    int LineStartRight = (int)Math.Round(m_ContactButtonRectangle.Width * 8D / m_UnscaledContactButtonSize.Width) + m_ContactButtonRectangle.Left;
                    int LineEnd = (int)Math.Round(m_ContactButtonRectangle.Width * 20D / m_UnscaledContactButtonSize.Width) + m_ContactButtonRectangle.Left;

                    int VertTopLoc = (int)Math.Round(m_ContactButtonRectangle.Height * 3D / m_UnscaledContactButtonSize.Height) + m_ContactButtonRectangle.Top;
                    int VertBottomLoc = (int)Math.Round(m_ContactButtonRectangle.Height * 24D / m_UnscaledContactButtonSize.Height) + m_ContactButtonRectangle.Top;

                    int ClosedLineYLoc = (int)Math.Round(m_ContactButtonRectangle.Height * 26D / m_UnscaledContactButtonSize.Height) + m_ContactButtonRectangle.Top;
                    e.Graphics.DrawLine(p, LineStart, height, LineStartRight, height);
                    e.Graphics.DrawLine(p, LineEndLeft, height, LineEnd, height);
                    e.Graphics.DrawLine(p, LineStartRight, VertTopLoc, LineStartRight, VertBottomLoc);
                    e.Graphics.DrawLine(p, LineEnd, VertTopLoc, LineEnd, VertBottomLoc);

                    // A closed contact adds a diagonal from the lower left (26 units down) to the
                    // upper right (3 units down), crossing the gap between the vertical bars.
                    if (m_Document.Contact_IsClosed)
                    {
                        e.Graphics.DrawLine(p, m_ContactButtonRectangle.Left, ClosedLineYLoc, m_ContactButtonRectangle.Right, VertTopLoc);
                    }
                }
                finally
                {
                    if (p != null)
                    {
                        p.Dispose();
                    }
                }

                if (m_ContactLabelVisible)
                {
                    using (Brush textBrush = new SolidBrush(SystemColors.WindowText))
                    {
                        e.Graphics.DrawString(m_ContactLabelText, Font, textBrush, m_ContactLabelLocal);
                    }
                }

                // The button is hatched when the document reports its parameters unhandled or the
                // active parameter number is 0. OnMouseClick ignores clicks in exactly the
                // zero-number case.
                if (!m_Document.ParametersUpdated_Handled || m_Document.Active_Parameter.Number == 0)
                {
                    using (Brush b = new HatchBrush(HatchStyle.BackwardDiagonal, SystemColors.WindowText, Color.Transparent))
                    {
                        e.Graphics.FillRectangle(b, m_ContactButtonRectangle);
                        return;
                    }
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            lock (this)
            {
                // Opens the parameter properties window only for a left click inside the button
                // and only for a positive active parameter number.
                if (e.Button == MouseButtons.Left && m_ContactButtonRectangle.Contains(e.Location) && m_Document.Active_Parameter.Number > 0)
                {
                    m_Document.DiagramDocOwner.DeviceAccess.ShowParameterPropertiesWindow(m_Document.Active_Parameter);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Checks the hiding Enabled, which reads base.Enabled. Focus is needed so that OnPaint
            // draws the focus rectangle.
            if (e.Button == MouseButtons.Left && Enabled)
            {
                Focus();
            }
        }

        /// <summary>
        /// Repaints only; the cached cutout is not cleared here, so it changes only after a rescale
        /// or a parent hide disposes it.
        /// </summary>
        private void DiagramDocOwner_UnscaledBackgroundChanged(object sender, System.EventArgs e)
        {
            Invalidate();
        }

        private void m_Document_Active_ParameterChanged(object sender, EventArgs e)
        {
            UpdateColor();
            Invalidate();
        }

        private void m_Document_ParametersRead_HandledChanged(object sender, System.EventArgs e)
        {
            UpdateColor();
            Invalidate();
        }

        private void m_Document_LocationChanged(object sender, EventArgs e)
        {
            // Resetting m_OldScale to the sentinel defeats the same-scale early return, so
            // SetZoomScale recomputes the location from the moved document at the current scale.
            SizeF scale = m_OldScale;
            m_OldScale = new SizeF(-1, -1);
            SetZoomScale(scale, Font);
        }

        private void m_Document_EnabledChanged(object sender, EnableChangeEventArgs e)
        {
            UpdateColor();
        }

        private void m_Document_Contact_InfoChanged(object sender, EventArgs e)
        {
            // The text must be rebuilt before UpdatePos_Size, which measures it to place the label
            // and size the clipping Region.
            UpdateText();
            UpdatePos_Size();
            UpdateColor();
        }

        private void m_Document_Active_ParameterValueChanged(object sender, EventArgs e)
        {
            UpdateColor();
        }

        private void UpdateText()
        {
            lock (this)
            {
                string newText = "";
                // Modes not listed in the switch leave an empty label, which GetTextSize measures
                // as 1x1.
                switch (m_Document.Contact_EnergizeMode)
                {
                    case EnergizedContactMode.Always:
                        newText = My.Resources.Resources.Always;
                        break;
                    case EnergizedContactMode.Never:
                        newText = My.Resources.Resources.Never;
                        break;
                    case EnergizedContactMode.BitTrue:
                        // BitTrue and BitFalse give the same text when only the bit number is
                        // shown; they differ only through the 1 or 0 passed to Bit_Equals.
                        if (m_Document.Contact_ShowBitNumberOnly)
                        {
                            newText = string.Format(My.Resources.Resources.Bit, m_Document.Contact_CompareBit);
                        }
                        else
                        {
                            newText = string.Format(My.Resources.Resources.Bit_Equals, m_Document.Contact_CompareBit, 1);
                        }
                        break;
                    case EnergizedContactMode.BitFalse:
                        if (m_Document.Contact_ShowBitNumberOnly)
                        {
                            newText = string.Format(My.Resources.Resources.Bit, m_Document.Contact_CompareBit);
                        }
                        else
                        {
                            newText = string.Format(My.Resources.Resources.Bit_Equals, m_Document.Contact_CompareBit, 0);
                        }
                        break;
                    case EnergizedContactMode.ValueEqualTo:
                        newText = string.Format(My.Resources.Resources.Value_Equals, m_Document.Contact_CompareValue);
                        break;
                    case EnergizedContactMode.ValueNotEqualTo:
                        newText = string.Format(My.Resources.Resources.Value_NotEquals, m_Document.Contact_CompareValue);
                        break;
                }

                m_ContactLabelText = newText;
            }
        }

        private Size GetTextSize(Font font, Graphics g)
        {
            // Returning 1x1 instead of zero keeps the scaling divisions and the label rectangle
            // non-degenerate for an empty label.
            if (string.IsNullOrEmpty(m_ContactLabelText))
            {
                return new Size(1, 1);
            }

            SizeF ret = g.MeasureString(m_ContactLabelText, font);
            // The measured floats are truncated, so a 40.9-wide string gives 40.
            return new Size((int)ret.Width, (int)ret.Height);
        }

        private void UpdatePos_Size()
        {
            lock (this)
            {
                //The actual rectangle is different from the respective UI element in two ways: it's written proportionally to
                //the ZoomLevel Scale currently in effect, and the rectangle's origin (i.e., location) is _always_ {0, 0}, 
                //regardless of the Contact UI element's actual location; the size is simply the scale of the size of the Contact UI element.
                Size scaledSize = new Size((int)(m_UnscaledContactButtonSize.Width * m_OldScale.Width), (int)(m_UnscaledContactButtonSize.Height * m_OldScale.Height));
                // Centres the button in the control by halving with a shift: a 96x64 control with
                // a 28x29 button gives (34,17).
                Point loc = new Point(((Width - scaledSize.Width) >> 1), (Height - scaledSize.Height) >> 1);
                m_ContactButtonRectangle = new Rectangle(loc, scaledSize);
                // The button rectangle is updated even without a handle; label measurement and the
                // Region need a Graphics from the window handle, so they wait until one exists.
                if (!IsHandleCreated)
                {
                    return;
                }

                Size sz;
                using (Graphics g = Graphics.FromHwnd(Handle))
                {
                    sz = GetTextSize(Font, g);
                }

                switch (m_Document.Contact_DisplayValuePosition)
                {
                    case ZenmeTro.DisplayValuePosition.BottomCenter:
                        m_ContactLabelVisible = true;
                        // TopCenter and BottomCenter centre the label on the control's width, not on the
                        // button.
                        m_ContactLabelLocal = new Point(Size.Width / 2 - sz.Width / 2, m_ContactButtonRectangle.Bottom);
                        break;
                    case ZenmeTro.DisplayValuePosition.BottomLeft:
                        m_ContactLabelVisible = true;
                        // Corner labels sit outside the button, either left of its left edge or
                        // right of its right edge. They are aligned to the button's bottom or top
                        // edge.
                        m_ContactLabelLocal = new Point(m_ContactButtonRectangle.Left - sz.Width, m_ContactButtonRectangle.Bottom - sz.Height);
                        break;
                    case ZenmeTro.DisplayValuePosition.BottomRight:
                        m_ContactLabelVisible = true;
                        m_ContactLabelLocal = new Point(m_ContactButtonRectangle.Right, m_ContactButtonRectangle.Bottom - sz.Height);
                        break;
                    case ZenmeTro.DisplayValuePosition.TopCenter:
                        m_ContactLabelVisible = true;
                        m_ContactLabelLocal = new Point(Size.Width / 2 - sz.Width / 2, m_ContactButtonRectangle.Top - sz.Height);
                        break;
                    case ZenmeTro.DisplayValuePosition.TopLeft:
                        m_ContactLabelVisible = true;
                        m_ContactLabelLocal = new Point(m_ContactButtonRectangle.Left - sz.Width, m_ContactButtonRectangle.Top);
                        break;
                    case ZenmeTro.DisplayValuePosition.TopRight:
                        m_ContactLabelVisible = true;
                        m_ContactLabelLocal = new Point(m_ContactButtonRectangle.Right, m_ContactButtonRectangle.Top);
                        break;
                    default:
                        m_ContactLabelVisible = false;
                        break;
                }

                using (GraphicsPath gp = new GraphicsPath())
                {
                    Region r = Region;
                    gp.FillMode = FillMode.Winding;
                    // At scale 1 this strip starts 3 px left of the button and ends 2 px right of
                    // it, so it covers the leads, which stick out 2 px past the left edge.
                    gp.AddRectangle(new Rectangle((int)Math.Round(m_ContactButtonRectangle.Width * (-3D) / m_UnscaledContactButtonSize.Width) + m_ContactButtonRectangle.Left, m_ContactButtonRectangle.Top, (int)Math.Round(m_ContactButtonRectangle.Width * 5D / m_UnscaledContactButtonSize.Width) + m_ContactButtonRectangle.Width, m_ContactButtonRectangle.Height));

                    if (m_ContactLabelVisible)
                    {
                        gp.AddRectangle(new Rectangle(m_ContactLabelLocal, sz));
                    }

                    // The Region limits both painting and mouse hits to the symbol strip and the
                    // label, so the control's other pixels show and pass through to what lies
                    // beneath.
                    Region = new Region(gp);

                    if (r != null)
                    {
                        // The previous Region is disposed only after the new one is assigned, so
                        // the control never holds a disposed Region.
                        r.Dispose();
                    }
                }
            }

            Invalidate();
        }

        public void UpdateBackgroundImage(Bitmap unscaledBackground)
        {
            lock (this)
            {
                if (m_ScaledBackgroundImage != null)
                {
                    // Builds the image only once; later calls do nothing until a rescale or a
                    // parent hide disposes the cached image.
                    return;
                }

                m_ScaledBackgroundImage = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
                using (Graphics g = Graphics.FromImage(m_ScaledBackgroundImage))
                {
                    // Cuts the control's unscaled footprint from the full background and stretches
                    // it to the client size: for example, a document point (200,100) gives the
                    // source rectangle (152,68,96,64).
                    g.DrawImage(unscaledBackground, ClientRectangle, new Rectangle(m_Document.UnscaledLocation.X - (m_UnscaledSize.Width / 2), m_Document.UnscaledLocation.Y - (m_UnscaledSize.Height / 2), m_UnscaledSize.Width, m_UnscaledSize.Height), GraphicsUnit.Pixel);
                }

                // White becomes transparent, so white areas of the background let the button fill
                // and the control's white BackColor show through.
                m_ScaledBackgroundImage.MakeTransparent(Color.White);
            }
        }

        private void UpdateColor()
        {
            lock (this)
            {
                // Colour comes only from Contact_IsActive. The enabled and parameter-value events
                // route here because they can change that flag.
                if (m_Document.Contact_IsActive)
                {
                    m_ContactButtonBackColor = m_Document.Contact_ActiveBackColor;
                }
                else
                {
                    m_ContactButtonBackColor = Color.White;
                }
            }

            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
			if (disposing && components != null)
			{
				components.Dispose();
			}

            // The cached bitmap is a GDI+ resource that Control.Dispose does not know about, so it
            // is released here explicitly.
            if (disposing && m_ScaledBackgroundImage != null)
            {
                m_ScaledBackgroundImage.Dispose();
                m_ScaledBackgroundImage = null;
            }

			base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
        }

		/// <summary>
		/// Event raising upon a mouse click on the control.
		/// </summary>
		event MouseEventHandler IDiagramControl.MouseClick {
			// Each of the three interface events forwards its handler to the matching Control
			// event, so subscribers through IDiagramControl get the standard WinForms events.
			add {
				this.MouseClick += value;
			}
			remove {
				this.MouseClick -= value;
			}
		}

		/// <summary>
		/// Event raising upon a mouse wheel event on the control.
		/// </summary>
		event MouseEventHandler IDiagramControl.MouseWheel {
			add {
				this.MouseWheel += value;
			}
			remove {
				this.MouseWheel -= value;
			}
		}

		/// <summary>
		/// Event raising upon a mouse moving on the control.
		/// </summary>
		event MouseEventHandler IDiagramControl.MouseMove {
			add {
				this.MouseMove += value;
			}
			remove {
				this.MouseMove -= value;
			}
		}
    }

        /// <summary>
        /// Immutable event data that carries a single energized flag, fixed when the object is
        /// constructed.
        /// </summary>
        public class EnergizedEventArgs : EventArgs
        {
            private bool m_bEnergized;

            public bool Energized
            {
                get
                {
                    return m_bEnergized;
                }
            }

            public EnergizedEventArgs(bool energized)
            {
                m_bEnergized = energized;
            }
        }
}
