/*
 * Drives the wizard page that sets up the safe stop parameters of one drive port, and draws a
 * graph of the selected stop behaviour. The runtime constructor binds every parameter control to
 * the parent wizard's port. OnLoad styles the pens, hooks safety mode parameter 21 and sets the
 * pulse test radio buttons from parameter 72. SetupStopMonitoringDelay then calls SetupNewGraph,
 * which clears the graph and adds named elements for the current stop category. The Validated
 * handlers later move those same elements by name, using the numeric fields SetupNewGraph filled,
 * so they rely on SetupNewGraph having run first. ApplyChanges writes parameter 72 itself, because
 * the radio buttons only change the cached value.
 */
using ZenmeTro;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace SafeSpeedMonitorStartupWizard
{
    /// <summary>
    /// Wizard page whose parameter controls come from the base WizardPage, plus its own pulse test
    /// radio buttons, safety mode handling and graph drawing.
    /// </summary>
    public class SafeSpeedMonitor_Safe_Stop_Page : RADrvWizardControls.WizardPage
    {
        /// <summary>
        /// Number of the safety mode parameter. OnLoad and ApplyChanges read the same number, 21,
        /// as a literal and pass its internal value to SetupStopMonitoringDelay.
        /// </summary>
        private const int Param_SafetyMode = 21;
        /// <summary>
        /// Backing field for the stop graph. All drawing goes through named elements added to this
        /// control.
        /// </summary>
        private RADrvWizardControls.CustomGraph _safestopCustomGraph;

        /// <summary>
        /// Wrapper property that keeps the graph's Click handler attached to whichever graph
        /// instance is current.
        /// </summary>
        internal virtual RADrvWizardControls.CustomGraph safestopCustomGraph
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _safestopCustomGraph; }

            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The old control is unsubscribed before the field changes, and the new one is
                // subscribed after. Replacing the control therefore leaves exactly one
                // subscription, on the current instance.
                EventHandler value_Click = safestopCustomGraph_Click;
                RADrvWizardControls.CustomGraph temp = _safestopCustomGraph;
                if (temp != null)
                {
                    temp.Click -= value_Click;
                }
                _safestopCustomGraph = value;
                temp = _safestopCustomGraph;
                if (temp != null)
                {
                    temp.Click += value_Click;
                }
            }
        }

        /// <summary>
        /// Group box holding the two pulse test radio buttons. Its tooltip names parameter 72.
        /// </summary>
        private GroupBox _PulseGroupBox;

        /// <summary>
        /// Plain property with no event wiring, since the group box raises nothing this page
        /// handles.
        /// </summary>
        internal virtual GroupBox PulseGroupBox
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _PulseGroupBox; }

            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _PulseGroupBox = value; }
        }

        /// <summary>
        /// Radio button that stores 1 in cached parameter 72 when checked.
        /// </summary>
        private RadioButton _PulseTestOff;

        internal virtual RadioButton PulseTestOff
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _PulseTestOff; }

            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Moves the CheckedChanged subscription from the old button to the new one, in the
                // same way as the graph setter does.
                EventHandler value_CheckedChanged = PulseTestOff_CheckedChanged;
                RadioButton temp = _PulseTestOff;
                if (temp != null)
                {
                    temp.CheckedChanged -= value_CheckedChanged;
                }
                _PulseTestOff = value;
                temp = _PulseTestOff;
                if (temp != null)
                {
                    temp.CheckedChanged += value_CheckedChanged;
                }
            }
        }

        /// <summary>
        /// Radio button that stores 0 in cached parameter 72 when checked.
        /// </summary>
        private RadioButton _PulseTestOn;

        internal virtual RadioButton PulseTestOn
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _PulseTestOn; }

            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same detach-then-attach pattern. Without it, assigning a new button would leave
                // PulseTestOn_CheckedChanged listening to a stale control.
                EventHandler value_CheckedChanged = PulseTestOn_CheckedChanged;
                RadioButton temp = _PulseTestOn;
                if (temp != null)
                {
                    temp.CheckedChanged -= value_CheckedChanged;
                }
                _PulseTestOn = value;
                temp = _PulseTestOn;
                if (temp != null)
                {
                    temp.CheckedChanged += value_CheckedChanged;
                }
            }
        }

        /// <summary>
        /// Number of the feedback units parameter.
        /// </summary>
        private const int Param_FeedbackUnits = 29;
        /// <summary>
        /// Number of the pulse test parameter. Only the OnLoad tooltips use this constant; the rest
        /// of the page writes 72 directly.
        /// </summary>
        private const int Param_PulseSS = 72;

        /// <summary>
        /// Component container, disposed in Dispose only when it is not null.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The pens are created in the constructors, but their dash patterns and arrow caps are
        /// only set in OnLoad. A graph drawn before OnLoad would use plain solid lines.
        /// </summary>
        private Pen DottedLinePen;
        /// <summary>
        /// Two-pixel black pen, created with the others.
        /// </summary>
        private Pen TwoThicknessBlackPen;
        /// <summary>
        /// Red dashed pen for the stop request line. OnLoad gives it a custom arrow start cap, and
        /// the Safe Stop 1/2 branch of SetupNewGraph changes that cap to ArrowAnchor on the shared
        /// instance.
        /// </summary>
        private Pen RedDottedLinePenWithArrow;
        /// <summary>
        /// Red pen used for the arrow labels that mark the active torque-off area and the
        /// deceleration tolerance.
        /// </summary>
        private Pen RedLinePenWithArrow;
        /// <summary>
        /// Blue pen used only for the door control unlock arrow label.
        /// </summary>
        private Pen BlueLinePenWithArrow;
        /// <summary>
        /// Pen given arrow caps at both ends in OnLoad, for the range labels that span two vertical
        /// lines.
        /// </summary>
        private Pen RangePen;
        /// <summary>
        /// X position of the stop request line, fixed at 20 by both constructors. Every other X
        /// coordinate on the graph is an offset from it.
        /// </summary>
        private double nStopRequest;
        /// <summary>
        /// Y value where the random line starts. It is derived from the Y axis range: 0.7 of it in
        /// every category.
        /// </summary>
        private double nRandomLineStartY;
        /// <summary>
        /// Y value where the random line ends and the sloped curve begins. It is 0.5 of the Y range
        /// for the torque-off layouts and 0.6 for Safe Stop 1/2.
        /// </summary>
        private double nRandomLineEndY;
        /// <summary>
        /// Value passed to AddRandomLine in every category; always 0.8 on this page.
        /// </summary>
        private double nRandomtivity;
        /// <summary>
        /// Engineering value of the maximum stop time, taken from the cached parameter. It feeds
        /// the X range and most curve points.
        /// </summary>
        private double nMaxStopTime;
        /// <summary>
        /// Engineering value of the stop monitoring delay. It is only read in the Safe Stop 1/2
        /// paths.
        /// </summary>
        private double nSafeStopMonitorDelay;
        /// <summary>
        /// Engineering value of the standstill speed. It sets the Y range as 3.5 times itself in
        /// the categories that use it.
        /// </summary>
        private double nStandStillSpeedValue;
        /// <summary>
        /// Holds the deceleration tolerance as a factor rather than a percent: 1 + percent/100, so
        /// 10 becomes 1.1 and 0 becomes 1.
        /// </summary>
        private double nDecelTolerance;
        /// <summary>
        /// Category chosen by the last SetupNewGraph call. The Validated handlers use it to decide
        /// which named elements exist and can be moved.
        /// </summary>
        private StopCatagory oStopCatagory;
        /// <summary>
        /// True while OnLoad runs, so combo box selection changes raised during loading do not
        /// trigger their own graph rebuild.
        /// </summary>
        private bool bLoadingPage;

        /// <summary>
        /// Parameterless constructor, used by the forms designer. Controls keep the port 0 set in
        /// InitializeComponent.
        /// </summary>
        public SafeSpeedMonitor_Safe_Stop_Page()
        {
            // The pens are created before InitializeComponent, so they already exist when the
            // property setters attach handlers.
            DottedLinePen = new Pen(Color.Black, 1.0f);
            TwoThicknessBlackPen = new Pen(Color.Black, 2.0f);
            RedDottedLinePenWithArrow = new Pen(Color.Red, 1.0f);
            RedLinePenWithArrow = new Pen(Color.Red, 1.0f);
            BlueLinePenWithArrow = new Pen(Color.Blue, 1.0f);
            RangePen = new Pen(Color.Black, 1.0f);
            // Stop request position on the X axis, in graph units.
            nStopRequest = 20;
            bLoadingPage = false;

            InitializeComponent();
        }

        /// <summary>
        /// Runtime constructor. The parent must be a SafeSpeedMonitorStartupWizard: a different
        /// TreeWizardForm makes the cast throw InvalidCastException, and a null parent makes the
        /// PortNumber access throw.
        /// </summary>
        public SafeSpeedMonitor_Safe_Stop_Page(RADrvWizardControls.TreeWizardForm parent)
        {
            DottedLinePen = new Pen(Color.Black, 1.0f);
            TwoThicknessBlackPen = new Pen(Color.Black, 2.0f);
            RedDottedLinePenWithArrow = new Pen(Color.Red, 1.0f);
            RedLinePenWithArrow = new Pen(Color.Red, 1.0f);
            BlueLinePenWithArrow = new Pen(Color.Blue, 1.0f);
            RangePen = new Pen(Color.Black, 1.0f);
            nStopRequest = 20;
            bLoadingPage = false;

            InitializeComponent();

            // Every GetCachedParameter call on this page passes this port, so it must be set
            // before OnLoad.
            portNumber = ((SafeSpeedMonitorStartupWizard)parent).PortNumber;

            // Rebuilds the ParameterID with the wizard's port. It keeps the number and type the
            // control already holds, replacing only the port.
            SafeStopTypeParameterDescUnits.ParameterID =
                new ParameterID(portNumber, SafeStopTypeParameterDescUnits.ParameterID.Number,
                                SafeStopTypeParameterDescUnits.ParameterID.Type);
            // The combo box was created in InitializeComponent with port 0 and parameter 45, and
            // now points at the real port.
            SafeStopTypeParameterComboBox.PortNumber = portNumber;

            // Same port rebinding for the safe stop input pair, whose combo box holds parameter
            // 44.
            SafeStopInputParameterDescUnits.ParameterID =
                new ParameterID(portNumber, SafeStopInputParameterDescUnits.ParameterID.Number,
                                SafeStopInputParameterDescUnits.ParameterID.Type);
            SafeStopInputParameterComboBox.PortNumber = portNumber;

            // Rebinding for standstill position, parameter 49 in the designer settings.
            StandstillPositionParameterDescUnits.ParameterID =
                new ParameterID(portNumber, StandstillPositionParameterDescUnits.ParameterID.Number,
                                StandstillPositionParameterDescUnits.ParameterID.Type);
            StandstillPositionParameterTextBox.PortNumber = portNumber;

            // Rebinding for standstill speed, parameter 48.
            StandstillSpeedParameterDescUnits.ParameterID =
                new ParameterID(portNumber, StandstillSpeedParameterDescUnits.ParameterID.Number,
                                StandstillSpeedParameterDescUnits.ParameterID.Type);
            StandstillSpeedParameterTextBox.PortNumber = portNumber;

            // Rebinding for the stop deceleration tolerance, parameter 51.
            StopDecelToleranceParameterDescUnits.ParameterID =
                new ParameterID(portNumber, StopDecelToleranceParameterDescUnits.ParameterID.Number,
                                StopDecelToleranceParameterDescUnits.ParameterID.Type);
            StopDecelToleranceParameterTextBox.PortNumber = portNumber;

            // Rebinding for the deceleration reference speed, parameter 50.
            DecelReferenceSpeedParameterDescUnits.ParameterID =
                new ParameterID(portNumber, DecelReferenceSpeedParameterDescUnits.ParameterID.Number,
                                DecelReferenceSpeedParameterDescUnits.ParameterID.Type);
            DecelReferenceSpeedParameterTextBox.PortNumber = portNumber;

            // Rebinding for the maximum stop time, parameter 47.
            MaxStopTimeParameterDescUnits.ParameterID =
                new ParameterID(portNumber, MaxStopTimeParameterDescUnits.ParameterID.Number,
                                MaxStopTimeParameterDescUnits.ParameterID.Type);
            MaxStopTimeParameterTextBox.PortNumber = portNumber;

            // Rebinding for the stop monitoring delay, parameter 46. SetupStopMonitoringDelay
            // later enables or disables this text box according to the safety mode.
            StopMonitoringDelayParameterDescUnits.ParameterID =
                new ParameterID(portNumber, StopMonitoringDelayParameterDescUnits.ParameterID.Number,
                                StopMonitoringDelayParameterDescUnits.ParameterID.Type);
            StopMonitoringDelayParameterTextBox.PortNumber = portNumber;
        }

        // Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from a finalizer.
            // The base call runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Backing field of the page title label, whose text comes from the resources.
        /// </summary>
        private Label _titleLabel;

        /// <summary>
        /// Description and units frame around the stop type combo box. No events are handled on it.
        /// </summary>
        internal virtual RADrvWizardControls.ParameterDescUnits SafeStopTypeParameterDescUnits
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _SafeStopTypeParameterDescUnits; }

            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _SafeStopTypeParameterDescUnits = value; }
        }

        private RADrvWizardControls.ParameterDescUnits _SafeStopTypeParameterDescUnits;

        /// <summary>
        /// Backing field of the stop type combo box. Its cached value decides the StopCatagory in
        /// SetupNewGraph.
        /// </summary>
        private RADrvWizardControls.ParameterComboBox _SafeStopTypeParameterComboBox;

        /// <summary>
        /// Property that keeps SelectedIndexChanged pointed at the graph rebuild handler.
        /// </summary>
        internal virtual RADrvWizardControls.ParameterComboBox SafeStopTypeParameterComboBox
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _SafeStopTypeParameterComboBox; }

            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A change in stop type selection calls
                // SafeStopTypeParameterComboBox_SelectedIndexChanged, which rebuilds the whole
                // graph unless the page is loading.
                EventHandler value_SelectedIndexChanged = SafeStopTypeParameterComboBox_SelectedIndexChanged;
                RADrvWizardControls.ParameterComboBox temp = _SafeStopTypeParameterComboBox;
                if (temp != null)
                {
                    temp.SelectedIndexChanged -= value_SelectedIndexChanged;
                }
                _SafeStopTypeParameterComboBox = value;
                temp = _SafeStopTypeParameterComboBox;
                if (temp != null)
                {
                    temp.SelectedIndexChanged += value_SelectedIndexChanged;
                }
            }
        }

        /// <summary>
        /// Auto-properties like this one have no event wiring. Edits to these controls go through
        /// the base page only and do not touch the graph.
        /// </summary>
        internal virtual RADrvWizardControls.ParameterDescUnits SafeStopInputParameterDescUnits { [System.Diagnostics.DebuggerNonUserCode()] get; [System.Diagnostics.DebuggerNonUserCode()] [MethodImpl(MethodImplOptions.Synchronized)] set; }

        /// <summary>
        /// Safe stop input combo box. SetupStopMonitoringDelay removes or restores its entry 0
        /// depending on the safety mode.
        /// </summary>
        internal virtual RADrvWizardControls.ParameterComboBox SafeStopInputParameterComboBox { [System.Diagnostics.DebuggerNonUserCode()] get; [System.Diagnostics.DebuggerNonUserCode()] [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual RADrvWizardControls.ParameterDescUnits StandstillPositionParameterDescUnits { [System.Diagnostics.DebuggerNonUserCode()] get; [System.Diagnostics.DebuggerNonUserCode()] [MethodImpl(MethodImplOptions.Synchronized)] set; }

        /// <summary>
        /// Standstill position text box; it does not redraw the graph.
        /// </summary>
        internal virtual RADrvWizardControls.ParameterTextBox StandstillPositionParameterTextBox { [System.Diagnostics.DebuggerNonUserCode()] get; [System.Diagnostics.DebuggerNonUserCode()] [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual RADrvWizardControls.ParameterDescUnits StandstillSpeedParameterDescUnits { [System.Diagnostics.DebuggerNonUserCode()] get; [System.Diagnostics.DebuggerNonUserCode()] [MethodImpl(MethodImplOptions.Synchronized)] set; }

        /// <summary>
        /// Backing field of the standstill speed text box, which redraws the graph's vertical
        /// scale.
        /// </summary>
        private RADrvWizardControls.ParameterTextBox _StandstillSpeedParameterTextBox;

        internal virtual RADrvWizardControls.ParameterTextBox StandstillSpeedParameterTextBox
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _StandstillSpeedParameterTextBox; }

            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The handler named TextChanged is attached to Validated, so the graph follows the
                // new value only after the text box validates, not on each keystroke.
                EventHandler value_Validated = StandstillSpeedParameterTextBox_TextChanged;
                RADrvWizardControls.ParameterTextBox temp = _StandstillSpeedParameterTextBox;
                if (temp != null)
                {
                    temp.Validated -= value_Validated;
                }
                _StandstillSpeedParameterTextBox = value;
                temp = _StandstillSpeedParameterTextBox;
                if (temp != null)
                {
                    temp.Validated += value_Validated;
                }
            }
        }

        internal virtual RADrvWizardControls.ParameterDescUnits StopDecelToleranceParameterDescUnits { [System.Diagnostics.DebuggerNonUserCode()] get; [System.Diagnostics.DebuggerNonUserCode()] [MethodImpl(MethodImplOptions.Synchronized)] set; }

        /// <summary>
        /// Backing field of the deceleration tolerance text box.
        /// </summary>
        private RADrvWizardControls.ParameterTextBox _StopDecelToleranceParameterTextBox;

        internal virtual RADrvWizardControls.ParameterTextBox StopDecelToleranceParameterTextBox
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _StopDecelToleranceParameterTextBox; }

            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Validated, not TextChanged, triggers the tolerance curve update.
                EventHandler value_Validated = StopDecelToleranceParameterTextBox_TextChanged;
                RADrvWizardControls.ParameterTextBox temp = _StopDecelToleranceParameterTextBox;
                if (temp != null)
                {
                    temp.Validated -= value_Validated;
                }
                _StopDecelToleranceParameterTextBox = value;
                temp = _StopDecelToleranceParameterTextBox;
                if (temp != null)
                {
                    temp.Validated += value_Validated;
                }
            }
        }

        internal virtual RADrvWizardControls.ParameterDescUnits DecelReferenceSpeedParameterDescUnits { [System.Diagnostics.DebuggerNonUserCode()] get; [System.Diagnostics.DebuggerNonUserCode()] [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual RADrvWizardControls.ParameterTextBox DecelReferenceSpeedParameterTextBox { [System.Diagnostics.DebuggerNonUserCode()] get; [System.Diagnostics.DebuggerNonUserCode()] [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual RADrvWizardControls.ParameterDescUnits MaxStopTimeParameterDescUnits { [System.Diagnostics.DebuggerNonUserCode()] get; [System.Diagnostics.DebuggerNonUserCode()] [MethodImpl(MethodImplOptions.Synchronized)] set; }

        /// <summary>
        /// Backing field of the maximum stop time text box.
        /// </summary>
        private RADrvWizardControls.ParameterTextBox _MaxStopTimeParameterTextBox;

        internal virtual RADrvWizardControls.ParameterTextBox MaxStopTimeParameterTextBox
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _MaxStopTimeParameterTextBox; }

            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // On validation the maximum stop time handler recomputes the X range and moves the
                // dependent elements.
                EventHandler value_Validated = MaxStopTimeParameterTextBox_TextChanged;
                RADrvWizardControls.ParameterTextBox temp = _MaxStopTimeParameterTextBox;
                if (temp != null)
                {
                    temp.Validated -= value_Validated;
                }
                _MaxStopTimeParameterTextBox = value;
                temp = _MaxStopTimeParameterTextBox;
                if (temp != null)
                {
                    temp.Validated += value_Validated;
                }
            }
        }

        internal virtual RADrvWizardControls.ParameterDescUnits StopMonitoringDelayParameterDescUnits { [System.Diagnostics.DebuggerNonUserCode()] get; [System.Diagnostics.DebuggerNonUserCode()] [MethodImpl(MethodImplOptions.Synchronized)] set; }

        /// <summary>
        /// Backing field of the stop monitoring delay text box. ApplyChanges and
        /// SetupStopMonitoringDelay change its Enabled state.
        /// </summary>
        private RADrvWizardControls.ParameterTextBox _StopMonitoringDelayParameterTextBox;

        internal virtual RADrvWizardControls.ParameterTextBox StopMonitoringDelayParameterTextBox
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _StopMonitoringDelayParameterTextBox; }

            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Validated is attached to the delay handler, which only acts for Safe Stop 1 and
                // 2.
                EventHandler value_Validated = StopMonitoringDelayParameterTextBox_TextChanged;
                RADrvWizardControls.ParameterTextBox temp = _StopMonitoringDelayParameterTextBox;
                if (temp != null)
                {
                    temp.Validated -= value_Validated;
                }
                _StopMonitoringDelayParameterTextBox = value;
                temp = _StopMonitoringDelayParameterTextBox;
                if (temp != null)
                {
                    temp.Validated += value_Validated;
                }
            }
        }

        /// <summary>
        /// Title label property with no event wiring.
        /// </summary>
        internal virtual Label titleLabel
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get { return _titleLabel; }

            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _titleLabel = value; }
        }


        /// <summary>
        /// Designer layout. Each control is assigned through its property so the setters attach
        /// handlers. All parameter controls start on port 0 with parameter numbers 44 to 51, and
        /// layout stays suspended until every child has been added.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SafeSpeedMonitor_Safe_Stop_Page));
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
            this.SafeStopTypeParameterDescUnits.SuspendLayout();
            this.SafeStopInputParameterDescUnits.SuspendLayout();
            this.StandstillPositionParameterDescUnits.SuspendLayout();
            this.StandstillSpeedParameterDescUnits.SuspendLayout();
            this.StopDecelToleranceParameterDescUnits.SuspendLayout();
            this.DecelReferenceSpeedParameterDescUnits.SuspendLayout();
            this.MaxStopTimeParameterDescUnits.SuspendLayout();
            this.StopMonitoringDelayParameterDescUnits.SuspendLayout();
            this.PulseGroupBox.SuspendLayout();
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
            this.SafeStopTypeParameterComboBox.ParameterID = new ParameterID(0, 45, ParameterType.RealParameter);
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
            this.SafeStopInputParameterComboBox.ParameterID = new ParameterID(0, 44, ParameterType.RealParameter);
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
            this.StandstillPositionParameterTextBox.ParameterID = new ParameterID(0, 49, ParameterType.RealParameter);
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
            this.StandstillSpeedParameterTextBox.ParameterID = new ParameterID(0, 48, ParameterType.RealParameter);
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
            this.StopDecelToleranceParameterTextBox.ParameterID = new ParameterID(0, 51, ParameterType.RealParameter);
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
            this.DecelReferenceSpeedParameterTextBox.ParameterID = new ParameterID(0, 50, ParameterType.RealParameter);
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
            this.MaxStopTimeParameterTextBox.ParameterID = new ParameterID(0, 47, ParameterType.RealParameter);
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
            this.StopMonitoringDelayParameterTextBox.ParameterID = new ParameterID(0, 46, ParameterType.RealParameter);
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
            this.safestopCustomGraph.XAxisRangeToZero = 0;
            this.safestopCustomGraph.XAxisRangeZeroTo = 0;
            this.safestopCustomGraph.YAxisColor = System.Drawing.Color.Black;
            this.safestopCustomGraph.YAxisRangeToZero = 0;
            this.safestopCustomGraph.YAxisRangeZeroTo = 0;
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
            // SafeSpeedMonitor_Safe_Stop_Page
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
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
            this.Name = "SafeSpeedMonitor_Safe_Stop_Page";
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
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The members match the internal values of the stop type parameter, because SetupNewGraph
        /// casts that integer straight to this enum. A value outside 0 to 3 hides the graph.
        /// </summary>
        public enum StopCatagory
        {
            /// <summary>
            /// Drawn with a stop request, a maximum stop time range and a curve that falls below
            /// standstill speed, with no monitoring delay.
            /// </summary>
            SAFE_TORQUE_OFF = 0,
            /// <summary>
            /// Safe Stop 1 and 2 share one layout, with a monitoring delay range before the maximum
            /// stop time and a tolerance curve.
            /// </summary>
            SAFE_STOP_1 = 1,
            /// <summary>
            /// Drawn exactly as SAFE_STOP_1.
            /// </summary>
            SAFE_STOP_2 = 2,
            /// <summary>
            /// Drawn on a fixed Y range of 20, without the standstill speed line.
            /// </summary>
            SAFE_TORQUE_OFF_NO_CHECKING = 3,
        }

        /// <summary>
        /// Styles the pens, adds tooltips and hooks the safety mode parameter, then builds the
        /// initial graph through SetupStopMonitoringDelay. It all runs with bLoadingPage set.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            bLoadingPage = true;

            // In the designer only the base load runs, and every Wizard parameter access below is
            // skipped.
            if (DesignMode)
            {
                base.OnLoad(e);
                return;
            }

            // Base load runs before the styling and parameter setup below.
            base.OnLoad(e);

            // Dash pattern of 3 units drawn and 3 units skipped, scaled by the pen width.
            DottedLinePen.DashPattern = new float[] { 3.0f, 3.0f };

            RedDottedLinePenWithArrow.DashPattern = new float[] { 3.0f, 3.0f };
            // A Custom cap must be set as StartCap for CustomStartCap to be drawn. The arrow is 2
            // by 2 for a 1-pixel pen (Width * 2), and filled.
            RedDottedLinePenWithArrow.StartCap = LineCap.Custom;
            RedDottedLinePenWithArrow.CustomStartCap = new AdjustableArrowCap(RedDottedLinePenWithArrow.Width * 2,
                                                                              RedDottedLinePenWithArrow.Width * 2, true);

            // Arrowheads at both ends, so a range label points at both of its bounding lines.
            RangePen.EndCap = LineCap.Custom;
            RangePen.CustomEndCap = new AdjustableArrowCap(RangePen.Width * 2, RangePen.Width * 2, true);
            RangePen.StartCap = LineCap.Custom;
            RangePen.CustomStartCap = new AdjustableArrowCap(RangePen.Width * 2, RangePen.Width * 2, true);

            // Arrowhead at the start of the line, for the red arrow labels.
            RedLinePenWithArrow.StartCap = LineCap.Custom;
            RedLinePenWithArrow.CustomStartCap = new AdjustableArrowCap(RedLinePenWithArrow.Width * 2,
                                                                        RedLinePenWithArrow.Width * 2, true);

            // Same single arrowhead for the blue door unlock label.
            BlueLinePenWithArrow.StartCap = LineCap.Custom;
            BlueLinePenWithArrow.CustomStartCap = new AdjustableArrowCap(BlueLinePenWithArrow.Width * 2,
                                                                         BlueLinePenWithArrow.Width * 2, true);

            // Tooltip text has the form "[72 - name]", with the name taken from the cached
            // parameter info. The group box and both radio buttons get the same text.
            Wizard.WizardToolTip.SetToolTip(PulseGroupBox,
                                            "[" + Param_PulseSS + " - " + Wizard.GetCachedParameter(
                                                portNumber, Param_PulseSS).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(PulseTestOn,
                                            "[" + Param_PulseSS + " - " + Wizard.GetCachedParameter(
                                                portNumber, Param_PulseSS).pi.strName + "]");
            Wizard.WizardToolTip.SetToolTip(PulseTestOff,
                                            "[" + Param_PulseSS + " - " + Wizard.GetCachedParameter(
                                                portNumber, Param_PulseSS).pi.strName + "]");
            // Whenever cached safety mode parameter 21 changes, ChangeEventSafetyMode reapplies
            // the delay box rules and rebuilds the graph.
            Wizard.GetCachedParameter(portNumber, 21).ParameterValueChangeEvent +=
                ChangeEventSafetyMode;

            // The initial state uses the current cached safety mode, because the change event only
            // fires on later changes.
            int SafetyModeValue = Wizard.GetCachedParameter(portNumber, 21).InternalValue;
            SetupStopMonitoringDelay(SafetyModeValue);

            // Setting a radio button's Checked raises its CheckedChanged handler. That handler
            // writes only when the cached value differs, so a valid 0 or 1 is left as it is.
            SetupPulseTest();

            // Axis numbers are hidden after the first graph is built; the graph shows a shape
            // rather than scaled values.
            safestopCustomGraph.ShowAxisNumbers = false;

            // Cleared last, so later stop type selections rebuild the graph immediately.
            bLoadingPage = false;
        }

        /// <summary>
        /// Writes the page through the base page, writes pulse test parameter 72 separately, then
        /// reapplies the safety mode rules to the delay box and the graph.
        /// </summary>
        public override RADrvWizardControls.WriteResult ApplyChanges()
        {
            // An unloaded page has nothing to write and returns an empty result.
            if (!WizardPageLoaded)
            {
                return new RADrvWizardControls.WriteResult();
            }

            // The delay box is re-enabled before base.ApplyChanges runs. SetupStopMonitoringDelay
            // at the end disables it again for safety modes 0 and 3.
            if (!StopMonitoringDelayParameterTextBox.Enabled)
            {
                StopMonitoringDelayParameterTextBox.Enabled = true;
            }

            RADrvWizardControls.WriteResult Result = base.ApplyChanges();

            // Major errors stop the write before parameter 72 and leave Dirty unchanged.
            if (Result.HasMajorErrors)
            {
                return Result;
            }

            // The radio buttons only change cached parameter 72, so this is where its value is
            // written. The value goes through a string and back to an int, and an unchanged cached
            // value is written as it is.
            string sPulse = Convert.ToString(Wizard.GetCachedParameter(portNumber, 72).InternalValue);
            Result += Wizard.WriteInternalValueToParameter(Convert.ToInt32(sPulse), 72);
            if (Result.HasMajorErrors)
            {
                return Result;
            }

            // Dirty is cleared only when there are no errors at all. Minor errors leave the page
            // marked as changed.
            if (!Result.HasAnyErrors)
            {
                Dirty = false;
            }

            // Reread after the write so the enabled state of the delay box matches the current
            // safety mode.
            int SafetyModeValue = Wizard.GetCachedParameter(portNumber, 21).InternalValue;
            SetupStopMonitoringDelay(SafetyModeValue);

            return Result;
        }

        /// <summary>
        /// Returns the base page's pending changes, followed by any pending change for parameter 72
        /// given as its cached engineering string.
        /// </summary>
        public override ArrayList GetPendingChanges()
        {
            var Changes = new ArrayList();
            Changes.AddRange(base.GetPendingChanges());
            Changes.AddRange(Wizard.GetPendingChangesForParameter(72,
                                                                  Wizard.GetCachedParameter(portNumber, 72).piEng.
                                                                      strEngValue));
            return Changes;
        }

        /// <summary>
        /// Parameter 21 change handler. It passes the new internal value on, so the delay box and
        /// the graph follow safety mode changes made elsewhere in the wizard.
        /// </summary>
        private void ChangeEventSafetyMode(object sender, RADrvWizardControls.ParameterValueEventArgs e)
        {
            SetupStopMonitoringDelay(e.InternalValue);
        }

        /// <summary>
        /// Modes 0 and 3 force the stop monitoring delay to zero and lock its box. Any positive
        /// mode also removes entry 0 from the safe stop input list. The method always ends by
        /// rebuilding the graph.
        /// </summary>
        private void SetupStopMonitoringDelay(int SafetyModeValue)
        {
            // For modes 0 and 3 the text is set to zero only if the cached value is not already 0.
            // The box is disabled in both cases.
            if (SafetyModeValue == 0 || SafetyModeValue == 3)
            {
                if (Wizard.GetCachedParameter(portNumber, StopMonitoringDelayParameterTextBox.ParameterNumber).
                        InternalValue != 0)
                {
                    // Builds "0.0" using the current culture's decimal separator, for example
                    // "0,0" where a comma is used, so the text box can parse it.
                    StopMonitoringDelayParameterTextBox.Text = "0" +
                                                               System.Globalization.NumberFormatInfo.CurrentInfo.
                                                                   NumberDecimalSeparator + "0";
                }

                StopMonitoringDelayParameterTextBox.Enabled = false;
            }
            else
            {
                StopMonitoringDelayParameterTextBox.Enabled = true;
            }

            // Negative modes fall to the else branch and reload the full list, just as mode 0
            // does.
            if (SafetyModeValue > 0)
            {
                // Moves the selection off entry 0 before removing it, so the combo box is not left
                // with a removed selection. Selection 0 becomes 1.
                if (SafeStopInputParameterComboBox.SelectedEnum == 0)
                {
                    SafeStopInputParameterComboBox.SelectedEnum = 1;
                }

                SafeStopInputParameterComboBox.RemoveEnum(0);
            }
            else
            {
                // Reloading the list brings back entry 0, which an earlier positive mode removed.
                SafeStopInputParameterComboBox.LoadParameterComboBox();
            }

            // Rebuilt on every call, including during OnLoad, because the stop category or delay
            // may have changed.
            SetupNewGraph();
        }

        /// <summary>
        /// During OnLoad the rebuild is skipped here, since SetupStopMonitoringDelay already
        /// rebuilds at the end of loading.
        /// </summary>
        private void SafeStopTypeParameterComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!bLoadingPage)
            {
                SetupNewGraph();
            }
        }

        /// <summary>
        /// Clears the graph and adds every element again for the current category. The string names
        /// are the keys the Validated handlers later pass to the Change methods, so a name changed
        /// here must be changed there too.
        /// </summary>
        private void SetupNewGraph()
        {
            safestopCustomGraph.ClearGraph();

            // The category comes from the cached value of the stop type combo box's parameter, not
            // from its visible selection.
            oStopCatagory =
                (StopCatagory)
                Wizard.GetCachedParameter(portNumber, SafeStopTypeParameterComboBox.ParameterNumber).InternalValue;

            //Safe Torque Off
            if (oStopCatagory == StopCatagory.SAFE_TORQUE_OFF)
            {
                // Safe Torque Off layout. For example, standstill speed 10 and maximum stop time
                // 40 give a Y range of 35 and an X range of 150.
                safestopCustomGraph.ShowGraph = true;

                nStandStillSpeedValue =
                    Convert.ToDouble(
                        Wizard.GetCachedParameter(portNumber, StandstillSpeedParameterTextBox.ParameterNumber).piEng.
                            strEngValue);

                // The Y range is 3.5 times standstill speed: 10 gives 35, and 0 gives a range of
                // 0.
                safestopCustomGraph.YAxisRangeZeroTo = 3.5 * nStandStillSpeedValue;

                safestopCustomGraph.AddHorizontalLine("StandstillSpeed", nStandStillSpeedValue,
                                                      global::SafeSpeedMonitorStartupWizard.My.Resources.
                                                          SafeSpeedMonitor_Safe_Stop_Page2.StandstillSpeed, DottedLinePen);
                // Stop request line at X = 20, drawn with the arrow-capped red dashed pen.
                safestopCustomGraph.AddVerticalLine("StopRequest", nStopRequest,
                                                    global::SafeSpeedMonitorStartupWizard.My.Resources.
                                                        SafeSpeedMonitor_Safe_Stop_Page2.StopRequest,
                                                    RedDottedLinePenWithArrow);

                nMaxStopTime =
                    Convert.ToDouble(
                        Wizard.GetCachedParameter(portNumber, MaxStopTimeParameterTextBox.ParameterNumber).piEng.
                            strEngValue);

                // With maximum stop time 40 this line sits at X = 60, and the range label below
                // spans from 20 to 60.
                safestopCustomGraph.AddVerticalLine("MaxStopTimeLine", nStopRequest + nMaxStopTime, "", DottedLinePen);
                // The X range is 2.5 times the time to the end of the stop: (20 + 40) × 2.5 = 150.
                safestopCustomGraph.XAxisRangeZeroTo = (nStopRequest + nMaxStopTime) * 2.5;
                safestopCustomGraph.AddRangeXLabel(global::SafeSpeedMonitorStartupWizard.My.Resources.
                                                       SafeSpeedMonitor_Safe_Stop_Page2.MaximumStopTime, "StopRequest",
                                                   "MaxStopTimeLine", false, RangePen);

                // Random line from Y 24.5 down to Y 17.5 for a Y range of 35, running from X 0 to
                // the stop request at X 20.
                nRandomLineStartY = safestopCustomGraph.YAxisRangeZeroTo * 0.7;
                nRandomLineEndY = safestopCustomGraph.YAxisRangeZeroTo * 0.5;
                nRandomtivity = 0.8;
                safestopCustomGraph.AddRandomLine("RandomLine", 0, nRandomLineStartY, nStopRequest, nRandomLineEndY,
                                                  nRandomtivity, Pens.Black);

                // Curve points traced for standstill 10, stop time 40 and X range 150: (20, 17.5),
                // (35.33, 10), (57.17, 3.33), (99.33, 3.33), (108.67, 0).
                var ptTopLeftYLine = new PointF((float) nStopRequest, (float) nRandomLineEndY);
                // The middle point is where the curve crosses standstill speed, and it also
                // anchors the door unlock label.
                var ptMidYLine = new PointF((float) (nStopRequest + nMaxStopTime/3 + 2),
                                            (float) nStandStillSpeedValue);
                // X is 20 + 40 × 1.5 / 2 + (150 − 20) / 60 + 5 = 57.17, and Y is one third of
                // standstill speed.
                var ptTopCurve = new PointF((float) (nStopRequest + nMaxStopTime*1.5/2 +
                                                     (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest)/60 + 5),
                                            (float) (nStandStillSpeedValue/3));
                var ptBottomCurve = new PointF((float) (nStopRequest + nMaxStopTime*1.5 +
                                                        (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest)/30 + 15),
                                               (float) (nStandStillSpeedValue/3));
                // The last point reaches Y 0, at X 20 + 60 + 130 / 15 + 20 = 108.67.
                var ptBottomLine = new PointF((float) (nStopRequest + nMaxStopTime*1.5 +
                                                       (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest)/15 + 20),
                                              0);
                PointF[] ptStopRequestSlopedCurvePoints
                    = {ptTopLeftYLine, ptMidYLine, ptTopCurve, ptBottomCurve, ptBottomLine};
                // The tension of 0.3 smooths the curve through the five points. The handlers later
                // replace these points through ChangePointsCurve.
                safestopCustomGraph.AddPointsCurve("SlopedCurve", ptStopRequestSlopedCurvePoints, 0.3f, Pens.Black);

                // Shades from the stop request to the right edge of the axis, over the full height
                // from the Y range down to 0.
                safestopCustomGraph.AddShadedRegion("GreenShadedRegion", (float) nStopRequest,
                                                    (float) safestopCustomGraph.YAxisRangeZeroTo,
                                                    (float) safestopCustomGraph.XAxisRangeZeroTo, 0.0f,
                                                    Brushes.LightGreen);
                // Placed at 80% of the X range and 90% of the Y range, for example (120, 31.5).
                safestopCustomGraph.AddArrowLabel("SafeTorqueOffAreaLabel",
                                                  (float) (safestopCustomGraph.XAxisRangeZeroTo*0.8),
                                                  (float) (safestopCustomGraph.YAxisRangeZeroTo*0.9),
                                                  global::SafeSpeedMonitorStartupWizard.My.Resources.
                                                      SafeSpeedMonitor_Safe_Stop_Page2.SafeTorqueOffActive, true,
                                                  RedLinePenWithArrow, Brushes.Black);
                // Placed at 95% of X and 70% of Y, for example (142.5, 24.5).
                safestopCustomGraph.AddArrowLabel("StandstillSpeedPositionLabel",
                                                  (float) (safestopCustomGraph.XAxisRangeZeroTo*0.95),
                                                  (float) (safestopCustomGraph.YAxisRangeZeroTo*0.7),
                                                  global::SafeSpeedMonitorStartupWizard.My.Resources.
                                                      SafeSpeedMonitor_Safe_Stop_Page2.
                                                      StandstillSpeedandStandstillPositionMonitoring, true,
                                                  RedLinePenWithArrow, Brushes.Black);
                // The door unlock arrow points at the spot where the curve crosses standstill
                // speed.
                safestopCustomGraph.AddArrowLabel("DoorControlUnlock", ptMidYLine.X, ptMidYLine.Y,
                                                  global::SafeSpeedMonitorStartupWizard.My.Resources.
                                                      SafeSpeedMonitor_Safe_Stop_Page2.DoorControlOutputUnlock, true,
                                                  BlueLinePenWithArrow, Brushes.Black);
            } //'Safe Stop 1 or Safe Stop 2
            else if (oStopCatagory == StopCatagory.SAFE_STOP_1 || oStopCatagory == StopCatagory.SAFE_STOP_2)
            {
                // Safe Stop 1/2 layout. Example: standstill 10, delay 10 and maximum stop time 40
                // give a Y range of 35 and an X range of 84.
                safestopCustomGraph.ShowGraph = true;

                nStandStillSpeedValue =
                    Convert.ToDouble(
                        Wizard.GetCachedParameter(portNumber, StandstillSpeedParameterTextBox.ParameterNumber).piEng.
                            strEngValue);

                safestopCustomGraph.YAxisRangeZeroTo = 3.5 * nStandStillSpeedValue;

                safestopCustomGraph.AddHorizontalLine("StandstillSpeed", nStandStillSpeedValue,
                                                      global::SafeSpeedMonitorStartupWizard.My.Resources.
                                                          SafeSpeedMonitor_Safe_Stop_Page2.StandstillSpeed, DottedLinePen);

                // This changes the cap on the shared pen instance, so every later graph built from
                // this pen uses ArrowAnchor rather than the custom cap set in OnLoad.
                RedDottedLinePenWithArrow.StartCap = LineCap.ArrowAnchor;
                safestopCustomGraph.AddVerticalLine("StopRequest", nStopRequest,
                                                    global::SafeSpeedMonitorStartupWizard.My.Resources.
                                                        SafeSpeedMonitor_Safe_Stop_Page2.StopRequest,
                                                    RedDottedLinePenWithArrow);

                // The delay is read here because only this category places a line after the stop
                // request.
                nSafeStopMonitorDelay =
                    Convert.ToDouble(
                        Wizard.GetCachedParameter(portNumber, StopMonitoringDelayParameterTextBox.ParameterNumber).
                            piEng.strEngValue);

                // With delay 10 this line is at X = 30.
                safestopCustomGraph.AddVerticalLine("SafeStopMonitorTimeLine", nStopRequest + nSafeStopMonitorDelay, "",
                                                    DottedLinePen);

                nMaxStopTime =
                    Convert.ToDouble(
                        Wizard.GetCachedParameter(portNumber, MaxStopTimeParameterTextBox.ParameterNumber).piEng.
                            strEngValue);

                // Ends the maximum stop time after the delay: 20 + 10 + 40 = 70. It uses a solid
                // black pen.
                safestopCustomGraph.AddVerticalLine("MaxStopTimeLine", nStopRequest + nSafeStopMonitorDelay + nMaxStopTime,
                                                    "", Pens.Black);
                // Example: (20 + 10 + 40) × 1.2 = 84, which leaves a margin of 14 after the end of
                // the stop.
                safestopCustomGraph.XAxisRangeZeroTo = (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime)*1.2;
                // Two adjacent ranges, stop request to delay line and delay line to maximum stop
                // time line, labelled by the range pen.
                safestopCustomGraph.AddRangeXLabel(global::SafeSpeedMonitorStartupWizard.My.Resources.
                                                       SafeSpeedMonitor_Safe_Stop_Page2.SafeStopMonitorDelay,
                                                   "StopRequest", "SafeStopMonitorTimeLine", false, RangePen);
                safestopCustomGraph.AddRangeXLabel(global::SafeSpeedMonitorStartupWizard.My.Resources.
                                                       SafeSpeedMonitor_Safe_Stop_Page2.MaximumStopTime,
                                                   "SafeStopMonitorTimeLine", "MaxStopTimeLine", false, RangePen);

                // Random line from Y 24.5 to Y 21 for a Y range of 35. It ends at the delay line
                // (X 30) rather than at the stop request.
                nRandomLineStartY = safestopCustomGraph.YAxisRangeZeroTo * 0.7;
                nRandomLineEndY = safestopCustomGraph.YAxisRangeZeroTo * 0.6;
                nRandomtivity = 0.8;
                safestopCustomGraph.AddRandomLine("RandomLine", 0, nRandomLineStartY,
                                                  nStopRequest + nSafeStopMonitorDelay,
                                                  nRandomLineEndY, nRandomtivity, Pens.Black);

                // A straight segment from (30, 21) to (70, 10), drawn with tension 0.
                var ptSsafeStopMonitorTimeSlopedCurvePoint
                    = new PointF((float) (nStopRequest + nSafeStopMonitorDelay), (float) nRandomLineEndY);
                var ptMaxStopTimeSlopedCurvePoint = new PointF((float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime),
                                                    (float) nStandStillSpeedValue);
                PointF[] ptStopRequestSlopedCurvePoints
                    = {ptSsafeStopMonitorTimeSlopedCurvePoint, ptMaxStopTimeSlopedCurvePoint};
                safestopCustomGraph.AddPointsCurve("SlopedCurve", ptStopRequestSlopedCurvePoints, 0.0f, Pens.Black);

                nDecelTolerance =
                    Convert.ToDouble(
                        Wizard.GetCachedParameter(portNumber, StopDecelToleranceParameterTextBox.ParameterNumber).piEng.
                            strEngValue);
                // Percent becomes a factor, so 10 becomes 1.1.
                nDecelTolerance = 1 + nDecelTolerance/100;

                // The tolerance start scales the drop above standstill: (21 − 10) × 1.1 + 10 =
                // 22.1. With 0% it matches the sloped curve's start at Y 21.
                var ptSafeStopMonitorTimeToleranceCurvePoint = new PointF((float) (nStopRequest + nSafeStopMonitorDelay),
                                                               (float)
                                                               ((nRandomLineEndY - nStandStillSpeedValue)*nDecelTolerance +
                                                                nStandStillSpeedValue));
                // Both curves end at the same point, standstill speed at the end of the maximum
                // stop time.
                var ptMaxStopTimeToleranceCurvePoint
                    = new PointF((float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime),
                                 (float) nStandStillSpeedValue);
                PointF[] ptDecelToleranceCurvePoints
                    = {ptSafeStopMonitorTimeToleranceCurvePoint, ptMaxStopTimeToleranceCurvePoint};
                safestopCustomGraph.AddPointsCurve("DecelerationTolerance", ptDecelToleranceCurvePoints, 0.0f,
                                                   DottedLinePen);

                // Shading starts at the end of the maximum stop time (X 70) instead of at the stop
                // request.
                safestopCustomGraph.AddShadedRegion("GreenShadedRegion",
                                                    (float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime),
                                                    (float) safestopCustomGraph.YAxisRangeZeroTo,
                                                    (float) safestopCustomGraph.XAxisRangeZeroTo, 0.0f,
                                                    Brushes.LightGreen);
                // Placed at 95% of X and 90% of Y, for example (79.8, 31.5).
                safestopCustomGraph.AddArrowLabel("SafeTorqueOffAreaLabel",
                                                  (float) (safestopCustomGraph.XAxisRangeZeroTo*0.95),
                                                  (float) (safestopCustomGraph.YAxisRangeZeroTo*0.9),
                                                  global::SafeSpeedMonitorStartupWizard.My.Resources.
                                                      SafeSpeedMonitor_Safe_Stop_Page2.
                                                      SafeTorqueOffActivewithStandstillSpeedandStandstillPositionMonitoring
                                                  , true, RedLinePenWithArrow, Brushes.Black);
                // The single | evaluates both tests. The two calls differ only in the boolean
                // argument, which is false when there is no stop time or the tolerance is 0% or
                // below.
                if (nMaxStopTime == 0 | nDecelTolerance <= 1)
                {
                    // Label X is the middle of the maximum stop time, 30 + 20 = 50. Y is ((21 −
                    // 10) × 2.1 / 2 + 20) / 2 = 15.775 in the example.
                    safestopCustomGraph.AddArrowLabel("DecelerationToleranceLabel",
                                                      (float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime/2),
                                                      (float)
                                                      (((nRandomLineEndY - nStandStillSpeedValue)*(1 + nDecelTolerance)/2 +
                                                        2*nStandStillSpeedValue)/2), global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Safe_Stop_Page2.DecelerationTolerance,
                                                      false, RedLinePenWithArrow,
                                                      Brushes.Black);
                }
                else
                {
                    safestopCustomGraph.AddArrowLabel("DecelerationToleranceLabel",
                                                      (float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime/2),
                                                      (float)
                                                      (((nRandomLineEndY - nStandStillSpeedValue) * (1 + nDecelTolerance) / 2 +
                                                        2 * nStandStillSpeedValue) / 2), global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Safe_Stop_Page2.DecelerationTolerance,
                                                      true, RedLinePenWithArrow, Brushes.Black);
                }
                // The door unlock arrow points at the end of the maximum stop time on the
                // standstill speed line.
                safestopCustomGraph.AddArrowLabel("DoorControlUnlock", (float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime),
                                                  (float) nStandStillSpeedValue,
                                                  global::SafeSpeedMonitorStartupWizard.My.Resources.
                                                      SafeSpeedMonitor_Safe_Stop_Page2.DoorControlOutputUnlock, true,
                                                  BlueLinePenWithArrow, Brushes.Black);
            } //'Safe torque off (no checking)
            else if (oStopCatagory == StopCatagory.SAFE_TORQUE_OFF_NO_CHECKING)
            {
                // No standstill speed here. The Y range is a fixed 20, so the random line runs
                // from 14 to 10.
                safestopCustomGraph.ShowGraph = true;
                safestopCustomGraph.YAxisRangeZeroTo = 20;

                safestopCustomGraph.AddVerticalLine("StopRequest", nStopRequest,
                                                    global::SafeSpeedMonitorStartupWizard.My.Resources.
                                                        SafeSpeedMonitor_Safe_Stop_Page2.StopRequest,
                                                    RedDottedLinePenWithArrow);

                nMaxStopTime =
                    Convert.ToDouble(
                        Wizard.GetCachedParameter(portNumber, MaxStopTimeParameterTextBox.ParameterNumber).piEng.
                            strEngValue);
                // Example: maximum stop time 40 puts this line at 60 and makes the X range (20 +
                // 40) × 2.5 = 150.
                safestopCustomGraph.AddVerticalLine("MaxStopTimeLine", nStopRequest + nMaxStopTime, "", DottedLinePen);
                safestopCustomGraph.XAxisRangeZeroTo = (nStopRequest + nMaxStopTime)*2.5;
                safestopCustomGraph.AddRangeXLabel(global::SafeSpeedMonitorStartupWizard.My.Resources.
                                                       SafeSpeedMonitor_Safe_Stop_Page2.MaximumStopTime, "StopRequest",
                                                   "MaxStopTimeLine", false, RangePen);

                nRandomLineStartY = safestopCustomGraph.YAxisRangeZeroTo*0.7;
                nRandomLineEndY = safestopCustomGraph.YAxisRangeZeroTo*0.5;
                nRandomtivity = 0.8;
                safestopCustomGraph.AddRandomLine("RandomLine", 0, nRandomLineStartY, nStopRequest, nRandomLineEndY,
                                                  nRandomtivity, Pens.Black);

                // Same X formulas as Safe Torque Off but with no standstill crossing point. The
                // middle points sit at the fixed height Y 2.
                var ptTopLeftYLine = new PointF((float) nStopRequest, (float) nRandomLineEndY);
                var ptTopCurve = new PointF(
                    (float)
                    (nStopRequest + nMaxStopTime*1.5/2 + (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest)/60 + 5),
                    2.0f);
                var ptBottomCurve = new PointF(
                    (float)
                    (nStopRequest + nMaxStopTime*1.5 + (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest)/30 + 15), 2.0f);
                var ptBottomLine =
                    new PointF(
                        (float)
                        (nStopRequest + nMaxStopTime*1.5 +
                         (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest)/15 + 20), 0);
                PointF[] ptStopRequestSlopedCurvePoints = {ptTopLeftYLine, ptTopCurve, ptBottomCurve, ptBottomLine};
                // Four points with tension 0.3; ChangePointsCurve later replaces them by name.
                safestopCustomGraph.AddPointsCurve("SlopedCurve", ptStopRequestSlopedCurvePoints, 0.3f, Pens.Black);

                safestopCustomGraph.AddShadedRegion("GreenShadedRegion", (float) nStopRequest,
                                                    (float) safestopCustomGraph.YAxisRangeZeroTo,
                                                    (float) safestopCustomGraph.XAxisRangeZeroTo, 0.0f,
                                                    Brushes.LightGreen);
                // This category names its label "SafeTorqueOffArea", not "SafeTorqueOffAreaLabel",
                // and MaxStopTimeParameterTextBox_TextChanged moves it under that name.
                safestopCustomGraph.AddArrowLabel("SafeTorqueOffArea",
                                                  (float) (safestopCustomGraph.XAxisRangeZeroTo*0.9),
                                                  (float) (safestopCustomGraph.YAxisRangeZeroTo*0.9),
                                                  global::SafeSpeedMonitorStartupWizard.My.Resources.
                                                      SafeSpeedMonitor_Safe_Stop_Page2.SafeTorqueOffActive, true,
                                                  RedLinePenWithArrow, Brushes.Black);
                // The door unlock arrow sits on the X axis at the end of the maximum stop time.
                safestopCustomGraph.AddArrowLabel("DoorControlUnlock", (float) (nStopRequest + nMaxStopTime), 0.0f,
                                                  global::SafeSpeedMonitorStartupWizard.My.Resources.
                                                      SafeSpeedMonitor_Safe_Stop_Page2.DoorControlOutputUnlock, true,
                                                  BlueLinePenWithArrow, Brushes.Black);
            }
            else
            {
                // Any value outside the enum hides the graph. The graph was already cleared, so
                // none of the named elements exist then.
                safestopCustomGraph.ShowGraph = false;
            }
        }

        /// <summary>
        /// Moves the existing elements to a new standstill speed without rebuilding them. It uses
        /// the stop time and delay cached by the last rebuild or handler, and does nothing for the
        /// no-checking category.
        /// </summary>
        private void StandstillSpeedParameterTextBox_TextChanged(object sender, EventArgs e)
        {
            bool bRedrawNeeded = false;

            if (oStopCatagory == StopCatagory.SAFE_TORQUE_OFF)
            {
                nStandStillSpeedValue =
                    Convert.ToDouble(
                        Wizard.GetCachedParameter(portNumber, StandstillSpeedParameterTextBox.ParameterNumber).piEng.
                            strEngValue);

                // Exact double comparison. The axis is rescaled only when 3.5 × standstill differs
                // from the current range, and only then is an explicit Refresh issued.
                if (safestopCustomGraph.YAxisRangeZeroTo != 3.5 * nStandStillSpeedValue)
                {
                    bRedrawNeeded = true;
                    safestopCustomGraph.YAxisRangeZeroTo = 3.5 * nStandStillSpeedValue;
                }

                safestopCustomGraph.ChangeHorizontalLineLocation("StandstillSpeed", nStandStillSpeedValue);

                // The random line's Y values follow the new range (0.7 and 0.5 of it), while its X
                // extent and shape are kept.
                nRandomLineStartY = safestopCustomGraph.YAxisRangeZeroTo * 0.7;
                nRandomLineEndY = safestopCustomGraph.YAxisRangeZeroTo * 0.5;
                safestopCustomGraph.ChangeRandomLineLocationY("RandomLine", nRandomLineStartY, nRandomLineEndY);

                // Recomputed with the formulas SetupNewGraph uses, so the curve matches a full
                // rebuild for the same values.
                var ptTopLeftYLine = new PointF((float) nStopRequest, (float) nRandomLineEndY);
                var ptMidYLine = new PointF((float) (nStopRequest + nMaxStopTime/3 + 2),
                                            (float) nStandStillSpeedValue);
                var ptTopCurve = new PointF((float) (nStopRequest + nMaxStopTime*1.5/2 +
                                                     (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest)/60 + 5),
                                            (float) (nStandStillSpeedValue/3));
                var ptBottomCurve = new PointF((float) (nStopRequest + nMaxStopTime*1.5 +
                                                        (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest)/30 + 15),
                                               (float) (nStandStillSpeedValue/3));
                var ptBottomLine = new PointF((float) (nStopRequest + nMaxStopTime*1.5 +
                                                       (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest)/15 + 20),
                                              0);
                PointF[] ptStopRequestSlopedCurvePoints
                    = {ptTopLeftYLine, ptMidYLine, ptTopCurve, ptBottomCurve, ptBottomLine};
                safestopCustomGraph.ChangePointsCurve("SlopedCurve", ptStopRequestSlopedCurvePoints);

                safestopCustomGraph.ChangeShadedRegionLocation("GreenShadedRegion", (float) nStopRequest,
                                                               (float) safestopCustomGraph.YAxisRangeZeroTo,
                                                               (float) safestopCustomGraph.XAxisRangeZeroTo, 0.0f);
                safestopCustomGraph.ChangeArrowLabelLocation("SafeTorqueOffAreaLabel",
                                                             (float) (safestopCustomGraph.XAxisRangeZeroTo*0.8),
                                                             (float) (safestopCustomGraph.YAxisRangeZeroTo*0.9));
                safestopCustomGraph.ChangeArrowLabelLocation("StandstillSpeedPositionLabel",
                                                             (float) (safestopCustomGraph.XAxisRangeZeroTo*0.95),
                                                             (float) (safestopCustomGraph.YAxisRangeZeroTo*0.7));
                // The door unlock label follows the curve's standstill crossing point.
                safestopCustomGraph.ChangeArrowLabelLocation("DoorControlUnlock", ptMidYLine.X, ptMidYLine.Y);
            }
            else if (oStopCatagory == StopCatagory.SAFE_STOP_1 || oStopCatagory == StopCatagory.SAFE_STOP_2)
            {
                // Safe Stop 1/2 uses the 0.6 end ratio and also recomputes the tolerance curve,
                // which depends on standstill speed.
                nStandStillSpeedValue =
                    Convert.ToDouble(
                        Wizard.GetCachedParameter(portNumber, StandstillSpeedParameterTextBox.ParameterNumber).piEng.
                            strEngValue);

                if (safestopCustomGraph.YAxisRangeZeroTo != 3.5 * nStandStillSpeedValue)
                {
                    bRedrawNeeded = true;
                    safestopCustomGraph.YAxisRangeZeroTo = 3.5 * nStandStillSpeedValue;
                }

                safestopCustomGraph.ChangeHorizontalLineLocation("StandstillSpeed", nStandStillSpeedValue);

                nRandomLineStartY = safestopCustomGraph.YAxisRangeZeroTo * 0.7;
                nRandomLineEndY = safestopCustomGraph.YAxisRangeZeroTo * 0.6;
                safestopCustomGraph.ChangeRandomLineLocationY("RandomLine", nRandomLineStartY, nRandomLineEndY);

                var ptSsafeStopMonitorTimeSlopedCurvePoint
                    = new PointF((float) (nStopRequest + nSafeStopMonitorDelay), (float) nRandomLineEndY);
                var ptMaxStopTimeSlopedCurvePoint = new PointF((float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime),
                                                    (float) nStandStillSpeedValue);
                PointF[] ptStopRequestSlopedCurvePoints
                    = {ptSsafeStopMonitorTimeSlopedCurvePoint, ptMaxStopTimeSlopedCurvePoint};
                safestopCustomGraph.ChangePointsCurve("SlopedCurve", ptStopRequestSlopedCurvePoints);

                nDecelTolerance =
                    Convert.ToDouble(
                        Wizard.GetCachedParameter(portNumber, StopDecelToleranceParameterTextBox.ParameterNumber).piEng.
                            strEngValue);
                // Tolerance percent turned into a factor again, for example 5 becomes 1.05.
                nDecelTolerance = 1 + nDecelTolerance/100;

                var ptSafeStopMonitorTimeToleranceCurvePoint = new PointF((float) (nStopRequest + nSafeStopMonitorDelay),
                                                               (float)
                                                               ((nRandomLineEndY - nStandStillSpeedValue)*nDecelTolerance +
                                                                nStandStillSpeedValue));
                var ptMaxStopTimeToleranceCurvePoint
                    = new PointF((float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime),
                                 (float) nStandStillSpeedValue);
                PointF[] ptDecelToleranceCurvePoints
                    = {ptSafeStopMonitorTimeToleranceCurvePoint, ptMaxStopTimeToleranceCurvePoint};
                // Only the points change, so the curve keeps the dotted pen it was created with.
                safestopCustomGraph.ChangePointsCurve("DecelerationTolerance", ptDecelToleranceCurvePoints);

                safestopCustomGraph.ChangeShadedRegionLocation("GreenShadedRegion",
                                                               (float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime),
                                                               (float) safestopCustomGraph.YAxisRangeZeroTo,
                                                               (float) safestopCustomGraph.XAxisRangeZeroTo, 0.0f);
                safestopCustomGraph.ChangeArrowLabelLocation("SafeTorqueOffAreaLabel",
                                                             (float) (safestopCustomGraph.XAxisRangeZeroTo*0.95),
                                                             (float) (safestopCustomGraph.YAxisRangeZeroTo*0.9));
                // Moves the label without changing whether it is shown.
                safestopCustomGraph.ChangeArrowLabelLocation("DecelerationToleranceLabel",
                                                             (float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime/2),
                                                             (float)
                                                             (((nRandomLineEndY - nStandStillSpeedValue)*
                                                               (1 + nDecelTolerance)/2 + 2*nStandStillSpeedValue)/2));
                safestopCustomGraph.ChangeArrowLabelLocation("DoorControlUnlock", (float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime),
                                                             (float) nStandStillSpeedValue);
            }

            // When only elements moved and the axis range stayed the same, no explicit Refresh is
            // issued here.
            if (bRedrawNeeded)
            {
                safestopCustomGraph.Refresh();
            }
        }

        /// <summary>
        /// Follows a new maximum stop time by moving the stop time line, rescaling X if needed and
        /// recomputing the dependent points and labels. It uses the standstill speed and random
        /// line end cached earlier.
        /// </summary>
        private void MaxStopTimeParameterTextBox_TextChanged(object sender, EventArgs e)
        {
            bool bRedrawNeeded = false;

            if (oStopCatagory == StopCatagory.SAFE_TORQUE_OFF)
            {
                nMaxStopTime =
                    Convert.ToDouble(
                        Wizard.GetCachedParameter(portNumber, MaxStopTimeParameterTextBox.ParameterNumber).piEng.
                            strEngValue);

                // Example: stop time 40 → 60 changes the range from 150 to (20 + 60) × 2.5 = 200.
                // The random line is regenerated for the new X scale.
                if (safestopCustomGraph.XAxisRangeZeroTo != (nStopRequest + nMaxStopTime) * 2.5)
                {
                    bRedrawNeeded = true;
                    safestopCustomGraph.XAxisRangeZeroTo = (nStopRequest + nMaxStopTime)*2.5;
                    safestopCustomGraph.RegenerateRandomLine("RandomLine");
                }

                // The end line moves to X = stop request + stop time, for example 80.
                safestopCustomGraph.ChangeVerticalLineLocation("MaxStopTimeLine", nStopRequest + nMaxStopTime);

                // Same five-point shape as SetupNewGraph, recomputed with the new stop time and X
                // range.
                var ptTopLeftYLine = new PointF((float) nStopRequest, (float) nRandomLineEndY);
                var ptMidYLine = new PointF((float) (nStopRequest + nMaxStopTime/3 + 2),
                                            (float) nStandStillSpeedValue);
                var ptTopCurve = new PointF((float) (nStopRequest + nMaxStopTime*1.5/2 +
                                                     (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest)/60 + 5),
                                            (float) (nStandStillSpeedValue/3));
                var ptBottomCurve = new PointF((float) (nStopRequest + nMaxStopTime*1.5 +
                                                        (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest)/30 + 15),
                                               (float) (nStandStillSpeedValue/3));
                var ptBottomLine = new PointF((float) (nStopRequest + nMaxStopTime*1.5 +
                                                       (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest)/15 + 20),
                                              0);
                PointF[] ptStopRequestSlopedCurvePoints
                    = {ptTopLeftYLine, ptMidYLine, ptTopCurve, ptBottomCurve, ptBottomLine};
                safestopCustomGraph.ChangePointsCurve("SlopedCurve", ptStopRequestSlopedCurvePoints);

                safestopCustomGraph.ChangeShadedRegionLocation("GreenShadedRegion", (float) nStopRequest,
                                                               (float) safestopCustomGraph.YAxisRangeZeroTo,
                                                               (float) safestopCustomGraph.XAxisRangeZeroTo, 0.0f);
                safestopCustomGraph.ChangeArrowLabelLocation("SafeTorqueOffAreaLabel",
                                                             (float) (safestopCustomGraph.XAxisRangeZeroTo*0.8),
                                                             (float) (safestopCustomGraph.YAxisRangeZeroTo*0.9));
                safestopCustomGraph.ChangeArrowLabelLocation("StandstillSpeedPositionLabel",
                                                             (float) (safestopCustomGraph.XAxisRangeZeroTo*0.95),
                                                             (float) (safestopCustomGraph.YAxisRangeZeroTo*0.7));
                // The door unlock label follows the new standstill crossing point.
                safestopCustomGraph.ChangeArrowLabelLocation("DoorControlUnlock", ptMidYLine.X, ptMidYLine.Y);
            }
            else if (oStopCatagory == StopCatagory.SAFE_STOP_1 || oStopCatagory == StopCatagory.SAFE_STOP_2)
            {
                // The delay is reread because the X range and line positions depend on the sum of
                // delay and stop time.
                nSafeStopMonitorDelay =
                    Convert.ToDouble(
                        Wizard.GetCachedParameter(portNumber, StopMonitoringDelayParameterTextBox.ParameterNumber).
                            piEng.strEngValue);
                nMaxStopTime =
                    Convert.ToDouble(
                        Wizard.GetCachedParameter(portNumber, MaxStopTimeParameterTextBox.ParameterNumber).piEng.
                            strEngValue);

                // Example: delay 10 and stop time 40 give (20 + 10 + 40) × 1.2 = 84, and any other
                // sum triggers a rescale.
                if (safestopCustomGraph.XAxisRangeZeroTo != (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime) * 1.2)
                {
                    bRedrawNeeded = true;
                    safestopCustomGraph.XAxisRangeZeroTo = (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime)*1.2;
                    safestopCustomGraph.RegenerateRandomLine("RandomLine");
                }

                // The delay line stays where it was; only the end of the maximum stop time moves.
                safestopCustomGraph.ChangeVerticalLineLocation("MaxStopTimeLine",
                                                               nStopRequest + nSafeStopMonitorDelay + nMaxStopTime);

                var ptSsafeStopMonitorTimeSlopedCurvePoint
                    = new PointF((float) (nStopRequest + nSafeStopMonitorDelay), (float) nRandomLineEndY);
                var ptMaxStopTimeSlopedCurvePoint = new PointF((float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime),
                                                    (float) nStandStillSpeedValue);
                PointF[] ptStopRequestSlopedCurvePoints
                    = {ptSsafeStopMonitorTimeSlopedCurvePoint, ptMaxStopTimeSlopedCurvePoint};
                safestopCustomGraph.ChangePointsCurve("SlopedCurve", ptStopRequestSlopedCurvePoints);

                nDecelTolerance =
                    Convert.ToDouble(
                        Wizard.GetCachedParameter(portNumber, StopDecelToleranceParameterTextBox.ParameterNumber).piEng.
                            strEngValue);
                nDecelTolerance = 1 + nDecelTolerance/100;

                var ptSafeStopMonitorTimeToleranceCurvePoint = new PointF((float) (nStopRequest + nSafeStopMonitorDelay),
                                                               (float)
                                                               ((nRandomLineEndY - nStandStillSpeedValue)*nDecelTolerance +
                                                                nStandStillSpeedValue));
                var ptMaxStopTimeToleranceCurvePoint
                    = new PointF((float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime),
                                 (float) nStandStillSpeedValue);
                PointF[] ptDecelToleranceCurvePoints
                    = {ptSafeStopMonitorTimeToleranceCurvePoint, ptMaxStopTimeToleranceCurvePoint};
                safestopCustomGraph.ChangePointsCurve("DecelerationTolerance", ptDecelToleranceCurvePoints);

                safestopCustomGraph.ChangeShadedRegionLocation("GreenShadedRegion",
                                                               (float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime),
                                                               (float) safestopCustomGraph.YAxisRangeZeroTo,
                                                               (float) safestopCustomGraph.XAxisRangeZeroTo, 0.0f);
                safestopCustomGraph.ChangeArrowLabelLocation("SafeTorqueOffAreaLabel",
                                                             (float) (safestopCustomGraph.XAxisRangeZeroTo*0.95),
                                                             (float) (safestopCustomGraph.YAxisRangeZeroTo*0.9));
                safestopCustomGraph.ChangeArrowLabelLocation("DecelerationToleranceLabel",
                                                             (float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime/2),
                                                             (float)
                                                             (((nRandomLineEndY - nStandStillSpeedValue)*
                                                               (1 + nDecelTolerance)/2 + 2*nStandStillSpeedValue)/2));
                // The same test as when the label was first added: no stop time or a tolerance of
                // 0% or below hides it.
                if (nMaxStopTime == 0 | nDecelTolerance <= 1)
                {
                    safestopCustomGraph.ChangeArrowLabelShowLabel("DecelerationToleranceLabel", false);
                }
                else
                {
                    safestopCustomGraph.ChangeArrowLabelShowLabel("DecelerationToleranceLabel", true);
                }
                safestopCustomGraph.ChangeArrowLabelLocation("DoorControlUnlock", (float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime),
                                                             (float) nStandStillSpeedValue);
            }
            else if (oStopCatagory == StopCatagory.SAFE_TORQUE_OFF_NO_CHECKING)
            {
                // In the no-checking category only the line, X range, curve, shading and the two
                // labels move. There is no standstill line.
                nMaxStopTime =
                    Convert.ToDouble(
                        Wizard.GetCachedParameter(portNumber, MaxStopTimeParameterTextBox.ParameterNumber).piEng.
                            strEngValue);
                safestopCustomGraph.ChangeVerticalLineLocation("MaxStopTimeLine", nStopRequest + nMaxStopTime);

                // Example: stop time 40 gives (20 + 40) × 2.5 = 150. A changed range regenerates
                // the random line.
                if (safestopCustomGraph.XAxisRangeZeroTo != (nStopRequest + nMaxStopTime) * 2.5)
                {
                    bRedrawNeeded = true;
                    safestopCustomGraph.XAxisRangeZeroTo = (nStopRequest + nMaxStopTime)*2.5;
                    safestopCustomGraph.RegenerateRandomLine("RandomLine");
                }

                var ptTopLeftYLine = new PointF((float) nStopRequest, (float) nRandomLineEndY);
                // The middle points keep the fixed height 2 used when the graph was built.
                var ptTopCurve = new PointF(
                    (float)
                    (nStopRequest + nMaxStopTime*1.5/2 + (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest)/60 + 5),
                    2.0f);
                var ptBottomCurve = new PointF(
                    (float)
                    (nStopRequest + nMaxStopTime*1.5 + (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest)/30 + 15), 2.0f);
                var ptBottomLine =
                    new PointF(
                        (float)
                        (nStopRequest + nMaxStopTime*1.5 + (safestopCustomGraph.XAxisRangeZeroTo - nStopRequest)/15 + 20),
                        0);
                PointF[] ptStopRequestSlopedCurvePoints = {ptTopLeftYLine, ptTopCurve, ptBottomCurve, ptBottomLine};
                safestopCustomGraph.ChangePointsCurve("SlopedCurve", ptStopRequestSlopedCurvePoints);

                safestopCustomGraph.ChangeShadedRegionLocation("GreenShadedRegion", (float) nStopRequest,
                                                               (float) safestopCustomGraph.YAxisRangeZeroTo,
                                                               (float) safestopCustomGraph.XAxisRangeZeroTo, 0.0f);
                // Uses the label name this category was built with, "SafeTorqueOffArea".
                safestopCustomGraph.ChangeArrowLabelLocation("SafeTorqueOffArea",
                                                             (float) (safestopCustomGraph.XAxisRangeZeroTo*0.9),
                                                             (float) (safestopCustomGraph.YAxisRangeZeroTo*0.9));
                // The door unlock label moves along the X axis to the new end of the stop.
                safestopCustomGraph.ChangeArrowLabelLocation("DoorControlUnlock", (float) (nStopRequest + nMaxStopTime),
                                                             (float) (0.0f));
            }

            if (bRedrawNeeded)
            {
                safestopCustomGraph.Refresh();
            }
        }

        /// <summary>
        /// Follows a new stop monitoring delay, which only appears in the Safe Stop 1/2 layout. It
        /// shifts the delay line, the end line and the random line's end, then recomputes both
        /// curves and the labels.
        /// </summary>
        private void StopMonitoringDelayParameterTextBox_TextChanged(object sender, EventArgs e)
        {
            bool bRedrawNeeded = false;

            if (oStopCatagory == StopCatagory.SAFE_STOP_1 || oStopCatagory == StopCatagory.SAFE_STOP_2)
            {
                nSafeStopMonitorDelay =
                    Convert.ToDouble(
                        Wizard.GetCachedParameter(portNumber, StopMonitoringDelayParameterTextBox.ParameterNumber).
                            piEng.strEngValue);
                nMaxStopTime =
                    Convert.ToDouble(
                        Wizard.GetCachedParameter(portNumber, MaxStopTimeParameterTextBox.ParameterNumber).piEng.
                            strEngValue);

                // Example: delay 10 → 20 with stop time 40 changes the range from 84 to (20 + 20 +
                // 40) × 1.2 = 96.
                if (safestopCustomGraph.XAxisRangeZeroTo != (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime) * 1.2)
                {
                    bRedrawNeeded = true;
                    safestopCustomGraph.XAxisRangeZeroTo = (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime)*1.2;
                }

                safestopCustomGraph.ChangeVerticalLineLocation("SafeStopMonitorTimeLine",
                                                               nStopRequest + nSafeStopMonitorDelay);
                safestopCustomGraph.ChangeVerticalLineLocation("MaxStopTimeLine",
                                                               nStopRequest + nSafeStopMonitorDelay + nMaxStopTime);
                // The random line now spans X 0 to stop request + delay, so it still meets the
                // start of the sloped curve.
                safestopCustomGraph.ChangeRandomLineLocationX("RandomLine", 0, nStopRequest + nSafeStopMonitorDelay);

                var ptSsafeStopMonitorTimeSlopedCurvePoint
                    = new PointF((float) (nStopRequest + nSafeStopMonitorDelay), (float) nRandomLineEndY);
                var ptMaxStopTimeSlopedCurvePoint = new PointF((float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime),
                                                    (float) nStandStillSpeedValue);
                PointF[] ptStopRequestSlopedCurvePoints
                    = {ptSsafeStopMonitorTimeSlopedCurvePoint, ptMaxStopTimeSlopedCurvePoint};
                safestopCustomGraph.ChangePointsCurve("SlopedCurve", ptStopRequestSlopedCurvePoints);

                nDecelTolerance =
                    Convert.ToDouble(
                        Wizard.GetCachedParameter(portNumber, StopDecelToleranceParameterTextBox.ParameterNumber).piEng.
                            strEngValue);
                // The tolerance is reread so the tolerance curve starts at the new delay position
                // with the current factor.
                nDecelTolerance = 1 + nDecelTolerance/100;

                var ptSafeStopMonitorTimeToleranceCurvePoint = new PointF((float) (nStopRequest + nSafeStopMonitorDelay),
                                                               (float)
                                                               ((nRandomLineEndY - nStandStillSpeedValue)*nDecelTolerance +
                                                                nStandStillSpeedValue));
                var ptMaxStopTimeToleranceCurvePoint
                    = new PointF((float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime),
                                 (float) nStandStillSpeedValue);
                PointF[] ptDecelToleranceCurvePoints
                    = {ptSafeStopMonitorTimeToleranceCurvePoint, ptMaxStopTimeToleranceCurvePoint};
                safestopCustomGraph.ChangePointsCurve("DecelerationTolerance", ptDecelToleranceCurvePoints);

                safestopCustomGraph.ChangeShadedRegionLocation("GreenShadedRegion",
                                                               (float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime),
                                                               (float) safestopCustomGraph.YAxisRangeZeroTo,
                                                               (float) safestopCustomGraph.XAxisRangeZeroTo, 0.0f);
                safestopCustomGraph.ChangeArrowLabelLocation("SafeTorqueOffAreaLabel",
                                                             (float) (safestopCustomGraph.XAxisRangeZeroTo*0.95),
                                                             (float) (safestopCustomGraph.YAxisRangeZeroTo*0.9));
                // The label X is the middle of the maximum stop time after the new delay, for
                // example 40 + 20 = 60.
                safestopCustomGraph.ChangeArrowLabelLocation("DecelerationToleranceLabel",
                                                             (float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime/2),
                                                             (float)
                                                             (((nRandomLineEndY - nStandStillSpeedValue)*
                                                               (1 + nDecelTolerance)/2 + 2*nStandStillSpeedValue)/2));
                safestopCustomGraph.ChangeArrowLabelLocation("DoorControlUnlock", (float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime),
                                                             (float) (nStandStillSpeedValue));
            }

            if (bRedrawNeeded)
            {
                safestopCustomGraph.Refresh();
            }
        }

        /// <summary>
        /// Recomputes only the tolerance curve and its label for a new tolerance percent. The axes
        /// do not depend on the tolerance, so no rescale or explicit Refresh is needed.
        /// </summary>
        private void StopDecelToleranceParameterTextBox_TextChanged(object sender, EventArgs e)
        {
            if (oStopCatagory == StopCatagory.SAFE_STOP_1 || oStopCatagory == StopCatagory.SAFE_STOP_2)
            {
                nSafeStopMonitorDelay =
                    Convert.ToDouble(
                        Wizard.GetCachedParameter(portNumber, StopMonitoringDelayParameterTextBox.ParameterNumber).
                            piEng.strEngValue);
                nMaxStopTime =
                    Convert.ToDouble(
                        Wizard.GetCachedParameter(portNumber, MaxStopTimeParameterTextBox.ParameterNumber).piEng.
                            strEngValue);

                nDecelTolerance =
                    Convert.ToDouble(
                        Wizard.GetCachedParameter(portNumber, StopDecelToleranceParameterTextBox.ParameterNumber).piEng.
                            strEngValue);
                // Percent to factor: 20 becomes 1.2, which lifts the start of the tolerance curve
                // by 20% of the drop above standstill.
                nDecelTolerance = 1 + nDecelTolerance/100;

                var ptSafeStopMonitorTimeToleranceCurvePoint = new PointF((float) (nStopRequest + nSafeStopMonitorDelay),
                                                               (float)
                                                               ((nRandomLineEndY - nStandStillSpeedValue)*nDecelTolerance +
                                                                nStandStillSpeedValue));
                var ptMaxStopTimeToleranceCurvePoint
                    = new PointF((float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime),
                                 (float) nStandStillSpeedValue);
                PointF[] ptDecelToleranceCurvePoints
                    = {ptSafeStopMonitorTimeToleranceCurvePoint, ptMaxStopTimeToleranceCurvePoint};
                safestopCustomGraph.ChangePointsCurve("DecelerationTolerance", ptDecelToleranceCurvePoints);

                safestopCustomGraph.ChangeArrowLabelLocation("DecelerationToleranceLabel",
                                                             (float) (nStopRequest + nSafeStopMonitorDelay + nMaxStopTime/2),
                                                             (float)
                                                             (((nRandomLineEndY - nStandStillSpeedValue)*
                                                               (1 + nDecelTolerance)/2 + 2*nStandStillSpeedValue)/2));
                // No stop time or a tolerance of 0% or below hides the label and returns.
                // Otherwise the label is shown.
                if (nMaxStopTime == 0 | nDecelTolerance <= 1)
                {
                    safestopCustomGraph.ChangeArrowLabelShowLabel("DecelerationToleranceLabel", false);
                    return;
                }
                safestopCustomGraph.ChangeArrowLabelShowLabel("DecelerationToleranceLabel", true);
            }
        }

        /// <summary>
        /// Checking Pulse Test On stores 0 in cached parameter 72 and marks the page dirty. The
        /// drive itself is only written in ApplyChanges.
        /// </summary>
        private void PulseTestOn_CheckedChanged(object sender, EventArgs e)
        {
            if (Wizard != null)
            {
                if (PulseTestOn.Checked)
                {
                    // Writing only on a real change keeps SetupPulseTest from marking the page
                    // dirty when it checks the button for a value that is already 0.
                    if (Wizard.GetCachedParameter(portNumber, 72).InternalValue != 0)
                    {
                        Wizard.GetCachedParameter(portNumber, 72).SetInternalValue(0);
                        Dirty = true;
                    }
                }
            }
        }

        /// <summary>
        /// Checking Pulse Test Off stores 1 in cached parameter 72. Unchecking either button does
        /// nothing, since the other button's handler runs for the new choice.
        /// </summary>
        private void PulseTestOff_CheckedChanged(object sender, EventArgs e)
        {
            if (Wizard != null)
            {
                if (PulseTestOff.Checked)
                {
                    // Same change test as the On handler, so reloading a value of 1 leaves Dirty
                    // alone.
                    if (Wizard.GetCachedParameter(portNumber, 72).InternalValue != 1)
                    {
                        Wizard.GetCachedParameter(portNumber, 72).SetInternalValue(1);
                        Dirty = true;
                    }
                }
            }
        }

        /// <summary>
        /// Maps cached parameter 72 onto the radio buttons: 0 checks On, 1 checks Off. Any other
        /// value is reset to 0 in the cache and the page is marked dirty.
        /// </summary>
        private void SetupPulseTest()
        {
            switch (Wizard.GetCachedParameter(portNumber, 72).InternalValue)
            {
                case 0:
                    PulseTestOn.Checked = true;
                    break;
                case 1:
                    PulseTestOff.Checked = true;
                    break;
                // For example, a cached 5 becomes 0, Dirty is set, and On is checked. ApplyChanges
                // then writes the 0.
                default:
                    if (Wizard.GetCachedParameter(portNumber, 72).InternalValue != 0)
                    {
                        Dirty = true;
                        Wizard.GetCachedParameter(portNumber, 72).SetInternalValue(0);
                    }
                    // Checking On here raises its handler, which finds the cached value already 0
                    // and makes no second change.
                    PulseTestOn.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Attached by the safestopCustomGraph setter. The body is empty, so clicks on the graph
        /// have no effect.
        /// </summary>
        private void safestopCustomGraph_Click(object sender, EventArgs e)
        {
        }
    }
}
