/*
 * Edits a device's stop-related parameters through parameter-bound controls, and draws a schematic
 * speed-over-time diagram of the selected stop category in a CustomGraph. OnLoad prepares the pens
 * and tooltips, subscribes to the cached safety-mode parameter, and calls SetupStopMonitoringDelay
 * and then SetupPulseTest. SetupStopMonitoringDelay always ends in SetupNewGraph, which clears the
 * graph and rebuilds named elements ("StopRequest", "MaxStopTimeLine", "SlopedCurve" and others).
 * The Validated handlers of the numeric boxes later look those same names up and move them in
 * place, reusing the n* fields that SetupNewGraph filled, so they depend on it having run for the
 * current category. The two pulse-test radio pairs change only cached parameters 72 and 71;
 * ApplyChanges and GetPendingChanges add those two to what the base page handles.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using RADrvWizardControls;
using ZenmeTro;

namespace MSR57SafetyStartupWizard
{
    /// <summary>
    /// The page reads and writes parameters through the inherited Wizard and portNumber members,
    /// always via Wizard.GetCachedParameter. Radio buttons and handlers change only the cached
    /// values, and nothing reaches the device until ApplyChanges runs.
    /// </summary>
    public class MSR57_Safe_Stop_Page : WizardPage
    {
        /// <summary>
        /// Number of the safety mode parameter. Its internal value is compared with StopCatagory
        /// values in SetupStopMonitoringDelay, and changes to it are followed through
        /// ChangeEventSafetyMode.
        /// </summary>
        private const int Param_SafetyMode = 21;
        private const int Param_FeedbackUnits = 29;
        /// <summary>
        /// Parameter behind the first radio pair (PulseTestOn/PulseTestOff): internal 0 means the
        /// On button is checked, 1 means Off. The group box and both buttons show it in their
        /// tooltip.
        /// </summary>
        private const int Param_PulseSS = 72;
        /// <summary>
        /// Parameter behind the second radio pair (PulseTestOn2/PulseTestOff2), with the same 0 =
        /// On, 1 = Off mapping as Param_PulseSS.
        /// </summary>
        private const int Param_PulseMP = 71;
        // Control declarations
        [AccessedThroughProperty("safestopCustomGraph")]
        private CustomGraph _safestopCustomGraph;

        /// <summary>
        /// Holds the diagram. SetupNewGraph clears and repopulates it, and the Validated handlers
        /// adjust its elements by name.
        /// </summary>
        internal virtual CustomGraph safestopCustomGraph
        {
            get
            {
                return _safestopCustomGraph;
            }

            // Like every control property here, the setter is marked Synchronized, so assignments
            // lock on the page instance.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _safestopCustomGraph = value;
            }
        }

        [AccessedThroughProperty("PulseGroupBox")]
        private GroupBox _PulseGroupBox;

        internal virtual GroupBox PulseGroupBox
        {
            get
            {
                return _PulseGroupBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _PulseGroupBox = value;
            }
        }

        [AccessedThroughProperty("PulseTestOff")]
        private RadioButton _PulseTestOff;

        internal virtual RadioButton PulseTestOff
        {
            get
            {
                return _PulseTestOff;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A fresh delegate can detach the one attached earlier because delegates compare
                // equal when their target and method match. Detaching from the old button before
                // attaching to the new one means only the current button raises
                // PulseTestOff_CheckedChanged, and it raises it once.
                EventHandler obj = new EventHandler(PulseTestOff_CheckedChanged);
                RadioButton radioButton = _PulseTestOff;
                if (radioButton != null)
                {
                    radioButton.CheckedChanged -= obj;
                }

                _PulseTestOff = value;
                radioButton = _PulseTestOff;
                if (radioButton != null)
                {
                    radioButton.CheckedChanged += obj;
                }
            }
        }

        [AccessedThroughProperty("PulseTestOn")]
        private RadioButton _PulseTestOn;

        internal virtual RadioButton PulseTestOn
        {
            get
            {
                return _PulseTestOn;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same detach-then-attach rewiring as PulseTestOff, here for
                // PulseTestOn_CheckedChanged.
                EventHandler obj = new EventHandler(PulseTestOn_CheckedChanged);
                RadioButton radioButton = _PulseTestOn;
                if (radioButton != null)
                {
                    radioButton.CheckedChanged -= obj;
                }

                _PulseTestOn = value;
                radioButton = _PulseTestOn;
                if (radioButton != null)
                {
                    radioButton.CheckedChanged += obj;
                }
            }
        }

        [AccessedThroughProperty("PulseGroupBox2")]
        private GroupBox _PulseGroupBox2;

        internal virtual GroupBox PulseGroupBox2
        {
            get
            {
                return _PulseGroupBox2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _PulseGroupBox2 = value;
            }
        }

        [AccessedThroughProperty("PulseTestOff2")]
        private RadioButton _PulseTestOff2;

        internal virtual RadioButton PulseTestOff2
        {
            get
            {
                return _PulseTestOff2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same rewiring pattern for the second pair's Off button and
                // PulseTestOff2_CheckedChanged.
                EventHandler obj = new EventHandler(PulseTestOff2_CheckedChanged);
                RadioButton radioButton = _PulseTestOff2;
                if (radioButton != null)
                {
                    radioButton.CheckedChanged -= obj;
                }

                _PulseTestOff2 = value;
                radioButton = _PulseTestOff2;
                if (radioButton != null)
                {
                    radioButton.CheckedChanged += obj;
                }
            }
        }

        [AccessedThroughProperty("PulseTestOn2")]
        private RadioButton _PulseTestOn2;
        internal virtual RadioButton PulseTestOn2
        {
            get
            {
                return _PulseTestOn2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same rewiring, written against the field directly instead of through a local
                // copy. The effect is identical.
                EventHandler eventHandler = new EventHandler(PulseTestOn2_CheckedChanged);
                if (_PulseTestOn2 != null)
                {
                    _PulseTestOn2.CheckedChanged -= eventHandler;
                }

                _PulseTestOn2 = value;
                if (_PulseTestOn2 != null)
                {
                    _PulseTestOn2.CheckedChanged += eventHandler;
                }
            }
        }

        private IContainer components;
        [AccessedThroughProperty("SafeStopTypeParameterDescUnits")]
        private ParameterDescUnits _SafeStopTypeParameterDescUnits;

        [AccessedThroughProperty("SafeStopTypeParameterComboBox")]
        private ParameterComboBox _SafeStopTypeParameterComboBox;

        [AccessedThroughProperty("SafeStopInputParameterDescUnits")]
        private ParameterDescUnits _SafeStopInputParameterDescUnits;

        [AccessedThroughProperty("SafeStopInputParameterComboBox")]
        private ParameterComboBox _SafeStopInputParameterComboBox;

        [AccessedThroughProperty("StandstillPositionParameterDescUnits")]
        private ParameterDescUnits _StandstillPositionParameterDescUnits;

        [AccessedThroughProperty("StandstillPositionParameterTextBox")]
        private ParameterTextBox _StandstillPositionParameterTextBox;

        [AccessedThroughProperty("StandstillSpeedParameterDescUnits")]
        private ParameterDescUnits _StandstillSpeedParameterDescUnits;

        [AccessedThroughProperty("StandstillSpeedParameterTextBox")]
        private ParameterTextBox _StandstillSpeedParameterTextBox;

        [AccessedThroughProperty("StopDecelToleranceParameterDescUnits")]
        private ParameterDescUnits _StopDecelToleranceParameterDescUnits;

        [AccessedThroughProperty("StopDecelToleranceParameterTextBox")]
        private ParameterTextBox _StopDecelToleranceParameterTextBox;

        [AccessedThroughProperty("DecelReferenceSpeedParameterDescUnits")]
        private ParameterDescUnits _DecelReferenceSpeedParameterDescUnits;

        [AccessedThroughProperty("DecelReferenceSpeedParameterTextBox")]
        private ParameterTextBox _DecelReferenceSpeedParameterTextBox;

        [AccessedThroughProperty("MaxStopTimeParameterDescUnits")]
        private ParameterDescUnits _MaxStopTimeParameterDescUnits;

        [AccessedThroughProperty("MaxStopTimeParameterTextBox")]
        private ParameterTextBox _MaxStopTimeParameterTextBox;

        [AccessedThroughProperty("StopMonitoringDelayParameterDescUnits")]
        private ParameterDescUnits _StopMonitoringDelayParameterDescUnits;

        [AccessedThroughProperty("StopMonitoringDelayParameterTextBox")]
        private ParameterTextBox _StopMonitoringDelayParameterTextBox;

        [AccessedThroughProperty("titleLabel")]
        private Label _titleLabel;

        /// <summary>
        /// The numeric values match the internal values of the stop type parameter (45) read in
        /// SetupNewGraph. SetupStopMonitoringDelay also compares the safety mode value against
        /// them. Any other value hides the graph.
        /// </summary>
        public enum StopCatagory
        {
            SAFE_TORQUE_OFF = 0,
            SAFE_STOP_1 = 1,
            SAFE_STOP_2 = 2,
            SAFE_TORQUE_OFF_NO_CHECKING = 3,
        }

        /// <summary>
        /// One-pixel black pen that OnLoad makes dashed. It draws the standstill-speed line, the
        /// limit lines and the deceleration tolerance curve.
        /// </summary>
        private Pen DottedLinePen;

        private Pen TwoThicknessBlackPen;

        /// <summary>
        /// Red pen for the stop request line. OnLoad makes it dashed with a custom arrow start cap.
        /// The SAFE_STOP_1/2 branch of SetupNewGraph swaps that cap for ArrowAnchor, and because
        /// the pen is a field the change stays for every later rebuild.
        /// </summary>
        private Pen RedDottedLinePenWithArrow;

        /// <summary>
        /// Solid red pen with an arrow start cap, used for the area and tolerance arrow labels.
        /// </summary>
        private Pen RedLinePenWithArrow;

        /// <summary>
        /// Blue pen with an arrow start cap, used only for the "DoorControlUnlock" label.
        /// </summary>
        private Pen BlueLinePenWithArrow;

        /// <summary>
        /// Gets arrow caps at both ends in OnLoad, so range labels between two vertical lines are
        /// drawn as double-headed dimension arrows.
        /// </summary>
        private Pen RangePen;

        /// <summary>
        /// X position of the stop request line, fixed at 20 by the constructor. Every other x
        /// position on the diagram is an offset from it. For example, a max stop time of 10 puts
        /// "MaxStopTimeLine" at 30.
        /// </summary>
        private double nStopRequest;

        /// <summary>
        /// Start height of "RandomLine": 0.7 of the current Y range in every category.
        /// </summary>
        private double nRandomLineStartY;

        /// <summary>
        /// End height of "RandomLine", which is also the start height of "SlopedCurve". It is 0.5
        /// of the Y range for the two torque-off categories and 0.6 for SAFE_STOP_1/2.
        /// </summary>
        private double nRandomLineEndY;

        /// <summary>
        /// Passed unchanged to AddRandomLine. It is set to 0.8 before each call.
        /// </summary>
        private double nRandomtivity;

        /// <summary>
        /// Engineering value of the max stop time parameter (47), kept after SetupNewGraph.
        /// StandstillSpeedParameterTextBox_TextChanged reuses it without reading the parameter
        /// again.
        /// </summary>
        private double nMaxStopTime;

        /// <summary>
        /// Engineering value of the stop monitoring delay parameter (46). It is only read for
        /// SAFE_STOP_1/2, where it shifts everything after the stop request to the right.
        /// </summary>
        private double nSafeStopMonitorDelay;

        /// <summary>
        /// Engineering value of the standstill speed parameter (48). It sets the Y range (3.5 times
        /// this value) and the heights of several points.
        /// </summary>
        private double nStandStillSpeedValue;

        /// <summary>
        /// Holds the tolerance as a factor, not a percentage, once converted: 1 + percent / 100, so
        /// 20 becomes 1.2. A value of 1 or less therefore means a tolerance of 0% or lower.
        /// </summary>
        private double nDecelTolerance;

        /// <summary>
        /// Category last drawn by SetupNewGraph. The Validated handlers branch on it, so they
        /// assume the graph still holds that category's named elements. It starts as
        /// SAFE_TORQUE_OFF (0) until SetupNewGraph runs.
        /// </summary>
        private StopCatagory oStopCatagory;

        /// <summary>
        /// True while OnLoad runs, so SafeStopTypeParameterComboBox_SelectedIndexChanged does not
        /// rebuild the graph in the middle of loading.
        /// </summary>
        private bool bLoadingPage;

        /// <summary>
        /// Creates the pens with colours and widths only. Dash patterns and arrow caps are added in
        /// OnLoad, after base.OnLoad.
        /// </summary>
        public MSR57_Safe_Stop_Page() : base()
        {
            DottedLinePen = new System.Drawing.Pen(System.Drawing.Color.Black, 1.0F);
            TwoThicknessBlackPen = new System.Drawing.Pen(System.Drawing.Color.Black, 2.0F);
            RedDottedLinePenWithArrow = new System.Drawing.Pen(System.Drawing.Color.Red, 1.0F);
            RedLinePenWithArrow = new System.Drawing.Pen(System.Drawing.Color.Red, 1.0F);
            BlueLinePenWithArrow = new System.Drawing.Pen(System.Drawing.Color.Blue, 1.0F);
            RangePen = new System.Drawing.Pen(System.Drawing.Color.Black, 1.0F);
            nStopRequest = 20;
            bLoadingPage = false;
            //This call is required by the Windows Form Designer.

            InitializeComponent();
        }

        //Form overrides dispose to clean up the component list.

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose and only when it was created; the
            // pens held in fields are not disposed here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        internal virtual ParameterDescUnits SafeStopTypeParameterDescUnits
        {
            get
            {
                return _SafeStopTypeParameterDescUnits;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _SafeStopTypeParameterDescUnits = value;
            }
        }

        internal virtual ParameterComboBox SafeStopTypeParameterComboBox
        {
            get
            {
                return _SafeStopTypeParameterComboBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Wires SelectedIndexChanged, so choosing another stop category rebuilds the whole
                // diagram, except while bLoadingPage is set.
                EventHandler handler = SafeStopTypeParameterComboBox_SelectedIndexChanged;
                ParameterComboBox obj = _SafeStopTypeParameterComboBox;
                if (obj != null)
                {
                    obj.SelectedIndexChanged -= handler;
                }

                _SafeStopTypeParameterComboBox = value;
                obj = _SafeStopTypeParameterComboBox;
                if (obj != null)
                {
                    obj.SelectedIndexChanged += handler;
                }
            }
        }

        internal virtual ParameterDescUnits SafeStopInputParameterDescUnits
        {
            get
            {
                return _SafeStopInputParameterDescUnits;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _SafeStopInputParameterDescUnits = value;
            }
        }

        internal virtual ParameterComboBox SafeStopInputParameterComboBox
        {
            get
            {
                return _SafeStopInputParameterComboBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // This combo has no handler. SetupStopMonitoringDelay edits its entries depending
                // on the safety mode.
                _SafeStopInputParameterComboBox = value;
            }
        }

        internal virtual ParameterDescUnits StandstillPositionParameterDescUnits
        {
            get
            {
                return _StandstillPositionParameterDescUnits;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _StandstillPositionParameterDescUnits = value;
            }
        }

        internal virtual ParameterTextBox StandstillPositionParameterTextBox
        {
            get
            {
                return _StandstillPositionParameterTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _StandstillPositionParameterTextBox = value;
            }
        }

        internal virtual ParameterDescUnits StandstillSpeedParameterDescUnits
        {
            get
            {
                return _StandstillSpeedParameterDescUnits;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _StandstillSpeedParameterDescUnits = value;
            }
        }

        internal virtual ParameterTextBox StandstillSpeedParameterTextBox
        {
            get
            {
                return _StandstillSpeedParameterTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Despite the handler's name, it is attached to Validated, not TextChanged. The
                // diagram follows a new standstill speed only after the box has validated, not on
                // every keystroke.
                EventHandler handler = StandstillSpeedParameterTextBox_TextChanged;
                ParameterTextBox obj = _StandstillSpeedParameterTextBox;
                if (obj != null)
                {
                    obj.Validated -= handler;
                }

                _StandstillSpeedParameterTextBox = value;
                obj = _StandstillSpeedParameterTextBox;
                if (obj != null)
                {
                    obj.Validated += handler;
                }
            }
        }

        internal virtual ParameterDescUnits StopDecelToleranceParameterDescUnits
        {
            get
            {
                return _StopDecelToleranceParameterDescUnits;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _StopDecelToleranceParameterDescUnits = value;
            }
        }

        internal virtual ParameterTextBox StopDecelToleranceParameterTextBox
        {
            get
            {
                return _StopDecelToleranceParameterTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Attached to Validated: a new tolerance moves the tolerance curve and its label
                // once the entry validates.
                EventHandler handler = StopDecelToleranceParameterTextBox_TextChanged;
                ParameterTextBox obj = _StopDecelToleranceParameterTextBox;
                if (obj != null)
                {
                    obj.Validated -= handler;
                }

                _StopDecelToleranceParameterTextBox = value;
                obj = _StopDecelToleranceParameterTextBox;
                if (obj != null)
                {
                    obj.Validated += handler;
                }
            }
        }

        internal virtual ParameterDescUnits DecelReferenceSpeedParameterDescUnits
        {
            get
            {
                return _DecelReferenceSpeedParameterDescUnits;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DecelReferenceSpeedParameterDescUnits = value;
            }
        }

        internal virtual ParameterTextBox DecelReferenceSpeedParameterTextBox
        {
            get
            {
                return _DecelReferenceSpeedParameterTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DecelReferenceSpeedParameterTextBox = value;
            }
        }

        internal virtual ParameterDescUnits MaxStopTimeParameterDescUnits
        {
            get
            {
                return _MaxStopTimeParameterDescUnits;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _MaxStopTimeParameterDescUnits = value;
            }
        }

        internal virtual ParameterTextBox MaxStopTimeParameterTextBox
        {
            get
            {
                return _MaxStopTimeParameterTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Attached to Validated: a new max stop time moves the limit line, the curve and
                // the labels, and may widen or narrow the X range.
                EventHandler handler = MaxStopTimeParameterTextBox_TextChanged;
                ParameterTextBox obj = _MaxStopTimeParameterTextBox;
                if (obj != null)
                {
                    obj.Validated -= handler;
                }

                _MaxStopTimeParameterTextBox = value;
                obj = _MaxStopTimeParameterTextBox;
                if (obj != null)
                {
                    obj.Validated += handler;
                }
            }
        }

        internal virtual ParameterDescUnits StopMonitoringDelayParameterDescUnits
        {
            get
            {
                return _StopMonitoringDelayParameterDescUnits;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _StopMonitoringDelayParameterDescUnits = value;
            }
        }

        internal virtual ParameterTextBox StopMonitoringDelayParameterTextBox
        {
            get
            {
                return _StopMonitoringDelayParameterTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Attached to Validated: a new monitoring delay shifts the SAFE_STOP_1/2 diagram
                // to the right or left.
                EventHandler handler = StopMonitoringDelayParameterTextBox_TextChanged;
                ParameterTextBox obj = _StopMonitoringDelayParameterTextBox;
                if (obj != null)
                {
                    obj.Validated -= handler;
                }

                _StopMonitoringDelayParameterTextBox = value;
                obj = _StopMonitoringDelayParameterTextBox;
                if (obj != null)
                {
                    obj.Validated += handler;
                }
            }
        }

        internal virtual Label titleLabel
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

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MSR57_Safe_Stop_Page));
            this.titleLabel = new System.Windows.Forms.Label();
            this.SafeStopTypeParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.SafeStopTypeParameterComboBox = new RADrvWizardControls.ParameterComboBox();
            this.SafeStopInputParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.SafeStopInputParameterComboBox = new RADrvWizardControls.ParameterComboBox();
            this.StandstillPositionParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.StandstillPositionParameterTextBox = new RADrvWizardControls.ParameterTextBox();
            this.StandstillSpeedParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.StandstillSpeedParameterTextBox = new RADrvWizardControls.ParameterTextBox();
            this.StopDecelToleranceParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.StopDecelToleranceParameterTextBox = new RADrvWizardControls.ParameterTextBox();
            this.DecelReferenceSpeedParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.DecelReferenceSpeedParameterTextBox = new RADrvWizardControls.ParameterTextBox();
            this.MaxStopTimeParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.MaxStopTimeParameterTextBox = new RADrvWizardControls.ParameterTextBox();
            this.StopMonitoringDelayParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.StopMonitoringDelayParameterTextBox = new RADrvWizardControls.ParameterTextBox();
            this.safestopCustomGraph = new RADrvWizardControls.CustomGraph();
            this.PulseGroupBox = new System.Windows.Forms.GroupBox();
            this.PulseTestOff = new System.Windows.Forms.RadioButton();
            this.PulseTestOn = new System.Windows.Forms.RadioButton();
            this.PulseGroupBox2 = new System.Windows.Forms.GroupBox();
            this.PulseTestOff2 = new System.Windows.Forms.RadioButton();
            this.PulseTestOn2 = new System.Windows.Forms.RadioButton();
            this.SafeStopTypeParameterDescUnits.SuspendLayout();
            this.SafeStopInputParameterDescUnits.SuspendLayout();
            this.StandstillPositionParameterDescUnits.SuspendLayout();
            this.StandstillSpeedParameterDescUnits.SuspendLayout();
            this.StopDecelToleranceParameterDescUnits.SuspendLayout();
            this.DecelReferenceSpeedParameterDescUnits.SuspendLayout();
            this.MaxStopTimeParameterDescUnits.SuspendLayout();
            this.StopMonitoringDelayParameterDescUnits.SuspendLayout();
            this.PulseGroupBox.SuspendLayout();
            this.PulseGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.AccessibleDescription = null;
            this.titleLabel.AccessibleName = null;
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // SafeStopTypeParameterDescUnits
            // 
            this.SafeStopTypeParameterDescUnits.AccessibleDescription = null;
            this.SafeStopTypeParameterDescUnits.AccessibleName = null;
            resources.ApplyResources(this.SafeStopTypeParameterDescUnits, "SafeStopTypeParameterDescUnits");
            this.SafeStopTypeParameterDescUnits.BackgroundImage = null;
            this.SafeStopTypeParameterDescUnits.Controls.Add(this.SafeStopTypeParameterComboBox);
            this.SafeStopTypeParameterDescUnits.Font = null;
            this.SafeStopTypeParameterDescUnits.Name = "SafeStopTypeParameterDescUnits";
            this.SafeStopTypeParameterDescUnits.Units = null;
            // 
            // SafeStopTypeParameterComboBox
            // 
            this.SafeStopTypeParameterComboBox.AccessibleDescription = null;
            this.SafeStopTypeParameterComboBox.AccessibleName = null;
            this.SafeStopTypeParameterComboBox.AllowReserved = false;
            resources.ApplyResources(this.SafeStopTypeParameterComboBox, "SafeStopTypeParameterComboBox");
            this.SafeStopTypeParameterComboBox.BackgroundImage = null;
            this.SafeStopTypeParameterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SafeStopTypeParameterComboBox.Font = null;
            this.SafeStopTypeParameterComboBox.FormattingEnabled = true;
            this.SafeStopTypeParameterComboBox.HideReserved = true;
            this.SafeStopTypeParameterComboBox.KeepFocusWhenInvalid = false;
            this.SafeStopTypeParameterComboBox.Name = "SafeStopTypeParameterComboBox";
            this.SafeStopTypeParameterComboBox.ParameterID = new ZenmeTro.ParameterID(0, 45, ZenmeTro.ParameterType.RealParameter);
            this.SafeStopTypeParameterComboBox.ParameterNumber = 45;
            this.SafeStopTypeParameterComboBox.PortNumber = 0;
            this.SafeStopTypeParameterComboBox.SelectedEnum = -1;
            // 
            // SafeStopInputParameterDescUnits
            // 
            this.SafeStopInputParameterDescUnits.AccessibleDescription = null;
            this.SafeStopInputParameterDescUnits.AccessibleName = null;
            resources.ApplyResources(this.SafeStopInputParameterDescUnits, "SafeStopInputParameterDescUnits");
            this.SafeStopInputParameterDescUnits.BackgroundImage = null;
            this.SafeStopInputParameterDescUnits.Controls.Add(this.SafeStopInputParameterComboBox);
            this.SafeStopInputParameterDescUnits.Font = null;
            this.SafeStopInputParameterDescUnits.Name = "SafeStopInputParameterDescUnits";
            this.SafeStopInputParameterDescUnits.Units = null;
            // 
            // SafeStopInputParameterComboBox
            // 
            this.SafeStopInputParameterComboBox.AccessibleDescription = null;
            this.SafeStopInputParameterComboBox.AccessibleName = null;
            this.SafeStopInputParameterComboBox.AllowReserved = false;
            resources.ApplyResources(this.SafeStopInputParameterComboBox, "SafeStopInputParameterComboBox");
            this.SafeStopInputParameterComboBox.BackgroundImage = null;
            this.SafeStopInputParameterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SafeStopInputParameterComboBox.Font = null;
            this.SafeStopInputParameterComboBox.FormattingEnabled = true;
            this.SafeStopInputParameterComboBox.HideReserved = true;
            this.SafeStopInputParameterComboBox.KeepFocusWhenInvalid = false;
            this.SafeStopInputParameterComboBox.Name = "SafeStopInputParameterComboBox";
            this.SafeStopInputParameterComboBox.ParameterID = new ZenmeTro.ParameterID(0, 44, ZenmeTro.ParameterType.RealParameter);
            this.SafeStopInputParameterComboBox.ParameterNumber = 44;
            this.SafeStopInputParameterComboBox.PortNumber = 0;
            this.SafeStopInputParameterComboBox.SelectedEnum = -1;
            // 
            // StandstillPositionParameterDescUnits
            // 
            this.StandstillPositionParameterDescUnits.AccessibleDescription = null;
            this.StandstillPositionParameterDescUnits.AccessibleName = null;
            resources.ApplyResources(this.StandstillPositionParameterDescUnits, "StandstillPositionParameterDescUnits");
            this.StandstillPositionParameterDescUnits.BackgroundImage = null;
            this.StandstillPositionParameterDescUnits.Controls.Add(this.StandstillPositionParameterTextBox);
            this.StandstillPositionParameterDescUnits.Font = null;
            this.StandstillPositionParameterDescUnits.Name = "StandstillPositionParameterDescUnits";
            this.StandstillPositionParameterDescUnits.Units = null;
            // 
            // StandstillPositionParameterTextBox
            // 
            this.StandstillPositionParameterTextBox.AccessibleDescription = null;
            this.StandstillPositionParameterTextBox.AccessibleName = null;
            resources.ApplyResources(this.StandstillPositionParameterTextBox, "StandstillPositionParameterTextBox");
            this.StandstillPositionParameterTextBox.BackgroundImage = null;
            this.StandstillPositionParameterTextBox.Font = null;
            this.StandstillPositionParameterTextBox.KeepFocusWhenInvalid = false;
            this.StandstillPositionParameterTextBox.Name = "StandstillPositionParameterTextBox";
            this.StandstillPositionParameterTextBox.OverrideParameterBounds = false;
            this.StandstillPositionParameterTextBox.ParameterID = new ZenmeTro.ParameterID(0, 49, ZenmeTro.ParameterType.RealParameter);
            this.StandstillPositionParameterTextBox.ParameterNumber = 49;
            this.StandstillPositionParameterTextBox.PortNumber = 0;
            this.StandstillPositionParameterTextBox.UserEngMaxValue = "0";
            this.StandstillPositionParameterTextBox.UserEngMinValue = "0";
            this.StandstillPositionParameterTextBox.UserInternalMaxValue = 0;
            this.StandstillPositionParameterTextBox.UserInternalMinValue = 0;
            // 
            // StandstillSpeedParameterDescUnits
            // 
            this.StandstillSpeedParameterDescUnits.AccessibleDescription = null;
            this.StandstillSpeedParameterDescUnits.AccessibleName = null;
            resources.ApplyResources(this.StandstillSpeedParameterDescUnits, "StandstillSpeedParameterDescUnits");
            this.StandstillSpeedParameterDescUnits.BackgroundImage = null;
            this.StandstillSpeedParameterDescUnits.Controls.Add(this.StandstillSpeedParameterTextBox);
            this.StandstillSpeedParameterDescUnits.Font = null;
            this.StandstillSpeedParameterDescUnits.Name = "StandstillSpeedParameterDescUnits";
            this.StandstillSpeedParameterDescUnits.Units = null;
            // 
            // StandstillSpeedParameterTextBox
            // 
            this.StandstillSpeedParameterTextBox.AccessibleDescription = null;
            this.StandstillSpeedParameterTextBox.AccessibleName = null;
            resources.ApplyResources(this.StandstillSpeedParameterTextBox, "StandstillSpeedParameterTextBox");
            this.StandstillSpeedParameterTextBox.BackgroundImage = null;
            this.StandstillSpeedParameterTextBox.Font = null;
            this.StandstillSpeedParameterTextBox.KeepFocusWhenInvalid = false;
            this.StandstillSpeedParameterTextBox.Name = "StandstillSpeedParameterTextBox";
            this.StandstillSpeedParameterTextBox.OverrideParameterBounds = false;
            this.StandstillSpeedParameterTextBox.ParameterID = new ZenmeTro.ParameterID(0, 48, ZenmeTro.ParameterType.RealParameter);
            this.StandstillSpeedParameterTextBox.ParameterNumber = 48;
            this.StandstillSpeedParameterTextBox.PortNumber = 0;
            this.StandstillSpeedParameterTextBox.UserEngMaxValue = "0";
            this.StandstillSpeedParameterTextBox.UserEngMinValue = "0";
            this.StandstillSpeedParameterTextBox.UserInternalMaxValue = 0;
            this.StandstillSpeedParameterTextBox.UserInternalMinValue = 0;
            // 
            // StopDecelToleranceParameterDescUnits
            // 
            this.StopDecelToleranceParameterDescUnits.AccessibleDescription = null;
            this.StopDecelToleranceParameterDescUnits.AccessibleName = null;
            resources.ApplyResources(this.StopDecelToleranceParameterDescUnits, "StopDecelToleranceParameterDescUnits");
            this.StopDecelToleranceParameterDescUnits.BackgroundImage = null;
            this.StopDecelToleranceParameterDescUnits.Controls.Add(this.StopDecelToleranceParameterTextBox);
            this.StopDecelToleranceParameterDescUnits.Font = null;
            this.StopDecelToleranceParameterDescUnits.Name = "StopDecelToleranceParameterDescUnits";
            this.StopDecelToleranceParameterDescUnits.Units = null;
            // 
            // StopDecelToleranceParameterTextBox
            // 
            this.StopDecelToleranceParameterTextBox.AccessibleDescription = null;
            this.StopDecelToleranceParameterTextBox.AccessibleName = null;
            resources.ApplyResources(this.StopDecelToleranceParameterTextBox, "StopDecelToleranceParameterTextBox");
            this.StopDecelToleranceParameterTextBox.BackgroundImage = null;
            this.StopDecelToleranceParameterTextBox.Font = null;
            this.StopDecelToleranceParameterTextBox.KeepFocusWhenInvalid = false;
            this.StopDecelToleranceParameterTextBox.Name = "StopDecelToleranceParameterTextBox";
            this.StopDecelToleranceParameterTextBox.OverrideParameterBounds = false;
            this.StopDecelToleranceParameterTextBox.ParameterID = new ZenmeTro.ParameterID(0, 51, ZenmeTro.ParameterType.RealParameter);
            this.StopDecelToleranceParameterTextBox.ParameterNumber = 51;
            this.StopDecelToleranceParameterTextBox.PortNumber = 0;
            this.StopDecelToleranceParameterTextBox.UserEngMaxValue = "0";
            this.StopDecelToleranceParameterTextBox.UserEngMinValue = "0";
            this.StopDecelToleranceParameterTextBox.UserInternalMaxValue = 0;
            this.StopDecelToleranceParameterTextBox.UserInternalMinValue = 0;
            // 
            // DecelReferenceSpeedParameterDescUnits
            // 
            this.DecelReferenceSpeedParameterDescUnits.AccessibleDescription = null;
            this.DecelReferenceSpeedParameterDescUnits.AccessibleName = null;
            resources.ApplyResources(this.DecelReferenceSpeedParameterDescUnits, "DecelReferenceSpeedParameterDescUnits");
            this.DecelReferenceSpeedParameterDescUnits.BackgroundImage = null;
            this.DecelReferenceSpeedParameterDescUnits.Controls.Add(this.DecelReferenceSpeedParameterTextBox);
            this.DecelReferenceSpeedParameterDescUnits.Font = null;
            this.DecelReferenceSpeedParameterDescUnits.Name = "DecelReferenceSpeedParameterDescUnits";
            this.DecelReferenceSpeedParameterDescUnits.Units = null;
            // 
            // DecelReferenceSpeedParameterTextBox
            // 
            this.DecelReferenceSpeedParameterTextBox.AccessibleDescription = null;
            this.DecelReferenceSpeedParameterTextBox.AccessibleName = null;
            resources.ApplyResources(this.DecelReferenceSpeedParameterTextBox, "DecelReferenceSpeedParameterTextBox");
            this.DecelReferenceSpeedParameterTextBox.BackgroundImage = null;
            this.DecelReferenceSpeedParameterTextBox.Font = null;
            this.DecelReferenceSpeedParameterTextBox.KeepFocusWhenInvalid = false;
            this.DecelReferenceSpeedParameterTextBox.Name = "DecelReferenceSpeedParameterTextBox";
            this.DecelReferenceSpeedParameterTextBox.OverrideParameterBounds = false;
            this.DecelReferenceSpeedParameterTextBox.ParameterID = new ZenmeTro.ParameterID(0, 50, ZenmeTro.ParameterType.RealParameter);
            this.DecelReferenceSpeedParameterTextBox.ParameterNumber = 50;
            this.DecelReferenceSpeedParameterTextBox.PortNumber = 0;
            this.DecelReferenceSpeedParameterTextBox.UserEngMaxValue = "0";
            this.DecelReferenceSpeedParameterTextBox.UserEngMinValue = "0";
            this.DecelReferenceSpeedParameterTextBox.UserInternalMaxValue = 0;
            this.DecelReferenceSpeedParameterTextBox.UserInternalMinValue = 0;
            // 
            // MaxStopTimeParameterDescUnits
            // 
            this.MaxStopTimeParameterDescUnits.AccessibleDescription = null;
            this.MaxStopTimeParameterDescUnits.AccessibleName = null;
            resources.ApplyResources(this.MaxStopTimeParameterDescUnits, "MaxStopTimeParameterDescUnits");
            this.MaxStopTimeParameterDescUnits.BackgroundImage = null;
            this.MaxStopTimeParameterDescUnits.Controls.Add(this.MaxStopTimeParameterTextBox);
            this.MaxStopTimeParameterDescUnits.Font = null;
            this.MaxStopTimeParameterDescUnits.Name = "MaxStopTimeParameterDescUnits";
            this.MaxStopTimeParameterDescUnits.Units = null;
            // 
            // MaxStopTimeParameterTextBox
            // 
            this.MaxStopTimeParameterTextBox.AccessibleDescription = null;
            this.MaxStopTimeParameterTextBox.AccessibleName = null;
            resources.ApplyResources(this.MaxStopTimeParameterTextBox, "MaxStopTimeParameterTextBox");
            this.MaxStopTimeParameterTextBox.BackgroundImage = null;
            this.MaxStopTimeParameterTextBox.Font = null;
            this.MaxStopTimeParameterTextBox.KeepFocusWhenInvalid = false;
            this.MaxStopTimeParameterTextBox.Name = "MaxStopTimeParameterTextBox";
            this.MaxStopTimeParameterTextBox.OverrideParameterBounds = false;
            this.MaxStopTimeParameterTextBox.ParameterID = new ZenmeTro.ParameterID(0, 47, ZenmeTro.ParameterType.RealParameter);
            this.MaxStopTimeParameterTextBox.ParameterNumber = 47;
            this.MaxStopTimeParameterTextBox.PortNumber = 0;
            this.MaxStopTimeParameterTextBox.UserEngMaxValue = "0";
            this.MaxStopTimeParameterTextBox.UserEngMinValue = "0";
            this.MaxStopTimeParameterTextBox.UserInternalMaxValue = 0;
            this.MaxStopTimeParameterTextBox.UserInternalMinValue = 0;
            // 
            // StopMonitoringDelayParameterDescUnits
            // 
            this.StopMonitoringDelayParameterDescUnits.AccessibleDescription = null;
            this.StopMonitoringDelayParameterDescUnits.AccessibleName = null;
            resources.ApplyResources(this.StopMonitoringDelayParameterDescUnits, "StopMonitoringDelayParameterDescUnits");
            this.StopMonitoringDelayParameterDescUnits.BackgroundImage = null;
            this.StopMonitoringDelayParameterDescUnits.Controls.Add(this.StopMonitoringDelayParameterTextBox);
            this.StopMonitoringDelayParameterDescUnits.Font = null;
            this.StopMonitoringDelayParameterDescUnits.Name = "StopMonitoringDelayParameterDescUnits";
            this.StopMonitoringDelayParameterDescUnits.Units = null;
            // 
            // StopMonitoringDelayParameterTextBox
            // 
            this.StopMonitoringDelayParameterTextBox.AccessibleDescription = null;
            this.StopMonitoringDelayParameterTextBox.AccessibleName = null;
            resources.ApplyResources(this.StopMonitoringDelayParameterTextBox, "StopMonitoringDelayParameterTextBox");
            this.StopMonitoringDelayParameterTextBox.BackgroundImage = null;
            this.StopMonitoringDelayParameterTextBox.Font = null;
            this.StopMonitoringDelayParameterTextBox.KeepFocusWhenInvalid = false;
            this.StopMonitoringDelayParameterTextBox.Name = "StopMonitoringDelayParameterTextBox";
            this.StopMonitoringDelayParameterTextBox.OverrideParameterBounds = false;
            this.StopMonitoringDelayParameterTextBox.ParameterID = new ZenmeTro.ParameterID(0, 46, ZenmeTro.ParameterType.RealParameter);
            this.StopMonitoringDelayParameterTextBox.ParameterNumber = 46;
            this.StopMonitoringDelayParameterTextBox.PortNumber = 0;
            this.StopMonitoringDelayParameterTextBox.UserEngMaxValue = "0";
            this.StopMonitoringDelayParameterTextBox.UserEngMinValue = "0";
            this.StopMonitoringDelayParameterTextBox.UserInternalMaxValue = 0;
            this.StopMonitoringDelayParameterTextBox.UserInternalMinValue = 0;
            // 
            // safestopCustomGraph
            // 
            this.safestopCustomGraph.AccessibleDescription = null;
            this.safestopCustomGraph.AccessibleName = null;
            resources.ApplyResources(this.safestopCustomGraph, "safestopCustomGraph");
            this.safestopCustomGraph.BackgroundImage = null;
            this.safestopCustomGraph.Font = null;
            this.safestopCustomGraph.Name = "safestopCustomGraph";
            this.safestopCustomGraph.ShowAxisNumbers = true;
            this.safestopCustomGraph.ShowGraph = true;
            this.safestopCustomGraph.XAxisColor = System.Drawing.Color.Black;
            this.safestopCustomGraph.XAxisRangeToZero = 0D;
            this.safestopCustomGraph.XAxisRangeZeroTo = 0D;
            this.safestopCustomGraph.YAxisColor = System.Drawing.Color.Black;
            this.safestopCustomGraph.YAxisRangeToZero = 0D;
            this.safestopCustomGraph.YAxisRangeZeroTo = 0D;
            // 
            // PulseGroupBox
            // 
            this.PulseGroupBox.AccessibleDescription = null;
            this.PulseGroupBox.AccessibleName = null;
            resources.ApplyResources(this.PulseGroupBox, "PulseGroupBox");
            this.PulseGroupBox.BackgroundImage = null;
            this.PulseGroupBox.Controls.Add(this.PulseTestOff);
            this.PulseGroupBox.Controls.Add(this.PulseTestOn);
            this.PulseGroupBox.Font = null;
            this.PulseGroupBox.Name = "PulseGroupBox";
            this.PulseGroupBox.TabStop = false;
            // 
            // PulseTestOff
            // 
            this.PulseTestOff.AccessibleDescription = null;
            this.PulseTestOff.AccessibleName = null;
            resources.ApplyResources(this.PulseTestOff, "PulseTestOff");
            this.PulseTestOff.BackgroundImage = null;
            this.PulseTestOff.Font = null;
            this.PulseTestOff.Name = "PulseTestOff";
            this.PulseTestOff.TabStop = true;
            this.PulseTestOff.UseVisualStyleBackColor = true;
            // 
            // PulseTestOn
            // 
            this.PulseTestOn.AccessibleDescription = null;
            this.PulseTestOn.AccessibleName = null;
            resources.ApplyResources(this.PulseTestOn, "PulseTestOn");
            this.PulseTestOn.BackgroundImage = null;
            this.PulseTestOn.Font = null;
            this.PulseTestOn.Name = "PulseTestOn";
            this.PulseTestOn.TabStop = true;
            this.PulseTestOn.UseVisualStyleBackColor = true;
            // 
            // PulseGroupBox2
            // 
            this.PulseGroupBox2.AccessibleDescription = null;
            this.PulseGroupBox2.AccessibleName = null;
            resources.ApplyResources(this.PulseGroupBox2, "PulseGroupBox2");
            this.PulseGroupBox2.BackgroundImage = null;
            this.PulseGroupBox2.Controls.Add(this.PulseTestOff2);
            this.PulseGroupBox2.Controls.Add(this.PulseTestOn2);
            this.PulseGroupBox2.Font = null;
            this.PulseGroupBox2.Name = "PulseGroupBox2";
            this.PulseGroupBox2.TabStop = false;
            // 
            // PulseTestOff2
            // 
            this.PulseTestOff2.AccessibleDescription = null;
            this.PulseTestOff2.AccessibleName = null;
            resources.ApplyResources(this.PulseTestOff2, "PulseTestOff2");
            this.PulseTestOff2.BackgroundImage = null;
            this.PulseTestOff2.Font = null;
            this.PulseTestOff2.Name = "PulseTestOff2";
            this.PulseTestOff2.TabStop = true;
            this.PulseTestOff2.UseVisualStyleBackColor = true;
            // 
            // PulseTestOn2
            // 
            this.PulseTestOn2.AccessibleDescription = null;
            this.PulseTestOn2.AccessibleName = null;
            resources.ApplyResources(this.PulseTestOn2, "PulseTestOn2");
            this.PulseTestOn2.BackgroundImage = null;
            this.PulseTestOn2.Font = null;
            this.PulseTestOn2.Name = "PulseTestOn2";
            this.PulseTestOn2.TabStop = true;
            this.PulseTestOn2.UseVisualStyleBackColor = true;
            // 
            // MSR57_Safe_Stop_Page
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.PulseGroupBox2);
            this.Controls.Add(this.PulseGroupBox);
            this.Controls.Add(this.safestopCustomGraph);
            this.Controls.Add(this.StandstillPositionParameterDescUnits);
            this.Controls.Add(this.StandstillSpeedParameterDescUnits);
            this.Controls.Add(this.StopDecelToleranceParameterDescUnits);
            this.Controls.Add(this.DecelReferenceSpeedParameterDescUnits);
            this.Controls.Add(this.MaxStopTimeParameterDescUnits);
            this.Controls.Add(this.StopMonitoringDelayParameterDescUnits);
            this.Controls.Add(this.SafeStopInputParameterDescUnits);
            this.Controls.Add(this.SafeStopTypeParameterDescUnits);
            this.Controls.Add(this.titleLabel);
            this.Font = null;
            this.Name = "MSR57_Safe_Stop_Page";
            this.SafeStopTypeParameterDescUnits.ResumeLayout(false);
            this.SafeStopInputParameterDescUnits.ResumeLayout(false);
            this.StandstillPositionParameterDescUnits.ResumeLayout(false);
            this.StandstillPositionParameterDescUnits.PerformLayout();
            this.StandstillSpeedParameterDescUnits.ResumeLayout(false);
            this.StandstillSpeedParameterDescUnits.PerformLayout();
            this.StopDecelToleranceParameterDescUnits.ResumeLayout(false);
            this.StopDecelToleranceParameterDescUnits.PerformLayout();
            this.DecelReferenceSpeedParameterDescUnits.ResumeLayout(false);
            this.DecelReferenceSpeedParameterDescUnits.PerformLayout();
            this.MaxStopTimeParameterDescUnits.ResumeLayout(false);
            this.MaxStopTimeParameterDescUnits.PerformLayout();
            this.StopMonitoringDelayParameterDescUnits.ResumeLayout(false);
            this.StopMonitoringDelayParameterDescUnits.PerformLayout();
            this.PulseGroupBox.ResumeLayout(false);
            this.PulseGroupBox.PerformLayout();
            this.PulseGroupBox2.ResumeLayout(false);
            this.PulseGroupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Sets up the pens, tooltips and safety mode subscription, then runs the safety-mode
        /// rules, which build the graph, and loads the pulse-test radios from their cached values.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            // The flag is raised before base.OnLoad so that a selection change raised during
            // loading is ignored by the combo handler.
            bLoadingPage = true;
            // In the designer the method returns right after base.OnLoad, before any pen setup or
            // Wizard parameter access. bLoadingPage then stays true.
            if (this.DesignMode)
            {
                base.OnLoad(e);
                return;
            }
            base.OnLoad(e);


            // Dash lengths are multiples of pen width, so on a 1-pixel pen this gives 3-pixel
            // dashes with 3-pixel gaps.
            DottedLinePen.DashPattern = new float[] { 3.0F, 3.0F };

            RedDottedLinePenWithArrow.DashPattern = new float[] { 3.0F, 3.0F };
            RedDottedLinePenWithArrow.StartCap = System.Drawing.Drawing2D.LineCap.Custom;
            // The arrow cap is twice the pen width in both width and height, and it is filled.
            RedDottedLinePenWithArrow.CustomStartCap = new System.Drawing.Drawing2D.AdjustableArrowCap(RedDottedLinePenWithArrow.Width * 2.0F, RedDottedLinePenWithArrow.Width * 2.0F, true);

            // Caps at both ends make the range pen draw a double-headed arrow between the two
            // lines a range label spans.
            RangePen.EndCap = System.Drawing.Drawing2D.LineCap.Custom;
            RangePen.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(RangePen.Width * 2.0F, RangePen.Width * 2.0F, true);
            RangePen.StartCap = System.Drawing.Drawing2D.LineCap.Custom;
            RangePen.CustomStartCap = new System.Drawing.Drawing2D.AdjustableArrowCap(RangePen.Width * 2.0F, RangePen.Width * 2.0F, true);

            RedLinePenWithArrow.StartCap = System.Drawing.Drawing2D.LineCap.Custom;
            RedLinePenWithArrow.CustomStartCap = new System.Drawing.Drawing2D.AdjustableArrowCap(RedLinePenWithArrow.Width * 2.0F, RedLinePenWithArrow.Width * 2.0F, true);

            BlueLinePenWithArrow.StartCap = System.Drawing.Drawing2D.LineCap.Custom;
            BlueLinePenWithArrow.CustomStartCap = new System.Drawing.Drawing2D.AdjustableArrowCap(BlueLinePenWithArrow.Width * 2.0F, BlueLinePenWithArrow.Width * 2.0F, true);

            Wizard.WizardToolTip.SetToolTip(PulseGroupBox, "[" + Param_PulseSS + " - " + Wizard.GetCachedParameter(this.portNumber, Param_PulseSS).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(this.PulseTestOn, "[" + Param_PulseSS + " - " + Wizard.GetCachedParameter(this.portNumber, Param_PulseSS).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(this.PulseTestOff, "[" + Param_PulseSS + " - " + Wizard.GetCachedParameter(this.portNumber, Param_PulseSS).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(this.PulseGroupBox2, "[" + Param_PulseMP + " - " + Wizard.GetCachedParameter(this.portNumber, Param_PulseMP).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(this.PulseTestOn2, "[" + Param_PulseMP + " - " + Wizard.GetCachedParameter(this.portNumber, Param_PulseMP).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(this.PulseTestOff2, "[" + Param_PulseMP + " - " + Wizard.GetCachedParameter(this.portNumber, Param_PulseMP).pi.strName + "]");

            // With this subscription a later change to the cached safety mode re-runs
            // SetupStopMonitoringDelay, and so rebuilds the graph, not only at load time.
            Wizard.GetCachedParameter(this.portNumber, Param_SafetyMode).ParameterValueChangeEvent += new ParameterValueEventHandler(this.ChangeEventSafetyMode);
            int nSafetyModeValue;
            nSafetyModeValue = (int)(Wizard.GetCachedParameter(this.portNumber, Param_SafetyMode).InternalValue);
            // Runs first so the input combo entries, the delay box state and the diagram match the
            // current mode before the radios are set.
            SetupStopMonitoringDelay(nSafetyModeValue);
            // May set Dirty if a cached pulse value is outside 0..1, because it resets that value
            // to 0.
            SetupPulseTest();
            // Axis numbers are hidden. The plotted coordinates mix parameter values with fixed
            // offsets (for example +2, +5, +15), so they are layout positions rather than a scaled
            // reading.
            safestopCustomGraph.ShowAxisNumbers = false;
            // Cleared only after setup, so user selections in the stop type combo rebuild the
            // diagram from now on.
            bLoadingPage = false;
        }


        /// <summary>
        /// Writes the page: first the base page's apply, then the two pulse-test parameters. It
        /// stops at the first stage that reports major errors.
        /// </summary>
        public override WriteResult ApplyChanges()
        {
            // A page that was never loaded reports an empty result and writes nothing.
            if (!WizardPageLoaded)
            {
                return new WriteResult();
            }
            // The delay box is disabled for the torque-off modes. It is enabled before
            // base.ApplyChanges runs, and SetupStopMonitoringDelay at the end disables it again
            // when the mode calls for that.
            if (!StopMonitoringDelayParameterTextBox.Enabled)
            {
                StopMonitoringDelayParameterTextBox.Enabled = true;
            }
            WriteResult retWriteResult;
            // A major error here returns at once, so neither pulse parameter is written.
            retWriteResult = base.ApplyChanges();
            if (retWriteResult.HasMajorErrors)
            {
                return retWriteResult;
            }
            // The radio handlers only change the cached value, so it is written here. It is read
            // from the cache, turned into a long through its string form, and passed to
            // WriteInternalValueToParameter.
            string strPulseSSInternalValue = Conversions.ToString(Wizard.GetCachedParameter(this.portNumber, Param_PulseSS).InternalValue);
            // WriteResult values are added together, so the final result carries the errors of
            // every stage that ran.
            retWriteResult = retWriteResult + Wizard.WriteInternalValueToParameter(Conversions.ToLong(strPulseSSInternalValue), Param_PulseSS);
            if (retWriteResult.HasMajorErrors)
            {
                return retWriteResult;
            }
            string strPulseMPInternalValue = Conversions.ToString(Wizard.GetCachedParameter(this.portNumber, Param_PulseMP).InternalValue);
            // Second pulse parameter, written only if the first write had no major errors.
            retWriteResult = retWriteResult + Wizard.WriteInternalValueToParameter(Conversions.ToLong(strPulseMPInternalValue), Param_PulseMP);
            if (retWriteResult.HasMajorErrors)
            {
                return retWriteResult;
            }
            // Dirty is cleared only when no stage reported any error. Minor errors still return
            // normally but leave the page marked as changed.
            if (!retWriteResult.HasAnyErrors)
            {
                Dirty = false;
            }
            int nSafetyModeValue;
            // The cached safety mode is read again after writing. Re-running the rules restores
            // the delay box state and rebuilds the graph from the cached values.
            nSafetyModeValue = (int)(Wizard.GetCachedParameter(this.portNumber, Param_SafetyMode).InternalValue);
            SetupStopMonitoringDelay(nSafetyModeValue);
            return retWriteResult;
        }


        /// <summary>
        /// Adds pending entries for the two pulse parameters to the base list, because the radio
        /// buttons are not parameter controls the base page would report.
        /// </summary>
        public override ArrayList GetPendingChanges()
        {
            // Get list of changes for this page
            ArrayList pendingChanges = new ArrayList();
            pendingChanges.AddRange(base.GetPendingChanges());
            pendingChanges.AddRange(Wizard.GetPendingChangesForParameter(Param_PulseSS, Wizard.GetCachedParameter(this.portNumber, Param_PulseSS).piEng.strEngValue));//the string part is not used here but must be passed in
            pendingChanges.AddRange(Wizard.GetPendingChangesForParameter(Param_PulseMP, Wizard.GetCachedParameter(this.portNumber, Param_PulseMP).piEng.strEngValue));//the string part is not used here but must be passed in

            return pendingChanges;
        }

        /// <summary>
        /// Handler for the cached safety mode's value-change event. It forwards the new internal
        /// value, which re-applies the mode rules and redraws.
        /// </summary>
        private void ChangeEventSafetyMode(object sender, ParameterValueEventArgs e)
        {
            SetupStopMonitoringDelay(e.InternalValue);
        }

        /// <summary>
        /// Applies the safety mode to the controls: the monitoring delay box and the entries of the
        /// stop input combo. It then rebuilds the diagram with SetupNewGraph.
        /// </summary>
        private void SetupStopMonitoringDelay(int SafetyModeValue)
        {
            // Modes 0 and 3 lock the delay at zero. The | operator evaluates both comparisons,
            // which has no side effects here.
            if ((SafetyModeValue == (int)StopCatagory.SAFE_TORQUE_OFF) | (SafetyModeValue == (int)StopCatagory.SAFE_TORQUE_OFF_NO_CHECKING))
            {
                // The text is only replaced when the cached delay is non-zero. The value is
                // written as "0", the current culture's decimal separator, then "0": "0.0", or
                // "0,0" under a comma-separator culture.
                if (Wizard.GetCachedParameter(this.portNumber, StopMonitoringDelayParameterTextBox.ParameterNumber).InternalValue != 0)
                {
                    StopMonitoringDelayParameterTextBox.Text = "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
                }
                StopMonitoringDelayParameterTextBox.Enabled = false;
            }
            else
            {
                StopMonitoringDelayParameterTextBox.Enabled = true;
            }
            // For any mode above 0, entry 0 is removed from the input combo. A selection of 0 is
            // first moved to 1, so the combo is not left pointing at the removed entry. Mode 0
            // reloads the full list instead.
            if (SafetyModeValue > 0)
            {
                if (SafeStopInputParameterComboBox.SelectedEnum == 0)
                {
                    SafeStopInputParameterComboBox.SelectedEnum = 1;
                }
                SafeStopInputParameterComboBox.RemoveEnum(0);
            }
            else
            {
                SafeStopInputParameterComboBox.LoadParameterComboBox();
            }
            // The graph is rebuilt on every call, even when the mode did not change.
            SetupNewGraph();
        }

        /// <summary>
        /// Redraws the diagram for a newly chosen stop type, except while OnLoad is running.
        /// </summary>
        private void SafeStopTypeParameterComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!bLoadingPage)
            {
                SetupNewGraph();
            }
        }

        /// <summary>
        /// Clears the graph and adds every element for the cached stop type, under the names the
        /// Validated handlers later change. It also refreshes the n* fields those handlers reuse.
        /// </summary>
        private void SetupNewGraph()
        {
            safestopCustomGraph.ClearGraph();
            // The category comes from the cached parameter bound to the combo (45), not from the
            // combo's selected index.
            oStopCatagory = (MSR57_Safe_Stop_Page.StopCatagory)Wizard.GetCachedParameter(this.portNumber, SafeStopTypeParameterComboBox.ParameterNumber).InternalValue;

            if (oStopCatagory == StopCatagory.SAFE_TORQUE_OFF)
            {
                safestopCustomGraph.ShowGraph = true;
                nStandStillSpeedValue = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, StandstillSpeedParameterTextBox.ParameterNumber).piEng.strEngValue);
                // For example, a standstill speed of 10 gives a Y range of 35. The random line
                // then runs from 24.5 down to 17.5, and the standstill line is at 10.
                safestopCustomGraph.YAxisRangeZeroTo = 3.5 * nStandStillSpeedValue;
                safestopCustomGraph.AddHorizontalLine("StandstillSpeed", nStandStillSpeedValue, global::MSR57SafetyStartupWizard.My.Resources.MSR57_Safe_Stop_Page2.StandstillSpeed, DottedLinePen);
                safestopCustomGraph.AddVerticalLine("StopRequest", nStopRequest, global::MSR57SafetyStartupWizard.My.Resources.MSR57_Safe_Stop_Page2.StopRequest, RedDottedLinePenWithArrow);
                nMaxStopTime = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, MaxStopTimeParameterTextBox.ParameterNumber).piEng.strEngValue);
                safestopCustomGraph.AddVerticalLine("MaxStopTimeLine", nStopRequest + nMaxStopTime, "", DottedLinePen);
                // For example, a max stop time of 10 puts "MaxStopTimeLine" at 30 and makes the X
                // range (20 + 10) × 2.5 = 75.
                safestopCustomGraph.XAxisRangeZeroTo = (nStopRequest + nMaxStopTime) * 2.5;

                // Dimension arrow spanning the two named vertical lines, so both lines must
                // already exist when it is added.
                safestopCustomGraph.AddRangeXLabel(global::MSR57SafetyStartupWizard.My.Resources.MSR57_Safe_Stop_Page2.MaximumStopTime, "StopRequest", "MaxStopTimeLine", false, RangePen);
                nRandomLineStartY = safestopCustomGraph.YAxisRangeZeroTo * 0.7;
                nRandomLineEndY = safestopCustomGraph.YAxisRangeZeroTo * 0.5;
                nRandomtivity = 0.8;
                // Irregular lead-in from x = 0 to the stop request, ending at nRandomLineEndY,
                // where "SlopedCurve" starts.
                safestopCustomGraph.AddRandomLine("RandomLine", 0, nRandomLineStartY, nStopRequest, nRandomLineEndY, nRandomtivity, System.Drawing.Pens.Black);
                // Worked example with max stop 10, standstill 10 and X range 75 (a span of 55 past
                // x = 20): (20, 17.5), (25.33, 10), (33.42, 3.33), (51.83, 3.33), (58.67, 0). The
                // second point is where the curve crosses standstill speed.
                PointF[] Points = new PointF[5] {new PointF(Convert.ToSingle(nStopRequest), Convert.ToSingle(nRandomLineEndY)),
                    new PointF(Convert.ToSingle(nStopRequest + nMaxStopTime / 3 + 2), Convert.ToSingle(nStandStillSpeedValue)),
                    new PointF(Convert.ToSingle(nStopRequest + (nMaxStopTime * 1.5) / 2 + (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest) / 60 + 5), Convert.ToSingle(nStandStillSpeedValue / 3)),
                    new PointF(Convert.ToSingle(nStopRequest + nMaxStopTime * 1.5 + (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest) / 30 + 15), Convert.ToSingle(nStandStillSpeedValue / 3)),
                    new PointF(Convert.ToSingle(nStopRequest + nMaxStopTime * 1.5 + (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest) / 15 + 20), Convert.ToSingle(0))};
                // The points are joined with tension 0.3, so the curve bends through them rather
                // than forming straight segments.
                safestopCustomGraph.AddPointsCurve("SlopedCurve", Points, 0.3F, System.Drawing.Pens.Black);

                // Green area from the stop request to the end of the X range, from the top of the
                // Y range down to 0.
                safestopCustomGraph.AddShadedRegion("GreenShadedRegion", Convert.ToSingle(nStopRequest), Convert.ToSingle(safestopCustomGraph.YAxisRangeZeroTo), Convert.ToSingle(safestopCustomGraph.XAxisRangeZeroTo), Convert.ToSingle(0), System.Drawing.Brushes.LightGreen);
                // Label anchors are fractions of the axis ranges: here 80% across and 90% up, so
                // they move with the ranges.
                safestopCustomGraph.AddArrowLabel("SafeTorqueOffAreaLabel", Convert.ToSingle(safestopCustomGraph.XAxisRangeZeroTo * 0.8), Convert.ToSingle(safestopCustomGraph.YAxisRangeZeroTo * 0.9), global::MSR57SafetyStartupWizard.My.Resources.MSR57_Safe_Stop_Page2.SafeTorqueOffActive, true, RedLinePenWithArrow, System.Drawing.Brushes.Black);
                safestopCustomGraph.AddArrowLabel("StandstillSpeedPositionLabel", Convert.ToSingle(safestopCustomGraph.XAxisRangeZeroTo * 0.95), Convert.ToSingle(safestopCustomGraph.YAxisRangeZeroTo * 0.7), global::MSR57SafetyStartupWizard.My.Resources.MSR57_Safe_Stop_Page2.StandstillSpeedandStandstillPositionMonitoring, true, RedLinePenWithArrow, System.Drawing.Brushes.Black);
                // The door-unlock arrow is anchored on the curve's second point, where speed first
                // reaches standstill speed.
                safestopCustomGraph.AddArrowLabel("DoorControlUnlock", Points[1].X, Points[1].Y, global::MSR57SafetyStartupWizard.My.Resources.MSR57_Safe_Stop_Page2.DoorControlOutputUnlock, true, BlueLinePenWithArrow, System.Drawing.Brushes.Black);
            }
            else if ((oStopCatagory == StopCatagory.SAFE_STOP_1) | (oStopCatagory == StopCatagory.SAFE_STOP_2))
            {
                // SAFE_STOP_1 and SAFE_STOP_2 share one layout. The monitoring delay comes after
                // the stop request, followed by a straight ramp that must reach standstill speed
                // within the max stop time.
                safestopCustomGraph.ShowGraph = true;
                nStandStillSpeedValue = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, StandstillSpeedParameterTextBox.ParameterNumber).piEng.strEngValue);
                safestopCustomGraph.YAxisRangeZeroTo = 3.5 * nStandStillSpeedValue;
                safestopCustomGraph.AddHorizontalLine("StandstillSpeed", nStandStillSpeedValue, global::MSR57SafetyStartupWizard.My.Resources.MSR57_Safe_Stop_Page2.StandstillSpeed, DottedLinePen);
                // Replaces the custom arrow cap set in OnLoad. Since the pen is a field, the stop
                // request line keeps this cap in later rebuilds of any category.
                RedDottedLinePenWithArrow.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                safestopCustomGraph.AddVerticalLine("StopRequest", nStopRequest, global::MSR57SafetyStartupWizard.My.Resources.MSR57_Safe_Stop_Page2.StopRequest, RedDottedLinePenWithArrow);
                nSafeStopMonitorDelay = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, StopMonitoringDelayParameterTextBox.ParameterNumber).piEng.strEngValue);
                // Marks where monitoring begins. For example, a delay of 5 places it at 25.
                safestopCustomGraph.AddVerticalLine("SafeStopMonitorTimeLine", nStopRequest + nSafeStopMonitorDelay, "", DottedLinePen);
                nMaxStopTime = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, MaxStopTimeParameterTextBox.ParameterNumber).piEng.strEngValue);
                safestopCustomGraph.AddVerticalLine("MaxStopTimeLine", nStopRequest + nSafeStopMonitorDelay + nMaxStopTime, "", System.Drawing.Pens.Black);
                // For example, with delay 5 and max stop 10 the lines sit at 25 and 35, and the X
                // range is 35 × 1.2 = 42.
                safestopCustomGraph.XAxisRangeZeroTo = (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime) * 1.2;
                safestopCustomGraph.AddRangeXLabel(global::MSR57SafetyStartupWizard.My.Resources.MSR57_Safe_Stop_Page2.SafeStopMonitorDelay, "StopRequest", "SafeStopMonitorTimeLine", false, RangePen);
                safestopCustomGraph.AddRangeXLabel(global::MSR57SafetyStartupWizard.My.Resources.MSR57_Safe_Stop_Page2.MaximumStopTime, "SafeStopMonitorTimeLine", "MaxStopTimeLine", false, RangePen);
                nRandomLineStartY = safestopCustomGraph.YAxisRangeZeroTo * 0.7;
                // With standstill 10 the Y range is 35, so the lead-in runs from 24.5 to 21.
                nRandomLineEndY = safestopCustomGraph.YAxisRangeZeroTo * 0.6;
                nRandomtivity = 0.8;
                safestopCustomGraph.AddRandomLine("RandomLine", 0, nRandomLineStartY, nStopRequest + nSafeStopMonitorDelay, nRandomLineEndY, nRandomtivity, System.Drawing.Pens.Black);

                // Tension 0 draws a straight ramp. In the example it runs from (25, 21) down to
                // (35, 10).
                PointF[] Points = new PointF[2] {new PointF(Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay), Convert.ToSingle(nRandomLineEndY)),
                    new PointF(Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime), Convert.ToSingle(nStandStillSpeedValue))};
                safestopCustomGraph.AddPointsCurve("SlopedCurve", Points, 0.0F, System.Drawing.Pens.Black);
                nDecelTolerance = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, StopDecelToleranceParameterTextBox.ParameterNumber).piEng.strEngValue);

                // Percentage turned into a factor: 20 becomes 1.2. The tolerance line starts at
                // (21 − 10) × 1.2 + 10 = 23.2 and meets the ramp at standstill speed.
                nDecelTolerance = 1 + nDecelTolerance / 100;
                PointF[] DecelPoints = new PointF[2] {new PointF(Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay), Convert.ToSingle(((nRandomLineEndY - nStandStillSpeedValue) * nDecelTolerance) + nStandStillSpeedValue)),
                    new PointF(Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime), Convert.ToSingle(nStandStillSpeedValue))};

                safestopCustomGraph.AddPointsCurve("DecelerationTolerance", DecelPoints, 0, DottedLinePen);
                // Green area begins where the ramp ends (x = 35 in the example) and runs to the
                // end of the X range.
                safestopCustomGraph.AddShadedRegion("GreenShadedRegion", Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime), Convert.ToSingle(safestopCustomGraph.YAxisRangeZeroTo), Convert.ToSingle(safestopCustomGraph.XAxisRangeZeroTo), Convert.ToSingle(0), System.Drawing.Brushes.LightGreen);
                safestopCustomGraph.AddArrowLabel("SafeTorqueOffAreaLabel", Convert.ToSingle(safestopCustomGraph.XAxisRangeZeroTo * 0.95), Convert.ToSingle(safestopCustomGraph.YAxisRangeZeroTo * 0.9), global::MSR57SafetyStartupWizard.My.Resources.MSR57_Safe_Stop_Page2.SafeTorqueOffActivewithStandstillSpeedandStandstillPositionMonitoring, true, RedLinePenWithArrow, System.Drawing.Brushes.Black);
                // The tolerance label is still added, but with its label hidden, when there is no
                // ramp (max stop 0) or no tolerance (factor ≤ 1). Its position is mid-ramp: in the
                // example x = 30, y = ((11 × 1.1) + 20) / 2 = 16.05.
                if ((nMaxStopTime == 0) | (nDecelTolerance <= 1))
                {
                    safestopCustomGraph.AddArrowLabel("DecelerationToleranceLabel", Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime / 2), Convert.ToSingle((((nRandomLineEndY - nStandStillSpeedValue) * ((1 + nDecelTolerance) / 2)) + 2 * nStandStillSpeedValue) / 2), global::MSR57SafetyStartupWizard.My.Resources.MSR57_Safe_Stop_Page2.DecelerationTolerance, false, RedLinePenWithArrow, System.Drawing.Brushes.Black);
                }
                else
                {
                    safestopCustomGraph.AddArrowLabel("DecelerationToleranceLabel", Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime / 2), Convert.ToSingle((((nRandomLineEndY - nStandStillSpeedValue) * ((1 + nDecelTolerance) / 2)) + 2 * nStandStillSpeedValue) / 2), global::MSR57SafetyStartupWizard.My.Resources.MSR57_Safe_Stop_Page2.DecelerationTolerance, true, RedLinePenWithArrow, System.Drawing.Brushes.Black);

                }
                // Door-unlock arrow at the ramp's end point, where speed reaches standstill speed.
                safestopCustomGraph.AddArrowLabel("DoorControlUnlock", Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime), Convert.ToSingle(nStandStillSpeedValue), global::MSR57SafetyStartupWizard.My.Resources.MSR57_Safe_Stop_Page2.DoorControlOutputUnlock, true, BlueLinePenWithArrow, System.Drawing.Brushes.Black);
            }
            else if (oStopCatagory == StopCatagory.SAFE_TORQUE_OFF_NO_CHECKING)
            {
                // No standstill-speed line is drawn in this category, and the Y range is fixed at
                // 20 instead of being derived from a parameter.
                safestopCustomGraph.ShowGraph = true;
                // A fixed range of 20 gives a lead-in from 14 down to 10.
                safestopCustomGraph.YAxisRangeZeroTo = 20;
                safestopCustomGraph.AddVerticalLine("StopRequest", nStopRequest, global::MSR57SafetyStartupWizard.My.Resources.MSR57_Safe_Stop_Page2.StopRequest, RedDottedLinePenWithArrow);
                nMaxStopTime = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, MaxStopTimeParameterTextBox.ParameterNumber).piEng.strEngValue);
                safestopCustomGraph.AddVerticalLine("MaxStopTimeLine", nStopRequest + nMaxStopTime, "", DottedLinePen);
                safestopCustomGraph.XAxisRangeZeroTo = (nStopRequest + nMaxStopTime) * 2.5;

                safestopCustomGraph.AddRangeXLabel(global::MSR57SafetyStartupWizard.My.Resources.MSR57_Safe_Stop_Page2.MaximumStopTime, "StopRequest", "MaxStopTimeLine", false, RangePen);
                nRandomLineStartY = safestopCustomGraph.YAxisRangeZeroTo * 0.7;
                nRandomLineEndY = safestopCustomGraph.YAxisRangeZeroTo * 0.5;
                nRandomtivity = 0.8;
                safestopCustomGraph.AddRandomLine("RandomLine", 0, nRandomLineStartY, nStopRequest, nRandomLineEndY, nRandomtivity, System.Drawing.Pens.Black);
                // Worked example with max stop 10, X range 75: (20, 10), (33.42, 2), (51.83, 2),
                // (58.67, 0). The curve levels at a fixed height of 2 before reaching 0.
                PointF[] Points = new PointF[4]
                {
                    new PointF(Convert.ToSingle(nStopRequest), Convert.ToSingle(nRandomLineEndY)),
                    new PointF(Convert.ToSingle(nStopRequest + (nMaxStopTime * 1.5) / 2 + (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest) / 60 + 5), Convert.ToSingle(2)),
                    new PointF(Convert.ToSingle(nStopRequest + nMaxStopTime * 1.5 + (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest) / 30 + 15), Convert.ToSingle(2)),
                    new PointF(Convert.ToSingle(nStopRequest + nMaxStopTime * 1.5 + (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest) / 15 + 20), Convert.ToSingle(0))
                };
                safestopCustomGraph.AddPointsCurve("SlopedCurve", Points, 0.3F, System.Drawing.Pens.Black);
                safestopCustomGraph.AddShadedRegion("GreenShadedRegion", Convert.ToSingle(nStopRequest), Convert.ToSingle(safestopCustomGraph.YAxisRangeZeroTo), Convert.ToSingle(safestopCustomGraph.XAxisRangeZeroTo), Convert.ToSingle(0), System.Drawing.Brushes.LightGreen);
                safestopCustomGraph.AddArrowLabel("SafeTorqueOffArea", Convert.ToSingle(safestopCustomGraph.XAxisRangeZeroTo * 0.9), Convert.ToSingle(safestopCustomGraph.YAxisRangeZeroTo * 0.9), global::MSR57SafetyStartupWizard.My.Resources.MSR57_Safe_Stop_Page2.SafeTorqueOffActive, true, RedLinePenWithArrow, System.Drawing.Brushes.Black);
                // Door-unlock arrow placed on the x axis at the max stop time line.
                safestopCustomGraph.AddArrowLabel("DoorControlUnlock", Convert.ToSingle(nStopRequest + nMaxStopTime), Convert.ToSingle(0), global::MSR57SafetyStartupWizard.My.Resources.MSR57_Safe_Stop_Page2.DoorControlOutputUnlock, true, BlueLinePenWithArrow, System.Drawing.Brushes.Black);
            }
            else
            {
                // Any other stop type value shows an empty, hidden graph, because ClearGraph has
                // already run.
                safestopCustomGraph.ShowGraph = false;
            }

        }

        /// <summary>
        /// Moves the existing elements for a new standstill speed instead of rebuilding them. Only
        /// the two categories that draw a standstill line react. The cached nMaxStopTime and
        /// nSafeStopMonitorDelay are reused rather than read again.
        /// </summary>
        private void StandstillSpeedParameterTextBox_TextChanged(object sender, System.EventArgs e)
        {
            bool blnRefreshGraph = false;
            if (oStopCatagory == StopCatagory.SAFE_TORQUE_OFF)
            {
                nStandStillSpeedValue = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, StandstillSpeedParameterTextBox.ParameterNumber).piEng.strEngValue);
                // Exact double comparison: the Y range is rewritten, and a refresh requested, only
                // when 3.5 × speed differs from the current range.
                if (safestopCustomGraph.YAxisRangeZeroTo != (3.5 * nStandStillSpeedValue))
                {
                    blnRefreshGraph = true;
                    safestopCustomGraph.YAxisRangeZeroTo = (3.5 * nStandStillSpeedValue);
                }
                safestopCustomGraph.ChangeHorizontalLineLocation("StandstillSpeed", nStandStillSpeedValue);
                // The lead-in heights follow the Y range, so a new speed of 20 (range 70) moves
                // them to 49 and 35.
                nRandomLineStartY = safestopCustomGraph.YAxisRangeZeroTo * 0.7;
                nRandomLineEndY = safestopCustomGraph.YAxisRangeZeroTo * 0.5;
                // Only the heights change here. The random line's shape is not regenerated.
                safestopCustomGraph.ChangeRandomLineLocationY("RandomLine", nRandomLineStartY, nRandomLineEndY);
                // Same point formula as SetupNewGraph, so the curve matches a fresh rebuild with
                // the same values.
                PointF[] Points = new PointF[5]
                { new PointF(Convert.ToSingle(nStopRequest), Convert.ToSingle(nRandomLineEndY)),
                    new PointF(Convert.ToSingle(nStopRequest + nMaxStopTime / 3 + 2), Convert.ToSingle(nStandStillSpeedValue)),
                    new PointF(Convert.ToSingle(nStopRequest + (nMaxStopTime * 1.5) / 2 + (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest) / 60 + 5), Convert.ToSingle(nStandStillSpeedValue / 3)),
                    new PointF(Convert.ToSingle(nStopRequest + nMaxStopTime * 1.5 + (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest) / 30 + 15), Convert.ToSingle(nStandStillSpeedValue / 3)),
                    new PointF(Convert.ToSingle(nStopRequest + nMaxStopTime * 1.5 + (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest) / 15 + 20), Convert.ToSingle(0))
                };
                safestopCustomGraph.ChangePointsCurve("SlopedCurve", Points);

                safestopCustomGraph.ChangeShadedRegionLocation("GreenShadedRegion", Convert.ToSingle(nStopRequest), Convert.ToSingle(safestopCustomGraph.YAxisRangeZeroTo), Convert.ToSingle(safestopCustomGraph.XAxisRangeZeroTo), Convert.ToSingle(0));
                safestopCustomGraph.ChangeArrowLabelLocation("SafeTorqueOffAreaLabel", Convert.ToSingle(safestopCustomGraph.XAxisRangeZeroTo * 0.8), Convert.ToSingle(safestopCustomGraph.YAxisRangeZeroTo * 0.9));
                safestopCustomGraph.ChangeArrowLabelLocation("StandstillSpeedPositionLabel", Convert.ToSingle(safestopCustomGraph.XAxisRangeZeroTo * 0.95), Convert.ToSingle(safestopCustomGraph.YAxisRangeZeroTo * 0.7));
                // The door label follows the curve's second point, which moves with the standstill
                // speed.
                safestopCustomGraph.ChangeArrowLabelLocation("DoorControlUnlock", Points[1].X, Points[1].Y);
            }
            else if ((oStopCatagory == StopCatagory.SAFE_STOP_1) | (oStopCatagory == StopCatagory.SAFE_STOP_2))
            {
                nStandStillSpeedValue = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, StandstillSpeedParameterTextBox.ParameterNumber).piEng.strEngValue);
                if (safestopCustomGraph.YAxisRangeZeroTo != (3.5 * nStandStillSpeedValue))
                {
                    blnRefreshGraph = true;
                    safestopCustomGraph.YAxisRangeZeroTo = (3.5 * nStandStillSpeedValue);
                }
                safestopCustomGraph.ChangeHorizontalLineLocation("StandstillSpeed", nStandStillSpeedValue);
                nRandomLineStartY = safestopCustomGraph.YAxisRangeZeroTo * 0.7;
                // 0.6 of the range, matching SetupNewGraph's SAFE_STOP_1/2 branch.
                nRandomLineEndY = safestopCustomGraph.YAxisRangeZeroTo * 0.6;
                safestopCustomGraph.ChangeRandomLineLocationY("RandomLine", nRandomLineStartY, nRandomLineEndY);
                PointF[] Points = new PointF[2] {new PointF(Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay), Convert.ToSingle(nRandomLineEndY)),
                    new PointF(Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime), Convert.ToSingle(nStandStillSpeedValue))};
                safestopCustomGraph.ChangePointsCurve("SlopedCurve", Points);
                nDecelTolerance = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, StopDecelToleranceParameterTextBox.ParameterNumber).piEng.strEngValue);

                nDecelTolerance = 1 + nDecelTolerance / 100;
                // Tolerance start height is recomputed from the new speed. For example, speed 20
                // (range 70, ramp start 42) with factor 1.2 gives (42 − 20) × 1.2 + 20 = 46.4.
                PointF[] DecelPoints = new PointF[2] {new PointF(Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay), Convert.ToSingle(((nRandomLineEndY - nStandStillSpeedValue) * nDecelTolerance) + nStandStillSpeedValue)),
                    new PointF(Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime), Convert.ToSingle(nStandStillSpeedValue))};
                safestopCustomGraph.ChangePointsCurve("DecelerationTolerance", DecelPoints);
                safestopCustomGraph.ChangeShadedRegionLocation("GreenShadedRegion", Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime), Convert.ToSingle(safestopCustomGraph.YAxisRangeZeroTo), Convert.ToSingle(safestopCustomGraph.XAxisRangeZeroTo), Convert.ToSingle(0));
                safestopCustomGraph.ChangeArrowLabelLocation("SafeTorqueOffAreaLabel", Convert.ToSingle(safestopCustomGraph.XAxisRangeZeroTo * 0.95), Convert.ToSingle(safestopCustomGraph.YAxisRangeZeroTo * 0.9));
                safestopCustomGraph.ChangeArrowLabelLocation("DecelerationToleranceLabel", Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime / 2), Convert.ToSingle((((nRandomLineEndY - nStandStillSpeedValue) * ((1 + nDecelTolerance) / 2)) + 2 * nStandStillSpeedValue) / 2));
                safestopCustomGraph.ChangeArrowLabelLocation("DoorControlUnlock", Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime), Convert.ToSingle(nStandStillSpeedValue));
            }
            // Refresh is only called when the Y range changed. Otherwise the handler relies on the
            // Change calls to update the graph.
            if (blnRefreshGraph)
            {
                safestopCustomGraph.Refresh();
            }
        }

        /// <summary>
        /// Moves the elements for a new max stop time. When the X range changes, the random line is
        /// also regenerated so it fits the new width.
        /// </summary>
        private void MaxStopTimeParameterTextBox_TextChanged(object sender, System.EventArgs e)
        {
            bool blnRefreshGraph = false;
            if (oStopCatagory == StopCatagory.SAFE_TORQUE_OFF)
            {
                nMaxStopTime = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, MaxStopTimeParameterTextBox.ParameterNumber).piEng.strEngValue);
                // For example, a new max stop of 30 gives a range of (20 + 30) × 2.5 = 125, so the
                // range changes and the graph is refreshed.
                if (safestopCustomGraph.XAxisRangeZeroTo != ((nStopRequest + nMaxStopTime) * 2.5))
                {
                    blnRefreshGraph = true;
                    safestopCustomGraph.XAxisRangeZeroTo = ((nStopRequest + nMaxStopTime) * 2.5);
                    safestopCustomGraph.RegenerateRandomLine("RandomLine");
                }

                safestopCustomGraph.ChangeVerticalLineLocation("MaxStopTimeLine", nStopRequest + nMaxStopTime);

                // Uses the cached nRandomLineEndY and nStandStillSpeedValue from the last rebuild
                // or standstill-speed change.
                PointF[] Points = new PointF[5]
                { new PointF(Convert.ToSingle(nStopRequest), Convert.ToSingle(nRandomLineEndY)),
                    new PointF(Convert.ToSingle(nStopRequest + nMaxStopTime / 3 + 2), Convert.ToSingle(nStandStillSpeedValue)),
                    new PointF(Convert.ToSingle(nStopRequest + (nMaxStopTime * 1.5) / 2 + (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest) / 60 + 5), Convert.ToSingle(nStandStillSpeedValue / 3)),
                    new PointF(Convert.ToSingle(nStopRequest + nMaxStopTime * 1.5 + (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest) / 30 + 15), Convert.ToSingle(nStandStillSpeedValue / 3)),
                    new PointF(Convert.ToSingle(nStopRequest + nMaxStopTime * 1.5 + (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest) / 15 + 20), Convert.ToSingle(0))
                };
                safestopCustomGraph.ChangePointsCurve("SlopedCurve", Points);

                safestopCustomGraph.ChangeShadedRegionLocation("GreenShadedRegion", Convert.ToSingle(nStopRequest), Convert.ToSingle(safestopCustomGraph.YAxisRangeZeroTo), Convert.ToSingle(safestopCustomGraph.XAxisRangeZeroTo), Convert.ToSingle(0));
                safestopCustomGraph.ChangeArrowLabelLocation("SafeTorqueOffAreaLabel", Convert.ToSingle(safestopCustomGraph.XAxisRangeZeroTo * 0.8), Convert.ToSingle(safestopCustomGraph.YAxisRangeZeroTo * 0.9));
                safestopCustomGraph.ChangeArrowLabelLocation("StandstillSpeedPositionLabel", Convert.ToSingle(safestopCustomGraph.XAxisRangeZeroTo * 0.95), Convert.ToSingle(safestopCustomGraph.YAxisRangeZeroTo * 0.7));
                safestopCustomGraph.ChangeArrowLabelLocation("DoorControlUnlock", Points[1].X, Points[1].Y);
            }
            else if ((oStopCatagory == StopCatagory.SAFE_STOP_1) | (oStopCatagory == StopCatagory.SAFE_STOP_2))
            {
                // The delay is read again here because it is part of the X range formula for
                // SAFE_STOP_1/2.
                nSafeStopMonitorDelay = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, StopMonitoringDelayParameterTextBox.ParameterNumber).piEng.strEngValue);
                nMaxStopTime = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, MaxStopTimeParameterTextBox.ParameterNumber).piEng.strEngValue);

                // For example, delay 5 and a new max stop of 20 give (20 + 5 + 20) × 1.2 = 54.
                if (safestopCustomGraph.XAxisRangeZeroTo != ((nStopRequest + nSafeStopMonitorDelay + nMaxStopTime) * 1.2))
                {
                    blnRefreshGraph = true;
                    safestopCustomGraph.XAxisRangeZeroTo = ((nStopRequest + nSafeStopMonitorDelay + nMaxStopTime) * 1.2);
                    safestopCustomGraph.RegenerateRandomLine("RandomLine");
                }
                safestopCustomGraph.ChangeVerticalLineLocation("MaxStopTimeLine", nStopRequest + nSafeStopMonitorDelay + nMaxStopTime);
                PointF[] Points = new PointF[2] {new PointF(Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay), Convert.ToSingle(nRandomLineEndY)),
                    new PointF(Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime), Convert.ToSingle(nStandStillSpeedValue))
                };
                safestopCustomGraph.ChangePointsCurve("SlopedCurve", Points);
                // The tolerance curve and its label both end at the ramp's end, so they move with
                // the max stop time.
                nDecelTolerance = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, StopDecelToleranceParameterTextBox.ParameterNumber).piEng.strEngValue);
                nDecelTolerance = 1 + nDecelTolerance / 100;
                PointF[] DecelPoints = new PointF[2] {new PointF(Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay), Convert.ToSingle(((nRandomLineEndY - nStandStillSpeedValue) * nDecelTolerance) + nStandStillSpeedValue)),
                    new PointF(Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime), Convert.ToSingle(nStandStillSpeedValue))
                };
                safestopCustomGraph.ChangePointsCurve("DecelerationTolerance", DecelPoints);
                safestopCustomGraph.ChangeShadedRegionLocation("GreenShadedRegion", Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime), Convert.ToSingle(safestopCustomGraph.YAxisRangeZeroTo), Convert.ToSingle(safestopCustomGraph.XAxisRangeZeroTo), Convert.ToSingle(0));
                safestopCustomGraph.ChangeArrowLabelLocation("SafeTorqueOffAreaLabel", Convert.ToSingle(safestopCustomGraph.XAxisRangeZeroTo * 0.95), Convert.ToSingle(safestopCustomGraph.YAxisRangeZeroTo * 0.9));
                safestopCustomGraph.ChangeArrowLabelLocation("DecelerationToleranceLabel", Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime / 2), Convert.ToSingle((((nRandomLineEndY - nStandStillSpeedValue) * ((1 + nDecelTolerance) / 2)) + 2 * nStandStillSpeedValue) / 2));
                // Toggles the label's visibility instead of re-adding it, under the same rule as
                // SetupNewGraph: hidden for a max stop of 0 or a tolerance factor ≤ 1.
                if ((nMaxStopTime == 0) | (nDecelTolerance <= 1))
                {
                    safestopCustomGraph.ChangeArrowLabelShowLabel("DecelerationToleranceLabel", false);
                }
                else
                {
                    safestopCustomGraph.ChangeArrowLabelShowLabel("DecelerationToleranceLabel", true);
                }
                safestopCustomGraph.ChangeArrowLabelLocation("DoorControlUnlock", Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime), Convert.ToSingle(nStandStillSpeedValue));
            }
            else if (oStopCatagory == StopCatagory.SAFE_TORQUE_OFF_NO_CHECKING)
            {
                // In this category "MaxStopTimeLine" is moved before the range check. The points
                // below use the possibly updated X range.
                nMaxStopTime = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, MaxStopTimeParameterTextBox.ParameterNumber).piEng.strEngValue);
                safestopCustomGraph.ChangeVerticalLineLocation("MaxStopTimeLine", nStopRequest + nMaxStopTime);
                if (safestopCustomGraph.XAxisRangeZeroTo != ((nStopRequest + nMaxStopTime) * 2.5))
                {
                    blnRefreshGraph = true;
                    safestopCustomGraph.XAxisRangeZeroTo = ((nStopRequest + nMaxStopTime) * 2.5);
                    safestopCustomGraph.RegenerateRandomLine("RandomLine");
                }
                // Same four-point formula as SetupNewGraph, with the fixed heights of 2 and 0.
                PointF[] Points = new PointF[4] {new PointF(Convert.ToSingle(nStopRequest), Convert.ToSingle(nRandomLineEndY)),
                    new PointF(Convert.ToSingle(nStopRequest + (nMaxStopTime * 1.5) / 2 + (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest) / 60 + 5), Convert.ToSingle(2)),
                    new PointF(Convert.ToSingle(nStopRequest + nMaxStopTime * 1.5 + (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest) / 30 + 15), Convert.ToSingle(2)),
                    new PointF(Convert.ToSingle(nStopRequest + nMaxStopTime * 1.5 + (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest) / 15 + 20), Convert.ToSingle(0))
                };
                safestopCustomGraph.ChangePointsCurve("SlopedCurve", Points);
                safestopCustomGraph.ChangeShadedRegionLocation("GreenShadedRegion", Convert.ToSingle(nStopRequest), Convert.ToSingle(safestopCustomGraph.YAxisRangeZeroTo), Convert.ToSingle(safestopCustomGraph.XAxisRangeZeroTo), Convert.ToSingle(0));
                safestopCustomGraph.ChangeArrowLabelLocation("SafeTorqueOffArea", Convert.ToSingle(safestopCustomGraph.XAxisRangeZeroTo * 0.9), Convert.ToSingle(safestopCustomGraph.YAxisRangeZeroTo * 0.9));
                // The door label stays on the x axis at the new max stop time line.
                safestopCustomGraph.ChangeArrowLabelLocation("DoorControlUnlock", Convert.ToSingle(nStopRequest + nMaxStopTime), Convert.ToSingle(0));
            }
            if (blnRefreshGraph)
            {
                safestopCustomGraph.Refresh();
            }
        }

        /// <summary>
        /// Only SAFE_STOP_1/2 react, because the torque-off modes lock the delay at 0. Every
        /// element to the right of the stop request shifts by the new delay.
        /// </summary>
        private void StopMonitoringDelayParameterTextBox_TextChanged(object sender, System.EventArgs e)
        {
            bool blnRefreshGraph = false;
            if ((oStopCatagory == StopCatagory.SAFE_STOP_1) | (oStopCatagory == StopCatagory.SAFE_STOP_2))
            {
                // Both the delay and the max stop time are read again, since the X range and all
                // shifted positions need their sum.
                nSafeStopMonitorDelay = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, StopMonitoringDelayParameterTextBox.ParameterNumber).piEng.strEngValue);
                nMaxStopTime = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, MaxStopTimeParameterTextBox.ParameterNumber).piEng.strEngValue);
                if (safestopCustomGraph.XAxisRangeZeroTo != ((nStopRequest + nSafeStopMonitorDelay + nMaxStopTime) * 1.2))
                {
                    blnRefreshGraph = true;
                    safestopCustomGraph.XAxisRangeZeroTo = ((nStopRequest + nSafeStopMonitorDelay + nMaxStopTime) * 1.2);
                }

                // Both dashed lines move. For example, delay 8 and max stop 10 place them at 28
                // and 38, with an X range of 45.6.
                safestopCustomGraph.ChangeVerticalLineLocation("SafeStopMonitorTimeLine", nStopRequest + nSafeStopMonitorDelay);
                safestopCustomGraph.ChangeVerticalLineLocation("MaxStopTimeLine", nStopRequest + nSafeStopMonitorDelay + nMaxStopTime);
                // The lead-in now ends at the new monitoring start, so its x extent changes while
                // its heights stay the same.
                safestopCustomGraph.ChangeRandomLineLocationX("RandomLine", 0, nStopRequest + nSafeStopMonitorDelay);
                PointF[] Points = new PointF[2] {new PointF(Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay), Convert.ToSingle(nRandomLineEndY)),
                    new PointF(Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime), Convert.ToSingle(nStandStillSpeedValue))
                };
                safestopCustomGraph.ChangePointsCurve("SlopedCurve", Points);
                nDecelTolerance = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, StopDecelToleranceParameterTextBox.ParameterNumber).piEng.strEngValue);

                nDecelTolerance = 1 + nDecelTolerance / 100;
                // The tolerance line still starts at the monitoring start and ends at the ramp's
                // end, using the current factor.
                PointF[] DecelPoints = new PointF[2] {new PointF(Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay), Convert.ToSingle(((nRandomLineEndY - nStandStillSpeedValue) * nDecelTolerance) + nStandStillSpeedValue)),
                    new PointF(Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime), Convert.ToSingle(nStandStillSpeedValue))
                };
                safestopCustomGraph.ChangePointsCurve("DecelerationTolerance", DecelPoints);
                safestopCustomGraph.ChangeShadedRegionLocation("GreenShadedRegion", Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime), Convert.ToSingle(safestopCustomGraph.YAxisRangeZeroTo), Convert.ToSingle(safestopCustomGraph.XAxisRangeZeroTo), Convert.ToSingle(0));
                safestopCustomGraph.ChangeArrowLabelLocation("SafeTorqueOffAreaLabel", Convert.ToSingle(safestopCustomGraph.XAxisRangeZeroTo * 0.95), Convert.ToSingle(safestopCustomGraph.YAxisRangeZeroTo * 0.9));
                safestopCustomGraph.ChangeArrowLabelLocation("DecelerationToleranceLabel", Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime / 2), Convert.ToSingle((((nRandomLineEndY - nStandStillSpeedValue) * ((1 + nDecelTolerance) / 2)) + 2 * nStandStillSpeedValue) / 2));
                safestopCustomGraph.ChangeArrowLabelLocation("DoorControlUnlock", Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime), Convert.ToSingle(nStandStillSpeedValue));
            }
            if (blnRefreshGraph)
            {
                safestopCustomGraph.Refresh();
            }
        }

        /// <summary>
        /// Redraws only the tolerance curve and its label for SAFE_STOP_1/2. No axis range depends
        /// on the tolerance, so no refresh is requested.
        /// </summary>
        private void StopDecelToleranceParameterTextBox_TextChanged(object sender, System.EventArgs e)
        {

            if ((oStopCatagory == StopCatagory.SAFE_STOP_1) | (oStopCatagory == StopCatagory.SAFE_STOP_2))
            {
                nSafeStopMonitorDelay = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, StopMonitoringDelayParameterTextBox.ParameterNumber).piEng.strEngValue);
                nMaxStopTime = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, MaxStopTimeParameterTextBox.ParameterNumber).piEng.strEngValue);
                nDecelTolerance = Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, StopDecelToleranceParameterTextBox.ParameterNumber).piEng.strEngValue);
                // For example, 50 becomes 1.5. With ramp start 21 and standstill 10, the line
                // starts at (11 × 1.5) + 10 = 26.5.
                nDecelTolerance = 1 + nDecelTolerance / 100;
                PointF[] DecelPoints = new PointF[2] {new PointF(Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay), Convert.ToSingle(((nRandomLineEndY - nStandStillSpeedValue) * nDecelTolerance) + nStandStillSpeedValue)),
                    new PointF(Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime), Convert.ToSingle(nStandStillSpeedValue))
                };
                safestopCustomGraph.ChangePointsCurve("DecelerationTolerance", DecelPoints);
                safestopCustomGraph.ChangeArrowLabelLocation("DecelerationToleranceLabel", Convert.ToSingle(nStopRequest + nSafeStopMonitorDelay + nMaxStopTime / 2), Convert.ToSingle((((nRandomLineEndY - nStandStillSpeedValue) * ((1 + nDecelTolerance) / 2)) + 2 * nStandStillSpeedValue) / 2));
                // A tolerance of 0% or less (factor ≤ 1), or a max stop of 0, hides the label but
                // leaves the curve in place.
                if ((nMaxStopTime == 0) | (nDecelTolerance <= 1))
                {
                    safestopCustomGraph.ChangeArrowLabelShowLabel("DecelerationToleranceLabel", false);
                }
                else
                {
                    safestopCustomGraph.ChangeArrowLabelShowLabel("DecelerationToleranceLabel", true);
                }
            }
        }

        /// <summary>
        /// Checks the radio button that matches each cached pulse parameter. A value other than 0
        /// or 1 is reset to 0 in the cache and the page is marked changed.
        /// </summary>
        private void SetupPulseTest()
        {

            // The value is read from the cache, not the device, so it reflects any change not yet
            // written.
            int nInternalValue = Wizard.GetCachedParameter(this.portNumber, Param_PulseSS).InternalValue;
            switch (nInternalValue)
            {
                case 0:
                    {
                        // Checking the button raises PulseTestOn_CheckedChanged. That handler
                        // writes nothing here, because the cached value is already 0.
                        PulseTestOn.Checked = true;
                        break;
                    }

                case 1:
                    {
                        PulseTestOff.Checked = true;
                        break;
                    }

                default:
                    {
                        // In the default branch the value is neither 0 nor 1. Resetting it sets
                        // Dirty, so the corrected 0 is written on the next ApplyChanges.
                        if ((Wizard.GetCachedParameter(this.portNumber, Param_PulseSS).InternalValue != 0))
                        {
                            Dirty = true;
                            Wizard.GetCachedParameter(this.portNumber, Param_PulseSS).SetInternalValue(0);
                        }
                        PulseTestOn.Checked = true;
                        break;
                    }
            }
            int EnbPulse;
            // Same mapping for the second pair: 0 checks On2, 1 checks Off2, and anything else is
            // reset to 0.
            EnbPulse = Wizard.GetCachedParameter(this.portNumber, Param_PulseMP).InternalValue;
            switch (EnbPulse)
            {
                case 0:
                    {
                        PulseTestOn2.Checked = true;
                        break;
                    }

                case 1:
                    {
                        PulseTestOff2.Checked = true;
                        break;
                    }

                default:
                    {
                        if ((Wizard.GetCachedParameter(this.portNumber, Param_PulseMP).InternalValue != 0))
                        {
                            Dirty = true;
                            Wizard.GetCachedParameter(this.portNumber, Param_PulseMP).SetInternalValue(0);
                        }
                        // With the cache already reset to 0, the CheckedChanged handler this
                        // raises finds nothing to change.
                        PulseTestOn2.Checked = true;
                        break;
                    }
            }

        }

        /// <summary>
        /// Copies a user's choice of On into the cached parameter as 0. The write only happens when
        /// the button becomes checked and the cached value differs, so reloading or re-selecting
        /// the current choice does not mark the page changed.
        /// </summary>
        private void PulseTestOn_CheckedChanged(object sender, System.EventArgs e)
        {
            // The handler does nothing while the page has no Wizard.
            if ((this.Wizard != null))
            {
                if (PulseTestOn.Checked && Wizard.GetCachedParameter(this.portNumber, Param_PulseSS).InternalValue != 0)
                {
                    Wizard.GetCachedParameter(this.portNumber, Param_PulseSS).SetInternalValue(0);
                    // Dirty is what ApplyChanges clears after an error-free write that includes
                    // this parameter.
                    Dirty = true;
                }
            }
        }

        /// <summary>
        /// Writes 1 to the cached first pulse parameter when Off becomes checked. The unchecking of
        /// On raises its own handler, which ignores it.
        /// </summary>
        private void PulseTestOff_CheckedChanged(object sender, System.EventArgs e)
        {
            if ((this.Wizard != null))
            {
                if (PulseTestOff.Checked && Wizard.GetCachedParameter(this.portNumber, Param_PulseSS).InternalValue != 1)
                {
                    Wizard.GetCachedParameter(this.portNumber, Param_PulseSS).SetInternalValue(1);
                    Dirty = true;
                }
            }
        }

        /// <summary>
        /// Second pair: writes 0 to the cached Param_PulseMP when On2 becomes checked and the value
        /// differs, then sets Dirty.
        /// </summary>
        private void PulseTestOn2_CheckedChanged(object sender, System.EventArgs e)
        {
            if ((this.Wizard != null))
            {
                if (PulseTestOn2.Checked && Wizard.GetCachedParameter(this.portNumber, Param_PulseMP).InternalValue != 0)
                {
                    Wizard.GetCachedParameter(this.portNumber, Param_PulseMP).SetInternalValue(0);
                    Dirty = true;
                }
            }
        }

        /// <summary>
        /// Second pair: writes 1 to the cached Param_PulseMP when Off2 becomes checked and the
        /// value differs, then sets Dirty.
        /// </summary>
        private void PulseTestOff2_CheckedChanged(object sender, System.EventArgs e)
        {
            if ((this.Wizard != null))
            {
                if (PulseTestOff2.Checked && Wizard.GetCachedParameter(this.portNumber, Param_PulseMP).InternalValue != 1)
                {
                    Wizard.GetCachedParameter(this.portNumber, Param_PulseMP).SetInternalValue(1);
                    Dirty = true;
                }
            }
        }
    }
}
