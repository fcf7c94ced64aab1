/*
 * Owner-draws the hover tooltip of a PanelDevice as stacked sections, each an icon, a bold caption
 * beside it and body text below, all read from the device's GetToolTipInfo. The Popup handler
 * sizes the window by measuring every caption and text with the same fonts and format the Draw
 * handler uses, so sizing and drawing must change together. The GDI objects are created per
 * instance and released in Dispose.
 */
namespace JALROTIX.PVcScreenEditorPackage
{
	#region Using directives

    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    using JALROTIX.CommonLibrary.Designtime;
    #endregion

    public class PanelDeviceToolTip : ToolTip
    {
        /// <summary>
        /// Icon edge in pixels, and the gap used around and between elements; both the size code
        /// and the draw code rely on these two values.
        /// </summary>
        private const int IMAGE_SIZE = 16;
        private const int PADDING = 12;
        private PanelDevice m_Parent;
        /// <summary>
        /// Each tooltip owns its fonts, so disposing one tooltip leaves other instances intact.
        /// </summary>
        private Font m_Font = new Font("Consolas", 9.0f);
        private Font m_CaptionFont = new Font("Consolas", 11.0f, FontStyle.Bold);
        private StringFormat m_TextFormat = new StringFormat();
        private Brush m_BackColorBrush = new SolidBrush(Color.LightYellow);
        private Brush m_TextBrush = new SolidBrush(Color.Black);
        private Pen m_BorderPen = new Pen(Color.Black);
        /// <summary>
        /// Never shown; it only supplies a Graphics for measuring text before the tooltip window
        /// exists.
        /// </summary>
        private TextBox m_TextBox = new TextBox();

        public PanelDeviceToolTip(PanelDevice parent)
        {
            m_Parent = parent;
            // OwnerDraw must be on for the Draw event to fire. LineLimit keeps only whole lines
            // inside a layout rectangle, and text is left-aligned and centred vertically.
            base.OwnerDraw = true;
            m_TextFormat.FormatFlags = StringFormatFlags.LineLimit;
            m_TextFormat.Alignment = StringAlignment.Near;
            m_TextFormat.LineAlignment = StringAlignment.Center;
            m_TextFormat.Trimming = StringTrimming.None;

            this.Popup += new PopupEventHandler(this.PanelDeviceToolTip_Popup);
            this.Draw += new DrawToolTipEventHandler(this.PanelDeviceToolTip_Draw);
        }

        private void PanelDeviceToolTip_Popup(object sender, PopupEventArgs e)
        {
            // Replaces the default size, which would come from the SetToolTip text, with one
            // measured from the device's tooltip info.
            e.ToolTipSize = this.GetToolTipSize();
        }

        private Size GetToolTipSize()
        {
            Size retSize = new Size();
            using (Graphics g = m_TextBox.CreateGraphics())
            {
                ToolTipInfo tooltipInfo = m_Parent.GetToolTipInfo();
                int yTemp = 0;
                int maxTextLineWidth = 0;
                int maxImageLineWidth = 0;
                // Each section adds the caption height, the text height and two paddings to yTemp.
                // With one section, a 100x18 caption and 80x30 text, the text starts at 0+12+18+12
                // = 42, yTemp ends at 72 and the height is 84; since the caption is wider, the
                // width is 100+36+16 = 152.
                for (int i = 0; i < tooltipInfo.Sections; i++)
                {
                    // Calculate caption size
                    Point pt = new Point(40, yTemp + PADDING);
                    SizeF szTemp = g.MeasureString(tooltipInfo.Caption[i], m_CaptionFont, pt, m_TextFormat);

                    if (szTemp.Width > maxImageLineWidth)
                    {
                        maxImageLineWidth = (int)szTemp.Width;
                    }

                    // Calculate the text size
                    pt.X = PADDING;
                    pt.Y = yTemp + PADDING + (int)szTemp.Height + PADDING;
                    szTemp = g.MeasureString(tooltipInfo.Text[i], m_Font, pt, this.m_TextFormat);
                    yTemp = pt.Y + (int)szTemp.Height;
                    if (szTemp.Width > maxTextLineWidth)
                    {
                        maxTextLineWidth = (int)szTemp.Width;
                    }
                }

                // Set the tooltip width
                if (maxImageLineWidth >= maxTextLineWidth)
                {
                    // The widest caption needs left padding, the icon, a gap and right padding
                    // around it; text lines only need padding on both sides.
                    retSize.Width = (maxImageLineWidth + 3 * PADDING + IMAGE_SIZE);
                }
                else
                {
                    retSize.Width = (maxTextLineWidth + 2 * PADDING);
                }

                // Set the tooltip height
                retSize.Height = yTemp + PADDING;
            }
            return (retSize);
        }

