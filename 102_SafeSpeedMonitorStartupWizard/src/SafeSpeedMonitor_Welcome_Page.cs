/*
 * A wizard welcome page that shows localized text, an image and the product version.
 * InitializeComponent builds five controls and fills most of their text and layout from the
 * class's resources. The constructor that takes the parent form also copies that form's PortNumber
 * into portNumber. When the page loads outside the designer, OnLoad reads the product version of
 * the assembly that defines the wizard's runtime type and shows major.minor.build in revLabel.
 */
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System;

namespace SafeSpeedMonitorStartupWizard
{
	public class SafeSpeedMonitor_Welcome_Page : RADrvWizardControls.WizardPage
	{
		public SafeSpeedMonitor_Welcome_Page()
		{
			InitializeComponent();
		}

		public SafeSpeedMonitor_Welcome_Page(RADrvWizardControls.TreeWizardForm parent)
		{
			InitializeComponent();
			// The cast throws InvalidCastException unless the parent is an RADrvAPIForm. A null
			// parent casts to null and then fails when PortNumber is read.
			this.portNumber = ((RADrvWizardControls.RADrvAPIForm)parent).PortNumber;
		}

		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			// components stays null when the designer added no components, so this guard avoids a
			// null dereference during disposal.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SafeSpeedMonitor_Welcome_Page));
			this.Label1 = new System.Windows.Forms.Label();
			this.descriptionLabel = new System.Windows.Forms.RichTextBox();
			this.Label2 = new System.Windows.Forms.Label();
			this.revLabel = new System.Windows.Forms.Label();
			this.SafeSpeedMonitorpicBox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)this.SafeSpeedMonitorpicBox).BeginInit();
			this.SuspendLayout();
			//
			//Label1
			//
			this.Label1.AccessibleDescription = null;
			this.Label1.AccessibleName = null;
            resources.ApplyResources(this.Label1, "Label1");
			this.Label1.Name = "Label1";
			//
			//descriptionLabel
			//
			this.descriptionLabel.AccessibleDescription = null;
			this.descriptionLabel.AccessibleName = null;
            resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
			this.descriptionLabel.BackColor = System.Drawing.SystemColors.Control;
			this.descriptionLabel.BackgroundImage = null;
			this.descriptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.descriptionLabel.Name = "descriptionLabel";
			this.descriptionLabel.ReadOnly = true;
			//
			//Label2
			//
			this.Label2.AccessibleDescription = null;
			this.Label2.AccessibleName = null;
            resources.ApplyResources(this.Label2, "Label2");
			this.Label2.Font = null;
			this.Label2.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.Label2.Name = "Label2";
			//
			//revLabel
			//
			this.revLabel.AccessibleDescription = null;
			this.revLabel.AccessibleName = null;
            resources.ApplyResources(this.revLabel, "revLabel");
			this.revLabel.Font = null;
			this.revLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.revLabel.Name = "revLabel";
			//
			//SafeSpeedMonitorpicBox
			//
			this.SafeSpeedMonitorpicBox.AccessibleDescription = null;
			this.SafeSpeedMonitorpicBox.AccessibleName = null;
            resources.ApplyResources(this.SafeSpeedMonitorpicBox, "SafeSpeedMonitorpicBox");
			this.SafeSpeedMonitorpicBox.BackgroundImage = null;
			this.SafeSpeedMonitorpicBox.Font = null;
            this.SafeSpeedMonitorpicBox.Image = global::SafeSpeedMonitorStartupWizard.My.Resources.Resources._01A041;
			this.SafeSpeedMonitorpicBox.ImageLocation = null;
			this.SafeSpeedMonitorpicBox.Name = "SafeSpeedMonitorpicBox";
			this.SafeSpeedMonitorpicBox.TabStop = false;
			//
			//SafeSpeedMonitor_Welcome_Page
			//
			this.AccessibleDescription = null;
			this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.revLabel);
			this.Controls.Add(this.descriptionLabel);
			this.Controls.Add(this.SafeSpeedMonitorpicBox);
			this.Controls.Add(this.Label1);
			this.Font = null;
			this.Name = "SafeSpeedMonitor_Welcome_Page";
			((System.ComponentModel.ISupportInitialize)this.SafeSpeedMonitorpicBox).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
        internal virtual System.Windows.Forms.Label Label1
        {
            get
            {
                return _Label1;
            }

            // Synchronized takes a lock on this page instance, so setting a control reference is
            // serialized with other synchronized members of the page.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

		#region Event Handlers

		protected override void OnLoad(System.EventArgs e)
		{
			// In the designer, the version lookup is skipped and only the base load runs, so the
			// page can open at design time without the wizard's assembly.
			if (DesignMode) 
			{
				base.OnLoad(e);
				return;
			}

			System.Reflection.Assembly asmbly;
			System.Version ver;
			asmbly = System.Reflection.Assembly.GetAssembly(Wizard.GetType());
            ver = new System.Version(System.Diagnostics.FileVersionInfo.GetVersionInfo(asmbly.Location).ProductVersion);
			revLabel.Text = ver.Major.ToString() + "." + ver.Minor.ToString() + "." + ver.Build.ToString();

			base.OnLoad(e);
		}
		#endregion
		#region "Class Overrides"
		/// <summary>
		/// The override only delegates to the base class, which sets up the wizard form; removing
		/// that call would skip that setup.
		/// </summary>
		public override void InitializePageParameters()
		{
			//Make sure we call the base to get the Wizard form initialized
			base.InitializePageParameters();
		}
		#endregion
        internal virtual System.Windows.Forms.RichTextBox descriptionLabel
        {
            get
            {
                return _descriptionLabel;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _descriptionLabel = value;
            }
        }
        internal virtual System.Windows.Forms.Label Label2
        {
            get
            {
                return _Label2;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }
        internal virtual System.Windows.Forms.PictureBox SafeSpeedMonitorpicBox
        {
            get
            {
                return _SafeSpeedMonitorpicBox;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _SafeSpeedMonitorpicBox = value;
            }
        }
        internal virtual System.Windows.Forms.Label revLabel
        {
            get
            {
                return _revLabel;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _revLabel = value;
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("Label1")]
        private System.Windows.Forms.Label _Label1;

        [System.Runtime.CompilerServices.AccessedThroughProperty("descriptionLabel")]
        private System.Windows.Forms.RichTextBox _descriptionLabel;

        [System.Runtime.CompilerServices.AccessedThroughProperty("Label2")]
        private System.Windows.Forms.Label _Label2;

        [System.Runtime.CompilerServices.AccessedThroughProperty("SafeSpeedMonitorpicBox")]
        private System.Windows.Forms.PictureBox _SafeSpeedMonitorpicBox;

        [System.Runtime.CompilerServices.AccessedThroughProperty("revLabel")]
        private System.Windows.Forms.Label _revLabel;
	}
} //end of namespace
