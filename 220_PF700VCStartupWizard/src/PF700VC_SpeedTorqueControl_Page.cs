/*
 * Holds the control properties of a wizard page and connects each control's events to this page's
 * handlers whenever the control is assigned. Each text box's TextChanged goes to
 * UnsetInfoDueToTextChanged. The selection combo boxes' SelectedIndexChanged goes to
 * savepowerdownComboBox_SelectedIndexChanged, signaltypeComboBox_SelectedIndexChanged or
 * squarerootComboBox_SelectedIndexChanged. Every setter with a handler detaches it from the old
 * control before storing the new one, so each control has at most one subscription. Labels,
 * panels, picture boxes, the group box and the two ParameterComboBox properties only store the
 * reference. Every setter is marked Synchronized; the getters are not.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;

namespace PF700VCStartupWizard
{
	public partial class PF700VC_SpeedTorqueControl_Page : WizardPage
	{

		/// <summary>
		/// Setting this property moves the TextChanged subscription from the old text box to the
		/// new one, so typing into the stored control calls UnsetInfoDueToTextChanged. The setter
		/// is virtual, so a derived page that overrides it takes over this wiring. Assigning null
		/// unhooks the old box and attaches nothing.
		/// </summary>
		protected virtual RADrvWizardControls.ParameterTextBox presetspeed3TextBox {
			get { return _presetspeed3TextBox; }
			// MethodImplOptions.Synchronized on an instance member locks on the page object
			// itself, so only one thread runs any synchronized setter of this page at a time.
			// Reads through the getter take no lock.
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				// The handler is built once into a local. The -= and += below therefore use
				// delegates for the same method on the same target, and such delegates compare
				// equal, so the removal finds the one that was added earlier.
				EventHandler obj = UnsetInfoDueToTextChanged;
				RADrvWizardControls.ParameterTextBox temp1 = _presetspeed3TextBox;
				if (temp1 != null) {
					// Without this step the old text box would keep raising TextChanged into this
					// page after it is replaced, and its handler list would keep a reference to
					// the page.
					temp1.TextChanged -= obj;
				}
				// Detaching before storing keeps the count at one. If the same box is assigned
				// twice, the first call subscribes it once. The second call unsubscribes that one
				// and then subscribes again, so the box still has exactly one subscription and
				// each edit calls the handler once.
				_presetspeed3TextBox = value;
				temp1 = _presetspeed3TextBox;
				if (temp1 != null) {
					// The stored field is read back instead of value. The same null check then
					// covers clearing the property, and no handler is attached to a null control.
					temp1.TextChanged += obj;
				}
			}
		}

		/// <summary>
		/// This property has the same detach-then-attach wiring as presetspeed3TextBox, with its
		/// own temporary and field. Edits here also reach UnsetInfoDueToTextChanged.
		/// </summary>
		protected virtual RADrvWizardControls.ParameterTextBox presetspeed4TextBox {
			get { return _presetspeed4TextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = UnsetInfoDueToTextChanged;
				RADrvWizardControls.ParameterTextBox temp2 = _presetspeed4TextBox;
				if (temp2 != null) {
					temp2.TextChanged -= obj;
				}
				_presetspeed4TextBox = value;
				temp2 = _presetspeed4TextBox;
				if (temp2 != null) {
					temp2.TextChanged += obj;
				}
			}
		}

		/// <summary>
		/// This property uses the same TextChanged wiring. Replacing this box never disturbs the
		/// subscriptions of the other preset boxes, because each setter touches only its own field.
		/// </summary>
		protected virtual RADrvWizardControls.ParameterTextBox presetspeed5TextBox {
			get { return _presetspeed5TextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = UnsetInfoDueToTextChanged;
				RADrvWizardControls.ParameterTextBox temp3 = _presetspeed5TextBox;
				if (temp3 != null) {
					temp3.TextChanged -= obj;
				}
				_presetspeed5TextBox = value;
				temp3 = _presetspeed5TextBox;
				if (temp3 != null) {
					temp3.TextChanged += obj;
				}
			}
		}

		/// <summary>
		/// This property uses the same wiring and also feeds UnsetInfoDueToTextChanged. All the
		/// text boxes on the page share that single handler.
		/// </summary>
		protected virtual RADrvWizardControls.ParameterTextBox presetspeed6TextBox {
			get { return _presetspeed6TextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = UnsetInfoDueToTextChanged;
				RADrvWizardControls.ParameterTextBox temp4 = _presetspeed6TextBox;
				if (temp4 != null) {
					temp4.TextChanged -= obj;
				}
				_presetspeed6TextBox = value;
				temp4 = _presetspeed6TextBox;
				if (temp4 != null) {
					temp4.TextChanged += obj;
				}
			}
		}

		/// <summary>
		/// This property has the same wiring as the other preset boxes. Assigning null leaves the
		/// old box with no subscription from this page.
		/// </summary>
		protected virtual RADrvWizardControls.ParameterTextBox presetspeed7TextBox {
			get { return _presetspeed7TextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = UnsetInfoDueToTextChanged;
				RADrvWizardControls.ParameterTextBox temp5 = _presetspeed7TextBox;
				if (temp5 != null) {
					temp5.TextChanged -= obj;
				}
				_presetspeed7TextBox = value;
				temp5 = _presetspeed7TextBox;
				if (temp5 != null) {
					temp5.TextChanged += obj;
				}
			}
		}

		/// <summary>
		/// This plain store wires no events. Replacing the label only swaps the reference held in
		/// the field; nothing is added to or removed from any control collection.
		/// </summary>
		protected virtual System.Windows.Forms.Label savepowerdownLabel {
			get { return _savepowerdownLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _savepowerdownLabel = value; }
		}

		protected virtual System.Windows.Forms.Label savestopLabel {
			get { return _savestopLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _savestopLabel = value; }
		}

		protected virtual System.Windows.Forms.Label moprateLabel {
			get { return _moprateLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _moprateLabel = value; }
		}

		/// <summary>
		/// Assigning this combo box moves its SelectedIndexChanged subscription to the new control.
		/// As a result, picking an entry runs savepowerdownComboBox_SelectedIndexChanged.
		/// </summary>
		protected virtual System.Windows.Forms.ComboBox savepowerdownComboBox {
			get { return _savepowerdownComboBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = savepowerdownComboBox_SelectedIndexChanged;
				System.Windows.Forms.ComboBox temp6 = _savepowerdownComboBox;
				if (temp6 != null) {
					temp6.SelectedIndexChanged -= obj;
				}
				_savepowerdownComboBox = value;
				temp6 = _savepowerdownComboBox;
				if (temp6 != null) {
					temp6.SelectedIndexChanged += obj;
				}
			}
		}

		/// <summary>
		/// This combo box is hooked to savepowerdownComboBox_SelectedIndexChanged, the same method
		/// as savepowerdownComboBox. A selection change in either box runs that one method.
		/// Replacing either box detaches only that box's subscription, because each setter touches
		/// only its own field.
		/// </summary>
		protected virtual System.Windows.Forms.ComboBox savestopComboBox {
			get { return _savestopComboBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				// The handler named here is the same savepowerdownComboBox handler. Changing it
				// would change which method reacts to this box without affecting the other box.
				EventHandler obj = savepowerdownComboBox_SelectedIndexChanged;
				System.Windows.Forms.ComboBox temp7 = _savestopComboBox;
				if (temp7 != null) {
					temp7.SelectedIndexChanged -= obj;
				}
				_savestopComboBox = value;
				temp7 = _savestopComboBox;
				if (temp7 != null) {
					temp7.SelectedIndexChanged += obj;
				}
			}
		}

		/// <summary>
		/// This text box is wired like the preset speed boxes, so editing it also calls
		/// UnsetInfoDueToTextChanged.
		/// </summary>
		protected virtual RADrvWizardControls.ParameterTextBox moprateTextBox {
			get { return _moprateTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = UnsetInfoDueToTextChanged;
				RADrvWizardControls.ParameterTextBox temp8 = _moprateTextBox;
				if (temp8 != null) {
					temp8.TextChanged -= obj;
				}
				_moprateTextBox = value;
				temp8 = _moprateTextBox;
				if (temp8 != null) {
					temp8.TextChanged += obj;
				}
			}
		}

		/// <summary>
		/// This is the first of four analog high/low text boxes. Each is wired the same way to
		/// UnsetInfoDueToTextChanged and detaches from its previous box when replaced.
		/// </summary>
		protected virtual RADrvWizardControls.ParameterTextBox analogln1hiTextBox {
			get { return _analogln1hiTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = UnsetInfoDueToTextChanged;
				RADrvWizardControls.ParameterTextBox temp9 = _analogln1hiTextBox;
				if (temp9 != null) {
					temp9.TextChanged -= obj;
				}
				_analogln1hiTextBox = value;
				temp9 = _analogln1hiTextBox;
				if (temp9 != null) {
					temp9.TextChanged += obj;
				}
			}
		}

		/// <summary>
		/// This property uses the same wiring as analogln1hiTextBox, with its own field and
		/// temporary.
		/// </summary>
		protected virtual RADrvWizardControls.ParameterTextBox analogln1loTextBox {
			get { return _analogln1loTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = UnsetInfoDueToTextChanged;
				RADrvWizardControls.ParameterTextBox temp10 = _analogln1loTextBox;
				if (temp10 != null) {
					temp10.TextChanged -= obj;
				}
				_analogln1loTextBox = value;
				temp10 = _analogln1loTextBox;
				if (temp10 != null) {
					temp10.TextChanged += obj;
				}
			}
		}

		/// <summary>
		/// This property uses the same wiring. A second assignment of the same control still leaves
		/// exactly one subscription.
		/// </summary>
		protected virtual RADrvWizardControls.ParameterTextBox analogln2hiTextBox {
			get { return _analogln2hiTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = UnsetInfoDueToTextChanged;
				RADrvWizardControls.ParameterTextBox temp11 = _analogln2hiTextBox;
				if (temp11 != null) {
					temp11.TextChanged -= obj;
				}
				_analogln2hiTextBox = value;
				temp11 = _analogln2hiTextBox;
				if (temp11 != null) {
					temp11.TextChanged += obj;
				}
			}
		}

		/// <summary>
		/// This property uses the same wiring. Clearing it with null detaches the handler from the
		/// old box.
		/// </summary>
		protected virtual RADrvWizardControls.ParameterTextBox analogln2loTextBox {
			get { return _analogln2loTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = UnsetInfoDueToTextChanged;
				RADrvWizardControls.ParameterTextBox temp12 = _analogln2loTextBox;
				if (temp12 != null) {
					temp12.TextChanged -= obj;
				}
				_analogln2loTextBox = value;
				temp12 = _analogln2loTextBox;
				if (temp12 != null) {
					temp12.TextChanged += obj;
				}
			}
		}

		/// <summary>
		/// This is the high value of the speed reference text box pair, wired to
		/// UnsetInfoDueToTextChanged like the other parameter text boxes.
		/// </summary>
		protected virtual RADrvWizardControls.ParameterTextBox speedrefahiTextBox {
			get { return _speedrefahiTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = UnsetInfoDueToTextChanged;
				RADrvWizardControls.ParameterTextBox temp13 = _speedrefahiTextBox;
				if (temp13 != null) {
					temp13.TextChanged -= obj;
				}
				_speedrefahiTextBox = value;
				temp13 = _speedrefahiTextBox;
				if (temp13 != null) {
					temp13.TextChanged += obj;
				}
			}
		}

		/// <summary>
		/// This is the low value of the same pair, with the same detach-then-attach wiring.
		/// </summary>
		protected virtual RADrvWizardControls.ParameterTextBox speedrefaloTextBox {
			get { return _speedrefaloTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = UnsetInfoDueToTextChanged;
				RADrvWizardControls.ParameterTextBox temp14 = _speedrefaloTextBox;
				if (temp14 != null) {
					temp14.TextChanged -= obj;
				}
				_speedrefaloTextBox = value;
				temp14 = _speedrefaloTextBox;
				if (temp14 != null) {
					temp14.TextChanged += obj;
				}
			}
		}

		/// <summary>
		/// This label and the speedrefahiLabel2 label that follows are plain reference stores with
		/// no event wiring.
		/// </summary>
		protected virtual System.Windows.Forms.Label speedrefaloLabel2 {
			get { return _speedrefaloLabel2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _speedrefaloLabel2 = value; }
		}

		protected virtual System.Windows.Forms.Label speedrefahiLabel2 {
			get { return _speedrefahiLabel2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _speedrefahiLabel2 = value; }
		}

		/// <summary>
		/// Both signal type combo boxes go to signaltypeComboBox_SelectedIndexChanged. A change in
		/// either box runs the same method, and each setter moves only its own box's subscription.
		/// </summary>
		protected virtual System.Windows.Forms.ComboBox signaltype1ComboBox {
			get { return _signaltype1ComboBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = signaltypeComboBox_SelectedIndexChanged;
				System.Windows.Forms.ComboBox temp15 = _signaltype1ComboBox;
				if (temp15 != null) {
					temp15.SelectedIndexChanged -= obj;
				}
				_signaltype1ComboBox = value;
				temp15 = _signaltype1ComboBox;
				if (temp15 != null) {
					temp15.SelectedIndexChanged += obj;
				}
			}
		}

		/// <summary>
		/// This setter works like signaltype1ComboBox's. Reassigning it never touches the
		/// subscription held by the other signal type box.
		/// </summary>
		protected virtual System.Windows.Forms.ComboBox signaltype2ComboBox {
			get { return _signaltype2ComboBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = signaltypeComboBox_SelectedIndexChanged;
				System.Windows.Forms.ComboBox temp16 = _signaltype2ComboBox;
				if (temp16 != null) {
					temp16.SelectedIndexChanged -= obj;
				}
				_signaltype2ComboBox = value;
				temp16 = _signaltype2ComboBox;
				if (temp16 != null) {
					temp16.SelectedIndexChanged += obj;
				}
			}
		}

		/// <summary>
		/// These label properties only store their reference. Assigning them does not change the
		/// Text, visibility or layout of any control.
		/// </summary>
		protected virtual System.Windows.Forms.Label analoglnhiLabel2 {
			get { return _analoglnhiLabel2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analoglnhiLabel2 = value; }
		}

		protected virtual System.Windows.Forms.Label analoglnloLabel2 {
			get { return _analoglnloLabel2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analoglnloLabel2 = value; }
		}

		protected virtual System.Windows.Forms.Label presetspeedLabel2 {
			get { return _presetspeedLabel2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _presetspeedLabel2 = value; }
		}

		protected virtual System.Windows.Forms.Label squarerootLabel {
			get { return _squarerootLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _squarerootLabel = value; }
		}

		protected virtual System.Windows.Forms.Label lossLabel {
			get { return _lossLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _lossLabel = value; }
		}

		/// <summary>
		/// Unlike the ParameterTextBox properties, these two ParameterComboBox properties attach no
		/// handler. A selection change in them does not reach any handler through this wiring.
		/// </summary>
		protected virtual RADrvWizardControls.ParameterComboBox loss1ComboBox {
			get { return _loss1ComboBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _loss1ComboBox = value; }
		}

		protected virtual RADrvWizardControls.ParameterComboBox loss2ComboBox {
			get { return _loss2ComboBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _loss2ComboBox = value; }
		}

		/// <summary>
		/// This combo box is the only one wired to squarerootComboBox_SelectedIndexChanged.
		/// Replacing it moves that single subscription to the new box.
		/// </summary>
		protected virtual System.Windows.Forms.ComboBox squarerootComboBox {
			get { return _squarerootComboBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler obj = squarerootComboBox_SelectedIndexChanged;
				System.Windows.Forms.ComboBox temp17 = _squarerootComboBox;
				if (temp17 != null) {
					temp17.SelectedIndexChanged -= obj;
				}
				_squarerootComboBox = value;
				temp17 = _squarerootComboBox;
				if (temp17 != null) {
					temp17.SelectedIndexChanged += obj;
				}
			}
		}

		/// <summary>
		/// The three panels are plain stores. Replacing a panel reference here does not move the
		/// controls it contains, and no handler depends on which panel object is held.
		/// </summary>
		protected virtual System.Windows.Forms.Panel analogPanel {
			get { return _analogPanel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analogPanel = value; }
		}

		protected virtual System.Windows.Forms.Panel mopPanel {
			get { return _mopPanel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _mopPanel = value; }
		}

		protected virtual System.Windows.Forms.Panel presetPanel {
			get { return _presetPanel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _presetPanel = value; }
		}

		/// <summary>
		/// The eight analog volts and current text labels, for inputs 1 and 2, are plain stores
		/// with no event wiring.
		/// </summary>
		protected virtual System.Windows.Forms.Label analog1textvoltsplus {
			get { return _analog1textvoltsplus; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analog1textvoltsplus = value; }
		}

		protected virtual System.Windows.Forms.Label analog1textvoltsminus {
			get { return _analog1textvoltsminus; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analog1textvoltsminus = value; }
		}

		protected virtual System.Windows.Forms.Label analog1textcurrentplus {
			get { return _analog1textcurrentplus; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analog1textcurrentplus = value; }
		}

		protected virtual System.Windows.Forms.Label analog1textcurrentminus {
			get { return _analog1textcurrentminus; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analog1textcurrentminus = value; }
		}

		protected virtual System.Windows.Forms.Label analog2textvoltsplus {
			get { return _analog2textvoltsplus; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analog2textvoltsplus = value; }
		}

		protected virtual System.Windows.Forms.Label analog2textvoltsminus {
			get { return _analog2textvoltsminus; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analog2textvoltsminus = value; }
		}

		protected virtual System.Windows.Forms.Label analog2textcurrentplus {
			get { return _analog2textcurrentplus; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analog2textcurrentplus = value; }
		}

		protected virtual System.Windows.Forms.Label analog2textcurrentminus {
			get { return _analog2textcurrentminus; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analog2textcurrentminus = value; }
		}

		/// <summary>
		/// The numbered PictureBox properties from 1 to 8, declared out of numeric order, only hold
		/// references. No events are hooked when they are assigned.
		/// </summary>
		protected virtual System.Windows.Forms.PictureBox number6bar {
			get { return _number6bar; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _number6bar = value; }
		}

		protected virtual System.Windows.Forms.PictureBox number7bar {
			get { return _number7bar; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _number7bar = value; }
		}

		protected virtual System.Windows.Forms.PictureBox number8bar {
			get { return _number8bar; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _number8bar = value; }
		}

		protected virtual System.Windows.Forms.PictureBox number5bar {
			get { return _number5bar; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _number5bar = value; }
		}

		protected virtual System.Windows.Forms.PictureBox number4bar {
			get { return _number4bar; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _number4bar = value; }
		}

		protected virtual System.Windows.Forms.PictureBox number3bar {
			get { return _number3bar; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _number3bar = value; }
		}

		protected virtual System.Windows.Forms.PictureBox number2bar {
			get { return _number2bar; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _number2bar = value; }
		}

		protected virtual System.Windows.Forms.PictureBox number1bar {
			get { return _number1bar; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _number1bar = value; }
		}

		/// <summary>
		/// The numbered text labels, also declared out of numeric order, pair by name with the bars
		/// above. Their setters only store the reference.
		/// </summary>
		protected virtual System.Windows.Forms.Label number6text {
			get { return _number6text; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _number6text = value; }
		}

		protected virtual System.Windows.Forms.Label number7text {
			get { return _number7text; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _number7text = value; }
		}

		protected virtual System.Windows.Forms.Label number8text {
			get { return _number8text; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _number8text = value; }
		}

		protected virtual System.Windows.Forms.Label number5text {
			get { return _number5text; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _number5text = value; }
		}

		protected virtual System.Windows.Forms.Label number4text {
			get { return _number4text; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _number4text = value; }
		}

		protected virtual System.Windows.Forms.Label number3text {
			get { return _number3text; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _number3text = value; }
		}

		protected virtual System.Windows.Forms.Label number2text {
			get { return _number2text; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _number2text = value; }
		}

		protected virtual System.Windows.Forms.Label number1text {
			get { return _number1text; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _number1text = value; }
		}

		/// <summary>
		/// digin1Label only stores the reference. Unlike the text box setters, it wires no handler.
		/// </summary>
		protected virtual System.Windows.Forms.Label digin1Label {
			get { return _digin1Label; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _digin1Label = value; }
		}

		/// <summary>
		/// GroupBox2 only stores the reference. Like the other container properties, reassigning it
		/// attaches no handler and does not re-parent the controls inside it.
		/// </summary>
		protected virtual System.Windows.Forms.GroupBox GroupBox2 {
			get { return _GroupBox2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _GroupBox2 = value; }
		}
	}
}
