using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;

namespace PF755ProfileWizard
{
    public partial class PF755_TuneSummary_Page : WizardPage
    {
        // The parent control
        private PF755_ProfileWizard m_ProfileWizard;

        // Member variable for storing column widths
        private List<int> m_ColumnWidths = new List<int>();
        private Dictionary<int, int> m_IndexLookup = new Dictionary<int, int>();
        /// <summary>
        /// Constructs a PF755_TuneSummary_Page object
        /// </summary>
        public PF755_TuneSummary_Page()
            : base()
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        protected override void OnLoad(System.EventArgs e)
        {
            // Get a reference to the wizard's control
            if (this.DesignMode)
            {
                base.OnLoad(e);
                return;
            }

            m_ProfileWizard = Wizard as PF755_ProfileWizard;
            dataGridView1.DataSource = m_ProfileWizard.StepsInformation.Steps;
            // Mono names the generated columns by their display names; the lookup below goes by
            // property names.
            foreach (DataGridViewColumn column in dataGridView1.Columns)
                if (!string.IsNullOrEmpty(column.DataPropertyName)) { string header = column.HeaderText; column.Name = column.DataPropertyName; column.HeaderText = header; }
            //read index attribute from the steps and create a mapping for each column spec
            System.Reflection.PropertyInfo[] props = m_ProfileWizard.StepsInformation.Steps[0].GetType().GetProperties();
            foreach (System.Reflection.PropertyInfo p in props)
            {
                DisplayIndexAttribute attr = System.Attribute.GetCustomAttribute(p, typeof(DisplayIndexAttribute)) as DisplayIndexAttribute;
                if (attr != null)
                {
                    if (dataGridView1.Columns.Contains(p.Name))
                    {
                        m_IndexLookup.Add(attr.Index, dataGridView1.Columns[p.Name].Index);
                    }
                }
            }


            base.OnLoad(e);
        }

        public void SetColWidths(List<int> newWidths)
        {
            m_ColumnWidths = newWidths;
        }

        public List<int> GetColWidths()
        {
            return m_ColumnWidths;
        }

        /// <summary>
        /// Overrides the OnPageShow method from the WizardPage class
        /// </summary>
        public override void OnPageShow()
        {
            base.OnPageShow();
            if (m_ProfileWizard.StepsInformation.Steps == null || m_ProfileWizard.StepsInformation.Steps.Count <16)
            {
                return;
            }

            for (int j = 0; j <= 9; j++)
            {
                if (m_IndexLookup.ContainsKey(j))
                {
                    dataGridView1.Columns[m_IndexLookup[j]].DisplayIndex = j;
                }
            }
            int i;
            bool bIsUsed = true;
            StepInfo _step;
            DataGridViewCellStyle useableStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle notUseableStyle = new DataGridViewCellStyle();
            notUseableStyle.BackColor = System.Drawing.SystemColors.Control;
            for (int j = 0; j < 16; j++)
            {
                _step = m_ProfileWizard.StepsInformation.Steps[j];
                bIsUsed = _step.IsStepUsed;
                for (i = 3; i <= 9; i++)
                {
                    if (_step.IsStepParamUsed (i))
                    {
                        dataGridView1[m_IndexLookup[i], j].Style = useableStyle;
                    }
                    else
                    {
                        dataGridView1[m_IndexLookup[i], j].Style = notUseableStyle;
                    }
                }

                if (bIsUsed)
                {
                    dataGridView1[m_IndexLookup[0],j].Style = useableStyle;
                    dataGridView1[m_IndexLookup[1],j].Style = useableStyle;
                    dataGridView1[m_IndexLookup[2],j].Style = useableStyle;
                    dataGridView1[m_IndexLookup[0],j].ToolTipText = "";
                    dataGridView1[m_IndexLookup[1],j].ToolTipText = "";
                    dataGridView1[m_IndexLookup[2],j].ToolTipText = "";
                    
                }
                else
                {
                    dataGridView1[m_IndexLookup[0],j].Style = notUseableStyle;
                    dataGridView1[m_IndexLookup[1],j].Style = notUseableStyle;
                    dataGridView1[m_IndexLookup[2],j].Style = notUseableStyle;
                    dataGridView1[m_IndexLookup[0],j].ToolTipText =My.Resources.PF755_TuneSummary_Page2.StepNotUsed;
                    dataGridView1[m_IndexLookup[1], j].ToolTipText = My.Resources.PF755_TuneSummary_Page2.StepNotUsed;
                    dataGridView1[m_IndexLookup[2], j].ToolTipText = My.Resources.PF755_TuneSummary_Page2.StepNotUsed;
                }
            }

            for (i = 0; i < m_ColumnWidths.Count && i <= 9; i++)
            {
                if (m_ColumnWidths[i] >= 0)
                {
                    dataGridView1.Columns[i].Width = m_ColumnWidths[i];
                }
            }

            UpdateKp_KiControls();
        }

