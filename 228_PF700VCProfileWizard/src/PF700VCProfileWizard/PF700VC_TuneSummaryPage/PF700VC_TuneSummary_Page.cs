/*
 * Shows the wizard's profile steps in a read-only grid bound to the wizard's step list, orders the
 * grid columns by the DisplayIndexAttribute on the step properties, greys out unused steps and
 * step parameters, keeps column widths across page visits and exports the grid as CSV. OnLoad
 * fills m_ProfileWizard and m_IndexLookup, and both OnPageShow and SaveSummaryButton_Click depend
 * on them, so the page must load before it is shown. OnPageUnshow records column widths and
 * OnPageShow reapplies them. OnLoad also gives each parameter label a tooltip with that
 * parameter's number and name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using RADrvWizardControls;


namespace PF700VCProfileWizard.PF700VC_TuneSummaryPage
{
    public partial class PF700VC_TuneSummary_Page : RADrvWizardControls.WizardPage
    {
        /// <summary>
        /// Set only in OnLoad outside design mode; OnPageShow dereferences it without a null check.
        /// </summary>
        private PF700VC_ProfileWizard m_ProfileWizard = null;
        /// <summary>
        /// Widths for grid columns 0 to 8, by grid column index. Entries below zero are skipped
        /// when applied, and callers can replace the list through SetColWidths.
        /// </summary>
        private List<int> m_ColumnWidths = new List<int>();
        /// <summary>
        /// Maps a DisplayIndexAttribute index to the grid column index bound to that property. For
        /// example, a property marked with index 2 that generated grid column 5 gives the entry 2
        /// -&gt; 5.
        /// </summary>
        private Dictionary<int, int> m_IndexLookup = new Dictionary<int, int>();

        public PF700VC_TuneSummary_Page()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            if (DesignMode == false)
            {
                m_ProfileWizard = this.Wizard as PF700VC_ProfileWizard;
                this.dataGridView1.DataSource = m_ProfileWizard.StepsInformation.Steps;
                // Mono names the generated columns by their display names; the lookup below goes by
                // property names.
                foreach (DataGridViewColumn column in this.dataGridView1.Columns)
                    if (!string.IsNullOrEmpty(column.DataPropertyName)) { string header = column.HeaderText; column.Name = column.DataPropertyName; column.HeaderText = header; }

                DisplayIndexAttribute displayIndexAttr;
                // Reads the attributes from the first step's type, so Steps needs at least one
                // element here. Only properties that have the attribute and a matching column are
                // added, and two properties with the same index would make Add throw.
                foreach (PropertyInfo info in m_ProfileWizard.StepsInformation.Steps[0].GetType().GetProperties())
                {
                    displayIndexAttr = Attribute.GetCustomAttribute(info, typeof(DisplayIndexAttribute)) as DisplayIndexAttribute;
                    if (displayIndexAttr != null)
                    {
                        if (this.dataGridView1.Columns.Contains(info.Name))
                        {
                            m_IndexLookup.Add(displayIndexAttr.Index, this.dataGridView1.Columns[info.Name].Index);
                        }
                    }

                }
                
                ParameterTextBox[] paramTextBoxes = { this.SpeedDesiredBWTextBox, 
                                                      this.KiSpeedLoopTextBox, 
                                                      this.KpSpeedLoopTextBox,  
                                                      this.EncPosTolTextBox, 
                                                      this.PosRegGainTextBox, 
                                                      this.PosRegFilterTextBox};

                Label[] paramLabels = {this.SpeedDesiredBWLabel, 
                                       this.KiSpeedLoopLabel, 
                                       this.KpSpeedLoopLabel, 
                                       this.EncPosTolLabel, 
                                       this.PosRegGainLabel, 
                                       this.PosRegFilterLabel };


                int paramNumber;
                // The two arrays are paired by position. Label i gets "[P<number> - <name>]" for
                // text box i, with the name read from port 0. For example, KiSpeedLoopTextBox has
                // parameter 445, so its label shows "[P445 - " plus that parameter's name.
                for (int index = 0; index < paramTextBoxes.Length; index++)
                {
                    paramNumber = paramTextBoxes[index].ParameterNumber;
                    ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(paramLabels[index],
                                                    String.Format("[P{0} - {1}]",
                                                                   paramNumber,
                                                                    ((RADrvAPIForm)Wizard).GetCachedParameter(0, paramNumber).pi.strName));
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

        public override void OnPageShow()
        {
            base.OnPageShow();

            // Rows 0 to 15 are read below, so with fewer than 16 steps the grid keeps its previous
            // styling and widths.
            if ( m_ProfileWizard.StepsInformation.Steps == null ||
                 m_ProfileWizard.StepsInformation.Steps.Count < 16 )
                return;
            
            // Display indices are assigned in ascending order, so each mapped column ends at the
            // position its attribute names.
            for ( int index = 0; index <= 8; index++)
            {
                if (m_IndexLookup.ContainsKey(index))
                {
                    this.dataGridView1.Columns[m_IndexLookup[index]].DisplayIndex = index;
                }
            }

            int cellIndex;
            bool stepUsed = true;
            StepInfo stepInfo;
            // Used cells get an empty default style, and unused cells get the Control background
            // colour.
            DataGridViewCellStyle defaultTextBoxColStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCheckBoxColStyle = new DataGridViewCellStyle();
            defaultCheckBoxColStyle.BackColor = SystemColors.Control;

            for (int rowIndex = 0; rowIndex < 16; rowIndex++)
            {
                stepInfo = m_ProfileWizard.StepsInformation.Steps[rowIndex];

                stepUsed = stepInfo.IsStepUsed;

                // Display positions 2 to 8 are shaded per parameter, while positions 0 and 1
                // follow whether the whole step is used. Each of the positions 0 to 8 must be in
                // m_IndexLookup, or the lookup throws.
                for (cellIndex = 2; cellIndex <= 8; cellIndex++ )
                {
                    if (stepInfo.IsStepParamUsed(cellIndex))
                        this.dataGridView1[m_IndexLookup[cellIndex], rowIndex].Style = defaultTextBoxColStyle;
                    else
                        this.dataGridView1[m_IndexLookup[cellIndex], rowIndex].Style = defaultCheckBoxColStyle;
                }
                
                if (stepUsed == true)
                {
                    this.dataGridView1[m_IndexLookup[0], rowIndex].Style = defaultTextBoxColStyle;
                    this.dataGridView1[m_IndexLookup[1], rowIndex].Style = defaultTextBoxColStyle;
                    
                    this.dataGridView1[m_IndexLookup[0], rowIndex].ToolTipText = "";
                    this.dataGridView1[m_IndexLookup[1], rowIndex].ToolTipText = "";
                }
                else
                {
                    this.dataGridView1[m_IndexLookup[0], rowIndex].Style = defaultCheckBoxColStyle;
                    this.dataGridView1[m_IndexLookup[1], rowIndex].Style = defaultCheckBoxColStyle;

                    this.dataGridView1[m_IndexLookup[0], rowIndex].ToolTipText = My.Resources.PF700VC_TuneSummary_Page2.StepNotUsed;
                    this.dataGridView1[m_IndexLookup[1], rowIndex].ToolTipText = My.Resources.PF700VC_TuneSummary_Page2.StepNotUsed;
                }
                    
            }

            // Widths are applied by grid column index, not by display position, and only for the
            // first nine columns.
            for (int columnIndex = 0; (columnIndex < m_ColumnWidths.Count) && ( columnIndex <= 8); columnIndex++)
            {
                if (m_ColumnWidths[columnIndex] >= 0)
                {
                    this.dataGridView1.Columns[columnIndex].Width = m_ColumnWidths[columnIndex];
                }
            }
        }

        public override void OnPageUnshow()
        {
            base.OnPageUnshow();
            // The first call fills the list, and later calls overwrite it. The grid needs at least
            // nine columns.
            for (int columnIndex = 0;  columnIndex <= 8; columnIndex++)
            {
                if ( m_ColumnWidths.Count <= columnIndex )
                {
                    m_ColumnWidths.Add( this.dataGridView1.Columns[columnIndex].Width);
                }
                else
                {
                    m_ColumnWidths[columnIndex] = this.dataGridView1.Columns[columnIndex].Width;
                }
            }
        }

        private void SaveSummaryButton_Click(object sender, EventArgs e)
        {
            // Writes the columns in display order through m_IndexLookup, so the lookup needs a key
            // for every index below Columns.Count. Every field is quoted and followed by a comma,
            // including the last field in a line, and each line ends with CRLF.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                StreamWriter fs = new StreamWriter(saveFileDialog1.FileName);
                
                try
                {
                    int index;
                    // Print Header...
                    for (index = 0; index < this.dataGridView1.Columns.Count; index++)
                    {
                        fs.Write("\"" + this.dataGridView1.Columns[m_IndexLookup[index]].HeaderText + "\",");
                    }
                    fs.Write("\r\n");

                    for (int rowIndex = 0; rowIndex < this.dataGridView1.Rows.Count; rowIndex++)
                    {
                        for (index = 0; index < this.dataGridView1.Columns.Count; index++)
                        {
                            fs.Write("\"" + this.dataGridView1[m_IndexLookup[index], rowIndex].Value.ToString() + "\",");
                        }
                        fs.Write("\r\n");
                    }
                }
                finally
                {
                    // Runs even when writing throws, so the file handle is released.
                    fs.Close();
                    fs.Dispose();
                }
            }
        }

    }
}
