/*
 * Builds a startup wizard page where the user sets a drive's start and stop inputs, the functions
 * of four digital inputs and eight preset values, and sees the live on/off state of those four
 * inputs. The constructor that takes the parent wizard points every parameter control at the
 * wizard's port. OnLoad then adds tooltips built from cached parameter names. OnPageShow starts a
 * background thread that reads parameter 14 every 500 ms and colours four indicator boxes from the
 * last four characters of its string. Colour changes are marshalled back to the UI thread, and
 * OnPageUnshow clears the shared IndicatorUpdate flag and joins or aborts the thread through
 * CloseThread.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using RADrvWizardControls;
using ZenmeTro;
namespace PF40PStartupWizard
{
/// <summary>
/// Wizard page whose ParameterComboBox and ParameterTextBox controls are each bound by
/// ParameterNumber to one drive parameter: start 36, stop 37, digital inputs 51 to 54, presets 70
/// to 77. The PictureBox indicators, divider lines and labels hold no parameter.
/// </summary>
public class PF40P_DigitalIn_Page : RADrvWizardControls.WizardPage
{
	
	#region "Designer Variables, Properties, And Methods"
	
	// Required by the Windows Form Designer
	private System.ComponentModel.IContainer components;
	
	/// <summary>
	/// Each designer control is stored in a private field behind a virtual property whose setter is
	/// synchronized on the page instance. InitializeComponent assigns them through these
	/// properties, and IndicatorUpdater writes the indicator properties back from its worker
	/// thread.
	/// </summary>
	private System.Windows.Forms.Label _startLabel;
	protected virtual System.Windows.Forms.Label startLabel
	{
		get
		{
			return _startLabel;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_startLabel = value;
		}
	}
	private System.Windows.Forms.Label _stopLabel;
	protected virtual System.Windows.Forms.Label stopLabel
	{
		get
		{
			return _stopLabel;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_stopLabel = value;
		}
	}
	private System.Windows.Forms.Label _directionLabel;
	protected virtual System.Windows.Forms.Label directionLabel
	{
		get
		{
			return _directionLabel;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_directionLabel = value;
		}
	}
	private System.Windows.Forms.Label _digin1Label;
	protected virtual System.Windows.Forms.Label digin1Label
	{
		get
		{
			return _digin1Label;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_digin1Label = value;
		}
	}
	private System.Windows.Forms.Label _digin2Label;
	protected virtual System.Windows.Forms.Label digin2Label
	{
		get
		{
			return _digin2Label;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_digin2Label = value;
		}
	}
	
	private RADrvWizardControls.ParameterComboBox _digin1ComboBox;
	protected virtual RADrvWizardControls.ParameterComboBox digin1ComboBox
	{
		get
		{
			return _digin1ComboBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_digin1ComboBox = value;
		}
	}
	
	private RADrvWizardControls.ParameterComboBox _digin2ComboBox;
	protected virtual RADrvWizardControls.ParameterComboBox digin2ComboBox
	{
		get
		{
			return _digin2ComboBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_digin2ComboBox = value;
		}
	}
	private System.Windows.Forms.Label _titleLabel;
	protected virtual System.Windows.Forms.Label titleLabel
	{
		get
		{
			return _titleLabel;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_titleLabel = value;
		}
	}
	private System.Windows.Forms.Label _Label12;
	protected virtual System.Windows.Forms.Label Label12
	{
		get
		{
			return _Label12;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_Label12 = value;
		}
	}
	private System.Windows.Forms.PictureBox _line1;
	protected virtual System.Windows.Forms.PictureBox line1
	{
		get
		{
			return _line1;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_line1 = value;
		}
	}
	private System.Windows.Forms.PictureBox _line2;
	protected virtual System.Windows.Forms.PictureBox line2
	{
		get
		{
			return _line2;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_line2 = value;
		}
	}
	private System.Windows.Forms.PictureBox _line3;
	protected virtual System.Windows.Forms.PictureBox line3
	{
		get
		{
			return _line3;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_line3 = value;
		}
	}
	private System.Windows.Forms.PictureBox _line4;
	protected virtual System.Windows.Forms.PictureBox line4
	{
		get
		{
			return _line4;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_line4 = value;
		}
	}
	private System.Windows.Forms.PictureBox _line5;
	protected virtual System.Windows.Forms.PictureBox line5
	{
		get
		{
			return _line5;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_line5 = value;
		}
	}
	private System.Windows.Forms.PictureBox _line6;
	protected virtual System.Windows.Forms.PictureBox line6
	{
		get
		{
			return _line6;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_line6 = value;
		}
	}
	private System.Windows.Forms.PictureBox _TerminalBlock;
	protected virtual System.Windows.Forms.PictureBox TerminalBlock
	{
		get
		{
			return _TerminalBlock;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_TerminalBlock = value;
		}
	}
	private System.Windows.Forms.Label _Label2;
	internal virtual System.Windows.Forms.Label Label2
	{
		get
		{
			return _Label2;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_Label2 = value;
		}
	}
	
	private RADrvWizardControls.ParameterTextBox _preset0TextBox;
	internal virtual RADrvWizardControls.ParameterTextBox preset0TextBox
	{
		get
		{
			return _preset0TextBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset0TextBox = value;
		}
	}
	private System.Windows.Forms.Label _preset0Label;
	internal virtual System.Windows.Forms.Label preset0Label
	{
		get
		{
			return _preset0Label;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset0Label = value;
		}
	}
	private System.Windows.Forms.Label _preset0Label2;
	internal virtual System.Windows.Forms.Label preset0Label2
	{
		get
		{
			return _preset0Label2;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset0Label2 = value;
		}
	}
	private System.Windows.Forms.Label _preset1Label2;
	internal virtual System.Windows.Forms.Label preset1Label2
	{
		get
		{
			return _preset1Label2;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset1Label2 = value;
		}
	}
	private System.Windows.Forms.Label _preset1Label;
	internal virtual System.Windows.Forms.Label preset1Label
	{
		get
		{
			return _preset1Label;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset1Label = value;
		}
	}
	
	private RADrvWizardControls.ParameterTextBox _preset1TextBox;
	internal virtual RADrvWizardControls.ParameterTextBox preset1TextBox
	{
		get
		{
			return _preset1TextBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset1TextBox = value;
		}
	}
	private System.Windows.Forms.Label _preset2Label2;
	internal virtual System.Windows.Forms.Label preset2Label2
	{
		get
		{
			return _preset2Label2;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset2Label2 = value;
		}
	}
	private System.Windows.Forms.Label _preset2Label;
	internal virtual System.Windows.Forms.Label preset2Label
	{
		get
		{
			return _preset2Label;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset2Label = value;
		}
	}
	
	private RADrvWizardControls.ParameterTextBox _preset2TextBox;
	internal virtual RADrvWizardControls.ParameterTextBox preset2TextBox
	{
		get
		{
			return _preset2TextBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset2TextBox = value;
		}
	}
	private System.Windows.Forms.Label _preset3Label2;
	internal virtual System.Windows.Forms.Label preset3Label2
	{
		get
		{
			return _preset3Label2;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset3Label2 = value;
		}
	}
	private System.Windows.Forms.Label _preset3Label;
	internal virtual System.Windows.Forms.Label preset3Label
	{
		get
		{
			return _preset3Label;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset3Label = value;
		}
	}
	
	private RADrvWizardControls.ParameterTextBox _preset3TextBox;
	internal virtual RADrvWizardControls.ParameterTextBox preset3TextBox
	{
		get
		{
			return _preset3TextBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset3TextBox = value;
		}
	}
	private System.Windows.Forms.Label _diginnum1;
	protected virtual System.Windows.Forms.Label diginnum1
	{
		get
		{
			return _diginnum1;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_diginnum1 = value;
		}
	}
	private System.Windows.Forms.Label _diginnum2;
	protected virtual System.Windows.Forms.Label diginnum2
	{
		get
		{
			return _diginnum2;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_diginnum2 = value;
		}
	}
	private System.Windows.Forms.Label _diginnum3;
	protected virtual System.Windows.Forms.Label diginnum3
	{
		get
		{
			return _diginnum3;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_diginnum3 = value;
		}
	}
	private System.Windows.Forms.Label _diginnum4;
	protected virtual System.Windows.Forms.Label diginnum4
	{
		get
		{
			return _diginnum4;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_diginnum4 = value;
		}
	}
	private System.Windows.Forms.Label _diginnum5;
	protected virtual System.Windows.Forms.Label diginnum5
	{
		get
		{
			return _diginnum5;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_diginnum5 = value;
		}
	}
	private System.Windows.Forms.Label _diginnum6;
	protected virtual System.Windows.Forms.Label diginnum6
	{
		get
		{
			return _diginnum6;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_diginnum6 = value;
		}
	}
	/// <summary>
	/// Indicator for digital input 1, starting Silver, which IndicatorUpdater recolours from the
	/// last character of parameter 14's string.
	/// </summary>
	private System.Windows.Forms.PictureBox _DigIn1Indicator;
	internal virtual System.Windows.Forms.PictureBox DigIn1Indicator
	{
		get
		{
			return _DigIn1Indicator;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_DigIn1Indicator = value;
		}
	}
	
	private RADrvWizardControls.ParameterComboBox _stopComboBox;
	protected virtual RADrvWizardControls.ParameterComboBox stopComboBox
	{
		get
		{
			return _stopComboBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_stopComboBox = value;
		}
	}
	
	private RADrvWizardControls.ParameterComboBox _startComboBox;
	protected virtual RADrvWizardControls.ParameterComboBox startComboBox
	{
		get
		{
			return _startComboBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_startComboBox = value;
		}
	}
	private System.Windows.Forms.PictureBox _DigIn3Indicator;
	internal virtual System.Windows.Forms.PictureBox DigIn3Indicator
	{
		get
		{
			return _DigIn3Indicator;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_DigIn3Indicator = value;
		}
	}
	private System.Windows.Forms.PictureBox _line7;
	protected virtual System.Windows.Forms.PictureBox line7
	{
		get
		{
			return _line7;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_line7 = value;
		}
	}
	
	private RADrvWizardControls.ParameterComboBox _digin3ComboBox;
	protected virtual RADrvWizardControls.ParameterComboBox digin3ComboBox
	{
		get
		{
			return _digin3ComboBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_digin3ComboBox = value;
		}
	}
	private System.Windows.Forms.Label _digin3Label;
	protected virtual System.Windows.Forms.Label digin3Label
	{
		get
		{
			return _digin3Label;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_digin3Label = value;
		}
	}
	private System.Windows.Forms.Label _diginnum7;
	protected virtual System.Windows.Forms.Label diginnum7
	{
		get
		{
			return _diginnum7;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_diginnum7 = value;
		}
	}
	private System.Windows.Forms.PictureBox _DigIn4Indicator;
	internal virtual System.Windows.Forms.PictureBox DigIn4Indicator
	{
		get
		{
			return _DigIn4Indicator;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_DigIn4Indicator = value;
		}
	}
	private System.Windows.Forms.PictureBox _line8;
	protected virtual System.Windows.Forms.PictureBox line8
	{
		get
		{
			return _line8;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_line8 = value;
		}
	}
	
	private RADrvWizardControls.ParameterComboBox _digin4ComboBox;
	protected virtual RADrvWizardControls.ParameterComboBox digin4ComboBox
	{
		get
		{
			return _digin4ComboBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_digin4ComboBox = value;
		}
	}
	private System.Windows.Forms.Label _digin4Label;
	protected virtual System.Windows.Forms.Label digin4Label
	{
		get
		{
			return _digin4Label;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_digin4Label = value;
		}
	}
	private System.Windows.Forms.Label _diginnum8;
	protected virtual System.Windows.Forms.Label diginnum8
	{
		get
		{
			return _diginnum8;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_diginnum8 = value;
		}
	}
	private System.Windows.Forms.PictureBox _line9;
	protected virtual System.Windows.Forms.PictureBox line9
	{
		get
		{
			return _line9;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_line9 = value;
		}
	}
	private System.Windows.Forms.Label _Label6;
	protected virtual System.Windows.Forms.Label Label6
	{
		get
		{
			return _Label6;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_Label6 = value;
		}
	}
	private System.Windows.Forms.Label _diginnum9;
	protected virtual System.Windows.Forms.Label diginnum9
	{
		get
		{
			return _diginnum9;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_diginnum9 = value;
		}
	}
	private System.Windows.Forms.Label _preset7Label2;
	internal virtual System.Windows.Forms.Label preset7Label2
	{
		get
		{
			return _preset7Label2;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset7Label2 = value;
		}
	}
	private System.Windows.Forms.Label _preset7Label;
	internal virtual System.Windows.Forms.Label preset7Label
	{
		get
		{
			return _preset7Label;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset7Label = value;
		}
	}
	
	private RADrvWizardControls.ParameterTextBox _preset7TextBox;
	internal virtual RADrvWizardControls.ParameterTextBox preset7TextBox
	{
		get
		{
			return _preset7TextBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset7TextBox = value;
		}
	}
	private System.Windows.Forms.Label _preset6Label2;
	internal virtual System.Windows.Forms.Label preset6Label2
	{
		get
		{
			return _preset6Label2;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset6Label2 = value;
		}
	}
	private System.Windows.Forms.Label _preset6Label;
	internal virtual System.Windows.Forms.Label preset6Label
	{
		get
		{
			return _preset6Label;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset6Label = value;
		}
	}
	
	private RADrvWizardControls.ParameterTextBox _preset6TextBox;
	internal virtual RADrvWizardControls.ParameterTextBox preset6TextBox
	{
		get
		{
			return _preset6TextBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset6TextBox = value;
		}
	}
	private System.Windows.Forms.Label _preset5Label2;
	internal virtual System.Windows.Forms.Label preset5Label2
	{
		get
		{
			return _preset5Label2;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset5Label2 = value;
		}
	}
	private System.Windows.Forms.Label _preset5Label;
	internal virtual System.Windows.Forms.Label preset5Label
	{
		get
		{
			return _preset5Label;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset5Label = value;
		}
	}
	
	private RADrvWizardControls.ParameterTextBox _preset5TextBox;
	internal virtual RADrvWizardControls.ParameterTextBox preset5TextBox
	{
		get
		{
			return _preset5TextBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset5TextBox = value;
		}
	}
	private System.Windows.Forms.Label _preset4Label2;
	internal virtual System.Windows.Forms.Label preset4Label2
	{
		get
		{
			return _preset4Label2;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset4Label2 = value;
		}
	}
	private System.Windows.Forms.Label _preset4Label;
	internal virtual System.Windows.Forms.Label preset4Label
	{
		get
		{
			return _preset4Label;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset4Label = value;
		}
	}
	
	private RADrvWizardControls.ParameterTextBox _preset4TextBox;
	internal virtual RADrvWizardControls.ParameterTextBox preset4TextBox
	{
		get
		{
			return _preset4TextBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_preset4TextBox = value;
		}
	}
	private System.Windows.Forms.PictureBox _DigIn2Indicator;
	internal virtual System.Windows.Forms.PictureBox DigIn2Indicator
	{
		get
		{
			return _DigIn2Indicator;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_DigIn2Indicator = value;
		}
	}
	
	//Required by the Windows Form Designer
	[DebuggerStepThrough()]
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF40P_DigitalIn_Page));
		this.titleLabel = new System.Windows.Forms.Label();
		this.startLabel = new System.Windows.Forms.Label();
		this.stopLabel = new System.Windows.Forms.Label();
		this.directionLabel = new System.Windows.Forms.Label();
		this.digin1Label = new System.Windows.Forms.Label();
		this.digin2Label = new System.Windows.Forms.Label();
		this.digin1ComboBox = new RADrvWizardControls.ParameterComboBox();
		this.digin2ComboBox = new RADrvWizardControls.ParameterComboBox();
		this.TerminalBlock = new System.Windows.Forms.PictureBox();
		this.Label12 = new System.Windows.Forms.Label();
		this.line1 = new System.Windows.Forms.PictureBox();
		this.diginnum1 = new System.Windows.Forms.Label();
		this.line2 = new System.Windows.Forms.PictureBox();
		this.diginnum2 = new System.Windows.Forms.Label();
		this.line3 = new System.Windows.Forms.PictureBox();
		this.diginnum3 = new System.Windows.Forms.Label();
		this.line4 = new System.Windows.Forms.PictureBox();
		this.diginnum4 = new System.Windows.Forms.Label();
		this.line5 = new System.Windows.Forms.PictureBox();
		this.diginnum5 = new System.Windows.Forms.Label();
		this.line6 = new System.Windows.Forms.PictureBox();
		this.diginnum6 = new System.Windows.Forms.Label();
		this.preset0TextBox = new ParameterTextBox();
		this.Label2 = new System.Windows.Forms.Label();
		this.preset0Label = new System.Windows.Forms.Label();
		this.preset0Label2 = new System.Windows.Forms.Label();
		this.preset1Label2 = new System.Windows.Forms.Label();
		this.preset1Label = new System.Windows.Forms.Label();
		this.preset1TextBox = new ParameterTextBox();
		this.preset2Label2 = new System.Windows.Forms.Label();
		this.preset2Label = new System.Windows.Forms.Label();
		this.preset2TextBox = new ParameterTextBox();
		this.preset3Label2 = new System.Windows.Forms.Label();
		this.preset3Label = new System.Windows.Forms.Label();
		this.preset3TextBox = new ParameterTextBox();
		this.DigIn1Indicator = new System.Windows.Forms.PictureBox();
		this.DigIn2Indicator = new System.Windows.Forms.PictureBox();
		this.stopComboBox = new RADrvWizardControls.ParameterComboBox();
		this.startComboBox = new RADrvWizardControls.ParameterComboBox();
		this.DigIn3Indicator = new System.Windows.Forms.PictureBox();
		this.line7 = new System.Windows.Forms.PictureBox();
		this.digin3ComboBox = new RADrvWizardControls.ParameterComboBox();
		this.digin3Label = new System.Windows.Forms.Label();
		this.diginnum7 = new System.Windows.Forms.Label();
		this.DigIn4Indicator = new System.Windows.Forms.PictureBox();
		this.line8 = new System.Windows.Forms.PictureBox();
		this.digin4ComboBox = new RADrvWizardControls.ParameterComboBox();
		this.digin4Label = new System.Windows.Forms.Label();
		this.diginnum8 = new System.Windows.Forms.Label();
		this.line9 = new System.Windows.Forms.PictureBox();
		this.Label6 = new System.Windows.Forms.Label();
		this.diginnum9 = new System.Windows.Forms.Label();
		this.preset7Label2 = new System.Windows.Forms.Label();
		this.preset7Label = new System.Windows.Forms.Label();
		this.preset7TextBox = new ParameterTextBox();
		this.preset6Label2 = new System.Windows.Forms.Label();
		this.preset6Label = new System.Windows.Forms.Label();
		this.preset6TextBox = new ParameterTextBox();
		this.preset5Label2 = new System.Windows.Forms.Label();
		this.preset5Label = new System.Windows.Forms.Label();
		this.preset5TextBox = new ParameterTextBox();
		this.preset4Label2 = new System.Windows.Forms.Label();
		this.preset4Label = new System.Windows.Forms.Label();
		this.preset4TextBox = new ParameterTextBox();
		((System.ComponentModel.ISupportInitialize) this.TerminalBlock).BeginInit();
		((System.ComponentModel.ISupportInitialize) this.line1).BeginInit();
		((System.ComponentModel.ISupportInitialize) this.line2).BeginInit();
		((System.ComponentModel.ISupportInitialize) this.line3).BeginInit();
		((System.ComponentModel.ISupportInitialize) this.line4).BeginInit();
		((System.ComponentModel.ISupportInitialize) this.line5).BeginInit();
		((System.ComponentModel.ISupportInitialize) this.line6).BeginInit();
		((System.ComponentModel.ISupportInitialize) this.DigIn1Indicator).BeginInit();
		((System.ComponentModel.ISupportInitialize) this.DigIn2Indicator).BeginInit();
		((System.ComponentModel.ISupportInitialize) this.DigIn3Indicator).BeginInit();
		((System.ComponentModel.ISupportInitialize) this.line7).BeginInit();
		((System.ComponentModel.ISupportInitialize) this.DigIn4Indicator).BeginInit();
		((System.ComponentModel.ISupportInitialize) this.line8).BeginInit();
		((System.ComponentModel.ISupportInitialize) this.line9).BeginInit();
		this.SuspendLayout();
		// 
		// titleLabel
		// 
		this.titleLabel.AccessibleDescription = null;
		this.titleLabel.AccessibleName = null;
		resources.ApplyResources(this.titleLabel, "titleLabel");
		this.titleLabel.Name = "titleLabel";
		// 
		// startLabel
		// 
		this.startLabel.AccessibleDescription = null;
		this.startLabel.AccessibleName = null;
		resources.ApplyResources(this.startLabel, "startLabel");
		this.startLabel.Font = null;
		this.startLabel.Name = "startLabel";
		// 
		// stopLabel
		// 
		this.stopLabel.AccessibleDescription = null;
		this.stopLabel.AccessibleName = null;
		resources.ApplyResources(this.stopLabel, "stopLabel");
		this.stopLabel.Font = null;
		this.stopLabel.Name = "stopLabel";
		// 
		// directionLabel
		// 
		this.directionLabel.AccessibleDescription = null;
		this.directionLabel.AccessibleName = null;
		resources.ApplyResources(this.directionLabel, "directionLabel");
		this.directionLabel.Font = null;
		this.directionLabel.Name = "directionLabel";
		// 
		// digin1Label
		// 
		this.digin1Label.AccessibleDescription = null;
		this.digin1Label.AccessibleName = null;
		resources.ApplyResources(this.digin1Label, "digin1Label");
		this.digin1Label.Font = null;
		this.digin1Label.Name = "digin1Label";
		// 
		// digin2Label
		// 
		this.digin2Label.AccessibleDescription = null;
		this.digin2Label.AccessibleName = null;
		resources.ApplyResources(this.digin2Label, "digin2Label");
		this.digin2Label.Font = null;
		this.digin2Label.Name = "digin2Label";
		// 
		// digin1ComboBox
		// 
		this.digin1ComboBox.AccessibleDescription = null;
		this.digin1ComboBox.AccessibleName = null;
		this.digin1ComboBox.AllowReserved = false;
		resources.ApplyResources(this.digin1ComboBox, "digin1ComboBox");
		this.digin1ComboBox.BackgroundImage = null;
		this.digin1ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		this.digin1ComboBox.Font = null;
		this.digin1ComboBox.HideReserved = true;
		this.digin1ComboBox.KeepFocusWhenInvalid = false;
		this.digin1ComboBox.Name = "digin1ComboBox";
		this.digin1ComboBox.ParameterNumber = 51;
		this.digin1ComboBox.PortNumber = ((byte) 0);
		this.digin1ComboBox.SelectedEnum = -1;
		// 
		// digin2ComboBox
		// 
		this.digin2ComboBox.AccessibleDescription = null;
		this.digin2ComboBox.AccessibleName = null;
		this.digin2ComboBox.AllowReserved = false;
		resources.ApplyResources(this.digin2ComboBox, "digin2ComboBox");
		this.digin2ComboBox.BackgroundImage = null;
		this.digin2ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		this.digin2ComboBox.Font = null;
		this.digin2ComboBox.HideReserved = true;
		this.digin2ComboBox.KeepFocusWhenInvalid = false;
		this.digin2ComboBox.Name = "digin2ComboBox";
		this.digin2ComboBox.ParameterNumber = 52;
		this.digin2ComboBox.PortNumber = ((byte) 0);
		this.digin2ComboBox.SelectedEnum = -1;
		// 
		// TerminalBlock
		// 
		this.TerminalBlock.AccessibleDescription = null;
		this.TerminalBlock.AccessibleName = null;
		resources.ApplyResources(this.TerminalBlock, "TerminalBlock");
		this.TerminalBlock.BackgroundImage = null;
		this.TerminalBlock.Font = null;
		this.TerminalBlock.ImageLocation = null;
		this.TerminalBlock.Name = "TerminalBlock";
		this.TerminalBlock.TabStop = false;
		// 
		// Label12
		// 
		this.Label12.AccessibleDescription = null;
		this.Label12.AccessibleName = null;
		resources.ApplyResources(this.Label12, "Label12");
		this.Label12.Font = null;
		this.Label12.Name = "Label12";
		// 
		// line1
		// 
		this.line1.AccessibleDescription = null;
		this.line1.AccessibleName = null;
		resources.ApplyResources(this.line1, "line1");
		this.line1.BackgroundImage = null;
		this.line1.BorderStyle = BorderStyle.FixedSingle;
		this.line1.Font = null;
		this.line1.ImageLocation = null;
		this.line1.Name = "line1";
		this.line1.TabStop = false;
		// 
		// diginnum1
		// 
		this.diginnum1.AccessibleDescription = null;
		this.diginnum1.AccessibleName = null;
		resources.ApplyResources(this.diginnum1, "diginnum1");
		this.diginnum1.Name = "diginnum1";
		// 
		// line2
		// 
		this.line2.AccessibleDescription = null;
		this.line2.AccessibleName = null;
		resources.ApplyResources(this.line2, "line2");
		this.line2.BackgroundImage = null;
		this.line2.BorderStyle = BorderStyle.FixedSingle;
		this.line2.Font = null;
		this.line2.ImageLocation = null;
		this.line2.Name = "line2";
		this.line2.TabStop = false;
		// 
		// diginnum2
		// 
		this.diginnum2.AccessibleDescription = null;
		this.diginnum2.AccessibleName = null;
		resources.ApplyResources(this.diginnum2, "diginnum2");
		this.diginnum2.Name = "diginnum2";
		// 
		// line3
		// 
		this.line3.AccessibleDescription = null;
		this.line3.AccessibleName = null;
		resources.ApplyResources(this.line3, "line3");
		this.line3.BackgroundImage = null;
		this.line3.BorderStyle = BorderStyle.FixedSingle;
		this.line3.Font = null;
		this.line3.ImageLocation = null;
		this.line3.Name = "line3";
		this.line3.TabStop = false;
		// 
		// diginnum3
		// 
		this.diginnum3.AccessibleDescription = null;
		this.diginnum3.AccessibleName = null;
		resources.ApplyResources(this.diginnum3, "diginnum3");
		this.diginnum3.Name = "diginnum3";
		// 
		// line4
		// 
		this.line4.AccessibleDescription = null;
		this.line4.AccessibleName = null;
		resources.ApplyResources(this.line4, "line4");
		this.line4.BackgroundImage = null;
		this.line4.BorderStyle = BorderStyle.FixedSingle;
		this.line4.Font = null;
		this.line4.ImageLocation = null;
		this.line4.Name = "line4";
		this.line4.TabStop = false;
		// 
		// diginnum4
		// 
		this.diginnum4.AccessibleDescription = null;
		this.diginnum4.AccessibleName = null;
		resources.ApplyResources(this.diginnum4, "diginnum4");
		this.diginnum4.Name = "diginnum4";
		// 
		// line5
		// 
		this.line5.AccessibleDescription = null;
		this.line5.AccessibleName = null;
		resources.ApplyResources(this.line5, "line5");
		this.line5.BackgroundImage = null;
		this.line5.BorderStyle = BorderStyle.FixedSingle;
		this.line5.Font = null;
		this.line5.ImageLocation = null;
		this.line5.Name = "line5";
		this.line5.TabStop = false;
		// 
		// diginnum5
		// 
		this.diginnum5.AccessibleDescription = null;
		this.diginnum5.AccessibleName = null;
		resources.ApplyResources(this.diginnum5, "diginnum5");
		this.diginnum5.Name = "diginnum5";
		// 
		// line6
		// 
		this.line6.AccessibleDescription = null;
		this.line6.AccessibleName = null;
		resources.ApplyResources(this.line6, "line6");
		this.line6.BackgroundImage = null;
		this.line6.BorderStyle = BorderStyle.FixedSingle;
		this.line6.Font = null;
		this.line6.ImageLocation = null;
		this.line6.Name = "line6";
		this.line6.TabStop = false;
		// 
		// diginnum6
		// 
		this.diginnum6.AccessibleDescription = null;
		this.diginnum6.AccessibleName = null;
		resources.ApplyResources(this.diginnum6, "diginnum6");
		this.diginnum6.Name = "diginnum6";
		// 
		// preset0TextBox
		// 
		this.preset0TextBox.AccessibleDescription = null;
		this.preset0TextBox.AccessibleName = null;
		resources.ApplyResources(this.preset0TextBox, "preset0TextBox");
		this.preset0TextBox.BackgroundImage = null;
		this.preset0TextBox.Font = null;
		this.preset0TextBox.KeepFocusWhenInvalid = false;
		this.preset0TextBox.Name = "preset0TextBox";
		this.preset0TextBox.OverrideParameterBounds = false;
		this.preset0TextBox.ParameterNumber = 70;
		this.preset0TextBox.PortNumber = ((byte) 0);
		this.preset0TextBox.UserEngMaxValue = "0";
		this.preset0TextBox.UserEngMinValue = "0";
		this.preset0TextBox.UserInternalMaxValue = 0;
		this.preset0TextBox.UserInternalMinValue = 0;
		// 
		// Label2
		// 
		this.Label2.AccessibleDescription = null;
		this.Label2.AccessibleName = null;
		resources.ApplyResources(this.Label2, "Label2");
		this.Label2.Font = null;
		this.Label2.Name = "Label2";
		// 
		// preset0Label
		// 
		this.preset0Label.AccessibleDescription = null;
		this.preset0Label.AccessibleName = null;
		resources.ApplyResources(this.preset0Label, "preset0Label");
		this.preset0Label.Font = null;
		this.preset0Label.Name = "preset0Label";
		// 
		// preset0Label2
		// 
		this.preset0Label2.AccessibleDescription = null;
		this.preset0Label2.AccessibleName = null;
		resources.ApplyResources(this.preset0Label2, "preset0Label2");
		this.preset0Label2.Font = null;
		this.preset0Label2.Name = "preset0Label2";
		// 
		// preset1Label2
		// 
		this.preset1Label2.AccessibleDescription = null;
		this.preset1Label2.AccessibleName = null;
		resources.ApplyResources(this.preset1Label2, "preset1Label2");
		this.preset1Label2.Font = null;
		this.preset1Label2.Name = "preset1Label2";
		// 
		// preset1Label
		// 
		this.preset1Label.AccessibleDescription = null;
		this.preset1Label.AccessibleName = null;
		resources.ApplyResources(this.preset1Label, "preset1Label");
		this.preset1Label.Font = null;
		this.preset1Label.Name = "preset1Label";
		// 
		// preset1TextBox
		// 
		this.preset1TextBox.AccessibleDescription = null;
		this.preset1TextBox.AccessibleName = null;
		resources.ApplyResources(this.preset1TextBox, "preset1TextBox");
		this.preset1TextBox.BackgroundImage = null;
		this.preset1TextBox.Font = null;
		this.preset1TextBox.KeepFocusWhenInvalid = false;
		this.preset1TextBox.Name = "preset1TextBox";
		this.preset1TextBox.OverrideParameterBounds = false;
		this.preset1TextBox.ParameterNumber = 71;
		this.preset1TextBox.PortNumber = ((byte) 0);
		this.preset1TextBox.UserEngMaxValue = "0";
		this.preset1TextBox.UserEngMinValue = "0";
		this.preset1TextBox.UserInternalMaxValue = 0;
		this.preset1TextBox.UserInternalMinValue = 0;
		// 
		// preset2Label2
		// 
		this.preset2Label2.AccessibleDescription = null;
		this.preset2Label2.AccessibleName = null;
		resources.ApplyResources(this.preset2Label2, "preset2Label2");
		this.preset2Label2.Font = null;
		this.preset2Label2.Name = "preset2Label2";
		// 
		// preset2Label
		// 
		this.preset2Label.AccessibleDescription = null;
		this.preset2Label.AccessibleName = null;
		resources.ApplyResources(this.preset2Label, "preset2Label");
		this.preset2Label.Font = null;
		this.preset2Label.Name = "preset2Label";
		// 
		// preset2TextBox
		// 
		this.preset2TextBox.AccessibleDescription = null;
		this.preset2TextBox.AccessibleName = null;
		resources.ApplyResources(this.preset2TextBox, "preset2TextBox");
		this.preset2TextBox.BackgroundImage = null;
		this.preset2TextBox.Font = null;
		this.preset2TextBox.KeepFocusWhenInvalid = false;
		this.preset2TextBox.Name = "preset2TextBox";
		this.preset2TextBox.OverrideParameterBounds = false;
		this.preset2TextBox.ParameterNumber = 72;
		this.preset2TextBox.PortNumber = ((byte) 0);
		this.preset2TextBox.UserEngMaxValue = "0";
		this.preset2TextBox.UserEngMinValue = "0";
		this.preset2TextBox.UserInternalMaxValue = 0;
		this.preset2TextBox.UserInternalMinValue = 0;
		// 
		// preset3Label2
		// 
		this.preset3Label2.AccessibleDescription = null;
		this.preset3Label2.AccessibleName = null;
		resources.ApplyResources(this.preset3Label2, "preset3Label2");
		this.preset3Label2.Font = null;
		this.preset3Label2.Name = "preset3Label2";
		// 
		// preset3Label
		// 
		this.preset3Label.AccessibleDescription = null;
		this.preset3Label.AccessibleName = null;
		resources.ApplyResources(this.preset3Label, "preset3Label");
		this.preset3Label.Font = null;
		this.preset3Label.Name = "preset3Label";
		// 
		// preset3TextBox
		// 
		this.preset3TextBox.AccessibleDescription = null;
		this.preset3TextBox.AccessibleName = null;
		resources.ApplyResources(this.preset3TextBox, "preset3TextBox");
		this.preset3TextBox.BackgroundImage = null;
		this.preset3TextBox.Font = null;
		this.preset3TextBox.KeepFocusWhenInvalid = false;
		this.preset3TextBox.Name = "preset3TextBox";
		this.preset3TextBox.OverrideParameterBounds = false;
		this.preset3TextBox.ParameterNumber = 73;
		this.preset3TextBox.PortNumber = ((byte) 0);
		this.preset3TextBox.UserEngMaxValue = "0";
		this.preset3TextBox.UserEngMinValue = "0";
		this.preset3TextBox.UserInternalMaxValue = 0;
		this.preset3TextBox.UserInternalMinValue = 0;
		// 
		// DigIn1Indicator
		// 
		this.DigIn1Indicator.AccessibleDescription = null;
		this.DigIn1Indicator.AccessibleName = null;
		resources.ApplyResources(this.DigIn1Indicator, "DigIn1Indicator");
		this.DigIn1Indicator.BackColor = System.Drawing.Color.Silver;
		this.DigIn1Indicator.BackgroundImage = null;
		this.DigIn1Indicator.Font = null;
		this.DigIn1Indicator.ImageLocation = null;
		this.DigIn1Indicator.Name = "DigIn1Indicator";
		this.DigIn1Indicator.TabStop = false;
		// 
		// DigIn2Indicator
		// 
		this.DigIn2Indicator.AccessibleDescription = null;
		this.DigIn2Indicator.AccessibleName = null;
		resources.ApplyResources(this.DigIn2Indicator, "DigIn2Indicator");
		this.DigIn2Indicator.BackColor = System.Drawing.Color.Silver;
		this.DigIn2Indicator.BackgroundImage = null;
		this.DigIn2Indicator.Font = null;
		this.DigIn2Indicator.ImageLocation = null;
		this.DigIn2Indicator.Name = "DigIn2Indicator";
		this.DigIn2Indicator.TabStop = false;
		// 
		// stopComboBox
		// 
		this.stopComboBox.AccessibleDescription = null;
		this.stopComboBox.AccessibleName = null;
		this.stopComboBox.AllowReserved = false;
		resources.ApplyResources(this.stopComboBox, "stopComboBox");
		this.stopComboBox.BackgroundImage = null;
		this.stopComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		this.stopComboBox.Font = null;
		this.stopComboBox.HideReserved = true;
		this.stopComboBox.KeepFocusWhenInvalid = false;
		this.stopComboBox.Name = "stopComboBox";
		this.stopComboBox.ParameterNumber = 37;
		this.stopComboBox.PortNumber = ((byte) 0);
		this.stopComboBox.SelectedEnum = -1;
		// 
		// startComboBox
		// 
		this.startComboBox.AccessibleDescription = null;
		this.startComboBox.AccessibleName = null;
		this.startComboBox.AllowReserved = false;
		resources.ApplyResources(this.startComboBox, "startComboBox");
		this.startComboBox.BackgroundImage = null;
		this.startComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		this.startComboBox.Font = null;
		this.startComboBox.HideReserved = true;
		this.startComboBox.KeepFocusWhenInvalid = false;
		this.startComboBox.Name = "startComboBox";
		this.startComboBox.ParameterNumber = 36;
		this.startComboBox.PortNumber = ((byte) 0);
		this.startComboBox.SelectedEnum = -1;
		// 
		// DigIn3Indicator
		// 
		this.DigIn3Indicator.AccessibleDescription = null;
		this.DigIn3Indicator.AccessibleName = null;
		resources.ApplyResources(this.DigIn3Indicator, "DigIn3Indicator");
		this.DigIn3Indicator.BackColor = System.Drawing.Color.Silver;
		this.DigIn3Indicator.BackgroundImage = null;
		this.DigIn3Indicator.Font = null;
		this.DigIn3Indicator.ImageLocation = null;
		this.DigIn3Indicator.Name = "DigIn3Indicator";
		this.DigIn3Indicator.TabStop = false;
		// 
		// line7
		// 
		this.line7.AccessibleDescription = null;
		this.line7.AccessibleName = null;
		resources.ApplyResources(this.line7, "line7");
		this.line7.BackgroundImage = null;
		this.line7.BorderStyle = BorderStyle.FixedSingle;
		this.line7.Font = null;
		this.line7.ImageLocation = null;
		this.line7.Name = "line7";
		this.line7.TabStop = false;
		// 
		// digin3ComboBox
		// 
		this.digin3ComboBox.AccessibleDescription = null;
		this.digin3ComboBox.AccessibleName = null;
		this.digin3ComboBox.AllowReserved = false;
		resources.ApplyResources(this.digin3ComboBox, "digin3ComboBox");
		this.digin3ComboBox.BackgroundImage = null;
		this.digin3ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		this.digin3ComboBox.Font = null;
		this.digin3ComboBox.HideReserved = true;
		this.digin3ComboBox.KeepFocusWhenInvalid = false;
		this.digin3ComboBox.Name = "digin3ComboBox";
		this.digin3ComboBox.ParameterNumber = 53;
		this.digin3ComboBox.PortNumber = ((byte) 0);
		this.digin3ComboBox.SelectedEnum = -1;
		// 
		// digin3Label
		// 
		this.digin3Label.AccessibleDescription = null;
		this.digin3Label.AccessibleName = null;
		resources.ApplyResources(this.digin3Label, "digin3Label");
		this.digin3Label.Font = null;
		this.digin3Label.Name = "digin3Label";
		// 
		// diginnum7
		// 
		this.diginnum7.AccessibleDescription = null;
		this.diginnum7.AccessibleName = null;
		resources.ApplyResources(this.diginnum7, "diginnum7");
		this.diginnum7.Name = "diginnum7";
		// 
		// DigIn4Indicator
		// 
		this.DigIn4Indicator.AccessibleDescription = null;
		this.DigIn4Indicator.AccessibleName = null;
		resources.ApplyResources(this.DigIn4Indicator, "DigIn4Indicator");
		this.DigIn4Indicator.BackColor = System.Drawing.Color.Silver;
		this.DigIn4Indicator.BackgroundImage = null;
		this.DigIn4Indicator.Font = null;
		this.DigIn4Indicator.ImageLocation = null;
		this.DigIn4Indicator.Name = "DigIn4Indicator";
		this.DigIn4Indicator.TabStop = false;
		// 
		// line8
		// 
		this.line8.AccessibleDescription = null;
		this.line8.AccessibleName = null;
		resources.ApplyResources(this.line8, "line8");
		this.line8.BackgroundImage = null;
		this.line8.BorderStyle = BorderStyle.FixedSingle;
		this.line8.Font = null;
		this.line8.ImageLocation = null;
		this.line8.Name = "line8";
		this.line8.TabStop = false;
		// 
		// digin4ComboBox
		// 
		this.digin4ComboBox.AccessibleDescription = null;
		this.digin4ComboBox.AccessibleName = null;
		this.digin4ComboBox.AllowReserved = false;
		resources.ApplyResources(this.digin4ComboBox, "digin4ComboBox");
		this.digin4ComboBox.BackgroundImage = null;
		this.digin4ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		this.digin4ComboBox.Font = null;
		this.digin4ComboBox.HideReserved = true;
		this.digin4ComboBox.KeepFocusWhenInvalid = false;
		this.digin4ComboBox.Name = "digin4ComboBox";
		this.digin4ComboBox.ParameterNumber = 54;
		this.digin4ComboBox.PortNumber = ((byte) 0);
		this.digin4ComboBox.SelectedEnum = -1;
		// 
		// digin4Label
		// 
		this.digin4Label.AccessibleDescription = null;
		this.digin4Label.AccessibleName = null;
		resources.ApplyResources(this.digin4Label, "digin4Label");
		this.digin4Label.Font = null;
		this.digin4Label.Name = "digin4Label";
		// 
		// diginnum8
		// 
		this.diginnum8.AccessibleDescription = null;
		this.diginnum8.AccessibleName = null;
		resources.ApplyResources(this.diginnum8, "diginnum8");
		this.diginnum8.Name = "diginnum8";
		// 
		// line9
		// 
		this.line9.AccessibleDescription = null;
		this.line9.AccessibleName = null;
		resources.ApplyResources(this.line9, "line9");
		this.line9.BackgroundImage = null;
		this.line9.BorderStyle = BorderStyle.FixedSingle;
		this.line9.Font = null;
		this.line9.ImageLocation = null;
		this.line9.Name = "line9";
		this.line9.TabStop = false;
		// 
		// Label6
		// 
		this.Label6.AccessibleDescription = null;
		this.Label6.AccessibleName = null;
		resources.ApplyResources(this.Label6, "Label6");
		this.Label6.Font = null;
		this.Label6.Name = "Label6";
		// 
		// diginnum9
		// 
		this.diginnum9.AccessibleDescription = null;
		this.diginnum9.AccessibleName = null;
		resources.ApplyResources(this.diginnum9, "diginnum9");
		this.diginnum9.Name = "diginnum9";
		// 
		// preset7Label2
		// 
		this.preset7Label2.AccessibleDescription = null;
		this.preset7Label2.AccessibleName = null;
		resources.ApplyResources(this.preset7Label2, "preset7Label2");
		this.preset7Label2.Font = null;
		this.preset7Label2.Name = "preset7Label2";
		// 
		// preset7Label
		// 
		this.preset7Label.AccessibleDescription = null;
		this.preset7Label.AccessibleName = null;
		resources.ApplyResources(this.preset7Label, "preset7Label");
		this.preset7Label.Font = null;
		this.preset7Label.Name = "preset7Label";
		// 
		// preset7TextBox
		// 
		this.preset7TextBox.AccessibleDescription = null;
		this.preset7TextBox.AccessibleName = null;
		resources.ApplyResources(this.preset7TextBox, "preset7TextBox");
		this.preset7TextBox.BackgroundImage = null;
		this.preset7TextBox.Font = null;
		this.preset7TextBox.KeepFocusWhenInvalid = false;
		this.preset7TextBox.Name = "preset7TextBox";
		this.preset7TextBox.OverrideParameterBounds = false;
		this.preset7TextBox.ParameterNumber = 77;
		this.preset7TextBox.PortNumber = ((byte) 0);
		this.preset7TextBox.UserEngMaxValue = "0";
		this.preset7TextBox.UserEngMinValue = "0";
		this.preset7TextBox.UserInternalMaxValue = 0;
		this.preset7TextBox.UserInternalMinValue = 0;
		// 
		// preset6Label2
		// 
		this.preset6Label2.AccessibleDescription = null;
		this.preset6Label2.AccessibleName = null;
		resources.ApplyResources(this.preset6Label2, "preset6Label2");
		this.preset6Label2.Font = null;
		this.preset6Label2.Name = "preset6Label2";
		// 
		// preset6Label
		// 
		this.preset6Label.AccessibleDescription = null;
		this.preset6Label.AccessibleName = null;
		resources.ApplyResources(this.preset6Label, "preset6Label");
		this.preset6Label.Font = null;
		this.preset6Label.Name = "preset6Label";
		// 
		// preset6TextBox
		// 
		this.preset6TextBox.AccessibleDescription = null;
		this.preset6TextBox.AccessibleName = null;
		resources.ApplyResources(this.preset6TextBox, "preset6TextBox");
		this.preset6TextBox.BackgroundImage = null;
		this.preset6TextBox.Font = null;
		this.preset6TextBox.KeepFocusWhenInvalid = false;
		this.preset6TextBox.Name = "preset6TextBox";
		this.preset6TextBox.OverrideParameterBounds = false;
		this.preset6TextBox.ParameterNumber = 76;
		this.preset6TextBox.PortNumber = ((byte) 0);
		this.preset6TextBox.UserEngMaxValue = "0";
		this.preset6TextBox.UserEngMinValue = "0";
		this.preset6TextBox.UserInternalMaxValue = 0;
		this.preset6TextBox.UserInternalMinValue = 0;
		// 
		// preset5Label2
		// 
		this.preset5Label2.AccessibleDescription = null;
		this.preset5Label2.AccessibleName = null;
		resources.ApplyResources(this.preset5Label2, "preset5Label2");
		this.preset5Label2.Font = null;
		this.preset5Label2.Name = "preset5Label2";
		// 
		// preset5Label
		// 
		this.preset5Label.AccessibleDescription = null;
		this.preset5Label.AccessibleName = null;
		resources.ApplyResources(this.preset5Label, "preset5Label");
		this.preset5Label.Font = null;
		this.preset5Label.Name = "preset5Label";
		// 
		// preset5TextBox
		// 
		this.preset5TextBox.AccessibleDescription = null;
		this.preset5TextBox.AccessibleName = null;
		resources.ApplyResources(this.preset5TextBox, "preset5TextBox");
		this.preset5TextBox.BackgroundImage = null;
		this.preset5TextBox.Font = null;
		this.preset5TextBox.KeepFocusWhenInvalid = false;
		this.preset5TextBox.Name = "preset5TextBox";
		this.preset5TextBox.OverrideParameterBounds = false;
		this.preset5TextBox.ParameterNumber = 75;
		this.preset5TextBox.PortNumber = ((byte) 0);
		this.preset5TextBox.UserEngMaxValue = "0";
		this.preset5TextBox.UserEngMinValue = "0";
		this.preset5TextBox.UserInternalMaxValue = 0;
		this.preset5TextBox.UserInternalMinValue = 0;
		// 
		// preset4Label2
		// 
		this.preset4Label2.AccessibleDescription = null;
		this.preset4Label2.AccessibleName = null;
		resources.ApplyResources(this.preset4Label2, "preset4Label2");
		this.preset4Label2.Font = null;
		this.preset4Label2.Name = "preset4Label2";
		// 
		// preset4Label
		// 
		this.preset4Label.AccessibleDescription = null;
		this.preset4Label.AccessibleName = null;
		resources.ApplyResources(this.preset4Label, "preset4Label");
		this.preset4Label.Font = null;
		this.preset4Label.Name = "preset4Label";
		// 
		// preset4TextBox
		// 
		this.preset4TextBox.AccessibleDescription = null;
		this.preset4TextBox.AccessibleName = null;
		resources.ApplyResources(this.preset4TextBox, "preset4TextBox");
		this.preset4TextBox.BackgroundImage = null;
		this.preset4TextBox.Font = null;
		this.preset4TextBox.KeepFocusWhenInvalid = false;
		this.preset4TextBox.Name = "preset4TextBox";
		this.preset4TextBox.OverrideParameterBounds = false;
		this.preset4TextBox.ParameterNumber = 74;
		this.preset4TextBox.PortNumber = ((byte) 0);
		this.preset4TextBox.UserEngMaxValue = "0";
		this.preset4TextBox.UserEngMinValue = "0";
		this.preset4TextBox.UserInternalMaxValue = 0;
		this.preset4TextBox.UserInternalMinValue = 0;
		// 
		// PF40P_DigitalIn_Page
		// 
		this.AccessibleDescription = null;
		this.AccessibleName = null;
		resources.ApplyResources(this, "$this");
		this.BackgroundImage = null;
		this.Controls.Add(this.preset7Label2);
		this.Controls.Add(this.preset7Label);
		this.Controls.Add(this.preset7TextBox);
		this.Controls.Add(this.preset6Label2);
		this.Controls.Add(this.preset6Label);
		this.Controls.Add(this.preset6TextBox);
		this.Controls.Add(this.preset5Label2);
		this.Controls.Add(this.preset5Label);
		this.Controls.Add(this.preset5TextBox);
		this.Controls.Add(this.preset4Label2);
		this.Controls.Add(this.preset4Label);
		this.Controls.Add(this.preset4TextBox);
		this.Controls.Add(this.digin4ComboBox);
		this.Controls.Add(this.digin3ComboBox);
		this.Controls.Add(this.digin2ComboBox);
		this.Controls.Add(this.digin1ComboBox);
		this.Controls.Add(this.stopComboBox);
		this.Controls.Add(this.startComboBox);
		this.Controls.Add(this.line9);
		this.Controls.Add(this.Label6);
		this.Controls.Add(this.diginnum9);
		this.Controls.Add(this.DigIn4Indicator);
		this.Controls.Add(this.line8);
		this.Controls.Add(this.digin4Label);
		this.Controls.Add(this.diginnum8);
		this.Controls.Add(this.DigIn3Indicator);
		this.Controls.Add(this.line7);
		this.Controls.Add(this.digin3Label);
		this.Controls.Add(this.diginnum7);
		this.Controls.Add(this.DigIn2Indicator);
		this.Controls.Add(this.DigIn1Indicator);
		this.Controls.Add(this.preset3Label2);
		this.Controls.Add(this.preset3Label);
		this.Controls.Add(this.preset3TextBox);
		this.Controls.Add(this.preset2Label2);
		this.Controls.Add(this.preset2Label);
		this.Controls.Add(this.preset2TextBox);
		this.Controls.Add(this.preset1Label2);
		this.Controls.Add(this.preset1Label);
		this.Controls.Add(this.preset1TextBox);
		this.Controls.Add(this.preset0Label2);
		this.Controls.Add(this.preset0Label);
		this.Controls.Add(this.Label2);
		this.Controls.Add(this.preset0TextBox);
		this.Controls.Add(this.line6);
		this.Controls.Add(this.line5);
		this.Controls.Add(this.line4);
		this.Controls.Add(this.line3);
		this.Controls.Add(this.line2);
		this.Controls.Add(this.line1);
		this.Controls.Add(this.Label12);
		this.Controls.Add(this.digin2Label);
		this.Controls.Add(this.digin1Label);
		this.Controls.Add(this.directionLabel);
		this.Controls.Add(this.stopLabel);
		this.Controls.Add(this.startLabel);
		this.Controls.Add(this.titleLabel);
		this.Controls.Add(this.diginnum6);
		this.Controls.Add(this.diginnum5);
		this.Controls.Add(this.diginnum4);
		this.Controls.Add(this.diginnum3);
		this.Controls.Add(this.diginnum2);
		this.Controls.Add(this.diginnum1);
		this.Controls.Add(this.TerminalBlock);
		this.Font = null;
		this.Name = "PF40P_DigitalIn_Page";
		((System.ComponentModel.ISupportInitialize) this.TerminalBlock).EndInit();
		((System.ComponentModel.ISupportInitialize) this.line1).EndInit();
		((System.ComponentModel.ISupportInitialize) this.line2).EndInit();
		((System.ComponentModel.ISupportInitialize) this.line3).EndInit();
		((System.ComponentModel.ISupportInitialize) this.line4).EndInit();
		((System.ComponentModel.ISupportInitialize) this.line5).EndInit();
		((System.ComponentModel.ISupportInitialize) this.line6).EndInit();
		((System.ComponentModel.ISupportInitialize) this.DigIn1Indicator).EndInit();
		((System.ComponentModel.ISupportInitialize) this.DigIn2Indicator).EndInit();
		((System.ComponentModel.ISupportInitialize) this.DigIn3Indicator).EndInit();
		((System.ComponentModel.ISupportInitialize) this.line7).EndInit();
		((System.ComponentModel.ISupportInitialize) this.DigIn4Indicator).EndInit();
		((System.ComponentModel.ISupportInitialize) this.line8).EndInit();
		((System.ComponentModel.ISupportInitialize) this.line9).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	
	/// <summary>
	/// Disposes the components container only on an explicit dispose and only when it exists, then
	/// lets the base page release its own controls.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null) {
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}
	#endregion
	/// <summary>
	/// Parameterless form used by the designer; it builds the controls but leaves every parameter
	/// control on port 0 as set in InitializeComponent.
	/// </summary>
	public PF40P_DigitalIn_Page() : base()
	{
		InitializeComponent();


	}
	
	/// <summary>
	/// Passes the port number to embedded controls. The port must be set before
	/// configuration.
	/// </summary>
	public PF40P_DigitalIn_Page(TreeWizardForm parent) : this()
	{
		// The parent must be a PF40PStartupWizard, or the cast throws InvalidCastException; its
		// m_Port becomes the port that every parameter read, write and tooltip on this page uses.
		this.portNumber = (byte) ((PF40PStartupWizard) parent).m_Port;
		
		// Every parameter control was given PortNumber 0 in InitializeComponent, so each must be
		// repointed here; a control added to the page but left out of this list would keep
		// addressing port 0.
		this.digin1ComboBox.PortNumber = this.portNumber;
		this.digin2ComboBox.PortNumber = this.portNumber;
		this.preset0TextBox.PortNumber = this.portNumber;
		this.preset1TextBox.PortNumber = this.portNumber;
		this.preset2TextBox.PortNumber = this.portNumber;
		this.preset3TextBox.PortNumber = this.portNumber;
		this.stopComboBox.PortNumber = this.portNumber;
		this.startComboBox.PortNumber = this.portNumber;
		this.digin3ComboBox.PortNumber = this.portNumber;
		this.digin4ComboBox.PortNumber = this.portNumber;
		this.preset7TextBox.PortNumber = this.portNumber;
		this.preset6TextBox.PortNumber = this.portNumber;
		this.preset5TextBox.PortNumber = this.portNumber;
		this.preset4TextBox.PortNumber = this.portNumber;
	}
	
	// Prevent the indicator thread from becoming a zombie
	protected bool settingValues;
	/// <summary>
	/// Shared run flag for the polling loop: OnPageShow sets it, and CloseThread or a failed read
	/// in IndicatorUpdater clears it, which makes the loop exit at its next check.
	/// </summary>
	protected bool IndicatorUpdate;
	/// <summary>
	/// Polling thread, or null when none exists; OnPageShow creates a new one only while this is
	/// null, and CloseThread resets it to null after stopping it.
	/// </summary>
	protected Thread IndicatorThread;
	
	/// <summary>
	/// Called after page is loaded so we can do things like determine
	/// if we have sufficient permissions
	/// </summary>
	protected override void OnLoad(EventArgs e)
	{
		// In the designer the runtime wizard setup below is skipped and only the base load runs.
		if (this.DesignMode) {
			base.OnLoad(e);
			return;
		}
		// Forces each bordered divider PictureBox to 2 pixels tall at runtime, overriding the size
		// applied from resources, so it draws as a thin horizontal rule.
		this.line1.Height = 2;
		this.line2.Height = 2;
		this.line3.Height = 2;
		this.line4.Height = 2;
		this.line5.Height = 2;
		this.line6.Height = 2;
		this.line7.Height = 2;
		this.line8.Height = 2;
		this.line9.Height = 2;
		
		// Each tooltip takes the form "[P<number> - <name>]", with the name taken from the
		// wizard's cached parameter info for this page's port, so portNumber must already be set
		// by the parent constructor when the page loads.
		this.Wizard.WizardToolTip.SetToolTip(this.startLabel, "[P36 - " + this.Wizard.GetCachedParameter(this.portNumber, (byte) 36).pi.strName + "]");
		this.Wizard.WizardToolTip.SetToolTip(this.stopLabel, "[P37 - " + this.Wizard.GetCachedParameter(this.portNumber, (byte) 37).pi.strName + "]");
		this.Wizard.WizardToolTip.SetToolTip(this.digin1Label, "[P51 - " + this.Wizard.GetCachedParameter(this.portNumber, (byte) 51).pi.strName + "]");
		this.Wizard.WizardToolTip.SetToolTip(this.digin2Label, "[P52 - " + this.Wizard.GetCachedParameter(this.portNumber, (byte) 52).pi.strName + "]");
		this.Wizard.WizardToolTip.SetToolTip(this.digin3Label, "[P53 - " + this.Wizard.GetCachedParameter(this.portNumber, (byte) 53).pi.strName + "]");
		this.Wizard.WizardToolTip.SetToolTip(this.digin4Label, "[P54 - " + this.Wizard.GetCachedParameter(this.portNumber, (byte) 54).pi.strName + "]");
		this.Wizard.WizardToolTip.SetToolTip(this.preset0Label, "[P70 - " + this.Wizard.GetCachedParameter(this.portNumber, (byte) 70).pi.strName + "]");
		this.Wizard.WizardToolTip.SetToolTip(this.preset1Label, "[P71 - " + this.Wizard.GetCachedParameter(this.portNumber, (byte) 71).pi.strName + "]");
		this.Wizard.WizardToolTip.SetToolTip(this.preset2Label, "[P72 - " + this.Wizard.GetCachedParameter(this.portNumber, (byte) 72).pi.strName + "]");
		this.Wizard.WizardToolTip.SetToolTip(this.preset3Label, "[P73 - " + this.Wizard.GetCachedParameter(this.portNumber, (byte) 73).pi.strName + "]");
		this.Wizard.WizardToolTip.SetToolTip(this.preset4Label, "[P74 - " + this.Wizard.GetCachedParameter(this.portNumber, (byte) 74).pi.strName + "]");
		this.Wizard.WizardToolTip.SetToolTip(this.preset5Label, "[P75 - " + this.Wizard.GetCachedParameter(this.portNumber, (byte) 75).pi.strName + "]");
		this.Wizard.WizardToolTip.SetToolTip(this.preset6Label, "[P76 - " + this.Wizard.GetCachedParameter(this.portNumber, (byte) 76).pi.strName + "]");
		this.Wizard.WizardToolTip.SetToolTip(this.preset7Label, "[P77 - " + this.Wizard.GetCachedParameter(this.portNumber, (byte) 77).pi.strName + "]");
		
		// The setup above only adds tooltips, so Dirty is cleared to leave the page unmodified
		// when it first loads.
		this.Dirty = false;
		
		// Call the ancestor so the event is passed to any event handlers
		base.OnLoad(e);
	}
	
	/// <summary>
	/// This functions initializes parameters used by the wizard.
	/// Typically we would like to read all used parameters by the
	/// Wizard from the drive at load time so that the view of the
	/// parameters will correspond to the actual values in the drive
	/// </summary>
	public override void InitializePageParameters()
	{
		// Call ancestor so that ParameterChanged events will happen
		base.InitializePageParameters();
	}
	/// <summary>
	/// Worker loop started by OnPageShow. On each pass it reads parameter 14 as an
	/// engineering-value string, and each of the last four characters drives one indicator: "0"
	/// gives Silver and anything else gives LimeGreen. Example: "...0101" turns input 1 green,
	/// input 2 silver, input 3 green and input 4 silver. The string must have at least four
	/// characters.
	/// </summary>
	protected void IndicatorUpdater()
	{
		string BitString = "";
		PictureBox indicator;
		
		while (this.IndicatorUpdate) {
			// The result of the read is converted to Boolean and then to Integer, so this branch
			// runs only when the result converts to False, for example a zero return. Any other
			// result ends polling.
			if (Conversions.ToInteger(Conversions.ToBoolean(this.DeviceAccessObj.GetParameterEngineerValueString(this.portNumber, (byte) 14, out BitString))) == 0) {
				indicator = this.DigIn1Indicator;
				// The last character of the string maps to input 1, and each step toward the start
				// of the string maps to the next input number.
				if (Operators.CompareString(Conversions.ToString(BitString[checked(BitString.Length - 1)]), "0", false) == 0) {
					this.SetBackColorPicBox(ref indicator, Color.Silver);
				}
				else {
					this.SetBackColorPicBox(ref indicator, Color.LimeGreen);
				}
				// SetBackColorPicBox never reassigns its ref parameter, so this writes the same
				// PictureBox reference back through the synchronized property setter.
				this.DigIn1Indicator = indicator;
				indicator = this.DigIn2Indicator;
				if (Operators.CompareString(Conversions.ToString(BitString[checked(BitString.Length - 2)]), "0", false) == 0) {
					this.SetBackColorPicBox(ref indicator, Color.Silver);
				}
				else {
					this.SetBackColorPicBox(ref indicator, Color.LimeGreen);
				}
				this.DigIn2Indicator = indicator;
				indicator = this.DigIn3Indicator;
				if (Operators.CompareString(Conversions.ToString(BitString[checked(BitString.Length - 3)]), "0", false) == 0) {
					this.SetBackColorPicBox(ref indicator, Color.Silver);
				}
				else {
					this.SetBackColorPicBox(ref indicator, Color.LimeGreen);
				}
				this.DigIn3Indicator = indicator;
				indicator = this.DigIn4Indicator;
				if (Operators.CompareString(Conversions.ToString(BitString[checked(BitString.Length - 4)]), "0", false) == 0) {
					this.SetBackColorPicBox(ref indicator, Color.Silver);
				}
				else {
					this.SetBackColorPicBox(ref indicator, Color.LimeGreen);
				}
				this.DigIn4Indicator = indicator;
				// Sets the poll rate at about twice a second. It also means a cleared
				// IndicatorUpdate can take up to 500 ms plus one read to be seen.
				Thread.Sleep(500);
			}
			else {
				// A failed read stops polling for good until OnPageShow sets the flag again. The
				// error text is shown only when LastError is not empty.
				this.IndicatorUpdate = false;
				if (this.DeviceAccessObj.LastError.Length > 0) {
					Interaction.MsgBox(this.DeviceAccessObj.LastError, MsgBoxStyle.OkOnly, null);
				}
			}
		}
	}
	/// <summary>
	/// Delegate matching SetBackColorPicBox, so that Control.Invoke can call it again on the UI
	/// thread with the picture box and colour packed in an object array.
	/// </summary>
	protected delegate void SetBackColorPicBox_Del(ref PictureBox pic, Color ToColor);
	
	//delegate to set the color a picturebox
	protected void SetBackColorPicBox(ref PictureBox pic, Color ToColor)
	{
		// InvokeRequired required compares the thread ID of the
		// calling thread to the thread ID of the creating thread.
		// If these threads are different, it returns true.
		if (pic.InvokeRequired) {
			// Invoke needs the page's window handle, so if the handle does not exist yet or
			// anymore, the colour change is dropped instead of marshalled. Invoke blocks the
			// worker until the UI thread has applied the colour.
			if (this.IsHandleCreated) {
				object[] tempArray = new object[2];
				tempArray[0] = pic;
				tempArray[1] = ToColor;
				// Runs SetBackColorPicBox again on the UI thread, where InvokeRequired is false,
				// so that call falls through to the direct BackColor assignment.
				this.Invoke(new SetBackColorPicBox_Del(SetBackColorPicBox), tempArray);
			}
		}
		else {
			pic.BackColor = ToColor;
		}
	}

	/// <summary>
	/// Stops polling by clearing the flag and then waiting up to 1000 ms for the worker to leave
	/// its loop. If it has not finished, it calls Abort and ignores any exception from that.
	/// </summary>
	public void CloseThread()
	{
		// Cleanup the Thread object.
		this.IndicatorUpdate = false;
		if (this.IndicatorThread != null) {
			if (this.IndicatorThread.Join(1000) == false) {
				// Nothing we could do , kill the thread
				try {
					this.IndicatorThread.Abort();
				}
				catch (Exception) {

				}
			}
			// Clearing the reference lets the next OnPageShow create and start a fresh thread,
			// because a finished Thread object cannot be started again.
			this.IndicatorThread = null;
		}
	}

	/// <summary>
	/// Setting the flag first means that when a thread still exists, its loop simply keeps running,
	/// and a second thread is created only when the previous one was cleared by CloseThread.
	/// </summary>
	public override void OnPageShow()
	{
		this.IndicatorUpdate = true;
		if (this.IndicatorThread == null) {
			this.IndicatorThread = new Thread(IndicatorUpdater);
			// Gives the worker the page's UI culture, so culture-dependent lookups made while
			// polling match the page.
			this.IndicatorThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
			this.IndicatorThread.Start();
		}
	}

	/// <summary>
	/// Called by the tree view wizard framework to indicate
	/// that this page is about to be unshown. Stop the indicator
	/// thread so it does not become a zombie
	/// </summary>
	public override void OnPageUnshow()
	{
		// Stop thread
		this.CloseThread();
	}
}}
