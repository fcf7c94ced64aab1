/*
 * Builds a wizard page with a header label and one combo box bound to parameter 31 on port 0. The
 * combo box sits inside a description-and-units container. Page events pass straight to the base
 * class, and the help text comes from a resource string.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;

namespace PF755HPC_StartupWizard
{
	public class PF755HPC_PreferencesPage : WizardPageHPC
	{
		private IContainer components;

		private Label LabelHeader;

		private ParameterComboBox LanguageComboBox;

		private ParameterDescUnits LanguageDescUnits;

		public PF755HPC_PreferencesPage()
		{
			InitializeComponent();
		}

		public PF755HPC_PreferencesPage(TreeWizardFormHPC t)
			: base(t)
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		public override void OnPageShow()
		{
			base.OnPageShow();
		}

		public override void OnPageUnshow()
		{
			base.OnPageUnshow();
		}

		public override string HelpInfo()
		{
			return Properties.Resources.PreferencesRTF;
		}
		/// <summary>
		/// Disposes the designer component container first, then lets the base class dispose the
		/// page.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755HPC_PreferencesPage));
			this.LabelHeader = new System.Windows.Forms.Label();
			this.LanguageComboBox = new RADrvWizardControls.ParameterComboBox();
			this.LanguageDescUnits = new RADrvWizardControls.ParameterDescUnits();
			this.LanguageDescUnits.SuspendLayout();
			this.SuspendLayout();
			// 
			// LabelHeader
			// 
			resources.ApplyResources(this.LabelHeader, "LabelHeader");
			this.LabelHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
			this.LabelHeader.Name = "LabelHeader";
			// 
			// LanguageComboBox
			// 
			this.LanguageComboBox.AllowReserved = false;
			this.LanguageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.LanguageComboBox, "LanguageComboBox");
			this.LanguageComboBox.FormattingEnabled = true;
			this.LanguageComboBox.HideReserved = true;
			this.LanguageComboBox.KeepFocusWhenInvalid = false;
			this.LanguageComboBox.Name = "LanguageComboBox";
			this.LanguageComboBox.ParameterID = new ParameterID(0, 31, ParameterType.RealParameter);
			this.LanguageComboBox.ParameterNumber = 31;
			this.LanguageComboBox.PortNumber = 0;
			this.LanguageComboBox.SelectedEnum = -1;
			// 
			// LanguageDescUnits
			// 
			this.LanguageDescUnits.Controls.Add(this.LanguageComboBox);
			resources.ApplyResources(this.LanguageDescUnits, "LanguageDescUnits");
			this.LanguageDescUnits.Name = "LanguageDescUnits";
			this.LanguageDescUnits.ParameterID = new ParameterID(0, 31, ParameterType.RealParameter);
			this.LanguageDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// PF755HPC_PreferencesPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.LanguageDescUnits);
			this.Controls.Add(this.LabelHeader);
			this.Name = "PF755HPC_PreferencesPage";
			this.LanguageDescUnits.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
