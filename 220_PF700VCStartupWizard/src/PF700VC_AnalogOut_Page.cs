/*
 * Implements a wizard page that edits the settings of a first output group and an optional second
 * output group, binding its boxes to device parameters 340 to 347, 377 and 378 through the
 * wizard's parameter cache. OnLoad reads the device's family code and product revision and uses
 * them to decide whether the second group and the two setpoint boxes are shown, and which
 * parameter numbers they bind to. Parameters 340 and 341 are edited one character at a time: the
 * first-group combo boxes own the last character of the cached engineering string, the
 * second-group combo boxes own the character before it, and every change goes straight into the
 * cache. ModifyMinMax sets the allowed range of the level and setpoint boxes to 10.00 or 20.00
 * according to the mode selection, and pulls any cached value outside that range back inside it.
 * It runs from IsPageLegal and after each mode change. ApplyChanges and GetPendingChanges then
 * rebuild 340 and 341 after the base class has handled the bound controls.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using ZenmeTro;
using RADrvWizardControls;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using global::PF700VCStartupWizard.My.Resources;

namespace PF700VCStartupWizard
{
    /// <summary>
    /// InitializeComponent creates the controls and OnLoad adapts them to the connected device.
    /// InitializePageParameters then copies cached values into the combo boxes that are not bound
    /// to a parameter. The SelectedIndexChanged handlers keep the cache, the unit labels and the
    /// range limits in step with later edits.
    /// </summary>
    public class PF700VC_AnalogOut_Page : WizardPage
    {

        /// <summary>
        /// InitializeComponent never assigns this field, so it stays null unless something else
        /// sets it, and the check in Dispose then skips it.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Each control field is reached through the protected virtual property named in its
        /// attribute. All code outside the property accessors uses those properties rather than the
        /// fields.
        /// </summary>
        [AccessedThroughProperty("titleLabel")]
        private Label _titleLabel;

        /// <summary>
        /// The designer binds this box to parameter 344 on port 0. ModifyMinMax rewrites its
        /// allowed range whenever the first mode selection changes.
        /// </summary>
        [AccessedThroughProperty("analogout1loTextBox")]
        private ParameterTextBox _analogout1loTextBox;

        /// <summary>
        /// The designer binds this box to parameter 343. Its range follows the first mode selection
        /// in the same way as the low box.
        /// </summary>
        [AccessedThroughProperty("analogout1hiTextBox")]
        private ParameterTextBox _analogout1hiTextBox;

        /// <summary>
        /// Bound to parameter 342. Its selected item's EnumValue decides whether the first setpoint
        /// box is enabled.
        /// </summary>
        [AccessedThroughProperty("analogout1selectComboBox")]
        private ParameterComboBox _analogout1selectComboBox;

        [AccessedThroughProperty("analogout1loLabel")]
        private Label _analogout1loLabel;

        [AccessedThroughProperty("analogout1selectLabel")]
        private Label _analogout1selectLabel;

        [AccessedThroughProperty("digin2Label")]
        private Label _digin2Label;

        [AccessedThroughProperty("digin1Label")]
        private Label _digin1Label;

        [AccessedThroughProperty("Label2")]
        private Label _Label2;

        [AccessedThroughProperty("line1")]
        private PictureBox _line1;

        [AccessedThroughProperty("line2")]
        private PictureBox _line2;

        /// <summary>
        /// This box is not bound to a parameter. Its index is the last character of parameter 341's
        /// cached engineering string; it is read back in ApplyChanges and GetPendingChanges.
        /// </summary>
        [AccessedThroughProperty("absoluteComboBox")]
        private ComboBox _absoluteComboBox;

        /// <summary>
        /// This box is not bound to a parameter either. Its index becomes the last character of
        /// parameter 340, selects the unit text for the first group and picks the 10.00 or 20.00
        /// limit in ModifyMinMax.
        /// </summary>
        [AccessedThroughProperty("outputmodeComboBox")]
        private ComboBox _outputmodeComboBox;

        [AccessedThroughProperty("outputmodeLabel")]
        private Label _outputmodeLabel;

        [AccessedThroughProperty("absoluteLabel")]
        private Label _absoluteLabel;

        [AccessedThroughProperty("analog1outhiLabel")]
        private Label _analog1outhiLabel;

        [AccessedThroughProperty("analog1outloLabel2")]
        private Label _analog1outloLabel2;

        [AccessedThroughProperty("analog1outhiLabel2")]
        private Label _analog1outhiLabel2;

        /// <summary>
        /// OnLoad overwrites this label's text with a fixed string on every load outside the
        /// designer.
        /// </summary>
        [AccessedThroughProperty("Anlg1num2")]
        private Label _Anlg1num2;

        [AccessedThroughProperty("Anlg1num1")]
        private Label _Anlg1num1;

        /// <summary>
        /// The designer leaves this box at parameter 0. OnLoad binds it to 377 only for the family
        /// and revision combinations it accepts; otherwise it stays at 0 and SetMinMax ignores it.
        /// </summary>
        [AccessedThroughProperty("analogout1setpointTextBox")]
        private ParameterTextBox _analogout1setpointTextBox;

        [AccessedThroughProperty("PictureBox")]
        private PictureBox _PictureBox;

        [AccessedThroughProperty("analogout1setpointLabel2")]
        private Label _analogout1setpointLabel2;

        [AccessedThroughProperty("Label4")]
        private Label _Label4;

        [AccessedThroughProperty("GroupBox1")]
        private GroupBox _GroupBox1;

        [AccessedThroughProperty("PictureBox3")]
        private PictureBox _PictureBox3;

        [AccessedThroughProperty("PictureBox4")]
        private PictureBox _PictureBox4;

        [AccessedThroughProperty("Label5")]
        private Label _Label5;

        [AccessedThroughProperty("Label6")]
        private Label _Label6;

        [AccessedThroughProperty("Label7")]
        private Label _Label7;

        [AccessedThroughProperty("Label8")]
        private Label _Label8;

        /// <summary>
        /// This box stays at parameter 0 until OnLoad binds it to 347 for a qualifying family code.
        /// While it is 0, SetMinMax skips it.
        /// </summary>
        [AccessedThroughProperty("analogout2loTextBox")]
        private ParameterTextBox _analogout2loTextBox;

        /// <summary>
        /// Like the second low box, this box is 0 until OnLoad binds it, to 346 in this case.
        /// </summary>
        [AccessedThroughProperty("analogout2hiTextBox")]
        private ParameterTextBox _analogout2hiTextBox;

        /// <summary>
        /// OnLoad binds this box to parameter 345 only when the second group is shown. Its
        /// selection gates the second setpoint box.
        /// </summary>
        [AccessedThroughProperty("analogout2selectComboBox")]
        private ParameterComboBox _analogout2selectComboBox;

        /// <summary>
        /// Its index becomes the second-to-last character of parameter 340's cached string. It also
        /// sets the second group's units and range.
        /// </summary>
        [AccessedThroughProperty("outputmodeComboBox2")]
        private ComboBox _outputmodeComboBox2;

        /// <summary>
        /// Its index becomes the second-to-last character of parameter 341's cached string.
        /// </summary>
        [AccessedThroughProperty("absoluteComboBox2")]
        private ComboBox _absoluteComboBox2;

        [AccessedThroughProperty("analog2outhiLabel2")]
        private Label _analog2outhiLabel2;

        [AccessedThroughProperty("analog2outloLabel2")]
        private Label _analog2outloLabel2;

        [AccessedThroughProperty("analog2outhiLabel")]
        private Label _analog2outhiLabel;

        [AccessedThroughProperty("analogout2loLabel")]
        private Label _analogout2loLabel;

        [AccessedThroughProperty("absolute2Label")]
        private Label _absolute2Label;

        [AccessedThroughProperty("outputmode2Label")]
        private Label _outputmode2Label;

        [AccessedThroughProperty("analogout2selectLabel")]
        private Label _analogout2selectLabel;

        /// <summary>
        /// This panel contains every second-group control, including the second setpoint box.
        /// OnLoad shows or hides the whole group by toggling this panel's visibility.
        /// </summary>
        [AccessedThroughProperty("anlg2Panel")]
        private Panel _anlg2Panel;

        /// <summary>
        /// OnLoad binds this box to parameter 378 under the same family and revision test as the
        /// first setpoint box.
        /// </summary>
        [AccessedThroughProperty("analogout2setpointTextBox")]
        private ParameterTextBox _analogout2setpointTextBox;

        [AccessedThroughProperty("analogout2setpointLabel2")]
        private Label _analogout2setpointLabel2;

        [AccessedThroughProperty("PictureBox1")]
        private PictureBox _PictureBox1;

        [AccessedThroughProperty("Label3")]
        private Label _Label3;

        [AccessedThroughProperty("Label1")]
        private Label _Label1;

        [AccessedThroughProperty("analogout1setpointLabel")]
        private Label _analogout1setpointLabel;

        [AccessedThroughProperty("GroupBox3")]
        private GroupBox _GroupBox3;

        [AccessedThroughProperty("analogout2setpointLabel")]
        private Label _analogout2setpointLabel;

        /// <summary>
        /// Subscribes PF700VC_AnalogOut_Page_Load, which has no statements, and then builds the
        /// controls. Because the controls are assigned through their properties, the combo-box
        /// handlers are wired as part of InitializeComponent.
        /// </summary>
        public PF700VC_AnalogOut_Page()
        {
            Load += PF700VC_AnalogOut_Page_Load;
            InitializeComponent();
        }

        /// <summary>
        /// The component container is disposed only on an explicit dispose. In every case the base
        /// class then releases the child controls.
        /// </summary>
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
            get { return _titleLabel; }
            // Synchronized makes this setter lock the page instance while it runs, as every setter
            // below does. The getters take no lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _titleLabel = value; }
        }

        protected virtual ParameterTextBox analogout1loTextBox
        {
            get { return _analogout1loTextBox; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _analogout1loTextBox = value; }
        }
        protected virtual ParameterTextBox analogout1hiTextBox
        {
            get { return _analogout1hiTextBox; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _analogout1hiTextBox = value; }
        }
        /// <summary>
        /// The setter removes the SelectedIndexChanged handler from the old box and attaches it to
        /// the new one. The designer's assignment is therefore what wires the handler, and
        /// replacing the box later leaves the old box unhooked.
        /// </summary>
        protected virtual ParameterComboBox analogout1selectComboBox
        {
            get { return _analogout1selectComboBox; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = analogout1selectComboBox_SelectedIndexChanged;
                ParameterComboBox parameterComboBox = _analogout1selectComboBox;
                // The old box is null on the first assignment, so only the attach step runs.
                if (parameterComboBox != null)
                {
                    parameterComboBox.SelectedIndexChanged -= handler;
                }

                _analogout1selectComboBox = value;
                parameterComboBox = _analogout1selectComboBox;
                if (parameterComboBox != null)
                {
                    parameterComboBox.SelectedIndexChanged += handler;
                }
            }
        }
        protected virtual Label analogout1loLabel
        {
            get { return _analogout1loLabel; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _analogout1loLabel = value; }
        }
        protected virtual Label analogout1selectLabel
        {
            get { return _analogout1selectLabel; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _analogout1selectLabel = value; }
        }
        protected virtual Label digin2Label
        {
            get { return _digin2Label; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _digin2Label = value; }
        }
        protected virtual Label digin1Label
        {
            get { return _digin1Label; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _digin1Label = value; }
        }
        protected virtual Label Label2
        {
            get { return _Label2; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label2 = value; }
        }
        protected virtual PictureBox line1
        {
            get { return _line1; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _line1 = value; }
        }
        protected virtual PictureBox line2
        {
            get { return _line2; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _line2 = value; }
        }
        /// <summary>
        /// The setter moves absoluteComboBox_SelectedIndexChanged from the old box to the new one,
        /// in the same pattern as the select box above.
        /// </summary>
        protected virtual ComboBox absoluteComboBox
        {
            get { return _absoluteComboBox; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = absoluteComboBox_SelectedIndexChanged;
                ComboBox absoluteComboBox = _absoluteComboBox;
                if (absoluteComboBox != null)
                {
                    absoluteComboBox.SelectedIndexChanged -= handler;
                }

                _absoluteComboBox = value;
                ComboBox absoluteComboBox2 = _absoluteComboBox;
                if (absoluteComboBox2 != null)
                {
                    absoluteComboBox2.SelectedIndexChanged += handler;
                }
            }
        }
        /// <summary>
        /// Moves outputmodeComboBox_SelectedIndexChanged to the new box. Without this, mode changes
        /// would never update units, ranges or the cache.
        /// </summary>
        protected virtual ComboBox outputmodeComboBox
        {
            get { return _outputmodeComboBox; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = outputmodeComboBox_SelectedIndexChanged;
                ComboBox OutputmodeComboBox = _outputmodeComboBox;
                if (OutputmodeComboBox != null)
                {
                    OutputmodeComboBox.SelectedIndexChanged -= handler;
                }

                _outputmodeComboBox = value;
                ComboBox OutputmodeComboBox2 = _outputmodeComboBox;
                if (OutputmodeComboBox2 != null)
                {
                    OutputmodeComboBox2.SelectedIndexChanged += handler;
                }
            }
        }
        protected virtual Label outputmodeLabel
        {
            get { return _outputmodeLabel; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _outputmodeLabel = value; }
        }
        protected virtual Label absoluteLabel
        {
            get { return _absoluteLabel; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _absoluteLabel = value; }
        }
        protected virtual Label analog1outhiLabel
        {
            get { return _analog1outhiLabel; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _analog1outhiLabel = value; }
        }
        protected virtual Label analog1outloLabel2
        {
            get { return _analog1outloLabel2; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _analog1outloLabel2 = value; }
        }
        protected virtual Label analog1outhiLabel2
        {
            get { return _analog1outhiLabel2; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _analog1outhiLabel2 = value; }
        }
        protected virtual Label Anlg1num2
        {
            get { return _Anlg1num2; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Anlg1num2 = value; }
        }
        protected virtual Label Anlg1num1
        {
            get { return _Anlg1num1; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Anlg1num1 = value; }
        }
        protected virtual ParameterTextBox analogout1setpointTextBox
        {
            get { return _analogout1setpointTextBox; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _analogout1setpointTextBox = value; }
        }
        protected virtual PictureBox PictureBox
        {
            get { return _PictureBox; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _PictureBox = value; }
        }
        protected virtual Label analogout1setpointLabel2
        {
            get { return _analogout1setpointLabel2; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _analogout1setpointLabel2 = value; }
        }
        protected virtual Label Label4
        {
            get { return _Label4; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label4 = value; }
        }
        protected virtual GroupBox GroupBox1
        {
            get { return _GroupBox1; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _GroupBox1 = value; }
        }
        protected virtual PictureBox PictureBox3
        {
            get { return _PictureBox3; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _PictureBox3 = value; }
        }
        protected virtual PictureBox PictureBox4
        {
            get { return _PictureBox4; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _PictureBox4 = value; }
        }
        protected virtual Label Label5
        {
            get { return _Label5; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label5 = value; }
        }
        protected virtual Label Label6
        {
            get { return _Label6; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label6 = value; }
        }
        protected virtual Label Label7
        {
            get { return _Label7; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label7 = value; }
        }
        protected virtual Label Label8
        {
            get { return _Label8; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label8 = value; }
        }
        protected virtual ParameterTextBox analogout2loTextBox
        {
            get { return _analogout2loTextBox; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _analogout2loTextBox = value; }
        }
        protected virtual ParameterTextBox analogout2hiTextBox
        {
            get { return _analogout2hiTextBox; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _analogout2hiTextBox = value; }
        }
        /// <summary>
        /// Rewires analogout2selectComboBox_SelectedIndexChanged in the same detach-then-attach
        /// pattern.
        /// </summary>
        protected virtual ParameterComboBox analogout2selectComboBox
        {
            get { return _analogout2selectComboBox; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = analogout2selectComboBox_SelectedIndexChanged;
                ParameterComboBox parameterComboBox = _analogout2selectComboBox;
                if (parameterComboBox != null)
                {
                    parameterComboBox.SelectedIndexChanged -= handler;
                }

                _analogout2selectComboBox = value;
                parameterComboBox = _analogout2selectComboBox;
                if (parameterComboBox != null)
                {
                    parameterComboBox.SelectedIndexChanged += handler;
                }
            }
        }
        /// <summary>
        /// Rewires outputmodeComboBox2_SelectedIndexChanged, so the second group's mode edits reach
        /// the cache and ModifyMinMax.
        /// </summary>
        protected virtual ComboBox outputmodeComboBox2
        {
            get { return _outputmodeComboBox2; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = outputmodeComboBox2_SelectedIndexChanged;
                ComboBox OutputmodeComboBox2 = _outputmodeComboBox2;
                if (OutputmodeComboBox2 != null)
                {
                    OutputmodeComboBox2.SelectedIndexChanged -= handler;
                }

                _outputmodeComboBox2 = value;
                ComboBox OutputmodeComboBox = _outputmodeComboBox2;
                if (OutputmodeComboBox != null)
                {
                    OutputmodeComboBox.SelectedIndexChanged += handler;
                }
            }
        }
        /// <summary>
        /// Rewires absoluteComboBox2_SelectedIndexChanged to the new box.
        /// </summary>
        protected virtual ComboBox absoluteComboBox2
        {
            get { return _absoluteComboBox2; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = absoluteComboBox2_SelectedIndexChanged;
                ComboBox absoluteComboBox = _absoluteComboBox2;
                if (absoluteComboBox != null)
                {
                    absoluteComboBox.SelectedIndexChanged -= handler;
                }

                _absoluteComboBox2 = value;
                ComboBox absoluteComboBox2 = _absoluteComboBox2;
                if (absoluteComboBox2 != null)
                {
                    absoluteComboBox2.SelectedIndexChanged += handler;
                }
            }
        }
        protected virtual Label analog2outhiLabel2
        {
            get { return _analog2outhiLabel2; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _analog2outhiLabel2 = value; }
        }
        protected virtual Label analog2outloLabel2
        {
            get { return _analog2outloLabel2; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _analog2outloLabel2 = value; }
        }
        protected virtual Label analog2outhiLabel
        {
            get { return _analog2outhiLabel; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _analog2outhiLabel = value; }
        }
        protected virtual Label analogout2loLabel
        {
            get { return _analogout2loLabel; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _analogout2loLabel = value; }
        }
        protected virtual Label absolute2Label
        {
            get { return _absolute2Label; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _absolute2Label = value; }
        }
        protected virtual Label outputmode2Label
        {
            get { return _outputmode2Label; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _outputmode2Label = value; }
        }
        protected virtual Label analogout2selectLabel
        {
            get { return _analogout2selectLabel; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _analogout2selectLabel = value; }
        }
        protected virtual Panel anlg2Panel
        {
            get { return _anlg2Panel; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _anlg2Panel = value; }
        }
        protected virtual ParameterTextBox analogout2setpointTextBox
        {
            get { return _analogout2setpointTextBox; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _analogout2setpointTextBox = value; }
        }
        protected virtual Label analogout2setpointLabel2
        {
            get { return _analogout2setpointLabel2; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _analogout2setpointLabel2 = value; }
        }
        protected virtual PictureBox PictureBox1
        {
            get { return _PictureBox1; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _PictureBox1 = value; }
        }
        protected virtual Label Label3
        {
            get { return _Label3; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label3 = value; }
        }
        protected virtual Label Label1
        {
            get { return _Label1; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label1 = value; }
        }
        protected virtual Label analogout1setpointLabel
        {
            get { return _analogout1setpointLabel; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _analogout1setpointLabel = value; }
        }
        protected virtual GroupBox GroupBox3
        {
            get { return _GroupBox3; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _GroupBox3 = value; }
        }
        protected virtual Label analogout2setpointLabel
        {
            get { return _analogout2setpointLabel; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _analogout2setpointLabel = value; }
        }

        /// <summary>
        /// Creates every control and applies its layout and text from the page's resources. Image
        /// initialisation and layout are held off until all settings are in place. Only the first
        /// group's boxes get real parameter numbers here (342, 343 and 344); the second group and
        /// both setpoint boxes are created with parameter 0, and OnLoad decides their binding. The
        /// four plain combo boxes each receive two resource strings as items, so their indexes can
        /// only be 0 or 1.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(PF700VC_AnalogOut_Page));
            titleLabel = new Label();
            analogout1loTextBox = new ParameterTextBox();
            analogout1hiTextBox = new ParameterTextBox();
            analogout1selectComboBox = new ParameterComboBox();
            analog1outhiLabel = new Label();
            analogout1loLabel = new Label();
            analogout1selectLabel = new Label();
            Anlg1num2 = new Label();
            Anlg1num1 = new Label();
            digin2Label = new Label();
            digin1Label = new Label();
            line1 = new PictureBox();
            line2 = new PictureBox();
            Label2 = new Label();
            absoluteComboBox = new ComboBox();
            outputmodeComboBox = new ComboBox();
            outputmodeLabel = new Label();
            absoluteLabel = new Label();
            analog1outloLabel2 = new Label();
            analog1outhiLabel2 = new Label();
            analogout1setpointTextBox = new ParameterTextBox();
            analogout1setpointLabel2 = new Label();
            PictureBox = new PictureBox();
            Label4 = new Label();
            GroupBox1 = new GroupBox();
            PictureBox3 = new PictureBox();
            PictureBox4 = new PictureBox();
            Label5 = new Label();
            Label6 = new Label();
            Label7 = new Label();
            Label8 = new Label();
            analogout2loTextBox = new ParameterTextBox();
            analogout2hiTextBox = new ParameterTextBox();
            analogout2selectComboBox = new ParameterComboBox();
            analog2outhiLabel = new Label();
            analogout2loLabel = new Label();
            analogout2selectLabel = new Label();
            absolute2Label = new Label();
            outputmode2Label = new Label();
            outputmodeComboBox2 = new ComboBox();
            absoluteComboBox2 = new ComboBox();
            analog2outhiLabel2 = new Label();
            analog2outloLabel2 = new Label();
            anlg2Panel = new Panel();
            PictureBox1 = new PictureBox();
            Label3 = new Label();
            analogout2setpointLabel = new Label();
            analogout2setpointLabel2 = new Label();
            analogout2setpointTextBox = new ParameterTextBox();
            Label1 = new Label();
            analogout1setpointLabel = new Label();
            GroupBox3 = new GroupBox();
            ((ISupportInitialize)line1).BeginInit();
            ((ISupportInitialize)line2).BeginInit();
            ((ISupportInitialize)PictureBox).BeginInit();
            ((ISupportInitialize)PictureBox3).BeginInit();
            ((ISupportInitialize)PictureBox4).BeginInit();
            anlg2Panel.SuspendLayout();
            ((ISupportInitialize)PictureBox1).BeginInit();
            SuspendLayout();
            //
            //titleLabel
            //
            titleLabel.AccessibleDescription = null;
            titleLabel.AccessibleName = null;
            resources.ApplyResources(titleLabel, "titleLabel");
            titleLabel.Name = "titleLabel";
            //
            //analogout1loTextBox
            //
            analogout1loTextBox.AccessibleDescription = null;
            analogout1loTextBox.AccessibleName = null;
            resources.ApplyResources(analogout1loTextBox, "analogout1loTextBox");
            analogout1loTextBox.BackgroundImage = null;
            analogout1loTextBox.Font = null;
            analogout1loTextBox.KeepFocusWhenInvalid = false;
            analogout1loTextBox.Name = "analogout1loTextBox";
            analogout1loTextBox.OverrideParameterBounds = false;
            analogout1loTextBox.ParameterID = new ParameterID(0, 344, ParameterType.RealParameter);
            analogout1loTextBox.ParameterNumber = 344;
            analogout1loTextBox.PortNumber = 0;
            analogout1loTextBox.UserEngMaxValue = "0";
            analogout1loTextBox.UserEngMinValue = "0";
            analogout1loTextBox.UserInternalMaxValue = 0;
            analogout1loTextBox.UserInternalMinValue = 0;
            //
            //analogout1hiTextBox
            //
            analogout1hiTextBox.AccessibleDescription = null;
            analogout1hiTextBox.AccessibleName = null;
            resources.ApplyResources(analogout1hiTextBox, "analogout1hiTextBox");
            analogout1hiTextBox.BackgroundImage = null;
            analogout1hiTextBox.Font = null;
            analogout1hiTextBox.KeepFocusWhenInvalid = false;
            analogout1hiTextBox.Name = "analogout1hiTextBox";
            analogout1hiTextBox.OverrideParameterBounds = false;
            analogout1hiTextBox.ParameterID = new ParameterID(0, 343, ParameterType.RealParameter);
            analogout1hiTextBox.ParameterNumber = 343;
            analogout1hiTextBox.PortNumber = 0;
            analogout1hiTextBox.UserEngMaxValue = "0";
            analogout1hiTextBox.UserEngMinValue = "0";
            analogout1hiTextBox.UserInternalMaxValue = 0;
            analogout1hiTextBox.UserInternalMinValue = 0;
            //
            //analogout1selectComboBox
            //
            analogout1selectComboBox.AccessibleDescription = null;
            analogout1selectComboBox.AccessibleName = null;
            analogout1selectComboBox.AllowReserved = false;
            resources.ApplyResources(analogout1selectComboBox, "analogout1selectComboBox");
            analogout1selectComboBox.BackgroundImage = null;
            analogout1selectComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            analogout1selectComboBox.Font = null;
            analogout1selectComboBox.HideReserved = true;
            analogout1selectComboBox.KeepFocusWhenInvalid = false;
            analogout1selectComboBox.Name = "analogout1selectComboBox";
            analogout1selectComboBox.ParameterID = new ParameterID(0, 342, ParameterType.RealParameter);
            analogout1selectComboBox.ParameterNumber = 342;
            analogout1selectComboBox.PortNumber = 0;
            analogout1selectComboBox.SelectedEnum = -1;
            //
            //analog1outhiLabel
            //
            analog1outhiLabel.AccessibleDescription = null;
            analog1outhiLabel.AccessibleName = null;
            resources.ApplyResources(analog1outhiLabel, "analog1outhiLabel");
            analog1outhiLabel.Font = null;
            analog1outhiLabel.Name = "analog1outhiLabel";
            //
            //analogout1loLabel
            //
            analogout1loLabel.AccessibleDescription = null;
            analogout1loLabel.AccessibleName = null;
            resources.ApplyResources(analogout1loLabel, "analogout1loLabel");
            analogout1loLabel.Font = null;
            analogout1loLabel.Name = "analogout1loLabel";
            //
            //analogout1selectLabel
            //
            analogout1selectLabel.AccessibleDescription = null;
            analogout1selectLabel.AccessibleName = null;
            resources.ApplyResources(analogout1selectLabel, "analogout1selectLabel");
            analogout1selectLabel.Font = null;
            analogout1selectLabel.Name = "analogout1selectLabel";
            //
            //Anlg1num2
            //
            Anlg1num2.AccessibleDescription = null;
            Anlg1num2.AccessibleName = null;
            resources.ApplyResources(Anlg1num2, "Anlg1num2");
            Anlg1num2.Name = "Anlg1num2";
            //
            //Anlg1num1
            //
            Anlg1num1.AccessibleDescription = null;
            Anlg1num1.AccessibleName = null;
            resources.ApplyResources(Anlg1num1, "Anlg1num1");
            Anlg1num1.Name = "Anlg1num1";
            //
            //digin2Label
            //
            digin2Label.AccessibleDescription = null;
            digin2Label.AccessibleName = null;
            resources.ApplyResources(digin2Label, "digin2Label");
            digin2Label.Name = "digin2Label";
            //
            //digin1Label
            //
            digin1Label.AccessibleDescription = null;
            digin1Label.AccessibleName = null;
            resources.ApplyResources(digin1Label, "digin1Label");
            digin1Label.Name = "digin1Label";
            //
            //line1
            //
            line1.AccessibleDescription = null;
            line1.AccessibleName = null;
            resources.ApplyResources(line1, "line1");
            line1.BackgroundImage = null;
            line1.BorderStyle = BorderStyle.FixedSingle;
            line1.Font = null;
            line1.ImageLocation = null;
            line1.Name = "line1";
            line1.TabStop = false;
            //
            //line2
            //
            line2.AccessibleDescription = null;
            line2.AccessibleName = null;
            resources.ApplyResources(line2, "line2");
            line2.BackgroundImage = null;
            line2.BorderStyle = BorderStyle.FixedSingle;
            line2.Font = null;
            line2.ImageLocation = null;
            line2.Name = "line2";
            line2.TabStop = false;
            //
            //Label2
            //
            Label2.AccessibleDescription = null;
            Label2.AccessibleName = null;
            resources.ApplyResources(Label2, "Label2");
            Label2.Name = "Label2";
            //
            //absoluteComboBox
            //
            absoluteComboBox.AccessibleDescription = null;
            absoluteComboBox.AccessibleName = null;
            resources.ApplyResources(absoluteComboBox, "absoluteComboBox");
            absoluteComboBox.BackgroundImage = null;
            absoluteComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            absoluteComboBox.Font = null;
            absoluteComboBox.Items.AddRange(new object[] { resources.GetString("absoluteComboBox.Items"), resources.GetString("absoluteComboBox.Items1") });
            absoluteComboBox.Name = "absoluteComboBox";
            //
            //outputmodeComboBox
            //
            outputmodeComboBox.AccessibleDescription = null;
            outputmodeComboBox.AccessibleName = null;
            resources.ApplyResources(outputmodeComboBox, "outputmodeComboBox");
            outputmodeComboBox.BackgroundImage = null;
            outputmodeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            outputmodeComboBox.Font = null;
            outputmodeComboBox.Items.AddRange(new object[] { resources.GetString("outputmodeComboBox.Items"), resources.GetString("outputmodeComboBox.Items1") });
            outputmodeComboBox.Name = "outputmodeComboBox";
            //
            //outputmodeLabel
            //
            outputmodeLabel.AccessibleDescription = null;
            outputmodeLabel.AccessibleName = null;
            resources.ApplyResources(outputmodeLabel, "outputmodeLabel");
            outputmodeLabel.Font = null;
            outputmodeLabel.Name = "outputmodeLabel";
            //
            //absoluteLabel
            //
            absoluteLabel.AccessibleDescription = null;
            absoluteLabel.AccessibleName = null;
            resources.ApplyResources(absoluteLabel, "absoluteLabel");
            absoluteLabel.Font = null;
            absoluteLabel.Name = "absoluteLabel";
            //
            //analog1outloLabel2
            //
            analog1outloLabel2.AccessibleDescription = null;
            analog1outloLabel2.AccessibleName = null;
            resources.ApplyResources(analog1outloLabel2, "analog1outloLabel2");
            analog1outloLabel2.Font = null;
            analog1outloLabel2.Name = "analog1outloLabel2";
            //
            //analog1outhiLabel2
            //
            analog1outhiLabel2.AccessibleDescription = null;
            analog1outhiLabel2.AccessibleName = null;
            resources.ApplyResources(analog1outhiLabel2, "analog1outhiLabel2");
            analog1outhiLabel2.Font = null;
            analog1outhiLabel2.Name = "analog1outhiLabel2";
            //
            //analogout1setpointTextBox
            //
            analogout1setpointTextBox.AccessibleDescription = null;
            analogout1setpointTextBox.AccessibleName = null;
            resources.ApplyResources(analogout1setpointTextBox, "analogout1setpointTextBox");
            analogout1setpointTextBox.BackgroundImage = null;
            analogout1setpointTextBox.Font = null;
            analogout1setpointTextBox.KeepFocusWhenInvalid = false;
            analogout1setpointTextBox.Name = "analogout1setpointTextBox";
            analogout1setpointTextBox.OverrideParameterBounds = false;
            analogout1setpointTextBox.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            analogout1setpointTextBox.PortNumber = 0;
            analogout1setpointTextBox.UserEngMaxValue = "0";
            analogout1setpointTextBox.UserEngMinValue = "0";
            analogout1setpointTextBox.UserInternalMaxValue = 0;
            analogout1setpointTextBox.UserInternalMinValue = 0;
            //
            //analogout1setpointLabel2
            //
            analogout1setpointLabel2.AccessibleDescription = null;
            analogout1setpointLabel2.AccessibleName = null;
            resources.ApplyResources(analogout1setpointLabel2, "analogout1setpointLabel2");
            analogout1setpointLabel2.Font = null;
            analogout1setpointLabel2.Name = "analogout1setpointLabel2";
            //
            //PictureBox
            //
            PictureBox.AccessibleDescription = null;
            PictureBox.AccessibleName = null;
            resources.ApplyResources(PictureBox, "PictureBox");
            PictureBox.BackgroundImage = null;
            PictureBox.Font = null;
            PictureBox.ImageLocation = null;
            PictureBox.Name = "PictureBox";
            PictureBox.TabStop = false;
            //
            //Label4
            //
            Label4.AccessibleDescription = null;
            Label4.AccessibleName = null;
            resources.ApplyResources(Label4, "Label4");
            Label4.Name = "Label4";
            //
            //GroupBox1
            //
            GroupBox1.AccessibleDescription = null;
            GroupBox1.AccessibleName = null;
            resources.ApplyResources(GroupBox1, "GroupBox1");
            GroupBox1.BackgroundImage = null;
            GroupBox1.Font = null;
            GroupBox1.Name = "GroupBox1";
            GroupBox1.TabStop = false;
            //
            //PictureBox3
            //
            PictureBox3.AccessibleDescription = null;
            PictureBox3.AccessibleName = null;
            resources.ApplyResources(PictureBox3, "PictureBox3");
            PictureBox3.BackgroundImage = null;
            PictureBox3.BorderStyle = BorderStyle.FixedSingle;
            PictureBox3.Font = null;
            PictureBox3.ImageLocation = null;
            PictureBox3.Name = "PictureBox3";
            PictureBox3.TabStop = false;
            //
            //PictureBox4
            //
            PictureBox4.AccessibleDescription = null;
            PictureBox4.AccessibleName = null;
            resources.ApplyResources(PictureBox4, "PictureBox4");
            PictureBox4.BackgroundImage = null;
            PictureBox4.BorderStyle = BorderStyle.FixedSingle;
            PictureBox4.Font = null;
            PictureBox4.ImageLocation = null;
            PictureBox4.Name = "PictureBox4";
            PictureBox4.TabStop = false;
            //
            //Label5
            //
            Label5.AccessibleDescription = null;
            Label5.AccessibleName = null;
            resources.ApplyResources(Label5, "Label5");
            Label5.Name = "Label5";
            //
            //Label6
            //
            Label6.AccessibleDescription = null;
            Label6.AccessibleName = null;
            resources.ApplyResources(Label6, "Label6");
            Label6.Name = "Label6";
            //
            //Label7
            //
            Label7.AccessibleDescription = null;
            Label7.AccessibleName = null;
            resources.ApplyResources(Label7, "Label7");
            Label7.Name = "Label7";
            //
            //Label8
            //
            Label8.AccessibleDescription = null;
            Label8.AccessibleName = null;
            resources.ApplyResources(Label8, "Label8");
            Label8.Name = "Label8";
            //
            //analogout2loTextBox
            //
            analogout2loTextBox.AccessibleDescription = null;
            analogout2loTextBox.AccessibleName = null;
            resources.ApplyResources(analogout2loTextBox, "analogout2loTextBox");
            analogout2loTextBox.BackgroundImage = null;
            analogout2loTextBox.Font = null;
            analogout2loTextBox.KeepFocusWhenInvalid = false;
            analogout2loTextBox.Name = "analogout2loTextBox";
            analogout2loTextBox.OverrideParameterBounds = false;
            analogout2loTextBox.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            analogout2loTextBox.PortNumber = 0;
            analogout2loTextBox.UserEngMaxValue = "0";
            analogout2loTextBox.UserEngMinValue = "0";
            analogout2loTextBox.UserInternalMaxValue = 0;
            analogout2loTextBox.UserInternalMinValue = 0;
            //
            //analogout2hiTextBox
            //
            analogout2hiTextBox.AccessibleDescription = null;
            analogout2hiTextBox.AccessibleName = null;
            resources.ApplyResources(analogout2hiTextBox, "analogout2hiTextBox");
            analogout2hiTextBox.BackgroundImage = null;
            analogout2hiTextBox.Font = null;
            analogout2hiTextBox.KeepFocusWhenInvalid = false;
            analogout2hiTextBox.Name = "analogout2hiTextBox";
            analogout2hiTextBox.OverrideParameterBounds = false;
            analogout2hiTextBox.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            analogout2hiTextBox.PortNumber = 0;
            analogout2hiTextBox.UserEngMaxValue = "0";
            analogout2hiTextBox.UserEngMinValue = "0";
            analogout2hiTextBox.UserInternalMaxValue = 0;
            analogout2hiTextBox.UserInternalMinValue = 0;
            //
            //analogout2selectComboBox
            //
            analogout2selectComboBox.AccessibleDescription = null;
            analogout2selectComboBox.AccessibleName = null;
            analogout2selectComboBox.AllowReserved = false;
            resources.ApplyResources(analogout2selectComboBox, "analogout2selectComboBox");
            analogout2selectComboBox.BackgroundImage = null;
            analogout2selectComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            analogout2selectComboBox.Font = null;
            analogout2selectComboBox.HideReserved = true;
            analogout2selectComboBox.KeepFocusWhenInvalid = false;
            analogout2selectComboBox.Name = "analogout2selectComboBox";
            analogout2selectComboBox.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            analogout2selectComboBox.PortNumber = 0;
            analogout2selectComboBox.SelectedEnum = -1;
            //
            //analog2outhiLabel
            //
            analog2outhiLabel.AccessibleDescription = null;
            analog2outhiLabel.AccessibleName = null;
            resources.ApplyResources(analog2outhiLabel, "analog2outhiLabel");
            analog2outhiLabel.Font = null;
            analog2outhiLabel.Name = "analog2outhiLabel";
            //
            //analogout2loLabel
            //
            analogout2loLabel.AccessibleDescription = null;
            analogout2loLabel.AccessibleName = null;
            resources.ApplyResources(analogout2loLabel, "analogout2loLabel");
            analogout2loLabel.Font = null;
            analogout2loLabel.Name = "analogout2loLabel";
            //
            //analogout2selectLabel
            //
            analogout2selectLabel.AccessibleDescription = null;
            analogout2selectLabel.AccessibleName = null;
            resources.ApplyResources(analogout2selectLabel, "analogout2selectLabel");
            analogout2selectLabel.Font = null;
            analogout2selectLabel.Name = "analogout2selectLabel";
            //
            //absolute2Label
            //
            absolute2Label.AccessibleDescription = null;
            absolute2Label.AccessibleName = null;
            resources.ApplyResources(absolute2Label, "absolute2Label");
            absolute2Label.Font = null;
            absolute2Label.Name = "absolute2Label";
            //
            //outputmode2Label
            //
            outputmode2Label.AccessibleDescription = null;
            outputmode2Label.AccessibleName = null;
            resources.ApplyResources(outputmode2Label, "outputmode2Label");
            outputmode2Label.Font = null;
            outputmode2Label.Name = "outputmode2Label";
            //
            //outputmodeComboBox2
            //
            outputmodeComboBox2.AccessibleDescription = null;
            outputmodeComboBox2.AccessibleName = null;
            resources.ApplyResources(outputmodeComboBox2, "outputmodeComboBox2");
            outputmodeComboBox2.BackgroundImage = null;
            outputmodeComboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            outputmodeComboBox2.Font = null;
            outputmodeComboBox2.Items.AddRange(new object[] { resources.GetString("outputmodeComboBox2.Items"), resources.GetString("outputmodeComboBox2.Items1") });
            outputmodeComboBox2.Name = "outputmodeComboBox2";
            //
            //absoluteComboBox2
            //
            absoluteComboBox2.AccessibleDescription = null;
            absoluteComboBox2.AccessibleName = null;
            resources.ApplyResources(absoluteComboBox2, "absoluteComboBox2");
            absoluteComboBox2.BackgroundImage = null;
            absoluteComboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            absoluteComboBox2.Font = null;
            absoluteComboBox2.Items.AddRange(new object[] { resources.GetString("absoluteComboBox2.Items"), resources.GetString("absoluteComboBox2.Items1") });
            absoluteComboBox2.Name = "absoluteComboBox2";
            //
            //analog2outhiLabel2
            //
            analog2outhiLabel2.AccessibleDescription = null;
            analog2outhiLabel2.AccessibleName = null;
            resources.ApplyResources(analog2outhiLabel2, "analog2outhiLabel2");
            analog2outhiLabel2.Font = null;
            analog2outhiLabel2.Name = "analog2outhiLabel2";
            //
            //analog2outloLabel2
            //
            analog2outloLabel2.AccessibleDescription = null;
            analog2outloLabel2.AccessibleName = null;
            resources.ApplyResources(analog2outloLabel2, "analog2outloLabel2");
            analog2outloLabel2.Font = null;
            analog2outloLabel2.Name = "analog2outloLabel2";
            //
            //anlg2Panel
            //
            anlg2Panel.AccessibleDescription = null;
            anlg2Panel.AccessibleName = null;
            resources.ApplyResources(anlg2Panel, "anlg2Panel");
            anlg2Panel.BackgroundImage = null;
            anlg2Panel.Controls.Add(PictureBox1);
            anlg2Panel.Controls.Add(Label3);
            anlg2Panel.Controls.Add(analogout2setpointLabel);
            anlg2Panel.Controls.Add(analogout2setpointLabel2);
            anlg2Panel.Controls.Add(analogout2setpointTextBox);
            anlg2Panel.Controls.Add(PictureBox3);
            anlg2Panel.Controls.Add(outputmode2Label);
            anlg2Panel.Controls.Add(outputmodeComboBox2);
            anlg2Panel.Controls.Add(PictureBox4);
            anlg2Panel.Controls.Add(Label5);
            anlg2Panel.Controls.Add(absoluteComboBox2);
            anlg2Panel.Controls.Add(Label6);
            anlg2Panel.Controls.Add(analog2outhiLabel2);
            anlg2Panel.Controls.Add(Label7);
            anlg2Panel.Controls.Add(analog2outloLabel2);
            anlg2Panel.Controls.Add(Label8);
            anlg2Panel.Controls.Add(analogout2loTextBox);
            anlg2Panel.Controls.Add(analogout2hiTextBox);
            anlg2Panel.Controls.Add(Label4);
            anlg2Panel.Controls.Add(analogout2selectComboBox);
            anlg2Panel.Controls.Add(analog2outhiLabel);
            anlg2Panel.Controls.Add(analogout2loLabel);
            anlg2Panel.Controls.Add(analogout2selectLabel);
            anlg2Panel.Controls.Add(absolute2Label);
            anlg2Panel.Controls.Add(GroupBox1);
            anlg2Panel.Font = null;
            anlg2Panel.Name = "anlg2Panel";
            //
            //PictureBox1
            //
            PictureBox1.AccessibleDescription = null;
            PictureBox1.AccessibleName = null;
            resources.ApplyResources(PictureBox1, "PictureBox1");
            PictureBox1.BackgroundImage = null;
            PictureBox1.Font = null;
            PictureBox1.ImageLocation = null;
            PictureBox1.Name = "PictureBox1";
            PictureBox1.TabStop = false;
            //
            //Label3
            //
            Label3.AccessibleDescription = null;
            Label3.AccessibleName = null;
            resources.ApplyResources(Label3, "Label3");
            Label3.Name = "Label3";
            //
            //analogout2setpointLabel
            //
            analogout2setpointLabel.AccessibleDescription = null;
            analogout2setpointLabel.AccessibleName = null;
            resources.ApplyResources(analogout2setpointLabel, "analogout2setpointLabel");
            analogout2setpointLabel.Font = null;
            analogout2setpointLabel.Name = "analogout2setpointLabel";
            //
            //analogout2setpointLabel2
            //
            analogout2setpointLabel2.AccessibleDescription = null;
            analogout2setpointLabel2.AccessibleName = null;
            resources.ApplyResources(analogout2setpointLabel2, "analogout2setpointLabel2");
            analogout2setpointLabel2.Font = null;
            analogout2setpointLabel2.Name = "analogout2setpointLabel2";
            //
            //analogout2setpointTextBox
            //
            analogout2setpointTextBox.AccessibleDescription = null;
            analogout2setpointTextBox.AccessibleName = null;
            resources.ApplyResources(analogout2setpointTextBox, "analogout2setpointTextBox");
            analogout2setpointTextBox.BackgroundImage = null;
            analogout2setpointTextBox.Font = null;
            analogout2setpointTextBox.KeepFocusWhenInvalid = false;
            analogout2setpointTextBox.Name = "analogout2setpointTextBox";
            analogout2setpointTextBox.OverrideParameterBounds = false;
            analogout2setpointTextBox.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            analogout2setpointTextBox.PortNumber = 0;
            analogout2setpointTextBox.UserEngMaxValue = "0";
            analogout2setpointTextBox.UserEngMinValue = "0";
            analogout2setpointTextBox.UserInternalMaxValue = 0;
            analogout2setpointTextBox.UserInternalMinValue = 0;
            //
            //Label1
            //
            Label1.AccessibleDescription = null;
            Label1.AccessibleName = null;
            resources.ApplyResources(Label1, "Label1");
            Label1.Name = "Label1";
            //
            //analogout1setpointLabel
            //
            analogout1setpointLabel.AccessibleDescription = null;
            analogout1setpointLabel.AccessibleName = null;
            resources.ApplyResources(analogout1setpointLabel, "analogout1setpointLabel");
            analogout1setpointLabel.Font = null;
            analogout1setpointLabel.Name = "analogout1setpointLabel";
            //
            //GroupBox3
            //
            GroupBox3.AccessibleDescription = null;
            GroupBox3.AccessibleName = null;
            resources.ApplyResources(GroupBox3, "GroupBox3");
            GroupBox3.BackgroundImage = null;
            GroupBox3.Font = null;
            GroupBox3.Name = "GroupBox3";
            GroupBox3.TabStop = false;
            //
            //PF700VC_AnalogOut_Page
            //
            AccessibleDescription = null;
            AccessibleName = null;
            resources.ApplyResources(this, "$this");
            BackgroundImage = null;
            Controls.Add(Label1);
            Controls.Add(PictureBox);
            Controls.Add(analogout1setpointLabel2);
            Controls.Add(analogout1setpointLabel);
            Controls.Add(analogout1setpointTextBox);
            Controls.Add(analog1outhiLabel2);
            Controls.Add(analog1outloLabel2);
            Controls.Add(absoluteLabel);
            Controls.Add(outputmodeLabel);
            Controls.Add(outputmodeComboBox);
            Controls.Add(absoluteComboBox);
            Controls.Add(Label2);
            Controls.Add(line2);
            Controls.Add(line1);
            Controls.Add(Anlg1num2);
            Controls.Add(Anlg1num1);
            Controls.Add(digin2Label);
            Controls.Add(digin1Label);
            Controls.Add(analogout1loTextBox);
            Controls.Add(analogout1hiTextBox);
            Controls.Add(analogout1selectComboBox);
            Controls.Add(titleLabel);
            Controls.Add(analog1outhiLabel);
            Controls.Add(analogout1loLabel);
            Controls.Add(analogout1selectLabel);
            Controls.Add(anlg2Panel);
            Controls.Add(GroupBox3);
            Font = null;
            Name = "PF700VC_AnalogOut_Page";
            ((ISupportInitialize)line1).EndInit();
            ((ISupportInitialize)line2).EndInit();
            ((ISupportInitialize)PictureBox).EndInit();
            ((ISupportInitialize)PictureBox3).EndInit();
            ((ISupportInitialize)PictureBox4).EndInit();
            anlg2Panel.ResumeLayout(false);
            anlg2Panel.PerformLayout();
            ((ISupportInitialize)PictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Tailors the page to the connected device before the base load runs. It shows or hides
        /// the second group and the setpoints, binds their parameter numbers, and attaches tooltips
        /// naming each control's parameter number and cached parameter name.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // In the designer only the base load runs. None of the device queries or cache lookups
            // below are made.
            if (DesignMode)
            {
                base.OnLoad(e);
                return;
            }
            Anlg1num1.Text = "6";
            Anlg1num2.Text = "7";
            int familyC;
            // The family code is read for this page's port. Only the comparisons below use it.
            base.DeviceAccessObj.GetFamilyCode(portNumber, out familyC);
            // The non-short-circuit | evaluates every comparison. Codes 103, 104, 105, 106 and 111
            // show and bind the second group; any other code hides it.
            if ((familyC == 104) | (familyC == 105) | (familyC == 106) | (familyC == 103) | (familyC == 111))
            {
                ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(analogout2selectLabel, "[P345 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 345).pi.strName + "]");
                ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(analog2outhiLabel, "[P346 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 346).pi.strName + "]");
                ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(analogout2loLabel, "[P347 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 347).pi.strName + "]");
                ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(absolute2Label, "[P341 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 341).pi.strName + "]");
                ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(outputmode2Label, "[P340 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 340).pi.strName + "]");
                ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(analogout2setpointLabel, "[P378 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 378).pi.strName + "]");
                // Binding the second group here means that on other devices those boxes keep
                // parameter number 0, so SetMinMax and the bound-control logic leave them alone.
                analogout2selectComboBox.ParameterNumber = 345;
                analogout2hiTextBox.ParameterNumber = 346;
                analogout2loTextBox.ParameterNumber = 347;
                anlg2Panel.Visible = true;
                analogout2selectComboBox.Enabled = true;
                analogout2hiTextBox.Enabled = true;
                analogout2loTextBox.Enabled = true;
                // The flag is turned on only for the boxes whose UserEngMaxValue and
                // UserEngMinValue ModifyMinMax rewrites.
                analogout2hiTextBox.OverrideParameterBounds = true;
                analogout2loTextBox.OverrideParameterBounds = true;
            }
            else
            {
                // The whole panel is hidden and its three bound controls are disabled, so nothing
                // in the second group can be edited.
                anlg2Panel.Visible = false;
                analogout2selectComboBox.Enabled = false;
                analogout2hiTextBox.Enabled = false;
                analogout2loTextBox.Enabled = false;
            }
            int ProductTVar;
            int MajorRev = 0;
            string MinorRev = "0";
            // Only ProductTVar is used; the major and minor revision values are discarded.
            base.DeviceAccessObj.GetProductRev(portNumber, out ProductTVar, out MajorRev, out MinorRev);
            // Since & binds tighter than |, families 104 to 106 need ProductTVar of 3 or more,
            // while 103 and 111 pass at any revision. For example, family 104 with ProductTVar 2
            // fails, and family 111 with ProductTVar 0 passes.
            if (((familyC == 104) | (familyC == 105) | (familyC == 106)) & (ProductTVar >= 3) | (familyC == 103) | (familyC == 111))
            {
                // Both setpoint boxes get real parameter numbers only on this path, so elsewhere
                // SetMinMax skips them.
                analogout1setpointTextBox.ParameterNumber = 377;
                analogout2setpointTextBox.ParameterNumber = 378;
                analogout1setpointTextBox.Visible = true;
                analogout1setpointLabel.Visible = true;
                analogout1setpointLabel2.Visible = true;
                analogout2setpointTextBox.Visible = true;
                analogout2setpointLabel.Visible = true;
                analogout2setpointLabel2.Visible = true;
                analogout1setpointTextBox.OverrideParameterBounds = true;
                analogout2setpointTextBox.OverrideParameterBounds = true;
                ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(analogout1setpointLabel, "[P377 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 377).pi.strName + "]");
                ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(analogout2setpointLabel, "[P378 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 378).pi.strName + "]");
            }
            //hidden in earlier versions
            else
            {
                // On this path the setpoints are hidden and disabled. Because the select handlers
                // also require Visible, a later selection cannot enable them again.
                analogout1setpointTextBox.Visible = false;
                analogout1setpointLabel.Visible = false;
                analogout1setpointLabel2.Visible = false;
                analogout1setpointTextBox.Enabled = false;
                analogout2setpointTextBox.Visible = false;
                analogout2setpointLabel.Visible = false;
                analogout2setpointLabel2.Visible = false;
                analogout2setpointTextBox.Enabled = false;
            }

            // Forces both line picture boxes to a height of 2 pixels, whatever the resource layout
            // says.
            line1.Height = 2;
            line2.Height = 2;
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(analogout1selectLabel, "[P342 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 342).pi.strName + "]");
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(outputmodeLabel, "[P340 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 340).pi.strName + "]");
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(absoluteLabel, "[P341 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 341).pi.strName + "]");
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(analog1outhiLabel, "[P343 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 343).pi.strName + "]");
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(analogout1loLabel, "[P344 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 344).pi.strName + "]");
            // Resets the modified flag once setup is done. The handlers set it again on later
            // edits made while WizardPageLoaded is true.
            Dirty = false;
            // The first group's level boxes always get the flag, on every device, because
            // ModifyMinMax always rewrites their ranges.
            analogout1hiTextBox.OverrideParameterBounds = true;
            analogout1loTextBox.OverrideParameterBounds = true;
            // The base load runs last, after every visibility and binding decision above has been
            // made.
            base.OnLoad(e);
        }

        /// <summary>
        /// ModifyMinMax runs first so that the base legality check sees the new ranges and any
        /// values that were pulled back into range.
        /// </summary>
        public override bool IsPageLegal()
        {
            ModifyMinMax();
            return base.IsPageLegal();
        }

        /// <summary>
        /// The base class writes the bound controls first. Parameters 341 and then 340 are then
        /// written from the cache with their last character taken from the first-group combo boxes.
        /// Writing stops at the first result that has major errors.
        /// </summary>
        public override WriteResult ApplyChanges()
        {
            WriteResult retVal;
            // Before the page has loaded, nothing is written and an empty result is returned.
            if (!WizardPageLoaded)
            {
                retVal = new WriteResult();
                return retVal;
            }

            var writeResult = base.ApplyChanges();
            if (writeResult.HasMajorErrors)
            {
                return writeResult;
            }

            // Only the last character is replaced, so the second-group character already stored in
            // the cache by absoluteComboBox2_SelectedIndexChanged is kept. For example, a cached
            // "0010" with index 1 becomes "0011". A cached string that is empty would give
            // Strings.Left a length of -1, which it rejects with an exception.
            string EngVal = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 341).piEng.strEngValue;
            EngVal = Microsoft.VisualBasic.Strings.Left(EngVal, Strings.Len(EngVal) - 1) + Conversions.ToString(absoluteComboBox.SelectedIndex);
            // Each write result is added into the running result, so errors from earlier writes
            // are still reported.
            writeResult += Wizard.WriteStringValueToParameter(EngVal, 341, portNumber, false);
            if (writeResult.HasMajorErrors)
            {
                return writeResult;
            }

            // Parameter 340 is written only while the first mode box is enabled. The same test
            // appears in GetPendingChanges.
            if (outputmodeComboBox.Enabled)
            {
                string EngVal2 = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 340).piEng.strEngValue;
                EngVal2 = Microsoft.VisualBasic.Strings.Left(EngVal2, Strings.Len(EngVal2) - 1) + Conversions.ToString(outputmodeComboBox.SelectedIndex);
                writeResult += Wizard.WriteStringValueToParameter(EngVal2, 340, portNumber, false);
                if (writeResult.HasMajorErrors)
                {
                    return writeResult;
                }
            }

            retVal = writeResult;
            return retVal;
        }

        /// <summary>
        /// Builds the same new values for 341 and 340 that ApplyChanges would write, and collects
        /// the wizard's pending-change entries for them after the base class's entries. Unlike
        /// ApplyChanges, it has no WizardPageLoaded check.
        /// </summary>
        public override ArrayList GetPendingChanges()
        {
            var retVal = new ArrayList();
            retVal.AddRange(base.GetPendingChanges());
            string newVal = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 341).piEng.strEngValue;
            // Uses the same last-character replacement as ApplyChanges, so the pending list and
            // the actual write agree.
            newVal = Microsoft.VisualBasic.Strings.Left(newVal, Strings.Len(newVal) - 1) + Conversions.ToString(absoluteComboBox.SelectedIndex);
            retVal.AddRange(((RADrvAPIForm)Wizard).GetPendingChangesForParameter(341, newVal, portNumber));
            // The entry for 340 is included only when the first mode box is enabled, matching the
            // condition in ApplyChanges.
            if (outputmodeComboBox.Enabled)
            {
                string newVal2 = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 340).piEng.strEngValue;
                newVal2 = Microsoft.VisualBasic.Strings.Left(newVal2, Strings.Len(newVal2) - 1) + Conversions.ToString(outputmodeComboBox.SelectedIndex);
                retVal.AddRange(((RADrvAPIForm)Wizard).GetPendingChangesForParameter(340, newVal2, portNumber));
            }

            return retVal;
        }

        /// <summary>
        /// Unpacks parameters 341 and 340 into the four unbound combo boxes, then lets the base
        /// class initialise the bound controls. Setting SelectedIndex raises the
        /// SelectedIndexChanged handlers. Those handlers refresh units and ranges, and update the
        /// cache only if WizardPageLoaded is already true.
        /// </summary>
        public override void InitializePageParameters()
        {
            absoluteComboBox.SelectedIndex = Convert.ToByte(((int)((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 341).pi.nValue) % 2);
            // 2 digits
            int absoluteBits = (int)((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 341).pi.nValue;
            // Bit 0 of the value gives the first box's index: a value of 2 gives 0, and 3 gives 1.
            // A negative value would make Convert.ToByte throw OverflowException.
            absoluteComboBox.SelectedIndex = Convert.ToByte(absoluteBits % 2);
            // Bit 1 gives the second box's index. A value of 2 gives (2 - 0) / 2 = 1, and a value
            // of 1 gives (1 - 1) / 2 = 0. For non-negative values the difference is 0 or 2, so the
            // result is always exactly 0 or 1.
            absoluteComboBox2.SelectedIndex = Convert.ToByte((absoluteBits % 4 - absoluteBits % 2) / 2d);
            int outputModeBits = (int)((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 340).pi.nValue;
            // Parameter 340 is split the same way: bit 0 goes to the first mode box and bit 1 to
            // the second.
            outputmodeComboBox.SelectedIndex = Convert.ToByte(outputModeBits % 2);
            outputmodeComboBox2.SelectedIndex = Convert.ToByte((outputModeBits % 4 - outputModeBits % 2) / 2d);
            // The handler is called directly, with arguments it never reads, to set the second
            // setpoint controls' enabled state from the current selection.
            analogout2selectComboBox_SelectedIndexChanged(null, null);
            base.InitializePageParameters();
            // The first group's setpoint state is set only after the base class has initialised
            // the bound controls.
            analogout1selectComboBox_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Pulls a bound box's cached engineering value into the range newMin to newMax, shows an
        /// error explaining the change, and stores the new range on the box. Both limits arrive as
        /// text in the current culture's number format.
        /// </summary>
        protected void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
        {
            // Parameter number 0 marks a box that OnLoad left unbound. For such a box the method
            // does nothing, not even set the range.
            if (myTextBox.ParameterNumber > 0)
            {
                if (Convert.ToDouble(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > Convert.ToDouble(newMax))
                {
                    ((RADrvAPIForm)Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(PF700VC_AnalogOut_Page2.NewMaxChange, ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
                    // Both the displayed text and the cached value are changed, so later writes
                    // and the pending-change list use the value that was pulled back into range.
                    myTextBox.Text = newMax;
                    ((RADrvAPIForm)Wizard).SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMax);
                }
                else if (Convert.ToDouble(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < Convert.ToDouble(newMin))
                {
                    ((RADrvAPIForm)Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(PF700VC_AnalogOut_Page2.NewMinChange, ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
                    myTextBox.Text = newMin;
                    ((RADrvAPIForm)Wizard).SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMin);
                }

                // The range is stored whether or not the value needed changing.
                myTextBox.UserEngMaxValue = newMax;
                myTextBox.UserEngMinValue = newMin;
            }
        }

        /// <summary>
        /// Sets each group's level and setpoint ranges from its mode index. Index 0 gives 0.00 to
        /// 10.00 and index 1 gives 0.00 to 20.00. A mode box with no selection (-1) leaves its
        /// boxes' ranges as they were.
        /// </summary>
        protected void ModifyMinMax()
        {
            ParameterTextBox textBox;
            if (outputmodeComboBox.SelectedIndex == 0)
            {
                textBox = analogout1hiTextBox;
                // The decimal separator comes from the current culture, so in a culture that uses
                // a comma the limit becomes "10,00", and SetMinMax parses it the same way.
                SetMinMax(ref textBox, "10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
                // A property cannot be passed by ref, so the box goes through a local variable and
                // is assigned back through its property. Here that stores the same reference
                // again.
                analogout1hiTextBox = textBox;
                textBox = analogout1loTextBox;
                SetMinMax(ref textBox, "10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
                analogout1loTextBox = textBox;
            }
            else if (outputmodeComboBox.SelectedIndex == 1)
            {
                textBox = analogout1hiTextBox;
                SetMinMax(ref textBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
                analogout1hiTextBox = textBox;
                textBox = analogout1loTextBox;
                SetMinMax(ref textBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
                analogout1loTextBox = textBox;
            }

            // The setpoint box is handled in its own step with the same limits. SetMinMax skips it
            // when OnLoad did not bind it.
            if (outputmodeComboBox.SelectedIndex == 0)
            {
                textBox = analogout1setpointTextBox;
                SetMinMax(ref textBox, "10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
                analogout1setpointTextBox = textBox;
            }
            else if (outputmodeComboBox.SelectedIndex == 1)
            {
                textBox = analogout1setpointTextBox;
                SetMinMax(ref textBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
                analogout1setpointTextBox = textBox;
            }

            // The family code is read again on each call, using the same five codes as OnLoad. The
            // second group is therefore processed only when it is shown.
            int familyC;
            base.DeviceAccessObj.GetFamilyCode(portNumber, out familyC);
            if ((familyC == 104) | (familyC == 105) | (familyC == 106) | (familyC == 103) | (familyC == 111))
            {
                // With mode index 0, all three second-group boxes get 0.00 to 10.00.
                if (outputmodeComboBox2.SelectedIndex == 0)
                {
                    textBox = analogout2hiTextBox;
                    SetMinMax(ref textBox, "10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
                    analogout2hiTextBox = textBox;
                    textBox = analogout2loTextBox;
                    SetMinMax(ref textBox, "10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
                    analogout2loTextBox = textBox;
                    textBox = analogout2setpointTextBox;
                    SetMinMax(ref textBox, "10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
                    analogout2setpointTextBox = textBox;
                }
                else if (outputmodeComboBox2.SelectedIndex == 1)
                {
                    // With mode index 1, the setpoint box gets 0.00 to 20.00 whatever the
                    // revision.
                    textBox = analogout2setpointTextBox;
                    SetMinMax(ref textBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
                    analogout2setpointTextBox = textBox;
                    int ProductTVar;
                    int MajorRev = 0;
                    string MinorRev = "0";
                    base.DeviceAccessObj.GetProductRev(portNumber, out ProductTVar, out MajorRev, out MinorRev);
                    // With mode index 1, the level boxes' lower limit depends on ProductTVar. At 3
                    // or more it is 0.00.
                    if (ProductTVar >= 3)
                    {
                        textBox = analogout2hiTextBox;
                        SetMinMax(ref textBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
                        analogout2hiTextBox = textBox;
                        textBox = analogout2loTextBox;
                        SetMinMax(ref textBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
                        analogout2loTextBox = textBox;
                    }
                    else
                    {
                        // Below revision 3 the lower limit is 4.00. For example, a cached "2.00"
                        // is raised to "4.00" and an error message is shown.
                        textBox = analogout2hiTextBox;
                        SetMinMax(ref textBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "4" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
                        analogout2hiTextBox = textBox;
                        textBox = analogout2loTextBox;
                        SetMinMax(ref textBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "4" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
                        analogout2loTextBox = textBox;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the second mode index into the second-to-last character of parameter 340 and sets
        /// the second group's unit labels. It then recomputes the ranges and rechecks the page.
        /// </summary>
        private void outputmodeComboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (WizardPageLoaded)
            {
                Dirty = true;
                string newValue = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 340).piEng.strEngValue;
                // Strings.Right with length Len - (Len - 1) is Strings.Right(value, 1), so the
                // last character is kept. For example, "0001" with index 1 gives "00" + "1" + "1"
                // = "0011". A string shorter than 2 characters gives Strings.Left a negative
                // length, which throws.
                newValue = Microsoft.VisualBasic.Strings.Left(newValue, Strings.Len(newValue) - 2) + Conversions.ToString(outputmodeComboBox2.SelectedIndex) + Microsoft.VisualBasic.Strings.Right(newValue, Strings.Len(newValue) - (Strings.Len(newValue) - 1));
                ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 340).SetValue(newValue);
            }

            // Index 0 shows the volts abbreviation and index 1 the milliamps abbreviation on all
            // three second-group unit labels.
            if (outputmodeComboBox2.SelectedIndex == 0)
            {
                analog2outhiLabel2.Text = PF700VC_AnalogOut_Page2.VoltsAbbreviation;
                analog2outloLabel2.Text = PF700VC_AnalogOut_Page2.VoltsAbbreviation;
                analogout2setpointLabel2.Text = PF700VC_AnalogOut_Page2.VoltsAbbreviation;
            }
            else if (outputmodeComboBox2.SelectedIndex == 1)
            {
                analog2outhiLabel2.Text = PF700VC_AnalogOut_Page2.mAmpsAbbreviation;
                analog2outloLabel2.Text = PF700VC_AnalogOut_Page2.mAmpsAbbreviation;
                analogout2setpointLabel2.Text = PF700VC_AnalogOut_Page2.mAmpsAbbreviation;
            }

            // The range update runs even before the page has loaded, so units and limits follow
            // the initial selection too.
            ModifyMinMax();
            IsPageLegal();
        }

        /// <summary>
        /// Stores the second absolute index in the second-to-last character of parameter 341, using
        /// the same splice as the second mode handler, then rechecks the page.
        /// </summary>
        private void absoluteComboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (WizardPageLoaded)
            {
                Dirty = true;
                string newValue = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 341).piEng.strEngValue;
                newValue = Microsoft.VisualBasic.Strings.Left(newValue, Strings.Len(newValue) - 2) + Conversions.ToString(absoluteComboBox2.SelectedIndex) + Microsoft.VisualBasic.Strings.Right(newValue, Strings.Len(newValue) - (Strings.Len(newValue) - 1));
                ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 341).SetValue(newValue);
            }

            IsPageLegal();
        }

        /// <summary>
        /// Enables the second setpoint box and its two labels only when the selected item's
        /// EnumValue equals 24 and the setpoint box is visible. With no selection (-1), the current
        /// enabled state is left unchanged.
        /// </summary>
        private void analogout2selectComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (analogout2selectComboBox.SelectedIndex >= 0)
            {
                // EnumValue is read by name at run time through late binding, and the result is
                // compared as an object with 24. The test against Visible keeps the controls
                // disabled on devices where OnLoad hid the setpoints.
                if (Conversions.ToBoolean(Operators.AndObject(Operators.CompareObjectEqual(NewLateBinding.LateGet(analogout2selectComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), 24, false), analogout2setpointTextBox.Visible)))
                {
                    analogout2setpointTextBox.Enabled = true;
                    analogout2setpointLabel.Enabled = true;
                    analogout2setpointLabel2.Enabled = true;
                }
                else
                {
                    analogout2setpointTextBox.Enabled = false;
                    analogout2setpointLabel.Enabled = false;
                    analogout2setpointLabel2.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Replaces the last character of parameter 341's cached string with the first absolute
        /// index and marks the page modified once it has loaded. For example, "0010" with index 1
        /// gives "0011".
        /// </summary>
        protected void absoluteComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (WizardPageLoaded)
            {
                Dirty = true;
                string newValue = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 341).piEng.strEngValue;
                // Keeping everything but the last character leaves the second-group character set
                // by absoluteComboBox2_SelectedIndexChanged untouched.
                newValue = Microsoft.VisualBasic.Strings.Left(newValue, Strings.Len(newValue) - 1) + Conversions.ToString(absoluteComboBox.SelectedIndex);
                ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 341).SetValue(newValue);
            }

            IsPageLegal();
        }

        /// <summary>
        /// The first-group counterpart of the second mode handler. It replaces the last character
        /// of parameter 340, sets the first group's unit labels and recomputes ranges, so a change
        /// from index 0 to 1 raises the first group's upper limits from 10.00 to 20.00.
        /// </summary>
        protected void outputmodeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (WizardPageLoaded)
            {
                Dirty = true;
                string newValue = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 340).piEng.strEngValue;
                newValue = Microsoft.VisualBasic.Strings.Left(newValue, Strings.Len(newValue) - 1) + Conversions.ToString(outputmodeComboBox.SelectedIndex);
                ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 340).SetValue(newValue);
            }

            // Index 0 shows the volts abbreviation on the first group's three unit labels; index 1
            // shows the milliamps abbreviation.
            if (outputmodeComboBox.SelectedIndex == 0)
            {
                analog1outhiLabel2.Text = PF700VC_AnalogOut_Page2.VoltsAbbreviation;
                analog1outloLabel2.Text = PF700VC_AnalogOut_Page2.VoltsAbbreviation;
                analogout1setpointLabel2.Text = PF700VC_AnalogOut_Page2.VoltsAbbreviation;
            }
            else if (outputmodeComboBox.SelectedIndex == 1)
            {
                analog1outhiLabel2.Text = PF700VC_AnalogOut_Page2.mAmpsAbbreviation;
                analog1outloLabel2.Text = PF700VC_AnalogOut_Page2.mAmpsAbbreviation;
                analogout1setpointLabel2.Text = PF700VC_AnalogOut_Page2.mAmpsAbbreviation;
            }

            ModifyMinMax();
            IsPageLegal();
        }

        /// <summary>
        /// Applies the same rule as the second select handler to the first setpoint box and its
        /// labels: it is enabled only when EnumValue equals 24 and the box is visible.
        /// </summary>
        private void analogout1selectComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (analogout1selectComboBox.SelectedIndex >= 0)
            {
                if (Conversions.ToBoolean(Operators.AndObject(Operators.CompareObjectEqual(NewLateBinding.LateGet(analogout1selectComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), 24, false), analogout1setpointTextBox.Visible)))
                {
                    analogout1setpointTextBox.Enabled = true;
                    analogout1setpointLabel.Enabled = true;
                    analogout1setpointLabel2.Enabled = true;
                }
                else
                {
                    analogout1setpointTextBox.Enabled = false;
                    analogout1setpointLabel.Enabled = false;
                    analogout1setpointLabel2.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Subscribed in the constructor but has no statements, so all load-time work happens in
        /// OnLoad.
        /// </summary>
        private void PF700VC_AnalogOut_Page_Load(object sender, EventArgs e)
        {


        }
    }
}
