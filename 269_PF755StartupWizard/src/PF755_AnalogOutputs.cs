/*
 * Edits and previews the settings of one analog output on a wizard page: which parameter drives
 * it, a setpoint, the value high/low and range high/low scaling pairs, and a live read-back of the
 * output. The constructor derives every parameter ID from the select parameter by fixed offsets
 * and binds the type and absolute controls to one bit each. A type change, a select-link change or
 * an edit in any scaling box goes through SetupNewGraph, which stores slope and intercept in m and
 * b for CustomGraph to read back through LineEquation. OnPageShow starts the indirect link and
 * polling, and OnPageUnshow stops them, so the two must stay paired.
 */
using ZenmeTro;
using RADrvWizardControls;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using PF755_StartupWizard.PF755_AnalogOutputsResources;
using PF755_StartupWizard.PF755_StartupWizardResources;

namespace PF755_StartupWizard
{
  /// <summary>
  /// One instance serves one analog output; the layout comes from InitializeComponent and the
  /// parameter bindings from the wizard constructor.
  /// </summary>
  public class PF755_AnalogOutputs : RADrvWizardControls.WizardPage
  {
    #region Form Protected Variables

    protected RADrvWizardControls.TreeWizardForm myparent;
    /// <summary>
    /// Set by SetupPIDs to the ID at offset seven from the select parameter; used both to register
    /// for polling and to recognise that parameter in incoming updates.
    /// </summary>
    protected ZenmeTro.ParameterID PID_ActualVal;
    /// <summary>
    /// Created lazily by StartActualValUpdate and disposed and nulled by StopActualValUpdate, so a
    /// non-null value means the update handler is subscribed.
    /// </summary>
    protected ZenmeTro.IRAAcquisitionUpdate      m_AcqUpdate;
    /// <summary>
    /// Polling interval used when ParametersUpdate restarts updates; the first start in
    /// StartActualValUpdate uses 501 instead.
    /// </summary>
    private const int m_UpdateMS = 1002;
    /// <summary>
    /// These three counters only feed the trace lines in LostCommEvent; the since-last-good count
    /// is reset by a matched update or by a regained link.
    /// </summary>
    protected int m_commLossTotal = 0;
    protected int m_commLossSinceLastGood = 0;
    protected int m_totalUpdates = 0;

    #endregion Form Protected Variables

    #region Form Controls

    private System.ComponentModel.IContainer components = null;
    protected System.Windows.Forms.Label AnalogOutxLabel;
    private RADrvWizardControls.ParameterDescUnits SelectDescUnits;
    private RADrvWizardControls.PopupParameterHolder SelectParamHolder;
    private RADrvWizardControls.ParameterDescUnits ActualDescUnits;
    private RADrvWizardControls.ParameterTextBox ActualValueTB;
    private RADrvWizardControls.CustomGraph RefOutputGraph;
    private RADrvWizardControls.ParameterDescUnits RangeLowDescUnits;
    private RADrvWizardControls.ParameterTextBox RangeLowTB;
    private RADrvWizardControls.ParameterDescUnits RangeHiDescUnits;
    private RADrvWizardControls.ParameterTextBox RangeHiTB;
    private RADrvWizardControls.ParameterDescUnits ValueLowDescUnits;
    private RADrvWizardControls.ParameterTextBox ValueLowTB;
    private RADrvWizardControls.ParameterDescUnits ValueHiDescUnits;
    private RADrvWizardControls.ParameterTextBox ValueHiTB;
    private System.Windows.Forms.Label TypeLabel;
    private RADrvWizardControls.ParameterCheckBox AbsoluteCheck;
    private RADrvWizardControls.ParameterDescUnits AbsoluteDescUnits;
    private RADrvWizardControls.ParameterIndirectControl SelectParamIndir;
    private RADrvWizardControls.ParameterIndirectLinkTextBox ValueParamIndirLink;
    private System.Windows.Forms.Label ValueLabel;
    private RADrvWizardControls.ParameterDescUnits SetpointDescUnits;
    private RADrvWizardControls.ParameterTextBox SetpointTB;
    protected System.Windows.Forms.Label ScalingLabel;
    protected System.Windows.Forms.GroupBox groupBox1;
    private RADrvWizardControls.ParameterRadioButton TypeRadio;

    #endregion Form Controls

    #region Form Private Variables

    /// <summary>
    /// Only UpdateAllAtRate is ever assigned, so the restart branch in m_AcqUpdate_ParametersUpdate
    /// runs on every update.
    /// </summary>
    private ZenmeTro.UpdatePriority m_UpdatePriority = ZenmeTro.UpdatePriority.UpdateAllAtRate;  //Performance - add for auto update speed
    private bool m_bActualValUpdateStarted = false;
    /// <summary>
    /// Filled by OnLoad and read by StartActualValUpdate, which runs later from OnPageShow.
    /// </summary>
    private bool m_bIsOnline = false;
    /// <summary>
    /// Slope and intercept of the scaling line; they stay NaN until SetupNewGraph draws a sloped
    /// line and are left unchanged when it draws a vertical one.
    /// </summary>
    private double m = double.NaN;
    private double b = double.NaN;

    #endregion Form Private Variables

    #region Class Constructors, Dispose, Load

    /// <summary>
    /// Leaves every parameter ID at the values set in InitializeComponent.
    /// </summary>
    public PF755_AnalogOutputs()
    {
      InitializeComponent();
    }

