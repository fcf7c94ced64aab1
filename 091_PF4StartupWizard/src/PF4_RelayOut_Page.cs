/*
 * Lets the user choose the function of relay output 1 (parameter 55, in the combo box) and set its
 * level (parameter 56, in the text box), both on the wizard's port. Whenever the combo selection
 * changes, and when the wizard initializes the page's parameters, EnumValues maps the selected
 * enum to a unit text and a 0-based range. An empty unit disables the level controls. Otherwise
 * SetMinMax clamps the cached parameter 56 value into that range and stores the range as the text
 * box's user bounds. OnLoad adds "[Pnn - name]" tooltips built from cached parameter names, then
 * clears Dirty.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using ZenmeTro;
using RADrvWizardControls;

namespace PF4StartupWizard
{
	public class PF4_RelayOut_Page : WizardPage
	{
		private IContainer components;

		[AccessedThroughProperty("titleLabel")]
		private Label _titleLabel;

		[AccessedThroughProperty("relayout1levelTextBox")]
		private ParameterTextBox _relayout1levelTextBox;

		[AccessedThroughProperty("relayout1ComboBox")]
		private ParameterComboBox _relayout1ComboBox;

		[AccessedThroughProperty("relayout1levelLabel")]
		private Label _relayout1levelLabel;

		[AccessedThroughProperty("GroupBox2")]
		private GroupBox _GroupBox2;

		[AccessedThroughProperty("PictureBox3")]
		private PictureBox _PictureBox3;

		[AccessedThroughProperty("line1")]
		private PictureBox _line1;

		[AccessedThroughProperty("line2")]
		private PictureBox _line2;

		[AccessedThroughProperty("line3")]
		private PictureBox _line3;

		[AccessedThroughProperty("relayoutlevel1Label")]
		private Label _relayoutlevel1Label;

		[AccessedThroughProperty("relayout1Label")]
		private Label _relayout1Label;

		[AccessedThroughProperty("dig1no")]
		private Label _dig1no;

		[AccessedThroughProperty("dig1com")]
		private Label _dig1com;

		[AccessedThroughProperty("dig1nc")]
		private Label _dig1nc;

		[AccessedThroughProperty("dig1Panel")]
		private Panel _dig1Panel;

		public PF4_RelayOut_Page()
		{
			// Both parameter controls stay on port 0, the value InitializeComponent gives them.
			InitializeComponent();
		}

		public PF4_RelayOut_Page(TreeWizardForm parent)
		{
			InitializeComponent();
			// The parent must be a PF4StartupWizard or this cast throws. Its port replaces the 0
			// that InitializeComponent wrote into both parameter controls.
			portNumber = ((PF4StartupWizard)parent).m_Port;
			relayout1levelTextBox.PortNumber = portNumber;
			relayout1ComboBox.PortNumber = portNumber;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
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

		protected virtual ParameterTextBox relayout1levelTextBox
		{
			get
			{
				return _relayout1levelTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_relayout1levelTextBox = value;
			}
		}

		protected virtual ParameterComboBox relayout1ComboBox
		{
			get
			{
				return _relayout1ComboBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// The handler is detached from the old combo before the new one is stored, so it
				// fires for only one combo and never twice. The assignment in InitializeComponent
				// is what first wires it.
				EventHandler handler = digout1ComboBox_SelectedIndexChanged;
				ParameterComboBox relayout1ComboBox = _relayout1ComboBox;
				if (relayout1ComboBox != null)
				{
				    relayout1ComboBox.SelectedIndexChanged -= handler;
				}
				_relayout1ComboBox = value;
				relayout1ComboBox = _relayout1ComboBox;
				if (relayout1ComboBox != null)
				{
					relayout1ComboBox.SelectedIndexChanged += handler;
				}
			}
		}

		protected virtual Label relayout1levelLabel
		{
			get
			{
				return _relayout1levelLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_relayout1levelLabel = value;
			}
		}

		protected virtual GroupBox GroupBox2
		{
			get
			{
				return _GroupBox2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_GroupBox2 = value;
			}
		}

		protected virtual PictureBox PictureBox3
		{
			get
			{
				return _PictureBox3;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_PictureBox3 = value;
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

		protected virtual Label relayoutlevel1Label
		{
			get
			{
				return _relayoutlevel1Label;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_relayoutlevel1Label = value;
			}
		}

		protected virtual Label relayout1Label
		{
			get
			{
				return _relayout1Label;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_relayout1Label = value;
			}
		}

		protected virtual Label dig1no
		{
			get
			{
				return _dig1no;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_dig1no = value;
			}
		}

		protected virtual Label dig1com
		{
			get
			{
				return _dig1com;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_dig1com = value;
			}
		}

		protected virtual Label dig1nc
		{
			get
			{
				return _dig1nc;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_dig1nc = value;
			}
		}

		protected virtual Panel dig1Panel
		{
			get
			{
				return _dig1Panel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_dig1Panel = value;
			}
		}

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(PF4_RelayOut_Page));
			titleLabel = new Label();
			relayout1levelTextBox = new ParameterTextBox();
			relayout1ComboBox = new ParameterComboBox();
			relayout1levelLabel = new Label();
			relayout1Label = new Label();
			GroupBox2 = new GroupBox();
			PictureBox3 = new PictureBox();
			line1 = new PictureBox();
			dig1no = new Label();
			line2 = new PictureBox();
			dig1com = new Label();
			line3 = new PictureBox();
			dig1nc = new Label();
			relayoutlevel1Label = new Label();
			dig1Panel = new Panel();
			((System.ComponentModel.ISupportInitialize)PictureBox3).BeginInit();
			((System.ComponentModel.ISupportInitialize)line1).BeginInit();
			((System.ComponentModel.ISupportInitialize)line2).BeginInit();
			((System.ComponentModel.ISupportInitialize)line3).BeginInit();
			dig1Panel.SuspendLayout();
			SuspendLayout();
			componentResourceManager.ApplyResources(titleLabel, "titleLabel");
			titleLabel.Name = "titleLabel";
			relayout1levelTextBox.KeepFocusWhenInvalid = false;
			componentResourceManager.ApplyResources(relayout1levelTextBox, "relayout1levelTextBox");
			relayout1levelTextBox.Name = "relayout1levelTextBox";
			relayout1levelTextBox.OverrideParameterBounds = false;
			relayout1levelTextBox.ParameterNumber = 56;
			relayout1levelTextBox.PortNumber = 0;
			relayout1levelTextBox.UserEngMaxValue = "0";
			relayout1levelTextBox.UserEngMinValue = "0";
			relayout1levelTextBox.UserInternalMaxValue = 0;
			relayout1levelTextBox.UserInternalMinValue = 0;
			relayout1ComboBox.AllowReserved = false;
			relayout1ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			relayout1ComboBox.HideReserved = true;
			relayout1ComboBox.KeepFocusWhenInvalid = false;
			componentResourceManager.ApplyResources(relayout1ComboBox, "relayout1ComboBox");
			relayout1ComboBox.Name = "relayout1ComboBox";
			relayout1ComboBox.ParameterNumber = 55;
			relayout1ComboBox.PortNumber = 0;
			relayout1ComboBox.SelectedEnum = -1;
			componentResourceManager.ApplyResources(relayout1levelLabel, "relayout1levelLabel");
			relayout1levelLabel.Name = "relayout1levelLabel";
			componentResourceManager.ApplyResources(relayout1Label, "relayout1Label");
			relayout1Label.Name = "relayout1Label";
			componentResourceManager.ApplyResources(GroupBox2, "GroupBox2");
			GroupBox2.Name = "GroupBox2";
			GroupBox2.TabStop = false;
			componentResourceManager.ApplyResources(PictureBox3, "PictureBox3");
			PictureBox3.Name = "PictureBox3";
			PictureBox3.TabStop = false;
			line1.BorderStyle = BorderStyle.FixedSingle;
			componentResourceManager.ApplyResources(line1, "line1");
			line1.Name = "line1";
			line1.TabStop = false;
			componentResourceManager.ApplyResources(dig1no, "dig1no");
			dig1no.Name = "dig1no";
			line2.BorderStyle = BorderStyle.FixedSingle;
			componentResourceManager.ApplyResources(line2, "line2");
			line2.Name = "line2";
			line2.TabStop = false;
			componentResourceManager.ApplyResources(dig1com, "dig1com");
			dig1com.Name = "dig1com";
			line3.BorderStyle = BorderStyle.FixedSingle;
			componentResourceManager.ApplyResources(line3, "line3");
			line3.Name = "line3";
			line3.TabStop = false;
			componentResourceManager.ApplyResources(dig1nc, "dig1nc");
			dig1nc.Name = "dig1nc";
			componentResourceManager.ApplyResources(relayoutlevel1Label, "relayoutlevel1Label");
			relayoutlevel1Label.Name = "relayoutlevel1Label";
			componentResourceManager.ApplyResources(dig1Panel, "dig1Panel");
			dig1Panel.Controls.Add(dig1nc);
			dig1Panel.Controls.Add(line3);
			dig1Panel.Controls.Add(dig1no);
			dig1Panel.Controls.Add(line1);
			dig1Panel.Controls.Add(PictureBox3);
			dig1Panel.Controls.Add(relayout1levelLabel);
			dig1Panel.Controls.Add(relayout1ComboBox);
			dig1Panel.Controls.Add(relayout1levelTextBox);
			dig1Panel.Controls.Add(relayoutlevel1Label);
			dig1Panel.Controls.Add(line2);
			dig1Panel.Controls.Add(dig1com);
			dig1Panel.Controls.Add(relayout1Label);
			dig1Panel.Controls.Add(GroupBox2);
			dig1Panel.Name = "dig1Panel";
			Controls.Add(dig1Panel);
			Controls.Add(titleLabel);
			Name = "PF4_RelayOut_Page";
			componentResourceManager.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)PictureBox3).EndInit();
			((System.ComponentModel.ISupportInitialize)line1).EndInit();
			((System.ComponentModel.ISupportInitialize)line2).EndInit();
			((System.ComponentModel.ISupportInitialize)line3).EndInit();
			dig1Panel.ResumeLayout(false);
			dig1Panel.PerformLayout();
			ResumeLayout(false);
		}

		protected override void OnLoad(EventArgs e)
		{
			if (base.DesignMode)
			{
				base.OnLoad(e);
				return;
			}
			// At runtime the three connector lines are forced to 2 pixels, whatever height the
			// resources gave them. In design mode the early return skips this.
			line1.Height = 2;
			line2.Height = 2;
			line3.Height = 2;
			((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(relayout1Label, "[P55 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(portNumber, 55).pi.strName + "]");
			((RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(relayout1levelLabel, "[P56 - " + ((RADrvAPIForm)base.Wizard).GetCachedParameter(portNumber, 56).pi.strName + "]");
			// Dirty is cleared after the tooltips are built and before base.OnLoad runs.
			base.Dirty = false;
			// InitializeComponent leaves this false, so it is switched on only at runtime load.
			relayout1levelTextBox.OverrideParameterBounds = true;
			base.OnLoad(e);
		}

		public override void InitializePageParameters()
		{
			// The handler ignores its arguments, so null is passed here. It applies the unit and
			// range for the current selection before the base initialization runs.
			digout1ComboBox_SelectedIndexChanged(this, null);
			base.InitializePageParameters();
		}

		protected void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
		{
			// A ParameterNumber of 0 or below skips both clamping and the bounds update.
			if (myTextBox.ParameterNumber > 0)
			{
				if (Convert.ToDouble(((RADrvAPIForm)base.Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > Convert.ToDouble(newMax))
				{
					((RADrvAPIForm)base.Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(global::PF4StartupWizard.My.Resources.PF4_RelayOut_Page2.NewMaxChange, ((RADrvAPIForm)base.Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
					myTextBox.Text = newMax;
					((RADrvAPIForm)base.Wizard).SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMax);
				}
				else if (Convert.ToDouble(((RADrvAPIForm)base.Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < Convert.ToDouble(newMin))
				{
					((RADrvAPIForm)base.Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(global::PF4StartupWizard.My.Resources.PF4_RelayOut_Page2.NewMinChange, ((RADrvAPIForm)base.Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
					myTextBox.Text = newMin;
					((RADrvAPIForm)base.Wizard).SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMin);
				}
				// The bounds are written whether or not clamping happened.
				myTextBox.UserEngMaxValue = newMax;
				myTextBox.UserEngMinValue = newMin;
			}
		}

		protected void digout1ComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			int num = 0;
			int nMaxValue = 0;
			int enumval = relayout1ComboBox.SelectedEnum;
			string text;
			Label label;
			// The label's current text is passed by reference and written back, but every branch
			// of EnumValues overwrites it.
			Label obj = label = relayoutlevel1Label;
			text = label.Text;
			EnumValues(enumval, ref text, ref num, ref nMaxValue);
			obj.Text = text;
			// An empty unit marks a selection with no level. This covers any enum other than 6, 7,
			// 8, 10 and 20, including the initial SelectedEnum of -1. Enum 20 yields a single
			// space, so its controls stay enabled with range 0 to 1.
			if (Operators.CompareString(relayoutlevel1Label.Text, "", false) == 0)
			{
				relayout1levelTextBox.Enabled = false;
				relayout1levelLabel.Enabled = false;
				return;
			}
			relayout1levelTextBox.Enabled = true;
			relayout1levelLabel.Enabled = true;
			ParameterTextBox myTextBox = relayout1levelTextBox;
			// The integer limits go in as strings; enum 8, for example, passes "815" and "0".
			SetMinMax(ref myTextBox, Conversions.ToString(nMaxValue), Conversions.ToString(num));
			// The ref copy is stored back through the property, whose setter only assigns the
			// field.
			relayout1levelTextBox = myTextBox;
		}

		/// <summary>
		/// Maps a selection to unit text and limits: 6 gives Hz 0–240, 7 gives percent 0–180, 8
		/// gives volts 0–815, 10 gives percent 0–100, 20 gives a space with 0–1, and anything else
		/// gives an empty string with 0–0. The minimum is always 0.
		/// </summary>
		protected void EnumValues(int enumval, ref string sEnum, ref int nMinValue, ref int nMaxValue)
		{
			string hz = global::PF4StartupWizard.My.Resources.PF4_RelayOut_Page2.Hz;
			string percent = global::PF4StartupWizard.My.Resources.PF4_RelayOut_Page2.Percent;
			string volts = global::PF4StartupWizard.My.Resources.PF4_RelayOut_Page2.Volts;
			string percent2 = global::PF4StartupWizard.My.Resources.PF4_RelayOut_Page2.Percent;
			// A single space is not empty, so the caller keeps the level enabled while showing no
			// unit.
			string text = " ";
			bool flag = enumval == 6;
			if (flag)
			{
				sEnum = hz;
				nMinValue = 0;
				nMaxValue = 240;
			}
			else
			{
				flag = (enumval == 7);
				if (flag)
				{
					sEnum = percent;
					nMinValue = 0;
					nMaxValue = 180;
				}
				else
				{
					flag = (enumval == 8);
					if (flag)
					{
						sEnum = volts;
						nMinValue = 0;
						nMaxValue = 815;
					}
					else
					{
						flag = (enumval == 10);
						if (flag)
						{
							sEnum = percent2;
							nMinValue = 0;
							nMaxValue = 100;
						}
						else
						{
							flag = (enumval == 20);
							if (flag)
							{
								sEnum = text;
								nMinValue = 0;
								nMaxValue = 1;
							}
							else
							{
								// Only this branch gives an empty string, which the caller treats
								// as "no level".
								sEnum = "";
								nMinValue = 0;
								nMaxValue = 0;
							}
						}
					}
				}
			}
		}
	}
}
