using RADrvWizardControls;

namespace PFDCStartupWizard.PFDC_DigitalOut_Page {
	public partial class PFDC_DigitalOut_Page : PFDC_WizardPage {
		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);

			// stop the indicator thread if it is still running
			if (IndicatorThread != null)
				CloseThread();
		}

		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent() {
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(PFDC_DigitalOut_Page));
			this.Label1 = new System.Windows.Forms.Label();
			this.DigitalOut1_4 = new System.Windows.Forms.TableLayoutPanel();
			this.pictureBox12 = new System.Windows.Forms.PictureBox();
			this.pictureBox7 = new System.Windows.Forms.PictureBox();
			this.panel6 = new System.Windows.Forms.Panel();
			this.lineB = new System.Windows.Forms.PictureBox();
			this.label6 = new System.Windows.Forms.Label();
			this.panel5 = new System.Windows.Forms.Panel();
			this.line4 = new System.Windows.Forms.PictureBox();
			this.label5 = new System.Windows.Forms.Label();
			this.panel4 = new System.Windows.Forms.Panel();
			this.line3 = new System.Windows.Forms.PictureBox();
			this.label4 = new System.Windows.Forms.Label();
			this.pictureBox9 = new System.Windows.Forms.PictureBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.line2 = new System.Windows.Forms.PictureBox();
			this.label3 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.line1 = new System.Windows.Forms.PictureBox();
			this.label2 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lineA = new System.Windows.Forms.PictureBox();
			this.diginnum1 = new System.Windows.Forms.Label();
			this.DigOut4Indicator = new System.Windows.Forms.PictureBox();
			this.DigOut3Indicator = new System.Windows.Forms.PictureBox();
			this.DigOut2Indicator = new System.Windows.Forms.PictureBox();
			this.DigOut1Indicator = new System.Windows.Forms.PictureBox();
			this.digout3Label = new System.Windows.Forms.Label();
			this.digout2Label = new System.Windows.Forms.Label();
			this.digout1Label = new System.Windows.Forms.Label();
			this.digout3ComboBox = new ParameterComboBox();
			this.digout2ComboBox = new ParameterComboBox();
			this.digout1ComboBox = new ParameterComboBox();
			this.Label12 = new System.Windows.Forms.Label();
			this.digout4Label = new System.Windows.Forms.Label();
			this.digout4ComboBox = new ParameterComboBox();
			this.Label11 = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
			this.pictureBox6 = new System.Windows.Forms.PictureBox();
			this.pictureBox8 = new System.Windows.Forms.PictureBox();
			this.pictureBox10 = new System.Windows.Forms.PictureBox();
			this.pictureBox11 = new System.Windows.Forms.PictureBox();
			this.pictureBox13 = new System.Windows.Forms.PictureBox();
			this.full_connect1 = new System.Windows.Forms.PictureBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.DigitaOut5_8 = new System.Windows.Forms.TableLayoutPanel();
			this.full_connect2 = new System.Windows.Forms.PictureBox();
			this.panel16 = new System.Windows.Forms.Panel();
			this.lineD = new System.Windows.Forms.PictureBox();
			this.label16 = new System.Windows.Forms.Label();
			this.pictureBox14 = new System.Windows.Forms.PictureBox();
			this.panel17 = new System.Windows.Forms.Panel();
			this.line8 = new System.Windows.Forms.PictureBox();
			this.label19 = new System.Windows.Forms.Label();
			this.panel18 = new System.Windows.Forms.Panel();
			this.line7 = new System.Windows.Forms.PictureBox();
			this.label22 = new System.Windows.Forms.Label();
			this.panel19 = new System.Windows.Forms.Panel();
			this.line6 = new System.Windows.Forms.PictureBox();
			this.label23 = new System.Windows.Forms.Label();
			this.panel20 = new System.Windows.Forms.Panel();
			this.line5 = new System.Windows.Forms.PictureBox();
			this.label25 = new System.Windows.Forms.Label();
			this.panel21 = new System.Windows.Forms.Panel();
			this.lineC = new System.Windows.Forms.PictureBox();
			this.label26 = new System.Windows.Forms.Label();
			this.label32 = new System.Windows.Forms.Label();
			this.DigOut8Indicator = new System.Windows.Forms.PictureBox();
			this.DigOut7Indicator = new System.Windows.Forms.PictureBox();
			this.DigOut6Indicator = new System.Windows.Forms.PictureBox();
			this.DigOut5Indicator = new System.Windows.Forms.PictureBox();
			this.digout8Label = new System.Windows.Forms.Label();
			this.digout7Label = new System.Windows.Forms.Label();
			this.digout6Label = new System.Windows.Forms.Label();
			this.digout5Label = new System.Windows.Forms.Label();
			this.digout8ComboBox = new ParameterComboBox();
			this.digout7ComboBox = new ParameterComboBox();
			this.digout6ComboBox = new ParameterComboBox();
			this.digout5ComboBox = new ParameterComboBox();
			this.label29 = new System.Windows.Forms.Label();
			this.pictureBox15 = new System.Windows.Forms.PictureBox();
			this.pictureBox16 = new System.Windows.Forms.PictureBox();
			this.pictureBox17 = new System.Windows.Forms.PictureBox();
			this.pictureBox18 = new System.Windows.Forms.PictureBox();
			this.pictureBox19 = new System.Windows.Forms.PictureBox();
			this.pictureBox20 = new System.Windows.Forms.PictureBox();
			this.pictureBox21 = new System.Windows.Forms.PictureBox();
			this.pictureBox22 = new System.Windows.Forms.PictureBox();
			this.pictureBox23 = new System.Windows.Forms.PictureBox();
			this.pictureBox24 = new System.Windows.Forms.PictureBox();
			this.pictureBox25 = new System.Windows.Forms.PictureBox();
			this.RelayOut1 = new System.Windows.Forms.TableLayoutPanel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox27 = new System.Windows.Forms.PictureBox();
			this.pictureBox47 = new System.Windows.Forms.PictureBox();
			this.panel11 = new System.Windows.Forms.Panel();
			this.pictureBox33 = new System.Windows.Forms.PictureBox();
			this.label13 = new System.Windows.Forms.Label();
			this.panel12 = new System.Windows.Forms.Panel();
			this.pictureBox34 = new System.Windows.Forms.PictureBox();
			this.label14 = new System.Windows.Forms.Label();
			this.pictureBox39 = new System.Windows.Forms.PictureBox();
			this.pictureBox44 = new System.Windows.Forms.PictureBox();
			this.RelayOut1ComboBox = new ParameterComboBox();
			this.RelayOut1Label = new System.Windows.Forms.Label();
			this.RelayOut2 = new System.Windows.Forms.TableLayoutPanel();
			this.pictureBox26 = new System.Windows.Forms.PictureBox();
			this.pictureBox28 = new System.Windows.Forms.PictureBox();
			this.pictureBox29 = new System.Windows.Forms.PictureBox();
			this.panel7 = new System.Windows.Forms.Panel();
			this.pictureBox30 = new System.Windows.Forms.PictureBox();
			this.label7 = new System.Windows.Forms.Label();
			this.panel8 = new System.Windows.Forms.Panel();
			this.pictureBox31 = new System.Windows.Forms.PictureBox();
			this.label8 = new System.Windows.Forms.Label();
			this.pictureBox32 = new System.Windows.Forms.PictureBox();
			this.pictureBox35 = new System.Windows.Forms.PictureBox();
			this.RelayOut2ComboBox = new ParameterComboBox();
			this.RelayOut2Label = new System.Windows.Forms.Label();
			this.DigitalOut1_4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox12).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox7).BeginInit();
			this.panel6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.lineB).BeginInit();
			this.panel5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.line4).BeginInit();
			this.panel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.line3).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox9).BeginInit();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.line2).BeginInit();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.line1).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.lineA).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.DigOut4Indicator).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.DigOut3Indicator).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.DigOut2Indicator).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.DigOut1Indicator).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox2).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox3).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox4).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox5).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox6).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox8).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox10).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox11).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox13).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.full_connect1).BeginInit();
			this.groupBox1.SuspendLayout();
			this.DigitaOut5_8.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.full_connect2).BeginInit();
			this.panel16.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.lineD).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox14).BeginInit();
			this.panel17.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.line8).BeginInit();
			this.panel18.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.line7).BeginInit();
			this.panel19.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.line6).BeginInit();
			this.panel20.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.line5).BeginInit();
			this.panel21.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.lineC).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.DigOut8Indicator).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.DigOut7Indicator).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.DigOut6Indicator).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.DigOut5Indicator).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox15).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox16).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox17).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox18).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox19).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox20).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox21).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox22).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox23).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox24).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox25).BeginInit();
			this.RelayOut1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox27).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox47).BeginInit();
			this.panel11.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox33).BeginInit();
			this.panel12.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox34).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox39).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox44).BeginInit();
			this.RelayOut2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox26).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox28).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox29).BeginInit();
			this.panel7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox30).BeginInit();
			this.panel8.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox31).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox32).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox35).BeginInit();
			this.SuspendLayout();
			//
			//Label1
			//
			resources.ApplyResources(this.Label1, "Label1");
			this.Label1.Name = "Label1";
			//
			//DigitalOut1_4
			//
			resources.ApplyResources(this.DigitalOut1_4, "DigitalOut1_4");
			this.DigitalOut1_4.Controls.Add(this.pictureBox12, 5, 5);
			this.DigitalOut1_4.Controls.Add(this.pictureBox7, 4, 0);
			this.DigitalOut1_4.Controls.Add(this.panel6, 3, 5);
			this.DigitalOut1_4.Controls.Add(this.panel5, 3, 4);
			this.DigitalOut1_4.Controls.Add(this.panel4, 3, 3);
			this.DigitalOut1_4.Controls.Add(this.pictureBox9, 5, 2);
			this.DigitalOut1_4.Controls.Add(this.panel3, 3, 2);
			this.DigitalOut1_4.Controls.Add(this.panel2, 3, 1);
			this.DigitalOut1_4.Controls.Add(this.panel1, 3, 0);
			this.DigitalOut1_4.Controls.Add(this.DigOut4Indicator, 0, 4);
			this.DigitalOut1_4.Controls.Add(this.DigOut3Indicator, 0, 3);
			this.DigitalOut1_4.Controls.Add(this.DigOut2Indicator, 0, 2);
			this.DigitalOut1_4.Controls.Add(this.DigOut1Indicator, 0, 1);
			this.DigitalOut1_4.Controls.Add(this.digout3Label, 1, 3);
			this.DigitalOut1_4.Controls.Add(this.digout2Label, 1, 2);
			this.DigitalOut1_4.Controls.Add(this.digout1Label, 1, 1);
			this.DigitalOut1_4.Controls.Add(this.digout3ComboBox, 2, 3);
			this.DigitalOut1_4.Controls.Add(this.digout2ComboBox, 2, 2);
			this.DigitalOut1_4.Controls.Add(this.digout1ComboBox, 2, 1);
			this.DigitalOut1_4.Controls.Add(this.Label12, 1, 0);
			this.DigitalOut1_4.Controls.Add(this.digout4Label, 1, 4);
			this.DigitalOut1_4.Controls.Add(this.digout4ComboBox, 2, 4);
			this.DigitalOut1_4.Controls.Add(this.Label11, 1, 5);
			this.DigitalOut1_4.Controls.Add(this.pictureBox2, 4, 1);
			this.DigitalOut1_4.Controls.Add(this.pictureBox3, 4, 2);
			this.DigitalOut1_4.Controls.Add(this.pictureBox4, 4, 3);
			this.DigitalOut1_4.Controls.Add(this.pictureBox5, 4, 4);
			this.DigitalOut1_4.Controls.Add(this.pictureBox6, 4, 5);
			this.DigitalOut1_4.Controls.Add(this.pictureBox8, 5, 1);
			this.DigitalOut1_4.Controls.Add(this.pictureBox10, 5, 3);
			this.DigitalOut1_4.Controls.Add(this.pictureBox11, 5, 4);
			this.DigitalOut1_4.Controls.Add(this.pictureBox13, 5, 0);
			this.DigitalOut1_4.Controls.Add(this.full_connect1, 6, 0);
			this.DigitalOut1_4.Name = "DigitalOut1_4";
			//
			//pictureBox12
			//
			resources.ApplyResources(this.pictureBox12, "pictureBox12");
			this.pictureBox12.Image = My.Resources.Resources.connection_line;
			this.pictureBox12.Name = "pictureBox12";
			this.pictureBox12.TabStop = false;
			//
			//pictureBox7
			//
			resources.ApplyResources(this.pictureBox7, "pictureBox7");
			this.pictureBox7.Image = My.Resources.Resources.terminal_33_33;
			this.pictureBox7.Name = "pictureBox7";
			this.pictureBox7.TabStop = false;
			//
			//panel6
			//
			resources.ApplyResources(this.panel6, "panel6");
			this.panel6.Controls.Add(this.lineB);
			this.panel6.Controls.Add(this.label6);
			this.panel6.Name = "panel6";
			//
			//lineB
			//
			resources.ApplyResources(this.lineB, "lineB");
			this.lineB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lineB.Name = "lineB";
			this.lineB.TabStop = false;
			//
			//label6
			//
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			//
			//panel5
			//
			resources.ApplyResources(this.panel5, "panel5");
			this.panel5.Controls.Add(this.line4);
			this.panel5.Controls.Add(this.label5);
			this.panel5.Name = "panel5";
			//
			//line4
			//
			resources.ApplyResources(this.line4, "line4");
			this.line4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.line4.Name = "line4";
			this.line4.TabStop = false;
			//
			//label5
			//
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			//
			//panel4
			//
			resources.ApplyResources(this.panel4, "panel4");
			this.panel4.Controls.Add(this.line3);
			this.panel4.Controls.Add(this.label4);
			this.panel4.Name = "panel4";
			//
			//line3
			//
			resources.ApplyResources(this.line3, "line3");
			this.line3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.line3.Name = "line3";
			this.line3.TabStop = false;
			//
			//label4
			//
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			//
			//pictureBox9
			//
			resources.ApplyResources(this.pictureBox9, "pictureBox9");
			this.pictureBox9.Image = My.Resources.Resources.normally_open;
			this.pictureBox9.Name = "pictureBox9";
			this.pictureBox9.TabStop = false;
			//
			//panel3
			//
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Controls.Add(this.line2);
			this.panel3.Controls.Add(this.label3);
			this.panel3.Name = "panel3";
			//
			//line2
			//
			resources.ApplyResources(this.line2, "line2");
			this.line2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.line2.Name = "line2";
			this.line2.TabStop = false;
			//
			//label3
			//
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			//
			//panel2
			//
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Controls.Add(this.line1);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Name = "panel2";
			//
			//line1
			//
			resources.ApplyResources(this.line1, "line1");
			this.line1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.line1.Name = "line1";
			this.line1.TabStop = false;
			//
			//label2
			//
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			//
			//panel1
			//
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Controls.Add(this.lineA);
			this.panel1.Controls.Add(this.diginnum1);
			this.panel1.Name = "panel1";
			//
			//lineA
			//
			resources.ApplyResources(this.lineA, "lineA");
			this.lineA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lineA.Name = "lineA";
			this.lineA.TabStop = false;
			//
			//diginnum1
			//
			resources.ApplyResources(this.diginnum1, "diginnum1");
			this.diginnum1.Name = "diginnum1";
			//
			//DigOut4Indicator
			//
			resources.ApplyResources(this.DigOut4Indicator, "DigOut4Indicator");
			this.DigOut4Indicator.BackColor = System.Drawing.Color.Silver;
			this.DigOut4Indicator.Name = "DigOut4Indicator";
			this.DigOut4Indicator.TabStop = false;
			//
			//DigOut3Indicator
			//
			resources.ApplyResources(this.DigOut3Indicator, "DigOut3Indicator");
			this.DigOut3Indicator.BackColor = System.Drawing.Color.Silver;
			this.DigOut3Indicator.Name = "DigOut3Indicator";
			this.DigOut3Indicator.TabStop = false;
			//
			//DigOut2Indicator
			//
			resources.ApplyResources(this.DigOut2Indicator, "DigOut2Indicator");
			this.DigOut2Indicator.BackColor = System.Drawing.Color.Silver;
			this.DigOut2Indicator.Name = "DigOut2Indicator";
			this.DigOut2Indicator.TabStop = false;
			//
			//DigOut1Indicator
			//
			resources.ApplyResources(this.DigOut1Indicator, "DigOut1Indicator");
			this.DigOut1Indicator.BackColor = System.Drawing.Color.Silver;
			this.DigOut1Indicator.Name = "DigOut1Indicator";
			this.DigOut1Indicator.TabStop = false;
			//
			//digout3Label
			//
			resources.ApplyResources(this.digout3Label, "digout3Label");
			this.digout3Label.Name = "digout3Label";
			//
			//digout2Label
			//
			resources.ApplyResources(this.digout2Label, "digout2Label");
			this.digout2Label.Name = "digout2Label";
			//
			//digout1Label
			//
			resources.ApplyResources(this.digout1Label, "digout1Label");
			this.digout1Label.Name = "digout1Label";
			//
			//digout3ComboBox
			//
			this.digout3ComboBox.AllowReserved = false;
			resources.ApplyResources(this.digout3ComboBox, "digout3ComboBox");
			this.digout3ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.digout3ComboBox.HideReserved = true;
			this.digout3ComboBox.KeepFocusWhenInvalid = false;
			this.digout3ComboBox.Name = "digout3ComboBox";
			this.digout3ComboBox.ParameterNumber = 147;
			this.digout3ComboBox.PortNumber = 0;
			this.digout3ComboBox.SelectedEnum = -1;
			//
			//digout2ComboBox
			//
			this.digout2ComboBox.AllowReserved = false;
			resources.ApplyResources(this.digout2ComboBox, "digout2ComboBox");
			this.digout2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.digout2ComboBox.HideReserved = true;
			this.digout2ComboBox.KeepFocusWhenInvalid = false;
			this.digout2ComboBox.Name = "digout2ComboBox";
			this.digout2ComboBox.ParameterNumber = 146;
			this.digout2ComboBox.PortNumber = 0;
			this.digout2ComboBox.SelectedEnum = -1;
			//
			//digout1ComboBox
			//
			this.digout1ComboBox.AllowReserved = false;
			resources.ApplyResources(this.digout1ComboBox, "digout1ComboBox");
			this.digout1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.digout1ComboBox.HideReserved = true;
			this.digout1ComboBox.KeepFocusWhenInvalid = false;
			this.digout1ComboBox.Name = "digout1ComboBox";
			this.digout1ComboBox.ParameterNumber = 145;
			this.digout1ComboBox.PortNumber = 0;
			this.digout1ComboBox.SelectedEnum = -1;
			//
			//Label12
			//
			resources.ApplyResources(this.Label12, "Label12");
			this.DigitalOut1_4.SetColumnSpan(this.Label12, 2);
			this.Label12.Name = "Label12";
			//
			//digout4Label
			//
			resources.ApplyResources(this.digout4Label, "digout4Label");
			this.digout4Label.Name = "digout4Label";
			//
			//digout4ComboBox
			//
			this.digout4ComboBox.AllowReserved = false;
			resources.ApplyResources(this.digout4ComboBox, "digout4ComboBox");
			this.digout4ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.digout4ComboBox.HideReserved = true;
			this.digout4ComboBox.KeepFocusWhenInvalid = false;
			this.digout4ComboBox.Name = "digout4ComboBox";
			this.digout4ComboBox.ParameterNumber = 148;
			this.digout4ComboBox.PortNumber = 0;
			this.digout4ComboBox.SelectedEnum = -1;
			//
			//Label11
			//
			resources.ApplyResources(this.Label11, "Label11");
			this.DigitalOut1_4.SetColumnSpan(this.Label11, 2);
			this.Label11.Name = "Label11";
			//
			//pictureBox2
			//
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.Image = My.Resources.Resources.terminal_33_33;
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			//
			//pictureBox3
			//
			resources.ApplyResources(this.pictureBox3, "pictureBox3");
			this.pictureBox3.Image = My.Resources.Resources.terminal_33_33;
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.TabStop = false;
			//
			//pictureBox4
			//
			resources.ApplyResources(this.pictureBox4, "pictureBox4");
			this.pictureBox4.Image = My.Resources.Resources.terminal_33_33;
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.TabStop = false;
			//
			//pictureBox5
			//
			resources.ApplyResources(this.pictureBox5, "pictureBox5");
			this.pictureBox5.Image = My.Resources.Resources.terminal_33_33;
			this.pictureBox5.Name = "pictureBox5";
			this.pictureBox5.TabStop = false;
			//
			//pictureBox6
			//
			resources.ApplyResources(this.pictureBox6, "pictureBox6");
			this.pictureBox6.Image = My.Resources.Resources.terminal_33_33;
			this.pictureBox6.Name = "pictureBox6";
			this.pictureBox6.TabStop = false;
			//
			//pictureBox8
			//
			resources.ApplyResources(this.pictureBox8, "pictureBox8");
			this.pictureBox8.Name = "pictureBox8";
			this.pictureBox8.TabStop = false;
			//
			//pictureBox10
			//
			resources.ApplyResources(this.pictureBox10, "pictureBox10");
			this.pictureBox10.Image = My.Resources.Resources.normally_open;
			this.pictureBox10.Name = "pictureBox10";
			this.pictureBox10.TabStop = false;
			//
			//pictureBox11
			//
			resources.ApplyResources(this.pictureBox11, "pictureBox11");
			this.pictureBox11.Image = My.Resources.Resources.normally_open;
			this.pictureBox11.Name = "pictureBox11";
			this.pictureBox11.TabStop = false;
			//
			//pictureBox13
			//
			resources.ApplyResources(this.pictureBox13, "pictureBox13");
			this.pictureBox13.Image = My.Resources.Resources.connection_line;
			this.pictureBox13.Name = "pictureBox13";
			this.pictureBox13.TabStop = false;
			//
			//full_connect1
			//
			resources.ApplyResources(this.full_connect1, "full_connect1");
			this.full_connect1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.full_connect1.Name = "full_connect1";
			this.DigitalOut1_4.SetRowSpan(this.full_connect1, 5);
			this.full_connect1.TabStop = false;
			//
			//groupBox1
			//
			this.groupBox1.Controls.Add(this.DigitaOut5_8);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			//
			//DigitaOut5_8
			//
			resources.ApplyResources(this.DigitaOut5_8, "DigitaOut5_8");
			this.DigitaOut5_8.Controls.Add(this.full_connect2, 6, 0);
			this.DigitaOut5_8.Controls.Add(this.panel16, 3, 5);
			this.DigitaOut5_8.Controls.Add(this.pictureBox14, 4, 0);
			this.DigitaOut5_8.Controls.Add(this.panel17, 3, 4);
			this.DigitaOut5_8.Controls.Add(this.panel18, 3, 3);
			this.DigitaOut5_8.Controls.Add(this.panel19, 3, 2);
			this.DigitaOut5_8.Controls.Add(this.panel20, 3, 1);
			this.DigitaOut5_8.Controls.Add(this.panel21, 3, 0);
			this.DigitaOut5_8.Controls.Add(this.label32, 1, 5);
			this.DigitaOut5_8.Controls.Add(this.DigOut8Indicator, 0, 4);
			this.DigitaOut5_8.Controls.Add(this.DigOut7Indicator, 0, 3);
			this.DigitaOut5_8.Controls.Add(this.DigOut6Indicator, 0, 2);
			this.DigitaOut5_8.Controls.Add(this.DigOut5Indicator, 0, 1);
			this.DigitaOut5_8.Controls.Add(this.digout8Label, 1, 4);
			this.DigitaOut5_8.Controls.Add(this.digout7Label, 1, 3);
			this.DigitaOut5_8.Controls.Add(this.digout6Label, 1, 2);
			this.DigitaOut5_8.Controls.Add(this.digout5Label, 1, 1);
			this.DigitaOut5_8.Controls.Add(this.digout8ComboBox, 2, 4);
			this.DigitaOut5_8.Controls.Add(this.digout7ComboBox, 2, 3);
			this.DigitaOut5_8.Controls.Add(this.digout6ComboBox, 2, 2);
			this.DigitaOut5_8.Controls.Add(this.digout5ComboBox, 2, 1);
			this.DigitaOut5_8.Controls.Add(this.label29, 1, 0);
			this.DigitaOut5_8.Controls.Add(this.pictureBox15, 4, 1);
			this.DigitaOut5_8.Controls.Add(this.pictureBox16, 4, 2);
			this.DigitaOut5_8.Controls.Add(this.pictureBox17, 4, 3);
			this.DigitaOut5_8.Controls.Add(this.pictureBox18, 4, 4);
			this.DigitaOut5_8.Controls.Add(this.pictureBox19, 4, 5);
			this.DigitaOut5_8.Controls.Add(this.pictureBox20, 5, 0);
			this.DigitaOut5_8.Controls.Add(this.pictureBox21, 5, 5);
			this.DigitaOut5_8.Controls.Add(this.pictureBox22, 5, 1);
			this.DigitaOut5_8.Controls.Add(this.pictureBox23, 5, 2);
			this.DigitaOut5_8.Controls.Add(this.pictureBox24, 5, 3);
			this.DigitaOut5_8.Controls.Add(this.pictureBox25, 5, 4);
			this.DigitaOut5_8.Name = "DigitaOut5_8";
			//
			//full_connect2
			//
			resources.ApplyResources(this.full_connect2, "full_connect2");
			this.full_connect2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.full_connect2.Name = "full_connect2";
			this.DigitaOut5_8.SetRowSpan(this.full_connect2, 5);
			this.full_connect2.TabStop = false;
			//
			//panel16
			//
			resources.ApplyResources(this.panel16, "panel16");
			this.panel16.Controls.Add(this.lineD);
			this.panel16.Controls.Add(this.label16);
			this.panel16.Name = "panel16";
			//
			//lineD
			//
			resources.ApplyResources(this.lineD, "lineD");
			this.lineD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lineD.Name = "lineD";
			this.lineD.TabStop = false;
			//
			//label16
			//
			resources.ApplyResources(this.label16, "label16");
			this.label16.Name = "label16";
			//
			//pictureBox14
			//
			resources.ApplyResources(this.pictureBox14, "pictureBox14");
			this.pictureBox14.Image = My.Resources.Resources.terminal_33_33;
			this.pictureBox14.Name = "pictureBox14";
			this.pictureBox14.TabStop = false;
			//
			//panel17
			//
			resources.ApplyResources(this.panel17, "panel17");
			this.panel17.Controls.Add(this.line8);
			this.panel17.Controls.Add(this.label19);
			this.panel17.Name = "panel17";
			//
			//line8
			//
			resources.ApplyResources(this.line8, "line8");
			this.line8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.line8.Name = "line8";
			this.line8.TabStop = false;
			//
			//label19
			//
			resources.ApplyResources(this.label19, "label19");
			this.label19.Name = "label19";
			//
			//panel18
			//
			resources.ApplyResources(this.panel18, "panel18");
			this.panel18.Controls.Add(this.line7);
			this.panel18.Controls.Add(this.label22);
			this.panel18.Name = "panel18";
			//
			//line7
			//
			resources.ApplyResources(this.line7, "line7");
			this.line7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.line7.Name = "line7";
			this.line7.TabStop = false;
			//
			//label22
			//
			resources.ApplyResources(this.label22, "label22");
			this.label22.Name = "label22";
			//
			//panel19
			//
			resources.ApplyResources(this.panel19, "panel19");
			this.panel19.Controls.Add(this.line6);
			this.panel19.Controls.Add(this.label23);
			this.panel19.Name = "panel19";
			//
			//line6
			//
			resources.ApplyResources(this.line6, "line6");
			this.line6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.line6.Name = "line6";
			this.line6.TabStop = false;
			//
			//label23
			//
			resources.ApplyResources(this.label23, "label23");
			this.label23.Name = "label23";
			//
			//panel20
			//
			resources.ApplyResources(this.panel20, "panel20");
			this.panel20.Controls.Add(this.line5);
			this.panel20.Controls.Add(this.label25);
			this.panel20.Name = "panel20";
			//
			//line5
			//
			resources.ApplyResources(this.line5, "line5");
			this.line5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.line5.Name = "line5";
			this.line5.TabStop = false;
			//
			//label25
			//
			resources.ApplyResources(this.label25, "label25");
			this.label25.Name = "label25";
			//
			//panel21
			//
			resources.ApplyResources(this.panel21, "panel21");
			this.panel21.Controls.Add(this.lineC);
			this.panel21.Controls.Add(this.label26);
			this.panel21.Name = "panel21";
			//
			//lineC
			//
			resources.ApplyResources(this.lineC, "lineC");
			this.lineC.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lineC.Name = "lineC";
			this.lineC.TabStop = false;
			//
			//label26
			//
			resources.ApplyResources(this.label26, "label26");
			this.label26.Name = "label26";
			//
			//label32
			//
			resources.ApplyResources(this.label32, "label32");
			this.DigitaOut5_8.SetColumnSpan(this.label32, 2);
			this.label32.Name = "label32";
			//
			//DigOut8Indicator
			//
			resources.ApplyResources(this.DigOut8Indicator, "DigOut8Indicator");
			this.DigOut8Indicator.BackColor = System.Drawing.Color.Silver;
			this.DigOut8Indicator.Name = "DigOut8Indicator";
			this.DigOut8Indicator.TabStop = false;
			//
			//DigOut7Indicator
			//
			resources.ApplyResources(this.DigOut7Indicator, "DigOut7Indicator");
			this.DigOut7Indicator.BackColor = System.Drawing.Color.Silver;
			this.DigOut7Indicator.Name = "DigOut7Indicator";
			this.DigOut7Indicator.TabStop = false;
			//
			//DigOut6Indicator
			//
			resources.ApplyResources(this.DigOut6Indicator, "DigOut6Indicator");
			this.DigOut6Indicator.BackColor = System.Drawing.Color.Silver;
			this.DigOut6Indicator.Name = "DigOut6Indicator";
			this.DigOut6Indicator.TabStop = false;
			//
			//DigOut5Indicator
			//
			resources.ApplyResources(this.DigOut5Indicator, "DigOut5Indicator");
			this.DigOut5Indicator.BackColor = System.Drawing.Color.Silver;
			this.DigOut5Indicator.Name = "DigOut5Indicator";
			this.DigOut5Indicator.TabStop = false;
			//
			//digout8Label
			//
			resources.ApplyResources(this.digout8Label, "digout8Label");
			this.digout8Label.Name = "digout8Label";
			//
			//digout7Label
			//
			resources.ApplyResources(this.digout7Label, "digout7Label");
			this.digout7Label.Name = "digout7Label";
			//
			//digout6Label
			//
			resources.ApplyResources(this.digout6Label, "digout6Label");
			this.digout6Label.Name = "digout6Label";
			//
			//digout5Label
			//
			resources.ApplyResources(this.digout5Label, "digout5Label");
			this.digout5Label.Name = "digout5Label";
			//
			//digout8ComboBox
			//
			this.digout8ComboBox.AllowReserved = false;
			resources.ApplyResources(this.digout8ComboBox, "digout8ComboBox");
			this.digout8ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.digout8ComboBox.HideReserved = true;
			this.digout8ComboBox.KeepFocusWhenInvalid = false;
			this.digout8ComboBox.Name = "digout8ComboBox";
			this.digout8ComboBox.ParameterNumber = 152;
			this.digout8ComboBox.PortNumber = 0;
			this.digout8ComboBox.SelectedEnum = -1;
			//
			//digout7ComboBox
			//
			this.digout7ComboBox.AllowReserved = false;
			resources.ApplyResources(this.digout7ComboBox, "digout7ComboBox");
			this.digout7ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.digout7ComboBox.HideReserved = true;
			this.digout7ComboBox.KeepFocusWhenInvalid = false;
			this.digout7ComboBox.Name = "digout7ComboBox";
			this.digout7ComboBox.ParameterNumber = 151;
			this.digout7ComboBox.PortNumber = 0;
			this.digout7ComboBox.SelectedEnum = -1;
			//
			//digout6ComboBox
			//
			this.digout6ComboBox.AllowReserved = false;
			resources.ApplyResources(this.digout6ComboBox, "digout6ComboBox");
			this.digout6ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.digout6ComboBox.HideReserved = true;
			this.digout6ComboBox.KeepFocusWhenInvalid = false;
			this.digout6ComboBox.Name = "digout6ComboBox";
			this.digout6ComboBox.ParameterNumber = 150;
			this.digout6ComboBox.PortNumber = 0;
			this.digout6ComboBox.SelectedEnum = -1;
			//
			//digout5ComboBox
			//
			this.digout5ComboBox.AllowReserved = false;
			resources.ApplyResources(this.digout5ComboBox, "digout5ComboBox");
			this.digout5ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.digout5ComboBox.HideReserved = true;
			this.digout5ComboBox.KeepFocusWhenInvalid = false;
			this.digout5ComboBox.Name = "digout5ComboBox";
			this.digout5ComboBox.ParameterNumber = 149;
			this.digout5ComboBox.PortNumber = 0;
			this.digout5ComboBox.SelectedEnum = -1;
			//
			//label29
			//
			resources.ApplyResources(this.label29, "label29");
			this.DigitaOut5_8.SetColumnSpan(this.label29, 2);
			this.label29.Name = "label29";
			//
			//pictureBox15
			//
			resources.ApplyResources(this.pictureBox15, "pictureBox15");
			this.pictureBox15.Image = My.Resources.Resources.terminal_33_33;
			this.pictureBox15.Name = "pictureBox15";
			this.pictureBox15.TabStop = false;
			//
			//pictureBox16
			//
			resources.ApplyResources(this.pictureBox16, "pictureBox16");
			this.pictureBox16.Image = My.Resources.Resources.terminal_33_33;
			this.pictureBox16.Name = "pictureBox16";
			this.pictureBox16.TabStop = false;
			//
			//pictureBox17
			//
			resources.ApplyResources(this.pictureBox17, "pictureBox17");
			this.pictureBox17.Image = My.Resources.Resources.terminal_33_33;
			this.pictureBox17.Name = "pictureBox17";
			this.pictureBox17.TabStop = false;
			//
			//pictureBox18
			//
			resources.ApplyResources(this.pictureBox18, "pictureBox18");
			this.pictureBox18.Image = My.Resources.Resources.terminal_33_33;
			this.pictureBox18.Name = "pictureBox18";
			this.pictureBox18.TabStop = false;
			//
			//pictureBox19
			//
			resources.ApplyResources(this.pictureBox19, "pictureBox19");
			this.pictureBox19.Image = My.Resources.Resources.terminal_33_33;
			this.pictureBox19.Name = "pictureBox19";
			this.pictureBox19.TabStop = false;
			//
			//pictureBox20
			//
			resources.ApplyResources(this.pictureBox20, "pictureBox20");
			this.pictureBox20.Image = My.Resources.Resources.connection_line;
			this.pictureBox20.Name = "pictureBox20";
			this.pictureBox20.TabStop = false;
			//
			//pictureBox21
			//
			resources.ApplyResources(this.pictureBox21, "pictureBox21");
			this.pictureBox21.Image = My.Resources.Resources.connection_line;
			this.pictureBox21.Name = "pictureBox21";
			this.pictureBox21.TabStop = false;
			//
			//pictureBox22
			//
			resources.ApplyResources(this.pictureBox22, "pictureBox22");
			this.pictureBox22.Name = "pictureBox22";
			this.pictureBox22.TabStop = false;
			//
			//pictureBox23
			//
			resources.ApplyResources(this.pictureBox23, "pictureBox23");
			this.pictureBox23.Name = "pictureBox23";
			this.pictureBox23.TabStop = false;
			//
			//pictureBox24
			//
			resources.ApplyResources(this.pictureBox24, "pictureBox24");
			this.pictureBox24.Name = "pictureBox24";
			this.pictureBox24.TabStop = false;
			//
			//pictureBox25
			//
			resources.ApplyResources(this.pictureBox25, "pictureBox25");
			this.pictureBox25.Name = "pictureBox25";
			this.pictureBox25.TabStop = false;
			//
			//RelayOut1
			//
			resources.ApplyResources(this.RelayOut1, "RelayOut1");
			this.RelayOut1.Controls.Add(this.pictureBox1, 6, 0);
			this.RelayOut1.Controls.Add(this.pictureBox27, 4, 0);
			this.RelayOut1.Controls.Add(this.pictureBox47, 5, 1);
			this.RelayOut1.Controls.Add(this.panel11, 3, 1);
			this.RelayOut1.Controls.Add(this.panel12, 3, 0);
			this.RelayOut1.Controls.Add(this.pictureBox39, 4, 1);
			this.RelayOut1.Controls.Add(this.pictureBox44, 5, 0);
			this.RelayOut1.Controls.Add(this.RelayOut1ComboBox, 2, 0);
			this.RelayOut1.Controls.Add(this.RelayOut1Label, 1, 0);
			this.RelayOut1.Name = "RelayOut1";
			//
			//pictureBox1
			//
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Name = "pictureBox1";
			this.RelayOut1.SetRowSpan(this.pictureBox1, 2);
			this.pictureBox1.TabStop = false;
			//
			//pictureBox27
			//
			resources.ApplyResources(this.pictureBox27, "pictureBox27");
			this.pictureBox27.Image = My.Resources.Resources.terminal_33_33;
			this.pictureBox27.Name = "pictureBox27";
			this.pictureBox27.TabStop = false;
			//
			//pictureBox47
			//
			resources.ApplyResources(this.pictureBox47, "pictureBox47");
			this.pictureBox47.Image = My.Resources.Resources.connection_line;
			this.pictureBox47.Name = "pictureBox47";
			this.pictureBox47.TabStop = false;
			//
			//panel11
			//
			resources.ApplyResources(this.panel11, "panel11");
			this.panel11.Controls.Add(this.pictureBox33);
			this.panel11.Controls.Add(this.label13);
			this.panel11.Name = "panel11";
			//
			//pictureBox33
			//
			resources.ApplyResources(this.pictureBox33, "pictureBox33");
			this.pictureBox33.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox33.Name = "pictureBox33";
			this.pictureBox33.TabStop = false;
			//
			//label13
			//
			resources.ApplyResources(this.label13, "label13");
			this.label13.Name = "label13";
			//
			//panel12
			//
			resources.ApplyResources(this.panel12, "panel12");
			this.panel12.Controls.Add(this.pictureBox34);
			this.panel12.Controls.Add(this.label14);
			this.panel12.Name = "panel12";
			//
			//pictureBox34
			//
			resources.ApplyResources(this.pictureBox34, "pictureBox34");
			this.pictureBox34.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox34.Name = "pictureBox34";
			this.pictureBox34.TabStop = false;
			//
			//label14
			//
			resources.ApplyResources(this.label14, "label14");
			this.label14.Name = "label14";
			//
			//pictureBox39
			//
			resources.ApplyResources(this.pictureBox39, "pictureBox39");
			this.pictureBox39.Image = My.Resources.Resources.terminal_33_33;
			this.pictureBox39.Name = "pictureBox39";
			this.pictureBox39.TabStop = false;
			//
			//pictureBox44
			//
			resources.ApplyResources(this.pictureBox44, "pictureBox44");
			this.pictureBox44.Name = "pictureBox44";
			this.pictureBox44.TabStop = false;
			//
			//RelayOut1ComboBox
			//
			this.RelayOut1ComboBox.AllowReserved = false;
			resources.ApplyResources(this.RelayOut1ComboBox, "RelayOut1ComboBox");
			this.RelayOut1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.RelayOut1ComboBox.HideReserved = true;
			this.RelayOut1ComboBox.KeepFocusWhenInvalid = false;
			this.RelayOut1ComboBox.Name = "RelayOut1ComboBox";
			this.RelayOut1ComboBox.ParameterNumber = 1392;
			this.RelayOut1ComboBox.PortNumber = 0;
			this.RelayOut1ComboBox.SelectedEnum = -1;
			//
			//RelayOut1Label
			//
			resources.ApplyResources(this.RelayOut1Label, "RelayOut1Label");
			this.RelayOut1Label.Name = "RelayOut1Label";
			//
			//RelayOut2
			//
			resources.ApplyResources(this.RelayOut2, "RelayOut2");
			this.RelayOut2.Controls.Add(this.pictureBox26, 6, 0);
			this.RelayOut2.Controls.Add(this.pictureBox28, 4, 0);
			this.RelayOut2.Controls.Add(this.pictureBox29, 5, 1);
			this.RelayOut2.Controls.Add(this.panel7, 3, 1);
			this.RelayOut2.Controls.Add(this.panel8, 3, 0);
			this.RelayOut2.Controls.Add(this.pictureBox32, 4, 1);
			this.RelayOut2.Controls.Add(this.pictureBox35, 5, 0);
			this.RelayOut2.Controls.Add(this.RelayOut2ComboBox, 2, 0);
			this.RelayOut2.Controls.Add(this.RelayOut2Label, 1, 0);
			this.RelayOut2.Name = "RelayOut2";
			//
			//pictureBox26
			//
			resources.ApplyResources(this.pictureBox26, "pictureBox26");
			this.pictureBox26.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox26.Name = "pictureBox26";
			this.RelayOut2.SetRowSpan(this.pictureBox26, 2);
			this.pictureBox26.TabStop = false;
			//
			//pictureBox28
			//
			resources.ApplyResources(this.pictureBox28, "pictureBox28");
			this.pictureBox28.Image = My.Resources.Resources.terminal_33_33;
			this.pictureBox28.Name = "pictureBox28";
			this.pictureBox28.TabStop = false;
			//
			//pictureBox29
			//
			resources.ApplyResources(this.pictureBox29, "pictureBox29");
			this.pictureBox29.Image = My.Resources.Resources.connection_line;
			this.pictureBox29.Name = "pictureBox29";
			this.pictureBox29.TabStop = false;
			//
			//panel7
			//
			resources.ApplyResources(this.panel7, "panel7");
			this.panel7.Controls.Add(this.pictureBox30);
			this.panel7.Controls.Add(this.label7);
			this.panel7.Name = "panel7";
			//
			//pictureBox30
			//
			resources.ApplyResources(this.pictureBox30, "pictureBox30");
			this.pictureBox30.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox30.Name = "pictureBox30";
			this.pictureBox30.TabStop = false;
			//
			//label7
			//
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			//
			//panel8
			//
			resources.ApplyResources(this.panel8, "panel8");
			this.panel8.Controls.Add(this.pictureBox31);
			this.panel8.Controls.Add(this.label8);
			this.panel8.Name = "panel8";
			//
			//pictureBox31
			//
			resources.ApplyResources(this.pictureBox31, "pictureBox31");
			this.pictureBox31.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox31.Name = "pictureBox31";
			this.pictureBox31.TabStop = false;
			//
			//label8
			//
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			//
			//pictureBox32
			//
			resources.ApplyResources(this.pictureBox32, "pictureBox32");
			this.pictureBox32.Image = My.Resources.Resources.terminal_33_33;
			this.pictureBox32.Name = "pictureBox32";
			this.pictureBox32.TabStop = false;
			//
			//pictureBox35
			//
			resources.ApplyResources(this.pictureBox35, "pictureBox35");
			this.pictureBox35.Name = "pictureBox35";
			this.pictureBox35.TabStop = false;
			//
			//RelayOut2ComboBox
			//
			this.RelayOut2ComboBox.AllowReserved = false;
			resources.ApplyResources(this.RelayOut2ComboBox, "RelayOut2ComboBox");
			this.RelayOut2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.RelayOut2ComboBox.HideReserved = true;
			this.RelayOut2ComboBox.KeepFocusWhenInvalid = false;
			this.RelayOut2ComboBox.Name = "RelayOut2ComboBox";
			this.RelayOut2ComboBox.ParameterNumber = 629;
			this.RelayOut2ComboBox.PortNumber = 0;
			this.RelayOut2ComboBox.SelectedEnum = -1;
			//
			//RelayOut2Label
			//
			resources.ApplyResources(this.RelayOut2Label, "RelayOut2Label");
			this.RelayOut2Label.Name = "RelayOut2Label";
			//
			//PFDC_DigitalOut_Page
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.RelayOut2);
			this.Controls.Add(this.RelayOut1);
			this.Controls.Add(this.DigitalOut1_4);
			this.Controls.Add(this.Label1);
			this.Name = "PFDC_DigitalOut_Page";
			this.DigitalOut1_4.ResumeLayout(false);
			this.DigitalOut1_4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox12).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox7).EndInit();
			this.panel6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.lineB).EndInit();
			this.panel5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.line4).EndInit();
			this.panel4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.line3).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox9).EndInit();
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.line2).EndInit();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.line1).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.lineA).EndInit();
			((System.ComponentModel.ISupportInitialize)this.DigOut4Indicator).EndInit();
			((System.ComponentModel.ISupportInitialize)this.DigOut3Indicator).EndInit();
			((System.ComponentModel.ISupportInitialize)this.DigOut2Indicator).EndInit();
			((System.ComponentModel.ISupportInitialize)this.DigOut1Indicator).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox2).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox3).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox4).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox5).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox6).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox8).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox10).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox11).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox13).EndInit();
			((System.ComponentModel.ISupportInitialize)this.full_connect1).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.DigitaOut5_8.ResumeLayout(false);
			this.DigitaOut5_8.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.full_connect2).EndInit();
			this.panel16.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.lineD).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox14).EndInit();
			this.panel17.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.line8).EndInit();
			this.panel18.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.line7).EndInit();
			this.panel19.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.line6).EndInit();
			this.panel20.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.line5).EndInit();
			this.panel21.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.lineC).EndInit();
			((System.ComponentModel.ISupportInitialize)this.DigOut8Indicator).EndInit();
			((System.ComponentModel.ISupportInitialize)this.DigOut7Indicator).EndInit();
			((System.ComponentModel.ISupportInitialize)this.DigOut6Indicator).EndInit();
			((System.ComponentModel.ISupportInitialize)this.DigOut5Indicator).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox15).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox16).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox17).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox18).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox19).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox20).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox21).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox22).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox23).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox24).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox25).EndInit();
			this.RelayOut1.ResumeLayout(false);
			this.RelayOut1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox27).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox47).EndInit();
			this.panel11.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.pictureBox33).EndInit();
			this.panel12.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.pictureBox34).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox39).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox44).EndInit();
			this.RelayOut2.ResumeLayout(false);
			this.RelayOut2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox26).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox28).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox29).EndInit();
			this.panel7.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.pictureBox30).EndInit();
			this.panel8.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.pictureBox31).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox32).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox35).EndInit();
			this.ResumeLayout(false);

		}
		internal System.Windows.Forms.Label Label1;
		private System.Windows.Forms.TableLayoutPanel DigitalOut1_4;
		private System.Windows.Forms.Panel panel6;
		protected System.Windows.Forms.PictureBox lineB;
		protected System.Windows.Forms.Label label6;
		protected ParameterComboBox digout4ComboBox;
		private System.Windows.Forms.Panel panel5;
		protected System.Windows.Forms.PictureBox line4;
		protected System.Windows.Forms.Label label5;
		protected System.Windows.Forms.Label digout1Label;
		private System.Windows.Forms.Panel panel4;
		protected System.Windows.Forms.PictureBox line3;
		protected System.Windows.Forms.Label label4;
		protected ParameterComboBox digout3ComboBox;
		private System.Windows.Forms.Panel panel3;
		protected System.Windows.Forms.PictureBox line2;
		protected System.Windows.Forms.Label label3;
		protected System.Windows.Forms.Label digout4Label;
		private System.Windows.Forms.Panel panel2;
		protected System.Windows.Forms.PictureBox line1;
		protected System.Windows.Forms.Label label2;
		protected ParameterComboBox digout2ComboBox;
		private System.Windows.Forms.Panel panel1;
		protected System.Windows.Forms.PictureBox lineA;
		protected System.Windows.Forms.Label diginnum1;
		internal System.Windows.Forms.PictureBox DigOut4Indicator;
		protected ParameterComboBox digout1ComboBox;
		protected System.Windows.Forms.Label digout3Label;
		internal System.Windows.Forms.PictureBox DigOut3Indicator;
		protected System.Windows.Forms.Label digout2Label;
		internal System.Windows.Forms.PictureBox DigOut2Indicator;
		internal System.Windows.Forms.PictureBox DigOut1Indicator;
		protected System.Windows.Forms.Label Label12;
		protected System.Windows.Forms.Label Label11;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TableLayoutPanel DigitaOut5_8;
		private System.Windows.Forms.Panel panel16;
		protected System.Windows.Forms.PictureBox lineD;
		protected System.Windows.Forms.Label label16;
		private System.Windows.Forms.Panel panel17;
		protected System.Windows.Forms.PictureBox line8;
		protected System.Windows.Forms.Label label19;
		private System.Windows.Forms.Panel panel18;
		protected System.Windows.Forms.PictureBox line7;
		protected System.Windows.Forms.Label label22;
		private System.Windows.Forms.Panel panel19;
		protected System.Windows.Forms.PictureBox line6;
		protected System.Windows.Forms.Label label23;
		private System.Windows.Forms.Panel panel20;
		protected System.Windows.Forms.PictureBox line5;
		protected System.Windows.Forms.Label label25;
		private System.Windows.Forms.Panel panel21;
		protected System.Windows.Forms.PictureBox lineC;
		protected System.Windows.Forms.Label label26;
		protected System.Windows.Forms.Label label32;
		internal System.Windows.Forms.PictureBox DigOut8Indicator;
		internal System.Windows.Forms.PictureBox DigOut7Indicator;
		internal System.Windows.Forms.PictureBox DigOut6Indicator;
		internal System.Windows.Forms.PictureBox DigOut5Indicator;
		protected System.Windows.Forms.Label digout8Label;
		protected System.Windows.Forms.Label digout7Label;
		protected System.Windows.Forms.Label digout6Label;
		protected System.Windows.Forms.Label digout5Label;
		protected ParameterComboBox digout8ComboBox;
		protected ParameterComboBox digout7ComboBox;
		protected ParameterComboBox digout6ComboBox;
		protected ParameterComboBox digout5ComboBox;
		protected System.Windows.Forms.Label label29;
		protected System.Windows.Forms.PictureBox full_connect1;
		protected System.Windows.Forms.PictureBox pictureBox7;
		protected System.Windows.Forms.PictureBox pictureBox2;
		protected System.Windows.Forms.PictureBox pictureBox3;
		protected System.Windows.Forms.PictureBox pictureBox4;
		protected System.Windows.Forms.PictureBox pictureBox5;
		protected System.Windows.Forms.PictureBox pictureBox6;
		protected System.Windows.Forms.PictureBox pictureBox8;
		protected System.Windows.Forms.PictureBox pictureBox9;
		protected System.Windows.Forms.PictureBox pictureBox10;
		protected System.Windows.Forms.PictureBox pictureBox11;
		protected System.Windows.Forms.PictureBox pictureBox12;
		protected System.Windows.Forms.PictureBox pictureBox13;
		protected System.Windows.Forms.PictureBox full_connect2;
		protected System.Windows.Forms.PictureBox pictureBox14;
		protected System.Windows.Forms.PictureBox pictureBox15;
		protected System.Windows.Forms.PictureBox pictureBox16;
		protected System.Windows.Forms.PictureBox pictureBox17;
		protected System.Windows.Forms.PictureBox pictureBox18;
		protected System.Windows.Forms.PictureBox pictureBox19;
		protected System.Windows.Forms.PictureBox pictureBox20;
		protected System.Windows.Forms.PictureBox pictureBox21;
		protected System.Windows.Forms.PictureBox pictureBox22;
		protected System.Windows.Forms.PictureBox pictureBox23;
		protected System.Windows.Forms.PictureBox pictureBox24;
		protected System.Windows.Forms.PictureBox pictureBox25;
		private System.Windows.Forms.TableLayoutPanel RelayOut1;
		protected System.Windows.Forms.PictureBox pictureBox1;
		protected System.Windows.Forms.PictureBox pictureBox27;
		private System.Windows.Forms.Panel panel11;
		protected System.Windows.Forms.PictureBox pictureBox33;
		protected System.Windows.Forms.Label label13;
		private System.Windows.Forms.Panel panel12;
		protected System.Windows.Forms.PictureBox pictureBox34;
		protected System.Windows.Forms.Label label14;
		protected System.Windows.Forms.Label RelayOut1Label;
		protected System.Windows.Forms.PictureBox pictureBox39;
		protected System.Windows.Forms.PictureBox pictureBox44;
		protected System.Windows.Forms.PictureBox pictureBox47;
		private System.Windows.Forms.TableLayoutPanel RelayOut2;
		protected System.Windows.Forms.PictureBox pictureBox26;
		protected System.Windows.Forms.PictureBox pictureBox28;
		protected System.Windows.Forms.PictureBox pictureBox29;
		private System.Windows.Forms.Panel panel7;
		protected System.Windows.Forms.PictureBox pictureBox30;
		protected System.Windows.Forms.Label label7;
		private System.Windows.Forms.Panel panel8;
		protected System.Windows.Forms.PictureBox pictureBox31;
		protected System.Windows.Forms.Label label8;
		protected System.Windows.Forms.PictureBox pictureBox32;
		protected System.Windows.Forms.PictureBox pictureBox35;
		protected System.Windows.Forms.Label RelayOut2Label;
		public ParameterComboBox RelayOut1ComboBox;
		public ParameterComboBox RelayOut2ComboBox;
	}
}
