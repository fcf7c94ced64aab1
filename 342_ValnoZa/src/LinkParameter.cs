/*
 * Draws one diagram box for a document's active parameter. The first row shows the parameter's
 * number and name. The second row shows its value, or one bit of that value as a checkbox with
 * enumeration text. When enabled, a third row is a sunken box with a linked or unlinked picture
 * and the linked parameter's name. Document events from the constructor refill cached strings
 * through UpdateText, which invalidates, and OnPaint draws only from those caches. Size and
 * location come from an unscaled size or the document's unscaled location times the last zoom
 * scale. The self-sizing flag lets UpdateSize_Pos apply them while OnResize and OnMove put back
 * any other change. Layout for painting and for minimum scaling goes through
 * GetPaintingRectangles, and a lock on the instance guards the shared text and scale state.
 */
using ZenmeTro;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace ValnoZa
{
    /// <summary>
    /// A Button subclass so a click can open the parameter's property window. The diagram drives it
    /// through IDiagramControl: Initialize, then SetZoomScale for each zoom.
    /// </summary>
    public class LinkParameter : Button, IDiagramControl
    {
        /// <summary>
        /// Margin in pixels between the client edge and the rows, applied on each side in layout
        /// and twice in the GetMinimumScaling width.
        /// </summary>
        private const int ClientRectBuffer = 4;
        /// <summary>
        /// Padding inside the sunken link box, around both the picture and the link text.
        /// </summary>
        private const int LinkBoxBuffer    = 2;
        /// <summary>
        /// Extra gap around the link picture, added beside it and above and below the link box
        /// contents.
        /// </summary>
        private const int LinkPicBuffer    = 2;

        private readonly ILinkParameterDoc m_Document;

        /// <summary>
        /// At zoom 1 the box is 133 wide and 54 high with the link row, or 36 high without it.
        /// </summary>
        private Size  m_UnscaledWithLinkSize   = new Size(133, 54);
        private Size  m_UnscaledWithOutLinkSize = new Size(133, 36);
        /// <summary>
        /// The size UpdateUnscaledSize last picked; multiplied by m_OldScale to get the real pixel
        /// size.
        /// </summary>
        private Size  m_UnscaledCurrentSize    = new Size(133, 36);
        
        /// <summary>
        /// Units for the value. Null means not fetched yet: it is reset on a parameter change and
        /// filled lazily by the value-changed handler.
        /// </summary>
        private string    m_UnitsText;
        private string    m_ValueText = "";

        /// <summary>
        /// "number - name" text of the active parameter, or the no-parameter resource text; stays
        /// null until UpdateText has run with DeviceAccess present.
        /// </summary>
        private string    m_ParamNumName;
        private string    m_LinkNumName = "";

        /// <summary>
        /// True while this control sets its own Size or Location, so OnResize and OnMove pass the
        /// change to the base class instead of reverting it.
        /// </summary>
        private bool m_bSelfSizing;

        /// <summary>
        /// Last zoom scale from SetZoomScale, 1 by 1 until then; used for size, location and the
        /// link picture size.
        /// </summary>
        private SizeF  m_OldScale = new SizeF(1,1);

        /// <summary>
        /// The value and parameter last shown. UpdateText compares against them to skip name
        /// lookups, and OnPaint uses the stored value to choose the link picture.
        /// </summary>
        private ParameterValue_ID m_OldParameterValue;
        private ParameterID       m_OldParameter;

        internal LinkParameter(ILinkParameterDoc document)
        {
            m_Document = document;

            // AllPaintingInWmPaint together with DoubleBuffered lets the whole paint, including
            // the hatch overlays, happen in one buffered pass.
            SetStyle(ControlStyles.FixedWidth       | 
                     ControlStyles.FixedHeight      | 
                     ControlStyles.AllPaintingInWmPaint,
                     true);
            DoubleBuffered = true;

            // Parameter and value changes rebuild the text. Link-info and location changes
            // recompute size and position. Enabled and read-state changes only repaint.
            m_Document.Active_ParameterChanged                  += m_Document_Active_ParameterChanged;
            m_Document.Active_ParameterValueChanged             += m_Document_Active_ParameterValueChanged;
            m_Document.EnabledChanged                           += m_Document_EnabledChanged;
            m_Document.LocationChanged                          += m_Document_LocationChanged;
            m_Document.ParametersRead_HandledChanged            += m_Document_ParametersRead_HandledChanged;
            m_Document.LinkParam_InfoChanged                    += m_Document_LinkParam_InfoChanged;
        }

        /// <summary>
        /// These hiding properties expose only getters through this type; the document's own
        /// Enabled flag decides how the box is painted.
        /// </summary>
        public new bool Enabled
        {
            get { return base.Enabled; }
        }

        public new Size Size
        {
            get { return base.Size; }
        }

        public new Point Location
        {
            get { return base.Location; }
        }

        public new FlatStyle FlatStyle
        {
            get { return base.FlatStyle; }
        }

        /// <summary>
        /// Exposed as IDiagramObjDoc for the interface; the field keeps the wider ILinkParameterDoc
        /// used inside this class.
        /// </summary>
        public IDiagramObjDoc Document
        {
            get { return m_Document; }
        }

        #region DiagramControl Methods

        /// <summary>
        /// Texts are built before the unscaled size is chosen, but no pixel size is applied here;
        /// that happens in SetZoomScale. Always returns true.
        /// </summary>
        public bool Initialize()
        {
            UpdateText();
            UpdateUnscaledSize();

            return true;
        }

        /// <summary>
        /// Returns the scale at which the texts fit. For example, a name 200 pixels wide gives (200
        /// + 8) / 133, about 1.56, for the width. The height covers the name and value rows and,
        /// when it is shown, the link box, with the buffer above and below.
        /// </summary>
        public SizeF GetMinimumScaling(Font font, Graphics g)
        {
            Rectangle nameRect;
            Rectangle linkBoxRect;

            // The unclipped overload is used, so the widths follow the measured text and not the
            // current client width.
            GetPaintingRectangles(font, g, out nameRect, out linkBoxRect);

            // Only the name and the link box are measured; the value text does not widen the
            // minimum.
            int nWidth = (int)System.Math.Max(nameRect.Width, linkBoxRect.Width) + 2 * ClientRectBuffer;
            // Example without link data and font height 13: name bottom 4 + 13 = 17, plus 13 + 4
            // gives 34, so the height scale is 34 / 36, about 0.94.
            int nHeight = (m_Document.LinkParam_ShowLinkData ? linkBoxRect.Bottom : nameRect.Bottom) + font.Height + ClientRectBuffer;

            return new SizeF(1.0f * nWidth                         / (float)m_UnscaledCurrentSize.Width,
                             1.0f * nHeight / (float)m_UnscaledCurrentSize.Height);
        }

        public bool SetZoomScale(SizeF scale, Font font)
        {
            // The scale is stored first because UpdateSize_Pos reads m_OldScale.
            m_OldScale = scale;

            // Font is assigned only when a different object is passed, so repeated zooms with the
            // same font cause no font change.
            if (!ReferenceEquals(Font, font))
            {
                Font = font;
            }

            UpdateSize_Pos();

            return true;
        }

        /// <summary>
        /// Accepted for the interface and has no effect here.
        /// </summary>
        public void SetUseParamAwareControl(bool UseParamAwareControl)
        {
        }
        #endregion

        /// <summary>
        /// A resize from outside is undone by setting the size for the current zoom scale again.
        /// That inner change re-enters with m_bSelfSizing set and reaches base.OnResize.
        /// UpdateSize_Pos also sets the flag, so its scaled size is kept.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (!m_bSelfSizing)
            {
                m_bSelfSizing = true;
                try
                {
                    // The size is computed now and set through the thread invoker with a three
                    // minute limit. Example: 133 by 36 at scale 1.5 gives 200 by 54.
                    Document.DiagramDocOwner.DiagramSet.ThreadInvoker.TryThreadInvoke(new TimeSpan(0, 3, 0), (Action<Control, Size>)delegate(Control c, Size s) { c.Size = s; }, this, new Size((int)System.Math.Round(m_UnscaledCurrentSize.Width * m_OldScale.Width), (int)System.Math.Round(m_UnscaledCurrentSize.Height * m_OldScale.Height)));
                }
                finally
                {
                    // Cleared in finally so a failed invoke does not leave later resizes passing
                    // straight through.
                    m_bSelfSizing = false;
                }
            }
            else
            {
                base.OnResize(e);
            }
        }

        /// <summary>
        /// Same guard as OnResize. An outside move is put back to the document's location at the
        /// current zoom scale.
        /// </summary>
        protected override void OnMove(EventArgs e)
        {
            if (!m_bSelfSizing)
            {
                m_bSelfSizing = true;
                try
                {
                    // Example: an unscaled location of 100, 40 at scale 1.5 is put back to 150,
                    // 60.
                    Document.DiagramDocOwner.DiagramSet.ThreadInvoker.TryThreadInvoke(new TimeSpan(0, 3, 0), (Action<Control, Point>)delegate(Control c, Point p) { c.Location = p; }, this, new Point((int)System.Math.Round(m_Document.UnscaledLocation.X * m_OldScale.Width), (int)System.Math.Round(m_Document.UnscaledLocation.Y * m_OldScale.Height)));
                }
                finally
                {
                    m_bSelfSizing = false;
                }
            }
            else
            {
                base.OnMove(e);
            }
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);

            // Posted with BeginInvoke, so the click handling finishes before the property window
            // is opened.
            BeginInvoke(new OpenPropWindow_del(OpenPropWindow));
        }

        private delegate void OpenPropWindow_del();
        private void OpenPropWindow()
        {
            lock (this)
            {
                // The window opens only for a real parameter, one with a number above zero.
                if (m_Document.Active_Parameter != null && m_Document.Active_Parameter.Number > 0)
                {
                    m_Document.DiagramDocOwner.DeviceAccess.ShowParameterPropertiesWindow(m_Document.Active_Parameter);
                }
            }
        }

        #region Scaling
        private void UpdateUnscaledSize()
        {
            m_UnscaledCurrentSize = m_Document.LinkParam_ShowLinkData ? m_UnscaledWithLinkSize : m_UnscaledWithOutLinkSize;
        }

        private void UpdateSize_Pos()
        {
            // Set before any Size or Location assignment so OnResize and OnMove accept these
            // changes.
            m_bSelfSizing = true;
            try
            {
                bool bSetSize = false;
                bool bSetPos = false;
                Size fullScaledSize;
                Point fullScaledPoint;
                // Size and location are computed under the lock from one consistent set of scale,
                // unscaled size and location; the marshalled setters run after the lock is
                // released.
                lock (this)
                {
                    UpdateUnscaledSize();
            
                    fullScaledSize = new Size((int)System.Math.Round(m_UnscaledCurrentSize.Width * m_OldScale.Width),
                        (int)System.Math.Round(m_UnscaledCurrentSize.Height * m_OldScale.Height));

                    // Only values that differ are applied, so an unchanged layout raises no Resize
                    // or Move.
                    if (!fullScaledSize.Equals(Size))
                    {
                        bSetSize = true;
                    }

                    fullScaledPoint = new Point((int)System.Math.Round(m_Document.UnscaledLocation.X * m_OldScale.Width),
                        (int)System.Math.Round(m_Document.UnscaledLocation.Y * m_OldScale.Height));

                    if (!Location.Equals(fullScaledPoint))
                    {
                        bSetPos = true;
                    }
                }

                if (bSetSize)
                {
                    Document.DiagramDocOwner.DiagramSet.ThreadInvoker.TryThreadInvoke(new TimeSpan(0, 3, 0), (Action<Control, Size>)delegate(Control c, Size s) { c.Size = s; }, this, fullScaledSize);
                }

                if (bSetPos)
                {
                    Document.DiagramDocOwner.DiagramSet.ThreadInvoker.TryThreadInvoke(new TimeSpan(0, 3, 0), (Action<Control, Point>)delegate(Control c, Point p) { c.Location = p; }, this, fullScaledPoint);
                }
            }
            finally
            {
                m_bSelfSizing = false;
            }
        }

        #endregion Scaling
        
        private void UpdateText()
        {
            // Without device access nothing is rebuilt and no repaint is requested.
            if (m_Document.DiagramDocOwner.DeviceAccess == null)
            {
                return;
            }

            lock (this)
            {
                // Both are read once, so the whole rebuild works from one pair even if the
                // document changes meanwhile.
                ParameterValue_ID val  = m_Document.Active_ParameterValue;
                ParameterID       pID  = m_Document.Active_Parameter;

                if (pID == null)
                {
                    m_ParamNumName  = My.Resources.Resources.noParam;
                    m_UnitsText     = "";
                    m_ValueText     = "";
                }
                else
                {
                    // The name lookup runs only when the parameter differs from the one last
                    // shown; a number of zero or less shows the no-parameter text.
                    if (pID != m_OldParameter)
                    {
                        if (pID.Number > 0)
                        {
                            structFullParameterInfo info = m_Document.DiagramDocOwner.DiagramSet.GetNonValueFullInfo(this, pID);
                            m_ParamNumName = pID.Number + " - " + info.strName;
                        }
                        else
                        {
                            m_ParamNumName = My.Resources.Resources.noParam;
                        }
                    }

                    // In bit mode the value text names the bit and its enumeration text. The
                    // lookup is skipped for the default bit -1, and an empty result falls back to
                    // the LinkParam_BitNull resource.
                    if (m_Document.LinkParam_DisplayMode == DisplayParameterMode.BitNumber)
                    {
                        string sEnumText = "";
                        if (pID.Number > 0 && m_Document.LinkParam_DisplayBit >= 0)
                        {
                            m_Document.DiagramDocOwner.DeviceAccess.GetEnumText(pID, m_Document.LinkParam_DisplayBit, out sEnumText);
                        }

                        if (string.IsNullOrEmpty(sEnumText))
                        {
                            sEnumText = My.Resources.Resources.LinkParam_BitNull;
                        }

                        m_ValueText = string.Format(My.Resources.Resources.LinkParam_BitText, m_Document.LinkParam_DisplayBit, sEnumText);

                    }
                    else if (val != null)
                    {
                        // Units are appended after a space only when known. Before the value
                        // handler has fetched them, m_UnitsText is null and the bare engineering
                        // value is shown.
                        if (!string.IsNullOrEmpty(m_UnitsText))
                        {
                            m_ValueText = val.EngineeringValue + " " + m_UnitsText;
                        }
                        else
                        {
                            m_ValueText = val.EngineeringValue;
                        }
                    }
                    else
                    {
                        m_ValueText = "";
                    }

                    if (val != null)
                    {
                        // The link name is looked up when there was no earlier value or the linked
                        // parameter changed; a link number of zero or less shows the None
                        // resource.
                        if (m_OldParameterValue == null || val.ParameterLink != m_OldParameterValue.ParameterLink)
                        {
                            if (val.ParameterLink.Number > 0)
                            {
                                structFullParameterInfo info = m_Document.DiagramDocOwner.DiagramSet.GetNonValueFullInfo(this, val.ParameterLink);
                                m_LinkNumName = val.ParameterLink.Number + " - " + info.strName;
                            }
                            else
                            {
                                m_LinkNumName = My.Resources.Resources.None;
                            }
                        }
                    }
                    else
                    {
                        m_LinkNumName = "";
                    }

                    // Stored for the next call's comparisons and for OnPaint's choice of link
                    // picture.
                    m_OldParameter = pID;
                    m_OldParameterValue = val;
                }
            }
            // Invalidate runs outside the lock and also for the no-parameter case.
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            // The button face is painted first, and the rows, picture and hatches are drawn over
            // it.
            base.OnPaint(pevent);

            lock (this)
            {
                // Each row is one line. Text wider than its rectangle is cut with an ellipsis
                // rather than wrapped.
                StringFormat sFormat = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip);
                sFormat.Trimming = StringTrimming.EllipsisCharacter;

                Rectangle nameRect;
                Rectangle valRect;
                Rectangle linkRect;
                Rectangle linkBoxRect;
                Point     linkPoint;
                Rectangle valBitRect;
                // Clipped layout: the rectangles span the current client width, with leftover
                // height spread below.
                GetPaintingRectangles(true, Font, pevent.Graphics, out nameRect, out valRect, out linkRect, out linkBoxRect, out linkPoint, out valBitRect);

                // The disabled unlinked picture stays in use when no value has been shown yet.
                Bitmap linkFace = My.Resources.Resources.unlink_disabled;

                if (m_Document.LinkParam_ShowLinkData)
                {
                    ControlPaint.DrawBorder3D(pevent.Graphics, linkBoxRect, Border3DStyle.Sunken);

                    if (m_OldParameterValue != null)
                    {
                        if (m_Document.Enabled)
                        {
                            if (m_OldParameterValue.ParameterLink.Number != 0)
                                linkFace = My.Resources.Resources.Linked;
                            else
                                linkFace = My.Resources.Resources.Unlinked;
                        }
                        else
                        {
                            if (m_OldParameterValue.ParameterLink.Number != 0)
                                linkFace = My.Resources.Resources.linked_disabled;
                            else
                                linkFace = My.Resources.Resources.unlink_disabled;
                        }
                    }

                    // Light gray pixels of the picture become transparent so the button face shows
                    // through.
                    linkFace.MakeTransparent(Color.FromArgb(192, 192, 192));
                    // The picture is drawn at its own size times the zoom scale, matching the room
                    // reserved for it in the layout.
                    pevent.Graphics.DrawImage(linkFace, linkPoint.X, linkPoint.Y, (int)(linkFace.Width * m_OldScale.Width), (int)(linkFace.Height * m_OldScale.Height));
                }

                using (Brush brush = new SolidBrush(System.Drawing.SystemColors.WindowText))
                {
                    if (m_Document.Enabled)
                    {
                        pevent.Graphics.DrawString(m_ParamNumName, Font, brush, nameRect, sFormat);
                        // The one StringFormat is reused: the value row is right-aligned, and the
                        // alignment is set back to near for the link row.
                        sFormat.Alignment = StringAlignment.Far;
                        pevent.Graphics.DrawString(m_ValueText, Font, brush, valRect, sFormat);

                        if (m_Document.LinkParam_ShowLinkData)
                        {
                            sFormat.Alignment = StringAlignment.Near;
                            pevent.Graphics.DrawString(m_LinkNumName, Font, brush, linkRect, sFormat);
                        }
                    }
                    else
                    {
                        // A disabled document draws the same three rows as engraved disabled text.
                        ControlPaint.DrawStringDisabled(pevent.Graphics, m_ParamNumName, Font, System.Drawing.SystemColors.ControlLightLight, nameRect, sFormat);
                        sFormat.Alignment = StringAlignment.Far;
                        ControlPaint.DrawStringDisabled(pevent.Graphics, m_ValueText, Font, System.Drawing.SystemColors.ControlLightLight, valRect, sFormat);

                        if (m_Document.LinkParam_ShowLinkData)
                        {
                            sFormat.Alignment = StringAlignment.Near;
                            ControlPaint.DrawStringDisabled(pevent.Graphics, m_LinkNumName, Font, System.Drawing.SystemColors.ControlLightLight, linkRect, sFormat);
                        }
                    }
                }

                if (m_Document.LinkParam_DisplayMode == DisplayParameterMode.BitNumber)
                {
                    bool bPaintedWithVS = false;
                    bool bIsSet = false;
                    // Example: bit 3 with an internal value of 10 (binary 1010) gives 10 & 8 = 8,
                    // so the box is checked. Bit -1 or no value leaves it unchecked.
                    if (m_Document.LinkParam_DisplayBit >= 0 &&
                        m_Document.Active_ParameterValue != null &&
                        (m_Document.Active_ParameterValue.InternalValue & (1 << m_Document.LinkParam_DisplayBit)) != 0)
                    {
                        bIsSet = true;
                    }

                    // The checkbox is always drawn in its disabled look. The visual style element
                    // is used when defined, otherwise the classic ControlPaint checkbox.
                    if (Application.RenderWithVisualStyles)
                    {
                        VisualStyleElement el = bIsSet ? VisualStyleElement.Button.CheckBox.CheckedDisabled : VisualStyleElement.Button.CheckBox.UncheckedDisabled;

                        if (VisualStyleRenderer.IsElementDefined(el))
                        {
                            VisualStyleRenderer bckRend = new VisualStyleRenderer(el);
                            bckRend.DrawBackground(pevent.Graphics, valBitRect);
                            bPaintedWithVS = true;
                        }
                    }

                    if (!bPaintedWithVS)
                    {
                        ButtonState bt = ButtonState.Inactive;

                        if (bIsSet)
                            bt |= ButtonState.Checked;

                        ControlPaint.DrawCheckBox(pevent.Graphics, valBitRect, bt);
                    }
                }

                // Without a parameter numbered above zero, the value row is hatched over.
                if (m_Document.Active_Parameter == null || m_Document.Active_Parameter.Number <= 0)
                {
                    using (Brush brush = new HatchBrush(HatchStyle.BackwardDiagonal, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Transparent))
                    {
                        pevent.Graphics.FillRectangle(brush, valRect);
                    }
                }

                // While parameters are not yet read for a parameter with a nonzero number, the
                // whole client area is hatched; the read-state handler repaints when that changes.
                if (!m_Document.ParametersUpdated_Handled && m_Document.Active_Parameter != null && m_Document.Active_Parameter.Number != 0)
                {
                    using (Brush brush = new HatchBrush(HatchStyle.BackwardDiagonal, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Transparent))
                    {
                        pevent.Graphics.FillRectangle(brush, ClientRectangle);
                    }
                }
            }
        }

        /// <summary>
        /// Unclipped layout for GetMinimumScaling, holding only the name row and the link box. The
        /// link box sits one row below the name, so the caller adds a font height for the value
        /// row. Example: link text 80 wide and a 16 wide picture at scale 1 give 80 + 4 + 16 + 2 =
        /// 102; with font height 13 the box is max(13, 16 + 4) + 4 = 24 high.
        /// </summary>
        private void GetPaintingRectangles(Font font, Graphics graphics, out Rectangle NameRectangle, out Rectangle LinkBoxRectangle)
        {
            NameRectangle = Rectangle.Empty;
            LinkBoxRectangle = Rectangle.Empty;

            System.Drawing.StringFormat sFormat = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip);

            int nY = 0;

            SizeF size = graphics.MeasureString(m_ParamNumName, font, Size.Empty, sFormat);

            NameRectangle = new Rectangle(ClientRectBuffer,
                                          nY + ClientRectBuffer,
                                          (int)System.Math.Ceiling(size.Width),
                                          font.Height);
            nY += font.Height;

            if (m_Document.LinkParam_ShowLinkData)
            {
                size = graphics.MeasureString(m_LinkNumName, font, Size.Empty, sFormat);

                LinkBoxRectangle = new Rectangle(ClientRectBuffer,
                                                 nY + ClientRectBuffer,
                                                 (int)System.Math.Ceiling(size.Width + LinkBoxBuffer * 2 + My.Resources.Resources.Linked.Width * m_OldScale.Width + LinkPicBuffer),
                                                 (int)System.Math.Max(font.Height, My.Resources.Resources.Linked.Height * m_OldScale.Height + LinkBoxBuffer * 2) + LinkPicBuffer * 2);
            }
        }

        /// <summary>
        /// Full layout shared with OnPaint. With bClipToClientRectangle true, the rows span the
        /// client width and are moved down into spare height. With it false, the widths are the
        /// measured text widths.
        /// </summary>
        private void GetPaintingRectangles(bool bClipToClientRectangle, Font font, Graphics graphics, out Rectangle NameRectangle, out Rectangle ValueRectangle, out Rectangle LinkRectangle, out Rectangle LinkBoxRectangle, out Point LinkPicturePoint, out Rectangle ValueBitRectangle)
        {
            NameRectangle = Rectangle.Empty;
            ValueRectangle = Rectangle.Empty;
            LinkRectangle = Rectangle.Empty;
            LinkBoxRectangle = Rectangle.Empty;
            LinkPicturePoint = Point.Empty;
            ValueBitRectangle = Rectangle.Empty;

            System.Drawing.StringFormat sFormat = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip);

            int nY = 0;

            // The measuring bound is the client area less the margins, or nearly int.MaxValue when
            // not clipping; nY is still 0 here.
            Size unscaledMinSize = new Size((bClipToClientRectangle ? ClientRectangle.Width  : int.MaxValue) - 2 * ClientRectBuffer, (bClipToClientRectangle ? ClientRectangle.Height : int.MaxValue) - 2 * ClientRectBuffer - nY);

            SizeF size = graphics.MeasureString(m_ParamNumName, font, unscaledMinSize, sFormat);

            NameRectangle = new Rectangle(ClientRectBuffer,
                                          nY + ClientRectBuffer,
                                          bClipToClientRectangle ? ClientRectangle.Width - 2 * ClientRectBuffer : (int)System.Math.Ceiling(size.Width),
                                          font.Height);
            nY += font.Height;

            if (m_Document.LinkParam_DisplayMode == DisplayParameterMode.BitNumber)
            {
                // The bit checkbox is a square one font height wide at the right edge, 2 pixels
                // inside the margin. Its size comes from the control's Font.
                ValueBitRectangle = new Rectangle(ClientRectangle.Width - ClientRectBuffer - Font.Height - 2,
                                                  nY + ClientRectBuffer,
                                                  /*Width*/ Font.Height,
                                                  Font.Height);
            }

            unscaledMinSize = new Size((bClipToClientRectangle ? ClientRectangle.Width  : int.MaxValue) - 2 * ClientRectBuffer,
                                        (bClipToClientRectangle ? ClientRectangle.Height : int.MaxValue) - 2 * ClientRectBuffer - nY);

            size = graphics.MeasureString(m_ValueText, font, unscaledMinSize, sFormat);

            // The clipped value row leaves room for the checkbox plus one more margin. Outside bit
            // mode that rectangle is empty with width 0. Example: client width 200 and font height
            // 13 give 200 - 8 - 13 - 4 = 175.
            ValueRectangle = new Rectangle(ClientRectBuffer,
                                           nY + ClientRectBuffer,
                                           bClipToClientRectangle ? ClientRectangle.Width - 2 * ClientRectBuffer - ValueBitRectangle.Width - ClientRectBuffer : (int)System.Math.Ceiling(size.Width),
                                           font.Height);
            nY += font.Height;

            if (m_Document.LinkParam_ShowLinkData)
            {
                unscaledMinSize = new Size((bClipToClientRectangle ? ClientRectangle.Width  : int.MaxValue) - 2 * ClientRectBuffer - LinkBoxBuffer * 2,
                                           (bClipToClientRectangle ? ClientRectangle.Height : int.MaxValue) - 2 * ClientRectBuffer - nY - LinkBoxBuffer * 2);

                size = graphics.MeasureString(m_LinkNumName, font, unscaledMinSize, sFormat);

                LinkBoxRectangle = new Rectangle(ClientRectBuffer,
                                                 nY + ClientRectBuffer,
                                                 bClipToClientRectangle ? ClientRectangle.Width - 2 * ClientRectBuffer : (int)System.Math.Ceiling(size.Width + LinkBoxBuffer * 2 + My.Resources.Resources.Linked.Width * m_OldScale.Width + LinkPicBuffer),
                                                 (int)System.Math.Max(font.Height, My.Resources.Resources.Linked.Height * m_OldScale.Height + LinkBoxBuffer * 2) + LinkPicBuffer * 2);

                // The picture is inset from the box corner by the box padding plus the picture
                // gap.
                LinkPicturePoint = new Point(LinkBoxRectangle.X + LinkBoxBuffer + LinkPicBuffer,
                                             LinkBoxRectangle.Y + LinkBoxBuffer + LinkPicBuffer);

                // Link text starts right after the scaled picture. When clipped, its width is
                // capped at what is left inside the box.
                LinkRectangle = new Rectangle((int)(LinkBoxRectangle.X + 
                                                    LinkBoxBuffer + 
                                                    LinkPicBuffer + 
                                                    My.Resources.Resources.Linked.Width * m_OldScale.Width),
                                              LinkBoxRectangle.Y + LinkBoxBuffer,
                                              bClipToClientRectangle ? (int)System.Math.Min(System.Math.Ceiling(size.Width), LinkBoxRectangle.Width - LinkBoxBuffer * 2 - LinkPicBuffer - My.Resources.Resources.Linked.Width * m_OldScale.Width) : (int)System.Math.Ceiling(size.Width),
                                              font.Height);

            }

            // Spare height below the last row is shared out. With link data, the link box, link
            // text and picture move to the bottom and the value row and checkbox move half the
            // slack. Without it, the value row and checkbox move the full slack. Example: height
            // 36, font 13, no link: value bottom 30, limit 32, so they move down 2.
            if (bClipToClientRectangle)
            {
                if (m_Document.LinkParam_ShowLinkData)
                {
                    int nBottom = LinkBoxRectangle.Bottom;
                    int nClientBottom = ClientRectangle.Bottom - ClientRectBuffer;

                    if (nBottom < nClientBottom)
                    {
                        int nOffset = nClientBottom - nBottom;
                        ValueBitRectangle = new Rectangle(ValueBitRectangle.X, ValueBitRectangle.Y + nOffset / 2, ValueBitRectangle.Width, ValueBitRectangle.Height);
                        ValueRectangle = new Rectangle(ValueRectangle.X, ValueRectangle.Y + nOffset / 2, ValueRectangle.Width, ValueRectangle.Height);
                        LinkBoxRectangle = new Rectangle(LinkBoxRectangle.X, LinkBoxRectangle.Y + nOffset, LinkBoxRectangle.Width, LinkBoxRectangle.Height);
                        LinkRectangle = new Rectangle(LinkRectangle.X, LinkRectangle.Y + nOffset, LinkRectangle.Width, LinkRectangle.Height);
                        LinkPicturePoint = new Point(LinkPicturePoint.X, LinkPicturePoint.Y + nOffset);
                    }
                }
                else
                {
                    int nBottom = ValueRectangle.Bottom;
                    int nClientBottom = ClientRectangle.Bottom - ClientRectBuffer;

                    if (nBottom < nClientBottom)
                    {
                        int nOffset = nClientBottom - nBottom;
                        ValueBitRectangle = new Rectangle(ValueBitRectangle.X, ValueBitRectangle.Y + nOffset, ValueBitRectangle.Width, ValueBitRectangle.Height);
                        ValueRectangle = new Rectangle(ValueRectangle.X, ValueRectangle.Y + nOffset, ValueRectangle.Width, ValueRectangle.Height);
                    }
                }
            }
        }

        /// <summary>
        /// Showing or hiding link data switches between the 54 and 36 heights, so size and position
        /// are recomputed.
        /// </summary>
        private void m_Document_LinkParam_InfoChanged(object sender, EventArgs e)
        {
            UpdateSize_Pos();
        }

        private void m_Document_ParametersRead_HandledChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Reapplying the current scale moves the control to the document's new unscaled location.
        /// </summary>
        private void m_Document_LocationChanged(object sender, EventArgs e)
        {
            SetZoomScale(m_OldScale, Font);
        }

        private void m_Document_EnabledChanged(object sender, EnableChangeEventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Units are fetched once per parameter: cleared when the value goes away, looked up when a
        /// value arrives while units are unknown, then the text is rebuilt.
        /// </summary>
        private void m_Document_Active_ParameterValueChanged(object sender, EventArgs e)
        {
            if (m_Document.DiagramDocOwner.DeviceAccess == null)
            {
                return;
            }

            lock (this)
            {
                if (m_Document.Active_ParameterValue == null)
                {
                    m_UnitsText = null;
                }
                else if (m_UnitsText == null)
                {
                    structFullParameterInfo info;
                    m_Document.DiagramDocOwner.DeviceAccess.GetNonValueOnlineParameterInfo(m_Document.Active_Parameter, out info);
                    m_UnitsText = info.strUnit;
                }
            }
            UpdateText();
        }

        private void m_Document_Active_ParameterChanged(object sender, EventArgs e)
        {
            // Clearing the units makes the next value change fetch them for the new parameter.
            m_UnitsText = null;
            UpdateText();
        }

        #region Handle Mouse Events
        /// <summary>
        /// Explicit interface events that forward subscriptions to the control's own mouse events.
        /// </summary>
        event MouseEventHandler IDiagramControl.MouseClick
        {
            add { MouseClick += value; }
            remove { MouseClick -= value; }
        }

        event MouseEventHandler IDiagramControl.MouseWheel
        {
            add { MouseWheel += value; }
            remove { MouseWheel -= value; }
        }

        event MouseEventHandler IDiagramControl.MouseMove
        {
            add { MouseMove += value; }
            remove { MouseMove -= value; }
        }
        #endregion
    }
}
