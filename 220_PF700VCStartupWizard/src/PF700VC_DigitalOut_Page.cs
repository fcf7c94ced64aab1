/*
 * Builds a wizard page with three panels of parameter controls, one per output. Each panel has a
 * selection combo, a level box, on and off time boxes, terminal-number labels and a live
 * indicator, and binds to drive parameters 380–391. OnLoad uses the device family code to decide
 * whether the third panel is bound and shown. On newer revisions it also reads parameter 600 to
 * lock output 1; when locked, ApplyChanges and GetPendingChanges force value 4 into parameter 380.
 * The combo handlers enable a level box only for a range of selections and pick a units label.
 * OnPageShow starts a worker thread that polls parameter 0xd9 twice a second and marshals
 * indicator colours to the UI thread; OnPageUnshow stops it.
 */
namespace PF700VCStartupWizard
{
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
    using System.Threading;
    using System.Windows.Forms;

    public class PF700VC_DigitalOut_Page : WizardPage
    {
        /// <summary>
        /// Container released by Dispose when it has been set.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Receives the error mark when parameter 600 locks output 1, and has it cleared otherwise.
        /// </summary>
        [AccessedThroughProperty("titleLabel")]
        private Label _titleLabel;
        [AccessedThroughProperty("digout2levelTextBox")]
        private ParameterTextBox _digout2levelTextBox;
        [AccessedThroughProperty("digout1levelTextBox")]
        private ParameterTextBox _digout1levelTextBox;
        [AccessedThroughProperty("digout2ComboBox")]
        private ParameterComboBox _digout2ComboBox;
        [AccessedThroughProperty("digout1ComboBox")]
        private ParameterComboBox _digout1ComboBox;
        [AccessedThroughProperty("digout1levelLabel")]
        private Label _digout1levelLabel;
        [AccessedThroughProperty("digout2levelLabel")]
        private Label _digout2levelLabel;
        [AccessedThroughProperty("GroupBox2")]
        private GroupBox _GroupBox2;
        [AccessedThroughProperty("GroupBox3")]
        private GroupBox _GroupBox3;
        [AccessedThroughProperty("line1")]
        private PictureBox _line1;
        [AccessedThroughProperty("line2")]
        private PictureBox _line2;
        [AccessedThroughProperty("line3")]
        private PictureBox _line3;
        [AccessedThroughProperty("line6")]
        private PictureBox _line6;
        [AccessedThroughProperty("line5")]
        private PictureBox _line5;
        [AccessedThroughProperty("line4")]
        private PictureBox _line4;
        [AccessedThroughProperty("Units1Label")]
        private Label _Units1Label;
        [AccessedThroughProperty("Units2Label")]
        private Label _Units2Label;
        [AccessedThroughProperty("dig1ontimeTextBox")]
        private ParameterTextBox _dig1ontimeTextBox;
        [AccessedThroughProperty("dig1offtimeTextBox")]
        private ParameterTextBox _dig1offtimeTextBox;
        [AccessedThroughProperty("dig2ontimeTextBox")]
        private ParameterTextBox _dig2ontimeTextBox;
        [AccessedThroughProperty("dig2offtimeTextBox")]
        private ParameterTextBox _dig2offtimeTextBox;
        [AccessedThroughProperty("ontimeLabel")]
        private Label _ontimeLabel;
        [AccessedThroughProperty("ontime2Label")]
        private Label _ontime2Label;
        [AccessedThroughProperty("offtimeLabel")]
        private Label _offtimeLabel;
        [AccessedThroughProperty("offtime2Label")]
        private Label _offtime2Label;
        [AccessedThroughProperty("ontimeLabel2")]
        private Label _ontimeLabel2;
        [AccessedThroughProperty("offtimeLabel2")]
        private Label _offtimeLabel2;
        [AccessedThroughProperty("ontime2Label2")]
        private Label _ontime2Label2;
        [AccessedThroughProperty("offtime2Label2")]
        private Label _offtime2Label2;
        [AccessedThroughProperty("digout1Label")]
        private Label _digout1Label;
        [AccessedThroughProperty("digout2Label")]
        private Label _digout2Label;
        [AccessedThroughProperty("dig1no")]
        private Label _dig1no;
        [AccessedThroughProperty("dig1com")]
        private Label _dig1com;
        [AccessedThroughProperty("dig1nc")]
        private Label _dig1nc;
        [AccessedThroughProperty("dig2nc")]
        private Label _dig2nc;
        [AccessedThroughProperty("dig2com")]
        private Label _dig2com;
        [AccessedThroughProperty("dig2no")]
        private Label _dig2no;
        /// <summary>
        /// Besides grouping output 1's controls, this panel's Enabled state is the flag that
        /// ApplyChanges and GetPendingChanges read to decide whether parameter 380 is forced to 4.
        /// </summary>
        [AccessedThroughProperty("dig1Panel")]
        private System.Windows.Forms.Panel _dig1Panel;
        [AccessedThroughProperty("dig2Panel")]
        private System.Windows.Forms.Panel _dig2Panel;
        [AccessedThroughProperty("PictureBox1")]
        private PictureBox _PictureBox1;
        [AccessedThroughProperty("Label5")]
        private Label _Label5;
        [AccessedThroughProperty("PictureBox2")]
        private PictureBox _PictureBox2;
        [AccessedThroughProperty("Label6")]
        private Label _Label6;
        [AccessedThroughProperty("PictureBox4")]
        private PictureBox _PictureBox4;
        [AccessedThroughProperty("Label7")]
        private Label _Label7;
        [AccessedThroughProperty("PictureBox5")]
        private PictureBox _PictureBox5;
        [AccessedThroughProperty("GroupBox1")]
        private GroupBox _GroupBox1;
        [AccessedThroughProperty("Units3Label")]
        private Label _Units3Label;
        [AccessedThroughProperty("digout3levelLabel")]
        private Label _digout3levelLabel;
        [AccessedThroughProperty("digout3ComboBox")]
        private ParameterComboBox _digout3ComboBox;
        [AccessedThroughProperty("digout3levelTextBox")]
        private ParameterTextBox _digout3levelTextBox;
        [AccessedThroughProperty("offtime3Label2")]
        private Label _offtime3Label2;
        [AccessedThroughProperty("ontime3Label2")]
        private Label _ontime3Label2;
        [AccessedThroughProperty("offtime3Label")]
        private Label _offtime3Label;
        [AccessedThroughProperty("ontime3Label")]
        private Label _ontime3Label;
        [AccessedThroughProperty("dig3offtimeTextBox")]
        private ParameterTextBox _dig3offtimeTextBox;
        [AccessedThroughProperty("digout3Label")]
        private Label _digout3Label;
        [AccessedThroughProperty("dig3ontimeTextBox")]
        private ParameterTextBox _dig3ontimeTextBox;
        [AccessedThroughProperty("PictureBox7")]
        private PictureBox _PictureBox7;
        [AccessedThroughProperty("PictureBox6")]
        private PictureBox _PictureBox6;
        [AccessedThroughProperty("dig3Panel")]
        private System.Windows.Forms.Panel _dig3Panel;
        /// <summary>
        /// Background colour mirrors one character of parameter 0xd9: Silver for '0', LimeGreen
        /// otherwise; it starts Silver.
        /// </summary>
        [AccessedThroughProperty("DigOut1Indicator")]
        private PictureBox _DigOut1Indicator;
        [AccessedThroughProperty("DigOut2Indicator")]
        private PictureBox _DigOut2Indicator;
        [AccessedThroughProperty("DigOut3Indicator")]
        private PictureBox _DigOut3Indicator;
        /// <summary>
        /// Worker running IndicatorUpdater; it is null whenever no poll is active, so OnPageShow
        /// knows to start a new one.
        /// </summary>
        protected Thread IndicatorThread;
        /// <summary>
        /// Loop flag shared between the UI thread and the worker; clearing it ends the poll after
        /// the current pass and its half-second sleep.
        /// </summary>
        protected bool IndicatorUpdate;

        /// <summary>
        /// The fields are reset before InitializeComponent, whose assignments go through the
        /// property setters and so also attach the combo handlers.
        /// </summary>
        public PF700VC_DigitalOut_Page()
        {
            this.IndicatorThread = null;
            this.IndicatorUpdate = false;
            this.InitializeComponent();
        }

        /// <summary>
        /// Releases the component container only on an explicit dispose, then lets the base class
        /// release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each setter here is Synchronized, so it locks on the page instance while the getters
        /// read without locking.
        /// </summary>
        protected virtual Label titleLabel
        {
            get
            {
                return this._titleLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._titleLabel = value;
            }
        }

        protected virtual ParameterTextBox digout2levelTextBox
        {
            get
            {
                return this._digout2levelTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._digout2levelTextBox = value;
            }
        }

        protected virtual ParameterTextBox digout1levelTextBox
        {
            get
            {
                return this._digout1levelTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._digout1levelTextBox = value;
            }
        }