        /// <summary>
        /// based on the motor control type, change the ParameterID of Kp/Ki Speed loop text boxes
        /// </summary>
        void UpdateKp_KiControls()
        {
            MotorControlTypes motorControlType = m_ProfileWizard.StepsInformation.MotorControl;
            if ((motorControlType == MotorControlTypes.Induction_FV) || (motorControlType == MotorControlTypes.PM_FV))
            {
                this.KiSpeedLoopTextBox.ParameterID = new ParameterID(0, 647, ParameterType.RealParameter);
                this.KpSpeedLoopTextBox.ParameterID = new ParameterID(0, 645, ParameterType.RealParameter);
            }
            else
            {
                this.KiSpeedLoopTextBox.ParameterID = new ParameterID(0, 664, ParameterType.RealParameter);
                this.KpSpeedLoopTextBox.ParameterID = new ParameterID(0, 663, ParameterType.RealParameter);
            }

            //Enumeration ParameterDescUnits is dependant on ParameterID
            this.KiSpeedLoopDescUnits.ParameterID = this.KiSpeedLoopTextBox.ParameterID;
            this.KpSpeedLoopDescUnits.ParameterID = this.KpSpeedLoopTextBox.ParameterID;
        }

        /// <summary>
        /// Overrides the OnPageUnshow method from the WizardPage class
        /// </summary>
        public override void OnPageUnshow()
        {
            base.OnPageUnshow();

            for (int i = 0; i <= 9; i++)
            {
                if (m_ColumnWidths.Count <= i)
                {
                    m_ColumnWidths.Add(dataGridView1.Columns[i].Width);
                }
                else
                {
                    m_ColumnWidths[i] = dataGridView1.Columns[i].Width;
                }
            }
        }

