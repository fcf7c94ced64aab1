using System;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Permissions;

namespace HighSpeedTrendWizard
{
    /// <summary>
    /// Progress bar that overdraws its own value as a percentage, split-coloured so the text stays
    /// readable over both the filled and the empty part of the bar.
    /// </summary>
    public class ProgressBarText : ProgressBar
    {
        private System.ComponentModel.IContainer components;

        // Set while the nested repaint triggered from WM_PAINT is running.
        private bool inPaint;

        #region C'Tor
        public ProgressBarText()
        {
            InitializeComponent();

            // Hide the Style property to avoid invalid
            // selection of ProgressBarStyle.Marquee
            base.Style = ProgressBarStyle.Continuous;

            // Make the font bold
            this.Font = new Font(this.Font, FontStyle.Bold);
        }
        #endregion


        #region Public Methods
        /// <summary>
        /// Read-only shadow of Style so designers and callers cannot switch to Marquee, which has
        /// no progress rectangle for the text to follow.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never),
          System.ComponentModel.Browsable(false)]
        new public ProgressBarStyle Style
        {
            get
            {
                return base.Style;
            }
        }
        #endregion


        #region Overloaded methods
        /// <summary>
        /// Handle the WM_PAINT message and paint
        /// the control additionally
        /// </summary>
        /// <param name="m"></param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // 0x000F is WM_PAINT; the text is drawn after the base control has painted, otherwise
            // the native paint would cover it.
            if (m.Msg == 0x000F && !inPaint) // Trap WM_PAINT
            {
                // Refresh forces the native bar to repaint fully before the text goes on top, so
                // older text does not build up across partial repaints.
                inPaint = true;
                try
                {
                    Refresh();
                }
                finally
                {
                    inPaint = false;
                }
                DoPaint();
            }
        }
        #endregion


        #region Private methods
        /// <summary>
        /// Do owner drawn on the control
        /// </summary>
        protected void DoPaint()
        {
            // Calculate the percentage
            float textPercentage = (float)((double)Value / (double)Maximum * 100d);

            /* Since there is no text align support for the ProgressBar,
             * we do this to make it look right.
             */
            string textToPaint = textPercentage.ToString("f1") + "%";


            /* Get the progress rectangle of the ProgressBar,
             * This code will do nothing for marquee,
             * Since ProgressBarRenderer doesn't have progress rectangle 
             * property for marquee style. So we just use text in the middle of the
             * client rectangle to replace it.
             */
            float progressWidth = (this.ClientRectangle.Width - 2) * textPercentage / 100f + 1;

            // Drawing goes straight to the window handle because this runs from WndProc rather
            // than from an OnPaint Graphics.
            using (Graphics g = Graphics.FromHwnd(this.Handle))
            {
                // The string size
                SizeF strSize = g.MeasureString(textToPaint, this.Font);

                // Paint the background area of the text
                Region backRegion = new Region(new RectangleF(
                    this.ClientRectangle.X + 1,
                    this.ClientRectangle.Y,
                    progressWidth,
                    this.ClientRectangle.Height));

                // The text is centred on the whole client area, not on the filled part, so it
                // stays still while the bar grows.
                PointF strPoint = new PointF(
                    this.ClientRectangle.Width / 2 - strSize.Width / 2,
                    this.ClientRectangle.Height / 2 - strSize.Height / 2);
                // Over the filled part the text is drawn in BackColor; over the empty part it uses
                // ForeColor, so each half contrasts with what lies under it.
                g.Clip = backRegion;
                using (Brush b = new SolidBrush(this.BackColor))
                {
                    // Draw string for background
                    g.DrawString(textToPaint,
                        this.Font,
                        b,
                        strPoint);
                }

                // Paint the foreground area
                Region foreRegion = new Region(new RectangleF(
                    progressWidth + 1,
                    this.ClientRectangle.Y,
                    this.ClientRectangle.Width - 1 - progressWidth,
                    this.ClientRectangle.Height));
                g.Clip = foreRegion;
                using (Brush b = new SolidBrush(this.ForeColor))
                {
                    // Draw string for foreground
                    g.DrawString(textToPaint,
                        this.Font,
                        b,
                        strPoint);
                }
            }
        }
        #endregion
        /// <summary>
        /// Disposes the designer container first, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "ProgressBarText";
            this.ResumeLayout(false);
        }
    }
}
