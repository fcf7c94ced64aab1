/*
 * Shows one diagram document as a fixed-size control. The constructor creates a child for every
 * button, link parameter and contact document and lists them in m_DiagramControls, through which
 * Initialize, scaling, zoom, focus and the parameter-aware switch reach them. SetZoomScale
 * rescales the children, lazily loads the background and computes the size the control is pinned
 * to, and OnResize snaps every other resize back to it. OnPaint stretches the background by the
 * current scale, and mouse button presses go to the parent.
 */
namespace ValnoZa
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Drawing;
	using ZenmeTro;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using System.Security.Permissions;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The Diagram Control does the following things:
	///		All three modes: 
	///		1. Provides a gateway to the IDiagramDoc used to create it. 
	///		Operate/Motor/Fault Diag Mode:
	///		2. Controls and provides arriving and leaving contacts inside its client area
	///		3. paints the whole diagram in its OnPaint
	///		
	/// </summary>
	[ToolboxItem(false)]
    public class Diagram : Control
    {
        #region Window Maintenance Functions                                                 
        /// <summary>
        /// Used by WndProc to forward mouse button messages to the parent window.
        /// </summary>
        [DllImport("USER32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wp, int lp);

        #endregion Window Maintenance Functions

        #region Public Properties                                                    



		#region Document Access Properties

		public IDiagramSet DiagramSet { get { return m_DiagramSet; } }
		public IDiagramDoc DiagramDoc { get { return m_DiagramDoc; } }

		#endregion Document Access Properties

		#region Disabling Size Changes
		// These cannot throw an exeption.
		public new Image BackgroundImage { get { return base.BackgroundImage; } }
		/// <summary>
		/// Redeclared getter-only, so code typed as Diagram cannot assign them; the resize
		/// delegates reach the Control setter through a Control reference.
		/// </summary>
		public new ImageLayout BackgroundImageLayout { get { return base.BackgroundImageLayout; } }
		public new Size Size { get { return base.Size; } }
		public bool CanSelect { get { return this.Enabled; } }
        public bool CanFocus { get { return this.Enabled; } }


		#endregion

		#endregion


		#region IDiagramDoc, parent, etc

		/// <summary>
		/// Holds the children in creation order: buttons, then link parameters, then contacts.
		/// Every per-child operation walks this order.
		/// </summary>
		List<IDiagramControl> m_DiagramControls = new List<IDiagramControl>();
		IDiagramDoc m_DiagramDoc = null;
		IDiagramSet m_DiagramSet = null;
		/// <summary>
		/// True while this class changes its own size, which lets OnResize hand the event to the
		/// base class instead of snapping back.
		/// </summary>
		bool m_bSelfSizing = false;
		Size m_CurrentSize;
		/// <summary>
		/// Starts at -1 by -1 so a real scale never matches on the first SetZoomScale call, which
		/// therefore always rescales the children.
		/// </summary>
		SizeF m_CurrentScale = new SizeF(-1f, -1f);
		Bitmap m_UnscaledBackgroundImage = null;
		DiagramViewer m_DiagramViewerParent = null;

		#endregion IDiagramDoc, parent, etc

		internal Diagram(IDiagramDoc diagramDoc, DiagramViewer parent)
		{
			// Layout resumes in finally even if a child constructor throws. The fixed width and
			// height styles plus OnResize keep the control at the size SetZoomScale computes.
			this.SuspendLayout();
			try
			{
				m_DiagramDoc = diagramDoc;
				m_DiagramSet = DiagramDoc.DiagramSet;
				m_DiagramViewerParent = parent;

				this.SetStyle(ControlStyles.FixedHeight | ControlStyles.FixedWidth | ControlStyles.AllPaintingInWmPaint, true);
				this.SetStyle(ControlStyles.Selectable, false);
                this.BackColor = SystemColors.Control;
                this.DoubleBuffered = true;

				ShowDiagramButton buttonControl;
				LinkParameter linkTextControl;
				Contact contactControl; 
				foreach (ZenmeTro.IShowDiagramButtonDoc showDiagramDoc in DiagramDoc.ShowDiagramDocs)
				{
						buttonControl = new ShowDiagramButton((ShowDiagramButtonDoc)showDiagramDoc);
						this.Controls.Add(buttonControl);
						m_DiagramControls.Add(buttonControl as IDiagramControl);
				}

				foreach (ZenmeTro.ILinkParameterDoc linkTextDoc in DiagramDoc.LinkParameterDiagramDocs)
				{
						linkTextControl = new LinkParameter(linkTextDoc);
						this.Controls.Add(linkTextControl);
						m_DiagramControls.Add(linkTextControl as IDiagramControl);
				}

				foreach (ZenmeTro.IContactDoc contactDoc in DiagramDoc.ContactDiagramDocs)
				{
					contactControl = new Contact(contactDoc);
					this.Controls.Add(contactControl);
					m_DiagramControls.Add(contactControl as IDiagramControl);
				}
			}
			finally
			{
				this.ResumeLayout();
			}
		}

		protected override void OnResize(EventArgs e)
		{
			// On an outside resize, the size is reset to m_CurrentSize through the set's
			// ThreadInvoker with a three-minute TimeSpan. The nested resize runs with the flag set
			// and reaches base.OnResize, but the outer call never does.
			if (!m_bSelfSizing)
			{
				m_bSelfSizing = true;
				try
				{
					this.DiagramDoc.DiagramSet.ThreadInvoker
						.TryThreadInvoke(new TimeSpan(0, 3, 0),
							new SetSize_del(
							delegate(Control c, Size s)
							{
								c.Size = s;
							}),
							this, m_CurrentSize);
				}
				finally { m_bSelfSizing = false; }
			}
			else
				base.OnResize(e);
		}
		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		protected override void WndProc(ref Message m)
		{
			// Button presses never reach the base handler. The parent gets focus and the same
			// message, so clicks act on the parent; with no parent or parent handle the press is
			// dropped.
			if (m.Msg != (int)WindowsMessages.WM_LBUTTONDOWN &&
				m.Msg != (int)WindowsMessages.WM_MBUTTONDOWN &&
				m.Msg != (int)WindowsMessages.WM_RBUTTONDOWN)
			{
				base.WndProc(ref m);
				return;
			}
			if (this.Parent != null && this.Parent.IsHandleCreated)
			{
				this.Parent.Focus();
				Diagram.SendMessage(Parent.Handle, m.Msg, m.WParam.ToInt32(), m.LParam.ToInt32());
			}
		}


		/// <summary>
		/// Instructs all controls in this diagram to initialize.
		/// </summary>
		/// <returns></returns>
		public bool Initialize()
		{
			bool bReturn = true;
			foreach (IDiagramControl idc in m_DiagramControls)
			{
				// A cancel stops the loop and reports success. Otherwise the result is false if
				// any child fails, though every child is still initialized.
				if (m_DiagramViewerParent.CancelInitialization)
					return true;
				bReturn &= idc.Initialize();
			}
			return bReturn;
		}

		/// <summary>
		/// Fetches the minimum scaling for this control.
		/// </summary>
		/// <param name="font">The font to be used.</param>
		/// <param name="g">A graphics object.</param>
		/// <returns></returns>
		public SizeF GetMinimumScaling(Font font, Graphics g)
		{
			// Fetch the minimum scaling for this control.
			float MaxWidth = 0.0f;
			float MaxHeight = 0.0f;
			SizeF OneMin;
			// Takes the per-axis maximum over the children: (1.2, 0.8) and (0.9, 1.5) give (1.2,
			// 1.5). With no children the result is (0, 0).
			foreach (IDiagramControl idc in m_DiagramControls)
			{
				OneMin = idc.GetMinimumScaling(this.Font, g);
				MaxWidth = Math.Max(OneMin.Width, MaxWidth);
				MaxHeight = Math.Max(OneMin.Height, MaxHeight);
			}
			OneMin = new SizeF(MaxWidth, MaxHeight);
			return OneMin;
		}
		public SizeF GetMinimumScaling(Font font)
		{
			float MaxWidth = 0.0f;
			float MaxHeight = 0.0f;
			// Same computation as the overload above, but a 10 by 10 bitmap supplies the measuring
			// Graphics; both are disposed before returning.
			using(Bitmap b = new Bitmap(10,10))
			using (Graphics g = Graphics.FromImage(b))
			{
				SizeF OneMin;
				foreach (IDiagramControl idc in m_DiagramControls)
				{
					OneMin = idc.GetMinimumScaling(this.Font, g);
					MaxWidth = Math.Max(OneMin.Width, MaxWidth);
					MaxHeight = Math.Max(OneMin.Height, MaxHeight);
				}
			}
			SizeF minimum = new SizeF(MaxWidth, MaxHeight);
			return minimum;
		}

		public bool SetZoomScale(SizeF MinScale, Font Font)
		{
			bool bReturn = true;
			bool bUnscaledContacts = false;
			// The same scale and font as before leaves the children and size untouched; only the
			// background is refreshed.
			if (MinScale.Equals(m_CurrentScale) && Font.Equals(this.Font))
				bUnscaledContacts = true;
			int NewHeight = 0;
			int NewWidth = 0;


			// Raised for the whole method so the resize below passes to the base class. The
			// finally block clears it on every exit, including the early false return.
			m_bSelfSizing = true;
			try
			{
				if (!bUnscaledContacts)
				{
					foreach (IDiagramControl idc in m_DiagramControls)
					{
						bReturn &= idc.SetZoomScale(MinScale, Font);
						NewHeight = Math.Max(idc.Bounds.Bottom, NewHeight);
						NewWidth = Math.Max(idc.Bounds.Right, NewWidth);

						// Stops at the first failing child, leaving later children at their old
						// scale.
						if (!bReturn)
							break;
					}
					m_CurrentScale = MinScale;
				}

				Size BackgroundSize = new Size();
				// Loaded once and cached until hidden or disposed, with white made transparent.
				// Without a stream the method returns false after the children were already
				// rescaled.
				if (m_UnscaledBackgroundImage == null)
				{
					if (this.DiagramDoc.UnscaledBackgroundStream == null)
					{
						return false;
					}

					m_UnscaledBackgroundImage = (Bitmap)Bitmap.FromStream(this.DiagramDoc.UnscaledBackgroundStream);
					m_UnscaledBackgroundImage.MakeTransparent(Color.White);
				}
				BackgroundSize = m_UnscaledBackgroundImage.Size;


				// Every contact gets the same unscaled bitmap, even when the scale is unchanged.
				foreach (IDiagramControl aDiagramControl in m_DiagramControls)
				{
					if (aDiagramControl is Contact)
					{
						(aDiagramControl as Contact).UpdateBackgroundImage(m_UnscaledBackgroundImage);
					}
				}

				if (!bUnscaledContacts)
				{
					// Covers both the scaled background and the farthest child edge. A 400 by 300
					// background at scale 1.5 with children reaching 580 by 460 gives 600 by 460.
					NewWidth = (int)Math.Ceiling(Math.Max(BackgroundSize.Width * m_CurrentScale.Width, NewWidth));
					NewHeight = (int)Math.Ceiling(Math.Max(BackgroundSize.Height * m_CurrentScale.Height, NewHeight));
					m_CurrentSize = new Size(NewWidth, NewHeight);

					m_CurrentScale = MinScale;

					this.DiagramDoc.DiagramSet.ThreadInvoker
						.TryThreadInvoke(new TimeSpan(0, 3, 0), new SetSize_del(
							delegate(Control c, Size s)
							{
								c.Size = s;
							}),
						this, m_CurrentSize);
				}
				this.Invalidate();
			}
			finally
			{
				m_bSelfSizing = false;
			}
			return bReturn;
		}

		protected override void OnPaint(PaintEventArgs pevent)
		{
			base.OnPaint(pevent);
			// Cleared to white first so areas left transparent by the background show white.
			pevent.Graphics.Clear(Color.White);// m_Diagram will be there when this is first run, so do the transparent thing
			if (m_UnscaledBackgroundImage != null)
			{
				// Use these weird Ceiling gyrations to avoid partial pixel rounding issues
				if (this.ClientRectangle.Width < 1000 && this.ClientRectangle.Height < 1000)
					pevent.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
				// The source is the client rectangle divided by the scale and rounded up: a 600 by
				// 450 client at scale 1.5 draws the image's 400 by 300 area.
				pevent.Graphics.DrawImage(m_UnscaledBackgroundImage, this.ClientRectangle,
					new Rectangle((int)Math.Ceiling(this.ClientRectangle.X / m_CurrentScale.Width),
								 (int)Math.Ceiling(this.ClientRectangle.Y / m_CurrentScale.Height),
								 (int)Math.Ceiling(this.ClientRectangle.Width / m_CurrentScale.Width),
								 (int)Math.Ceiling(this.ClientRectangle.Height / m_CurrentScale.Height)),
					GraphicsUnit.Pixel);
			}
		}

		/// <summary>
		/// Dispose of all resources (currently just the background image).
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
			{
			if (disposing)
				{
				if (m_UnscaledBackgroundImage != null)
					{
					m_UnscaledBackgroundImage.Dispose();
					m_UnscaledBackgroundImage = null;
					}
				}
			base.Dispose(disposing);
			}

		protected override void OnVisibleChanged(EventArgs e)
		{
			// Hiding frees the cached background. OnPaint then draws only white until SetZoomScale
			// reloads it from the document stream.
			if (!Visible && m_UnscaledBackgroundImage != null)
				{
					m_UnscaledBackgroundImage.Dispose();
					m_UnscaledBackgroundImage = null;
				}
			base.OnVisibleChanged(e);
		}

		public void SetUseParamAwareControl(bool UseParamAwareControl)
			{
			foreach (IDiagramControl idc in m_DiagramControls)
				{
				idc.SetUseParamAwareControl(UseParamAwareControl);
				}
			}

		internal bool FocusOnControl(DiagramObjectID controlID)
		{
			// Searches only when the ID names this diagram's port and number. The first child with
			// a matching draw object ID gets focus.
			if (m_DiagramDoc.Port == controlID.Port && m_DiagramDoc.DiagramNumber == controlID.Diagram)
			{
				foreach (IDiagramControl idc in m_DiagramControls)
				{
					if (idc.Document.DrawObjectID == controlID.ControlID)
					{
						(idc as Control).Focus();
						return true;
					}
				}
			}
			return false;
		}
    }
}
