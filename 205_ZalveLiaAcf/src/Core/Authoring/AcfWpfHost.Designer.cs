using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Integration;

namespace ZalveLia.Acf.Core.Authoring
{
    public class AcfWpfHost : UserControl
    {
        private IContainer components;
        private ElementHost _host;

        public AcfWpfHost()
        {
            InitializeComponent();
        }

        public System.Windows.UIElement Child
        {
            get
            {
                if (_host == null)
                    return null;
                
                return _host.Child;
            }
            set
            {
                if (_host == null)
                    throw new System.InvalidOperationException();
                
                _host.Child = value;
            }
        }
        
        protected override void Dispose(
          bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._host = new ElementHost();
            SuspendLayout();
            // 
            // _host
            // 
            this._host.Dock = DockStyle.Fill;
            this._host.Location = new Point(0, 0);
            this._host.Name = "_host";
            this._host.Size = new Size(150, 150);
            this._host.TabIndex = 0;
            this._host.Text = "_host";
            this._host.Child = null;
            // 
            // AcfWpfHost
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(this._host);
            Name = "AcfWpfHost";
            ResumeLayout(false);
        }
    }
}
