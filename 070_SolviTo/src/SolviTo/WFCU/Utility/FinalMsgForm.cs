/*
 * Shows a fixed-size dialog with a message label, a link label that opens a file, and an OK button
 * that closes the form. The caller should call SetMessageText and SetFileLink before showing it,
 * because the link handler passes the stored path straight to Process.Start.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace SolviTo.WFCU.Utility
{
	/// <summary>
	/// Summary description for FinalMsgForm.
	/// </summary>
	public class FinalMsgForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Path given to SetFileLink. It stays null until that method is called.
		/// </summary>
		private string sFileLink;
		private System.Windows.Forms.LinkLabel fileLink;
		private System.Windows.Forms.Label msg;
		private System.Windows.Forms.Button OKButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FinalMsgForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not when called from a
			// finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = 
				new System.Resources.ResourceManager(typeof(FinalMsgForm));
			this.fileLink = new System.Windows.Forms.LinkLabel();
			this.msg = new System.Windows.Forms.Label();
			this.OKButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// fileLink
			// 
			this.fileLink.Location = new System.Drawing.Point(120, 72);
			this.fileLink.Name = "fileLink";
			this.fileLink.Size = new System.Drawing.Size(280, 23);
			this.fileLink.TabIndex = 0;
			this.fileLink.TabStop = true;
			this.fileLink.Text = "Click here to view the detailed results in the log file";
			this.fileLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(fileLink_LinkClicked);

			// 
			// msg
			// 
			this.msg.Location = new System.Drawing.Point(8, 16);
			this.msg.Name = "msg";
			this.msg.Size = new System.Drawing.Size(504, 48);
			this.msg.TabIndex = 2;
			this.msg.Text = "label1";
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(223, 96);
			this.OKButton.Name = "OKButton";
			this.OKButton.TabIndex = 3;
			this.OKButton.Text = "OK";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// FinalMsgForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(520, 126);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.msg);
			this.Controls.Add(this.fileLink);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FinalMsgForm";
			this.Text = "Windows Firewall Configuration Utility";
			this.ResumeLayout(false);

		}
		#endregion

		#region utility methods etc
		/// <summary>
		/// Process.Start opens the path through the shell, so a log file opens in whatever
		/// application is associated with its type.
		/// </summary>
		private void fileLink_LinkClicked(object sender, 
			System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Process.Start( sFileLink );
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		public void SetMessageText(string sMessage)
		{
			msg.Text = sMessage;
		}

		/// <summary>
		/// Only stores the path. The label text is left unchanged and nothing is checked until the
		/// link is clicked.
		/// </summary>
		public void SetFileLink(string sFile)
		{
			sFileLink = sFile;
		}
		#endregion
	} // endclass
} // endnamespace