    /// <summary>
    /// TypePID supplies the port shown in the tree text, SelPID is the base for all other IDs, and
    /// outNum picks the bit within the shared type and absolute parameters.
    /// </summary>
    public PF755_AnalogOutputs(RADrvWizardControls.TreeWizardForm mywizard,
                                          ZenmeTro.ParameterID TypePID,    // structure is based on address of first parameter
                                          ZenmeTro.ParameterID AbsPID,     // same as type
                                          ZenmeTro.ParameterID SelPID,     // First parameter, Select
                                          int outNum)   // output number (use this to determine range max)
      : base()
    {
      InitializeComponent();

      if (!DesignMode)
      {
        this.myparent = mywizard;
        TreeItemText = PF755_AnalogOutputs_Page2.AnalogOutputPort + " " + TypePID.Port.ToString();
        AnalogOutxLabel.Text = PF755_AnalogOutputs_Page2.AnalogOut + " " + outNum.ToString();

        SetupPIDs(SelPID);

        TypeRadio.ParameterID = TypePID;
        // Several outputs share one type parameter; with outNum 2, for example, this radio reads
        // and writes bit 2 of it.
        TypeRadio.BitNumber = outNum;

        AbsoluteCheck.ParameterID = AbsPID;
        AbsoluteCheck.BitNumber = outNum;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    protected override void OnLoad(System.EventArgs e)
    {
      // The type handler is run once here so units, limits and the graph are set before the page
      // is first shown.
      base.OnLoad(e);
      if (DesignMode)
      {
        return;
      }

      SetToolTips();

      // update the graph
      TypeRadio_BitStateChanged(this, new EventArgs());

      DeviceAccessObj.IsDeviceOnline(out m_bIsOnline);
    }

    private void SetToolTips()
    {
      // Copies the radio's tooltip so hovering the label shows the same text.
      Wizard.WizardToolTip.SetToolTip(TypeLabel, Wizard.WizardToolTip.GetToolTip(TypeRadio));
    }

    /// <summary>
    /// Stops both the link text box and polling; StopActualValUpdate disposes the acquisition
    /// object, so the next OnPageShow builds a new one.
    /// </summary>
    public override void OnPageUnshow()
    {
      base.OnPageUnshow();

      ValueParamIndirLink.StopUpdate();
      StopActualValUpdate();

      ActualValueTB.Enabled = false;
    }

    /// <summary>
    /// Controls are enabled before base.OnPageShow runs, and the graph is redrawn from current
    /// cached values before polling starts.
    /// </summary>
    public override void OnPageShow()
    {
      ActualValueTB.Enabled = true;
      this.ActualDescUnits.Enabled = true;
      
      base.OnPageShow();

      SetupNewGraph();

      ValueParamIndirLink.StartUpdate();
      StartActualValUpdate();
    }

    #endregion Class Constructors, Dispose, Load

    #region Component Designer generated code

    /// <summary>
    /// The parameter IDs assigned here are overwritten by SetupPIDs when the wizard constructor
    /// runs; the four scaling boxes share one TextChanged handler, and the select control and type
    /// radio are hooked to their own change handlers.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_AnalogOutputs));
      this.AnalogOutxLabel = new System.Windows.Forms.Label();
      this.SelectDescUnits = new RADrvWizardControls.ParameterDescUnits();
      this.SelectParamHolder = new RADrvWizardControls.PopupParameterHolder();
      this.SelectParamIndir = new RADrvWizardControls.ParameterIndirectControl();
      this.ActualDescUnits = new RADrvWizardControls.ParameterDescUnits();
      this.ActualValueTB = new RADrvWizardControls.ParameterTextBox();
      this.RefOutputGraph = new RADrvWizardControls.CustomGraph();
      this.RangeLowDescUnits = new RADrvWizardControls.ParameterDescUnits();
      this.RangeLowTB = new RADrvWizardControls.ParameterTextBox();
      this.RangeHiDescUnits = new RADrvWizardControls.ParameterDescUnits();
      this.RangeHiTB = new RADrvWizardControls.ParameterTextBox();
      this.ValueLowDescUnits = new RADrvWizardControls.ParameterDescUnits();
      this.ValueLowTB = new RADrvWizardControls.ParameterTextBox();
      this.ValueHiDescUnits = new RADrvWizardControls.ParameterDescUnits();
      this.ValueHiTB = new RADrvWizardControls.ParameterTextBox();
      this.TypeLabel = new System.Windows.Forms.Label();
      this.AbsoluteCheck = new RADrvWizardControls.ParameterCheckBox();
      this.AbsoluteDescUnits = new RADrvWizardControls.ParameterDescUnits();
      this.ValueParamIndirLink = new RADrvWizardControls.ParameterIndirectLinkTextBox();
      this.ValueLabel = new System.Windows.Forms.Label();
      this.SetpointDescUnits = new RADrvWizardControls.ParameterDescUnits();
      this.SetpointTB = new RADrvWizardControls.ParameterTextBox();
      this.ScalingLabel = new System.Windows.Forms.Label();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.TypeRadio = new RADrvWizardControls.ParameterRadioButton();
      this.SelectDescUnits.SuspendLayout();
      this.ActualDescUnits.SuspendLayout();
      this.RangeLowDescUnits.SuspendLayout();
      this.RangeHiDescUnits.SuspendLayout();
      this.ValueLowDescUnits.SuspendLayout();
      this.ValueHiDescUnits.SuspendLayout();
      this.AbsoluteDescUnits.SuspendLayout();
      this.SetpointDescUnits.SuspendLayout();
      this.SuspendLayout();
      // 
      // AnalogOutxLabel
      // 
      resources.ApplyResources(this.AnalogOutxLabel, "AnalogOutxLabel");
      this.AnalogOutxLabel.ForeColor = System.Drawing.SystemColors.ControlText;
      this.AnalogOutxLabel.Name = "AnalogOutxLabel";
      this.AnalogOutxLabel.Width = 200;
      // 
      // SelectDescUnits
      // 
      this.SelectDescUnits.Controls.Add(this.SelectParamHolder);
      resources.ApplyResources(this.SelectDescUnits, "SelectDescUnits");
      this.SelectDescUnits.Name = "SelectDescUnits";
      // 
      // SelectParamHolder
      // 
      this.SelectParamHolder.CollapsibleControl = this.SelectParamIndir;
      resources.ApplyResources(this.SelectParamHolder, "SelectParamHolder");
      this.SelectParamHolder.Name = "SelectParamHolder";
      // 
      // SelectParamIndir
      // 
      this.SelectParamIndir.HideReserved = true;
      this.SelectParamIndir.KeepFocusWhenInvalid = false;
      resources.ApplyResources(this.SelectParamIndir, "SelectParamIndir");
      this.SelectParamIndir.Name = "SelectParamIndir";
      this.SelectParamIndir.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
      this.SelectParamIndir.ParameterLinkChangeEvent += new RADrvWizardControls.ParameterLinkEventHandler(this.SelectParamIndir_ParameterLinkChangeEvent);
      // 
      // ActualDescUnits
      // 
      this.ActualDescUnits.Controls.Add(this.ActualValueTB);
      resources.ApplyResources(this.ActualDescUnits, "ActualDescUnits");
      this.ActualDescUnits.Name = "ActualDescUnits";
      this.ActualDescUnits.Tag = "";
      // 
      // ActualValueTB
      // 
      this.ActualValueTB.KeepFocusWhenInvalid = false;
      resources.ApplyResources(this.ActualValueTB, "ActualValueTB");
      this.ActualValueTB.Name = "ActualValueTB";
      this.ActualValueTB.OverrideParameterBounds = false;
      this.ActualValueTB.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
      this.ActualValueTB.PortNumber = 0;
      this.ActualValueTB.ReadOnly = true;
      this.ActualValueTB.TabStop = false;
      this.ActualValueTB.UserEngMaxValue = "0";
      this.ActualValueTB.UserEngMinValue = "0";
      this.ActualValueTB.UserInternalMaxValue = 0;
      this.ActualValueTB.UserInternalMinValue = 0;
      // 
      // RefOutputGraph
      // 
      this.RefOutputGraph.BackColor = System.Drawing.SystemColors.Control;
      resources.ApplyResources(this.RefOutputGraph, "RefOutputGraph");
      this.RefOutputGraph.Name = "RefOutputGraph";
      this.RefOutputGraph.ShowAxisNumbers = true;
      this.RefOutputGraph.ShowGraph = true;
      this.RefOutputGraph.TabStop = false;
      this.RefOutputGraph.XAxisColor = System.Drawing.Color.Black;
      this.RefOutputGraph.XAxisRangeToZero = -10D;
      this.RefOutputGraph.XAxisRangeZeroTo = 10D;
      this.RefOutputGraph.YAxisColor = System.Drawing.Color.Black;
      this.RefOutputGraph.YAxisRangeToZero = -1D;
      this.RefOutputGraph.YAxisRangeZeroTo = 1D;
      // 
      // RangeLowDescUnits
      // 
      this.RangeLowDescUnits.Controls.Add(this.RangeLowTB);
      resources.ApplyResources(this.RangeLowDescUnits, "RangeLowDescUnits");
      this.RangeLowDescUnits.Name = "RangeLowDescUnits";
      this.RangeLowDescUnits.Tag = "";
      // 
      // RangeLowTB
      // 
      this.RangeLowTB.KeepFocusWhenInvalid = false;
      resources.ApplyResources(this.RangeLowTB, "RangeLowTB");
      this.RangeLowTB.Name = "RangeLowTB";
      this.RangeLowTB.OverrideParameterBounds = false;
      this.RangeLowTB.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
      this.RangeLowTB.PortNumber = 0;
      this.RangeLowTB.UserEngMaxValue = "0";
      this.RangeLowTB.UserEngMinValue = "0";
      this.RangeLowTB.UserInternalMaxValue = 0;
      this.RangeLowTB.UserInternalMinValue = 0;
      this.RangeLowTB.TextChanged += new System.EventHandler(this.GraphParamChange_TextChanged);
      // 
      // RangeHiDescUnits
      // 
      this.RangeHiDescUnits.Controls.Add(this.RangeHiTB);
      resources.ApplyResources(this.RangeHiDescUnits, "RangeHiDescUnits");
      this.RangeHiDescUnits.Name = "RangeHiDescUnits";
      this.RangeHiDescUnits.Tag = "";
      // 
      // RangeHiTB
      // 
      this.RangeHiTB.KeepFocusWhenInvalid = false;
      resources.ApplyResources(this.RangeHiTB, "RangeHiTB");
      this.RangeHiTB.Name = "RangeHiTB";
      this.RangeHiTB.OverrideParameterBounds = false;
      this.RangeHiTB.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
      this.RangeHiTB.PortNumber = 0;
      this.RangeHiTB.UserEngMaxValue = "0";
      this.RangeHiTB.UserEngMinValue = "0";
      this.RangeHiTB.UserInternalMaxValue = 0;
      this.RangeHiTB.UserInternalMinValue = 0;
      this.RangeHiTB.TextChanged += new System.EventHandler(this.GraphParamChange_TextChanged);
      // 
      // ValueLowDescUnits
      // 
      this.ValueLowDescUnits.Controls.Add(this.ValueLowTB);
      resources.ApplyResources(this.ValueLowDescUnits, "ValueLowDescUnits");
      this.ValueLowDescUnits.Name = "ValueLowDescUnits";
      this.ValueLowDescUnits.Tag = "";
      // 
      // ValueLowTB
      // 
      this.ValueLowTB.KeepFocusWhenInvalid = false;
      resources.ApplyResources(this.ValueLowTB, "ValueLowTB");
      this.ValueLowTB.Name = "ValueLowTB";
      this.ValueLowTB.OverrideParameterBounds = false;
      this.ValueLowTB.ParameterID = new ZenmeTro.ParameterID(0, 548, ZenmeTro.ParameterType.RealParameter);
      this.ValueLowTB.ParameterNumber = 548;
      this.ValueLowTB.PortNumber = 0;
      this.ValueLowTB.UserEngMaxValue = "0";
      this.ValueLowTB.UserEngMinValue = "0";
      this.ValueLowTB.UserInternalMaxValue = 0;
      this.ValueLowTB.UserInternalMinValue = 0;
      this.ValueLowTB.TextChanged += new System.EventHandler(this.GraphParamChange_TextChanged);
      // 
      // ValueHiDescUnits
      // 
      this.ValueHiDescUnits.Controls.Add(this.ValueHiTB);
      resources.ApplyResources(this.ValueHiDescUnits, "ValueHiDescUnits");
      this.ValueHiDescUnits.Name = "ValueHiDescUnits";
      this.ValueHiDescUnits.Tag = "";
      // 
      // ValueHiTB
      // 
      this.ValueHiTB.KeepFocusWhenInvalid = false;
      resources.ApplyResources(this.ValueHiTB, "ValueHiTB");
      this.ValueHiTB.Name = "ValueHiTB";
      this.ValueHiTB.OverrideParameterBounds = false;
      this.ValueHiTB.ParameterID = new ZenmeTro.ParameterID(0, 547, ZenmeTro.ParameterType.RealParameter);
      this.ValueHiTB.ParameterNumber = 547;
      this.ValueHiTB.PortNumber = 0;
      this.ValueHiTB.UserEngMaxValue = "0";
      this.ValueHiTB.UserEngMinValue = "0";
      this.ValueHiTB.UserInternalMaxValue = 0;
      this.ValueHiTB.UserInternalMinValue = 0;
      this.ValueHiTB.TextChanged += new System.EventHandler(this.GraphParamChange_TextChanged);
      // 
      // TypeLabel
      // 
      resources.ApplyResources(this.TypeLabel, "TypeLabel");
      this.TypeLabel.Name = "TypeLabel";
      // 
      // AbsoluteCheck
      // 
      resources.ApplyResources(this.AbsoluteCheck, "AbsoluteCheck");
      this.AbsoluteCheck.KeepFocusWhenInvalid = false;
      this.AbsoluteCheck.Name = "AbsoluteCheck";
      this.AbsoluteCheck.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
      this.AbsoluteCheck.UseVisualStyleBackColor = true;
      // 
      // AbsoluteDescUnits
      // 
      this.AbsoluteDescUnits.Controls.Add(this.AbsoluteCheck);
      resources.ApplyResources(this.AbsoluteDescUnits, "AbsoluteDescUnits");
      this.AbsoluteDescUnits.Name = "AbsoluteDescUnits";
      // 
      // ValueParamIndirLink
      // 
      this.ValueParamIndirLink.IndirectControl = this.SelectParamIndir;
      this.ValueParamIndirLink.KeepFocusWhenInvalid = false;
      resources.ApplyResources(this.ValueParamIndirLink, "ValueParamIndirLink");
      this.ValueParamIndirLink.Name = "ValueParamIndirLink";
      this.ValueParamIndirLink.ReadOnly = true;
      // 
      // ValueLabel
      // 
      resources.ApplyResources(this.ValueLabel, "ValueLabel");
      this.ValueLabel.Name = "ValueLabel";
      // 
      // SetpointDescUnits
      // 
      this.SetpointDescUnits.Controls.Add(this.SetpointTB);
      resources.ApplyResources(this.SetpointDescUnits, "SetpointDescUnits");
      this.SetpointDescUnits.Name = "SetpointDescUnits";
      // 
      // SetpointTB
      // 
      this.SetpointTB.KeepFocusWhenInvalid = false;
      resources.ApplyResources(this.SetpointTB, "SetpointTB");
      this.SetpointTB.Name = "SetpointTB";
      this.SetpointTB.OverrideParameterBounds = false;
      this.SetpointTB.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
      this.SetpointTB.PortNumber = 0;
      this.SetpointTB.UserEngMaxValue = "0";
      this.SetpointTB.UserEngMinValue = "0";
      this.SetpointTB.UserInternalMaxValue = 0;
      this.SetpointTB.UserInternalMinValue = 0;
      // 
      // ScalingLabel
      // 
      this.ScalingLabel.ForeColor = System.Drawing.SystemColors.ControlText;
      resources.ApplyResources(this.ScalingLabel, "ScalingLabel");
      this.ScalingLabel.Name = "ScalingLabel";
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // TypeRadio
      // 
      resources.ApplyResources(this.TypeRadio, "TypeRadio");
      this.TypeRadio.KeepFocusWhenInvalid = false;
      this.TypeRadio.Name = "TypeRadio";
      this.TypeRadio.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
      this.TypeRadio.BitStateChanged += new System.EventHandler(this.TypeRadio_BitStateChanged);
      // 
      // PF755_AnalogOutputs
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.ScalingLabel);
      this.Controls.Add(this.TypeRadio);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.SetpointDescUnits);
      this.Controls.Add(this.ValueLabel);
      this.Controls.Add(this.ValueParamIndirLink);
      this.Controls.Add(this.AbsoluteDescUnits);
      this.Controls.Add(this.TypeLabel);
      this.Controls.Add(this.ActualDescUnits);
      this.Controls.Add(this.RefOutputGraph);
      this.Controls.Add(this.RangeLowDescUnits);
      this.Controls.Add(this.RangeHiDescUnits);
      this.Controls.Add(this.ValueLowDescUnits);
      this.Controls.Add(this.ValueHiDescUnits);
      this.Controls.Add(this.AnalogOutxLabel);
      this.Controls.Add(this.SelectDescUnits);
      this.Name = "PF755_AnalogOutputs";
      this.SelectDescUnits.ResumeLayout(false);
      this.ActualDescUnits.ResumeLayout(false);
      this.ActualDescUnits.PerformLayout();
      this.RangeLowDescUnits.ResumeLayout(false);
      this.RangeLowDescUnits.PerformLayout();
      this.RangeHiDescUnits.ResumeLayout(false);
      this.RangeHiDescUnits.PerformLayout();
      this.ValueLowDescUnits.ResumeLayout(false);
      this.ValueLowDescUnits.PerformLayout();
      this.ValueHiDescUnits.ResumeLayout(false);
      this.ValueHiDescUnits.PerformLayout();
      this.AbsoluteDescUnits.ResumeLayout(false);
      this.AbsoluteDescUnits.PerformLayout();
      this.SetpointDescUnits.ResumeLayout(false);
      this.SetpointDescUnits.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion Component Designer generated code

