/*
 * Draws a collapsible header panel entirely from its Paint handler, which InitializeComponent
 * wires up in both constructors. The Open flag chooses the look: a flat accent fill with a
 * one-pixel border when open, or a vertical gradient between the start and end colors when closed.
 * An expand or collapse glyph is then drawn near the left edge, followed by the bold Title centred
 * vertically. The property setters only store values and never call Invalidate, so a caller must
 * repaint the panel after changing any of them.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace SELDALOR.CatalogPackage
{
    public class CatalogPanel : System.Windows.Forms.Panel
    {
        #region Private members
        private Color m_PanelStartColor = System.Drawing.SystemColors.GradientInactiveCaption;
        private Color m_PanelEndColor = System.Drawing.SystemColors.GradientInactiveCaption;
        private Color m_PanelAccentColor = System.Drawing.SystemColors.GradientInactiveCaption;
        private Color m_PanelAccentBorderColor = System.Drawing.SystemColors.GradientActiveCaption;

        /// <summary>
        /// Chooses both the background style and which glyph is drawn in CatalogPanel_Paint.
        /// </summary>
        private bool m_Open = false;

        private string m_Title = "";
        #endregion

        public CatalogPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The container must not be null, because Add is called on it before InitializeComponent
        /// runs.
        /// </summary>
        public CatalogPanel(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        #region Public members
        public Color PanelStartColor
        {
            get 
            {
                return m_PanelStartColor;
            }
            set 
            {
                m_PanelStartColor = value;
            }
        }

        public Color PanelEndColor
        {
            get
            {
                return m_PanelEndColor;
            }
            set
            {
                m_PanelEndColor = value;
            }
        }

        public Color PanelAccentColor
        {
            get
            {
                return m_PanelAccentColor;
            }
            set
            {
                m_PanelAccentColor = value;
            }
        }

        public Color PanelAccentBorderColor
        {
            get
            {
                return m_PanelAccentBorderColor;
            }
            set
            {
                m_PanelAccentBorderColor = value;
            }
        }

        public bool Open
        {
            get
            {
                return m_Open;
            }
            set
            {
                m_Open = value;
            }
        }

        /// <summary>
        /// Lets the designer store Title in culture-specific resources.
        /// </summary>
        [Localizable(true)]
        public string Title
        {
            get
            {
                return m_Title;
            }
            set
            {
                m_Title = value;
            }
        }
        #endregion

        private void CatalogPanel_Paint(object sender, PaintEventArgs e)
        {
            // Covers the whole client area, and every later position is computed from it.
            Rectangle rect = new Rectangle(0, 0, this.ClientSize.Width, this.ClientSize.Height);

            if (m_Open)
            {
                SolidBrush brush = new SolidBrush(m_PanelAccentColor);
                e.Graphics.FillRectangle(brush, rect);

                Pen pen = new Pen(m_PanelAccentBorderColor, 1);
                // DrawRectangle covers width+1 by height+1 pixels, so the inset keeps the border
                // inside the client area; for a 200x30 panel it spans x 0..199 and y 1..29.
                e.Graphics.DrawRectangle(pen, 
                    new Rectangle(rect.X, rect.Y + 1, rect.Width - 1, rect.Height - 2));
            }
            else
            {
                // An angle of 270 makes the gradient run upward, so PanelEndColor sits at the
                // bottom and PanelStartColor at the top.
                System.Drawing.Drawing2D.LinearGradientBrush brush = 
                    new System.Drawing.Drawing2D.LinearGradientBrush(rect, m_PanelEndColor, m_PanelStartColor, 270);
                e.Graphics.FillRectangle(brush, rect);
            }

            int horizMargin = 10;
            // Scales a 10-pixel glyph by DPI, so it is 10 pixels at 96 DPI and 15 pixels at 144
            // DPI.
            int glyphWidth = (int)((double)10 * e.Graphics.DpiX / 96);
            int glyphHeight = (int)((double)10 * e.Graphics.DpiY / 96);
            if (System.Windows.Forms.Application.RenderWithVisualStyles)
            {
                System.Windows.Forms.VisualStyles.VisualStyleRenderer glyphOpened =
                    new System.Windows.Forms.VisualStyles.VisualStyleRenderer(System.Windows.Forms.VisualStyles.VisualStyleElement.TreeView.Glyph.Opened);

                System.Windows.Forms.VisualStyles.VisualStyleRenderer glyphClosed =
                    new System.Windows.Forms.VisualStyles.VisualStyleRenderer(System.Windows.Forms.VisualStyles.VisualStyleElement.TreeView.Glyph.Closed);

                if (m_Open)
                {
                    // Centres the glyph vertically; a 30-pixel panel with a 10-pixel glyph places
                    // it at y 10.
                    glyphOpened.DrawBackground(e.Graphics, new Rectangle(rect.X + horizMargin, (rect.Height - glyphHeight) / 2, glyphWidth, glyphHeight));
                }
                else
                {
                    glyphClosed.DrawBackground(e.Graphics, new Rectangle(rect.X + horizMargin, (rect.Height - glyphHeight) / 2, glyphWidth, glyphHeight));
                }
            }
            else
            {
                // The fallback glyph is a fixed 8x8 box that is not DPI-scaled, drawn as a minus
                // sign with a vertical bar added when closed to make a plus.
                int gw = 8;
                int gh = 8;
                int gx = rect.X + horizMargin;
                // For a 30-pixel panel this gives gy = 15 - 4 = 11.
                int gy = rect.Y + rect.Height / 2 - (gh / 2);

                e.Graphics.DrawRectangle(new Pen(SystemBrushes.ControlDark), gx, gy, gw, gh);
                e.Graphics.FillRectangle(new SolidBrush(Color.White), gx + 1, gy + 1, gw - 1, gh - 1);

                e.Graphics.DrawLine(new Pen(new SolidBrush(Color.Black)),
                    gx + 2, gy + (gh / 2), gx + gw - 2, gy + (gh / 2));

                if (!m_Open)
                {
                    e.Graphics.DrawLine(new Pen(new SolidBrush(Color.Black)),
                        gx + (gw / 2), gy + 2, gx + (gw / 2), gy + gh - 2);
                }
            }

            Font titleFont = new Font(this.Font, FontStyle.Bold);
            // Leaves one margin before and one after the glyph, so at 96 DPI the title starts at x
            // 30; the DPI-scaled width is used even when the 8-pixel fallback glyph is drawn.
            float x = rect.X + glyphWidth + horizMargin * 2;
            // Centres the title using its measured height in the bold font, so font size changes
            // keep it centred.
            float y = rect.Y + (rect.Height - (e.Graphics.MeasureString(m_Title, titleFont).Height)) / 2;

            e.Graphics.DrawString(m_Title, titleFont, Brushes.Black, new PointF(x, y));
        }

        #region Private code
        /// <summary>
        /// Hooks the Paint handler, without which the panel would draw only its default background.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // CatalogPanel
            //
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CatalogPanel_Paint);
            this.ResumeLayout(false);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        #endregion
    }
}
