/*
 * Binds drive parameters to text boxes and combo boxes on a single wizard page and feeds ramp and
 * maximum-frequency values into the owning PF525StepLogicWizard. The constructor assigns each
 * control its parameter number and port. OnLoad copies the initial values to the wizard, builds
 * tooltips and sets init_done, which the TextChanged handlers need before they forward edits.
 * Combo boxes are filled lazily, and a per-box _loaded flag records when filling is done. Three
 * buttons apply preset selections. Selection changes rerun duplicate checks that post messages
 * through the error provider against labels looked up in CBToLabelDictionary.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using RADrvWizardControls;
using ZenmeTro;
using CommonSetPage2 = PF525StepLogicWizard.My.Resources.CommonSetPage2;

namespace PF525StepLogicWizard
{
    /// <summary>
    /// Dirty, Wizard, IsPageLegal and portNumber are not declared in this class, so they come from
    /// WizardPage; the button handlers and OnLoad depend on them.
    /// </summary>
    public class CommonSettings : WizardPage
    {
        private Label label12;
        private ParameterTextBox Decel2TextBox;
        private ParameterTextBox Decel1TextBox;
        private ParameterTextBox Accel2TextBox;
        private Label label1;
        private ParameterTextBox MaxFreqTextBox;
        private Label label8;
        /// <summary>
        /// Component Designer
        /// </summary>
        private System.ComponentModel.IContainer components;




        /// <summary>
        /// Holds the constructor's parent cast to the concrete wizard; the cast throws
        /// InvalidCastException if the page is built with any other TreeWizardForm type. OnLoad and
        /// the TextChanged handlers write ramp and frequency values into it.
        /// </summary>
        private PF525StepLogicWizard m_Wizard;
        private Label lblSpeedRef1;
        private Label label17;
        private Label label18;
        private Label label6;
        private Label label7;
        private Label relayout2label;
        private Label relayout1label;
        private Label optoout1label;
        private Label digin5label;
        private Label digin2label;
        private Label digin6label;
        private GroupBox groupBox3;
        private Label accel2label;
        private Label maxfreqlabel;
        private Label decel1label;
        private Label decel2label;
        private Label label33;
        private Label digin3label;
        private Label AccelLbl;
        private ParameterTextBox Accel1TextBox;
        private Button SetSpeedRefBtn;
        private Button SetDigitalInBtn;
        private Button SetDigitalOutBtn;
        private ParameterComboBox SpeedRefComboBox;
        private ParameterComboBox DigitalIn2ComboBox;
        private ParameterComboBox DigitalIn3ComboBox;
        private ParameterComboBox DigitalIn6ComboBox;
        private ParameterComboBox DigitalIn5ComboBox;
        private ParameterComboBox RelayOut1ComboBox;
        private ParameterComboBox RelayOut2ComboBox;
        private ParameterComboBox OptoOut1ComboBox;

        /// <summary>
        /// SetSpeedRefBtn selects this enum in the first speed reference box.
        /// SpeedRefComboBox_SelectionChangeCommitted requires at least one of the three speed
        /// reference boxes to hold it.
        /// </summary>
        private readonly int SPEED_REF_STEP_LOGIC_ENUM = 13;
        /// <summary>
        /// Stays false until OnLoad completes with a non-empty Accel1TextBox. While it is false,
        /// every TextChanged handler returns at once, so text set during loading reaches the wizard
        /// only through OnLoad's explicit copy.
        /// </summary>
        private bool init_done = false;
        /// <summary>
        /// Each _loaded flag becomes true when LoadParameterComboBox returns true or when its box
        /// receives focus. Once it is true, the matching Set button skips reloading that box.
        /// SpeedRef2ComboBox and SpeedRef3ComboBox have no flag.
        /// </summary>
        private bool SpeedRefComboBox_loaded = false;
        private bool DigitalIn2ComboBox_loaded = false;
        private bool DigitalIn3ComboBox_loaded = false;
        private bool DigitalIn5ComboBox_loaded = false;
        private bool DigitalIn6ComboBox_loaded = false;
        private bool DigitalIn7ComboBox_loaded = false;
        private bool DigitalIn8ComboBox_loaded = false;
        private Label label4;
        private Label label5;
        private ParameterComboBox SpeedRef2ComboBox;
        private Label lblSpeedRef2;
        private ParameterComboBox SpeedRef3ComboBox;
        private Label lblSpeedRef3;
        private Label digin7label;
        private ParameterComboBox DigitalIn7ComboBox;
        private Label digin8label;
        private ParameterComboBox DigitalIn8ComboBox;
        private ParameterComboBox OptoOut2ComboBox;
        private Label optoout2label;
        private GroupBox groupBox2;
        private GroupBox groupBox1;
        private bool RelayOut1ComboBox_loaded = false;
        private bool RelayOut2ComboBox_loaded = false;
        private bool OptoOut1ComboBox_loaded = false;
        private Label lblSpeedRef12;
        private Label lblSpeedRef22;
        private Label lblSpeedRef32;
        private bool OptoOut2ComboBox_loaded = false;
        private Label lblDigIn2Err;
        private Label lblDigIn3Err;
        private Label lblDigIn5Err;
        private Label lblDigIn6Err;
        private Label lblDigIn7Err;
        private Label lblDigIn8Err;
        private Label lblSelectStepLogic;
        /// <summary>
        /// Maps each speed reference and digital input box to the label that carries its duplicate
        /// error. A box absent from this map gets no error label, because TryGetValue then leaves
        /// errLabel null.
        /// </summary>
        private Dictionary<ParameterComboBox, Label> CBToLabelDictionary = new Dictionary<ParameterComboBox, Label>();

        /// <summary>
        /// InitializeComponent must run first, because every control field is null until it creates
        /// them; the parameter assignments below would otherwise throw NullReferenceException.
        /// </summary>
        public CommonSettings(TreeWizardForm parent)
        {
            // This call is required for Windows Forms designer.
            InitializeComponent();

            // Save Wizard...
            m_Wizard = (PF525StepLogicWizard)parent;

            // Grab port number...
            portNumber = m_Wizard.m_Port;



            // Speed References
            SpeedRefComboBox.ParameterNumber = 47;
            // Each control gets a parameter number and the wizard's port, replacing the zero port
            // that InitializeComponent gave it.
            SpeedRefComboBox.PortNumber = m_Wizard.m_Port;
            SpeedRef2ComboBox.ParameterNumber = 49;
            SpeedRef2ComboBox.PortNumber = m_Wizard.m_Port;
            SpeedRef3ComboBox.ParameterNumber = 51;
            SpeedRef3ComboBox.PortNumber = m_Wizard.m_Port;

            // Ramping parameters
            Accel1TextBox.ParameterNumber = 41;
            Accel1TextBox.PortNumber = m_Wizard.m_Port;

            Accel2TextBox.ParameterNumber = 442;
            Accel2TextBox.PortNumber = m_Wizard.m_Port;

            Decel1TextBox.ParameterNumber = 42;
            Decel1TextBox.PortNumber = m_Wizard.m_Port;

            Decel2TextBox.ParameterNumber = 443;
            Decel2TextBox.PortNumber = m_Wizard.m_Port;


            // Maximum Speed
            this.MaxFreqTextBox.ParameterNumber = 44;
            this.MaxFreqTextBox.PortNumber = m_Wizard.m_Port;

            // Digital Inputs
            DigitalIn2ComboBox.ParameterNumber = 62;
            DigitalIn2ComboBox.PortNumber = m_Wizard.m_Port;
            DigitalIn3ComboBox.ParameterNumber = 63;
            DigitalIn3ComboBox.PortNumber = m_Wizard.m_Port;

            DigitalIn5ComboBox.ParameterNumber = 65;
            DigitalIn5ComboBox.PortNumber = m_Wizard.m_Port;

            DigitalIn6ComboBox.ParameterNumber = 66;
            DigitalIn6ComboBox.PortNumber = m_Wizard.m_Port;

            DigitalIn7ComboBox.ParameterNumber = 67;
            DigitalIn7ComboBox.PortNumber = m_Wizard.m_Port;

            DigitalIn8ComboBox.ParameterNumber = 68;
            DigitalIn8ComboBox.PortNumber = m_Wizard.m_Port;



            // Relays
            this.RelayOut1ComboBox.ParameterNumber = 76;
            this.RelayOut1ComboBox.PortNumber = m_Wizard.m_Port;

            // Relays
            this.RelayOut2ComboBox.ParameterNumber = 81;
            this.RelayOut2ComboBox.PortNumber = m_Wizard.m_Port;

            // Optos
            this.OptoOut1ComboBox.ParameterNumber = 69;
            this.OptoOut1ComboBox.PortNumber = m_Wizard.m_Port;

            this.OptoOut2ComboBox.ParameterNumber = 72;
            this.OptoOut2ComboBox.PortNumber = m_Wizard.m_Port;

            // Only these nine boxes can show duplicate errors. Dictionary.Add throws
            // ArgumentException if the same box is added twice.
            this.CBToLabelDictionary.Add(SpeedRefComboBox, lblSpeedRef12);
            this.CBToLabelDictionary.Add(SpeedRef2ComboBox, lblSpeedRef22);
            this.CBToLabelDictionary.Add(SpeedRef3ComboBox, lblSpeedRef32);

            this.CBToLabelDictionary.Add(DigitalIn2ComboBox, lblDigIn2Err);
            this.CBToLabelDictionary.Add(DigitalIn3ComboBox, lblDigIn3Err);
            this.CBToLabelDictionary.Add(DigitalIn5ComboBox, lblDigIn5Err);
            this.CBToLabelDictionary.Add(DigitalIn6ComboBox, lblDigIn6Err);
            this.CBToLabelDictionary.Add(DigitalIn7ComboBox, lblDigIn7Err);
            this.CBToLabelDictionary.Add(DigitalIn8ComboBox, lblDigIn8Err);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a true disposing call releases the designer container; the base call runs in
            // both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonSettings));
            this.label12 = new System.Windows.Forms.Label();
            this.Decel2TextBox = new RADrvWizardControls.ParameterTextBox();
            this.Decel1TextBox = new RADrvWizardControls.ParameterTextBox();
            this.Accel2TextBox = new RADrvWizardControls.ParameterTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.MaxFreqTextBox = new RADrvWizardControls.ParameterTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.lblSpeedRef1 = new System.Windows.Forms.Label();
            this.SpeedRefComboBox = new RADrvWizardControls.ParameterComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.relayout2label = new System.Windows.Forms.Label();
            this.RelayOut1ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.RelayOut2ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.relayout1label = new System.Windows.Forms.Label();
            this.OptoOut1ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.optoout1label = new System.Windows.Forms.Label();
            this.digin5label = new System.Windows.Forms.Label();
            this.digin2label = new System.Windows.Forms.Label();
            this.digin6label = new System.Windows.Forms.Label();
            this.DigitalIn2ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.DigitalIn3ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.DigitalIn6ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.DigitalIn5ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.SetDigitalInBtn = new System.Windows.Forms.Button();
            this.accel2label = new System.Windows.Forms.Label();
            this.maxfreqlabel = new System.Windows.Forms.Label();
            this.decel1label = new System.Windows.Forms.Label();
            this.AccelLbl = new System.Windows.Forms.Label();
            this.decel2label = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.Accel1TextBox = new RADrvWizardControls.ParameterTextBox();
            this.digin3label = new System.Windows.Forms.Label();
            this.SetSpeedRefBtn = new System.Windows.Forms.Button();
            this.SetDigitalOutBtn = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.SpeedRef2ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.lblSpeedRef2 = new System.Windows.Forms.Label();
            this.SpeedRef3ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.lblSpeedRef3 = new System.Windows.Forms.Label();
            this.digin7label = new System.Windows.Forms.Label();
            this.DigitalIn7ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.digin8label = new System.Windows.Forms.Label();
            this.DigitalIn8ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.OptoOut2ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.optoout2label = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblSpeedRef12 = new System.Windows.Forms.Label();
            this.lblSpeedRef22 = new System.Windows.Forms.Label();
            this.lblSpeedRef32 = new System.Windows.Forms.Label();
            this.lblDigIn2Err = new System.Windows.Forms.Label();
            this.lblDigIn3Err = new System.Windows.Forms.Label();
            this.lblDigIn5Err = new System.Windows.Forms.Label();
            this.lblDigIn6Err = new System.Windows.Forms.Label();
            this.lblDigIn7Err = new System.Windows.Forms.Label();
            this.lblDigIn8Err = new System.Windows.Forms.Label();
            this.lblSelectStepLogic = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // Decel2TextBox
            // 
            this.Decel2TextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.Decel2TextBox, "Decel2TextBox");
            this.Decel2TextBox.Name = "Decel2TextBox";
            this.Decel2TextBox.OverrideParameterBounds = false;
            this.Decel2TextBox.ParameterID = new ParameterID(((short)(0)), 0, ParameterType.RealParameter);
            this.Decel2TextBox.PortNumber = ((short)(0));
            this.Decel2TextBox.UserEngMaxValue = "0";
            this.Decel2TextBox.UserEngMinValue = "0";
            this.Decel2TextBox.UserInternalMaxValue = ((uint)(0));
            this.Decel2TextBox.UserInternalMinValue = ((uint)(0));
            this.Decel2TextBox.TextChanged += new System.EventHandler(this.Decel2TextBox_TextChanged);
            // 
            // Decel1TextBox
            // 
            this.Decel1TextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.Decel1TextBox, "Decel1TextBox");
            this.Decel1TextBox.Name = "Decel1TextBox";
            this.Decel1TextBox.OverrideParameterBounds = false;
            this.Decel1TextBox.ParameterID = new ParameterID(((short)(0)), 0, ParameterType.RealParameter);
            this.Decel1TextBox.PortNumber = ((short)(0));
            this.Decel1TextBox.UserEngMaxValue = "0";
            this.Decel1TextBox.UserEngMinValue = "0";
            this.Decel1TextBox.UserInternalMaxValue = ((uint)(0));
            this.Decel1TextBox.UserInternalMinValue = ((uint)(0));
            this.Decel1TextBox.TextChanged += new System.EventHandler(this.Decel1TextBox_TextChanged);
            // 
            // Accel2TextBox
            // 
            this.Accel2TextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.Accel2TextBox, "Accel2TextBox");
            this.Accel2TextBox.Name = "Accel2TextBox";
            this.Accel2TextBox.OverrideParameterBounds = false;
            this.Accel2TextBox.ParameterID = new ParameterID(((short)(0)), 0, ParameterType.RealParameter);
            this.Accel2TextBox.PortNumber = ((short)(0));
            this.Accel2TextBox.UserEngMaxValue = "0";
            this.Accel2TextBox.UserEngMinValue = "0";
            this.Accel2TextBox.UserInternalMaxValue = ((uint)(0));
            this.Accel2TextBox.UserInternalMinValue = ((uint)(0));
            this.Accel2TextBox.TextChanged += new System.EventHandler(this.Accel2TextBox_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // MaxFreqTextBox
            // 
            this.MaxFreqTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.MaxFreqTextBox, "MaxFreqTextBox");
            this.MaxFreqTextBox.Name = "MaxFreqTextBox";
            this.MaxFreqTextBox.OverrideParameterBounds = false;
            this.MaxFreqTextBox.ParameterID = new ParameterID(((short)(0)), 0, ParameterType.RealParameter);
            this.MaxFreqTextBox.PortNumber = ((short)(0));
            this.MaxFreqTextBox.UserEngMaxValue = "0";
            this.MaxFreqTextBox.UserEngMinValue = "0";
            this.MaxFreqTextBox.UserInternalMaxValue = ((uint)(0));
            this.MaxFreqTextBox.UserInternalMinValue = ((uint)(0));
            this.MaxFreqTextBox.TextChanged += new System.EventHandler(this.MaxFreqTextBox_TextChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // lblSpeedRef1
            // 
            resources.ApplyResources(this.lblSpeedRef1, "lblSpeedRef1");
            this.lblSpeedRef1.Name = "lblSpeedRef1";
            // 
            // SpeedRefComboBox
            // 
            this.SpeedRefComboBox.AllowReserved = false;
            this.SpeedRefComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SpeedRefComboBox.HideReserved = true;
            this.SpeedRefComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.SpeedRefComboBox, "SpeedRefComboBox");
            this.SpeedRefComboBox.Name = "SpeedRefComboBox";
            this.SpeedRefComboBox.ParameterID = new ParameterID(((short)(0)), 0, ParameterType.RealParameter);
            this.SpeedRefComboBox.PortNumber = ((short)(0));
            this.SpeedRefComboBox.SelectedEnum = -1;
            this.SpeedRefComboBox.SelectedIndexChanged += new System.EventHandler(this.SpeedRefComboBox_SelectionChangeCommitted);
            this.SpeedRefComboBox.Enter += new System.EventHandler(this.SpeedRefComboBox_Enter);
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // relayout2label
            // 
            resources.ApplyResources(this.relayout2label, "relayout2label");
            this.relayout2label.Name = "relayout2label";
            // 
            // RelayOut1ComboBox
            // 
            this.RelayOut1ComboBox.AllowReserved = false;
            this.RelayOut1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RelayOut1ComboBox.HideReserved = true;
            this.RelayOut1ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.RelayOut1ComboBox, "RelayOut1ComboBox");
            this.RelayOut1ComboBox.Name = "RelayOut1ComboBox";
            this.RelayOut1ComboBox.ParameterID = new ParameterID(((short)(0)), 0, ParameterType.RealParameter);
            this.RelayOut1ComboBox.PortNumber = ((short)(0));
            this.RelayOut1ComboBox.SelectedEnum = -1;
            this.RelayOut1ComboBox.Enter += new System.EventHandler(this.RelayOutComboBox_Enter);
            // 
            // RelayOut2ComboBox
            // 
            this.RelayOut2ComboBox.AllowReserved = false;
            this.RelayOut2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RelayOut2ComboBox.HideReserved = true;
            this.RelayOut2ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.RelayOut2ComboBox, "RelayOut2ComboBox");
            this.RelayOut2ComboBox.Name = "RelayOut2ComboBox";
            this.RelayOut2ComboBox.ParameterID = new ParameterID(((short)(0)), 0, ParameterType.RealParameter);
            this.RelayOut2ComboBox.PortNumber = ((short)(0));
            this.RelayOut2ComboBox.SelectedEnum = -1;
            this.RelayOut2ComboBox.Enter += new System.EventHandler(this.RelayOut2ComboBox_Enter);
            // 
            // relayout1label
            // 
            resources.ApplyResources(this.relayout1label, "relayout1label");
            this.relayout1label.Name = "relayout1label";
            // 
            // OptoOut1ComboBox
            // 
            this.OptoOut1ComboBox.AllowReserved = false;
            this.OptoOut1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.OptoOut1ComboBox.HideReserved = true;
            this.OptoOut1ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.OptoOut1ComboBox, "OptoOut1ComboBox");
            this.OptoOut1ComboBox.Name = "OptoOut1ComboBox";
            this.OptoOut1ComboBox.ParameterID = new ParameterID(((short)(0)), 0, ParameterType.RealParameter);
            this.OptoOut1ComboBox.PortNumber = ((short)(0));
            this.OptoOut1ComboBox.SelectedEnum = -1;
            this.OptoOut1ComboBox.Enter += new System.EventHandler(this.OptoOut1ComboBox_Enter);
            // 
            // optoout1label
            // 
            resources.ApplyResources(this.optoout1label, "optoout1label");
            this.optoout1label.Name = "optoout1label";
            // 
            // digin5label
            // 
            resources.ApplyResources(this.digin5label, "digin5label");
            this.digin5label.Name = "digin5label";
            // 
            // digin2label
            // 
            resources.ApplyResources(this.digin2label, "digin2label");
            this.digin2label.Name = "digin2label";
            // 
            // digin6label
            // 
            resources.ApplyResources(this.digin6label, "digin6label");
            this.digin6label.Name = "digin6label";
            // 
            // DigitalIn2ComboBox
            // 
            this.DigitalIn2ComboBox.AllowReserved = false;
            this.DigitalIn2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DigitalIn2ComboBox.HideReserved = true;
            this.DigitalIn2ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.DigitalIn2ComboBox, "DigitalIn2ComboBox");
            this.DigitalIn2ComboBox.Name = "DigitalIn2ComboBox";
            this.DigitalIn2ComboBox.ParameterID = new ParameterID(((short)(0)), 0, ParameterType.RealParameter);
            this.DigitalIn2ComboBox.PortNumber = ((short)(0));
            this.DigitalIn2ComboBox.SelectedEnum = -1;
            this.DigitalIn2ComboBox.SelectedIndexChanged += new System.EventHandler(this.DigitalInComboBox_SelectedIndexChanged);
            this.DigitalIn2ComboBox.Enter += new System.EventHandler(this.DigitalIn1ComboBox_Enter);
            // 
            // DigitalIn3ComboBox
            // 
            this.DigitalIn3ComboBox.AllowReserved = false;
            this.DigitalIn3ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DigitalIn3ComboBox.HideReserved = true;
            this.DigitalIn3ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.DigitalIn3ComboBox, "DigitalIn3ComboBox");
            this.DigitalIn3ComboBox.Name = "DigitalIn3ComboBox";
            this.DigitalIn3ComboBox.ParameterID = new ParameterID(((short)(0)), 0, ParameterType.RealParameter);
            this.DigitalIn3ComboBox.PortNumber = ((short)(0));
            this.DigitalIn3ComboBox.SelectedEnum = -1;
            this.DigitalIn3ComboBox.SelectedIndexChanged += new System.EventHandler(this.DigitalInComboBox_SelectedIndexChanged);
            this.DigitalIn3ComboBox.Enter += new System.EventHandler(this.DigitalIn2ComboBox_Enter);
            // 
            // DigitalIn6ComboBox
            // 
            this.DigitalIn6ComboBox.AllowReserved = false;
            this.DigitalIn6ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DigitalIn6ComboBox.HideReserved = true;
            this.DigitalIn6ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.DigitalIn6ComboBox, "DigitalIn6ComboBox");
            this.DigitalIn6ComboBox.Name = "DigitalIn6ComboBox";
            this.DigitalIn6ComboBox.ParameterID = new ParameterID(((short)(0)), 0, ParameterType.RealParameter);
            this.DigitalIn6ComboBox.PortNumber = ((short)(0));
            this.DigitalIn6ComboBox.SelectedEnum = -1;
            this.DigitalIn6ComboBox.SelectedIndexChanged += new System.EventHandler(this.DigitalInComboBox_SelectedIndexChanged);
            this.DigitalIn6ComboBox.Enter += new System.EventHandler(this.DigitalIn4ComboBox_Enter);
            // 
            // DigitalIn5ComboBox
            // 
            this.DigitalIn5ComboBox.AllowReserved = false;
            this.DigitalIn5ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DigitalIn5ComboBox.HideReserved = true;
            this.DigitalIn5ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.DigitalIn5ComboBox, "DigitalIn5ComboBox");
            this.DigitalIn5ComboBox.Name = "DigitalIn5ComboBox";
            this.DigitalIn5ComboBox.ParameterID = new ParameterID(((short)(0)), 0, ParameterType.RealParameter);
            this.DigitalIn5ComboBox.PortNumber = ((short)(0));
            this.DigitalIn5ComboBox.SelectedEnum = -1;
            this.DigitalIn5ComboBox.SelectedIndexChanged += new System.EventHandler(this.DigitalInComboBox_SelectedIndexChanged);
            this.DigitalIn5ComboBox.Enter += new System.EventHandler(this.DigitalIn3ComboBox_Enter);
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // SetDigitalInBtn
            // 
            resources.ApplyResources(this.SetDigitalInBtn, "SetDigitalInBtn");
            this.SetDigitalInBtn.Name = "SetDigitalInBtn";
            this.SetDigitalInBtn.Click += new System.EventHandler(this.SetDigitalInBtn_Click);
            // 
            // accel2label
            // 
            resources.ApplyResources(this.accel2label, "accel2label");
            this.accel2label.Name = "accel2label";
            // 
            // maxfreqlabel
            // 
            resources.ApplyResources(this.maxfreqlabel, "maxfreqlabel");
            this.maxfreqlabel.Name = "maxfreqlabel";
            // 
            // decel1label
            // 
            resources.ApplyResources(this.decel1label, "decel1label");
            this.decel1label.Name = "decel1label";
            // 
            // AccelLbl
            // 
            resources.ApplyResources(this.AccelLbl, "AccelLbl");
            this.AccelLbl.Name = "AccelLbl";
            // 
            // decel2label
            // 
            resources.ApplyResources(this.decel2label, "decel2label");
            this.decel2label.Name = "decel2label";
            // 
            // label33
            // 
            resources.ApplyResources(this.label33, "label33");
            this.label33.Name = "label33";
            // 
            // Accel1TextBox
            // 
            this.Accel1TextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.Accel1TextBox, "Accel1TextBox");
            this.Accel1TextBox.Name = "Accel1TextBox";
            this.Accel1TextBox.OverrideParameterBounds = false;
            this.Accel1TextBox.ParameterID = new ParameterID(((short)(0)), 0, ParameterType.RealParameter);
            this.Accel1TextBox.PortNumber = ((short)(0));
            this.Accel1TextBox.UserEngMaxValue = "0";
            this.Accel1TextBox.UserEngMinValue = "0";
            this.Accel1TextBox.UserInternalMaxValue = ((uint)(0));
            this.Accel1TextBox.UserInternalMinValue = ((uint)(0));
            this.Accel1TextBox.TextChanged += new System.EventHandler(this.Accel1TextBox_TextChanged);
            // 
            // digin3label
            // 
            resources.ApplyResources(this.digin3label, "digin3label");
            this.digin3label.Name = "digin3label";
            // 
            // SetSpeedRefBtn
            // 
            resources.ApplyResources(this.SetSpeedRefBtn, "SetSpeedRefBtn");
            this.SetSpeedRefBtn.Name = "SetSpeedRefBtn";
            this.SetSpeedRefBtn.Click += new System.EventHandler(this.SetSpeedRefBtn_Click);
            // 
            // SetDigitalOutBtn
            // 
            resources.ApplyResources(this.SetDigitalOutBtn, "SetDigitalOutBtn");
            this.SetDigitalOutBtn.Name = "SetDigitalOutBtn";
            this.SetDigitalOutBtn.Click += new System.EventHandler(this.SetDigitalOutBtn_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // SpeedRef2ComboBox
            // 
            this.SpeedRef2ComboBox.AllowReserved = false;
            this.SpeedRef2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SpeedRef2ComboBox.HideReserved = true;
            this.SpeedRef2ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.SpeedRef2ComboBox, "SpeedRef2ComboBox");
            this.SpeedRef2ComboBox.Name = "SpeedRef2ComboBox";
            this.SpeedRef2ComboBox.ParameterID = new ParameterID(((short)(0)), 0, ParameterType.RealParameter);
            this.SpeedRef2ComboBox.PortNumber = ((short)(0));
            this.SpeedRef2ComboBox.SelectedEnum = -1;
            this.SpeedRef2ComboBox.SelectedIndexChanged += new System.EventHandler(this.SpeedRefComboBox_SelectionChangeCommitted);
            // 
            // lblSpeedRef2
            // 
            resources.ApplyResources(this.lblSpeedRef2, "lblSpeedRef2");
            this.lblSpeedRef2.Name = "lblSpeedRef2";
            // 
            // SpeedRef3ComboBox
            // 
            this.SpeedRef3ComboBox.AllowReserved = false;
            this.SpeedRef3ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SpeedRef3ComboBox.HideReserved = true;
            this.SpeedRef3ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.SpeedRef3ComboBox, "SpeedRef3ComboBox");
            this.SpeedRef3ComboBox.Name = "SpeedRef3ComboBox";
            this.SpeedRef3ComboBox.ParameterID = new ParameterID(((short)(0)), 0, ParameterType.RealParameter);
            this.SpeedRef3ComboBox.PortNumber = ((short)(0));
            this.SpeedRef3ComboBox.SelectedEnum = -1;
            this.SpeedRef3ComboBox.SelectedIndexChanged += new System.EventHandler(this.SpeedRefComboBox_SelectionChangeCommitted);
            // 
            // lblSpeedRef3
            // 
            resources.ApplyResources(this.lblSpeedRef3, "lblSpeedRef3");
            this.lblSpeedRef3.Name = "lblSpeedRef3";
            // 
            // digin7label
            // 
            resources.ApplyResources(this.digin7label, "digin7label");
            this.digin7label.Name = "digin7label";
            // 
            // DigitalIn7ComboBox
            // 
            this.DigitalIn7ComboBox.AllowReserved = false;
            this.DigitalIn7ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DigitalIn7ComboBox.HideReserved = true;
            this.DigitalIn7ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.DigitalIn7ComboBox, "DigitalIn7ComboBox");
            this.DigitalIn7ComboBox.Name = "DigitalIn7ComboBox";
            this.DigitalIn7ComboBox.ParameterID = new ParameterID(((short)(0)), 0, ParameterType.RealParameter);
            this.DigitalIn7ComboBox.PortNumber = ((short)(0));
            this.DigitalIn7ComboBox.SelectedEnum = -1;
            this.DigitalIn7ComboBox.SelectedIndexChanged += new System.EventHandler(this.DigitalInComboBox_SelectedIndexChanged);
            this.DigitalIn7ComboBox.Enter += new System.EventHandler(this.DigitalIn7ComboBox_Enter);
            // 
            // digin8label
            // 
            resources.ApplyResources(this.digin8label, "digin8label");
            this.digin8label.Name = "digin8label";
            // 
            // DigitalIn8ComboBox
            // 
            this.DigitalIn8ComboBox.AllowReserved = false;
            this.DigitalIn8ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DigitalIn8ComboBox.HideReserved = true;
            this.DigitalIn8ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.DigitalIn8ComboBox, "DigitalIn8ComboBox");
            this.DigitalIn8ComboBox.Name = "DigitalIn8ComboBox";
            this.DigitalIn8ComboBox.ParameterID = new ParameterID(((short)(0)), 0, ParameterType.RealParameter);
            this.DigitalIn8ComboBox.PortNumber = ((short)(0));
            this.DigitalIn8ComboBox.SelectedEnum = -1;
            this.DigitalIn8ComboBox.SelectedIndexChanged += new System.EventHandler(this.DigitalInComboBox_SelectedIndexChanged);
            this.DigitalIn8ComboBox.Enter += new System.EventHandler(this.DigitalIn8ComboBox_Enter);
            // 
            // OptoOut2ComboBox
            // 
            this.OptoOut2ComboBox.AllowReserved = false;
            this.OptoOut2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.OptoOut2ComboBox.HideReserved = true;
            this.OptoOut2ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.OptoOut2ComboBox, "OptoOut2ComboBox");
            this.OptoOut2ComboBox.Name = "OptoOut2ComboBox";
            this.OptoOut2ComboBox.ParameterID = new ParameterID(((short)(0)), 0, ParameterType.RealParameter);
            this.OptoOut2ComboBox.PortNumber = ((short)(0));
            this.OptoOut2ComboBox.SelectedEnum = -1;
            this.OptoOut2ComboBox.Enter += new System.EventHandler(this.OptoOut2ComboBox_Enter);
            // 
            // optoout2label
            // 
            resources.ApplyResources(this.optoout2label, "optoout2label");
            this.optoout2label.Name = "optoout2label";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lblSpeedRef12
            // 
            resources.ApplyResources(this.lblSpeedRef12, "lblSpeedRef12");
            this.lblSpeedRef12.Name = "lblSpeedRef12";
            // 
            // lblSpeedRef22
            // 
            resources.ApplyResources(this.lblSpeedRef22, "lblSpeedRef22");
            this.lblSpeedRef22.Name = "lblSpeedRef22";
            // 
            // lblSpeedRef32
            // 
            resources.ApplyResources(this.lblSpeedRef32, "lblSpeedRef32");
            this.lblSpeedRef32.Name = "lblSpeedRef32";
            // 
            // lblDigIn2Err
            // 
            resources.ApplyResources(this.lblDigIn2Err, "lblDigIn2Err");
            this.lblDigIn2Err.Name = "lblDigIn2Err";
            // 
            // lblDigIn3Err
            // 
            resources.ApplyResources(this.lblDigIn3Err, "lblDigIn3Err");
            this.lblDigIn3Err.Name = "lblDigIn3Err";
            // 
            // lblDigIn5Err
            // 
            resources.ApplyResources(this.lblDigIn5Err, "lblDigIn5Err");
            this.lblDigIn5Err.Name = "lblDigIn5Err";
            // 
            // lblDigIn6Err
            // 
            resources.ApplyResources(this.lblDigIn6Err, "lblDigIn6Err");
            this.lblDigIn6Err.Name = "lblDigIn6Err";
            // 
            // lblDigIn7Err
            // 
            resources.ApplyResources(this.lblDigIn7Err, "lblDigIn7Err");
            this.lblDigIn7Err.Name = "lblDigIn7Err";
            // 
            // lblDigIn8Err
            // 
            resources.ApplyResources(this.lblDigIn8Err, "lblDigIn8Err");
            this.lblDigIn8Err.Name = "lblDigIn8Err";
            // 
            // lblSelectStepLogic
            // 
            resources.ApplyResources(this.lblSelectStepLogic, "lblSelectStepLogic");
            this.lblSelectStepLogic.Name = "lblSelectStepLogic";
            // 
            // CommonSettings
            // 
            this.Controls.Add(this.lblSelectStepLogic);
            this.Controls.Add(this.lblDigIn8Err);
            this.Controls.Add(this.lblDigIn7Err);
            this.Controls.Add(this.lblDigIn6Err);
            this.Controls.Add(this.lblDigIn5Err);
            this.Controls.Add(this.lblDigIn3Err);
            this.Controls.Add(this.lblDigIn2Err);
            this.Controls.Add(this.lblSpeedRef32);
            this.Controls.Add(this.lblSpeedRef22);
            this.Controls.Add(this.lblSpeedRef12);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.OptoOut2ComboBox);
            this.Controls.Add(this.optoout2label);
            this.Controls.Add(this.digin8label);
            this.Controls.Add(this.DigitalIn8ComboBox);
            this.Controls.Add(this.digin7label);
            this.Controls.Add(this.DigitalIn7ComboBox);
            this.Controls.Add(this.SpeedRef3ComboBox);
            this.Controls.Add(this.lblSpeedRef3);
            this.Controls.Add(this.SpeedRef2ComboBox);
            this.Controls.Add(this.lblSpeedRef2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.OptoOut1ComboBox);
            this.Controls.Add(this.RelayOut1ComboBox);
            this.Controls.Add(this.RelayOut2ComboBox);
            this.Controls.Add(this.digin3label);
            this.Controls.Add(this.Accel1TextBox);
            this.Controls.Add(this.SetDigitalInBtn);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.DigitalIn3ComboBox);
            this.Controls.Add(this.DigitalIn2ComboBox);
            this.Controls.Add(this.digin6label);
            this.Controls.Add(this.digin5label);
            this.Controls.Add(this.digin2label);
            this.Controls.Add(this.optoout1label);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.SpeedRefComboBox);
            this.Controls.Add(this.lblSpeedRef1);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.MaxFreqTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.Decel2TextBox);
            this.Controls.Add(this.Decel1TextBox);
            this.Controls.Add(this.Accel2TextBox);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.relayout2label);
            this.Controls.Add(this.relayout1label);
            this.Controls.Add(this.DigitalIn6ComboBox);
            this.Controls.Add(this.DigitalIn5ComboBox);
            this.Controls.Add(this.accel2label);
            this.Controls.Add(this.maxfreqlabel);
            this.Controls.Add(this.decel1label);
            this.Controls.Add(this.AccelLbl);
            this.Controls.Add(this.decel2label);
            this.Controls.Add(this.label33);
            this.Controls.Add(this.SetSpeedRefBtn);
            this.Controls.Add(this.SetDigitalOutBtn);
            this.Name = "CommonSettings";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// The whole initialisation is skipped when Accel1TextBox is empty. In that case init_done
        /// stays false and later edits are never forwarded to the wizard.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (Accel1TextBox.Text.Length != 0)
            {
                double DParam;

                // Each value is copied only if the control reports it valid and double.TryParse
                // succeeds. Otherwise the wizard keeps whatever value it already held for that
                // field.
                if (MaxFreqTextBox.IsValid() && double.TryParse(MaxFreqTextBox.Text, out DParam))
                    m_Wizard.MaxFreq = DParam;

                if (Accel1TextBox.IsValid() && double.TryParse(Accel1TextBox.Text, out DParam))
                    m_Wizard.Accel1 = DParam;

                if (Accel2TextBox.IsValid() && double.TryParse(Accel2TextBox.Text, out DParam))
                    m_Wizard.Accel2 = DParam;

                if (Decel1TextBox.IsValid() && double.TryParse(Decel1TextBox.Text, out DParam))
                    m_Wizard.Decel1 = DParam;

                if (Decel2TextBox.IsValid() && double.TryParse(Decel2TextBox.Text, out DParam))
                    m_Wizard.Decel2 = DParam;

                // Get the text version of each of the speed parameter....
                string strMaxSpeed;

                // Converts internal value 6 of the first speed reference's parameter into
                // engineering text for label6's title. A nonzero return code throws with the
                // device's LastError, which aborts loading before init_done is set.
                int theErrorCode = m_Wizard.DeviceAccessObj.ConvertParameterInternalValueToEngineer(this.portNumber, this.SpeedRefComboBox.ParameterNumber, 6, out strMaxSpeed);
                if (theErrorCode != 0)
                    throw new Exception(m_Wizard.DeviceAccessObj.LastError);

                // The common_title1 resource is used as a format string, and the converted text
                // fills its placeholder.
                label6.Text = string.Format(CommonSetPage2.common_title1, strMaxSpeed);

                // Every tooltip has the form "[P" + number + " - " + cached parameter name + "]".
                // For example, a ParameterID whose Number is 47 yields "[P47 - " followed by that
                // parameter's name and "]".
                ParameterID pid = SpeedRefComboBox.ParameterID;
                this.Wizard.WizardToolTip.SetToolTip(lblSpeedRef1, "[P" + pid.Number.ToString() + " - " + Wizard.GetCachedParameter(pid).pi.strName + "]"); ;
                pid = SpeedRef2ComboBox.ParameterID;
                this.Wizard.WizardToolTip.SetToolTip(lblSpeedRef2, "[P" + pid.Number.ToString() + " - " + Wizard.GetCachedParameter(pid).pi.strName + "]");
                pid = SpeedRef3ComboBox.ParameterID;
                this.Wizard.WizardToolTip.SetToolTip(lblSpeedRef3, "[P" + pid.Number.ToString() + " - " + Wizard.GetCachedParameter(pid).pi.strName + "]");

                pid = Accel1TextBox.ParameterID;
                this.Wizard.WizardToolTip.SetToolTip(AccelLbl, "[P" + pid.Number.ToString() + " - " + Wizard.GetCachedParameter(pid).pi.strName + "]");
                pid = Accel2TextBox.ParameterID;
                this.Wizard.WizardToolTip.SetToolTip(accel2label, "[P" + pid.Number.ToString() + " - " + Wizard.GetCachedParameter(pid).pi.strName + "]");
                pid = MaxFreqTextBox.ParameterID;
                this.Wizard.WizardToolTip.SetToolTip(maxfreqlabel, "[P" + pid.Number.ToString() + " - " + Wizard.GetCachedParameter(pid).pi.strName + "]");
                pid = Decel1TextBox.ParameterID;
                this.Wizard.WizardToolTip.SetToolTip(decel1label, "[P" + pid.Number.ToString() + " - " + Wizard.GetCachedParameter(pid).pi.strName + "]");
                pid = Decel2TextBox.ParameterID;
                this.Wizard.WizardToolTip.SetToolTip(decel2label, "[P" + pid.Number.ToString() + " - " + Wizard.GetCachedParameter(pid).pi.strName + "]");

                pid = DigitalIn2ComboBox.ParameterID;
                this.Wizard.WizardToolTip.SetToolTip(digin2label, "[P" + pid.Number.ToString() + " - " + Wizard.GetCachedParameter(pid).pi.strName + "]");
                pid = DigitalIn3ComboBox.ParameterID;
                this.Wizard.WizardToolTip.SetToolTip(digin3label, "[P" + pid.Number.ToString() + " - " + Wizard.GetCachedParameter(pid).pi.strName + "]");
                pid = DigitalIn5ComboBox.ParameterID;
                this.Wizard.WizardToolTip.SetToolTip(digin5label, "[P" + pid.Number.ToString() + " - " + Wizard.GetCachedParameter(pid).pi.strName + "]");
                pid = DigitalIn6ComboBox.ParameterID;
                this.Wizard.WizardToolTip.SetToolTip(digin6label, "[P" + pid.Number.ToString() + " - " + Wizard.GetCachedParameter(pid).pi.strName + "]");
                pid = DigitalIn7ComboBox.ParameterID;
                this.Wizard.WizardToolTip.SetToolTip(digin7label, "[P" + pid.Number.ToString() + " - " + Wizard.GetCachedParameter(pid).pi.strName + "]");
                pid = DigitalIn8ComboBox.ParameterID;
                this.Wizard.WizardToolTip.SetToolTip(digin8label, "[P" + pid.Number.ToString() + " - " + Wizard.GetCachedParameter(pid).pi.strName + "]");

                pid = RelayOut1ComboBox.ParameterID;
                this.Wizard.WizardToolTip.SetToolTip(relayout1label, "[P" + pid.Number.ToString() + " - " + Wizard.GetCachedParameter(pid).pi.strName + "]");
                pid = RelayOut2ComboBox.ParameterID;
                this.Wizard.WizardToolTip.SetToolTip(relayout2label, "[P" + pid.Number.ToString() + " - " + Wizard.GetCachedParameter(pid).pi.strName + "]");
                pid = OptoOut1ComboBox.ParameterID;
                this.Wizard.WizardToolTip.SetToolTip(optoout1label, "[P" + pid.Number.ToString() + " - " + Wizard.GetCachedParameter(pid).pi.strName + "]");
                pid = OptoOut2ComboBox.ParameterID;
                this.Wizard.WizardToolTip.SetToolTip(optoout2label, "[P" + pid.Number.ToString() + " - " + Wizard.GetCachedParameter(pid).pi.strName + "]");

                // Set only after every step above succeeds, so an exception anywhere earlier
                // leaves all TextChanged handlers disabled.
                this.init_done = true;
            }
        }

        /// <summary>
        /// Forwards an edit once loading is done. Text that fails IsValid or double.TryParse, such
        /// as "abc", leaves the wizard's Accel1 unchanged.
        /// </summary>
        private void Accel1TextBox_TextChanged(object sender, EventArgs e)
        {
            if (init_done == false) return;
            if (!Accel1TextBox.IsValid()) return;

            double DParam;

            if (double.TryParse(Accel1TextBox.Text, out DParam))
                m_Wizard.Accel1 = DParam;
        }

        /// <summary>
        /// Same gating as Accel1TextBox_TextChanged, writing to the wizard's Decel1.
        /// </summary>
        private void Decel1TextBox_TextChanged(object sender, EventArgs e)
        {
            if (init_done == false) return;
            if (!Decel1TextBox.IsValid()) return;

            double DParam;

            if (double.TryParse(Decel1TextBox.Text, out DParam))
                m_Wizard.Decel1 = DParam;
        }

        /// <summary>
        /// Same gating, writing to the wizard's Accel2.
        /// </summary>
        private void Accel2TextBox_TextChanged(object sender, EventArgs e)
        {
            if (init_done == false) return;
            if (!Accel2TextBox.IsValid()) return;

            double DParam;

            if (double.TryParse(Accel2TextBox.Text, out DParam))
                m_Wizard.Accel2 = DParam;
        }

        /// <summary>
        /// Same gating, writing to the wizard's Decel2.
        /// </summary>
        private void Decel2TextBox_TextChanged(object sender, EventArgs e)
        {
            if (init_done == false) return;
            if (!Decel2TextBox.IsValid()) return;

            double DParam;
            if (double.TryParse(Decel2TextBox.Text, out DParam))
                m_Wizard.Decel2 = DParam;
        }

        /// <summary>
        /// Same gating, writing to the wizard's MaxFreq.
        /// </summary>
        private void MaxFreqTextBox_TextChanged(object sender, EventArgs e)
        {
            if (init_done == false) return;
            if (!MaxFreqTextBox.IsValid()) return;

            double DParam;

            if (double.TryParse(MaxFreqTextBox.Text, out DParam))
                m_Wizard.MaxFreq = DParam;
        }

        /// <summary>
        /// Fills the first speed reference box on first use. If filling fails, the method returns
        /// with no selection change, and the next click tries again.
        /// </summary>
        private void SetSpeedRefBtn_Click(object sender, System.EventArgs e)
        {
            // Load time is too slow...

            if (SpeedRefComboBox_loaded == false)
                SpeedRefComboBox_loaded = SpeedRefComboBox.LoadParameterComboBox();

            if (SpeedRefComboBox_loaded == false) return;

            // FindEnum turns the enum value into a list index. Dirty is set only when the index
            // actually changes, so a second click does not mark the page again. Changing
            // SelectedIndex also raises SelectedIndexChanged, which runs
            // SpeedRefComboBox_SelectionChangeCommitted.
            int thisIndex = SpeedRefComboBox.FindEnum(SPEED_REF_STEP_LOGIC_ENUM);
            if (SpeedRefComboBox.SelectedIndex != thisIndex)
            {
                SpeedRefComboBox.SelectedIndex = thisIndex;
                this.Dirty = true;
            }
        }

        /// <summary>
        /// Loads all six input boxes before touching any of them. If one load fails, the method
        /// returns before any selection is changed, so the preset is never applied to only some of
        /// the boxes.
        /// </summary>
        private void SetDigitalInBtn_Click(object sender, System.EventArgs e)
        {
            // Load time is too slow...

            if (DigitalIn2ComboBox_loaded == false)
                DigitalIn2ComboBox_loaded = DigitalIn2ComboBox.LoadParameterComboBox();

            if (DigitalIn3ComboBox_loaded == false)
                DigitalIn3ComboBox_loaded = DigitalIn3ComboBox.LoadParameterComboBox();

            if (DigitalIn5ComboBox_loaded == false)
                DigitalIn5ComboBox_loaded = DigitalIn5ComboBox.LoadParameterComboBox();

            if (DigitalIn6ComboBox_loaded == false)
                DigitalIn6ComboBox_loaded = DigitalIn6ComboBox.LoadParameterComboBox();

            if (DigitalIn7ComboBox_loaded == false)
                DigitalIn7ComboBox_loaded = DigitalIn7ComboBox.LoadParameterComboBox();

            if (DigitalIn8ComboBox_loaded == false)
                DigitalIn8ComboBox_loaded = DigitalIn8ComboBox.LoadParameterComboBox();

            if ((DigitalIn2ComboBox_loaded == false) ||
                (DigitalIn3ComboBox_loaded == false) ||
                (DigitalIn5ComboBox_loaded == false) ||
                (DigitalIn6ComboBox_loaded == false) ||
                (DigitalIn7ComboBox_loaded == false) ||
                (DigitalIn8ComboBox_loaded == false)
                )
                return;

            // These values are list indexes, not enum values; the duplicate checks compare
            // SelectedEnum instead. Each index that changes raises
            // DigitalInComboBox_SelectedIndexChanged, which rechecks all six boxes for duplicates.
            if (DigitalIn2ComboBox.SelectedIndex != 24)
            {
                DigitalIn2ComboBox.SelectedIndex = 24;
                this.Dirty = true;
            }
            if (DigitalIn3ComboBox.SelectedIndex != 25)
            {
                DigitalIn3ComboBox.SelectedIndex = 25;
                this.Dirty = true;
            }
            if (DigitalIn5ComboBox.SelectedIndex != 0)
            {
                DigitalIn5ComboBox.SelectedIndex = 0;
                this.Dirty = true;
            }
            if (DigitalIn6ComboBox.SelectedIndex != 0)
            {
                DigitalIn6ComboBox.SelectedIndex = 0;
                this.Dirty = true;
            }
            if (DigitalIn7ComboBox.SelectedIndex != 0)
            {
                DigitalIn7ComboBox.SelectedIndex = 0;
                this.Dirty = true;
            }
            if (DigitalIn8ComboBox.SelectedIndex != 0)
            {
                DigitalIn8ComboBox.SelectedIndex = 0;
                this.Dirty = true;
            }
            // Runs the base page's legality check after the new selections; its return value is
            // not used here.
            this.IsPageLegal();
        }

        /// <summary>
        /// Uses the same load-all-then-apply order as SetDigitalInBtn_Click for the two relay and
        /// two opto boxes.
        /// </summary>
        private void SetDigitalOutBtn_Click(object sender, System.EventArgs e)
        {
            // Load time is too slow...
            if (RelayOut1ComboBox_loaded == false)
                RelayOut1ComboBox_loaded = RelayOut1ComboBox.LoadParameterComboBox();

            if (RelayOut2ComboBox_loaded == false)
                RelayOut2ComboBox_loaded = RelayOut2ComboBox.LoadParameterComboBox();

            if (OptoOut1ComboBox_loaded == false)
                OptoOut1ComboBox_loaded = OptoOut1ComboBox.LoadParameterComboBox();

            if (OptoOut2ComboBox_loaded == false)
                OptoOut2ComboBox_loaded = OptoOut2ComboBox.LoadParameterComboBox();

            if ((RelayOut1ComboBox_loaded == false) ||
                (RelayOut2ComboBox_loaded == false) ||
                (OptoOut1ComboBox_loaded == false) ||
                (OptoOut2ComboBox_loaded == false)
                )

                return;

            // Both relays receive index 24, Opto1 index 2 and Opto2 index 1. These boxes have no
            // SelectedIndexChanged handler and no error label, so no duplicate check follows.
            if (RelayOut1ComboBox.SelectedIndex != 24)
            {
                RelayOut1ComboBox.SelectedIndex = 24;
                this.Dirty = true;
            }
            if (RelayOut2ComboBox.SelectedIndex != 24)
            {
                RelayOut2ComboBox.SelectedIndex = 24;
                this.Dirty = true;
            }
            if (OptoOut1ComboBox.SelectedIndex != 2)
            {
                OptoOut1ComboBox.SelectedIndex = 2;
                this.Dirty = true;
            }
            if (OptoOut2ComboBox.SelectedIndex != 1)
            {
                OptoOut2ComboBox.SelectedIndex = 1;
                this.Dirty = true;
            }
        }

        /// <summary>
        /// Focus sets the flag without calling LoadParameterComboBox. After that, a Set button
        /// click skips loading this box.
        /// </summary>
        private void SpeedRefComboBox_Enter(object sender, System.EventArgs e)
        {
            SpeedRefComboBox_loaded = true;
        }

        /// <summary>
        /// Wired to DigitalIn2ComboBox's Enter event, so it sets DigitalIn2's flag.
        /// DigitalIn2ComboBox_Enter, DigitalIn3ComboBox_Enter and DigitalIn4ComboBox_Enter serve
        /// the boxes numbered 3, 5 and 6.
        /// </summary>
        private void DigitalIn1ComboBox_Enter(object sender, System.EventArgs e)
        {
            DigitalIn2ComboBox_loaded = true;
        }

        private void DigitalIn2ComboBox_Enter(object sender, System.EventArgs e)
        {
            DigitalIn3ComboBox_loaded = true;
        }

        private void DigitalIn3ComboBox_Enter(object sender, System.EventArgs e)
        {
            DigitalIn5ComboBox_loaded = true;
        }

        private void DigitalIn4ComboBox_Enter(object sender, System.EventArgs e)
        {
            DigitalIn6ComboBox_loaded = true;
        }

        private void DigitalIn7ComboBox_Enter(object sender, System.EventArgs e)
        {
            DigitalIn7ComboBox_loaded = true;
        }

        private void DigitalIn8ComboBox_Enter(object sender, System.EventArgs e)
        {
            DigitalIn8ComboBox_loaded = true;
        }

        /// <summary>
        /// Wired to RelayOut1ComboBox's Enter event.
        /// </summary>
        private void RelayOutComboBox_Enter(object sender, EventArgs e)
        {
            RelayOut1ComboBox_loaded = true;
        }

        private void RelayOut2ComboBox_Enter(object sender, EventArgs e)
        {
            RelayOut2ComboBox_loaded = true;
        }

        private void OptoOut1ComboBox_Enter(object sender, EventArgs e)
        {
            OptoOut1ComboBox_loaded = true;
        }

        private void OptoOut2ComboBox_Enter(object sender, EventArgs e)
        {
            OptoOut2ComboBox_loaded = true;
        }

        /// <summary>
        /// Attached to SelectedIndexChanged on all three speed reference boxes. All three are
        /// rechecked because one change can create or clear a duplicate on another box. For
        /// example, with enums 13, 13 and 5, boxes 1 and 2 are flagged; changing box 2 to 7 must
        /// also clear box 1.
        /// </summary>
        private void SpeedRefComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (((ParameterComboBox)sender).SDKForm.WizardErrorProvider != null)
            {
                this.checkDuplicateSpeedRefs(SpeedRefComboBox);
                this.checkDuplicateSpeedRefs(SpeedRef2ComboBox);
                this.checkDuplicateSpeedRefs(SpeedRef3ComboBox);
            }

            // The step-logic error appears only if none of the three boxes holds
            // SPEED_REF_STEP_LOGIC_ENUM. For example, with enums 5, 13 and 7 the error on
            // lblSelectStepLogic is cleared, and with 5, 6 and 7 it is set.
            bool isNeither = true;
            if (SpeedRefComboBox.SelectedEnum == SPEED_REF_STEP_LOGIC_ENUM)
            {
                isNeither = false;
            }
            if (SpeedRef2ComboBox.SelectedEnum == SPEED_REF_STEP_LOGIC_ENUM)
            {
                isNeither = false;
            }
            if (SpeedRef3ComboBox.SelectedEnum == SPEED_REF_STEP_LOGIC_ENUM)
            {
                isNeither = false;
            }

            if (isNeither == true)
            {
                if (SpeedRefComboBox.SDKForm.WizardErrorProvider != null)
                {
                    SpeedRefComboBox.SDKForm.WizardErrorProvider.SetError(lblSelectStepLogic, CommonSetPage2.StepLogicRequired);
                }
            }
            else
            {
                if (SpeedRefComboBox.SDKForm.WizardErrorProvider != null)
                {
                    SpeedRefComboBox.SDKForm.WizardErrorProvider.SetError(lblSelectStepLogic, null);
                }
            }


        }

        /// <summary>
        /// Compares theCB with each speed reference box and stops at the first match. isSameValue
        /// skips the box itself, so a single box never matches its own value. A match shows the
        /// Duplicate message, and no match clears the label with an empty string.
        /// </summary>
        private void checkDuplicateSpeedRefs(ParameterComboBox theCB)
        {
            bool result = false;

            if (SpeedRefComboBox.SDKForm.WizardErrorProvider != null)
            {
                if (result == false)
                {
                    result = this.isSameValue(theCB, SpeedRefComboBox);
                }
                if (result == false)
                {
                    result = this.isSameValue(theCB, SpeedRef2ComboBox);
                }
                if (result == false)
                {
                    result = this.isSameValue(theCB, SpeedRef3ComboBox);
                }
            }

            Label errLabel;
            this.CBToLabelDictionary.TryGetValue(theCB, out errLabel);
            if (errLabel != null)
            {
                if (result == true)
                {
                    theCB.SDKForm.WizardErrorProvider.SetError(errLabel, CommonSetPage2.Duplicate);
                }
                else
                {
                    theCB.SDKForm.WizardErrorProvider.SetError(errLabel, "");
                }
            }
        }

        /// <summary>
        /// Only the enums listed below take part in the duplicate check. Any other value may repeat
        /// freely; for example, several inputs at enum 0 raise nothing. If DigitalIn2 and
        /// DigitalIn5 both hold 24, each box's own check flags it.
        /// </summary>
        private void checkDuplicateDigIns(ParameterComboBox theCB)
        {
            bool result = false;

            if (theCB.SelectedEnum == 11 ||
                theCB.SelectedEnum == 19 ||
                theCB.SelectedEnum == 20 ||
                theCB.SelectedEnum == 24 ||
                theCB.SelectedEnum == 25)
            {
                if (SpeedRefComboBox.SDKForm.WizardErrorProvider != null)
                {
                    if (result == false)
                    {
                        result = this.isSameValue(theCB, DigitalIn2ComboBox);
                    }
                    if (result == false)
                    {
                        result = this.isSameValue(theCB, DigitalIn3ComboBox);
                    }
                    if (result == false)
                    {
                        result = this.isSameValue(theCB, DigitalIn5ComboBox);
                    }
                    if (result == false)
                    {
                        result = this.isSameValue(theCB, DigitalIn6ComboBox);
                    }
                    if (result == false)
                    {
                        result = this.isSameValue(theCB, DigitalIn7ComboBox);
                    }
                    if (result == false)
                    {
                        result = this.isSameValue(theCB, DigitalIn8ComboBox);
                    }
                }
            }

            // The result stays false for unlisted enums, so the lookup below clears any error the
            // label showed before.
            Label errLabel;
            this.CBToLabelDictionary.TryGetValue(theCB, out errLabel);
            if (errLabel != null)
            {
                if (result == true)
                {
                    theCB.SDKForm.WizardErrorProvider.SetError(errLabel, CommonSetPage2.DuplicateDigIns);
                }
                else
                {
                    theCB.SDKForm.WizardErrorProvider.SetError(errLabel, "");
                }
            }
        }

        /// <summary>
        /// Equals excludes a box compared with itself. Otherwise, equality of SelectedEnum decides
        /// the result, so two boxes still at the designer default of -1 also count as equal.
        /// </summary>
        private bool isSameValue(ParameterComboBox box1, ParameterComboBox box2)
        {
            bool result = false;
            if (!box1.Equals(box2))
            {
                if (box1.SelectedEnum == box2.SelectedEnum)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Shared by all six digital input boxes. Every box is rechecked because changing one box
        /// can add or remove a duplicate flag on the others.
        /// </summary>
        private void DigitalInComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (((ParameterComboBox)sender).SDKForm.WizardErrorProvider != null)
            {
                this.checkDuplicateDigIns(DigitalIn2ComboBox);
                this.checkDuplicateDigIns(DigitalIn3ComboBox);
                this.checkDuplicateDigIns(DigitalIn5ComboBox);
                this.checkDuplicateDigIns(DigitalIn6ComboBox);
                this.checkDuplicateDigIns(DigitalIn7ComboBox);
                this.checkDuplicateDigIns(DigitalIn8ComboBox);
            }
        }
    }
}