    #region ParameterID Setup

    /// <summary>
    /// Offsets from the select parameter number N: setpoint N+1, value high N+3, value low N+4,
    /// range high N+5, range low N+6, actual N+7; with N = 100 the actual value is parameter 107,
    /// and N+2 is not used here. Port and type are copied from pid.
    /// </summary>
    public void SetupPIDs(ZenmeTro.ParameterID pid)
    {
      SelectParamIndir.ParameterID = new ParameterID(pid.Port, pid.Number, pid.Type);
      SelectDescUnits.ParameterID = SelectParamIndir.ParameterID;

      SetpointTB.ParameterID = new ParameterID(pid.Port, pid.Number + 1, pid.Type);

      ValueHiTB.ParameterID = new ParameterID(pid.Port, pid.Number + 3, pid.Type);
      ValueLowTB.ParameterID = new ParameterID(pid.Port, pid.Number + 4, pid.Type);
      RangeHiTB.ParameterID = new ParameterID(pid.Port, pid.Number + 5, pid.Type);
      RangeLowTB.ParameterID = new ParameterID(pid.Port, pid.Number + 6, pid.Type);

      ActualValueTB.ParameterID = new ParameterID(pid.Port, pid.Number + 7, pid.Type);
      PID_ActualVal = ActualValueTB.ParameterID;
    }

