using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace ZalveLia.Acf.Core.Shell
{
    /// <summary>
    /// Wpf AcfBannerView within Winform.
    /// </summary>
    /// <remarks>
    /// Normally, the Winform call the Wpf (Never the opposite).
    /// But, for this need, we need the opposite.
    /// Further, we need a "real" window (Without Banner).
    /// </remarks>
    public class AcfBannerHostWindow : UserControl
    {
        /// <summary>
        /// Initialize
        /// </summary>
        public AcfBannerHostWindow()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Clean object.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components may stay null, since InitializeComponent never assigns it.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The host fills the control, so the banner view takes the whole 268 by 55 area and
        /// follows any resize.
        /// </summary>
        private void InitializeComponent()
        {
            this._elementHost = new ElementHost();
            this._banner = new AcfBannerView();
            this.SuspendLayout();
            this._elementHost.Dock = DockStyle.Fill;
            this._elementHost.Location = new Point(0, 0);
            this._elementHost.Margin = new Padding(0);
            this._elementHost.Name = "_elementHost";
            this._elementHost.Size = new Size(268, 55);
            this._elementHost.TabIndex = 0;
            this._elementHost.Text = "_elementHost";
            this._elementHost.Child = this._banner;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._elementHost);
            this.Name = "AcfBannerHostWindow";
            this.Size = new Size(268, 55);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private ElementHost _elementHost;
        AcfBannerView _banner;
    }
}
