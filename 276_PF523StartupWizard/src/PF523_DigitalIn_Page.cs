/*
 * Binds a wizard page's controls to numbered drive parameters on one port, shows live state lamps
 * for four digital inputs, and flags repeated input selections. The constructor builds the
 * controls, points every parameter box at the parent form's port, and maps each of the four input
 * combo boxes to its number label. OnLoad then sets a tooltip on each parameter label. OnPageShow
 * starts a background poller that reads parameters 13 and 14 and colours the lamps until
 * OnPageUnshow stops it. The poller and the UI thread share only the IndicatorUpdate flag and the
 * lamp properties. Each committed combo selection rechecks all four boxes and places or clears an
 * error beside the matching number label.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using ZenmeTro;
using RADrvWizardControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace PF523StartupWizard;

[DesignerGenerated]
public class PF523_DigitalIn_Page : WizardPage
{
	[AccessedThroughProperty("PictureBox1")]
	private PictureBox _PictureBox1;

	[AccessedThroughProperty("Label4")]
	private Label _Label4;

	[AccessedThroughProperty("digin5ComboBox")]
	private ParameterComboBox _digin5ComboBox;

	[AccessedThroughProperty("DigIn5Indicator")]
	private PictureBox _DigIn5Indicator;

	[AccessedThroughProperty("digin6Label")]
	private Label _digin6Label;

	[AccessedThroughProperty("Label1")]
	private Label _Label1;

	[AccessedThroughProperty("startSource3ComboBox")]
	private ParameterComboBox _startSource3ComboBox;

	[AccessedThroughProperty("startSource2ComboBox")]
	private ParameterComboBox _startSource2ComboBox;

	[AccessedThroughProperty("startSourceComboBox")]
	private ParameterComboBox _startSourceComboBox;

	[AccessedThroughProperty("startSource3Label")]
	private Label _startSource3Label;

	[AccessedThroughProperty("StartSource2Label")]
	private Label _StartSource2Label;

	[AccessedThroughProperty("StartSourceLabel")]
	private Label _StartSourceLabel;

	[AccessedThroughProperty("stopModeComboBox")]
	private ParameterComboBox _stopModeComboBox;

	[AccessedThroughProperty("stopModeLabel")]
	private Label _stopModeLabel;

	[AccessedThroughProperty("preset7Label2")]
	private Label _preset7Label2;

	[AccessedThroughProperty("preset7Label")]
	private Label _preset7Label;

	[AccessedThroughProperty("preset7TextBox")]
	private ParameterTextBox _preset7TextBox;

	[AccessedThroughProperty("preset6Label2")]
	private Label _preset6Label2;

	[AccessedThroughProperty("preset6Label")]
	private Label _preset6Label;

	[AccessedThroughProperty("preset6TextBox")]
	private ParameterTextBox _preset6TextBox;

	[AccessedThroughProperty("preset5Label2")]
	private Label _preset5Label2;

	[AccessedThroughProperty("preset5Label")]
	private Label _preset5Label;

	[AccessedThroughProperty("preset5TextBox")]
	private ParameterTextBox _preset5TextBox;

	[AccessedThroughProperty("preset4Label2")]
	private Label _preset4Label2;

	[AccessedThroughProperty("preset4Label")]
	private Label _preset4Label;

	[AccessedThroughProperty("preset4TextBox")]
	private ParameterTextBox _preset4TextBox;

	[AccessedThroughProperty("digin6ComboBox")]
	private ParameterComboBox _digin6ComboBox;

	[AccessedThroughProperty("digin3ComboBox")]
	private ParameterComboBox _digin3ComboBox;

	[AccessedThroughProperty("digin2ComboBox")]
	private ParameterComboBox _digin2ComboBox;

	[AccessedThroughProperty("DigIn6Indicator")]
	private PictureBox _DigIn6Indicator;

	[AccessedThroughProperty("digin5Label")]
	private Label _digin5Label;

	[AccessedThroughProperty("DigIn3Indicator")]
	private PictureBox _DigIn3Indicator;

	[AccessedThroughProperty("digin3Label")]
	private Label _digin3Label;

	[AccessedThroughProperty("DigIn2Indicator")]
	private PictureBox _DigIn2Indicator;

	[AccessedThroughProperty("preset3Label2")]
	private Label _preset3Label2;

	[AccessedThroughProperty("preset3Label")]
	private Label _preset3Label;

	[AccessedThroughProperty("preset3TextBox")]
	private ParameterTextBox _preset3TextBox;

	[AccessedThroughProperty("preset2Label2")]
	private Label _preset2Label2;

	[AccessedThroughProperty("preset2Label")]
	private Label _preset2Label;

	[AccessedThroughProperty("preset2TextBox")]
	private ParameterTextBox _preset2TextBox;

	[AccessedThroughProperty("preset1Label2")]
	private Label _preset1Label2;

	[AccessedThroughProperty("preset1Label")]
	private Label _preset1Label;

	[AccessedThroughProperty("preset1TextBox")]
	private ParameterTextBox _preset1TextBox;

	[AccessedThroughProperty("preset0Label2")]
	private Label _preset0Label2;

	[AccessedThroughProperty("preset0Label")]
	private Label _preset0Label;

	[AccessedThroughProperty("Label2")]
	private Label _Label2;

	[AccessedThroughProperty("preset0TextBox")]
	private ParameterTextBox _preset0TextBox;

	[AccessedThroughProperty("line6")]
	private PictureBox _line6;

	[AccessedThroughProperty("line5")]
	private PictureBox _line5;

	[AccessedThroughProperty("line4")]
	private PictureBox _line4;

	[AccessedThroughProperty("line3")]
	private PictureBox _line3;

	[AccessedThroughProperty("line2")]
	private PictureBox _line2;

	[AccessedThroughProperty("line1")]
	private PictureBox _line1;

	[AccessedThroughProperty("Label12")]
	private Label _Label12;

	[AccessedThroughProperty("digin2Label")]
	private Label _digin2Label;

	[AccessedThroughProperty("titleLabel")]
	private Label _titleLabel;

	[AccessedThroughProperty("diginnum6")]
	private Label _diginnum6;

	[AccessedThroughProperty("diginnum5")]
	private Label _diginnum5;

	[AccessedThroughProperty("diginnum4")]
	private Label _diginnum4;

	[AccessedThroughProperty("diginnum3")]
	private Label _diginnum3;

	[AccessedThroughProperty("diginnum2")]
	private Label _diginnum2;

	[AccessedThroughProperty("diginnum1")]
	private Label _diginnum1;

	private IContainer components;

	/// <summary>
	/// Typed as object but holds a Dictionary&lt;ParameterComboBox, Label&gt;, so every use goes
	/// through VB late binding. Its keys are the four digin combo boxes and its values are their
	/// diginnum labels, where checkDuplicates hangs its error. A lookup with any other box finds no
	/// key.
	/// </summary>
	public object CBToLabelDictionary;

	protected bool settingValues;

	/// <summary>
	/// Loop condition for IndicatorUpdater, shared across threads. OnPageShow sets it, and
	/// CloseThread clears it. The worker also clears it itself when a parameter read fails.
	/// </summary>
	protected bool IndicatorUpdate;

	/// <summary>
	/// Null whenever no poller is owned by the page. OnPageShow starts a thread only when this is
	/// null, and CloseThread always resets it to null.
	/// </summary>
	protected Thread IndicatorThread;

	internal virtual PictureBox PictureBox1
	{
		get
		{
			return _PictureBox1;
		}
		// Synchronized locks the page instance for the setter, so the worker thread's write-backs
		// to the indicator properties are serialized with every other setter on this page.
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_PictureBox1 = value;
		}
	}

	internal virtual Label Label4
	{
		get
		{
			return _Label4;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_Label4 = value;
		}
	}

	protected virtual ParameterComboBox digin5ComboBox
	{
		get
		{
			return _digin5ComboBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			// Moves the commit handler from the old box to the new one. Assigning the same
			// instance back, as the ref write-backs in the constructor and checkDuplicates do,
			// removes and then re-adds the handler, so the box keeps exactly one subscription.
			EventHandler handler = ComboBox_SelectionChangeCommitted;
			if (_digin5ComboBox != null)
			{
				((ComboBox)_digin5ComboBox).SelectionChangeCommitted -= handler;
			}
			_digin5ComboBox = value;
			if (_digin5ComboBox != null)
			{
				((ComboBox)_digin5ComboBox).SelectionChangeCommitted += handler;
			}
		}
	}

	internal virtual PictureBox DigIn5Indicator
	{
		get
		{
			return _DigIn5Indicator;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_DigIn5Indicator = value;
		}
	}

	protected virtual Label digin6Label
	{
		get
		{
			return _digin6Label;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_digin6Label = value;
		}
	}

	protected virtual Label Label1
	{
		get
		{
			return _Label1;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_Label1 = value;
		}
	}

	internal virtual ParameterComboBox startSource3ComboBox
	{
		get
		{
			return _startSource3ComboBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_startSource3ComboBox = value;
		}
	}

	internal virtual ParameterComboBox startSource2ComboBox
	{
		get
		{
			return _startSource2ComboBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_startSource2ComboBox = value;
		}
	}

	internal virtual ParameterComboBox startSourceComboBox
	{
		get
		{
			return _startSourceComboBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_startSourceComboBox = value;
		}
	}

	internal virtual Label startSource3Label
	{
		get
		{
			return _startSource3Label;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_startSource3Label = value;
		}
	}

	internal virtual Label StartSource2Label
	{
		get
		{
			return _StartSource2Label;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_StartSource2Label = value;
		}
	}

	internal virtual Label StartSourceLabel
	{
		get
		{
			return _StartSourceLabel;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_StartSourceLabel = value;
		}
	}

	internal virtual ParameterComboBox stopModeComboBox
	{
		get
		{
			return _stopModeComboBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_stopModeComboBox = value;
		}
	}

	internal virtual Label stopModeLabel
	{
		get
		{
			return _stopModeLabel;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_stopModeLabel = value;
		}
	}

	internal virtual Label preset7Label2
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

	internal virtual Label preset7Label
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

	internal virtual ParameterTextBox preset7TextBox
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

	internal virtual Label preset6Label2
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

	internal virtual Label preset6Label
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

	internal virtual ParameterTextBox preset6TextBox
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

	internal virtual Label preset5Label2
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

	internal virtual Label preset5Label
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

	internal virtual ParameterTextBox preset5TextBox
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

	internal virtual Label preset4Label2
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

	internal virtual Label preset4Label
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

	internal virtual ParameterTextBox preset4TextBox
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

	protected virtual ParameterComboBox digin6ComboBox
	{
		get
		{
			return _digin6ComboBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			// Same handler hand-over as digin5ComboBox, keeping one SelectionChangeCommitted
			// subscription per box across reassignment.
			EventHandler handler = ComboBox_SelectionChangeCommitted;
			if (_digin6ComboBox != null)
			{
				((ComboBox)_digin6ComboBox).SelectionChangeCommitted -= handler;
			}
			_digin6ComboBox = value;
			if (_digin6ComboBox != null)
			{
				((ComboBox)_digin6ComboBox).SelectionChangeCommitted += handler;
			}
		}
	}

	protected virtual ParameterComboBox digin3ComboBox
	{
		get
		{
			return _digin3ComboBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			// Same handler hand-over as digin5ComboBox, so reassigning this box during duplicate
			// checks never doubles its handler.
			EventHandler handler = ComboBox_SelectionChangeCommitted;
			if (_digin3ComboBox != null)
			{
				((ComboBox)_digin3ComboBox).SelectionChangeCommitted -= handler;
			}
			_digin3ComboBox = value;
			if (_digin3ComboBox != null)
			{
				((ComboBox)_digin3ComboBox).SelectionChangeCommitted += handler;
			}
		}
	}

	protected virtual ParameterComboBox digin2ComboBox
	{
		get
		{
			return _digin2ComboBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			// Same handler hand-over as digin5ComboBox. Its WizardErrorProvider is also the guard
			// used by ComboBox_SelectionChangeCommitted.
			EventHandler handler = ComboBox_SelectionChangeCommitted;
			if (_digin2ComboBox != null)
			{
				((ComboBox)_digin2ComboBox).SelectionChangeCommitted -= handler;
			}
			_digin2ComboBox = value;
			if (_digin2ComboBox != null)
			{
				((ComboBox)_digin2ComboBox).SelectionChangeCommitted += handler;
			}
		}
	}

	internal virtual PictureBox DigIn6Indicator
	{
		get
		{
			return _DigIn6Indicator;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_DigIn6Indicator = value;
		}
	}

	protected virtual Label digin5Label
	{
		get
		{
			return _digin5Label;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_digin5Label = value;
		}
	}

	internal virtual PictureBox DigIn3Indicator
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

	protected virtual Label digin3Label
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

	internal virtual PictureBox DigIn2Indicator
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

	internal virtual Label preset3Label2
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

	internal virtual Label preset3Label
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

	internal virtual ParameterTextBox preset3TextBox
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

	internal virtual Label preset2Label2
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

	internal virtual Label preset2Label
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

	internal virtual ParameterTextBox preset2TextBox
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

	internal virtual Label preset1Label2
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

	internal virtual Label preset1Label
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

	internal virtual ParameterTextBox preset1TextBox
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

	internal virtual Label preset0Label2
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

	internal virtual Label preset0Label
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

	internal virtual Label Label2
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

	internal virtual ParameterTextBox preset0TextBox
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

	protected virtual PictureBox line6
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

	protected virtual PictureBox line5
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

	protected virtual PictureBox line4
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

	protected virtual PictureBox line3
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

	protected virtual PictureBox line2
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

	protected virtual PictureBox line1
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

	protected virtual Label Label12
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

	protected virtual Label digin2Label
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

	protected virtual Label titleLabel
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

	protected virtual Label diginnum6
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

	protected virtual Label diginnum5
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

	protected virtual Label diginnum4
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

	protected virtual Label diginnum3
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

	protected virtual Label diginnum2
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

	protected virtual Label diginnum1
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

	/// <summary>
	/// Disposes the component container only on an explicit Dispose(true). The finally block makes
	/// base disposal run even if that call throws.
	/// </summary>
	[DebuggerNonUserCode]
	protected override void Dispose(bool disposing)
	{
		try
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
		}
		finally
		{
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Creates every control, then configures each parameter box with matching ParameterID and
	/// ParameterNumber values (for example 65 for digin5ComboBox) and port 0. It loads each
	/// control's layout and text from the page's resources. Assigning the digin combo boxes through
	/// their properties attaches the commit handler here. The ISupportInitialize and SuspendLayout
	/// brackets defer picture-box initialisation and layout until every control is added. Text-box
	/// bounds are given as zero while OverrideParameterBounds is false.
	/// </summary>
	[DebuggerStepThrough]
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(PF523_DigitalIn_Page));
		PictureBox1 = new System.Windows.Forms.PictureBox();
		Label4 = new System.Windows.Forms.Label();
		digin5ComboBox = new RADrvWizardControls.ParameterComboBox();
		DigIn5Indicator = new System.Windows.Forms.PictureBox();
		digin6Label = new System.Windows.Forms.Label();
		Label1 = new System.Windows.Forms.Label();
		startSource3ComboBox = new RADrvWizardControls.ParameterComboBox();
		startSource2ComboBox = new RADrvWizardControls.ParameterComboBox();
		startSourceComboBox = new RADrvWizardControls.ParameterComboBox();
		startSource3Label = new System.Windows.Forms.Label();
		StartSource2Label = new System.Windows.Forms.Label();
		StartSourceLabel = new System.Windows.Forms.Label();
		stopModeComboBox = new RADrvWizardControls.ParameterComboBox();
		stopModeLabel = new System.Windows.Forms.Label();
		preset7Label2 = new System.Windows.Forms.Label();
		preset7Label = new System.Windows.Forms.Label();
		preset7TextBox = new RADrvWizardControls.ParameterTextBox();
		preset6Label2 = new System.Windows.Forms.Label();
		preset6Label = new System.Windows.Forms.Label();
		preset6TextBox = new RADrvWizardControls.ParameterTextBox();
		preset5Label2 = new System.Windows.Forms.Label();
		preset5Label = new System.Windows.Forms.Label();
		preset5TextBox = new RADrvWizardControls.ParameterTextBox();
		preset4Label2 = new System.Windows.Forms.Label();
		preset4Label = new System.Windows.Forms.Label();
		preset4TextBox = new RADrvWizardControls.ParameterTextBox();
		digin6ComboBox = new RADrvWizardControls.ParameterComboBox();
		digin3ComboBox = new RADrvWizardControls.ParameterComboBox();
		digin2ComboBox = new RADrvWizardControls.ParameterComboBox();
		DigIn6Indicator = new System.Windows.Forms.PictureBox();
		digin5Label = new System.Windows.Forms.Label();
		DigIn3Indicator = new System.Windows.Forms.PictureBox();
		digin3Label = new System.Windows.Forms.Label();
		DigIn2Indicator = new System.Windows.Forms.PictureBox();
		preset3Label2 = new System.Windows.Forms.Label();
		preset3Label = new System.Windows.Forms.Label();
		preset3TextBox = new RADrvWizardControls.ParameterTextBox();
		preset2Label2 = new System.Windows.Forms.Label();
		preset2Label = new System.Windows.Forms.Label();
		preset2TextBox = new RADrvWizardControls.ParameterTextBox();
		preset1Label2 = new System.Windows.Forms.Label();
		preset1Label = new System.Windows.Forms.Label();
		preset1TextBox = new RADrvWizardControls.ParameterTextBox();
		preset0Label2 = new System.Windows.Forms.Label();
		preset0Label = new System.Windows.Forms.Label();
		Label2 = new System.Windows.Forms.Label();
		preset0TextBox = new RADrvWizardControls.ParameterTextBox();
		line6 = new System.Windows.Forms.PictureBox();
		line5 = new System.Windows.Forms.PictureBox();
		line4 = new System.Windows.Forms.PictureBox();
		line3 = new System.Windows.Forms.PictureBox();
		line2 = new System.Windows.Forms.PictureBox();
		line1 = new System.Windows.Forms.PictureBox();
		Label12 = new System.Windows.Forms.Label();
		digin2Label = new System.Windows.Forms.Label();
		titleLabel = new System.Windows.Forms.Label();
		diginnum6 = new System.Windows.Forms.Label();
		diginnum5 = new System.Windows.Forms.Label();
		diginnum4 = new System.Windows.Forms.Label();
		diginnum3 = new System.Windows.Forms.Label();
		diginnum2 = new System.Windows.Forms.Label();
		diginnum1 = new System.Windows.Forms.Label();
		((System.ComponentModel.ISupportInitialize)PictureBox1).BeginInit();
		((System.ComponentModel.ISupportInitialize)DigIn5Indicator).BeginInit();
		((System.ComponentModel.ISupportInitialize)DigIn6Indicator).BeginInit();
		((System.ComponentModel.ISupportInitialize)DigIn3Indicator).BeginInit();
		((System.ComponentModel.ISupportInitialize)DigIn2Indicator).BeginInit();
		((System.ComponentModel.ISupportInitialize)line6).BeginInit();
		((System.ComponentModel.ISupportInitialize)line5).BeginInit();
		((System.ComponentModel.ISupportInitialize)line4).BeginInit();
		((System.ComponentModel.ISupportInitialize)line3).BeginInit();
		((System.ComponentModel.ISupportInitialize)line2).BeginInit();
		((System.ComponentModel.ISupportInitialize)line1).BeginInit();
		SuspendLayout();
		PictureBox1.Image = PF523StartupWizard.My.Resources.Resources.TerminalBlock_6;
		componentResourceManager.ApplyResources(PictureBox1, "PictureBox1");
		PictureBox1.Name = "PictureBox1";
		PictureBox1.TabStop = false;
		componentResourceManager.ApplyResources(Label4, "Label4");
		Label4.Name = "Label4";
		digin5ComboBox.AllowReserved = false;
		((ComboBox)digin5ComboBox).DropDownStyle = ComboBoxStyle.DropDownList;
		digin5ComboBox.HideReserved = true;
		digin5ComboBox.KeepFocusWhenInvalid = false;
		componentResourceManager.ApplyResources(digin5ComboBox, "digin5ComboBox");
		((Control)digin5ComboBox).Name = "digin5ComboBox";
		digin5ComboBox.ParameterID = new ZenmeTro.ParameterID(0, 65, ZenmeTro.ParameterType.RealParameter);
		digin5ComboBox.ParameterNumber = 65;
		digin5ComboBox.PortNumber = 0;
		digin5ComboBox.SelectedEnum = -1;
		DigIn5Indicator.BackColor = System.Drawing.Color.Silver;
		componentResourceManager.ApplyResources(DigIn5Indicator, "DigIn5Indicator");
		DigIn5Indicator.Name = "DigIn5Indicator";
		DigIn5Indicator.TabStop = false;
		componentResourceManager.ApplyResources(digin6Label, "digin6Label");
		digin6Label.Name = "digin6Label";
		componentResourceManager.ApplyResources(Label1, "Label1");
		Label1.Name = "Label1";
		startSource3ComboBox.AllowReserved = false;
		((ComboBox)startSource3ComboBox).DropDownStyle = ComboBoxStyle.DropDownList;
		startSource3ComboBox.FormattingEnabled = true;
		startSource3ComboBox.HideReserved = true;
		startSource3ComboBox.KeepFocusWhenInvalid = false;
		componentResourceManager.ApplyResources(startSource3ComboBox, "startSource3ComboBox");
		((Control)startSource3ComboBox).Name = "startSource3ComboBox";
		startSource3ComboBox.ParameterID = new ZenmeTro.ParameterID(0, 50, ZenmeTro.ParameterType.RealParameter);
		startSource3ComboBox.ParameterNumber = 50;
		startSource3ComboBox.PortNumber = 0;
		startSource3ComboBox.SelectedEnum = -1;
		startSource2ComboBox.AllowReserved = false;
		((ComboBox)startSource2ComboBox).DropDownStyle = ComboBoxStyle.DropDownList;
		startSource2ComboBox.FormattingEnabled = true;
		startSource2ComboBox.HideReserved = true;
		startSource2ComboBox.KeepFocusWhenInvalid = false;
		componentResourceManager.ApplyResources(startSource2ComboBox, "startSource2ComboBox");
		((Control)startSource2ComboBox).Name = "startSource2ComboBox";
		startSource2ComboBox.ParameterID = new ZenmeTro.ParameterID(0, 48, ZenmeTro.ParameterType.RealParameter);
		startSource2ComboBox.ParameterNumber = 48;
		startSource2ComboBox.PortNumber = 0;
		startSource2ComboBox.SelectedEnum = -1;
		startSourceComboBox.AllowReserved = false;
		((ComboBox)startSourceComboBox).DropDownStyle = ComboBoxStyle.DropDownList;
		startSourceComboBox.FormattingEnabled = true;
		startSourceComboBox.HideReserved = true;
		startSourceComboBox.KeepFocusWhenInvalid = false;
		componentResourceManager.ApplyResources(startSourceComboBox, "startSourceComboBox");
		((Control)startSourceComboBox).Name = "startSourceComboBox";
		startSourceComboBox.ParameterID = new ZenmeTro.ParameterID(0, 46, ZenmeTro.ParameterType.RealParameter);
		startSourceComboBox.ParameterNumber = 46;
		startSourceComboBox.PortNumber = 0;
		startSourceComboBox.SelectedEnum = -1;
		componentResourceManager.ApplyResources(startSource3Label, "startSource3Label");
		startSource3Label.Name = "startSource3Label";
		componentResourceManager.ApplyResources(StartSource2Label, "StartSource2Label");
		StartSource2Label.Name = "StartSource2Label";
		componentResourceManager.ApplyResources(StartSourceLabel, "StartSourceLabel");
		StartSourceLabel.Name = "StartSourceLabel";
		stopModeComboBox.AllowReserved = false;
		((ComboBox)stopModeComboBox).DropDownStyle = ComboBoxStyle.DropDownList;
		stopModeComboBox.FormattingEnabled = true;
		stopModeComboBox.HideReserved = true;
		stopModeComboBox.KeepFocusWhenInvalid = false;
		componentResourceManager.ApplyResources(stopModeComboBox, "stopModeComboBox");
		((Control)stopModeComboBox).Name = "stopModeComboBox";
		stopModeComboBox.ParameterID = new ZenmeTro.ParameterID(0, 45, ZenmeTro.ParameterType.RealParameter);
		stopModeComboBox.ParameterNumber = 45;
		stopModeComboBox.PortNumber = 0;
		stopModeComboBox.SelectedEnum = -1;
		componentResourceManager.ApplyResources(stopModeLabel, "stopModeLabel");
		stopModeLabel.Name = "stopModeLabel";
		componentResourceManager.ApplyResources(preset7Label2, "preset7Label2");
		preset7Label2.Name = "preset7Label2";
		componentResourceManager.ApplyResources(preset7Label, "preset7Label");
		preset7Label.Name = "preset7Label";
		preset7TextBox.KeepFocusWhenInvalid = false;
		componentResourceManager.ApplyResources(preset7TextBox, "preset7TextBox");
		((Control)preset7TextBox).Name = "preset7TextBox";
		preset7TextBox.OverrideParameterBounds = false;
		preset7TextBox.ParameterID = new ZenmeTro.ParameterID(0, 417, ZenmeTro.ParameterType.RealParameter);
		preset7TextBox.ParameterNumber = 417;
		preset7TextBox.PortNumber = 0;
		preset7TextBox.UserEngMaxValue = "0";
		preset7TextBox.UserEngMinValue = "0";
		preset7TextBox.UserInternalMaxValue = 0;
		preset7TextBox.UserInternalMinValue = 0;
		componentResourceManager.ApplyResources(preset6Label2, "preset6Label2");
		preset6Label2.Name = "preset6Label2";
		componentResourceManager.ApplyResources(preset6Label, "preset6Label");
		preset6Label.Name = "preset6Label";
		preset6TextBox.KeepFocusWhenInvalid = false;
		componentResourceManager.ApplyResources(preset6TextBox, "preset6TextBox");
		((Control)preset6TextBox).Name = "preset6TextBox";
		preset6TextBox.OverrideParameterBounds = false;
		preset6TextBox.ParameterID = new ZenmeTro.ParameterID(0, 416, ZenmeTro.ParameterType.RealParameter);
		preset6TextBox.ParameterNumber = 416;
		preset6TextBox.PortNumber = 0;
		preset6TextBox.UserEngMaxValue = "0";
		preset6TextBox.UserEngMinValue = "0";
		preset6TextBox.UserInternalMaxValue = 0;
		preset6TextBox.UserInternalMinValue = 0;
		componentResourceManager.ApplyResources(preset5Label2, "preset5Label2");
		preset5Label2.Name = "preset5Label2";
		componentResourceManager.ApplyResources(preset5Label, "preset5Label");
		preset5Label.Name = "preset5Label";
		preset5TextBox.KeepFocusWhenInvalid = false;
		componentResourceManager.ApplyResources(preset5TextBox, "preset5TextBox");
		((Control)preset5TextBox).Name = "preset5TextBox";
		preset5TextBox.OverrideParameterBounds = false;
		preset5TextBox.ParameterID = new ZenmeTro.ParameterID(0, 415, ZenmeTro.ParameterType.RealParameter);
		preset5TextBox.ParameterNumber = 415;
		preset5TextBox.PortNumber = 0;
		preset5TextBox.UserEngMaxValue = "0";
		preset5TextBox.UserEngMinValue = "0";
		preset5TextBox.UserInternalMaxValue = 0;
		preset5TextBox.UserInternalMinValue = 0;
		componentResourceManager.ApplyResources(preset4Label2, "preset4Label2");
		preset4Label2.Name = "preset4Label2";
		componentResourceManager.ApplyResources(preset4Label, "preset4Label");
		preset4Label.Name = "preset4Label";
		preset4TextBox.KeepFocusWhenInvalid = false;
		componentResourceManager.ApplyResources(preset4TextBox, "preset4TextBox");
		((Control)preset4TextBox).Name = "preset4TextBox";
		preset4TextBox.OverrideParameterBounds = false;
		preset4TextBox.ParameterID = new ZenmeTro.ParameterID(0, 414, ZenmeTro.ParameterType.RealParameter);
		preset4TextBox.ParameterNumber = 414;
		preset4TextBox.PortNumber = 0;
		preset4TextBox.UserEngMaxValue = "0";
		preset4TextBox.UserEngMinValue = "0";
		preset4TextBox.UserInternalMaxValue = 0;
		preset4TextBox.UserInternalMinValue = 0;
		digin6ComboBox.AllowReserved = false;
		((ComboBox)digin6ComboBox).DropDownStyle = ComboBoxStyle.DropDownList;
		digin6ComboBox.HideReserved = true;
		digin6ComboBox.KeepFocusWhenInvalid = false;
		componentResourceManager.ApplyResources(digin6ComboBox, "digin6ComboBox");
		((Control)digin6ComboBox).Name = "digin6ComboBox";
		digin6ComboBox.ParameterID = new ZenmeTro.ParameterID(0, 66, ZenmeTro.ParameterType.RealParameter);
		digin6ComboBox.ParameterNumber = 66;
		digin6ComboBox.PortNumber = 0;
		digin6ComboBox.SelectedEnum = -1;
		digin3ComboBox.AllowReserved = false;
		((ComboBox)digin3ComboBox).DropDownStyle = ComboBoxStyle.DropDownList;
		digin3ComboBox.HideReserved = true;
		digin3ComboBox.KeepFocusWhenInvalid = false;
		componentResourceManager.ApplyResources(digin3ComboBox, "digin3ComboBox");
		((Control)digin3ComboBox).Name = "digin3ComboBox";
		digin3ComboBox.ParameterID = new ZenmeTro.ParameterID(0, 63, ZenmeTro.ParameterType.RealParameter);
		digin3ComboBox.ParameterNumber = 63;
		digin3ComboBox.PortNumber = 0;
		digin3ComboBox.SelectedEnum = -1;
		digin2ComboBox.AllowReserved = false;
		((ComboBox)digin2ComboBox).DropDownStyle = ComboBoxStyle.DropDownList;
		digin2ComboBox.HideReserved = true;
		digin2ComboBox.KeepFocusWhenInvalid = false;
		componentResourceManager.ApplyResources(digin2ComboBox, "digin2ComboBox");
		((Control)digin2ComboBox).Name = "digin2ComboBox";
		digin2ComboBox.ParameterID = new ZenmeTro.ParameterID(0, 62, ZenmeTro.ParameterType.RealParameter);
		digin2ComboBox.ParameterNumber = 62;
		digin2ComboBox.PortNumber = 0;
		digin2ComboBox.SelectedEnum = -1;
		DigIn6Indicator.BackColor = System.Drawing.Color.Silver;
		componentResourceManager.ApplyResources(DigIn6Indicator, "DigIn6Indicator");
		DigIn6Indicator.Name = "DigIn6Indicator";
		DigIn6Indicator.TabStop = false;
		componentResourceManager.ApplyResources(digin5Label, "digin5Label");
		digin5Label.Name = "digin5Label";
		DigIn3Indicator.BackColor = System.Drawing.Color.Silver;
		componentResourceManager.ApplyResources(DigIn3Indicator, "DigIn3Indicator");
		DigIn3Indicator.Name = "DigIn3Indicator";
		DigIn3Indicator.TabStop = false;
		componentResourceManager.ApplyResources(digin3Label, "digin3Label");
		digin3Label.Name = "digin3Label";
		DigIn2Indicator.BackColor = System.Drawing.Color.Silver;
		componentResourceManager.ApplyResources(DigIn2Indicator, "DigIn2Indicator");
		DigIn2Indicator.Name = "DigIn2Indicator";
		DigIn2Indicator.TabStop = false;
		componentResourceManager.ApplyResources(preset3Label2, "preset3Label2");
		preset3Label2.Name = "preset3Label2";
		componentResourceManager.ApplyResources(preset3Label, "preset3Label");
		preset3Label.Name = "preset3Label";
		preset3TextBox.KeepFocusWhenInvalid = false;
		componentResourceManager.ApplyResources(preset3TextBox, "preset3TextBox");
		((Control)preset3TextBox).Name = "preset3TextBox";
		preset3TextBox.OverrideParameterBounds = false;
		preset3TextBox.ParameterID = new ZenmeTro.ParameterID(0, 413, ZenmeTro.ParameterType.RealParameter);
		preset3TextBox.ParameterNumber = 413;
		preset3TextBox.PortNumber = 0;
		preset3TextBox.UserEngMaxValue = "0";
		preset3TextBox.UserEngMinValue = "0";
		preset3TextBox.UserInternalMaxValue = 0;
		preset3TextBox.UserInternalMinValue = 0;
		componentResourceManager.ApplyResources(preset2Label2, "preset2Label2");
		preset2Label2.Name = "preset2Label2";
		componentResourceManager.ApplyResources(preset2Label, "preset2Label");
		preset2Label.Name = "preset2Label";
		preset2TextBox.KeepFocusWhenInvalid = false;
		componentResourceManager.ApplyResources(preset2TextBox, "preset2TextBox");
		((Control)preset2TextBox).Name = "preset2TextBox";
		preset2TextBox.OverrideParameterBounds = false;
		preset2TextBox.ParameterID = new ZenmeTro.ParameterID(0, 412, ZenmeTro.ParameterType.RealParameter);
		preset2TextBox.ParameterNumber = 412;
		preset2TextBox.PortNumber = 0;
		preset2TextBox.UserEngMaxValue = "0";
		preset2TextBox.UserEngMinValue = "0";
		preset2TextBox.UserInternalMaxValue = 0;
		preset2TextBox.UserInternalMinValue = 0;
		componentResourceManager.ApplyResources(preset1Label2, "preset1Label2");
		preset1Label2.Name = "preset1Label2";
		componentResourceManager.ApplyResources(preset1Label, "preset1Label");
		preset1Label.Name = "preset1Label";
		preset1TextBox.KeepFocusWhenInvalid = false;
		componentResourceManager.ApplyResources(preset1TextBox, "preset1TextBox");
		((Control)preset1TextBox).Name = "preset1TextBox";
		preset1TextBox.OverrideParameterBounds = false;
		preset1TextBox.ParameterID = new ZenmeTro.ParameterID(0, 411, ZenmeTro.ParameterType.RealParameter);
		preset1TextBox.ParameterNumber = 411;
		preset1TextBox.PortNumber = 0;
		preset1TextBox.UserEngMaxValue = "0";
		preset1TextBox.UserEngMinValue = "0";
		preset1TextBox.UserInternalMaxValue = 0;
		preset1TextBox.UserInternalMinValue = 0;
		componentResourceManager.ApplyResources(preset0Label2, "preset0Label2");
		preset0Label2.Name = "preset0Label2";
		componentResourceManager.ApplyResources(preset0Label, "preset0Label");
		preset0Label.Name = "preset0Label";
		componentResourceManager.ApplyResources(Label2, "Label2");
		Label2.Name = "Label2";
		preset0TextBox.KeepFocusWhenInvalid = false;
		componentResourceManager.ApplyResources(preset0TextBox, "preset0TextBox");
		((Control)preset0TextBox).Name = "preset0TextBox";
		preset0TextBox.OverrideParameterBounds = false;
		preset0TextBox.ParameterID = new ZenmeTro.ParameterID(0, 410, ZenmeTro.ParameterType.RealParameter);
		preset0TextBox.ParameterNumber = 410;
		preset0TextBox.PortNumber = 0;
		preset0TextBox.UserEngMaxValue = "0";
		preset0TextBox.UserEngMinValue = "0";
		preset0TextBox.UserInternalMaxValue = 0;
		preset0TextBox.UserInternalMinValue = 0;
		line6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(line6, "line6");
		line6.Name = "line6";
		line6.TabStop = false;
		line5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(line5, "line5");
		line5.Name = "line5";
		line5.TabStop = false;
		line4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(line4, "line4");
		line4.Name = "line4";
		line4.TabStop = false;
		line3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(line3, "line3");
		line3.Name = "line3";
		line3.TabStop = false;
		line2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(line2, "line2");
		line2.Name = "line2";
		line2.TabStop = false;
		line1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		componentResourceManager.ApplyResources(line1, "line1");
		line1.Name = "line1";
		line1.TabStop = false;
		componentResourceManager.ApplyResources(Label12, "Label12");
		Label12.Name = "Label12";
		componentResourceManager.ApplyResources(digin2Label, "digin2Label");
		digin2Label.Name = "digin2Label";
		componentResourceManager.ApplyResources(titleLabel, "titleLabel");
		titleLabel.Name = "titleLabel";
		componentResourceManager.ApplyResources(diginnum6, "diginnum6");
		diginnum6.Name = "diginnum6";
		componentResourceManager.ApplyResources(diginnum5, "diginnum5");
		diginnum5.Name = "diginnum5";
		componentResourceManager.ApplyResources(diginnum4, "diginnum4");
		diginnum4.Name = "diginnum4";
		componentResourceManager.ApplyResources(diginnum3, "diginnum3");
		diginnum3.Name = "diginnum3";
		componentResourceManager.ApplyResources(diginnum2, "diginnum2");
		diginnum2.Name = "diginnum2";
		componentResourceManager.ApplyResources(diginnum1, "diginnum1");
		diginnum1.Name = "diginnum1";
		componentResourceManager.ApplyResources(this, "$this");
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		Controls.Add(PictureBox1);
		Controls.Add(Label4);
		Controls.Add(digin5ComboBox);
		Controls.Add(DigIn5Indicator);
		Controls.Add(digin6Label);
		Controls.Add(Label1);
		Controls.Add(startSource3ComboBox);
		Controls.Add(startSource2ComboBox);
		Controls.Add(startSourceComboBox);
		Controls.Add(startSource3Label);
		Controls.Add(StartSource2Label);
		Controls.Add(StartSourceLabel);
		Controls.Add(stopModeComboBox);
		Controls.Add(stopModeLabel);
		Controls.Add(preset7Label2);
		Controls.Add(preset7Label);
		Controls.Add(preset7TextBox);
		Controls.Add(preset6Label2);
		Controls.Add(preset6Label);
		Controls.Add(preset6TextBox);
		Controls.Add(preset5Label2);
		Controls.Add(preset5Label);
		Controls.Add(preset5TextBox);
		Controls.Add(preset4Label2);
		Controls.Add(preset4Label);
		Controls.Add(preset4TextBox);
		Controls.Add(digin6ComboBox);
		Controls.Add(digin3ComboBox);
		Controls.Add(digin2ComboBox);
		Controls.Add(DigIn6Indicator);
		Controls.Add(digin5Label);
		Controls.Add(DigIn3Indicator);
		Controls.Add(digin3Label);
		Controls.Add(DigIn2Indicator);
		Controls.Add(preset3Label2);
		Controls.Add(preset3Label);
		Controls.Add(preset3TextBox);
		Controls.Add(preset2Label2);
		Controls.Add(preset2Label);
		Controls.Add(preset2TextBox);
		Controls.Add(preset1Label2);
		Controls.Add(preset1Label);
		Controls.Add(preset1TextBox);
		Controls.Add(preset0Label2);
		Controls.Add(preset0Label);
		Controls.Add(Label2);
		Controls.Add(preset0TextBox);
		Controls.Add(line6);
		Controls.Add(line5);
		Controls.Add(line4);
		Controls.Add(line3);
		Controls.Add(line2);
		Controls.Add(line1);
		Controls.Add(Label12);
		Controls.Add(digin2Label);
		Controls.Add(titleLabel);
		Controls.Add(diginnum6);
		Controls.Add(diginnum5);
		Controls.Add(diginnum4);
		Controls.Add(diginnum3);
		Controls.Add(diginnum2);
		Controls.Add(diginnum1);
		Name = "PF523_DigitalIn_Page";
		((System.ComponentModel.ISupportInitialize)PictureBox1).EndInit();
		((System.ComponentModel.ISupportInitialize)DigIn5Indicator).EndInit();
		((System.ComponentModel.ISupportInitialize)DigIn6Indicator).EndInit();
		((System.ComponentModel.ISupportInitialize)DigIn3Indicator).EndInit();
		((System.ComponentModel.ISupportInitialize)DigIn2Indicator).EndInit();
		((System.ComponentModel.ISupportInitialize)line6).EndInit();
		((System.ComponentModel.ISupportInitialize)line5).EndInit();
		((System.ComponentModel.ISupportInitialize)line4).EndInit();
		((System.ComponentModel.ISupportInitialize)line3).EndInit();
		((System.ComponentModel.ISupportInitialize)line2).EndInit();
		((System.ComponentModel.ISupportInitialize)line1).EndInit();
		ResumeLayout(performLayout: false);
		PerformLayout();
	}

	/// <summary>
	/// The order matters here. The dictionary must exist before it is filled, and
	/// InitializeComponent must run before any control is touched. The parent must be a
	/// RADrvAPIForm or the cast throws.
	/// </summary>
	public PF523_DigitalIn_Page(TreeWizardForm parent)
	{
		CBToLabelDictionary = new Dictionary<ParameterComboBox, Label>();
		settingValues = false;
		IndicatorUpdate = false;
		IndicatorThread = null;
		InitializeComponent();
		// Runs after InitializeComponent because the designer code sets every PortNumber to 0.
		// These assignments replace that value with the parent form's port for all sixteen
		// parameter boxes.
		portNumber = ((RADrvAPIForm)parent).PortNumber;
		stopModeComboBox.PortNumber = portNumber;
		startSourceComboBox.PortNumber = portNumber;
		startSource2ComboBox.PortNumber = portNumber;
		startSource3ComboBox.PortNumber = portNumber;
		digin2ComboBox.PortNumber = portNumber;
		digin3ComboBox.PortNumber = portNumber;
		digin5ComboBox.PortNumber = portNumber;
		digin6ComboBox.PortNumber = portNumber;
		preset0TextBox.PortNumber = portNumber;
		preset1TextBox.PortNumber = portNumber;
		preset2TextBox.PortNumber = portNumber;
		preset3TextBox.PortNumber = portNumber;
		preset4TextBox.PortNumber = portNumber;
		preset5TextBox.PortNumber = portNumber;
		preset6TextBox.PortNumber = portNumber;
		preset7TextBox.PortNumber = portNumber;
		// Late-bound Add, because the dictionary is typed object. Dictionary.Add throws on a
		// repeated key, so each box can be registered only once, which holds because the
		// constructor runs once per page.
		object cBToLabelDictionary = CBToLabelDictionary;
		object[] arguments = new object[2] { digin2ComboBox, diginnum2 };
		bool[] copyBack = new bool[2] { true, true };
		NewLateBinding.LateCall(cBToLabelDictionary, null, "Add", arguments, null, null, copyBack, IgnoreReturn: true);
		// LateCall's copy-back writes the arguments back into the properties. The combo-box setter
		// therefore detaches and reattaches the same handler, and the label setter just reassigns
		// the same label.
		if (copyBack[0])
		{
			digin2ComboBox = (ParameterComboBox)Conversions.ChangeType(arguments[0], typeof(ParameterComboBox));
		}
		if (copyBack[1])
		{
			diginnum2 = (System.Windows.Forms.Label)Conversions.ChangeType(arguments[1], typeof(System.Windows.Forms.Label));
		}
		cBToLabelDictionary = CBToLabelDictionary;
		arguments = new object[2] { digin3ComboBox, diginnum3 };
		copyBack = new bool[2] { true, true };
		NewLateBinding.LateCall(cBToLabelDictionary, null, "Add", arguments, null, null, copyBack, IgnoreReturn: true);
		if (copyBack[0])
		{
			digin3ComboBox = (ParameterComboBox)Conversions.ChangeType(arguments[0], typeof(ParameterComboBox));
		}
		if (copyBack[1])
		{
			diginnum3 = (System.Windows.Forms.Label)Conversions.ChangeType(arguments[1], typeof(System.Windows.Forms.Label));
		}
		cBToLabelDictionary = CBToLabelDictionary;
		arguments = new object[2] { digin5ComboBox, diginnum5 };
		copyBack = new bool[2] { true, true };
		NewLateBinding.LateCall(cBToLabelDictionary, null, "Add", arguments, null, null, copyBack, IgnoreReturn: true);
		if (copyBack[0])
		{
			digin5ComboBox = (ParameterComboBox)Conversions.ChangeType(arguments[0], typeof(ParameterComboBox));
		}
		if (copyBack[1])
		{
			diginnum5 = (System.Windows.Forms.Label)Conversions.ChangeType(arguments[1], typeof(System.Windows.Forms.Label));
		}
		cBToLabelDictionary = CBToLabelDictionary;
		arguments = new object[2] { digin6ComboBox, diginnum6 };
		copyBack = new bool[2] { true, true };
		NewLateBinding.LateCall(cBToLabelDictionary, null, "Add", arguments, null, null, copyBack, IgnoreReturn: true);
		if (copyBack[0])
		{
			digin6ComboBox = (ParameterComboBox)Conversions.ChangeType(arguments[0], typeof(ParameterComboBox));
		}
		if (copyBack[1])
		{
			diginnum6 = (System.Windows.Forms.Label)Conversions.ChangeType(arguments[1], typeof(System.Windows.Forms.Label));
		}
	}

	/// <summary>
	/// Outside the designer, draws the separator boxes as 2-pixel strips and gives each parameter
	/// label a tooltip. Each tooltip reads like "[P45 - name]", where the name comes from the
	/// wizard's cached parameter info for this page's port.
	/// </summary>
	protected override void OnLoad(EventArgs e)
	{
		// In the designer, the method returns after base loading without touching Wizard, the
		// tooltip or the parameter cache.
		if (DesignMode)
		{
			base.OnLoad(e);
			return;
		}
		// The line boxes have FixedSingle borders, so at 2 pixels high they render as thin
		// horizontal rules.
		line1.Height = 2;
		line2.Height = 2;
		line3.Height = 2;
		line4.Height = 2;
		line5.Height = 2;
		line6.Height = 2;
		((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(stopModeLabel, "[P45 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(portNumber, 45).pi.strName + "]");
		((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(StartSourceLabel, "[P46 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(portNumber, 46).pi.strName + "]");
		((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(StartSource2Label, "[P48 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(portNumber, 48).pi.strName + "]");
		((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(startSource3Label, "[P50 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(portNumber, 50).pi.strName + "]");
		((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(digin2Label, "[P62 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(portNumber, 62).pi.strName + "]");
		((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(digin3Label, "[P63 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(portNumber, 63).pi.strName + "]");
		((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(digin5Label, "[P65 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(portNumber, 65).pi.strName + "]");
		((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(digin6Label, "[P66 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(portNumber, 66).pi.strName + "]");
		((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(preset0Label, "[P410 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(portNumber, 410).pi.strName + "]");
		((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(preset1Label, "[P411 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(portNumber, 411).pi.strName + "]");
		((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(preset2Label, "[P412 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(portNumber, 412).pi.strName + "]");
		((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(preset3Label, "[P413 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(portNumber, 413).pi.strName + "]");
		((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(preset4Label, "[P414 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(portNumber, 414).pi.strName + "]");
		((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(preset5Label, "[P415 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(portNumber, 415).pi.strName + "]");
		((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(preset6Label, "[P416 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(portNumber, 416).pi.strName + "]");
		((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(preset7Label, "[P417 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(portNumber, 417).pi.strName + "]");
		// Reset only after every tooltip lookup has completed, and before base.OnLoad runs.
		base.Dirty = false;
		base.OnLoad(e);
	}

	public override void InitializePageParameters()
	{
		base.InitializePageParameters();
	}

	/// <summary>
	/// Runs on IndicatorThread and loops while IndicatorUpdate is true. Each pass reads parameters
	/// 13 and 14 as engineering-value strings. Each lamp is Silver when its chosen character is '0'
	/// and LimeGreen otherwise. From parameter 13, the second-to-last character drives DigIn2 and
	/// the third-to-last drives DigIn3. From parameter 14, the last character drives DigIn5 and the
	/// second-to-last drives DigIn6.
	/// </summary>
	protected void IndicatorUpdater()
	{
		// Start empty because both are only filled through out arguments on each read.
		string param13Text = "";
		string param14Text = "";
		while (IndicatorUpdate)
		{
			// The non-short-circuit "&" means both reads always run, and the block is entered only
			// when both return 0, so neither string is empty or stale when it is indexed below.
			if (base.DeviceAccessObj.GetParameterEngineerValueString(portNumber, 13, out param13Text) == 0 & base.DeviceAccessObj.GetParameterEngineerValueString(portNumber, 14, out param14Text) == 0)
			{
				PictureBox indicator;
				// Worked example: if parameter 13 reads "0110", Length is 4. Index 2 is '1', so
				// DigIn2 turns LimeGreen, and index 1 is '1', so DigIn3 turns LimeGreen. A reading
				// of "0010" for parameter 14 leaves DigIn5 Silver at index 3 and turns DigIn6
				// green at index 2.
				if (Operators.CompareString(Conversions.ToString(param13Text[param13Text.Length - 2]), "0", false) == 0)
				{
					indicator = DigIn2Indicator;
					// The property is copied into a local for the ref call and written back
					// afterwards. The write-back goes through the synchronized setter.
					SetBackColorPicBox(ref indicator, Color.Silver);
					DigIn2Indicator = indicator;
				}
				else
				{
					indicator = DigIn2Indicator;
					SetBackColorPicBox(ref indicator, Color.LimeGreen);
					DigIn2Indicator = indicator;
				}
				if (Operators.CompareString(Conversions.ToString(param13Text[param13Text.Length - 3]), "0", false) == 0)
				{
					indicator = DigIn3Indicator;
					SetBackColorPicBox(ref indicator, Color.Silver);
					DigIn3Indicator = indicator;
				}
				else
				{
					indicator = DigIn3Indicator;
					SetBackColorPicBox(ref indicator, Color.LimeGreen);
					DigIn3Indicator = indicator;
				}
				if (Operators.CompareString(Conversions.ToString(param14Text[param14Text.Length - 1]), "0", false) == 0)
				{
					indicator = DigIn5Indicator;
					SetBackColorPicBox(ref indicator, Color.Silver);
					DigIn5Indicator = indicator;
				}
				else
				{
					indicator = DigIn5Indicator;
					SetBackColorPicBox(ref indicator, Color.LimeGreen);
					DigIn5Indicator = indicator;
				}
				if (Operators.CompareString(Conversions.ToString(param14Text[param14Text.Length - 2]), "0", false) == 0)
				{
					indicator = DigIn6Indicator;
					SetBackColorPicBox(ref indicator, Color.Silver);
					DigIn6Indicator = indicator;
				}
				else
				{
					indicator = DigIn6Indicator;
					SetBackColorPicBox(ref indicator, Color.LimeGreen);
					DigIn6Indicator = indicator;
				}
				// The sleep happens only after a successful pair of reads. That paces polling at
				// roughly two passes per second plus read time.
				Thread.Sleep(500);
			}
			else
			{
				// A failed read ends the loop after this pass and lets the thread exit.
				// IndicatorThread stays non-null, so a later OnPageShow starts a new poller only
				// after CloseThread has cleared it.
				IndicatorUpdate = false;
				if (base.DeviceAccessObj.LastError.Length > 0)
				{
					// The device's last error text is shown in a message box on the worker thread.
					// Nothing is shown when that text is empty.
					_ = Interaction.MsgBox(base.DeviceAccessObj.LastError);
				}
			}
		}
	}

	/// <summary>
	/// Marshals the colour change onto the UI thread. When called from the worker, it re-enters
	/// itself through Invoke on the page, and Invoke blocks the worker until the UI thread has
	/// applied the colour. If the page handle does not exist yet, the change is dropped.
	/// </summary>
	protected void SetBackColorPicBox(ref PictureBox pic, Color ToColor)
	{
		if (pic.InvokeRequired)
		{
			if (IsHandleCreated)
			{
				Invoke(new SetBackColorPicBox_Del(SetBackColorPicBox), pic, ToColor);
			}
		}
		else
		{
			pic.BackColor = ToColor;
		}
	}

	/// <summary>
	/// Stops the poller. It clears the loop flag and then waits up to 1000 ms for the current pass,
	/// including its 500 ms sleep, to finish. If the thread is still alive after that wait, it is
	/// aborted and any exception from the abort is recorded and cleared through ProjectData.
	/// </summary>
	public void CloseThread()
	{
		IndicatorUpdate = false;
		if (IndicatorThread != null && !IndicatorThread.Join(1000))
		{
			try
			{
				IndicatorThread.Abort();
			}
			catch (Exception projectError)
			{
				ProjectData.SetProjectError(projectError);
				ProjectData.ClearProjectError();
			}
		}
		// Cleared whether the thread ended, was aborted or never existed, so the next OnPageShow
		// can start a fresh thread.
		IndicatorThread = null;
	}

	public override void OnPageShow()
	{
		// The flag is set before the thread is created, so the new loop does not see false and
		// exit at once.
		IndicatorUpdate = true;
		if (IndicatorThread == null)
		{
			IndicatorThread = new Thread(IndicatorUpdater);
			// The worker takes the caller's UI culture, so resource lookups and text made on that
			// thread match the page.
			IndicatorThread.CurrentUICulture = CultureInfo.CurrentUICulture;
			IndicatorThread.Start();
		}
	}

	public override void OnPageUnshow()
	{
		CloseThread();
	}

	/// <summary>
	/// Returns a boxed bool. The result is true only when the two boxes differ by object.Equals and
	/// have the same SelectedEnum. Comparing a box with itself always gives false, so a box never
	/// counts as its own duplicate.
	/// </summary>
	public object isSameValue(ref ParameterComboBox box1, ref ParameterComboBox box2)
	{
		bool result = false;
		if (!object.Equals(box1, box2) && box1.SelectedEnum == box2.SelectedEnum)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Only SelectedEnum values 11, 19, 20, 24 and 25 are checked. Any other selection leaves flag
	/// false and clears the box's error. Example: if digin2 and digin5 both hold 19, the digin2
	/// pass skips itself, finds no match in digin3, matches digin5 and flags diginnum2.
	/// </summary>
	private void checkDuplicates(ref ParameterComboBox theCB)
	{
		bool flag = false;
		// The non-short-circuit "|" evaluates all five comparisons, which gives the same result as
		// "||" here.
		if (theCB.SelectedEnum == 11 | theCB.SelectedEnum == 19 | theCB.SelectedEnum == 20 | theCB.SelectedEnum == 24 | theCB.SelectedEnum == 25)
		{
			// The other boxes are compared in order, and the search stops at the first match. Each
			// ref write-back goes through the property setter and re-subscribes the same handler.
			ParameterComboBox other = digin2ComboBox;
			flag = Conversions.ToBoolean(isSameValue(ref theCB, ref other));
			digin2ComboBox = other;
			if (!flag)
			{
				other = digin3ComboBox;
				flag = Conversions.ToBoolean(isSameValue(ref theCB, ref other));
				digin3ComboBox = other;
			}
			if (!flag)
			{
				other = digin5ComboBox;
				flag = Conversions.ToBoolean(isSameValue(ref theCB, ref other));
				digin5ComboBox = other;
			}
			if (!flag)
			{
				other = digin6ComboBox;
				flag = Conversions.ToBoolean(isSameValue(ref theCB, ref other));
				digin6ComboBox = other;
			}
		}
		if (flag)
		{
			// The error icon goes on the number label mapped to this box, not on the box itself.
			// The empty-string branch below removes any earlier icon.
			theCB.SDKForm.WizardErrorProvider.SetError((Control)NewLateBinding.LateIndexGet(CBToLabelDictionary, new object[1] { theCB }, null), PF523StartupWizard.My.Resources.Resources.Duplicate);
		}
		else
		{
			theCB.SDKForm.WizardErrorProvider.SetError((Control)NewLateBinding.LateIndexGet(CBToLabelDictionary, new object[1] { theCB }, null), "");
		}
	}

	/// <summary>
	/// Rechecks all four boxes regardless of which one raised the event. Changing one box away from
	/// a shared value therefore also clears the error on its former partner. All checks are skipped
	/// when digin2ComboBox's SDKForm has no WizardErrorProvider.
	/// </summary>
	private void ComboBox_SelectionChangeCommitted(object sender, EventArgs e)
	{
		if ((object)digin2ComboBox.SDKForm.WizardErrorProvider != null)
		{
			ParameterComboBox comboBox = digin2ComboBox;
			checkDuplicates(ref comboBox);
			digin2ComboBox = comboBox;
			comboBox = digin3ComboBox;
			checkDuplicates(ref comboBox);
			digin3ComboBox = comboBox;
			comboBox = digin5ComboBox;
			checkDuplicates(ref comboBox);
			digin5ComboBox = comboBox;
			comboBox = digin6ComboBox;
			checkDuplicates(ref comboBox);
			digin6ComboBox = comboBox;
		}
	}

	/// <summary>
	/// Its ref signature matches SetBackColorPicBox, so Invoke can call that method with an
	/// argument array holding the picture box and the colour.
	/// </summary>
	protected delegate void SetBackColorPicBox_Del(ref PictureBox pic, Color ToColor);
}