    #endregion ParameterID Setup

    #region Text Changed Events

    /// <summary>
    /// Redraws only when all four scaling IDs are valid, because SetupNewGraph looks up a cached
    /// parameter for each.
    /// </summary>
    private void GraphParamChange_TextChanged(object sender, System.EventArgs e)
    {
      if (RangeHiTB.ParameterID.IsValid && RangeLowTB.ParameterID.IsValid && ValueHiTB.ParameterID.IsValid && ValueLowTB.ParameterID.IsValid)
      {
        SetupNewGraph();
      }
    }

    #endregion Text Changed Events

    #region Graph Control

    /// <summary>
    /// Create the new graph based on the current values of the parameters to plot
    /// Verify the parameter is valid before using it.
    /// </summary>
    protected void  SetupNewGraph()
    {
      CachedParameter rangeHiParam, rangeLowParam, valueHiParam, valueLowParam;

      // need to get the parameters for the User Range and Input Range
      // incase the comm fails, throw out
      // If the comm works, but the parameter does not belong to the device
      // then the wizard will crash
      try
      {
        // Any lookup failure hides and disables the graph rather than drawing from partial data.
        rangeHiParam   = this.Wizard.GetCachedParameter(RangeHiTB.ParameterID);
        rangeLowParam  = this.Wizard.GetCachedParameter(RangeLowTB.ParameterID);
        valueHiParam   = this.Wizard.GetCachedParameter(ValueHiTB.ParameterID);
        valueLowParam  = this.Wizard.GetCachedParameter(ValueLowTB.ParameterID);
      }
      catch (Exception)
      {
        RefOutputGraph.ClearGraph();
        RefOutputGraph.ShowGraph  = false;
        RefOutputGraph.Enabled = false;
        return;
      }

      // The graph is cleared and shown before the checks below, so any early return leaves a
      // visible but empty graph.
      RefOutputGraph.ClearGraph();
      RefOutputGraph.ShowGraph =  true;
      RefOutputGraph.Enabled = true;

      // if there is some sort of comm failure then just return, we'll work with the
      // old values until communications is restored after which your now values will be displayed
      if ((RangeHiTB.Text == "") ||
          (RangeLowTB.Text == "") ||
          (ValueHiTB.Text == "") ||
          (ValueLowTB.Text == "") ||
          (rangeLowParam.piEng.strEngMinValue == "") ||
          (rangeHiParam.piEng.strEngMaxValue == "") ||
          (valueHiParam.piEng.strEngMaxValue == "") ||
          (valueLowParam.piEng.strEngMinValue == ""))
      {
        // A blank text box or a blank engineering limit ends drawing here; the next text change or
        // page show tries again.
        return;
      }

      // get the numbers from the Values, ranges, and units
      double   valHiVal;
      double   valLoVal;
      double rangeHiVal;
      double rangeLoVal;

      // Adjust the three graph to have the same values as the out parameters
      try
      {
        // Axis extents come from the user limits that SetMinMax writes, parsed with the current
        // culture, which matches the separator those limit strings are built with.
        RefOutputGraph.YAxisRangeZeroTo = Convert.ToDouble(RangeLowTB.UserEngMaxValue);
        RefOutputGraph.YAxisRangeToZero = Convert.ToDouble(RangeHiTB.UserEngMinValue);

        RefOutputGraph.XAxisRangeZeroTo = Convert.ToDouble(ValueHiTB.UserEngMaxValue);
        RefOutputGraph.XAxisRangeToZero = Convert.ToDouble(ValueHiTB.UserEngMinValue);

        // A text that fails to parse returns here, after the axis extents above have already been
        // applied.
        rangeHiVal = Convert.ToDouble(RangeHiTB.Text);
        rangeLoVal = Convert.ToDouble(RangeLowTB.Text);

        valHiVal = Convert.ToDouble(ValueHiTB.Text);
        valLoVal = Convert.ToDouble(ValueLowTB.Text);
      }
      catch
      {
        return;
      }

      RefOutputGraph.XAxisLabel = ValueHiDescUnits.Units;
      RefOutputGraph.YAxisLabel = RangeLowDescUnits.Units;

      // Draw the new graph
      if ( (valHiVal - valLoVal < 0.0001) && (valHiVal - valLoVal > -0.0001) )
      {
        // verticle line
        double x = valHiVal;
        // When value high and low differ by less than 0.0001, a slope would be unbounded, so a
        // vertical segment is drawn instead: with both values at 50 and ranges 4 and 20, it sits
        // at x = 50 from y = 4 with height 16.
        double y = rangeLoVal < rangeHiVal ? rangeLoVal : rangeHiVal;
        double h = Math.Abs(rangeLoVal - rangeHiVal);

        try
        {
          RefOutputGraph.AddVerticalLine("AlgOutRef", x, y, h, "", System.Drawing.Pens.Black);
        }
        catch (Exception)
        {
          return;
        }
      }
      else
      {
        // Line through (valHi, rangeHi) and (valLo, rangeLo): with values 0 and 100 and ranges 4
        // and 20, m = (4 - 20) / (0 - 100) = 0.16 and b = 20 - 100 * 0.16 = 4, so x = 50 maps to
        // 12.
        m =     (rangeLoVal -         rangeHiVal) / 
                (valLoVal   - valHiVal);
        b = rangeHiVal - valHiVal * m;

        // Y = m*X + b;
        double xLow = valHiVal < valLoVal ? valHiVal : valLoVal;
        // Sorting keeps min below max even when value high is set below value low, which inverts
        // the scaling.
        double xHigh = valHiVal < valLoVal ? valLoVal : valHiVal;

        try
        {
          // CustomGraph calls LineEquation back across xLow to xHigh, reading m and b at the time
          // of each call.
          RefOutputGraph.AddEquationLine("AlgOutRef",  // name
                                                                                xLow,              // Min
                                                                                xHigh,            // max
                                                                                new CustomGraph.EquationLineFunction(LineEquation),  // equation
                                                                                System.Drawing.Pens.Black);               // color
        }
        catch (Exception)
        {
          return;
        }
      }
    }

