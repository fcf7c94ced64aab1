/*
 * A Windows Forms button that opens another diagram: a click raises ShowDiagramRequested with the
 * document's target and then selects that diagram in the diagram set. The document drives its
 * state: the enabled flag is mirrored, target changes refresh the tooltip with the diagram's name,
 * and parameter-state changes repaint it. Pixel size and location are the document's unscaled
 * values times the last zoom scale. Moves or resizes from outside are reverted to those values,
 * while m_bSelfSizing lets the control's own changes reach the base. Painting centres a scaled
 * icon and hatches over it until the document reports its parameters handled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using ZenmeTro;
using DALMELIO.DrvAPI;
using System.Drawing.Drawing2D;

namespace ValnoZa
{
    [ToolboxItem(false)]
    public class ShowDiagramButton : Button, IDiagramControl
    {
        /// <summary>
        /// Signature of DoInitialize, so it can be run through the thread invoker.
        /// </summary>
        private delegate bool bRetDel();
        /// <summary>
        /// Invoker of the thread that constructed the control, used by Initialize.
        /// </summary>
        private ThreadInvoker m_mainInvoker;

        public event EventHandler<DiagramTargetEventArgs> ShowDiagramRequested;

        private IShowDiagramButtonDoc m_Document;
        /// <summary>
        /// Read-only replacements hide the setters from callers holding a ShowDiagramButton
        /// reference; state changes go through the document and SetZoomScale.
        /// </summary>
        public new bool Enabled { get { return base.Enabled; } }
        public new Size Size { get { return base.Size; } }
        public new Point Location { get { return base.Location; } }
        public new Image Image { get { return base.Image; } }
        public IDiagramObjDoc Document { get { return m_Document; } }

        /// <summary>
        /// Subscribes to the document's change events. The last call applies the document's current
        /// enabled state, since the event only reports later changes.
        /// </summary>
        internal ShowDiagramButton(IShowDiagramButtonDoc document)
        {
            m_Document = document;
            InitializeComponent();
            m_mainInvoker = ThreadInvoker.Current;
            SetStyle(ControlStyles.FixedHeight | ControlStyles.FixedWidth, true);
            m_Document.EnabledChanged += new EventHandler<EnableChangeEventArgs>(m_Document_EnabledChanged);
            m_Document.LocationChanged += new EventHandler<EventArgs>(m_Document_LocationChanged);
            m_Document.ParametersRead_HandledChanged += new EventHandler<EventArgs>(m_Document_ParametersUpdatedChanged);
            m_Document.UpdatingParametersChanged += new EventHandler<EventArgs>(m_Document_UpdatingParametersChanged);
            m_Document.ShowDiag_DiagramTargetChanged += new EventHandler<DiagramTargetEventArgs>(m_Document_ShowDiag_DiagramTargetChanged);
            m_Document_EnabledChanged(null, new EnableChangeEventArgs(m_Document.Enabled));
        }

        /// <summary>
        /// The tooltip is only replaced when the new target is found in the diagram roots;
        /// otherwise the previous text stays.
        /// </summary>
        void m_Document_ShowDiag_DiagramTargetChanged(object sender, DiagramTargetEventArgs e)
        {
            IDiagramDoc targeted = m_Document.DiagramDocOwner.DiagramSet.DiagramRoots.FindDiagram(e.DiagramTarget);
            if (targeted != null)
                m_Document.DiagramDocOwner.DiagramSet.ToolTip.SetToolTip(this, targeted.DiagramName);
        }

        void m_Document_UpdatingParametersChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        void m_Document_ParametersUpdatedChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Reapplying the current scale turns the document's new unscaled location into pixels.
        /// </summary>
        void m_Document_LocationChanged(object sender, EventArgs e)
        {
            SetZoomScale(m_OldScale, Font);
        }

        void m_Document_EnabledChanged(object sender, EnableChangeEventArgs e)
        {
            base.Enabled = e.Enabled;
        }

        /// <summary>
        /// Listeners are notified before the diagram set's selection changes to the target.
        /// </summary>
        protected void OnShowDiagramRequested(DiagramTargetEventArgs e)
        {
            ThreadInvoker.InvokeEvent(ShowDiagramRequested, this, e);
            m_Document.DiagramDocOwner.DiagramSet.SetSelectedDiagramID(e.DiagramTarget);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            OnShowDiagramRequested(new DiagramTargetEventArgs(m_Document.ShowDiag_DiagramTarget));
        }

        /// <summary>
        /// Example of the centring: an icon 20 pixels wide at scale 1.5 is drawn 30 wide, so in a
        /// 39-pixel client area X = (39 - 30) / 2 = 4.5.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            RectangleF rect = new RectangleF();
            //need to draw the image
            rect.Width = My.Resources.Resources.ShowDiagram.Width * m_OldScale.Width;
            rect.Height = My.Resources.Resources.ShowDiagram.Height * m_OldScale.Height;
            rect.X = (ClientRectangle.Width - rect.Width) / 2;
            rect.Y = (ClientRectangle.Height - rect.Height) / 2;
            pevent.Graphics.DrawImage(My.Resources.Resources.ShowDiagram, rect);
            if (!m_Document.ParametersUpdated_Handled)
            {
                using (Brush brush = new HatchBrush(HatchStyle.BackwardDiagonal, SystemColors.WindowText, Color.Transparent))
                {
                    pevent.Graphics.FillRectangle(brush, ClientRectangle);
                }
            }
        }

        /// <summary>
        /// An outside resize is undone by putting back the size for the current zoom scale through
        /// the diagram set's invoker, waiting up to three minutes. The flag lets the resize this
        /// causes reach the base instead of looping.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (!m_bSelfSizing)
            {
                m_bSelfSizing = true;
                try
                {
                    // Math.Round rounds halves to even: unscaled 26 at scale 1.25 gives 32.5,
                    // which becomes 32, while at scale 1.5 it gives 39.
                    Document.DiagramDocOwner.DiagramSet.ThreadInvoker.TryThreadInvoke(new TimeSpan(0, 3, 0), new SetSize_del((c, s) => c.Size = s), this, new Size((int)Math.Round(m_Document.ShowDiag_UnscaledSize.Width * m_OldScale.Width), (int)Math.Round(m_Document.ShowDiag_UnscaledSize.Height * m_OldScale.Height)));
                }
                finally
                {
                    m_bSelfSizing = false;
                }
            }
            else
                base.OnResize(e);
        }

        /// <summary>
        /// Same guard as OnResize, but the outside move is replaced with the location for the
        /// current zoom scale.
        /// </summary>
        protected override void OnMove(EventArgs e)
        {
            if (!m_bSelfSizing)
            {
                m_bSelfSizing = true;
                try
                {
                    // Example: unscaled location (10, 7) at scale 1.5 gives (15, 10.5), which
                    // becomes (15, 10).
                    Document.DiagramDocOwner.DiagramSet.ThreadInvoker.TryThreadInvoke(new TimeSpan(0, 3, 0), new SetLocation_del((c, p) => c.Location = p), this, new Point((int)Math.Round(m_Document.UnscaledLocation.X * m_OldScale.Width), (int)Math.Round(m_Document.UnscaledLocation.Y * m_OldScale.Height)));
                }
                finally
                {
                    m_bSelfSizing = false;
                }
            }
            else
                base.OnMove(e);
        }

        /// <summary>
        /// Runs DoInitialize on the constructing thread, waiting up to three minutes. The result is
        /// true only if the invoke succeeded and DoInitialize returned true.
        /// </summary>
        public bool Initialize()
        {
            object obOut;
            return m_mainInvoker.TryThreadInvoke(new TimeSpan(0, 3, 0), new bRetDel(DoInitialize), out obOut, null) && (bool)obOut;
        }

        /// <summary>
        /// The tooltip is set only when the target exists and the diagram set has a ToolTip.
        /// Returns true in every case.
        /// </summary>
        private bool DoInitialize()
        {
            IDiagramDoc targeted = m_Document.DiagramDocOwner.DiagramSet.DiagramRoots.FindDiagram(m_Document.ShowDiag_DiagramTarget);
            if (targeted != null && m_Document.DiagramDocOwner.DiagramSet.ToolTip != null)
                m_Document.DiagramDocOwner.DiagramSet.ToolTip.SetToolTip(this, targeted.DiagramName);
            return true;
        }

        /// <summary>
        /// Zero in both directions, so the button puts no lower bound on zooming.
        /// </summary>
        public SizeF GetMinimumScaling(Font font, Graphics g)
        {
            return new SizeF(0f, 0f);
        }

        SizeF m_OldScale = new SizeF(1,1);
        /// <summary>
        /// The flag makes the base setters' own resize and move events pass through OnResize and
        /// OnMove instead of being reverted. The stored scale is reused by painting, reverting and
        /// location changes. Always returns true.
        /// </summary>
        public bool SetZoomScale(SizeF scale, Font font)
        {
            m_bSelfSizing = true;
            try
            {
                Size s = new Size((int)Math.Round(m_Document.ShowDiag_UnscaledSize.Width * scale.Width), (int)Math.Round(m_Document.ShowDiag_UnscaledSize.Height * scale.Height));
                base.Size = s;
                Point p = new Point((int)Math.Round(m_Document.UnscaledLocation.X * scale.Width), (int)Math.Round(m_Document.UnscaledLocation.Y * scale.Height));
                base.Location = p;
                m_OldScale = scale;
                return true;
            }
            finally
            {
                m_bSelfSizing = false;
            }
        }

        /// <summary>
        /// Has no effect on this control.
        /// </summary>
        public void SetUseParamAwareControl(bool UseParamAwareControl)
        {
            //just ignore this function
        }

        /// <summary>
        /// True while the control sets its own size or location, including through the reverting
        /// paths.
        /// </summary>
        private bool m_bSelfSizing = false;

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Attached in InitializeComponent as the button's context menu, with one item; texts come
        /// from the resources.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip ShowDiagramBasicMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem OpenDrawingMenuItem1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowDiagramButton));
            this.ShowDiagramBasicMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.OpenDrawingMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowDiagramBasicMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // ShowDiagramBasicMenuStrip
            // 
            this.ShowDiagramBasicMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenDrawingMenuItem1});
            this.ShowDiagramBasicMenuStrip.Name = "ShowDiagramBasicMenuStrip";
            resources.ApplyResources(this.ShowDiagramBasicMenuStrip, "ShowDiagramBasicMenuStrip");
            // 
            // OpenDrawingMenuItem1
            // 
            this.OpenDrawingMenuItem1.Name = "OpenDrawingMenuItem1";
            resources.ApplyResources(this.OpenDrawingMenuItem1, "OpenDrawingMenuItem1");
            // 
            // ShowDiagramButton
            // 
            resources.ApplyResources(this, "$this");
            this.ContextMenuStrip = this.ShowDiagramBasicMenuStrip;
            this.ShowDiagramBasicMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        /// <summary>
        /// Forwards the interface's mouse events to the matching Control events.
        /// </summary>
        event MouseEventHandler IDiagramControl.MouseClick
        {
            add { this.MouseClick += value; }
            remove { this.MouseClick -= value; }
        }

        event MouseEventHandler IDiagramControl.MouseWheel
        {
            add { this.MouseWheel += value; }
            remove { this.MouseWheel -= value; }
        }

        event MouseEventHandler IDiagramControl.MouseMove
        {
            add { this.MouseMove += value; }
            remove { this.MouseMove -= value; }
        }
    }

    /// <summary>
    /// Used with TryThreadInvoke to set a control's Location or Size on the invoker's thread.
    /// </summary>
    internal delegate void SetLocation_del(Control c, Point p);
    internal delegate void SetSize_del(Control c, Size s);
}