        private void SaveSummaryButton_Click(object sender, System.EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                System.IO.StreamWriter sw = new System.IO.StreamWriter(saveFileDialog1.FileName);
                try
                {
                    for (int j = 0; j < dataGridView1.Columns.Count; j++)
                    {
                        sw.Write("\"" + dataGridView1.Columns[m_IndexLookup[j]].HeaderText + "\",");
                    }
                    sw.Write("\r\n");
                    for (int i = 0; i < dataGridView1.Rows.Count; ++i)
                    {
                        for (int j = 0; j < dataGridView1.Columns.Count; j++)
                        {
                            sw.Write("\"" + dataGridView1[m_IndexLookup[j],i].Value.ToString() + "\",");
                        }
                        sw.Write("\r\n");
                    }
                }
                finally
                {
                    sw.Close();
                    sw.Dispose();
                }
            }
        }
        #region Disposal Methods
        /// <summary>
        /// Dispose pattern. Dispose is idempotent
        /// </summary>
        /// <param name="disposing">Need to dispose of all managed resources</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_TuneSummary_Page));
            this.TitleLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SpeedDesiredBWTextBox = new RADrvWizardControls.ParameterTextBox();
            this.KpSpeedLoopTextBox = new RADrvWizardControls.ParameterTextBox();
            this.KiSpeedLoopTextBox = new RADrvWizardControls.ParameterTextBox();
            this.PosRegGainTextBox = new RADrvWizardControls.ParameterTextBox();
            this.EncPosTolTextBox = new RADrvWizardControls.ParameterTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.SaveSummaryButton = new System.Windows.Forms.ToolStripButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.parameterDescUnits1 = new RADrvWizardControls.ParameterDescUnits();
            this.KiSpeedLoopDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.KpSpeedLoopDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.parameterDescUnits4 = new RADrvWizardControls.ParameterDescUnits();
            this.parameterDescUnits5 = new RADrvWizardControls.ParameterDescUnits();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.parameterDescUnits1.SuspendLayout();
            this.KiSpeedLoopDescUnits.SuspendLayout();
            this.KpSpeedLoopDescUnits.SuspendLayout();
            this.parameterDescUnits4.SuspendLayout();
            this.parameterDescUnits5.SuspendLayout();
            this.SuspendLayout();
            // 
            // TitleLabel
            // 
            resources.ApplyResources(this.TitleLabel, "TitleLabel");
            this.TitleLabel.Name = "TitleLabel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // SpeedDesiredBWTextBox
            // 
            this.SpeedDesiredBWTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.SpeedDesiredBWTextBox, "SpeedDesiredBWTextBox");
            this.SpeedDesiredBWTextBox.Name = "SpeedDesiredBWTextBox";
            this.SpeedDesiredBWTextBox.OverrideParameterBounds = false;
            this.SpeedDesiredBWTextBox.ParameterID = new ZenmeTro.ParameterID(0, 95, ZenmeTro.ParameterType.RealParameter);
            this.SpeedDesiredBWTextBox.ParameterNumber = 95;
            this.SpeedDesiredBWTextBox.PortNumber = ((byte)(0));
            this.SpeedDesiredBWTextBox.ReadOnly = true;
            this.SpeedDesiredBWTextBox.UserEngMaxValue = "0";
            this.SpeedDesiredBWTextBox.UserEngMinValue = "0";
            this.SpeedDesiredBWTextBox.UserInternalMaxValue = 0;
            this.SpeedDesiredBWTextBox.UserInternalMinValue = 0;
            // 
            // KpSpeedLoopTextBox
            // 
            this.KpSpeedLoopTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.KpSpeedLoopTextBox, "KpSpeedLoopTextBox");
            this.KpSpeedLoopTextBox.Name = "KpSpeedLoopTextBox";
            this.KpSpeedLoopTextBox.OverrideParameterBounds = false;
            this.KpSpeedLoopTextBox.ParameterID = new ZenmeTro.ParameterID(0, 645, ZenmeTro.ParameterType.RealParameter);
            this.KpSpeedLoopTextBox.ParameterNumber = 645;
            this.KpSpeedLoopTextBox.PortNumber = ((byte)(0));
            this.KpSpeedLoopTextBox.ReadOnly = true;
            this.KpSpeedLoopTextBox.UserEngMaxValue = "0";
            this.KpSpeedLoopTextBox.UserEngMinValue = "0";
            this.KpSpeedLoopTextBox.UserInternalMaxValue = 0;
            this.KpSpeedLoopTextBox.UserInternalMinValue = 0;
            // 
            // KiSpeedLoopTextBox
            // 
            this.KiSpeedLoopTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.KiSpeedLoopTextBox, "KiSpeedLoopTextBox");
            this.KiSpeedLoopTextBox.Name = "KiSpeedLoopTextBox";
            this.KiSpeedLoopTextBox.OverrideParameterBounds = false;
            this.KiSpeedLoopTextBox.ParameterID = new ZenmeTro.ParameterID(0, 647, ZenmeTro.ParameterType.RealParameter);
            this.KiSpeedLoopTextBox.ParameterNumber = 647;
            this.KiSpeedLoopTextBox.PortNumber = ((byte)(0));
            this.KiSpeedLoopTextBox.ReadOnly = true;
            this.KiSpeedLoopTextBox.UserEngMaxValue = "0";
            this.KiSpeedLoopTextBox.UserEngMinValue = "0";
            this.KiSpeedLoopTextBox.UserInternalMaxValue = 0;
            this.KiSpeedLoopTextBox.UserInternalMinValue = 0;
            // 
            // PosRegGainTextBox
            // 
            this.PosRegGainTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.PosRegGainTextBox, "PosRegGainTextBox");
            this.PosRegGainTextBox.Name = "PosRegGainTextBox";
            this.PosRegGainTextBox.OverrideParameterBounds = false;
            this.PosRegGainTextBox.ParameterID = new ZenmeTro.ParameterID(0, 839, ZenmeTro.ParameterType.RealParameter);
            this.PosRegGainTextBox.ParameterNumber = 839;
            this.PosRegGainTextBox.PortNumber = ((byte)(0));
            this.PosRegGainTextBox.ReadOnly = true;
            this.PosRegGainTextBox.UserEngMaxValue = "0";
            this.PosRegGainTextBox.UserEngMinValue = "0";
            this.PosRegGainTextBox.UserInternalMaxValue = 0;
            this.PosRegGainTextBox.UserInternalMinValue = 0;
            // 
            // EncPosTolTextBox
            // 
            this.EncPosTolTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.EncPosTolTextBox, "EncPosTolTextBox");
            this.EncPosTolTextBox.Name = "EncPosTolTextBox";
            this.EncPosTolTextBox.OverrideParameterBounds = false;
            this.EncPosTolTextBox.ParameterID = new ZenmeTro.ParameterID(0, 726, ZenmeTro.ParameterType.RealParameter);
            this.EncPosTolTextBox.ParameterNumber = 726;
            this.EncPosTolTextBox.PortNumber = ((byte)(0));
            this.EncPosTolTextBox.ReadOnly = true;
            this.EncPosTolTextBox.UserEngMaxValue = "0";
            this.EncPosTolTextBox.UserEngMinValue = "0";
            this.EncPosTolTextBox.UserInternalMaxValue = 0;
            this.EncPosTolTextBox.UserInternalMinValue = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.toolStrip1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SaveSummaryButton});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // SaveSummaryButton
            // 
            this.SaveSummaryButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.SaveSummaryButton, "SaveSummaryButton");
            this.SaveSummaryButton.Name = "SaveSummaryButton";
            this.SaveSummaryButton.Click += new System.EventHandler(this.SaveSummaryButton_Click);
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            // 
            // parameterDescUnits1
            // 
            this.parameterDescUnits1.Controls.Add(this.SpeedDesiredBWTextBox);
            resources.ApplyResources(this.parameterDescUnits1, "parameterDescUnits1");
            this.parameterDescUnits1.Name = "parameterDescUnits1";
            // 
            // KiSpeedLoopDescUnits
            // 
            this.KiSpeedLoopDescUnits.Controls.Add(this.KiSpeedLoopTextBox);
            resources.ApplyResources(this.KiSpeedLoopDescUnits, "KiSpeedLoopDescUnits");
            this.KiSpeedLoopDescUnits.Name = "KiSpeedLoopDescUnits";
            // 
            // KpSpeedLoopDescUnits
            // 
            this.KpSpeedLoopDescUnits.Controls.Add(this.KpSpeedLoopTextBox);
            resources.ApplyResources(this.KpSpeedLoopDescUnits, "KpSpeedLoopDescUnits");
            this.KpSpeedLoopDescUnits.Name = "KpSpeedLoopDescUnits";
            // 
            // parameterDescUnits4
            // 
            this.parameterDescUnits4.Controls.Add(this.EncPosTolTextBox);
            resources.ApplyResources(this.parameterDescUnits4, "parameterDescUnits4");
            this.parameterDescUnits4.Name = "parameterDescUnits4";
            // 
            // parameterDescUnits5
            // 
            this.parameterDescUnits5.Controls.Add(this.PosRegGainTextBox);
            resources.ApplyResources(this.parameterDescUnits5, "parameterDescUnits5");
            this.parameterDescUnits5.Name = "parameterDescUnits5";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "csv";
            this.saveFileDialog1.FileName = "ProfileStepSummary.csv";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            this.saveFileDialog1.RestoreDirectory = true;
            this.saveFileDialog1.SupportMultiDottedExtensions = true;
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.parameterDescUnits5);
            this.Controls.Add(this.parameterDescUnits4);
            this.Controls.Add(this.KpSpeedLoopDescUnits);
            this.Controls.Add(this.KiSpeedLoopDescUnits);
            this.Controls.Add(this.parameterDescUnits1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TitleLabel);
            this.Name = "PF755_TuneSummary_Page";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.parameterDescUnits1.ResumeLayout(false);
            this.parameterDescUnits1.PerformLayout();
            this.KiSpeedLoopDescUnits.ResumeLayout(false);
            this.KiSpeedLoopDescUnits.PerformLayout();
            this.KpSpeedLoopDescUnits.ResumeLayout(false);
            this.KpSpeedLoopDescUnits.PerformLayout();
            this.parameterDescUnits4.ResumeLayout(false);
            this.parameterDescUnits4.PerformLayout();
            this.parameterDescUnits5.ResumeLayout(false);
            this.parameterDescUnits5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Component Designer instance variables
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        internal System.Windows.Forms.Label TitleLabel;
        private Label label1;
        private ParameterTextBox SpeedDesiredBWTextBox;
        private ParameterTextBox KpSpeedLoopTextBox;
        private ParameterTextBox KiSpeedLoopTextBox;
        private ParameterTextBox PosRegGainTextBox;
        private ParameterTextBox EncPosTolTextBox;
        private Panel panel1;
        private ToolStrip toolStrip1;
        private ToolStripButton SaveSummaryButton;
        private GroupBox groupBox4;
        private Label label2;
        private DataGridView dataGridView1;
        private SaveFileDialog saveFileDialog1;
        private ParameterDescUnits parameterDescUnits5;
        private ParameterDescUnits parameterDescUnits1;
        private ParameterDescUnits KiSpeedLoopDescUnits;
        private ParameterDescUnits KpSpeedLoopDescUnits;
        private ParameterDescUnits parameterDescUnits4;
        #endregion
    }
}