        /// <summary>
        /// Reassigning this combo detaches the handler from the previous control before attaching
        /// it to the new one. Delegate equality on target and method lets the freshly built handler
        /// remove the one added earlier, so the handler is never attached twice.
        /// </summary>
        protected virtual ParameterComboBox digout2ComboBox
        {
            get
            {
                return this._digout2ComboBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.digout2ComboBox_SelectedIndexChanged);
                if (this._digout2ComboBox != null)
                {
                    this._digout2ComboBox.SelectedIndexChanged -= handler;
                }
                this._digout2ComboBox = value;
                if (this._digout2ComboBox != null)
                {
                    this._digout2ComboBox.SelectedIndexChanged += handler;
                }
            }
        }

        /// <summary>
        /// Same detach-then-attach wiring as the output 2 combo, for output 1's selection changes.
        /// </summary>
        protected virtual ParameterComboBox digout1ComboBox
        {
            get
            {
                return this._digout1ComboBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.digout1ComboBox_SelectedIndexChanged);
                if (this._digout1ComboBox != null)
                {
                    this._digout1ComboBox.SelectedIndexChanged -= handler;
                }
                this._digout1ComboBox = value;
                if (this._digout1ComboBox != null)
                {
                    this._digout1ComboBox.SelectedIndexChanged += handler;
                }
            }
        }

        protected virtual Label digout1levelLabel
        {
            get
            {
                return this._digout1levelLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._digout1levelLabel = value;
            }
        }

        protected virtual Label digout2levelLabel
        {
            get
            {
                return this._digout2levelLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._digout2levelLabel = value;
            }
        }

        protected virtual GroupBox GroupBox2
        {
            get
            {
                return this._GroupBox2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._GroupBox2 = value;
            }
        }

        protected virtual GroupBox GroupBox3
        {
            get
            {
                return this._GroupBox3;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._GroupBox3 = value;
            }
        }

        protected virtual PictureBox line1
        {
            get
            {
                return this._line1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._line1 = value;
            }
        }

        protected virtual PictureBox line2
        {
            get
            {
                return this._line2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._line2 = value;
            }
        }

        protected virtual PictureBox line3
        {
            get
            {
                return this._line3;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._line3 = value;
            }
        }

        protected virtual PictureBox line6
        {
            get
            {
                return this._line6;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._line6 = value;
            }
        }

        protected virtual PictureBox line5
        {
            get
            {
                return this._line5;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._line5 = value;
            }
        }

        protected virtual PictureBox line4
        {
            get
            {
                return this._line4;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._line4 = value;
            }
        }

        protected virtual Label Units1Label
        {
            get
            {
                return this._Units1Label;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Units1Label = value;
            }
        }

        protected virtual Label Units2Label
        {
            get
            {
                return this._Units2Label;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Units2Label = value;
            }
        }

        protected virtual ParameterTextBox dig1ontimeTextBox
        {
            get
            {
                return this._dig1ontimeTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._dig1ontimeTextBox = value;
            }
        }

        protected virtual ParameterTextBox dig1offtimeTextBox
        {
            get
            {
                return this._dig1offtimeTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._dig1offtimeTextBox = value;
            }
        }

        protected virtual ParameterTextBox dig2ontimeTextBox
        {
            get
            {
                return this._dig2ontimeTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._dig2ontimeTextBox = value;
            }
        }

        protected virtual ParameterTextBox dig2offtimeTextBox
        {
            get
            {
                return this._dig2offtimeTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._dig2offtimeTextBox = value;
            }
        }

        protected virtual Label ontimeLabel
        {
            get
            {
                return this._ontimeLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._ontimeLabel = value;
            }
        }

        protected virtual Label ontime2Label
        {
            get
            {
                return this._ontime2Label;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._ontime2Label = value;
            }
        }

        protected virtual Label offtimeLabel
        {
            get
            {
                return this._offtimeLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._offtimeLabel = value;
            }
        }

        /// <summary>
        /// Moves the Click subscription along with the label whenever the label reference is
        /// replaced.
        /// </summary>
        protected virtual Label offtime2Label
        {
            get
            {
                return this._offtime2Label;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.offtime2Label_Click);
                if (this._offtime2Label != null)
                {
                    this._offtime2Label.Click -= handler;
                }
                this._offtime2Label = value;
                if (this._offtime2Label != null)
                {
                    this._offtime2Label.Click += handler;
                }
            }
        }

        protected virtual Label ontimeLabel2
        {
            get
            {
                return this._ontimeLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._ontimeLabel2 = value;
            }
        }

        protected virtual Label offtimeLabel2
        {
            get
            {
                return this._offtimeLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._offtimeLabel2 = value;
            }
        }

        protected virtual Label ontime2Label2
        {
            get
            {
                return this._ontime2Label2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._ontime2Label2 = value;
            }
        }

        protected virtual Label offtime2Label2
        {
            get
            {
                return this._offtime2Label2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._offtime2Label2 = value;
            }
        }

        protected virtual Label digout1Label
        {
            get
            {
                return this._digout1Label;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._digout1Label = value;
            }
        }

        protected virtual Label digout2Label
        {
            get
            {
                return this._digout2Label;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._digout2Label = value;
            }
        }

        protected virtual Label dig1no
        {
            get
            {
                return this._dig1no;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._dig1no = value;
            }
        }

        protected virtual Label dig1com
        {
            get
            {
                return this._dig1com;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._dig1com = value;
            }
        }

        protected virtual Label dig1nc
        {
            get
            {
                return this._dig1nc;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._dig1nc = value;
            }
        }

        protected virtual Label dig2nc
        {
            get
            {
                return this._dig2nc;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._dig2nc = value;
            }
        }

        protected virtual Label dig2com
        {
            get
            {
                return this._dig2com;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._dig2com = value;
            }
        }

        protected virtual Label dig2no
        {
            get
            {
                return this._dig2no;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._dig2no = value;
            }
        }

        protected virtual System.Windows.Forms.Panel dig1Panel
        {
            get
            {
                return this._dig1Panel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._dig1Panel = value;
            }
        }

        protected virtual System.Windows.Forms.Panel dig2Panel
        {
            get
            {
                return this._dig2Panel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._dig2Panel = value;
            }
        }

        protected virtual PictureBox PictureBox1
        {
            get
            {
                return this._PictureBox1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._PictureBox1 = value;
            }
        }

        protected virtual Label Label5
        {
            get
            {
                return this._Label5;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label5 = value;
            }
        }

        protected virtual PictureBox PictureBox2
        {
            get
            {
                return this._PictureBox2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._PictureBox2 = value;
            }
        }

        protected virtual Label Label6
        {
            get
            {
                return this._Label6;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label6 = value;
            }
        }

        protected virtual PictureBox PictureBox4
        {
            get
            {
                return this._PictureBox4;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._PictureBox4 = value;
            }
        }

        protected virtual Label Label7
        {
            get
            {
                return this._Label7;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label7 = value;
            }
        }

        protected virtual PictureBox PictureBox5
        {
            get
            {
                return this._PictureBox5;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._PictureBox5 = value;
            }
        }

        protected virtual GroupBox GroupBox1
        {
            get
            {
                return this._GroupBox1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._GroupBox1 = value;
            }
        }

        protected virtual Label Units3Label
        {
            get
            {
                return this._Units3Label;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Units3Label = value;
            }
        }

        protected virtual Label digout3levelLabel
        {
            get
            {
                return this._digout3levelLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._digout3levelLabel = value;
            }
        }

        /// <summary>
        /// Same detach-then-attach wiring for output 3; its handler also checks the family code, so
        /// on other families the event changes nothing.
        /// </summary>
        protected virtual ParameterComboBox digout3ComboBox
        {
            get
            {
                return this._digout3ComboBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.digout3ComboBox_SelectedIndexChanged);
                if (this._digout3ComboBox != null)
                {
                    this._digout3ComboBox.SelectedIndexChanged -= handler;
                }
                this._digout3ComboBox = value;
                if (this._digout3ComboBox != null)
                {
                    this._digout3ComboBox.SelectedIndexChanged += handler;
                }
            }
        }

        protected virtual ParameterTextBox digout3levelTextBox
        {
            get
            {
                return this._digout3levelTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._digout3levelTextBox = value;
            }
        }

        protected virtual Label offtime3Label2
        {
            get
            {
                return this._offtime3Label2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._offtime3Label2 = value;
            }
        }

        protected virtual Label ontime3Label2
        {
            get
            {
                return this._ontime3Label2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._ontime3Label2 = value;
            }
        }

        protected virtual Label offtime3Label
        {
            get
            {
                return this._offtime3Label;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._offtime3Label = value;
            }
        }

        protected virtual Label ontime3Label
        {
            get
            {
                return this._ontime3Label;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._ontime3Label = value;
            }
        }

        internal virtual ParameterTextBox dig3offtimeTextBox
        {
            get
            {
                return this._dig3offtimeTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._dig3offtimeTextBox = value;
            }
        }

        protected virtual Label digout3Label
        {
            get
            {
                return this._digout3Label;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._digout3Label = value;
            }
        }

        internal virtual ParameterTextBox dig3ontimeTextBox
        {
            get
            {
                return this._dig3ontimeTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._dig3ontimeTextBox = value;
            }
        }

        protected virtual PictureBox PictureBox7
        {
            get
            {
                return this._PictureBox7;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._PictureBox7 = value;
            }
        }

        protected virtual PictureBox PictureBox6
        {
            get
            {
                return this._PictureBox6;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._PictureBox6 = value;
            }
        }

        internal virtual System.Windows.Forms.Panel dig3Panel
        {
            get
            {
                return this._dig3Panel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._dig3Panel = value;
            }
        }

        internal virtual PictureBox DigOut1Indicator
        {
            get
            {
                return this._DigOut1Indicator;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._DigOut1Indicator = value;
            }
        }

        internal virtual PictureBox DigOut2Indicator
        {
            get
            {
                return this._DigOut2Indicator;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._DigOut2Indicator = value;
            }
        }

        internal virtual PictureBox DigOut3Indicator
        {
            get
            {
                return this._DigOut3Indicator;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._DigOut3Indicator = value;
            }
        }

        /// <summary>
        /// Creates every control, then brackets setup with BeginInit/EndInit and
        /// SuspendLayout/ResumeLayout so layout runs once at the end. Localised text and geometry
        /// come from the page's resources by control name. Output 1 and 2 controls bind on port 0
        /// to parameters 0x17c–0x183 (380–387, matching the P380–P387 tooltips). Output 3's combo
        /// and boxes get parameter number 0 here and are rebound in OnLoad. Controls are nested
        /// into three panels, which are added to the page with the title.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(PF700VC_DigitalOut_Page));
            this.titleLabel = new Label();
            this.digout2levelTextBox = new ParameterTextBox();
            this.digout1levelTextBox = new ParameterTextBox();
            this.digout2ComboBox = new ParameterComboBox();
            this.digout1ComboBox = new ParameterComboBox();
            this.digout1levelLabel = new Label();
            this.digout2levelLabel = new Label();
            this.digout1Label = new Label();
            this.GroupBox2 = new GroupBox();
            this.line1 = new PictureBox();
            this.dig1no = new Label();
            this.line2 = new PictureBox();
            this.dig1com = new Label();
            this.line3 = new PictureBox();
            this.dig1nc = new Label();
            this.line6 = new PictureBox();
            this.dig2nc = new Label();
            this.line5 = new PictureBox();
            this.dig2com = new Label();
            this.line4 = new PictureBox();
            this.dig2no = new Label();
            this.digout2Label = new Label();
            this.GroupBox3 = new GroupBox();
            this.Units1Label = new Label();
            this.Units2Label = new Label();
            this.dig1ontimeTextBox = new ParameterTextBox();
            this.dig1offtimeTextBox = new ParameterTextBox();
            this.dig2ontimeTextBox = new ParameterTextBox();
            this.dig2offtimeTextBox = new ParameterTextBox();
            this.ontimeLabel = new Label();
            this.ontime2Label = new Label();
            this.offtimeLabel = new Label();
            this.offtime2Label = new Label();
            this.ontimeLabel2 = new Label();
            this.offtimeLabel2 = new Label();
            this.ontime2Label2 = new Label();
            this.offtime2Label2 = new Label();
            this.dig1Panel = new System.Windows.Forms.Panel();
            this.PictureBox6 = new PictureBox();
            this.DigOut1Indicator = new PictureBox();
            this.dig2Panel = new System.Windows.Forms.Panel();
            this.PictureBox7 = new PictureBox();
            this.DigOut2Indicator = new PictureBox();
            this.Units3Label = new Label();
            this.PictureBox1 = new PictureBox();
            this.Label5 = new Label();
            this.PictureBox2 = new PictureBox();
            this.Label6 = new Label();
            this.PictureBox4 = new PictureBox();
            this.Label7 = new Label();
            this.PictureBox5 = new PictureBox();
            this.digout3Label = new Label();
            this.digout3levelTextBox = new ParameterTextBox();
            this.digout3ComboBox = new ParameterComboBox();
            this.digout3levelLabel = new Label();
            this.GroupBox1 = new GroupBox();
            this.offtime3Label2 = new Label();
            this.ontime3Label2 = new Label();
            this.offtime3Label = new Label();
            this.ontime3Label = new Label();
            this.dig3offtimeTextBox = new ParameterTextBox();
            this.dig3ontimeTextBox = new ParameterTextBox();
            this.dig3Panel = new System.Windows.Forms.Panel();
            this.DigOut3Indicator = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)this.line1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.line2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.line3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.line6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.line5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.line4).BeginInit();
            this.dig1Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.DigOut1Indicator).BeginInit();
            this.dig2Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.DigOut2Indicator).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox5).BeginInit();
            this.dig3Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.DigOut3Indicator).BeginInit();
            base.SuspendLayout();
            this.titleLabel.AccessibleDescription = null;
            this.titleLabel.AccessibleName = null;
            manager.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            this.digout2levelTextBox.AccessibleDescription = null;
            this.digout2levelTextBox.AccessibleName = null;
            manager.ApplyResources(this.digout2levelTextBox, "digout2levelTextBox");
            this.digout2levelTextBox.BackgroundImage = null;
            this.digout2levelTextBox.Font = null;
            this.digout2levelTextBox.KeepFocusWhenInvalid = false;
            this.digout2levelTextBox.Name = "digout2levelTextBox";
            this.digout2levelTextBox.OverrideParameterBounds = false;
            this.digout2levelTextBox.ParameterID = new ParameterID(0, 0x181, ParameterType.RealParameter);
            this.digout2levelTextBox.ParameterNumber = 0x181;
            this.digout2levelTextBox.PortNumber = 0;
            this.digout2levelTextBox.UserEngMaxValue = "0";
            this.digout2levelTextBox.UserEngMinValue = "0";
            this.digout2levelTextBox.UserInternalMaxValue = 0;
            this.digout2levelTextBox.UserInternalMinValue = 0;
            this.digout1levelTextBox.AccessibleDescription = null;
            this.digout1levelTextBox.AccessibleName = null;
            manager.ApplyResources(this.digout1levelTextBox, "digout1levelTextBox");
            this.digout1levelTextBox.BackgroundImage = null;
            this.digout1levelTextBox.Font = null;
            this.digout1levelTextBox.KeepFocusWhenInvalid = false;
            this.digout1levelTextBox.Name = "digout1levelTextBox";
            this.digout1levelTextBox.OverrideParameterBounds = false;
            this.digout1levelTextBox.ParameterID = new ParameterID(0, 0x17d, ParameterType.RealParameter);
            this.digout1levelTextBox.ParameterNumber = 0x17d;
            this.digout1levelTextBox.PortNumber = 0;
            this.digout1levelTextBox.UserEngMaxValue = "0";
            this.digout1levelTextBox.UserEngMinValue = "0";
            this.digout1levelTextBox.UserInternalMaxValue = 0;
            this.digout1levelTextBox.UserInternalMinValue = 0;
            this.digout2ComboBox.AccessibleDescription = null;
            this.digout2ComboBox.AccessibleName = null;
            this.digout2ComboBox.AllowReserved = false;
            manager.ApplyResources(this.digout2ComboBox, "digout2ComboBox");
            this.digout2ComboBox.BackgroundImage = null;
            this.digout2ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.digout2ComboBox.Font = null;
            this.digout2ComboBox.HideReserved = true;
            this.digout2ComboBox.KeepFocusWhenInvalid = false;
            this.digout2ComboBox.Name = "digout2ComboBox";
            this.digout2ComboBox.ParameterID = new ParameterID(0, 0x180, ParameterType.RealParameter);
            this.digout2ComboBox.ParameterNumber = 0x180;
            this.digout2ComboBox.PortNumber = 0;
            this.digout2ComboBox.SelectedEnum = -1;
            this.digout1ComboBox.AccessibleDescription = null;
            this.digout1ComboBox.AccessibleName = null;
            this.digout1ComboBox.AllowReserved = false;
            manager.ApplyResources(this.digout1ComboBox, "digout1ComboBox");
            this.digout1ComboBox.BackgroundImage = null;
            this.digout1ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.digout1ComboBox.Font = null;
            this.digout1ComboBox.HideReserved = true;
            this.digout1ComboBox.KeepFocusWhenInvalid = false;
            this.digout1ComboBox.Name = "digout1ComboBox";
            this.digout1ComboBox.ParameterID = new ParameterID(0, 380, ParameterType.RealParameter);
            this.digout1ComboBox.ParameterNumber = 380;
            this.digout1ComboBox.PortNumber = 0;
            this.digout1ComboBox.SelectedEnum = -1;
            this.digout1levelLabel.AccessibleDescription = null;
            this.digout1levelLabel.AccessibleName = null;
            manager.ApplyResources(this.digout1levelLabel, "digout1levelLabel");
            this.digout1levelLabel.Font = null;
            this.digout1levelLabel.Name = "digout1levelLabel";
            this.digout2levelLabel.AccessibleDescription = null;
            this.digout2levelLabel.AccessibleName = null;
            manager.ApplyResources(this.digout2levelLabel, "digout2levelLabel");
            this.digout2levelLabel.Font = null;
            this.digout2levelLabel.Name = "digout2levelLabel";
            this.digout1Label.AccessibleDescription = null;
            this.digout1Label.AccessibleName = null;
            manager.ApplyResources(this.digout1Label, "digout1Label");
            this.digout1Label.Name = "digout1Label";
            this.GroupBox2.AccessibleDescription = null;
            this.GroupBox2.AccessibleName = null;
            manager.ApplyResources(this.GroupBox2, "GroupBox2");
            this.GroupBox2.BackgroundImage = null;
            this.GroupBox2.Font = null;
            this.GroupBox2.Name = "GroupBox2";
            this.GroupBox2.TabStop = false;
            this.line1.AccessibleDescription = null;
            this.line1.AccessibleName = null;
            manager.ApplyResources(this.line1, "line1");
            this.line1.BackgroundImage = null;
            this.line1.BorderStyle = BorderStyle.FixedSingle;
            this.line1.Font = null;
            this.line1.ImageLocation = null;
            this.line1.Name = "line1";
            this.line1.TabStop = false;
            this.dig1no.AccessibleDescription = null;
            this.dig1no.AccessibleName = null;
            manager.ApplyResources(this.dig1no, "dig1no");
            this.dig1no.Name = "dig1no";
            this.line2.AccessibleDescription = null;
            this.line2.AccessibleName = null;
            manager.ApplyResources(this.line2, "line2");
            this.line2.BackgroundImage = null;
            this.line2.BorderStyle = BorderStyle.FixedSingle;
            this.line2.Font = null;
            this.line2.ImageLocation = null;
            this.line2.Name = "line2";
            this.line2.TabStop = false;
            this.dig1com.AccessibleDescription = null;
            this.dig1com.AccessibleName = null;
            manager.ApplyResources(this.dig1com, "dig1com");
            this.dig1com.Name = "dig1com";
            this.line3.AccessibleDescription = null;
            this.line3.AccessibleName = null;
            manager.ApplyResources(this.line3, "line3");
            this.line3.BackgroundImage = null;
            this.line3.BorderStyle = BorderStyle.FixedSingle;
            this.line3.Font = null;
            this.line3.ImageLocation = null;
            this.line3.Name = "line3";
            this.line3.TabStop = false;
            this.dig1nc.AccessibleDescription = null;
            this.dig1nc.AccessibleName = null;
            manager.ApplyResources(this.dig1nc, "dig1nc");
            this.dig1nc.Name = "dig1nc";
            this.line6.AccessibleDescription = null;
            this.line6.AccessibleName = null;
            manager.ApplyResources(this.line6, "line6");
            this.line6.BackgroundImage = null;
            this.line6.BorderStyle = BorderStyle.FixedSingle;
            this.line6.Font = null;
            this.line6.ImageLocation = null;
            this.line6.Name = "line6";
            this.line6.TabStop = false;
            this.dig2nc.AccessibleDescription = null;
            this.dig2nc.AccessibleName = null;
            manager.ApplyResources(this.dig2nc, "dig2nc");
            this.dig2nc.Name = "dig2nc";
            this.line5.AccessibleDescription = null;
            this.line5.AccessibleName = null;
            manager.ApplyResources(this.line5, "line5");
            this.line5.BackgroundImage = null;
            this.line5.BorderStyle = BorderStyle.FixedSingle;
            this.line5.Font = null;
            this.line5.ImageLocation = null;
            this.line5.Name = "line5";
            this.line5.TabStop = false;
            this.dig2com.AccessibleDescription = null;
            this.dig2com.AccessibleName = null;
            manager.ApplyResources(this.dig2com, "dig2com");
            this.dig2com.Name = "dig2com";
            this.line4.AccessibleDescription = null;
            this.line4.AccessibleName = null;
            manager.ApplyResources(this.line4, "line4");
            this.line4.BackgroundImage = null;
            this.line4.BorderStyle = BorderStyle.FixedSingle;
            this.line4.Font = null;
            this.line4.ImageLocation = null;
            this.line4.Name = "line4";
            this.line4.TabStop = false;
            this.dig2no.AccessibleDescription = null;
            this.dig2no.AccessibleName = null;
            manager.ApplyResources(this.dig2no, "dig2no");
            this.dig2no.Name = "dig2no";
            this.digout2Label.AccessibleDescription = null;
            this.digout2Label.AccessibleName = null;
            manager.ApplyResources(this.digout2Label, "digout2Label");
            this.digout2Label.Name = "digout2Label";
            this.GroupBox3.AccessibleDescription = null;
            this.GroupBox3.AccessibleName = null;
            manager.ApplyResources(this.GroupBox3, "GroupBox3");
            this.GroupBox3.BackgroundImage = null;
            this.GroupBox3.Font = null;
            this.GroupBox3.Name = "GroupBox3";
            this.GroupBox3.TabStop = false;
            this.Units1Label.AccessibleDescription = null;
            this.Units1Label.AccessibleName = null;
            manager.ApplyResources(this.Units1Label, "Units1Label");
            this.Units1Label.Font = null;
            this.Units1Label.Name = "Units1Label";
            this.Units2Label.AccessibleDescription = null;
            this.Units2Label.AccessibleName = null;
            manager.ApplyResources(this.Units2Label, "Units2Label");
            this.Units2Label.Font = null;
            this.Units2Label.Name = "Units2Label";
            this.dig1ontimeTextBox.AccessibleDescription = null;
            this.dig1ontimeTextBox.AccessibleName = null;
            manager.ApplyResources(this.dig1ontimeTextBox, "dig1ontimeTextBox");
            this.dig1ontimeTextBox.BackgroundImage = null;
            this.dig1ontimeTextBox.Font = null;
            this.dig1ontimeTextBox.KeepFocusWhenInvalid = false;
            this.dig1ontimeTextBox.Name = "dig1ontimeTextBox";
            this.dig1ontimeTextBox.OverrideParameterBounds = false;
            this.dig1ontimeTextBox.ParameterID = new ParameterID(0, 0x17e, ParameterType.RealParameter);
            this.dig1ontimeTextBox.ParameterNumber = 0x17e;
            this.dig1ontimeTextBox.PortNumber = 0;
            this.dig1ontimeTextBox.UserEngMaxValue = "0";
            this.dig1ontimeTextBox.UserEngMinValue = "0";
            this.dig1ontimeTextBox.UserInternalMaxValue = 0;
            this.dig1ontimeTextBox.UserInternalMinValue = 0;
            this.dig1offtimeTextBox.AccessibleDescription = null;
            this.dig1offtimeTextBox.AccessibleName = null;
            manager.ApplyResources(this.dig1offtimeTextBox, "dig1offtimeTextBox");
            this.dig1offtimeTextBox.BackgroundImage = null;
            this.dig1offtimeTextBox.Font = null;
            this.dig1offtimeTextBox.KeepFocusWhenInvalid = false;
            this.dig1offtimeTextBox.Name = "dig1offtimeTextBox";
            this.dig1offtimeTextBox.OverrideParameterBounds = false;
            this.dig1offtimeTextBox.ParameterID = new ParameterID(0, 0x17f, ParameterType.RealParameter);
            this.dig1offtimeTextBox.ParameterNumber = 0x17f;
            this.dig1offtimeTextBox.PortNumber = 0;
            this.dig1offtimeTextBox.UserEngMaxValue = "0";
            this.dig1offtimeTextBox.UserEngMinValue = "0";
            this.dig1offtimeTextBox.UserInternalMaxValue = 0;
            this.dig1offtimeTextBox.UserInternalMinValue = 0;
            this.dig2ontimeTextBox.AccessibleDescription = null;
            this.dig2ontimeTextBox.AccessibleName = null;
            manager.ApplyResources(this.dig2ontimeTextBox, "dig2ontimeTextBox");
            this.dig2ontimeTextBox.BackgroundImage = null;
            this.dig2ontimeTextBox.Font = null;
            this.dig2ontimeTextBox.KeepFocusWhenInvalid = false;
            this.dig2ontimeTextBox.Name = "dig2ontimeTextBox";
            this.dig2ontimeTextBox.OverrideParameterBounds = false;
            this.dig2ontimeTextBox.ParameterID = new ParameterID(0, 0x182, ParameterType.RealParameter);
            this.dig2ontimeTextBox.ParameterNumber = 0x182;
            this.dig2ontimeTextBox.PortNumber = 0;
            this.dig2ontimeTextBox.UserEngMaxValue = "0";
            this.dig2ontimeTextBox.UserEngMinValue = "0";
            this.dig2ontimeTextBox.UserInternalMaxValue = 0;
            this.dig2ontimeTextBox.UserInternalMinValue = 0;
            this.dig2offtimeTextBox.AccessibleDescription = null;
            this.dig2offtimeTextBox.AccessibleName = null;
            manager.ApplyResources(this.dig2offtimeTextBox, "dig2offtimeTextBox");
            this.dig2offtimeTextBox.BackgroundImage = null;
            this.dig2offtimeTextBox.Font = null;
            this.dig2offtimeTextBox.KeepFocusWhenInvalid = false;
            this.dig2offtimeTextBox.Name = "dig2offtimeTextBox";
            this.dig2offtimeTextBox.OverrideParameterBounds = false;
            this.dig2offtimeTextBox.ParameterID = new ParameterID(0, 0x183, ParameterType.RealParameter);
            this.dig2offtimeTextBox.ParameterNumber = 0x183;
            this.dig2offtimeTextBox.PortNumber = 0;
            this.dig2offtimeTextBox.UserEngMaxValue = "0";
            this.dig2offtimeTextBox.UserEngMinValue = "0";
            this.dig2offtimeTextBox.UserInternalMaxValue = 0;
            this.dig2offtimeTextBox.UserInternalMinValue = 0;
            this.ontimeLabel.AccessibleDescription = null;
            this.ontimeLabel.AccessibleName = null;
            manager.ApplyResources(this.ontimeLabel, "ontimeLabel");
            this.ontimeLabel.Font = null;
            this.ontimeLabel.Name = "ontimeLabel";
            this.ontime2Label.AccessibleDescription = null;
            this.ontime2Label.AccessibleName = null;
            manager.ApplyResources(this.ontime2Label, "ontime2Label");
            this.ontime2Label.Font = null;
            this.ontime2Label.Name = "ontime2Label";
            this.offtimeLabel.AccessibleDescription = null;
            this.offtimeLabel.AccessibleName = null;
            manager.ApplyResources(this.offtimeLabel, "offtimeLabel");
            this.offtimeLabel.Font = null;
            this.offtimeLabel.Name = "offtimeLabel";
            this.offtime2Label.AccessibleDescription = null;
            this.offtime2Label.AccessibleName = null;
            manager.ApplyResources(this.offtime2Label, "offtime2Label");
            this.offtime2Label.Font = null;
            this.offtime2Label.Name = "offtime2Label";
            this.ontimeLabel2.AccessibleDescription = null;
            this.ontimeLabel2.AccessibleName = null;
            manager.ApplyResources(this.ontimeLabel2, "ontimeLabel2");
            this.ontimeLabel2.Font = null;
            this.ontimeLabel2.Name = "ontimeLabel2";
            this.offtimeLabel2.AccessibleDescription = null;
            this.offtimeLabel2.AccessibleName = null;
            manager.ApplyResources(this.offtimeLabel2, "offtimeLabel2");
            this.offtimeLabel2.Font = null;
            this.offtimeLabel2.Name = "offtimeLabel2";
            this.ontime2Label2.AccessibleDescription = null;
            this.ontime2Label2.AccessibleName = null;
            manager.ApplyResources(this.ontime2Label2, "ontime2Label2");
            this.ontime2Label2.Font = null;
            this.ontime2Label2.Name = "ontime2Label2";
            this.offtime2Label2.AccessibleDescription = null;
            this.offtime2Label2.AccessibleName = null;
            manager.ApplyResources(this.offtime2Label2, "offtime2Label2");
            this.offtime2Label2.Font = null;
            this.offtime2Label2.Name = "offtime2Label2";
            this.dig1Panel.AccessibleDescription = null;
            this.dig1Panel.AccessibleName = null;
            manager.ApplyResources(this.dig1Panel, "dig1Panel");
            this.dig1Panel.BackgroundImage = null;
            this.dig1Panel.Controls.Add(this.offtimeLabel);
            this.dig1Panel.Controls.Add(this.PictureBox6);
            this.dig1Panel.Controls.Add(this.dig1nc);
            this.dig1Panel.Controls.Add(this.line3);
            this.dig1Panel.Controls.Add(this.ontimeLabel2);
            this.dig1Panel.Controls.Add(this.offtimeLabel2);
            this.dig1Panel.Controls.Add(this.dig1no);
            this.dig1Panel.Controls.Add(this.line1);
            this.dig1Panel.Controls.Add(this.digout1levelLabel);
            this.dig1Panel.Controls.Add(this.digout1ComboBox);
            this.dig1Panel.Controls.Add(this.digout1levelTextBox);
            this.dig1Panel.Controls.Add(this.Units1Label);
            this.dig1Panel.Controls.Add(this.dig1ontimeTextBox);
            this.dig1Panel.Controls.Add(this.dig1offtimeTextBox);
            this.dig1Panel.Controls.Add(this.line2);
            this.dig1Panel.Controls.Add(this.ontimeLabel);
            this.dig1Panel.Controls.Add(this.dig1com);
            this.dig1Panel.Controls.Add(this.digout1Label);
            this.dig1Panel.Controls.Add(this.GroupBox2);
            this.dig1Panel.Controls.Add(this.DigOut1Indicator);
            this.dig1Panel.Font = null;
            this.dig1Panel.Name = "dig1Panel";
            this.PictureBox6.AccessibleDescription = null;
            this.PictureBox6.AccessibleName = null;
            manager.ApplyResources(this.PictureBox6, "PictureBox6");
            this.PictureBox6.BackgroundImage = null;
            this.PictureBox6.Font = null;
            this.PictureBox6.ImageLocation = null;
            this.PictureBox6.Name = "PictureBox6";
            this.PictureBox6.TabStop = false;
            this.DigOut1Indicator.AccessibleDescription = null;
            this.DigOut1Indicator.AccessibleName = null;
            manager.ApplyResources(this.DigOut1Indicator, "DigOut1Indicator");
            this.DigOut1Indicator.BackColor = Color.Silver;
            this.DigOut1Indicator.BackgroundImage = null;
            this.DigOut1Indicator.Font = null;
            this.DigOut1Indicator.ImageLocation = null;
            this.DigOut1Indicator.Name = "DigOut1Indicator";
            this.DigOut1Indicator.TabStop = false;
            this.dig2Panel.AccessibleDescription = null;
            this.dig2Panel.AccessibleName = null;
            manager.ApplyResources(this.dig2Panel, "dig2Panel");
            this.dig2Panel.BackgroundImage = null;
            this.dig2Panel.Controls.Add(this.PictureBox7);
            this.dig2Panel.Controls.Add(this.line6);
            this.dig2Panel.Controls.Add(this.offtime2Label);
            this.dig2Panel.Controls.Add(this.ontime2Label2);
            this.dig2Panel.Controls.Add(this.offtime2Label2);
            this.dig2Panel.Controls.Add(this.digout2levelLabel);
            this.dig2Panel.Controls.Add(this.digout2ComboBox);
            this.dig2Panel.Controls.Add(this.digout2levelTextBox);
            this.dig2Panel.Controls.Add(this.Units2Label);
            this.dig2Panel.Controls.Add(this.line5);
            this.dig2Panel.Controls.Add(this.dig2ontimeTextBox);
            this.dig2Panel.Controls.Add(this.digout2Label);
            this.dig2Panel.Controls.Add(this.dig2offtimeTextBox);
            this.dig2Panel.Controls.Add(this.dig2no);
            this.dig2Panel.Controls.Add(this.line4);
            this.dig2Panel.Controls.Add(this.dig2com);
            this.dig2Panel.Controls.Add(this.ontime2Label);
            this.dig2Panel.Controls.Add(this.dig2nc);
            this.dig2Panel.Controls.Add(this.GroupBox3);
            this.dig2Panel.Controls.Add(this.DigOut2Indicator);
            this.dig2Panel.Font = null;
            this.dig2Panel.Name = "dig2Panel";
            this.PictureBox7.AccessibleDescription = null;
            this.PictureBox7.AccessibleName = null;
            manager.ApplyResources(this.PictureBox7, "PictureBox7");
            this.PictureBox7.BackgroundImage = null;
            this.PictureBox7.Font = null;
            this.PictureBox7.ImageLocation = null;
            this.PictureBox7.Name = "PictureBox7";
            this.PictureBox7.TabStop = false;
            this.DigOut2Indicator.AccessibleDescription = null;
            this.DigOut2Indicator.AccessibleName = null;
            manager.ApplyResources(this.DigOut2Indicator, "DigOut2Indicator");
            this.DigOut2Indicator.BackColor = Color.Silver;
            this.DigOut2Indicator.BackgroundImage = null;
            this.DigOut2Indicator.Font = null;
            this.DigOut2Indicator.ImageLocation = null;
            this.DigOut2Indicator.Name = "DigOut2Indicator";
            this.DigOut2Indicator.TabStop = false;
            this.Units3Label.AccessibleDescription = null;
            this.Units3Label.AccessibleName = null;
            manager.ApplyResources(this.Units3Label, "Units3Label");
            this.Units3Label.Font = null;
            this.Units3Label.Name = "Units3Label";
            this.PictureBox1.AccessibleDescription = null;
            this.PictureBox1.AccessibleName = null;
            manager.ApplyResources(this.PictureBox1, "PictureBox1");
            this.PictureBox1.BackgroundImage = null;
            this.PictureBox1.BorderStyle = BorderStyle.FixedSingle;
            this.PictureBox1.Font = null;
            this.PictureBox1.ImageLocation = null;
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.TabStop = false;
            this.Label5.AccessibleDescription = null;
            this.Label5.AccessibleName = null;
            manager.ApplyResources(this.Label5, "Label5");
            this.Label5.Name = "Label5";
            this.PictureBox2.AccessibleDescription = null;
            this.PictureBox2.AccessibleName = null;
            manager.ApplyResources(this.PictureBox2, "PictureBox2");
            this.PictureBox2.BackgroundImage = null;
            this.PictureBox2.BorderStyle = BorderStyle.FixedSingle;
            this.PictureBox2.Font = null;
            this.PictureBox2.ImageLocation = null;
            this.PictureBox2.Name = "PictureBox2";
            this.PictureBox2.TabStop = false;
            this.Label6.AccessibleDescription = null;
            this.Label6.AccessibleName = null;
            manager.ApplyResources(this.Label6, "Label6");
            this.Label6.Name = "Label6";
            this.PictureBox4.AccessibleDescription = null;
            this.PictureBox4.AccessibleName = null;
            manager.ApplyResources(this.PictureBox4, "PictureBox4");
            this.PictureBox4.BackgroundImage = null;
            this.PictureBox4.BorderStyle = BorderStyle.FixedSingle;
            this.PictureBox4.Font = null;
            this.PictureBox4.ImageLocation = null;
            this.PictureBox4.Name = "PictureBox4";
            this.PictureBox4.TabStop = false;
            this.Label7.AccessibleDescription = null;
            this.Label7.AccessibleName = null;
            manager.ApplyResources(this.Label7, "Label7");
            this.Label7.Name = "Label7";
            this.PictureBox5.AccessibleDescription = null;
            this.PictureBox5.AccessibleName = null;
            manager.ApplyResources(this.PictureBox5, "PictureBox5");
            this.PictureBox5.BackgroundImage = null;
            this.PictureBox5.Font = null;
            this.PictureBox5.ImageLocation = null;
            this.PictureBox5.Name = "PictureBox5";
            this.PictureBox5.TabStop = false;
            this.digout3Label.AccessibleDescription = null;
            this.digout3Label.AccessibleName = null;
            manager.ApplyResources(this.digout3Label, "digout3Label");
            this.digout3Label.Name = "digout3Label";
            this.digout3levelTextBox.AccessibleDescription = null;
            this.digout3levelTextBox.AccessibleName = null;
            manager.ApplyResources(this.digout3levelTextBox, "digout3levelTextBox");
            this.digout3levelTextBox.BackgroundImage = null;
            this.digout3levelTextBox.Font = null;
            this.digout3levelTextBox.KeepFocusWhenInvalid = false;
            this.digout3levelTextBox.Name = "digout3levelTextBox";
            this.digout3levelTextBox.OverrideParameterBounds = false;
            this.digout3levelTextBox.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.digout3levelTextBox.PortNumber = 0;
            this.digout3levelTextBox.UserEngMaxValue = "0";
            this.digout3levelTextBox.UserEngMinValue = "0";
            this.digout3levelTextBox.UserInternalMaxValue = 0;
            this.digout3levelTextBox.UserInternalMinValue = 0;
            this.digout3ComboBox.AccessibleDescription = null;
            this.digout3ComboBox.AccessibleName = null;
            this.digout3ComboBox.AllowReserved = false;
            manager.ApplyResources(this.digout3ComboBox, "digout3ComboBox");
            this.digout3ComboBox.BackgroundImage = null;
            this.digout3ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.digout3ComboBox.Font = null;
            this.digout3ComboBox.HideReserved = true;
            this.digout3ComboBox.KeepFocusWhenInvalid = false;
            this.digout3ComboBox.Name = "digout3ComboBox";
            this.digout3ComboBox.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.digout3ComboBox.PortNumber = 0;
            this.digout3ComboBox.SelectedEnum = -1;
            this.digout3levelLabel.AccessibleDescription = null;
            this.digout3levelLabel.AccessibleName = null;
            manager.ApplyResources(this.digout3levelLabel, "digout3levelLabel");
            this.digout3levelLabel.Font = null;
            this.digout3levelLabel.Name = "digout3levelLabel";
            this.GroupBox1.AccessibleDescription = null;
            this.GroupBox1.AccessibleName = null;
            manager.ApplyResources(this.GroupBox1, "GroupBox1");
            this.GroupBox1.BackgroundImage = null;
            this.GroupBox1.Font = null;
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.TabStop = false;
            this.offtime3Label2.AccessibleDescription = null;
            this.offtime3Label2.AccessibleName = null;
            manager.ApplyResources(this.offtime3Label2, "offtime3Label2");
            this.offtime3Label2.Font = null;
            this.offtime3Label2.Name = "offtime3Label2";
            this.ontime3Label2.AccessibleDescription = null;
            this.ontime3Label2.AccessibleName = null;
            manager.ApplyResources(this.ontime3Label2, "ontime3Label2");
            this.ontime3Label2.Font = null;
            this.ontime3Label2.Name = "ontime3Label2";
            this.offtime3Label.AccessibleDescription = null;
            this.offtime3Label.AccessibleName = null;
            manager.ApplyResources(this.offtime3Label, "offtime3Label");
            this.offtime3Label.Font = null;
            this.offtime3Label.Name = "offtime3Label";
            this.ontime3Label.AccessibleDescription = null;
            this.ontime3Label.AccessibleName = null;
            manager.ApplyResources(this.ontime3Label, "ontime3Label");
            this.ontime3Label.Font = null;
            this.ontime3Label.Name = "ontime3Label";
            this.dig3offtimeTextBox.AccessibleDescription = null;
            this.dig3offtimeTextBox.AccessibleName = null;
            manager.ApplyResources(this.dig3offtimeTextBox, "dig3offtimeTextBox");
            this.dig3offtimeTextBox.BackgroundImage = null;
            this.dig3offtimeTextBox.Font = null;
            this.dig3offtimeTextBox.KeepFocusWhenInvalid = false;
            this.dig3offtimeTextBox.Name = "dig3offtimeTextBox";
            this.dig3offtimeTextBox.OverrideParameterBounds = false;
            this.dig3offtimeTextBox.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.dig3offtimeTextBox.PortNumber = 0;
            this.dig3offtimeTextBox.UserEngMaxValue = "0";
            this.dig3offtimeTextBox.UserEngMinValue = "0";
            this.dig3offtimeTextBox.UserInternalMaxValue = 0;
            this.dig3offtimeTextBox.UserInternalMinValue = 0;
            this.dig3ontimeTextBox.AccessibleDescription = null;
            this.dig3ontimeTextBox.AccessibleName = null;
            manager.ApplyResources(this.dig3ontimeTextBox, "dig3ontimeTextBox");
            this.dig3ontimeTextBox.BackgroundImage = null;
            this.dig3ontimeTextBox.Font = null;
            this.dig3ontimeTextBox.KeepFocusWhenInvalid = false;
            this.dig3ontimeTextBox.Name = "dig3ontimeTextBox";
            this.dig3ontimeTextBox.OverrideParameterBounds = false;
            this.dig3ontimeTextBox.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.dig3ontimeTextBox.PortNumber = 0;
            this.dig3ontimeTextBox.UserEngMaxValue = "0";
            this.dig3ontimeTextBox.UserEngMinValue = "0";
            this.dig3ontimeTextBox.UserInternalMaxValue = 0;
            this.dig3ontimeTextBox.UserInternalMinValue = 0;
            this.dig3Panel.AccessibleDescription = null;
            this.dig3Panel.AccessibleName = null;
            manager.ApplyResources(this.dig3Panel, "dig3Panel");
            this.dig3Panel.BackgroundImage = null;
            this.dig3Panel.Controls.Add(this.Label5);
            this.dig3Panel.Controls.Add(this.PictureBox2);
            this.dig3Panel.Controls.Add(this.Label6);
            this.dig3Panel.Controls.Add(this.PictureBox4);
            this.dig3Panel.Controls.Add(this.Label7);
            this.dig3Panel.Controls.Add(this.PictureBox5);
            this.dig3Panel.Controls.Add(this.digout3Label);
            this.dig3Panel.Controls.Add(this.digout3levelTextBox);
            this.dig3Panel.Controls.Add(this.PictureBox1);
            this.dig3Panel.Controls.Add(this.digout3ComboBox);
            this.dig3Panel.Controls.Add(this.Units3Label);
            this.dig3Panel.Controls.Add(this.offtime3Label2);
            this.dig3Panel.Controls.Add(this.ontime3Label2);
            this.dig3Panel.Controls.Add(this.offtime3Label);
            this.dig3Panel.Controls.Add(this.ontime3Label);
            this.dig3Panel.Controls.Add(this.dig3offtimeTextBox);
            this.dig3Panel.Controls.Add(this.dig3ontimeTextBox);
            this.dig3Panel.Controls.Add(this.digout3levelLabel);
            this.dig3Panel.Controls.Add(this.GroupBox1);
            this.dig3Panel.Controls.Add(this.DigOut3Indicator);
            this.dig3Panel.Font = null;
            this.dig3Panel.Name = "dig3Panel";
            this.DigOut3Indicator.AccessibleDescription = null;
            this.DigOut3Indicator.AccessibleName = null;
            manager.ApplyResources(this.DigOut3Indicator, "DigOut3Indicator");
            this.DigOut3Indicator.BackColor = Color.Silver;
            this.DigOut3Indicator.BackgroundImage = null;
            this.DigOut3Indicator.Font = null;
            this.DigOut3Indicator.ImageLocation = null;
            this.DigOut3Indicator.Name = "DigOut3Indicator";
            this.DigOut3Indicator.TabStop = false;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            manager.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            base.Controls.Add(this.dig1Panel);
            base.Controls.Add(this.dig2Panel);
            base.Controls.Add(this.dig3Panel);
            base.Controls.Add(this.titleLabel);
            this.Font = null;
            base.Name = "PF700VC_DigitalOut_Page";
            ((System.ComponentModel.ISupportInitialize)this.line1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.line2).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.line3).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.line6).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.line5).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.line4).EndInit();
            this.dig1Panel.ResumeLayout(false);
            this.dig1Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox6).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.DigOut1Indicator).EndInit();
            this.dig2Panel.ResumeLayout(false);
            this.dig2Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox7).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.DigOut2Indicator).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox2).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox4).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox5).EndInit();
            this.dig3Panel.ResumeLayout(false);
            this.dig3Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.DigOut3Indicator).EndInit();
            base.ResumeLayout(false);
        }

        protected override void OnLoad(EventArgs e)
        {
            // In the designer there is no device to query, so only the base load runs.
            if (base.DesignMode)
            {
                base.OnLoad(e);
            }
            else
            {
                int familyCode;
                // Terminal numbers for output 1 are the same on every family.
                this.dig1no.Text = "13";
                this.dig1nc.Text = "11";
                this.dig1com.Text = "12";
                // The family code chooses between the three-output layout and the two-output
                // layout below.
                base.DeviceAccessObj.GetFamilyCode(this.portNumber, out familyCode);
                // For these five family codes, output 3 is bound to parameters 388–391, shown, and
                // output 2 loses its third terminal.
                if ((((familyCode == 0x68) | (familyCode == 0x69)) | (familyCode == 0x6a)) | ((familyCode == 0x67) | (familyCode == 0x6f)))
                {
                    // Tooltips pair each output 3 label with its parameter number and the cached
                    // parameter name, e.g. "[P388 - name]".
                    base.Wizard.WizardToolTip.SetToolTip(this.digout3Label, "[P388 - " + base.Wizard.GetCachedParameter(this.portNumber, (uint) 0x184).pi.strName + "]");
                    base.Wizard.WizardToolTip.SetToolTip(this.digout3levelLabel, "[P389 - " + base.Wizard.GetCachedParameter(this.portNumber, (uint) 0x185).pi.strName + "]");
                    base.Wizard.WizardToolTip.SetToolTip(this.ontime3Label, "[P390 - " + base.Wizard.GetCachedParameter(this.portNumber, (uint) 390).pi.strName + "]");
                    base.Wizard.WizardToolTip.SetToolTip(this.offtime3Label, "[P391 - " + base.Wizard.GetCachedParameter(this.portNumber, (uint) 0x187).pi.strName + "]");
                    // Rebinds output 3's controls from the placeholder number 0 they got in
                    // InitializeComponent to their real parameters; this must happen before
                    // base.OnLoad reads the page's parameters.
                    this.digout3ComboBox.ParameterNumber = 0x184;
                    this.digout3levelTextBox.ParameterNumber = 0x185;
                    this.dig3ontimeTextBox.ParameterNumber = 390;
                    this.dig3offtimeTextBox.ParameterNumber = 0x187;
                    this.dig3Panel.Visible = true;
                    this.digout3ComboBox.Enabled = true;
                    this.digout3levelTextBox.Enabled = true;
                    this.dig3ontimeTextBox.Enabled = true;
                    this.dig3offtimeTextBox.Enabled = true;
                    // On this layout output 2 shows only two terminals, so the third label is left
                    // blank.
                    this.dig2no.Text = "";
                    this.dig2nc.Text = "14";
                    this.dig2com.Text = "15";
                    int productRevision = 0;
                    int productSubRev = 0;
                    string buildNumber = "0";
                    // Revision, sub-revision and build are read, but only the major revision feeds
                    // the check below.
                    base.DeviceAccessObj.GetProductRev(this.portNumber, out productRevision, out productSubRev, out buildNumber);
                    // Revision 3 or later, or one of the listed family codes, turns on the
                    // parameter 600 lock check for output 1.
                    if ((((productRevision >= 3) | (familyCode == 0x67)) | (familyCode == 0x6f)) | (familyCode == 0x73))
                    {
                        // Only the last character of parameter 600's engineering string matters:
                        // '0' leaves output 1 editable; any other character locks it.
                        string engineerValueString = base.Wizard.GetCachedParameter(this.portNumber, 600).piEng.strEngValue;
                        if (Operators.CompareString(engineerValueString.Substring(engineerValueString.Length - 1, 1), "0", false) == 0)
                        {
                            this.dig1Panel.Enabled = true;
                            base.Wizard.WizardInfoProvider.SetError(this.titleLabel, "");
                        }
                        else
                        {
                            // The locked path sets the cached parameter 380 to internal value 4
                            // and greys out the whole output 1 panel. It then shows an error on
                            // the title built from the Param600Tooltip resource, parameter 600's
                            // name and a newline.
                            base.Wizard.GetCachedParameter(this.portNumber, (uint) 380).SetInternalValue(4);
                            this.dig1Panel.Enabled = false;
                            base.Wizard.WizardInfoProvider.SetError(this.titleLabel, string.Format(My.Resources.PF700VC_DigitalOut_Page2.Param600Tooltip, base.Wizard.GetCachedParameter(this.portNumber, 600).pi.strName, Environment.NewLine));
                        }
                    }
                }
                else
                {
                    // Two-output layout: output 3 is hidden and its controls disabled, so they
                    // keep parameter number 0, and output 2 uses terminals 16, 14 and 15.
                    this.dig3Panel.Visible = false;
                    this.digout3ComboBox.Enabled = false;
                    this.digout3levelTextBox.Enabled = false;
                    this.dig3ontimeTextBox.Enabled = false;
                    this.dig3offtimeTextBox.Enabled = false;
                    this.dig2no.Text = "16";
                    this.dig2nc.Text = "14";
                    this.dig2com.Text = "15";
                }
                // The six line boxes are squashed to 2 pixels so their fixed single border draws
                // as a thin rule.
                this.line1.Height = 2;
                this.line2.Height = 2;
                this.line3.Height = 2;
                this.line4.Height = 2;
                this.line5.Height = 2;
                this.line6.Height = 2;
                // Each label's tooltip shows its parameter number and the cached name, so hovering
                // identifies the parameter being edited.
                base.Wizard.WizardToolTip.SetToolTip(this.digout1Label, "[P380 - " + base.Wizard.GetCachedParameter(this.portNumber, (uint) 380).pi.strName + "]");
                base.Wizard.WizardToolTip.SetToolTip(this.digout1levelLabel, "[P381 - " + base.Wizard.GetCachedParameter(this.portNumber, (uint) 0x17d).pi.strName + "]");
                base.Wizard.WizardToolTip.SetToolTip(this.digout2Label, "[P384 - " + base.Wizard.GetCachedParameter(this.portNumber, (uint) 0x180).pi.strName + "]");
                base.Wizard.WizardToolTip.SetToolTip(this.digout2levelLabel, "[P385 - " + base.Wizard.GetCachedParameter(this.portNumber, (uint) 0x181).pi.strName + "]");
                base.Wizard.WizardToolTip.SetToolTip(this.ontimeLabel, "[P382 - " + base.Wizard.GetCachedParameter(this.portNumber, (uint) 0x17e).pi.strName + "]");
                base.Wizard.WizardToolTip.SetToolTip(this.offtimeLabel, "[P383 - " + base.Wizard.GetCachedParameter(this.portNumber, (uint) 0x17f).pi.strName + "]");
                base.Wizard.WizardToolTip.SetToolTip(this.ontime2Label, "[P386 - " + base.Wizard.GetCachedParameter(this.portNumber, (uint) 0x182).pi.strName + "]");
                base.Wizard.WizardToolTip.SetToolTip(this.offtime2Label, "[P387 - " + base.Wizard.GetCachedParameter(this.portNumber, (uint) 0x183).pi.strName + "]");
                // Dirty is cleared after the setup changes above and before base.OnLoad runs.
                this.Dirty = false;
                base.OnLoad(e);
            }
        }

        /// <summary>
        /// Before the page has loaded, nothing is written and an empty result is returned.
        /// Otherwise the base writes the page's parameters first; major errors return at once.
        /// While output 1 is locked, internal value 4 is also written to parameter 380 and its
        /// result is merged in with +=.
        /// </summary>
        public override WriteResult ApplyChanges()
        {
            WriteResult result;
            if (!base.WizardPageLoaded)
            {
                result = new WriteResult();
            }
            else
            {
                WriteResult result2 = base.ApplyChanges();
                if (result2.HasMajorErrors)
                {
                    result = result2;
                }
                else
                {
                    if (!this.dig1Panel.Enabled)
                    {
                        result2 += base.Wizard.WriteInternalValueToParameter(4L, 380, this.portNumber, false);
                    }
                    result = result2;
                }
            }
            return result;
        }

        /// <summary>
        /// While output 1 is locked, the pending change for parameter 380, labelled "Run", is
        /// listed ahead of the base page's changes.
        /// </summary>
        public override ArrayList GetPendingChanges()
        {
            ArrayList list = new ArrayList();
            if (!this.dig1Panel.Enabled)
            {
                list.AddRange(base.Wizard.GetPendingChangesForParameter(380, "Run", this.portNumber));
            }
            list.AddRange(base.GetPendingChanges());
            return list;
        }

        /// <summary>
        /// Runs the three combo handlers once with a null EventArgs, so the level boxes' enabled
        /// state and units labels match the cached values before the base initialises the page.
        /// </summary>
        public override void InitializePageParameters()
        {
            this.digout1ComboBox_SelectedIndexChanged(this, null);
            this.digout2ComboBox_SelectedIndexChanged(this, null);
            this.digout3ComboBox_SelectedIndexChanged(this, null);
            base.InitializePageParameters();
        }

        /// <summary>
        /// Runs on the worker thread until IndicatorUpdate is cleared.
        /// </summary>
        protected void IndicatorUpdater()
        {
            while (this.IndicatorUpdate)
            {
                string str;
                // A nonzero return means the read failed. The flag is cleared and any LastError
                // text is shown in a message box. Then continue re-tests the now-false flag, so
                // the loop ends without sleeping.
                if (base.DeviceAccessObj.GetParameterEngineerValueString(this.portNumber, 0xd9, out str) != 0)
                {
                    this.IndicatorUpdate = false;
                    if (base.DeviceAccessObj.LastError.Length > 0)
                    {
                        Interaction.MsgBox(base.DeviceAccessObj.LastError, MsgBoxStyle.OkOnly, null);
                    }
                    continue;
                }
                PictureBox indicator;
                // The rightmost character drives output 1, the next output 2 and the third from
                // the right output 3. For a string ending "101", outputs 1 and 3 turn LimeGreen
                // and output 2 turns Silver.
                if (Operators.CompareString(Conversions.ToString(str[str.Length - 1]), "0", false) == 0)
                {
                    indicator = this.DigOut1Indicator;
                    // The colour change is routed through SetBackColorPicBox because this code
                    // runs off the UI thread; the property is then reassigned with the same
                    // reference.
                    this.SetBackColorPicBox(ref indicator, Color.Silver);
                    this.DigOut1Indicator = indicator;
                }
                else
                {
                    indicator = this.DigOut1Indicator;
                    this.SetBackColorPicBox(ref indicator, Color.LimeGreen);
                    this.DigOut1Indicator = indicator;
                }
                if (Operators.CompareString(Conversions.ToString(str[str.Length - 2]), "0", false) == 0)
                {
                    indicator = this.DigOut2Indicator;
                    this.SetBackColorPicBox(ref indicator, Color.Silver);
                    this.DigOut2Indicator = indicator;
                }
                else
                {
                    indicator = this.DigOut2Indicator;
                    this.SetBackColorPicBox(ref indicator, Color.LimeGreen);
                    this.DigOut2Indicator = indicator;
                }
                if (Operators.CompareString(Conversions.ToString(str[str.Length - 3]), "0", false) == 0)
                {
                    indicator = this.DigOut3Indicator;
                    this.SetBackColorPicBox(ref indicator, Color.Silver);
                    this.DigOut3Indicator = indicator;
                }
                else
                {
                    indicator = this.DigOut3Indicator;
                    this.SetBackColorPicBox(ref indicator, Color.LimeGreen);
                    this.DigOut3Indicator = indicator;
                }
                // Sleeps 500 ms between polls, so indicators refresh about twice a second.
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// When called from another thread, the call is re-issued on the page's UI thread with
        /// Invoke, which blocks the caller until it runs. If the page has no window handle yet, the
        /// update is dropped. On the UI thread, the colour is set directly.
        /// </summary>
        protected void SetBackColorPicBox(ref PictureBox pic, Color ToColor)
        {
            if (pic.InvokeRequired)
            {
                if (base.IsHandleCreated)
                {
                    base.Invoke(new SetBackColorPicBox_Del(this.SetBackColorPicBox), new object[] { pic, ToColor });
                }
            }
            else
            {
                pic.BackColor = ToColor;
            }
        }

        /// <summary>
        /// Clears the loop flag, then waits up to 1000 ms (0x3e8) for the worker to finish. If it
        /// hasn't, Abort is attempted and any exception from it is discarded. The reference is
        /// nulled either way, so the next OnPageShow starts a fresh thread.
        /// </summary>
        public void CloseThread()
        {
            this.IndicatorUpdate = false;
            if (this.IndicatorThread != null)
            {
                if (!this.IndicatorThread.Join(0x3e8))
                {
                    try
                    {
                        this.IndicatorThread.Abort();
                    }
                    catch (Exception exception1)
                    {
                        ProjectData.SetProjectError(exception1);
                        Exception ex = exception1;
                        ProjectData.ClearProjectError();
                    }
                }
                this.IndicatorThread = null;
            }
        }

        /// <summary>
        /// The flag is set before the null check. If a previous worker is still alive, it keeps
        /// polling and no second thread is created.
        /// </summary>
        public override void OnPageShow()
        {
            this.IndicatorUpdate = true;
            if (this.IndicatorThread == null)
            {
                this.IndicatorThread = new Thread(new ThreadStart(this.IndicatorUpdater));
                // The worker takes the UI thread's culture, so text it produces matches the page's
                // language.
                this.IndicatorThread.CurrentUICulture = CultureInfo.CurrentUICulture;
                this.IndicatorThread.Start();
            }
        }

        /// <summary>
        /// Leaving the page stops the poll so no thread touches the controls while the page is
        /// hidden.
        /// </summary>
        public override void OnPageUnshow()
        {
            this.CloseThread();
        }

        /// <summary>
        /// Reads the cached parameter 380 rather than the combo. Internal values 10 to 15 give
        /// selection 9 to 14, which enables the level box; e.g. 12 gives 11, enabled, while 4 gives
        /// 3, disabled. Checked arithmetic throws on overflow.
        /// </summary>
        protected void digout1ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selection = checked(base.Wizard.GetCachedParameter(this.portNumber, (uint) 380).InternalValue - 1);
            if ((selection >= 9) & (selection <= 14))
            {
                this.digout1levelTextBox.Enabled = true;
                this.digout1levelLabel.Enabled = true;
            }
            else
            {
                this.digout1levelTextBox.Enabled = false;
                this.digout1levelLabel.Enabled = false;
            }
            // Units come from the combo's SelectedIndex, not from the cached value used above.
            this.Units1Label.Text = this.UnitsofIndex(this.digout1ComboBox.SelectedIndex);
        }

        /// <summary>
        /// Same rule as output 1, applied to the cached parameter 0x180 and output 2's level box
        /// and units label.
        /// </summary>
        protected void digout2ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selection = checked(base.Wizard.GetCachedParameter(this.portNumber, (uint) 0x180).InternalValue - 1);
            if ((selection >= 9) & (selection <= 14))
            {
                this.digout2levelTextBox.Enabled = true;
                this.digout2levelLabel.Enabled = true;
            }
            else
            {
                this.digout2levelTextBox.Enabled = false;
                this.digout2levelLabel.Enabled = false;
            }
            this.Units2Label.Text = this.UnitsofIndex(this.digout2ComboBox.SelectedIndex);
        }

        /// <summary>
        /// The family code is re-read on every call. Only the families that bind output 3 evaluate
        /// parameter 0x184; on others the hidden panel is left as OnLoad set it.
        /// </summary>
        private void digout3ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int familyCode;
            base.DeviceAccessObj.GetFamilyCode(this.portNumber, out familyCode);
            if ((((familyCode == 0x68) | (familyCode == 0x69)) | (familyCode == 0x6a)) | ((familyCode == 0x67) | (familyCode == 0x6f)))
            {
                int selection = checked(base.Wizard.GetCachedParameter(this.portNumber, (uint) 0x184).InternalValue - 1);
                if ((selection >= 9) & (selection <= 14))
                {
                    this.digout3levelTextBox.Enabled = true;
                    this.digout3levelLabel.Enabled = true;
                }
                else
                {
                    this.digout3levelTextBox.Enabled = false;
                    this.digout3levelLabel.Enabled = false;
                }
                this.Units3Label.Text = this.UnitsofIndex(this.digout3ComboBox.SelectedIndex);
            }
        }

        /// <summary>
        /// Maps indices 9 to 14 to a localised unit: 9 Hz, 10 and 11 Amps, 12 DegC, 13 Volts, 14
        /// Percent. Every other index, including -1 for no selection, gives an empty string; e.g.
        /// index 13 gives Volts.
        /// </summary>
        protected string UnitsofIndex(int index)
        {
            string hz = My.Resources.PF700VC_DigitalOut_Page2.Hz;
            string amps = My.Resources.PF700VC_DigitalOut_Page2.Amps;
            string str3 = My.Resources.PF700VC_DigitalOut_Page2.Amps;
            string degC = My.Resources.PF700VC_DigitalOut_Page2.DegC;
            string volts = My.Resources.PF700VC_DigitalOut_Page2.Volts;
            string percent = My.Resources.PF700VC_DigitalOut_Page2.Percent;
            string noUnits = "";
            switch (index)
            {
                case 9:
                    return hz;

                case 10:
                    return amps;

                case 11:
                    return str3;

                case 12:
                    return degC;

                case 13:
                    return volts;

                case 14:
                    return percent;
            }
            return noUnits;
        }

        private void offtime2Label_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Delegate matching SetBackColorPicBox, so the method can be passed to Invoke for the
        /// cross-thread call.
        /// </summary>
        protected delegate void SetBackColorPicBox_Del(ref PictureBox pic, Color ToColor);
    }
}
