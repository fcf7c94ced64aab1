using ZenmeTro;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using RADrvWizardControls;

namespace SafeSpeedMonitorStartupWizard
{
public partial class SafeSpeedMonitor_Feedback_Discrepancy_Page
{
	#region " Windows Form Designer generated code "

	//Form overrides dispose to clean up the component list.
	protected override void Dispose(bool disposing)
	{
		if (disposing) {
			if ((components != null)) {
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	//Required by the Windows Form Designer
	private System.ComponentModel.IContainer components;

	internal virtual System.Windows.Forms.Label Label3 {
		get { return _Label3; }
		[MethodImpl(MethodImplOptions.Synchronized)]
		set { _Label3 = value; }
	}
	private System.Windows.Forms.Label _Label3;
	//NOTE: The following procedure is required by the Windows Form Designer
	//It can be modified using the Windows Form Designer.  Do not modify it using the code editor.
	[DebuggerStepThrough()]
	private void InitializeComponent()
	{
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SafeSpeedMonitor_Feedback_Discrepancy_Page));
		this.Label1 = new System.Windows.Forms.Label();
		this.PageTabs = new System.Windows.Forms.TabControl();
		this.DisabledTabControl = new System.Windows.Forms.TabPage();
		this.Label2 = new System.Windows.Forms.Label();
		this.EnabledTabControl = new System.Windows.Forms.TabPage();
		this.Label3 = new System.Windows.Forms.Label();
		this.SpeedToleranceParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
		this.SpeedToleranceParameterTextBox = new RADrvWizardControls.ParameterTextBox();
		this.PositionToleranceParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
		this.PositionToleranceParameterTextBox = new RADrvWizardControls.ParameterTextBox();
		this.FeedbackSpeedRatioParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
		this.FeedbackSpeedRatioParameterTextBox = new RADrvWizardControls.ParameterTextBox();
		this.PageTabs.SuspendLayout();
		this.DisabledTabControl.SuspendLayout();
		this.EnabledTabControl.SuspendLayout();
		this.SpeedToleranceParameterDescUnits.SuspendLayout();
		this.PositionToleranceParameterDescUnits.SuspendLayout();
		this.FeedbackSpeedRatioParameterDescUnits.SuspendLayout();
		this.SuspendLayout();
		//
		//Label1
		//
		this.Label1.AccessibleDescription = null;
		this.Label1.AccessibleName = null;
		resources.ApplyResources(this.Label1, "Label1");
		this.Label1.Name = "Label1";
		//
		//PageTabs
		//
		this.PageTabs.AccessibleDescription = null;
		this.PageTabs.AccessibleName = null;
		resources.ApplyResources(this.PageTabs, "PageTabs");
		this.PageTabs.BackgroundImage = null;
        this.PageTabs.Controls.Add(this.DisabledTabControl);
        this.PageTabs.Controls.Add(this.EnabledTabControl);
		this.PageTabs.Font = null;
		this.PageTabs.Name = "PageTabs";
		this.PageTabs.SelectedIndex = 0;
		this.PageTabs.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
		//
		//DisabledTabControl
		//
		this.DisabledTabControl.AccessibleDescription = null;
		this.DisabledTabControl.AccessibleName = null;
		resources.ApplyResources(this.DisabledTabControl, "DisabledTabControl");
		this.DisabledTabControl.BackgroundImage = null;
		this.DisabledTabControl.Controls.Add(this.Label2);
        this.DisabledTabControl.Font = null;
		this.DisabledTabControl.Name = "DisabledTabControl";
		this.DisabledTabControl.UseVisualStyleBackColor = true;
		//
		//Label2
		//
		this.Label2.AccessibleDescription = null;
		this.Label2.AccessibleName = null;
		resources.ApplyResources(this.Label2, "Label2");
		this.Label2.Font = null;
		this.Label2.Name = "Label2";
		//
		//EnabledTabControl
		//
		this.EnabledTabControl.AccessibleDescription = null;
		this.EnabledTabControl.AccessibleName = null;
		resources.ApplyResources(this.EnabledTabControl, "EnabledTabControl");
		this.EnabledTabControl.BackgroundImage = null;
		this.EnabledTabControl.Controls.Add(this.Label3);
        this.EnabledTabControl.Controls.Add(this.SpeedToleranceParameterDescUnits);
        this.EnabledTabControl.Controls.Add(this.PositionToleranceParameterDescUnits);
        this.EnabledTabControl.Controls.Add(this.FeedbackSpeedRatioParameterDescUnits);
		this.EnabledTabControl.Font = null;
		this.EnabledTabControl.Name = "EnabledTabControl";
		this.EnabledTabControl.UseVisualStyleBackColor = true;
		//
		//Label3
		//
		this.Label3.AccessibleDescription = null;
		this.Label3.AccessibleName = null;
		resources.ApplyResources(this.Label3, "Label3");
		this.Label3.Font = null;
		this.Label3.Name = "Label3";
		//
		//SpeedToleranceParameterDescUnits
		//
		this.SpeedToleranceParameterDescUnits.AccessibleDescription = null;
		this.SpeedToleranceParameterDescUnits.AccessibleName = null;
		resources.ApplyResources(this.SpeedToleranceParameterDescUnits, "SpeedToleranceParameterDescUnits");
		this.SpeedToleranceParameterDescUnits.BackgroundImage = null;
        this.SpeedToleranceParameterDescUnits.Controls.Add(this.SpeedToleranceParameterTextBox);
		this.SpeedToleranceParameterDescUnits.Font = null;
		this.SpeedToleranceParameterDescUnits.Name = "SpeedToleranceParameterDescUnits";
		this.SpeedToleranceParameterDescUnits.Units = null;
		//
		//SpeedToleranceParameterTextBox
		//
		this.SpeedToleranceParameterTextBox.AccessibleDescription = null;
		this.SpeedToleranceParameterTextBox.AccessibleName = null;
		resources.ApplyResources(this.SpeedToleranceParameterTextBox, "SpeedToleranceParameterTextBox");
		this.SpeedToleranceParameterTextBox.BackgroundImage = null;
		this.SpeedToleranceParameterTextBox.Font = null;
		this.SpeedToleranceParameterTextBox.KeepFocusWhenInvalid = false;
		this.SpeedToleranceParameterTextBox.Name = "SpeedToleranceParameterTextBox";
		this.SpeedToleranceParameterTextBox.OverrideParameterBounds = false;
        this.SpeedToleranceParameterTextBox.ParameterID = new ParameterID(0, 40, ParameterType.RealParameter);
        this.SpeedToleranceParameterTextBox.ParameterNumber = 40;
        this.SpeedToleranceParameterTextBox.PortNumber = 0;
		this.SpeedToleranceParameterTextBox.UserEngMaxValue = "0";
		this.SpeedToleranceParameterTextBox.UserEngMinValue = "0";
		this.SpeedToleranceParameterTextBox.UserInternalMaxValue = 0;
		this.SpeedToleranceParameterTextBox.UserInternalMinValue = 0;
		//
		//PositionToleranceParameterDescUnits
		//
		this.PositionToleranceParameterDescUnits.AccessibleDescription = null;
		this.PositionToleranceParameterDescUnits.AccessibleName = null;
		resources.ApplyResources(this.PositionToleranceParameterDescUnits, "PositionToleranceParameterDescUnits");
		this.PositionToleranceParameterDescUnits.BackgroundImage = null;
        this.PositionToleranceParameterDescUnits.Controls.Add(this.PositionToleranceParameterTextBox);
		this.PositionToleranceParameterDescUnits.Font = null;
		this.PositionToleranceParameterDescUnits.Name = "PositionToleranceParameterDescUnits";
		this.PositionToleranceParameterDescUnits.Units = null;
		//
		//PositionToleranceParameterTextBox
		//
		this.PositionToleranceParameterTextBox.AccessibleDescription = null;
		this.PositionToleranceParameterTextBox.AccessibleName = null;
		resources.ApplyResources(this.PositionToleranceParameterTextBox, "PositionToleranceParameterTextBox");
		this.PositionToleranceParameterTextBox.BackgroundImage = null;
		this.PositionToleranceParameterTextBox.Font = null;
		this.PositionToleranceParameterTextBox.KeepFocusWhenInvalid = false;
		this.PositionToleranceParameterTextBox.Name = "PositionToleranceParameterTextBox";
		this.PositionToleranceParameterTextBox.OverrideParameterBounds = false;
        this.PositionToleranceParameterTextBox.ParameterID = new ParameterID(0, 41, ParameterType.RealParameter);
        this.PositionToleranceParameterTextBox.ParameterNumber = 41;
        this.PositionToleranceParameterTextBox.PortNumber = 0;
		this.PositionToleranceParameterTextBox.UserEngMaxValue = "0";
		this.PositionToleranceParameterTextBox.UserEngMinValue = "0";
		this.PositionToleranceParameterTextBox.UserInternalMaxValue = 0;
		this.PositionToleranceParameterTextBox.UserInternalMinValue = 0;
		//
		//FeedbackSpeedRatioParameterDescUnits
		//
		this.FeedbackSpeedRatioParameterDescUnits.AccessibleDescription = null;
		this.FeedbackSpeedRatioParameterDescUnits.AccessibleName = null;
		resources.ApplyResources(this.FeedbackSpeedRatioParameterDescUnits, "FeedbackSpeedRatioParameterDescUnits");
		this.FeedbackSpeedRatioParameterDescUnits.BackgroundImage = null;
        this.FeedbackSpeedRatioParameterDescUnits.Controls.Add(this.FeedbackSpeedRatioParameterTextBox);
		this.FeedbackSpeedRatioParameterDescUnits.Font = null;
		this.FeedbackSpeedRatioParameterDescUnits.Name = "FeedbackSpeedRatioParameterDescUnits";
		this.FeedbackSpeedRatioParameterDescUnits.Units = null;
		//
		//FeedbackSpeedRatioParameterTextBox
		//
		this.FeedbackSpeedRatioParameterTextBox.AccessibleDescription = null;
		this.FeedbackSpeedRatioParameterTextBox.AccessibleName = null;
		resources.ApplyResources(this.FeedbackSpeedRatioParameterTextBox, "FeedbackSpeedRatioParameterTextBox");
		this.FeedbackSpeedRatioParameterTextBox.BackgroundImage = null;
		this.FeedbackSpeedRatioParameterTextBox.Font = null;
		this.FeedbackSpeedRatioParameterTextBox.KeepFocusWhenInvalid = false;
		this.FeedbackSpeedRatioParameterTextBox.Name = "FeedbackSpeedRatioParameterTextBox";
		this.FeedbackSpeedRatioParameterTextBox.OverrideParameterBounds = false;
        this.FeedbackSpeedRatioParameterTextBox.ParameterID = new ParameterID(0, 39, ParameterType.RealParameter);
        this.FeedbackSpeedRatioParameterTextBox.ParameterNumber = 39;
        this.FeedbackSpeedRatioParameterTextBox.PortNumber = 0;
		this.FeedbackSpeedRatioParameterTextBox.UserEngMaxValue = "0";
		this.FeedbackSpeedRatioParameterTextBox.UserEngMinValue = "0";
		this.FeedbackSpeedRatioParameterTextBox.UserInternalMaxValue = 0;
		this.FeedbackSpeedRatioParameterTextBox.UserInternalMinValue = 0;
		//
		//SafeSpeedMonitor_Feedback_Discrepancy_Page
		//
		this.AccessibleDescription = null;
		this.AccessibleName = null;
		resources.ApplyResources(this, "$this");
		this.BackgroundImage = null;
        this.Controls.Add(this.PageTabs);
        this.Controls.Add(this.Label1);
		this.Font = null;
		this.Name = "SafeSpeedMonitor_Feedback_Discrepancy_Page";
		this.PageTabs.ResumeLayout(false);
		this.DisabledTabControl.ResumeLayout(false);
		this.DisabledTabControl.PerformLayout();
		this.EnabledTabControl.ResumeLayout(false);
		this.SpeedToleranceParameterDescUnits.ResumeLayout(false);
		this.SpeedToleranceParameterDescUnits.PerformLayout();
		this.PositionToleranceParameterDescUnits.ResumeLayout(false);
		this.PositionToleranceParameterDescUnits.PerformLayout();
		this.FeedbackSpeedRatioParameterDescUnits.ResumeLayout(false);
		this.FeedbackSpeedRatioParameterDescUnits.PerformLayout();
		this.ResumeLayout(false);

	}

	internal virtual System.Windows.Forms.TabControl PageTabs {
		get { return _PageTabs; }
		[MethodImpl(MethodImplOptions.Synchronized)]
		set { _PageTabs = value; }
	}
	private System.Windows.Forms.TabControl _PageTabs;
	internal virtual System.Windows.Forms.TabPage DisabledTabControl {
		get { return _DisabledTabControl; }
		[MethodImpl(MethodImplOptions.Synchronized)]
		set { _DisabledTabControl = value; }
	}
	private System.Windows.Forms.TabPage _DisabledTabControl;
	internal virtual System.Windows.Forms.Label Label2 {
		get { return _Label2; }
		[MethodImpl(MethodImplOptions.Synchronized)]
		set { _Label2 = value; }
	}
	private System.Windows.Forms.Label _Label2;
	internal virtual System.Windows.Forms.TabPage EnabledTabControl {
		get { return _EnabledTabControl; }
		[MethodImpl(MethodImplOptions.Synchronized)]
		set { _EnabledTabControl = value; }
	}
	private System.Windows.Forms.TabPage _EnabledTabControl;
	internal virtual RADrvWizardControls.ParameterDescUnits FeedbackSpeedRatioParameterDescUnits {
		get { return _FeedbackSpeedRatioParameterDescUnits; }
		[MethodImpl(MethodImplOptions.Synchronized)]
		set { _FeedbackSpeedRatioParameterDescUnits = value; }
	}
	private RADrvWizardControls.ParameterDescUnits _FeedbackSpeedRatioParameterDescUnits;
	internal virtual RADrvWizardControls.ParameterTextBox FeedbackSpeedRatioParameterTextBox {
		get { return _FeedbackSpeedRatioParameterTextBox; }
		[MethodImpl(MethodImplOptions.Synchronized)]
		set { _FeedbackSpeedRatioParameterTextBox = value; }
	}
	private RADrvWizardControls.ParameterTextBox _FeedbackSpeedRatioParameterTextBox;
	internal virtual RADrvWizardControls.ParameterDescUnits SpeedToleranceParameterDescUnits {
		get { return _SpeedToleranceParameterDescUnits; }
		[MethodImpl(MethodImplOptions.Synchronized)]
		set { _SpeedToleranceParameterDescUnits = value; }
	}
	private RADrvWizardControls.ParameterDescUnits _SpeedToleranceParameterDescUnits;
	internal virtual RADrvWizardControls.ParameterTextBox SpeedToleranceParameterTextBox {
		get { return _SpeedToleranceParameterTextBox; }
		[MethodImpl(MethodImplOptions.Synchronized)]
		set { _SpeedToleranceParameterTextBox = value; }
	}
	private RADrvWizardControls.ParameterTextBox _SpeedToleranceParameterTextBox;
	internal virtual RADrvWizardControls.ParameterDescUnits PositionToleranceParameterDescUnits {
		get { return _PositionToleranceParameterDescUnits; }
		[MethodImpl(MethodImplOptions.Synchronized)]
		set { _PositionToleranceParameterDescUnits = value; }
	}
	private RADrvWizardControls.ParameterDescUnits _PositionToleranceParameterDescUnits;
	internal virtual RADrvWizardControls.ParameterTextBox PositionToleranceParameterTextBox {
		get { return _PositionToleranceParameterTextBox; }
		[MethodImpl(MethodImplOptions.Synchronized)]
		set { _PositionToleranceParameterTextBox = value; }
	}
	private RADrvWizardControls.ParameterTextBox _PositionToleranceParameterTextBox;
	internal virtual System.Windows.Forms.Label Label1 {
		get { return _Label1; }
		[MethodImpl(MethodImplOptions.Synchronized)]
		set { _Label1 = value; }
	}
	private System.Windows.Forms.Label _Label1;
	#endregion

}
}
