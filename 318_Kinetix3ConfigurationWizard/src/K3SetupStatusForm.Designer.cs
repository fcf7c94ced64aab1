namespace Kinetix3_Configuration_Wizard
{
    partial class K3SetupStatusForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Analog Command - Velocity");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Analog Command - Current");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Bus Voltage");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Commutation Angle");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Mechanical Angle");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Absolute Rotations");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Fault/Warning");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Motor Temperature");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Drive Utilization");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Current Operating Mode");
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Brake");
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("Drive Status", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode9,
            treeNode10,
            treeNode11});
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("Motor Feedback Position  ");
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("Master Position");
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("Follower Position");
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("Position Error");
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("Position Command Count Frequency   ");
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("Negative Overtravel");
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("Positive Overtravel");
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("Absolute Position Valid");
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("Within Near Window");
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("Position Signals", new System.Windows.Forms.TreeNode[] {
            treeNode13,
            treeNode14,
            treeNode15,
            treeNode16,
            treeNode17,
            treeNode18,
            treeNode19,
            treeNode20,
            treeNode21});
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("Velocity Command");
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("Velocity Feedback");
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("Velocity Error");
            System.Windows.Forms.TreeNode treeNode26 = new System.Windows.Forms.TreeNode("Velocity Limited");
            System.Windows.Forms.TreeNode treeNode27 = new System.Windows.Forms.TreeNode("Integrator Inhibit");
            System.Windows.Forms.TreeNode treeNode28 = new System.Windows.Forms.TreeNode("Velocity Signals", new System.Windows.Forms.TreeNode[] {
            treeNode23,
            treeNode24,
            treeNode25,
            treeNode26,
            treeNode27});
            System.Windows.Forms.TreeNode treeNode29 = new System.Windows.Forms.TreeNode("Current Command");
            System.Windows.Forms.TreeNode treeNode30 = new System.Windows.Forms.TreeNode("Current Feedback");
            System.Windows.Forms.TreeNode treeNode31 = new System.Windows.Forms.TreeNode("U Phase Current");
            System.Windows.Forms.TreeNode treeNode32 = new System.Windows.Forms.TreeNode("V Phase Current");
            System.Windows.Forms.TreeNode treeNode33 = new System.Windows.Forms.TreeNode("W Phase Current");
            System.Windows.Forms.TreeNode treeNode34 = new System.Windows.Forms.TreeNode("Current Limited");
            System.Windows.Forms.TreeNode treeNode35 = new System.Windows.Forms.TreeNode("Current Limit - Negative");
            System.Windows.Forms.TreeNode treeNode36 = new System.Windows.Forms.TreeNode("Current Limit - Positive");
            System.Windows.Forms.TreeNode treeNode37 = new System.Windows.Forms.TreeNode("Current Signals", new System.Windows.Forms.TreeNode[] {
            treeNode29,
            treeNode30,
            treeNode31,
            treeNode32,
            treeNode33,
            treeNode34,
            treeNode35,
            treeNode36});
            System.Windows.Forms.TreeNode treeNode38 = new System.Windows.Forms.TreeNode("Hall State : S1");
            System.Windows.Forms.TreeNode treeNode39 = new System.Windows.Forms.TreeNode("Hall State : S2");
            System.Windows.Forms.TreeNode treeNode40 = new System.Windows.Forms.TreeNode("Hall State : S3");
            System.Windows.Forms.TreeNode treeNode41 = new System.Windows.Forms.TreeNode("Encoder Signals", new System.Windows.Forms.TreeNode[] {
            treeNode38,
            treeNode39,
            treeNode40});
            System.Windows.Forms.TreeNode treeNode42 = new System.Windows.Forms.TreeNode("Input 1 State");
            System.Windows.Forms.TreeNode treeNode43 = new System.Windows.Forms.TreeNode("Input 2 State");
            System.Windows.Forms.TreeNode treeNode44 = new System.Windows.Forms.TreeNode("Input 3 State");
            System.Windows.Forms.TreeNode treeNode45 = new System.Windows.Forms.TreeNode("Input 4 State");
            System.Windows.Forms.TreeNode treeNode46 = new System.Windows.Forms.TreeNode("Input 5 State");
            System.Windows.Forms.TreeNode treeNode47 = new System.Windows.Forms.TreeNode("Input 6 State");
            System.Windows.Forms.TreeNode treeNode48 = new System.Windows.Forms.TreeNode("Input 7 State");
            System.Windows.Forms.TreeNode treeNode49 = new System.Windows.Forms.TreeNode("Input 8 State");
            System.Windows.Forms.TreeNode treeNode50 = new System.Windows.Forms.TreeNode("Input 9 State");
            System.Windows.Forms.TreeNode treeNode51 = new System.Windows.Forms.TreeNode("Input 10 State");
            System.Windows.Forms.TreeNode treeNode52 = new System.Windows.Forms.TreeNode("Digital Inputs", new System.Windows.Forms.TreeNode[] {
            treeNode42,
            treeNode43,
            treeNode44,
            treeNode45,
            treeNode46,
            treeNode47,
            treeNode48,
            treeNode49,
            treeNode50,
            treeNode51});
            System.Windows.Forms.TreeNode treeNode53 = new System.Windows.Forms.TreeNode("Output 1 State");
            System.Windows.Forms.TreeNode treeNode54 = new System.Windows.Forms.TreeNode("Output 2 State");
            System.Windows.Forms.TreeNode treeNode55 = new System.Windows.Forms.TreeNode("Output 3 State");
            System.Windows.Forms.TreeNode treeNode56 = new System.Windows.Forms.TreeNode("Output 4 State");
            System.Windows.Forms.TreeNode treeNode57 = new System.Windows.Forms.TreeNode("Output 5 State");
            System.Windows.Forms.TreeNode treeNode58 = new System.Windows.Forms.TreeNode("Output 6 State");
            System.Windows.Forms.TreeNode treeNode59 = new System.Windows.Forms.TreeNode("Digital Outputs", new System.Windows.Forms.TreeNode[] {
            treeNode53,
            treeNode54,
            treeNode55,
            treeNode56,
            treeNode57,
            treeNode58});
            System.Windows.Forms.TreeNode treeNode60 = new System.Windows.Forms.TreeNode("Shunt Power Limit Ratio");
            System.Windows.Forms.TreeNode treeNode61 = new System.Windows.Forms.TreeNode("Instantaneous Shunt Power");
            System.Windows.Forms.TreeNode treeNode62 = new System.Windows.Forms.TreeNode("Power Status", new System.Windows.Forms.TreeNode[] {
            treeNode60,
            treeNode61});
            System.Windows.Forms.TreeNode treeNode63 = new System.Windows.Forms.TreeNode("Preset Select 0");
            System.Windows.Forms.TreeNode treeNode64 = new System.Windows.Forms.TreeNode("Preset Select 1");
            System.Windows.Forms.TreeNode treeNode65 = new System.Windows.Forms.TreeNode("Preset Select 2");
            System.Windows.Forms.TreeNode treeNode66 = new System.Windows.Forms.TreeNode("Preset Direction");
            System.Windows.Forms.TreeNode treeNode67 = new System.Windows.Forms.TreeNode("Preset", new System.Windows.Forms.TreeNode[] {
            treeNode63,
            treeNode64,
            treeNode65,
            treeNode66});
            System.Windows.Forms.TreeNode treeNode68 = new System.Windows.Forms.TreeNode("Home Sensor");
            System.Windows.Forms.TreeNode treeNode69 = new System.Windows.Forms.TreeNode("Start Homing");
            System.Windows.Forms.TreeNode treeNode70 = new System.Windows.Forms.TreeNode("Stop Homing");
            System.Windows.Forms.TreeNode treeNode71 = new System.Windows.Forms.TreeNode("Axis Homed");
            System.Windows.Forms.TreeNode treeNode72 = new System.Windows.Forms.TreeNode("Homing", new System.Windows.Forms.TreeNode[] {
            treeNode68,
            treeNode69,
            treeNode70,
            treeNode71});
            System.Windows.Forms.TreeNode treeNode73 = new System.Windows.Forms.TreeNode("In Dwell");
            System.Windows.Forms.TreeNode treeNode74 = new System.Windows.Forms.TreeNode("In Motion");
            System.Windows.Forms.TreeNode treeNode75 = new System.Windows.Forms.TreeNode("Pause Index");
            System.Windows.Forms.TreeNode treeNode76 = new System.Windows.Forms.TreeNode("Start Indexing");
            System.Windows.Forms.TreeNode treeNode77 = new System.Windows.Forms.TreeNode("Stop Indexing");
            System.Windows.Forms.TreeNode treeNode78 = new System.Windows.Forms.TreeNode("End of Sequence");
            System.Windows.Forms.TreeNode treeNode79 = new System.Windows.Forms.TreeNode("Index Select 0 Input");
            System.Windows.Forms.TreeNode treeNode80 = new System.Windows.Forms.TreeNode("Index Select 1 Input");
            System.Windows.Forms.TreeNode treeNode81 = new System.Windows.Forms.TreeNode("Index Select 2 Input");
            System.Windows.Forms.TreeNode treeNode82 = new System.Windows.Forms.TreeNode("Index Select 3 Input");
            System.Windows.Forms.TreeNode treeNode83 = new System.Windows.Forms.TreeNode("Index Select 4 Input");
            System.Windows.Forms.TreeNode treeNode84 = new System.Windows.Forms.TreeNode("Index Select 5 Input");
            System.Windows.Forms.TreeNode treeNode85 = new System.Windows.Forms.TreeNode("Index Select 0 Output");
            System.Windows.Forms.TreeNode treeNode86 = new System.Windows.Forms.TreeNode("Index Select 1 Output");
            System.Windows.Forms.TreeNode treeNode87 = new System.Windows.Forms.TreeNode("Index Select 2 Output");
            System.Windows.Forms.TreeNode treeNode88 = new System.Windows.Forms.TreeNode("Index Select 3 Output");
            System.Windows.Forms.TreeNode treeNode89 = new System.Windows.Forms.TreeNode("Index Select 4 Output");
            System.Windows.Forms.TreeNode treeNode90 = new System.Windows.Forms.TreeNode("Index Select 5 Output");
            System.Windows.Forms.TreeNode treeNode91 = new System.Windows.Forms.TreeNode("Indexing", new System.Windows.Forms.TreeNode[] {
            treeNode73,
            treeNode74,
            treeNode75,
            treeNode76,
            treeNode77,
            treeNode78,
            treeNode79,
            treeNode80,
            treeNode81,
            treeNode82,
            treeNode83,
            treeNode84,
            treeNode85,
            treeNode86,
            treeNode87,
            treeNode88,
            treeNode89,
            treeNode90});
            System.Windows.Forms.TreeNode treeNode92 = new System.Windows.Forms.TreeNode("Motor Flag");
            System.Windows.Forms.TreeNode treeNode93 = new System.Windows.Forms.TreeNode("Motor Type");
            System.Windows.Forms.TreeNode treeNode94 = new System.Windows.Forms.TreeNode("Rotary : Torque Constant");
            System.Windows.Forms.TreeNode treeNode95 = new System.Windows.Forms.TreeNode("Rotary : Inertia");
            System.Windows.Forms.TreeNode treeNode96 = new System.Windows.Forms.TreeNode("Rotary : Poles/Revolution");
            System.Windows.Forms.TreeNode treeNode97 = new System.Windows.Forms.TreeNode("Integral Limits");
            System.Windows.Forms.TreeNode treeNode98 = new System.Windows.Forms.TreeNode("Motor General", new System.Windows.Forms.TreeNode[] {
            treeNode92,
            treeNode93,
            treeNode94,
            treeNode95,
            treeNode96,
            treeNode97});
            System.Windows.Forms.TreeNode treeNode99 = new System.Windows.Forms.TreeNode("Rated Voltage");
            System.Windows.Forms.TreeNode treeNode100 = new System.Windows.Forms.TreeNode("Resistance");
            System.Windows.Forms.TreeNode treeNode101 = new System.Windows.Forms.TreeNode("Inductance");
            System.Windows.Forms.TreeNode treeNode102 = new System.Windows.Forms.TreeNode("Motor Electrical", new System.Windows.Forms.TreeNode[] {
            treeNode99,
            treeNode100,
            treeNode101});
            System.Windows.Forms.TreeNode treeNode103 = new System.Windows.Forms.TreeNode("Rotary : Maximum Speed");
            System.Windows.Forms.TreeNode treeNode104 = new System.Windows.Forms.TreeNode("Intermittent Current");
            System.Windows.Forms.TreeNode treeNode105 = new System.Windows.Forms.TreeNode("Continuous Current");
            System.Windows.Forms.TreeNode treeNode106 = new System.Windows.Forms.TreeNode("Motor Ratings", new System.Windows.Forms.TreeNode[] {
            treeNode103,
            treeNode104,
            treeNode105});
            System.Windows.Forms.TreeNode treeNode107 = new System.Windows.Forms.TreeNode("Encoder");
            System.Windows.Forms.TreeNode treeNode108 = new System.Windows.Forms.TreeNode("Commutation");
            System.Windows.Forms.TreeNode treeNode109 = new System.Windows.Forms.TreeNode("Sinusoidal Startup");
            System.Windows.Forms.TreeNode treeNode110 = new System.Windows.Forms.TreeNode("Hall Input Offset");
            System.Windows.Forms.TreeNode treeNode111 = new System.Windows.Forms.TreeNode("Rotary : Lines/Revolution");
            System.Windows.Forms.TreeNode treeNode112 = new System.Windows.Forms.TreeNode("Motor Feedback", new System.Windows.Forms.TreeNode[] {
            treeNode107,
            treeNode108,
            treeNode109,
            treeNode110,
            treeNode111});
            System.Windows.Forms.TreeNode treeNode113 = new System.Windows.Forms.TreeNode("Integral Thermostat");
            System.Windows.Forms.TreeNode treeNode114 = new System.Windows.Forms.TreeNode("Software Protection");
            System.Windows.Forms.TreeNode treeNode115 = new System.Windows.Forms.TreeNode("Rth(w-e)");
            System.Windows.Forms.TreeNode treeNode116 = new System.Windows.Forms.TreeNode("Cth(w-e)");
            System.Windows.Forms.TreeNode treeNode117 = new System.Windows.Forms.TreeNode("Rth(w-a)");
            System.Windows.Forms.TreeNode treeNode118 = new System.Windows.Forms.TreeNode("Cth(w-a)");
            System.Windows.Forms.TreeNode treeNode119 = new System.Windows.Forms.TreeNode("Motor Thermal", new System.Windows.Forms.TreeNode[] {
            treeNode113,
            treeNode114,
            treeNode115,
            treeNode116,
            treeNode117,
            treeNode118});
            this.OkBton = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.StatusTreeView = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // okBton
            // 
            this.OkBton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.OkBton.Location = new System.Drawing.Point(126, 333);
            this.OkBton.Name = "OkBton";
            this.OkBton.Size = new System.Drawing.Size(75, 23);
            this.OkBton.TabIndex = 4;
            this.OkBton.UseVisualStyleBackColor = true;
            this.OkBton.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // cancelButton
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.CancelBtn.Location = new System.Drawing.Point(241, 333);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 5;
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // StatusTreeView
            // 
            this.StatusTreeView.AllowDrop = true;
            this.StatusTreeView.CheckBoxes = true;
            this.StatusTreeView.Location = new System.Drawing.Point(12, 10);
            this.StatusTreeView.Name = "StatusTreeView";
            treeNode1.Name = "AnalogCmdVel";
            treeNode1.Text = "Analog Command - Velocity";
            treeNode2.Name = "AnalogCmdCur";
            treeNode2.Text = "Analog Command - Current";
            treeNode3.Name = "BusVoltage";
            treeNode3.Text = "Bus Voltage";
            treeNode4.Name = "CommutationAngle";
            treeNode4.Text = "Commutation Angle";
            treeNode5.Name = "MechanicalAngle";
            treeNode5.Text = "Mechanical Angle";
            treeNode6.Name = "AbsoluteRotations";
            treeNode6.Text = "Absolute Rotations";
            treeNode7.Name = "Warning";
            treeNode7.Text = "Fault/Warning";
            treeNode8.Name = "MotorTemperature";
            treeNode8.Text = "Motor Temperature";
            treeNode9.Name = "DriveUtilization";
            treeNode9.Text = "Drive Utilization";
            treeNode10.Name = "CurOpMode";
            treeNode10.Text = "Current Operating Mode";
            treeNode11.Name = "Brake";
            treeNode11.Text = "Brake";
            treeNode12.BackColor = System.Drawing.Color.White;
            treeNode12.Name = "DriveStatus";
            treeNode12.Text = "Drive Status";
            treeNode13.Name = "MotorFeedPos";
            treeNode13.Text = "Motor Feedback Position  ";
            treeNode14.Name = "MasterPos";
            treeNode14.Text = "Master Position";
            treeNode15.Name = "FollowerPosition ";
            treeNode15.Text = "Follower Position";
            treeNode16.Name = "PositionError";
            treeNode16.Text = "Position Error";
            treeNode17.Name = "Position CommandCountFrequency  ";
            treeNode17.Text = "Position Command Count Frequency   ";
            treeNode18.Name = "NegativeOvertravel";
            treeNode18.Text = "Negative Overtravel";
            treeNode19.Name = "PositiveOvertravel";
            treeNode19.Text = "Positive Overtravel";
            treeNode20.Name = "AbsolutePosValid";
            treeNode20.Text = "Absolute Position Valid";
            treeNode21.Name = "WithinNearWindow";
            treeNode21.Text = "Within Near Window";
            treeNode22.Name = "PositionSignals";
            treeNode22.Text = "Position Signals";
            treeNode23.Name = "VelocityCommand";
            treeNode23.Text = "Velocity Command";
            treeNode24.Name = "VelocityFeedback";
            treeNode24.Text = "Velocity Feedback";
            treeNode25.Name = "VelocityError";
            treeNode25.Text = "Velocity Error";
            treeNode26.Name = "VelocityLimited";
            treeNode26.Text = "Velocity Limited";
            treeNode27.Name = "IntegratorInhibit";
            treeNode27.Text = "Integrator Inhibit";
            treeNode28.Name = "VelocitySignals";
            treeNode28.Text = "Velocity Signals";
            treeNode29.Name = "CurrentCommand";
            treeNode29.Text = "Current Command";
            treeNode30.Name = "CurrentFeedback";
            treeNode30.Text = "Current Feedback";
            treeNode31.Name = "UPhaseCurrent";
            treeNode31.Text = "U Phase Current";
            treeNode32.Name = "VPhaseCurrent";
            treeNode32.Text = "V Phase Current";
            treeNode33.Name = "WPhaseCurrent";
            treeNode33.Text = "W Phase Current";
            treeNode34.Name = "CurrentLimited";
            treeNode34.Text = "Current Limited";
            treeNode35.Name = "CurrentLimitNegative";
            treeNode35.Text = "Current Limit - Negative";
            treeNode36.Name = "CurrentLimitPositive";
            treeNode36.Text = "Current Limit - Positive";
            treeNode37.Name = "CurrentSignals";
            treeNode37.Text = "Current Signals";
            treeNode38.Name = "HallStateS1";
            treeNode38.Text = "Hall State : S1";
            treeNode39.Name = "HallStateS2";
            treeNode39.Text = "Hall State : S2";
            treeNode40.Name = "HallStateS3";
            treeNode40.Text = "Hall State : S3";
            treeNode41.Name = "EncoderSignals";
            treeNode41.Text = "Encoder Signals";
            treeNode42.Name = "Input1State";
            treeNode42.Text = "Input 1 State";
            treeNode43.Name = "Node2";
            treeNode43.Text = "Input 2 State";
            treeNode44.Name = "Node3";
            treeNode44.Text = "Input 3 State";
            treeNode45.Name = "Node4";
            treeNode45.Text = "Input 4 State";
            treeNode46.Name = "Node5";
            treeNode46.Text = "Input 5 State";
            treeNode47.Name = "Node6";
            treeNode47.Text = "Input 6 State";
            treeNode48.Name = "Node7";
            treeNode48.Text = "Input 7 State";
            treeNode49.Name = "Node8";
            treeNode49.Text = "Input 8 State";
            treeNode50.Name = "Node9";
            treeNode50.Text = "Input 9 State";
            treeNode51.Name = "Node10";
            treeNode51.Text = "Input 10 State";
            treeNode52.Name = "DigitalInputs";
            treeNode52.Text = "Digital Inputs";
            treeNode53.Name = "Node12";
            treeNode53.Text = "Output 1 State";
            treeNode54.Name = "Node13";
            treeNode54.Text = "Output 2 State";
            treeNode55.Name = "Node14";
            treeNode55.Text = "Output 3 State";
            treeNode56.Name = "Node15";
            treeNode56.Text = "Output 4 State";
            treeNode57.Name = "Node16";
            treeNode57.Text = "Output 5 State";
            treeNode58.Name = "Node17";
            treeNode58.Text = "Output 6 State";
            treeNode59.Name = "Node11";
            treeNode59.Text = "Digital Outputs";
            treeNode60.Name = "Node19";
            treeNode60.Text = "Shunt Power Limit Ratio";
            treeNode61.Name = "Node20";
            treeNode61.Text = "Instantaneous Shunt Power";
            treeNode62.Name = "Node18";
            treeNode62.Text = "Power Status";
            treeNode63.Name = "Node22";
            treeNode63.Text = "Preset Select 0";
            treeNode64.Name = "Node23";
            treeNode64.Text = "Preset Select 1";
            treeNode65.Name = "Node24";
            treeNode65.Text = "Preset Select 2";
            treeNode66.Name = "Node25";
            treeNode66.Text = "Preset Direction";
            treeNode67.Name = "Node21";
            treeNode67.Text = "Preset";
            treeNode68.Name = "Node27";
            treeNode68.Text = "Home Sensor";
            treeNode69.Name = "Node28";
            treeNode69.Text = "Start Homing";
            treeNode70.Name = "Node29";
            treeNode70.Text = "Stop Homing";
            treeNode71.Name = "Node30";
            treeNode71.Text = "Axis Homed";
            treeNode72.Name = "Node26";
            treeNode72.Text = "Homing";
            treeNode73.Name = "Node32";
            treeNode73.Text = "In Dwell";
            treeNode74.Name = "Node33";
            treeNode74.Text = "In Motion";
            treeNode75.Name = "Node34";
            treeNode75.Text = "Pause Index";
            treeNode76.Name = "Node35";
            treeNode76.Text = "Start Indexing";
            treeNode77.Name = "Node36";
            treeNode77.Text = "Stop Indexing";
            treeNode78.Name = "Node37";
            treeNode78.Text = "End of Sequence";
            treeNode79.Name = "Node38";
            treeNode79.Text = "Index Select 0 Input";
            treeNode80.Name = "Node39";
            treeNode80.Text = "Index Select 1 Input";
            treeNode81.Name = "Node40";
            treeNode81.Text = "Index Select 2 Input";
            treeNode82.Name = "Node41";
            treeNode82.Text = "Index Select 3 Input";
            treeNode83.Name = "Node42";
            treeNode83.Text = "Index Select 4 Input";
            treeNode84.Name = "Node43";
            treeNode84.Text = "Index Select 5 Input";
            treeNode85.Name = "Node44";
            treeNode85.Text = "Index Select 0 Output";
            treeNode86.Name = "Node45";
            treeNode86.Text = "Index Select 1 Output";
            treeNode87.Name = "Node46";
            treeNode87.Text = "Index Select 2 Output";
            treeNode88.Name = "Node47";
            treeNode88.Text = "Index Select 3 Output";
            treeNode89.Name = "Node48";
            treeNode89.Text = "Index Select 4 Output";
            treeNode90.Name = "Node49";
            treeNode90.Text = "Index Select 5 Output";
            treeNode91.Name = "Node31";
            treeNode91.Text = "Indexing";
            treeNode92.Name = "Node51";
            treeNode92.Text = "Motor Flag";
            treeNode93.Name = "Node52";
            treeNode93.Text = "Motor Type";
            treeNode94.Name = "Node53";
            treeNode94.Text = "Rotary : Torque Constant";
            treeNode95.Name = "Node54";
            treeNode95.Text = "Rotary : Inertia";
            treeNode96.Name = "Node55";
            treeNode96.Text = "Rotary : Poles/Revolution";
            treeNode97.Name = "Node59";
            treeNode97.Text = "Integral Limits";
            treeNode98.Name = "Node50";
            treeNode98.Text = "Motor General";
            treeNode99.Name = "Node61";
            treeNode99.Text = "Rated Voltage";
            treeNode100.Name = "Node62";
            treeNode100.Text = "Resistance";
            treeNode101.Name = "Node63";
            treeNode101.Text = "Inductance";
            treeNode102.Name = "Node60";
            treeNode102.Text = "Motor Electrical";
            treeNode103.Name = "Node65";
            treeNode103.Text = "Rotary : Maximum Speed";
            treeNode104.Name = "Node67";
            treeNode104.Text = "Intermittent Current";
            treeNode105.Name = "Node68";
            treeNode105.Text = "Continuous Current";
            treeNode106.Name = "Node64";
            treeNode106.Text = "Motor Ratings";
            treeNode107.Name = "Node70";
            treeNode107.Text = "Encoder";
            treeNode108.Name = "Node71";
            treeNode108.Text = "Commutation";
            treeNode109.Name = "Node72";
            treeNode109.Text = "Sinusoidal Startup";
            treeNode110.Name = "Node73";
            treeNode110.Text = "Hall Input Offset";
            treeNode111.Name = "Node74";
            treeNode111.Text = "Rotary : Lines/Revolution";
            treeNode112.Name = "Node69";
            treeNode112.Text = "Motor Feedback";
            treeNode113.Name = "Node77";
            treeNode113.Text = "Integral Thermostat";
            treeNode114.Name = "Node78";
            treeNode114.Text = "Software Protection";
            treeNode115.Name = "Node79";
            treeNode115.Text = "Rth(w-e)";
            treeNode116.Name = "Node80";
            treeNode116.Text = "Cth(w-e)";
            treeNode117.Name = "Node81";
            treeNode117.Text = "Rth(w-a)";
            treeNode118.Name = "Node82";
            treeNode118.Text = "Cth(w-a)";
            treeNode119.Name = "Node76";
            treeNode119.Text = "Motor Thermal";
            this.StatusTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode12,
            treeNode22,
            treeNode28,
            treeNode37,
            treeNode41,
            treeNode52,
            treeNode59,
            treeNode62,
            treeNode67,
            treeNode72,
            treeNode91,
            treeNode98,
            treeNode102,
            treeNode106,
            treeNode112,
            treeNode119});
            this.StatusTreeView.Size = new System.Drawing.Size(419, 315);
            this.StatusTreeView.TabIndex = 6;
            this.StatusTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.StatustreeView_AfterCheck);
            // 
            // K3SetupStatusForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(439, 361);
            this.ControlBox = false;
            this.Controls.Add(this.StatusTreeView);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OkBton);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.ImeMode = System.Windows.Forms.ImeMode.On;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "K3SetupStatusForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button OkBton;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.TreeView StatusTreeView;
    }
}
