namespace JALROTIX.CommonLibrary.Designtime
{
	partial class TagListControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.filtertextBox = new System.Windows.Forms.TextBox();
			this.taglistBox = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// filtertextBox
			// 
			this.filtertextBox.Location = new System.Drawing.Point(0, 1);
			this.filtertextBox.Name = "filtertextBox";
			this.filtertextBox.Size = new System.Drawing.Size(200, 20);
			this.filtertextBox.TabIndex = 2;
			// 
			// taglistBox
			// 
			this.taglistBox.FormattingEnabled = true;
			this.taglistBox.Location = new System.Drawing.Point(0, 20);
			this.taglistBox.Name = "taglistBox";
			this.taglistBox.Size = new System.Drawing.Size(200, 121);
			this.taglistBox.TabIndex = 3;
			// 
			// TagListControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(180, 140);
			this.ControlBox = false;
			this.Controls.Add(this.taglistBox);
			this.Controls.Add(this.filtertextBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TagListControl";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.TextBox filtertextBox;
		private System.Windows.Forms.ListBox taglistBox;
	}
}
