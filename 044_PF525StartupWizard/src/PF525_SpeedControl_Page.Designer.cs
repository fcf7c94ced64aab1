using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
namespace PF525StartupWizard
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public partial class PF525_SpeedControl_Page : RADrvWizardControls.WizardPage
	{

		// Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		#region Protected Fields
		protected int DRIVEPOT;
		protected int INTERNALFREQ;
		protected int SERIALDSI;
		protected int NETWORKOPTION;
		protected int VOLTSINPUT;
		protected int AMPSINPUT;
		protected int PRESETFREQ;
		protected int ANALOGMULT;
		protected int MOP;
		protected int PULSE;
		protected int PID1;
		protected int PID2;
		protected int EXTERNALFREQ;
		protected int ENCODER;
		protected int ETHERNETIP;
		protected int POSITION;

		protected Color ACTIVECOLOR;
		protected Color INACTIVECOLOR;
		#endregion

		private RADrvWizardControls.ParameterTextBox _txtPID2Preload;

		private RADrvWizardControls.ParameterTextBox _txtPID2Deadband;

		private RADrvWizardControls.ParameterTextBox _preset15TextBox;

		private RADrvWizardControls.ParameterTextBox _preset14TextBox;

		private RADrvWizardControls.ParameterTextBox _preset13TextBox;

		private RADrvWizardControls.ParameterTextBox _preset12TextBox;

		private RADrvWizardControls.ParameterTextBox _preset11TextBox;

		private RADrvWizardControls.ParameterTextBox _preset10TextBox;

		private RADrvWizardControls.ParameterTextBox _preset9TextBox;

		private RADrvWizardControls.ParameterTextBox _preset8TextBox;

		private RADrvWizardControls.ParameterTextBox _preset7TextBox;

		private RADrvWizardControls.ParameterTextBox _preset6TextBox;

		private RADrvWizardControls.ParameterTextBox _preset5TextBox;

		private RADrvWizardControls.ParameterTextBox _preset4TextBox;

		private RADrvWizardControls.ParameterTextBox _preset3TextBox;

		private RADrvWizardControls.ParameterTextBox _preset2TextBox;

		private RADrvWizardControls.ParameterTextBox _preset1TextBox;

		private RADrvWizardControls.ParameterTextBox _preset0TextBox;

		public Dictionary<RADrvWizardControls.ParameterComboBox, Label> CBToLabelDictionary = new Dictionary<RADrvWizardControls.ParameterComboBox, Label>();


		#region Background Threads / Timers

		private System.Threading.Thread AnalogValueUpdater;

		protected bool UpdateAnalogValue;

		private RADrvWizardControls.ParameterComboBox _cmbSpeedReference2;

		private RADrvWizardControls.ParameterComboBox _cmbSpeedReference;

		private RADrvWizardControls.ParameterComboBox _cmbSpeedReference3;
		#endregion


		private System.Windows.Forms.Label _titleLabel;
		private System.Windows.Forms.TabControl _TabControl1;
		private System.Windows.Forms.TabPage _TabPage1;
		private System.Windows.Forms.TabPage _TabPage2;
		private System.Windows.Forms.TabPage _TabPage3;
		private System.Windows.Forms.Label _lblSpeedReference;
		private System.Windows.Forms.Label _lblSpeedReference2;
		private System.Windows.Forms.Label _lblSpeedReference3;
		private System.Windows.Forms.Panel _pnlNetworkOption;
		private System.Windows.Forms.Panel _pnlSerialDSI;
		private System.Windows.Forms.Label _Label2;
		private System.Windows.Forms.Label _panel;
		private System.Windows.Forms.Panel _pnlAnalog;
		private System.Windows.Forms.Label _lblAnalogLoss;
		private RADrvWizardControls.ParameterComboBox _cmbanaloginloss;
		private System.Windows.Forms.Panel _pnlScaling;
		private RADrvWizardControls.ParameterTextBox _txtMinFreq;
		private RADrvWizardControls.ParameterTextBox _txtMaxFreq;
		private System.Windows.Forms.Label _lblLineLow;
		private System.Windows.Forms.Label _Label5;
		private System.Windows.Forms.Label _Label6;
		private System.Windows.Forms.Label _lblLineHigh;
		private System.Windows.Forms.Label _Label9;
		private System.Windows.Forms.GroupBox _GroupBox1;
		private System.Windows.Forms.Label _lblHigh2;
		private System.Windows.Forms.Label _lblLow2;
		private RADrvWizardControls.ParameterTextBox _txtLineLow;
		private RADrvWizardControls.ParameterTextBox _txtLineHigh;
		private RADrvWizardControls.ParameterTextBox _ParameterTextBox5;
		private RADrvWizardControls.ParameterTextBox _ParameterTextBox6;
		private System.Windows.Forms.Label _AnalogValue;
		private System.Windows.Forms.Label _analogValueLabel;
		private System.Windows.Forms.Panel _picturePanel;
		private System.Windows.Forms.Label _commonTerminal;
		private System.Windows.Forms.PictureBox _PictureBox2;
		private System.Windows.Forms.PictureBox _number3bar;
		private System.Windows.Forms.PictureBox _number2bar;
		private System.Windows.Forms.PictureBox _number1bar;
		private System.Windows.Forms.Label _number3text;
		private System.Windows.Forms.Label _number2text;
		private System.Windows.Forms.Label _number1text;
		private System.Windows.Forms.Label _voltstextplus;
		private System.Windows.Forms.Label _ampstextplus;
		private RADrvWizardControls.ParameterComboBox _cmbBiPolar;
		private System.Windows.Forms.Label _lblBiPolar;
		private System.Windows.Forms.Label _preset15Label2;
		private System.Windows.Forms.Label _preset15Label;
		private System.Windows.Forms.Label _preset14Label2;
		private System.Windows.Forms.Label _preset14Label;
		private System.Windows.Forms.Label _preset13Label2;
		private System.Windows.Forms.Label _preset13Label;
		private System.Windows.Forms.Label _preset12Label2;
		private System.Windows.Forms.Label _preset12Label;
		private System.Windows.Forms.Label _preset11Label2;
		private System.Windows.Forms.Label _preset11Label;
		private System.Windows.Forms.Label _preset10Label2;
		private System.Windows.Forms.Label _preset10Label;
		private System.Windows.Forms.Label _preset9Label2;
		private System.Windows.Forms.Label _preset9Label;
		private System.Windows.Forms.Label _preset8Label2;
		private System.Windows.Forms.Label _preset8Label;
		private System.Windows.Forms.Label _preset7Label2;
		private System.Windows.Forms.Label _preset7Label;
		private System.Windows.Forms.Label _preset6Label2;
		private System.Windows.Forms.Label _preset6Label;
		private System.Windows.Forms.Label _preset5Label2;
		private System.Windows.Forms.Label _preset5Label;
		private System.Windows.Forms.Label _preset4Label2;
		private System.Windows.Forms.Label _preset4Label;
		private System.Windows.Forms.Label _preset3Label2;
		private System.Windows.Forms.Label _preset3Label;
		private System.Windows.Forms.Label _preset2Label2;
		private System.Windows.Forms.Label _preset2Label;
		private System.Windows.Forms.Label _preset1Label2;
		private System.Windows.Forms.Label _preset1Label;
		private System.Windows.Forms.Label _preset0Label2;
		private System.Windows.Forms.Label _preset0Label;
		private System.Windows.Forms.Label _Label12;
		private System.Windows.Forms.Panel _pnlPresetFreqs;
		private System.Windows.Forms.Panel _pnlExternalFreq;
		private System.Windows.Forms.Label _Label13;
		private System.Windows.Forms.Panel _pnlDeviceLogix;
		private System.Windows.Forms.Label _Label14;
		private System.Windows.Forms.Panel _pnlAnalogMult;
		private System.Windows.Forms.Label _speedcommandLabel;
		private System.Windows.Forms.Label _Label15;
		private System.Windows.Forms.Label _AmpsMultLabel;
		private System.Windows.Forms.Label _Label16;
		private System.Windows.Forms.Label _VoltsMultLabel;
		private System.Windows.Forms.Label _Label17;
		private System.Windows.Forms.Label _Label18;
		private System.Windows.Forms.Panel _pnlPID1;
		private RADrvWizardControls.ParameterComboBox _cmbPIDRefSel;
		private System.Windows.Forms.Label _lblPIDRefSelect;
		private System.Windows.Forms.Label _lblPIDTrimLo2;
		private System.Windows.Forms.Label _lblPIDTrimLo;
		private RADrvWizardControls.ParameterTextBox _txtPIDTrimLo;
		private System.Windows.Forms.Label _lblPIDTrimHi2;
		private RADrvWizardControls.ParameterComboBox _cmbPIDFdbackSel;
		private System.Windows.Forms.Label _lblPIDTrimHi;
		private System.Windows.Forms.Label _lblPIDFdbackSel;
		private RADrvWizardControls.ParameterTextBox _txtPIDTrimHi;
		private RADrvWizardControls.ParameterComboBox _cmbPIDTrimSel;
		private System.Windows.Forms.Label _lblPIDTrimSel;
		private System.Windows.Forms.Label _Label23;
		private System.Windows.Forms.Label _lblPIDIntegTime;
		private RADrvWizardControls.ParameterTextBox _txtPIDIntegTime;
		private System.Windows.Forms.Label _lblPIDPropGain;
		private RADrvWizardControls.ParameterTextBox _txtPIDPropGain;
		private System.Windows.Forms.Label _lblPIDDiffRate;
		private System.Windows.Forms.Label _lblPIDInvertErr;
		private System.Windows.Forms.Label _lblPIDPreload;
		private RADrvWizardControls.ParameterTextBox _txtPIDPreload;
		private System.Windows.Forms.Label _lblPIDDeadband;
		private RADrvWizardControls.ParameterTextBox _txtPIDDeadband;
		private System.Windows.Forms.Label _lblPIDSetpoint;
		private RADrvWizardControls.ParameterTextBox _txtPIDDiffRate;
		private System.Windows.Forms.Panel _pnlMOP;
		private RADrvWizardControls.ParameterComboBox _cmbMOPResetSel;
		private System.Windows.Forms.Label _lblMOPResetSel;
		private RADrvWizardControls.ParameterComboBox _cmbMOPPreload;
		private System.Windows.Forms.Label _lblMOPPreload;
		private RADrvWizardControls.ParameterTextBox _txtMOPTime;
		private System.Windows.Forms.Label _lblMOPTime;
		private System.Windows.Forms.Panel _pnlPulse;
		private RADrvWizardControls.ParameterTextBox _txtPulse;
		private System.Windows.Forms.Label _lblPulse;
		private System.Windows.Forms.Label _Label20;
		private System.Windows.Forms.Panel _pnlPositioning;
		private System.Windows.Forms.Label _Label22;
		private System.Windows.Forms.Panel _pnlDrivePot;
		private System.Windows.Forms.PictureBox _PictureBox3;
		private System.Windows.Forms.Label _infoLabel;
		private System.Windows.Forms.Panel _pnlEtherNetIP;
		private System.Windows.Forms.Label _Label3;
		private System.Windows.Forms.Label _Label1;
		private System.Windows.Forms.Panel _pnlInternalFreq;
		private System.Windows.Forms.Label _Label8;
		private System.Windows.Forms.Panel _pnlEncoder;
		private RADrvWizardControls.ParameterTextBox _txtEncoderPPR;
		private System.Windows.Forms.Label _lblEncoderPPR;
		private System.Windows.Forms.Label _Label24;
		private System.Windows.Forms.Panel _pnlSpeedRef1;
		private System.Windows.Forms.Panel _pnlSpeedRef2;
		private System.Windows.Forms.Panel _pnlSpeedRef3;
		private System.Windows.Forms.Label _lblSpeedReference3ErrorLabel;
		private System.Windows.Forms.Label _lblSpeedReferenceErrorLabel;
		private System.Windows.Forms.Label _lblSpeedReference2ErrorLabel;
		private System.Windows.Forms.Panel _pnlAnalogVContainer;
		private System.Windows.Forms.Panel _pnlPID2;
		private System.Windows.Forms.Label _lblPID2InvertErr;
		private System.Windows.Forms.Label _lblPID2Preload;
		private System.Windows.Forms.Label _lblPID2Deadband;
		private System.Windows.Forms.Label _lblPID2Setpoint;
		private RADrvWizardControls.ParameterTextBox _txtPID2DiffRate;
		private System.Windows.Forms.Label _lblPID2DiffRate;
		private System.Windows.Forms.Label _Label21;
		private System.Windows.Forms.Label _lblPID2IntegTime;
		private RADrvWizardControls.ParameterTextBox _txtPID2IntegTime;
		private System.Windows.Forms.Label _lblPID2PropGain;
		private RADrvWizardControls.ParameterTextBox _txtPID2PropGain;
		private System.Windows.Forms.Label _lblPID2TrimLo2;
		private System.Windows.Forms.Label _lblPID2TrimLo;
		private RADrvWizardControls.ParameterTextBox _txtPID2TrimLo;
		private System.Windows.Forms.Label _lblPID2TrimHi2;
		private RADrvWizardControls.ParameterComboBox _cmbPID2FdbckSel;
		private System.Windows.Forms.Label _lblPID2TrimHi;
		private System.Windows.Forms.Label _lblPID2FdbckSel;
		private RADrvWizardControls.ParameterTextBox _txtPID2TrimHi;
		private RADrvWizardControls.ParameterComboBox _cmbPID2TrimSel;
		private System.Windows.Forms.Label _lblPID2TrimSel;
		private RADrvWizardControls.ParameterComboBox _cmbPID2RefSel;
		private System.Windows.Forms.Label _lblPID2RefSel;
		private System.Windows.Forms.Panel _pnlAnalogAContainer;
		private System.Windows.Forms.Panel _Panel2;
		private System.Windows.Forms.Label _lblAnalogALoss;
		private RADrvWizardControls.ParameterComboBox _cmbAnalogALoss;
		private System.Windows.Forms.Panel _Panel3;
		private RADrvWizardControls.ParameterTextBox _ParameterTextBox1;
		private RADrvWizardControls.ParameterTextBox _ParameterTextBox2;
		private System.Windows.Forms.Label _lblLineLowA;
		private System.Windows.Forms.Label _Label11;
		private System.Windows.Forms.Label _Label19;
		private System.Windows.Forms.Label _lblLineHighA;
		private System.Windows.Forms.Label _Label26;
		private System.Windows.Forms.GroupBox _GroupBox2;
		private System.Windows.Forms.Label _lblAHi;
		private System.Windows.Forms.Label _lblALo;
		private RADrvWizardControls.ParameterTextBox _txtLineLowA;
		private RADrvWizardControls.ParameterTextBox _txtLineHighA;
		private RADrvWizardControls.ParameterTextBox _ParameterTextBox7;
		private RADrvWizardControls.ParameterTextBox _ParameterTextBox8;
		private System.Windows.Forms.Label _AnalogValueA;
		private System.Windows.Forms.Label _Label32;
	}
}
