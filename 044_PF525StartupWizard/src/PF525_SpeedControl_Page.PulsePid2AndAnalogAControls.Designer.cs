#pragma warning disable 1591

namespace PF525StartupWizard
{

    /// <summary>
    /// Class PF525_SpeedControl_Page.
    /// </summary>
    public partial class PF525_SpeedControl_Page : RADrvWizardControls.WizardPage
    {
        /// <summary>
        /// Gets or sets the pnl pulse.
        /// </summary>
        /// <value>The pnl pulse.</value>
        internal virtual System.Windows.Forms.Panel pnlPulse { get; set; }
        /// <summary>
        /// Gets or sets the text pulse.
        /// </summary>
        /// <value>The text pulse.</value>
        internal virtual RADrvWizardControls.ParameterTextBox txtPulse { get; set; }
        /// <summary>
        /// Gets or sets the LBL pulse.
        /// </summary>
        /// <value>The LBL pulse.</value>
        internal virtual System.Windows.Forms.Label lblPulse { get; set; }
        /// <summary>
        /// Gets or sets the label20.
        /// </summary>
        /// <value>The label20.</value>
        internal virtual System.Windows.Forms.Label Label20 { get; set; }
        /// <summary>
        /// Gets or sets the PNL positioning.
        /// </summary>
        /// <value>The PNL positioning.</value>
        protected virtual System.Windows.Forms.Panel pnlPositioning { get; set; }
        /// <summary>
        /// Gets or sets the label22.
        /// </summary>
        /// <value>The label22.</value>
        protected virtual System.Windows.Forms.Label Label22 { get; set; }
        /// <summary>
        /// Gets or sets the PNL drive pot.
        /// </summary>
        /// <value>The PNL drive pot.</value>
        protected virtual System.Windows.Forms.Panel pnlDrivePot { get; set; }
        /// <summary>
        /// Gets or sets the picture box3.
        /// </summary>
        /// <value>The picture box3.</value>
        internal virtual System.Windows.Forms.PictureBox PictureBox3 { get; set; }
        /// <summary>
        /// Gets or sets the info label.
        /// </summary>
        /// <value>The info label.</value>
        protected virtual System.Windows.Forms.Label infoLabel { get; set; }
        /// <summary>
        /// Gets or sets the PNL ether net ip.
        /// </summary>
        /// <value>The PNL ether net ip.</value>
        protected virtual System.Windows.Forms.Panel pnlEtherNetIP { get; set; }
        /// <summary>
        /// Gets or sets the label3.
        /// </summary>
        /// <value>The label3.</value>
        protected virtual System.Windows.Forms.Label Label3 { get; set; }
        /// <summary>
        /// Gets or sets the PNL internal freq.
        /// </summary>
        /// <value>The PNL internal freq.</value>
        protected virtual System.Windows.Forms.Panel pnlInternalFreq { get; set; }
        /// <summary>
        /// Gets or sets the label8.
        /// </summary>
        /// <value>The label8.</value>
        protected virtual System.Windows.Forms.Label Label8 { get; set; }
        /// <summary>
        /// Gets or sets the label1.
        /// </summary>
        /// <value>The label1.</value>
        protected virtual System.Windows.Forms.Label Label1 { get; set; }
        /// <summary>
        /// Gets or sets the PNL encoder.
        /// </summary>
        /// <value>The PNL encoder.</value>
        internal virtual System.Windows.Forms.Panel pnlEncoder { get; set; }
        /// <summary>
        /// Gets or sets the text encoder PPR.
        /// </summary>
        /// <value>The text encoder PPR.</value>
        internal virtual RADrvWizardControls.ParameterTextBox txtEncoderPPR { get; set; }
        /// <summary>
        /// Gets or sets the LBL encoder PPR.
        /// </summary>
        /// <value>The LBL encoder PPR.</value>
        internal virtual System.Windows.Forms.Label lblEncoderPPR { get; set; }
        /// <summary>
        /// Gets or sets the label24.
        /// </summary>
        /// <value>The label24.</value>
        internal virtual System.Windows.Forms.Label Label24 { get; set; }
        /// <summary>
        /// Gets or sets the PNL speed reference1.
        /// </summary>
        /// <value>The PNL speed reference1.</value>
        internal virtual System.Windows.Forms.Panel pnlSpeedRef1 { get; set; }
        /// <summary>
        /// Gets or sets the PNL speed reference2.
        /// </summary>
        /// <value>The PNL speed reference2.</value>
        internal virtual System.Windows.Forms.Panel pnlSpeedRef2 { get; set; }
        /// <summary>
        /// Gets or sets the PNL speed reference3.
        /// </summary>
        /// <value>The PNL speed reference3.</value>
        internal virtual System.Windows.Forms.Panel pnlSpeedRef3 { get; set; }
        /// <summary>
        /// Gets or sets the LBL speed reference3 error label.
        /// </summary>
        /// <value>The LBL speed reference3 error label.</value>
        internal virtual System.Windows.Forms.Label lblSpeedReference3ErrorLabel { get; set; }
        /// <summary>
        /// Gets or sets the LBL speed reference error label.
        /// </summary>
        /// <value>The LBL speed reference error label.</value>
        internal virtual System.Windows.Forms.Label lblSpeedReferenceErrorLabel { get; set; }
        /// <summary>
        /// Gets or sets the LBL speed reference2 error label.
        /// </summary>
        /// <value>The LBL speed reference2 error label.</value>
        internal virtual System.Windows.Forms.Label lblSpeedReference2ErrorLabel { get; set; }
        /// <summary>
        /// Gets or sets the PNL analog v container.
        /// </summary>
        /// <value>The PNL analog v container.</value>
        internal virtual System.Windows.Forms.Panel pnlAnalogVContainer { get; set; }
        /// <summary>
        /// Gets or sets the PNL pid2.
        /// </summary>
        /// <value>The PNL pid2.</value>
        internal virtual System.Windows.Forms.Panel pnlPID2 { get; set; }
        /// <summary>
        /// Gets or sets the LBL pid2 invert err.
        /// </summary>
        /// <value>The LBL pid2 invert err.</value>
        internal virtual System.Windows.Forms.Label lblPID2InvertErr { get; set; }
        /// <summary>
        /// Gets or sets the LBL pid2 preload.
        /// </summary>
        /// <value>The LBL pid2 preload.</value>
        internal virtual System.Windows.Forms.Label lblPID2Preload { get; set; }
        /// <summary>
        /// Gets or sets the text pid2 preload.
        /// </summary>
        /// <value>The text pid2 preload.</value>
        internal virtual RADrvWizardControls.ParameterTextBox txtPID2Preload { get; set; }
        /// <summary>
        /// Gets or sets the LBL pid2 deadband.
        /// </summary>
        /// <value>The LBL pid2 deadband.</value>
        internal virtual System.Windows.Forms.Label lblPID2Deadband { get; set; }
        /// <summary>
        /// Gets or sets the text pid2 deadband.
        /// </summary>
        /// <value>The text pid2 deadband.</value>
        internal virtual RADrvWizardControls.ParameterTextBox txtPID2Deadband { get; set; }
        /// <summary>
        /// Gets or sets the LBL pid2 setpoint.
        /// </summary>
        /// <value>The LBL pid2 setpoint.</value>
        internal virtual System.Windows.Forms.Label lblPID2Setpoint { get; set; }
        /// <summary>
        /// Gets or sets the text pid2 diff rate.
        /// </summary>
        /// <value>The text pid2 diff rate.</value>
        internal virtual RADrvWizardControls.ParameterTextBox txtPID2DiffRate { get; set; }
        /// <summary>
        /// Gets or sets the LBL pid2 diff rate.
        /// </summary>
        /// <value>The LBL pid2 diff rate.</value>
        internal virtual System.Windows.Forms.Label lblPID2DiffRate { get; set; }
        /// <summary>
        /// Gets or sets the label21.
        /// </summary>
        /// <value>The label21.</value>
        internal virtual System.Windows.Forms.Label Label21 { get; set; }
        /// <summary>
        /// Gets or sets the LBL pid2 integ time.
        /// </summary>
        /// <value>The LBL pid2 integ time.</value>
        internal virtual System.Windows.Forms.Label lblPID2IntegTime { get; set; }
        /// <summary>
        /// Gets or sets the text pid2 integ time.
        /// </summary>
        /// <value>The text pid2 integ time.</value>
        internal virtual RADrvWizardControls.ParameterTextBox txtPID2IntegTime { get; set; }
        /// <summary>
        /// Gets or sets the LBL pid2 prop gain.
        /// </summary>
        /// <value>The LBL pid2 prop gain.</value>
        internal virtual System.Windows.Forms.Label lblPID2PropGain { get; set; }
        /// <summary>
        /// Gets or sets the text pid2 prop gain.
        /// </summary>
        /// <value>The text pid2 prop gain.</value>
        internal virtual RADrvWizardControls.ParameterTextBox txtPID2PropGain { get; set; }
        /// <summary>
        /// Gets or sets the LBL pid2 trim lo2.
        /// </summary>
        /// <value>The LBL pid2 trim lo2.</value>
        internal virtual System.Windows.Forms.Label lblPID2TrimLo2 { get; set; }
        /// <summary>
        /// Gets or sets the LBL pid2 trim lo.
        /// </summary>
        /// <value>The LBL pid2 trim lo.</value>
        internal virtual System.Windows.Forms.Label lblPID2TrimLo { get; set; }
        /// <summary>
        /// Gets or sets the text pid2 trim lo.
        /// </summary>
        /// <value>The text pid2 trim lo.</value>
        internal virtual RADrvWizardControls.ParameterTextBox txtPID2TrimLo { get; set; }
        /// <summary>
        /// Gets or sets the LBL pid2 trim hi2.
        /// </summary>
        /// <value>The LBL pid2 trim hi2.</value>
        internal virtual System.Windows.Forms.Label lblPID2TrimHi2 { get; set; }
        /// <summary>
        /// Gets or sets the CMB pid2 fdback sel.
        /// </summary>
        /// <value>The CMB pid2 fdback sel.</value>
        internal virtual RADrvWizardControls.ParameterComboBox cmbPID2FdbckSel { get; set; }
        /// <summary>
        /// Gets or sets the LBL pid2 trim hi.
        /// </summary>
        /// <value>The LBL pid2 trim hi.</value>
        internal virtual System.Windows.Forms.Label lblPID2TrimHi { get; set; }
        /// <summary>
        /// Gets or sets the LBL pid2 fdback sel.
        /// </summary>
        /// <value>The LBL pid2 fdback sel.</value>
        internal virtual System.Windows.Forms.Label lblPID2FdbckSel { get; set; }
        /// <summary>
        /// Gets or sets the text pid2 trim hi.
        /// </summary>
        /// <value>The text pid2 trim hi.</value>
        internal virtual RADrvWizardControls.ParameterTextBox txtPID2TrimHi { get; set; }
        /// <summary>
        /// Gets or sets the CMB pid2 trim sel.
        /// </summary>
        /// <value>The CMB pid2 trim sel.</value>
        internal virtual RADrvWizardControls.ParameterComboBox cmbPID2TrimSel {
            get => _cmbPID2TrimSel;
            set
            {
                System.EventHandler handler = cmbPID2TrimSel_SelectedValueChanged;
                if (_cmbPID2TrimSel != null)
                {
                    _cmbPID2TrimSel.SelectedValueChanged -= handler;
                }

                _cmbPID2TrimSel = value;
                if (_cmbPID2TrimSel != null)
                {
                    _cmbPID2TrimSel.SelectedValueChanged += handler;
                }
            }
        }

