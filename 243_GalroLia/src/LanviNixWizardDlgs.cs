/*
 * Holds a dialog return-code enum and an error dialog that shows a caption, a message and a link
 * that opens when clicked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalroLia
{
    /// <summary>
    /// Values count up from IDOK = 1, so IDCANCEL is 2, on through IDNO at 7, and UNDEFINED at 0
    /// stands for no result.
    /// </summary>
    public enum WindowsDlgReturn: int
    {
        UNDEFINED = 0,
        IDOK = 1,
        IDCANCEL,
        IDABORT,
        IDRETRY,
        IDIGNORE,
        IDYES,
        IDNO
    }

	public class SupportedClientVersionErrorDlg : System.Windows.Forms.Form
    {
        private System.Windows.Forms.LinkLabel WebUpdatelinkLbl;
        private System.Windows.Forms.Button btnClose;
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label ErrorMsgLbl;
        private System.Windows.Forms.PictureBox pictureBox1;
        private string _Link;

        /// <summary>
        /// The same Link string is both the visible label text and the target opened on click, so
        /// it is kept in _Link for the click handler.
        /// </summary>
        public SupportedClientVersionErrorDlg(string Caption, string ErrorMsg, string Link)
        {
            InitializeComponent();
            _Link = Link;
            this.Text = Caption;
            ErrorMsgLbl.Text = ErrorMsg;
            WebUpdatelinkLbl.Text = _Link;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
		    if( disposing && (components != null) )
		    {
		        components.Dispose();
		    }
		    base.Dispose(disposing);
		}

        #region Windows Form Designer generated code
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportedClientVersionErrorDlg));
            this.WebUpdatelinkLbl=new System.Windows.Forms.LinkLabel();
            this.btnClose=new System.Windows.Forms.Button();
            this.ErrorMsgLbl=new System.Windows.Forms.Label();
            this.pictureBox1=new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // WebUpdatelinkLbl
            // 
            resources.ApplyResources(this.WebUpdatelinkLbl, "WebUpdatelinkLbl");
            this.WebUpdatelinkLbl.Name = "WebUpdatelinkLbl";
            this.WebUpdatelinkLbl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.WebUpdatelinkLbl_LinkClicked);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ErrorMsgLbl
            // 
            resources.ApplyResources(this.ErrorMsgLbl, "ErrorMsgLbl");
            this.ErrorMsgLbl.Name = "ErrorMsgLbl";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // SupportedClientVersionErrorDlg
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.ErrorMsgLbl);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.WebUpdatelinkLbl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SupportedClientVersionErrorDlg";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void WebUpdatelinkLbl_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Process.Start hands the link string to the shell, so a URL opens in whatever handler
            // the system has for it.
            System.Diagnostics.Process.Start(_Link);
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