    /// <summary>
    /// This function is called from CustomGraph to get the y values along the equation
    /// </summary>
    /// <param name="x">x value corresponding to the user parameter value</param>
    /// <returns>y value corresponding to the input value parameter</returns>
    public double    LineEquation(double x)
    {
      // Returning NaN while either coefficient is not finite gives the graph no point to plot.
      if (IsDoubleValid(m) && IsDoubleValid(b))
      {
        return m*x+b;
      }
      else
      {
        return double.NaN;
      }
    }

    /// <summary>
    /// Checks to see if the given double is valid (not NaN or Infinity
    /// </summary>
    /// <param name="i">number to check</param>
    /// <returns>true if the number is valid</returns>
    private bool IsDoubleValid(double i)
    {
      return ((!Double.IsNaN(i)) && (!Double.IsInfinity(i)));
    }

    #endregion Graph Control

    #region Basic Work Functions

    private void SelectParamIndir_ParameterLinkChangeEvent(object sender, ParameterLinkEventArgs e)
    {
      // The setpoint is editable only while the select parameter links to this output's own
      // setpoint parameter.
      SetpointTB.Enabled = SetpointDescUnits.Enabled = (SelectParamIndir.ParameterLinkID == SetpointTB.ParameterID);

      if (SelectParamIndir.ParameterLinkID != null && SelectParamIndir.ParameterLinkID.IsValid)
      {
        // The value boxes take the linked parameter's unit and engineering limits, because the
        // value pair is expressed in that parameter's terms.
        CachedParameter cachedSelect = Wizard.GetCachedParameter(SelectParamIndir.ParameterLinkID);

        ValueHiDescUnits.Units = cachedSelect.pi.strUnit;
        ValueLowDescUnits.Units = cachedSelect.pi.strUnit;

        SetMinMax(ref ValueHiTB, cachedSelect.piEng.strEngMaxValue, cachedSelect.piEng.strEngMinValue);
        SetMinMax(ref ValueLowTB, cachedSelect.piEng.strEngMaxValue, cachedSelect.piEng.strEngMinValue);
      }
      else
      {
        ValueHiDescUnits.Units = "";
        ValueLowDescUnits.Units = "";

        // With no valid link, the units are blanked and a wide symmetric limit pair is used, built
        // with the culture's decimal separator so that SetMinMax parses it under the same culture.
        SetMinMax(ref ValueHiTB, "214748000" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0", "-214748000" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
        SetMinMax(ref ValueLowTB, "214748000" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0", "-214748000" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
      }

      ValueHiTB.DeviceContextSet();
      ValueLowTB.DeviceContextSet();

      // Redraws because the value limits, and possibly the values themselves, were just changed.
      SetupNewGraph();
    }

    private void TypeRadio_BitStateChanged(object sender, System.EventArgs e)
    {
      // Checked selects current, with limits 0 to 20 mA; unchecked selects voltage, with limits
      // -10 to 10 V. Both apply to the setpoint, both range boxes and the actual value.
      if (TypeRadio.Checked)
      {
        SetpointDescUnits.Units = PF755_StartupWizardResources.PF755_StartupWizard2.mA;
        RangeHiDescUnits.Units = PF755_StartupWizardResources.PF755_StartupWizard2.mA;
        RangeLowDescUnits.Units = PF755_StartupWizardResources.PF755_StartupWizard2.mA;
        ActualDescUnits.Units = PF755_StartupWizardResources.PF755_StartupWizard2.mA;

        SetMinMax(ref SetpointTB, "20" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0", "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
        SetMinMax(ref RangeHiTB,  "20" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0", "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
        SetMinMax(ref RangeLowTB, "20" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0", "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
        SetMinMax(ref ActualValueTB, "20" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0", "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
      }
      else
      {
        SetpointDescUnits.Units = PF755_StartupWizardResources.PF755_StartupWizard2.Volt;
        RangeHiDescUnits.Units = PF755_StartupWizardResources.PF755_StartupWizard2.Volt;
        RangeLowDescUnits.Units = PF755_StartupWizardResources.PF755_StartupWizard2.Volt;
        ActualDescUnits.Units = PF755_StartupWizardResources.PF755_StartupWizard2.Volt;

        SetMinMax(ref SetpointTB, "10" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0", "-10" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
        SetMinMax(ref RangeHiTB,  "10" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0", "-10" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
        SetMinMax(ref RangeLowTB, "10" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0", "-10" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
        SetMinMax(ref ActualValueTB, "10" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0", "-10" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
      }

      SetupNewGraph();
    }

    /// <summary>
    /// Clamps the cached engineering value into the new limits before storing them: switching from
    /// mA to V with a value of 20 exceeds 10, so an error note is shown, the text becomes the new
    /// maximum of 10 and the cache is written too. An invalid ID leaves the box untouched.
    /// </summary>
    public void SetMinMax(ref RADrvWizardControls.ParameterTextBox myTextBox, string newMax, string newMin)
    {
      if (myTextBox.ParameterID.IsValid)
      {
        if (Convert.ToDouble(Wizard.GetCachedParameter(myTextBox.ParameterID).piEng.strEngValue) > Convert.ToDouble(newMax))
        {
          Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(PF755_StartupWizardResources.PF755_StartupWizard2.NewMaxChange, Wizard.GetCachedParameter(myTextBox.ParameterID).piEng.strEngValue, newMax));
          myTextBox.Text = newMax;
          Wizard.SetCachedParameter(myTextBox.ParameterID, newMax);
        }
        else if (Convert.ToDouble(Wizard.GetCachedParameter(myTextBox.ParameterID).piEng.strEngValue) < Convert.ToDouble(newMin))
        {
          Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(PF755_StartupWizardResources.PF755_StartupWizard2.NewMinChange, Wizard.GetCachedParameter(myTextBox.ParameterID).piEng.strEngValue, newMin));
          myTextBox.Text = newMin;
          Wizard.SetCachedParameter(myTextBox.ParameterID, newMin);
        }

        // The limits are written on every call, whether or not the value was clamped.
        myTextBox.UserEngMaxValue = newMax;
        myTextBox.UserEngMinValue = newMin;
      }
    }


    /// <summary>
    /// Polls nothing and returns false when the device lacks the actual-value parameter, whose flag
    /// is false from construction or from the last stop.
    /// </summary>
    public bool StartActualValUpdate()
    {

      bool bExistingParameters = false;

      DeviceAccessObj.GetDoesParameterExists(PID_ActualVal, out bExistingParameters);
      if (bExistingParameters == true)
      {
        List<ParameterID> tempIDList = new List<ParameterID>();
        tempIDList.Add(this.PID_ActualVal);

        if (m_AcqUpdate == null)
        {
          // The comm-loss handler can only be supplied here, when the acquisition object is
          // created.
          m_AcqUpdate = DeviceAccessObj.GetNewAcquisitionUpdate(new CommLostEventHandler(LostCommEvent));
          m_AcqUpdate.ParametersUpdate += new ZenmeTro.Parameters_ValIDEventHandler(m_AcqUpdate_ParametersUpdate);
        }

        m_AcqUpdate.Parameters.AddUpdate(tempIDList);

        if (m_bIsOnline == true)
        {
          m_UpdatePriority = ZenmeTro.UpdatePriority.UpdateAllAtRate;
        }
        else
        {
          m_UpdatePriority = ZenmeTro.UpdatePriority.UpdateAllAtRate;
        }

        // A direct read seeds the cache so the box shows a value before the first polled update.
        string updateValue = "";
        DeviceAccessObj.GetParameterEngineerValueString(PID_ActualVal, out updateValue);
        Wizard.GetCachedParameter(ActualValueTB.ParameterID).SetValue(updateValue);

        m_AcqUpdate.Parameters.StartUpdates(501, m_UpdatePriority);

        m_bActualValUpdateStarted = true;
      }

      return m_bActualValUpdateStarted;
    }

    /// <summary>
    /// Updates are stopped only when some are active, then the ID is removed, the handler is
    /// detached and the object is disposed; the flag is cleared even if nothing was running.
    /// </summary>
    public void StopActualValUpdate()
    {
      if (m_AcqUpdate != null)
      {
        List<ParameterID> curActive = new List<ParameterID>();

        //stop all updatea by removing active parameters to save error flashing of control
        m_AcqUpdate.Parameters.GetUpdate(out curActive);
        if (curActive.Count >= 1)
        {
          m_AcqUpdate.Parameters.StopUpdates();
        }

        if (PID_ActualVal != null)
        {
          List<ParameterID> tempParamIDList = new List<ParameterID>();
          tempParamIDList.Add(PID_ActualVal);
          m_AcqUpdate.Parameters.RemoveUpdate(tempParamIDList);
        }

        // A new delegate instance still detaches the handler, because delegate equality compares
        // target and method.
        m_AcqUpdate.ParametersUpdate -= new ZenmeTro.Parameters_ValIDEventHandler(m_AcqUpdate_ParametersUpdate);
        m_AcqUpdate.Dispose();
        m_AcqUpdate = null;
      }

      m_bActualValUpdateStarted = false;
    }

    /// <summary>
    /// Without an ID, the event only counts as a good update.
    /// </summary>
    private void m_AcqUpdate_ParametersUpdate(object sender, ZenmeTro.Parameters_ValIDEventArgs e)
    {
      if(PID_ActualVal == null)
      {
        m_totalUpdates++;
        m_commLossSinceLastGood = 0;
        return;
      }

      foreach (ParameterValue_ID A in e.ParameterInfo)
      {
        // IDs are matched by hash code; the matched value goes into the cache, and RefreshValue
        // pushes it to the bound text box.
        if (PID_ActualVal.GetHashCode() == A.ParameterID.GetHashCode())
        {
          CachedParameter cachedA = Wizard.GetCachedParameter(ActualValueTB.ParameterID);
          cachedA.SetValue(A.EngineeringValue);
          cachedA.RefreshValue();
          m_totalUpdates++;
          m_commLossSinceLastGood = 0;
          break;
        }
      }

      if (m_UpdatePriority == ZenmeTro.UpdatePriority.UpdateAllAtRate)
      {
        // Since the priority is always UpdateAllAtRate, each update stops polling and restarts it
        // at m_UpdateMS, so only the first interval uses 501.
        m_AcqUpdate.Parameters.StopUpdates();        
        m_UpdatePriority = ZenmeTro.UpdatePriority.UpdateAllAtRate;       
        m_AcqUpdate.Parameters.StartUpdates(m_UpdateMS, m_UpdatePriority);
      }
    }

    private void LostCommEvent(object sender, ZenmeTro.CommLostEventArgs e)
    {
      // Trace detail names the parameter when one is known and falls back to the port otherwise.
      string details = "port = " + e.PortNumber.ToString();
      if (PID_ActualVal != null)
      {
        details = "ParamID = " + PID_ActualVal.ToString();
      }

      // A loss raises all three counters; any other loss type counts as a regain, and the
      // since-last-good count is traced before it is reset, so the log shows the length of the run
      // that just ended.
      if (e.CommLossType == CommLostTypes.CommLost)
      {
        m_totalUpdates++;
        m_commLossSinceLastGood++;
        m_commLossTotal++;
        Trace.WriteLine("Comm Loss in ParameterIndirectsLinkedTextBox, " + details + ", CommLosEventArgs = " + e.CommLossType + ", " + m_totalUpdates.ToString() + ", " + m_commLossTotal.ToString() + ", " + m_commLossSinceLastGood.ToString() );
      }
      else
      {
        m_totalUpdates++;
        Trace.WriteLine("Comm Regained in ParameterIndirectsLinkedTextBox, " + details + ", CommLosEventArgs = " + e.CommLossType + ", " + m_totalUpdates.ToString() + ", " + m_commLossTotal.ToString() + ", " + m_commLossSinceLastGood.ToString() );
        m_commLossSinceLastGood = 0;
      }
    }
    #endregion Basic Work Functions
  }
}