        /// <summary>
        /// Gets or sets the LBL pid2 trim sel.
        /// </summary>
        /// <value>The LBL pid2 trim sel.</value>
        internal virtual System.Windows.Forms.Label lblPID2TrimSel { get; set; }
        /// <summary>
        /// Gets or sets the CMB pid2 reference sel.
        /// </summary>
        /// <value>The CMB pid2 reference sel.</value>
        internal virtual RADrvWizardControls.ParameterComboBox cmbPID2RefSel { get; set; }
        /// <summary>
        /// Gets or sets the LBL pid2 reference sel.
        /// </summary>
        /// <value>The LBL pid2 reference sel.</value>
        internal virtual System.Windows.Forms.Label lblPID2RefSel { get; set; }
        /// <summary>
        /// Gets or sets the PNL analog a container.
        /// </summary>
        /// <value>The PNL analog a container.</value>
        internal virtual System.Windows.Forms.Panel pnlAnalogAContainer { get; set; }
        /// <summary>
        /// Gets or sets the panel2.
        /// </summary>
        /// <value>The panel2.</value>
        protected virtual System.Windows.Forms.Panel Panel2 { get; set; }
        /// <summary>
        /// Gets or sets the LBL analog a loss.
        /// </summary>
        /// <value>The LBL analog a loss.</value>
        protected virtual System.Windows.Forms.Label lblAnalogALoss { get; set; }
        /// <summary>
        /// Gets or sets the CMB analog a loss.
        /// </summary>
        /// <value>The CMB analog a loss.</value>
        protected virtual RADrvWizardControls.ParameterComboBox cmbAnalogALoss { get; set; }
        /// <summary>
        /// Gets or sets the panel3.
        /// </summary>
        /// <value>The panel3.</value>
        protected virtual System.Windows.Forms.Panel Panel3 { get; set; }
        /// <summary>
        /// Gets or sets the parameter text box1.
        /// </summary>
        /// <value>The parameter text box1.</value>
        protected virtual RADrvWizardControls.ParameterTextBox ParameterTextBox1 { get; set; }
        /// <summary>
        /// Gets or sets the parameter text box2.
        /// </summary>
        /// <value>The parameter text box2.</value>
        protected virtual RADrvWizardControls.ParameterTextBox ParameterTextBox2 { get; set; }
        /// <summary>
        /// Gets or sets the LBL line low a.
        /// </summary>
        /// <value>The LBL line low a.</value>
        protected virtual System.Windows.Forms.Label lblLineLowA { get; set; }
        /// <summary>
        /// Gets or sets the label11.
        /// </summary>
        /// <value>The label11.</value>
        protected virtual System.Windows.Forms.Label Label11 { get; set; }
        /// <summary>
        /// Gets or sets the label19.
        /// </summary>
        /// <value>The label19.</value>
        protected virtual System.Windows.Forms.Label Label19 { get; set; }
        /// <summary>
        /// Gets or sets the LBL line high a.
        /// </summary>
        /// <value>The LBL line high a.</value>
        protected virtual System.Windows.Forms.Label lblLineHighA { get; set; }
        /// <summary>
        /// Gets or sets the label26.
        /// </summary>
        /// <value>The label26.</value>
        protected virtual System.Windows.Forms.Label Label26 { get; set; }
        /// <summary>
        /// Gets or sets the group box2.
        /// </summary>
        /// <value>The group box2.</value>
        protected virtual System.Windows.Forms.GroupBox GroupBox2 { get; set; }
        /// <summary>
        /// Gets or sets the LBL a hi.
        /// </summary>
        /// <value>The LBL a hi.</value>
        protected virtual System.Windows.Forms.Label lblAHi { get; set; }
        /// <summary>
        /// Gets or sets the LBL a lo.
        /// </summary>
        /// <value>The LBL a lo.</value>
        protected virtual System.Windows.Forms.Label lblALo { get; set; }
        /// <summary>
        /// Gets or sets the text line low a.
        /// </summary>
        /// <value>The text line low a.</value>
        protected virtual RADrvWizardControls.ParameterTextBox txtLineLowA { get; set; }
        /// <summary>
        /// Gets or sets the text line high a.
        /// </summary>
        /// <value>The text line high a.</value>
        protected virtual RADrvWizardControls.ParameterTextBox txtLineHighA { get; set; }
        /// <summary>
        /// Gets or sets the parameter text box7.
        /// </summary>
        /// <value>The parameter text box7.</value>
        protected virtual RADrvWizardControls.ParameterTextBox ParameterTextBox7 { get; set; }
        /// <summary>
        /// Gets or sets the parameter text box8.
        /// </summary>
        /// <value>The parameter text box8.</value>
        protected virtual RADrvWizardControls.ParameterTextBox ParameterTextBox8 { get; set; }
        /// <summary>
        /// Gets or sets the analog value a.
        /// </summary>
        /// <value>The analog value a.</value>
        internal virtual System.Windows.Forms.Label AnalogValueA { get; set; }
        /// <summary>
        /// Gets or sets the label32.
        /// </summary>
        /// <value>The label32.</value>
        internal virtual System.Windows.Forms.Label Label32 { get; set; }
    }
}

#pragma warning restore 1591
