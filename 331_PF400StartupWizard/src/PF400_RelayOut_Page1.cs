/*
 * Builds a wizard page that edits two relay outputs on one drive port: for each relay there is a
 * function combo box, a level text box, and on-time and off-time text boxes, each bound to a
 * parameter number. The constructor that takes the parent runs InitializeComponent through this()
 * and then copies the wizard's m_Port into all eight parameter controls. Each combo box property
 * setter wires SelectedIndexChanged to a handler. That handler asks EnumValues for a unit text and
 * a level range. It then either disables the level entry or passes the range to SetMinMax, which
 * clamps the cached value and the text box into it. OnLoad adds tooltips built from cached
 * parameter names and clears Dirty.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using RADrvWizardControls;
using global::PF400StartupWizard.My.Resources;

namespace PF400StartupWizard
{
    public partial class PF400_RelayOut_Page : WizardPage
    {
        #region CTOR
        /// <summary>
        /// Builds only the controls. Every parameter control keeps the PortNumber of 0 set in
        /// InitializeComponent, and this constructor does not set portNumber.
        /// </summary>
        public PF400_RelayOut_Page()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Chains to the parameterless constructor first, so the controls exist before their
        /// PortNumber is set. InitializeComponent writes 0 into each PortNumber, so running it
        /// afterwards would undo these assignments. The cast throws InvalidCastException if parent
        /// is not a PF400StartupWizard.
        /// </summary>
        public PF400_RelayOut_Page(TreeWizardForm parent):this()
        {
            
            // The port read here is the one OnLoad and SetMinMax later pass to GetCachedParameter
            // and SetCachedParameter, so it has to be in place before the page loads.
            this.portNumber = ((PF400StartupWizard)parent).m_Port;
            // All eight parameter controls (two combo boxes and six text boxes) get the same port.
            // A parameter control added to the page needs its own line here, or it stays on port
            // 0.
            relayout1levelTextBox.PortNumber = portNumber;
            relayout1ComboBox.PortNumber = portNumber;
            relay1offtimeTextBox.PortNumber = portNumber;
            relay1ontimeTextBox.PortNumber = portNumber;
            relay2offtimeTextBox.PortNumber = portNumber;
            relay2ontimeTextBox.PortNumber = portNumber;
            relayout2ComboBox.PortNumber = portNumber;
            relayout2levelTextBox.PortNumber = portNumber;
        }
        #endregion

        #region nested controls

        /// <summary>
        /// Each field below backs the property named in its AccessedThroughProperty attribute.
        /// InitializeComponent assigns controls through those properties, so setter logic such as
        /// the combo box event wiring runs at construction.
        /// </summary>
        [AccessedThroughProperty("titleLabel")]
        private Label _titleLabel;
        [AccessedThroughProperty("relayout1levelTextBox")]
        private ParameterTextBox _relayout1levelTextBox;
        /// <summary>
        /// Backing field for relay 1's function combo box. Assign it through relayout1ComboBox so
        /// that its SelectedIndexChanged handler moves with it.
        /// </summary>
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
        [AccessedThroughProperty("Panel1")]
        private Panel _Panel1;
        [AccessedThroughProperty("Label1")]
        private Label _Label1;
        [AccessedThroughProperty("line6")]
        private PictureBox _line6;
        [AccessedThroughProperty("Label2")]
        private Label _Label2;
        [AccessedThroughProperty("line4")]
        private PictureBox _line4;
        [AccessedThroughProperty("PictureBox4")]
        private PictureBox _PictureBox4;
        [AccessedThroughProperty("relayout2levelLabel")]
        private Label _relayout2levelLabel;
        [AccessedThroughProperty("relayout2ComboBox")]
        private ParameterComboBox _relayout2ComboBox;
        [AccessedThroughProperty("relayout2levelTextBox")]
        private ParameterTextBox _relayout2levelTextBox;
        [AccessedThroughProperty("relayoutlevel2Label")]
        private Label _relayoutlevel2Label;
        [AccessedThroughProperty("line5")]
        private PictureBox _line5;
        [AccessedThroughProperty("Label5")]
        private Label _Label5;
        [AccessedThroughProperty("relayout2Label")]
        private Label _relayout2Label;
        [AccessedThroughProperty("GroupBox1")]
        private GroupBox _GroupBox1;
        [AccessedThroughProperty("relay1offtimeLabel")]
        private Label _relay1offtimeLabel;
        [AccessedThroughProperty("relay1offtimeTextBox")]
        private ParameterTextBox _relay1offtimeTextBox;
        [AccessedThroughProperty("relay1offtimeLabel2")]
        private Label _relay1offtimeLabel2;
        [AccessedThroughProperty("relay1ontimeLabel")]
        private Label _relay1ontimeLabel;
        [AccessedThroughProperty("relay1ontimeTextBox")]
        private ParameterTextBox _relay1ontimeTextBox;
        [AccessedThroughProperty("relay1ontimeLabel2")]
        private Label _relay1ontimeLabel2;
        [AccessedThroughProperty("relay2offtimeLabel")]
        private Label _relay2offtimeLabel;
        [AccessedThroughProperty("relay2offtimeTextBox")]
        private ParameterTextBox _relay2offtimeTextBox;
        [AccessedThroughProperty("relay2offtimeLabel2")]
        private Label _relay2offtimeLabel2;
        [AccessedThroughProperty("relay2ontimeLabel")]
        private Label _relay2ontimeLabel;
        [AccessedThroughProperty("relay2ontimeTextBox")]
        private ParameterTextBox _relay2ontimeTextBox;
        [AccessedThroughProperty("relay2ontimeLabel2")]
        private Label _relay2ontimeLabel2;
        /// <summary>
        /// Container for every relay 1 control. Panel1 plays the same role for relay 2, and the
        /// page itself directly holds only these two panels and titleLabel.
        /// </summary>
        [AccessedThroughProperty("dig1Panel")]
        private Panel _dig1Panel;


        protected virtual Label titleLabel
        {
            get
            {
                return this._titleLabel;
            }
            // Synchronized makes this setter lock on the page instance, so two setters on the same
            // page do not run at once. The getters take no lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._titleLabel = value;
            }
        }
        /// <summary>
        /// ParameterTextBox for updating a parameter's internal value when the text 
        /// in the text box changes
        /// </summary>
        protected virtual ParameterTextBox relayout1levelTextBox
        {
            get
            {
                return this._relayout1levelTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._relayout1levelTextBox = value;
            }
        }
        /// <summary>
        /// ParameterComboBox for updating a parameter's internal value when the selected item
        /// in the combo box changes
        /// </summary>
        protected virtual ParameterComboBox relayout1ComboBox
        {
            get
            {
                return this._relayout1ComboBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A freshly created delegate still removes the earlier subscription, because
                // delegates with the same target and method compare equal.
                EventHandler handler = new EventHandler(this.digout1ComboBox_SelectedIndexChanged);
                ParameterComboBox relayout1ComboBox = this._relayout1ComboBox;
                // Unhooks the old combo box before replacing it, so a discarded control no longer
                // drives relay 1's level entry. The null check covers the first assignment from
                // InitializeComponent, when the field is still null.
                if (relayout1ComboBox != null)
                {
                    relayout1ComboBox.SelectedIndexChanged -= handler;
                }
                this._relayout1ComboBox = value;
                relayout1ComboBox = this._relayout1ComboBox;
                // Assigning null clears the field and leaves nothing subscribed.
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
                return this._relayout1levelLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._relayout1levelLabel = value;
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
        protected virtual PictureBox PictureBox3
        {
            get
            {
                return this._PictureBox3;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._PictureBox3 = value;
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
        protected virtual Label relayoutlevel1Label
        {
            get
            {
                return this._relayoutlevel1Label;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._relayoutlevel1Label = value;
            }
        }
        protected virtual Label relayout1Label
        {
            get
            {
                return this._relayout1Label;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._relayout1Label = value;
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
        protected virtual Panel Panel1
        {
            get
            {
                return this._Panel1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Panel1 = value;
            }
        }
        protected virtual Label Label1
        {
            get
            {
                return this._Label1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label1 = value;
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
        protected virtual Label Label2
        {
            get
            {
                return this._Label2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label2 = value;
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
        protected virtual Label relayout2levelLabel
        {
            get
            {
                return this._relayout2levelLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._relayout2levelLabel = value;
            }
        }
        /// <summary>
        /// ParameterComboBox for updating a parameter's internal value when the selected item
        /// in the combo box changes
        /// </summary>
        protected virtual ParameterComboBox relayout2ComboBox
        {
            get
            {
                return this._relayout2ComboBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same detach-then-attach pattern as relayout1ComboBox, pointing at relay 2's
                // handler instead.
                EventHandler handler = new EventHandler(this.relayout2ComboBox_SelectedIndexChanged);
                ParameterComboBox relayout2ComboBox = this._relayout2ComboBox;
                if (relayout2ComboBox != null)
                {
                    relayout2ComboBox.SelectedIndexChanged -= handler;
                }
                this._relayout2ComboBox = value;
                relayout2ComboBox = this._relayout2ComboBox;
                if (relayout2ComboBox != null)
                {
                    relayout2ComboBox.SelectedIndexChanged += handler;
                }
            }
        }
        /// <summary>
        /// ParameterTextBox for updating a parameter's internal value when the text 
        /// in the text box changes
        /// </summary>
        protected virtual ParameterTextBox relayout2levelTextBox
        {
            get
            {
                return this._relayout2levelTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._relayout2levelTextBox = value;
            }
        }
        protected virtual Label relayoutlevel2Label
        {
            get
            {
                return this._relayoutlevel2Label;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._relayoutlevel2Label = value;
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
        protected virtual Label relayout2Label
        {
            get
            {
                return this._relayout2Label;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._relayout2Label = value;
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
        protected virtual Label relay1offtimeLabel
        {
            get
            {
                return this._relay1offtimeLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._relay1offtimeLabel = value;
            }
        }
        /// <summary>
        /// ParameterTextBox for updating a parameter's internal value when the text 
        /// in the text box changes
        /// </summary>
        protected virtual ParameterTextBox relay1offtimeTextBox
        {
            get
            {
                return this._relay1offtimeTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._relay1offtimeTextBox = value;
            }
        }
        protected virtual Label relay1offtimeLabel2
        {
            get
            {
                return this._relay1offtimeLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._relay1offtimeLabel2 = value;
            }
        }
        protected virtual Label relay1ontimeLabel
        {
            get
            {
                return this._relay1ontimeLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._relay1ontimeLabel = value;
            }
        }
        /// <summary>
        /// ParameterTextBox for updating a parameter's internal value when the text 
        /// in the text box changes
        /// </summary>
        protected virtual ParameterTextBox relay1ontimeTextBox
        {
            get
            {
                return this._relay1ontimeTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._relay1ontimeTextBox = value;
            }
        }
        protected virtual Label relay1ontimeLabel2
        {
            get
            {
                return this._relay1ontimeLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._relay1ontimeLabel2 = value;
            }
        }
        protected virtual Label relay2offtimeLabel
        {
            get
            {
                return this._relay2offtimeLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._relay2offtimeLabel = value;
            }
        }
        /// <summary>
        /// ParameterTextBox for updating a parameter's internal value when the text 
        /// in the text box changes
        /// </summary>
        protected virtual ParameterTextBox relay2offtimeTextBox
        {
            get
            {
                return this._relay2offtimeTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._relay2offtimeTextBox = value;
            }
        }
        protected virtual Label relay2offtimeLabel2
        {
            get
            {
                return this._relay2offtimeLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._relay2offtimeLabel2 = value;
            }
        }
        protected virtual Label relay2ontimeLabel
        {
            get
            {
                return this._relay2ontimeLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._relay2ontimeLabel = value;
            }
        }
        /// <summary>
        /// ParameterTextBox for updating a parameter's internal value when the text 
        /// in the text box changes
        /// </summary>
        protected virtual ParameterTextBox relay2ontimeTextBox
        {
            get
            {
                return this._relay2ontimeTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._relay2ontimeTextBox = value;
            }
        }
        protected virtual Label relay2ontimeLabel2
        {
            get
            {
                return this._relay2ontimeLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._relay2ontimeLabel2 = value;
            }
        }
        protected virtual Panel dig1Panel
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
        #endregion

        /// <summary>
        /// Creates every control, applies the localized layout and text from the page's resources,
        /// sets the parameter numbers and nests each relay's controls in its own panel. BeginInit
        /// and SuspendLayout at the start pair with EndInit, ResumeLayout and PerformLayout at the
        /// end, so layout runs once after all properties are set. Relay 1 uses parameters 0x37,
        /// 0x38, 0x3a and 0x3b, and relay 2 uses 60, 0x3d, 0x3f and 0x40. Each time and level box
        /// starts with bounds "0" to "0" and OverrideParameterBounds false, and PortNumber 0 is
        /// replaced later by the constructor that takes the parent.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PF400_RelayOut_Page));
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
            relay1offtimeLabel = new Label();
            relay1offtimeTextBox = new ParameterTextBox();
            relay1offtimeLabel2 = new Label();
            relay1ontimeLabel = new Label();
            relay1ontimeTextBox = new ParameterTextBox();
            relay1ontimeLabel2 = new Label();
            Panel1 = new Panel();
            relay2offtimeLabel = new Label();
            relay2offtimeTextBox = new ParameterTextBox();
            relay2offtimeLabel2 = new Label();
            relay2ontimeLabel = new Label();
            relay2ontimeTextBox = new ParameterTextBox();
            relay2ontimeLabel2 = new Label();
            Label1 = new Label();
            line6 = new PictureBox();
            Label2 = new Label();
            line4 = new PictureBox();
            PictureBox4 = new PictureBox();
            relayout2levelLabel = new Label();
            relayout2ComboBox = new ParameterComboBox();
            relayout2levelTextBox = new ParameterTextBox();
            relayoutlevel2Label = new Label();
            line5 = new PictureBox();
            Label5 = new Label();
            relayout2Label = new Label();
            GroupBox1 = new GroupBox();
            ((ISupportInitialize)this.PictureBox3).BeginInit();
            ((ISupportInitialize)this.line1).BeginInit();
            ((ISupportInitialize)this.line2).BeginInit();
            ((ISupportInitialize)this.line3).BeginInit();
            dig1Panel.SuspendLayout();
            Panel1.SuspendLayout();
            ((ISupportInitialize)this.line6).BeginInit();
            ((ISupportInitialize)this.line4).BeginInit();
            ((ISupportInitialize)this.PictureBox4).BeginInit();
            ((ISupportInitialize)this.line5).BeginInit();
            SuspendLayout();
            // 
            // titleLabel
            // 
            resources.ApplyResources(titleLabel, "titleLabel");
            titleLabel.Name = "titleLabel";
            // 
            // relayout1levelTextBox
            // 
            this.relayout1levelTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(relayout1levelTextBox, "relayout1levelTextBox");
            this.relayout1levelTextBox.Name = "relayout1levelTextBox";
            this.relayout1levelTextBox.OverrideParameterBounds = false;
            this.relayout1levelTextBox.ParameterNumber = 0x38;
            this.relayout1levelTextBox.PortNumber = 0;
            this.relayout1levelTextBox.UserEngMaxValue = "0";
            this.relayout1levelTextBox.UserEngMinValue = "0";
            this.relayout1levelTextBox.UserInternalMaxValue = 0;
            this.relayout1levelTextBox.UserInternalMinValue = 0;
            // 
            // relayout1ComboBox
            // 
            this.relayout1ComboBox.AllowReserved = false;
            this.relayout1ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.relayout1ComboBox.HideReserved = true;
            this.relayout1ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.relayout1ComboBox, "relayout1ComboBox");
            this.relayout1ComboBox.Name = "relayout1ComboBox";
            this.relayout1ComboBox.ParameterNumber = 0x37;
            this.relayout1ComboBox.PortNumber = 0;
            this.relayout1ComboBox.SelectedEnum = -1;
            // 
            // relayout1levelLabel
            // 
            resources.ApplyResources(relayout1levelLabel, "relayout1levelLabel");
            relayout1levelLabel.Name = "relayout1levelLabel";
            // 
            // relayout1Label
            // 
            resources.ApplyResources(relayout1Label, "relayout1Label");
            relayout1Label.Name = "relayout1Label";
            // 
            // GroupBox2
            // 
            resources.ApplyResources(GroupBox2, "GroupBox2");
            GroupBox2.Name = "GroupBox2";
            GroupBox2.TabStop = false;
            // 
            // PictureBox3
            // 
            resources.ApplyResources(PictureBox3, "PictureBox3");
            PictureBox3.Name = "PictureBox3";
            PictureBox3.TabStop = false;
            // 
            // line1
            // 
            this.line1.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(this.line1, "line1");
            this.line1.Name = "line1";
            this.line1.TabStop = false;
            // 
            // dig1no
            // 
            resources.ApplyResources(dig1no, "dig1no");
            dig1no.Name = "dig1no";
            // 
            // line2
            // 
            this.line2.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(this.line2, "line2");
            this.line2.Name = "line2";
            this.line2.TabStop = false;
            // 
            // dig1com
            // 
            resources.ApplyResources(dig1com, "dig1com");
            dig1com.Name = "dig1com";
            // 
            // line3
            // 
            this.line3.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(this.line3, "line3");
            this.line3.Name = "line3";
            this.line3.TabStop = false;
            // 
            // dig1nc
            // 
            resources.ApplyResources(dig1nc, "dig1nc");
            dig1nc.Name = "dig1nc";
            // 
            // relayoutlevel1Label
            // 
            resources.ApplyResources(relayoutlevel1Label, "relayoutlevel1Label");
            relayoutlevel1Label.Name = "relayoutlevel1Label";
            // 
            // dig1Panel
            // 
            resources.ApplyResources(dig1Panel, "dig1Panel");
            dig1Panel.Controls.Add(relay1offtimeLabel);
            dig1Panel.Controls.Add(this.relay1offtimeTextBox);
            dig1Panel.Controls.Add(relay1offtimeLabel2);
            dig1Panel.Controls.Add(relay1ontimeLabel);
            dig1Panel.Controls.Add(this.relay1ontimeTextBox);
            dig1Panel.Controls.Add(relay1ontimeLabel2);
            dig1Panel.Controls.Add(dig1nc);
            dig1Panel.Controls.Add(this.line3);
            dig1Panel.Controls.Add(dig1no);
            dig1Panel.Controls.Add(this.line1);
            dig1Panel.Controls.Add(PictureBox3);
            dig1Panel.Controls.Add(relayout1levelLabel);
            dig1Panel.Controls.Add(this.relayout1ComboBox);
            dig1Panel.Controls.Add(this.relayout1levelTextBox);
            dig1Panel.Controls.Add(relayoutlevel1Label);
            dig1Panel.Controls.Add(this.line2);
            dig1Panel.Controls.Add(dig1com);
            dig1Panel.Controls.Add(relayout1Label);
            dig1Panel.Controls.Add(GroupBox2);
            dig1Panel.Name = "dig1Panel";
            // 
            // relay1offtimeLabel
            // 
            resources.ApplyResources(relay1offtimeLabel, "relay1offtimeLabel");
            relay1offtimeLabel.Name = "relay1offtimeLabel";
            // 
            // relay1offtimeTextBox
            // 
            this.relay1offtimeTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(relay1offtimeTextBox, "relay1offtimeTextBox");
            this.relay1offtimeTextBox.Name = "relay1offtimeTextBox";
            this.relay1offtimeTextBox.OverrideParameterBounds = false;
            this.relay1offtimeTextBox.ParameterNumber = 0x3b;
            this.relay1offtimeTextBox.PortNumber = 0;
            this.relay1offtimeTextBox.UserEngMaxValue = "0";
            this.relay1offtimeTextBox.UserEngMinValue = "0";
            this.relay1offtimeTextBox.UserInternalMaxValue = 0;
            this.relay1offtimeTextBox.UserInternalMinValue = 0;
            // 
            // relay1offtimeLabel2
            // 
            resources.ApplyResources(relay1offtimeLabel2, "relay1offtimeLabel2");
            relay1offtimeLabel2.Name = "relay1offtimeLabel2";
            // 
            // relay1ontimeLabel
            // 
            resources.ApplyResources(relay1ontimeLabel, "relay1ontimeLabel");
            relay1ontimeLabel.Name = "relay1ontimeLabel";
            // 
            // relay1ontimeTextBox
            // 
            this.relay1ontimeTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(relay1ontimeTextBox, "relay1ontimeTextBox");
            this.relay1ontimeTextBox.Name = "relay1ontimeTextBox";
            this.relay1ontimeTextBox.OverrideParameterBounds = false;
            this.relay1ontimeTextBox.ParameterNumber = 0x3a;
            this.relay1ontimeTextBox.PortNumber = 0;
            this.relay1ontimeTextBox.UserEngMaxValue = "0";
            this.relay1ontimeTextBox.UserEngMinValue = "0";
            this.relay1ontimeTextBox.UserInternalMaxValue = 0;
            this.relay1ontimeTextBox.UserInternalMinValue = 0;
            // 
            // relay1ontimeLabel2
            // 
            resources.ApplyResources(relay1ontimeLabel2, "relay1ontimeLabel2");
            relay1ontimeLabel2.Name = "relay1ontimeLabel2";
            // 
            // Panel1
            // 
            resources.ApplyResources(Panel1, "Panel1");
            Panel1.Controls.Add(relay2offtimeLabel);
            Panel1.Controls.Add(this.relay2offtimeTextBox);
            Panel1.Controls.Add(relay2offtimeLabel2);
            Panel1.Controls.Add(relay2ontimeLabel);
            Panel1.Controls.Add(this.relay2ontimeTextBox);
            Panel1.Controls.Add(relay2ontimeLabel2);
            Panel1.Controls.Add(Label1);
            Panel1.Controls.Add(this.line6);
            Panel1.Controls.Add(Label2);
            Panel1.Controls.Add(this.line4);
            Panel1.Controls.Add(PictureBox4);
            Panel1.Controls.Add(relayout2levelLabel);
            Panel1.Controls.Add(this.relayout2ComboBox);
            Panel1.Controls.Add(this.relayout2levelTextBox);
            Panel1.Controls.Add(relayoutlevel2Label);
            Panel1.Controls.Add(this.line5);
            Panel1.Controls.Add(Label5);
            Panel1.Controls.Add(relayout2Label);
            Panel1.Controls.Add(GroupBox1);
            Panel1.Name = "Panel1";
            // 
            // relay2offtimeLabel
            // 
            resources.ApplyResources(relay2offtimeLabel, "relay2offtimeLabel");
            relay2offtimeLabel.Name = "relay2offtimeLabel";
            // 
            // relay2offtimeTextBox
            // 
            this.relay2offtimeTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(relay2offtimeTextBox, "relay2offtimeTextBox");
            this.relay2offtimeTextBox.Name = "relay2offtimeTextBox";
            this.relay2offtimeTextBox.OverrideParameterBounds = false;
            this.relay2offtimeTextBox.ParameterNumber = 0x40;
            this.relay2offtimeTextBox.PortNumber = 0;
            this.relay2offtimeTextBox.UserEngMaxValue = "0";
            this.relay2offtimeTextBox.UserEngMinValue = "0";
            this.relay2offtimeTextBox.UserInternalMaxValue = 0;
            this.relay2offtimeTextBox.UserInternalMinValue = 0;
            // 
            // relay2offtimeLabel2
            // 
            resources.ApplyResources(relay2offtimeLabel2, "relay2offtimeLabel2");
            relay2offtimeLabel2.Name = "relay2offtimeLabel2";
            // 
            // relay2ontimeLabel
            // 
            resources.ApplyResources(relay2ontimeLabel, "relay2ontimeLabel");
            relay2ontimeLabel.Name = "relay2ontimeLabel";
            // 
            // relay2ontimeTextBox
            // 
            this.relay2ontimeTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(relay2ontimeTextBox, "relay2ontimeTextBox");
            this.relay2ontimeTextBox.Name = "relay2ontimeTextBox";
            this.relay2ontimeTextBox.OverrideParameterBounds = false;
            this.relay2ontimeTextBox.ParameterNumber = 0x3f;
            this.relay2ontimeTextBox.PortNumber = 0;
            this.relay2ontimeTextBox.UserEngMaxValue = "0";
            this.relay2ontimeTextBox.UserEngMinValue = "0";
            this.relay2ontimeTextBox.UserInternalMaxValue = 0;
            this.relay2ontimeTextBox.UserInternalMinValue = 0;
            // 
            // relay2ontimeLabel2
            // 
            resources.ApplyResources(relay2ontimeLabel2, "relay2ontimeLabel2");
            relay2ontimeLabel2.Name = "relay2ontimeLabel2";
            // 
            // Label1
            // 
            resources.ApplyResources(Label1, "Label1");
            Label1.Name = "Label1";
            // 
            // line6
            // 
            this.line6.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(this.line6, "line6");
            this.line6.Name = "line6";
            this.line6.TabStop = false;
            // 
            // Label2
            // 
            resources.ApplyResources(Label2, "Label2");
            Label2.Name = "Label2";
            // 
            // line4
            // 
            this.line4.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(this.line4, "line4");
            this.line4.Name = "line4";
            this.line4.TabStop = false;
            // 
            // PictureBox4
            // 
            resources.ApplyResources(PictureBox4, "PictureBox4");
            PictureBox4.Name = "PictureBox4";
            PictureBox4.TabStop = false;
            // 
            // relayout2levelLabel
            // 
            resources.ApplyResources(relayout2levelLabel, "relayout2levelLabel");
            relayout2levelLabel.Name = "relayout2levelLabel";
            // 
            // relayout2ComboBox
            // 
            this.relayout2ComboBox.AllowReserved = false;
            this.relayout2ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.relayout2ComboBox.HideReserved = true;
            this.relayout2ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.relayout2ComboBox, "relayout2ComboBox");
            this.relayout2ComboBox.Name = "relayout2ComboBox";
            this.relayout2ComboBox.ParameterNumber = 60;
            this.relayout2ComboBox.PortNumber = 0;
            this.relayout2ComboBox.SelectedEnum = -1;
            // 
            // relayout2levelTextBox
            // 
            this.relayout2levelTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(relayout2levelTextBox, "relayout2levelTextBox");
            this.relayout2levelTextBox.Name = "relayout2levelTextBox";
            this.relayout2levelTextBox.OverrideParameterBounds = false;
            this.relayout2levelTextBox.ParameterNumber = 0x3d;
            this.relayout2levelTextBox.PortNumber = 0;
            this.relayout2levelTextBox.UserEngMaxValue = "0";
            this.relayout2levelTextBox.UserEngMinValue = "0";
            this.relayout2levelTextBox.UserInternalMaxValue = 0;
            this.relayout2levelTextBox.UserInternalMinValue = 0;
            // 
            // relayoutlevel2Label
            // 
            resources.ApplyResources(relayoutlevel2Label, "relayoutlevel2Label");
            relayoutlevel2Label.Name = "relayoutlevel2Label";
            // 
            // line5
            // 
            this.line5.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(this.line5, "line5");
            this.line5.Name = "line5";
            this.line5.TabStop = false;
            // 
            // Label5
            // 
            resources.ApplyResources(Label5, "Label5");
            Label5.Name = "Label5";
            // 
            // relayout2Label
            // 
            resources.ApplyResources(relayout2Label, "relayout2Label");
            relayout2Label.Name = "relayout2Label";
            // 
            // GroupBox1
            // 
            resources.ApplyResources(GroupBox1, "GroupBox1");
            GroupBox1.Name = "GroupBox1";
            GroupBox1.TabStop = false;
            // 
            // PF400_RelayOut_Page
            // 
            Controls.Add(Panel1);
            Controls.Add(dig1Panel);
            Controls.Add(titleLabel);
            Name = "PF400_RelayOut_Page";
            resources.ApplyResources(this, "$this");
            ((ISupportInitialize)this.PictureBox3).EndInit();
            ((ISupportInitialize)this.line1).EndInit();
            ((ISupportInitialize)this.line2).EndInit();
            ((ISupportInitialize)this.line3).EndInit();
            dig1Panel.ResumeLayout(false);
            dig1Panel.PerformLayout();
            Panel1.ResumeLayout(false);
            Panel1.PerformLayout();
            ((ISupportInitialize)this.line6).EndInit();
            ((ISupportInitialize)this.line4).EndInit();
            ((ISupportInitialize)this.PictureBox4).EndInit();
            ((ISupportInitialize)this.line5).EndInit();
            ResumeLayout(false);

        }


        // overrides ================================================

        protected override void Dispose(bool disposing)
        {
            // components stays null unless something assigns it, so the check keeps Dispose from
            // throwing. base.Dispose runs for both the disposing and the finalizer path.
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }
        protected override void OnLoad(EventArgs e)
        {

            // In the designer there is no running wizard to cast or cached parameters to read, so
            // the page skips all setup and only calls base.OnLoad.
            if (this.DesignMode)
            {
                base.OnLoad(e);
                return;
            }
            // The line picture boxes have a FixedSingle border. Forcing their height to 2 at run
            // time draws them as thin rules, whatever height the resources gave them.
            this.line1.Height = 2;
            this.line2.Height = 2;
            this.line3.Height = 2;
            this.line4.Height = 2;
            this.line5.Height = 2;
            this.line6.Height = 2;

            // Wizard is cast to RADrvAPIForm, which throws if the hosting wizard is another type.
            // SetMinMax uses the same cast.
            RADrvAPIForm wizard = (RADrvAPIForm)this.Wizard;
            // Each tooltip pairs a label with its parameter's cached name, for example "[P55 -
            // name]". The hex numbers passed equal the decimal numbers in the text (0x37 = 55,
            // 0x3a = 58, 0x40 = 64) and match the ParameterNumber of the control next to each
            // label.
            wizard.WizardToolTip.SetToolTip(this.relayout1Label, "[P55 - " + wizard.GetCachedParameter(this.portNumber, 0x37).pi.strName + "]");
            wizard.WizardToolTip.SetToolTip(this.relayout1levelLabel, "[P56 - " + wizard.GetCachedParameter(this.portNumber, 0x38).pi.strName + "]");
            wizard.WizardToolTip.SetToolTip(this.relay1ontimeLabel, "[P58 - " + wizard.GetCachedParameter(this.portNumber, 0x3a).pi.strName + "]");
            wizard.WizardToolTip.SetToolTip(this.relay1offtimeLabel, "[P59 - " + wizard.GetCachedParameter(this.portNumber, 0x3b).pi.strName + "]");
            wizard.WizardToolTip.SetToolTip(this.relayout2Label, "[P60 - " + wizard.GetCachedParameter(this.portNumber, 60).pi.strName + "]");
            wizard.WizardToolTip.SetToolTip(this.relayout2levelLabel, "[P61 - " + wizard.GetCachedParameter(this.portNumber, 0x3d).pi.strName + "]");
            wizard.WizardToolTip.SetToolTip(this.relay2ontimeLabel, "[P63 - " + wizard.GetCachedParameter(this.portNumber, 0x3f).pi.strName + "]");
            wizard.WizardToolTip.SetToolTip(this.relay2offtimeLabel, "[P64 - " + wizard.GetCachedParameter(this.portNumber, 0x40).pi.strName + "]");

            this.Dirty = false; //prevents spurious "dirty" checking

            // Turned on only for the two level boxes, whose UserEngMaxValue and UserEngMinValue
            // SetMinMax rewrites for each relay function. The four time boxes keep the designer
            // value false.
            this.relayout1levelTextBox.OverrideParameterBounds = true;
            this.relayout2levelTextBox.OverrideParameterBounds = true;
            // base.OnLoad runs last, after the line heights, tooltips, Dirty flag and bound flags
            // have all been set.
            base.OnLoad(e);
        }
        /// <summary>
        /// Runs relay 1's handler directly, so its unit text, enabled state and level range match
        /// the current selection before base.InitializePageParameters runs. The handler reads
        /// neither sender nor e, so passing this and null does not change its result.
        /// </summary>
        public override void InitializePageParameters()
        {

            digout1ComboBox_SelectedIndexChanged(this, null);
            base.InitializePageParameters();
        }

        // Updates the Max and Min of a Textbox based on a pre specified new max or min. If the
        // current parameter value lies outside the new range, it is clamped to the nearest bound
        // before the range is applied.
        protected void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
        {
            double val;
            RADrvAPIForm wizard = (RADrvAPIForm)this.Wizard;

            // A ParameterNumber of 0 or less means the box is not bound to a parameter. In that
            // case nothing changes, not even the stored range.
            if (myTextBox.ParameterNumber > 0)
            {

                val = Convert.ToDouble(wizard.GetCachedParameter(
                    this.portNumber,
                    myTextBox.ParameterNumber).piEng.strEngValue);

                // Example: relay function 6 gives newMax "320" and newMin "0". A cached value of
                // 400 takes this branch: the error provider shows NewMaxChange formatted with 400
                // and 320, the box shows 320 and the cache is set to 320. A value equal to a bound
                // is kept as it is.
                if (val > Convert.ToDouble(newMax))
                {
                    // The message is formatted before the cache is overwritten, so {0} receives
                    // the old value and {1} the new bound.
                    wizard.WizardInfoProvider.SetError(myTextBox, string.Format(PF400_RelayOut_Page2.NewMaxChange,
                        wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue,
                        newMax));
                    // Both the text and the cache are written, so the box and the value the wizard
                    // holds agree.
                    myTextBox.Text = newMax;
                    wizard.SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMax);
                }
                else if (val < Convert.ToDouble(newMin))
                {
                    // Mirror of the max branch. Its message is also formatted from the old cached
                    // value before newMin replaces it.
                    wizard.WizardInfoProvider.SetError(myTextBox, string.Format(PF400_RelayOut_Page2.NewMinChange,
                        wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue,
                        newMin));
                    myTextBox.Text = newMin;
                    wizard.SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMin);
                }
                // The range is applied in every case, after any clamp, so the stored value already
                // lies inside the new bounds when they take effect.
                myTextBox.UserEngMaxValue = newMax;
                myTextBox.UserEngMinValue = newMin;
            }
        }

        // if user changed the relay function, show the matching unit for
        // the level and apply the level range that belongs to it; functions
        // without a level disable the level entry
        protected void digout1ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // nMin, nMax and sUnitType are filled by EnumValues through ref. EnumValues overwrites
            // all three on every path, so these starting values never survive.
            int nMin = 0;
            int nMax = 0;
            string sUnitType = "";
            // get the engineering unit in text format
            EnumValues(relayout1ComboBox.SelectedEnum, ref sUnitType, ref nMin, ref nMax);
            relayoutlevel1Label.Text = sUnitType;

            // An empty unit means the selected function has no level. This covers any value
            // EnumValues does not list, including -1 for no selection, so the level entry is
            // disabled and its range is left as it was. Function 12 yields a single space, which
            // is not empty, so its level entry stays enabled with a range of 0 to 1.
            if (relayoutlevel1Label.Text == "")
            {
                relayout1levelTextBox.Enabled = false;
                relayout1levelLabel.Enabled = false;
                return;
            }
            else
            {
                // Re-enabled here because an earlier selection without a level may have disabled
                // them.
                relayout1levelTextBox.Enabled = true;
                relayout1levelLabel.Enabled = true;
                // update the value in the text box after setting new parameter bounds
                ParameterTextBox levelTextBox = this.relayout1levelTextBox;
                // SetMinMax takes the box by ref, so it is copied into a local and written back
                // through the property. The instance itself is not replaced, so the write-back
                // reassigns the same control. Arguments go max first: function 8 passes "815" and
                // then "0".
                SetMinMax(ref levelTextBox, nMax.ToString(), nMin.ToString());
                this.relayout1levelTextBox = levelTextBox;
            }
        }


        /// <summary>
        /// Relay 2's counterpart of digout1ComboBox_SelectedIndexChanged, driving
        /// relayout2levelTextBox, relayout2levelLabel and relayoutlevel2Label. Keep the two
        /// handlers in step when either one changes.
        /// </summary>
        private void relayout2ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int nMin = 0;
            int nMax = 0;
            string sUnitType = "";
            // get the engineering unit in text format
            EnumValues(relayout2ComboBox.SelectedEnum, ref sUnitType, ref nMin, ref nMax);
            relayoutlevel2Label.Text = sUnitType;

            // Same empty-unit rule as relay 1: functions EnumValues does not list disable relay
            // 2's level entry and keep its previous range.
            if (relayoutlevel2Label.Text == "")
            {
                relayout2levelTextBox.Enabled = false;
                relayout2levelLabel.Enabled = false;
                return;
            }
            else
            {
                // Re-enabled for the same reason as relay 1, since an earlier selection without a
                // level may have disabled them.
                relayout2levelTextBox.Enabled = true;
                relayout2levelLabel.Enabled = true;
                // update the value in the text box after setting new parameter bounds
                ParameterTextBox levelTextBox = this.relayout2levelTextBox;
                // Applies the function's range to parameter 0x3d through SetMinMax, clamping the
                // cached level if it lies outside the range.
                SetMinMax(ref levelTextBox, nMax.ToString(), nMin.ToString());
                this.relayout2levelTextBox = levelTextBox;
            }
        }

        // Sets the unit description and level range based upon the enum value
        protected void EnumValues(int enumval, ref string sEnum, ref int nMinValue, ref int nMaxValue)
        {
            // Maps a relay function value to a unit string and a level range. Only 6, 7, 8, 9, 10
            // and 12 have a level, and every other value returns an empty unit and 0 to 0. Both
            // percent strings come from the same PF400_RelayOut_Page2.Percent text.
            string sHz = PF400_RelayOut_Page2.Hz;
            string sPercent_WRIST = PF400_RelayOut_Page2.Percent;
            string sVoltWrist = PF400_RelayOut_Page2.Volts;
            string sPercent_index = PF400_RelayOut_Page2.Percent;
            string sDegrees_index = PF400_RelayOut_Page2.Degrees;
            // A single space rather than an empty string, so callers treat this function as having
            // a level while the unit label shows no visible text.
            string sTRUE = " ";
            // Value table: 6 gives Hz with 0 to 320, 7 gives percent with 0 to 180, 8 gives volts
            // with 0 to 815, 9 gives percent with 0 to 100, 10 gives degrees with 0 to 180, and 12
            // gives 0 to 1. The minimum is 0 in every case.
            if (enumval == 6)
            {
                sEnum = sHz;
                nMinValue = 0;
                nMaxValue = 320;
            }
            else if (enumval == 7)
            {
                sEnum = sPercent_WRIST;
                nMinValue = 0;
                nMaxValue = 180;
            }
            else if (enumval == 8)
            {
                sEnum = sVoltWrist;
                nMinValue = 0;
                nMaxValue = 815;
            }
            else if (enumval == 9)
            {
                sEnum = sPercent_index;
                nMinValue = 0;
                nMaxValue = 100;
            }
            else if (enumval == 10)
            {
                sEnum = sDegrees_index;
                nMinValue = 0;
                nMaxValue = 180;
            }
            else if (enumval == 12)
            {
                sEnum = sTRUE;
                nMinValue = 0;
                nMaxValue = 1;
            }
            else
            {
                // An empty unit is the signal both handlers use to disable the level entry. All
                // three outputs are set here too, so the ref arguments never keep a caller's
                // earlier values.
                sEnum = "";
                nMinValue = 0;
                nMaxValue = 0;
            }


        }
    }
}