        private void PanelDeviceToolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            // Any exception while drawing is swallowed, leaving whatever was painted up to that
            // point.
            try
            {
                e.Graphics.CompositingQuality = CompositingQuality.HighQuality;

                // draw border
                Rectangle tooltipRectangle = new Rectangle();
                // The border is drawn from the window's own origin rather than e.Bounds' location;
                // the fill is inset by one pixel so the border stays visible.
                tooltipRectangle.Size = e.Bounds.Size;

                e.Graphics.DrawRectangle(m_BorderPen, tooltipRectangle);

                // fill background
                Rectangle dstBounds = new Rectangle();
                dstBounds = Rectangle.Inflate(tooltipRectangle, -1, -1);
                e.Graphics.FillRectangle(m_BackColorBrush, dstBounds);

                // Reads the info from the control the tooltip is shown for, which is the device
                // itself, since OnMouseEnter binds the tooltip to it.
                PanelDevice parent = e.AssociatedControl as PanelDevice;
                ToolTipInfo tooltipInfo = parent.GetToolTipInfo();

                // Draw image, title, text
                Rectangle srcRectImage = new Rectangle();
                Rectangle dstRect = new Rectangle();
                int yTemp = 0;
                // Sections are drawn from last to first, and a section without an image is skipped
                // entirely, caption and text included; yTemp moves down to the bottom of each
                // drawn text.
                for (int i = tooltipInfo.Sections - 1; i >= 0; i--)
                {
                    Image image = tooltipInfo.Image[i];
                    if (image != null)
                    {
                        // Draw the image
                        srcRectImage.Size = new Size(IMAGE_SIZE, IMAGE_SIZE);
                        srcRectImage.Location = new Point(PADDING, PADDING + yTemp);
                        e.Graphics.DrawImage(image, srcRectImage);

                        // Draw the caption
                        Point pt = new Point(srcRectImage.Right + PADDING, srcRectImage.Top);
                        SizeF stringSizeF = e.Graphics.MeasureString(tooltipInfo.Caption[i], m_CaptionFont, pt, m_TextFormat);
                        dstRect.Location = pt;
                        // The caption starts one padding to the right of the icon, level with its
                        // top, and may use the rest of the width; the text goes one padding below
                        // the caption.
                        dstRect.Width = tooltipRectangle.Width - srcRectImage.Right;
                        dstRect.Height = (int)stringSizeF.Height;
                        e.Graphics.DrawString(tooltipInfo.Caption[i], m_CaptionFont, this.m_TextBrush, dstRect, this.m_TextFormat);

                        // Draw the text
                        pt.X = PADDING;
                        pt.Y = dstRect.Bottom + PADDING;
                        stringSizeF = e.Graphics.MeasureString(tooltipInfo.Text[i], m_Font, pt, m_TextFormat);
                        dstRect.Location = pt;
                        dstRect.Width = tooltipRectangle.Width - PADDING;
                        dstRect.Height = (int)stringSizeF.Height;
                        e.Graphics.DrawString(tooltipInfo.Text[i], m_Font, this.m_TextBrush, dstRect, this.m_TextFormat);
                        yTemp = dstRect.Bottom;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Releases the fonts, brushes, string format and pen this instance created. base.Dispose
        /// runs in the finally, so the ToolTip is disposed even if one release throws, and the
        /// outer catch keeps any exception from leaving Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                try
                {
                    if (disposing)
                    {
                        if (m_Font != null)
                        {
                            m_Font.Dispose();
                        }

                        if (m_CaptionFont != null)
                        {
                            m_CaptionFont.Dispose();
                        }

                        if (this.m_TextBrush != null)
                        {
                            m_TextBrush.Dispose();
                        }

                        if (m_BackColorBrush != null)
                        {
                            m_BackColorBrush.Dispose();
                        }

                        if (m_TextFormat != null)
                        {
                            m_TextFormat.Dispose();
                        }

                        if (m_BorderPen != null)
                        {
                            m_BorderPen.Dispose();
                        }
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
