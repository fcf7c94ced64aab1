/*
 * Shows a verification log in a resizable grid window, with error and warning totals on a status
 * strip. VerificationLog collects VerificationRecord entries and keeps per-severity counts that
 * are only current after UpdateStats. The form calls UpdateStats on each refresh, then rebuilds
 * one grid row per record with an icon looked up by severity name. The form refreshes when loaded
 * and whenever its visibility changes, and resizes the grid with the window.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ixmeRex.IXMS;


namespace ixmeRex.Common
{
    public class VerificationForm : Form
    {
        private VerificationLog log;
        private IXMSDevice device;

        private System.Windows.Forms.DataGridView gridLog;
        private System.Windows.Forms.ImageList imageListIcon;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel statusErrors;
        private System.Windows.Forms.ToolStripStatusLabel statusWarnings;
        private System.Windows.Forms.DataGridViewImageColumn colSeverityIcon;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSeverity;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSection;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMessage;
        private System.ComponentModel.IContainer components = null;

        public VerificationForm(VerificationLog verificationLog, IXMSDevice genericDevice)
        {
            InitializeComponent();

            log= verificationLog;
            device=genericDevice;
        }

        public void RefreshForm()
        {
            // Rows are cleared first, so a null log leaves an empty grid rather than stale rows.
            gridLog.Rows.Clear();

            if (log==null)  return;

             // Counts are recomputed here because AddRecord and ClearLog do not update them.
             log.UpdateStats();

            //*------------------------------------
            if (log.ErrorCount==1)
            {
                statusErrors.Text= log.ErrorCount.ToString()+" Error";
            }
            else
            {
                statusErrors.Text= log.ErrorCount.ToString() +" Errors";
            }

            if (log.WarningCount==1)
            {
                statusWarnings.Text= log.WarningCount.ToString()+" Warning";
            }
            else
            {
                statusWarnings.Text= log.WarningCount.ToString() +" Warnings";
            }

            //*--------------------------------
            Image im;

            foreach (VerificationRecord rec in log.Log)
            {
                // The image key is the enum name, which must match the keys Error, Warning and
                // Info set on imageListIcon.
                im=imageListIcon.Images[rec.Severity.ToString()];
                // The argument order follows the column order: icon, severity, section, message.
                gridLog.Rows.Add(im,rec.Severity,rec.Section,rec.Message);
            }
        }

        private void ResizeGrid()
        {
            // Leaves a margin for borders and the status strip, with a minimum size. Example:
            // Width 500 and Height 400 give a 468 by 320 grid, and Width 50 gives a width of 30.
            gridLog.Width = Math.Max(Width - 32, 30);
            gridLog.Height = Math.Max(Height - 80, 60);
        }

        //* Events

        //*-----------------------------
       #region toolStrip events
        private void toolVerify_Click(object sender, EventArgs e)
        {
            // Does nothing without a device; otherwise it only reloads from the existing log.
            if (device==null) return;

            RefreshForm();
        }
       #endregion

        private void VerificationForm_Load(object sender, EventArgs e)
        {
            ResizeGrid();
            RefreshForm();
        }

        private void VerificationForm_SizeChanged(object sender, EventArgs e)
        {
            ResizeGrid();
        }

        private void VerificationForm_VisibleChanged(object sender, EventArgs e)
        {
            System.Console.WriteLine("VerificationForm_VisibleChanged");

            // This also runs when the form is hidden, not only when it is shown.
            RefreshForm();
            ResizeGrid();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The column order and image-list key names set here are what RefreshForm relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerificationForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gridLog = new System.Windows.Forms.DataGridView();
            this.colSeverityIcon = new System.Windows.Forms.DataGridViewImageColumn();
            this.colSeverity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSection = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMessage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.imageListIcon = new System.Windows.Forms.ImageList(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusErrors = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusWarnings = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.gridLog)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridLog
            // 
            this.gridLog.AllowUserToAddRows = false;
            this.gridLog.AllowUserToDeleteRows = false;
            this.gridLog.AllowUserToResizeColumns = false;
            this.gridLog.AllowUserToResizeRows = false;
            this.gridLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridLog.BackgroundColor = System.Drawing.SystemColors.Control;
            this.gridLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridLog.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridLog.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSeverityIcon,
            this.colSeverity,
            this.colSection,
            this.colMessage});
            this.gridLog.Location = new System.Drawing.Point(12, 11);
            this.gridLog.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gridLog.Name = "gridLog";
            this.gridLog.RowHeadersWidth = 20;
            this.gridLog.RowTemplate.Height = 24;
            this.gridLog.Size = new System.Drawing.Size(881, 422);
            this.gridLog.TabIndex = 16;
            // 
            // colSeverityIcon
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.NullValue = ((object)(resources.GetObject("dataGridViewCellStyle2.NullValue")));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.White;
            this.colSeverityIcon.DefaultCellStyle = dataGridViewCellStyle2;
            this.colSeverityIcon.HeaderText = "";
            this.colSeverityIcon.Name = "colSeverityIcon";
            this.colSeverityIcon.Width = 26;
            // 
            // colSeverity
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colSeverity.DefaultCellStyle = dataGridViewCellStyle3;
            this.colSeverity.HeaderText = "Severity";
            this.colSeverity.Name = "colSeverity";
            this.colSeverity.Width = 90;
            // 
            // colSection
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colSection.DefaultCellStyle = dataGridViewCellStyle4;
            this.colSection.HeaderText = "Section";
            this.colSection.Name = "colSection";
            this.colSection.Width = 120;
            // 
            // colMessage
            // 
            this.colMessage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle5.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.colMessage.DefaultCellStyle = dataGridViewCellStyle5;
            this.colMessage.HeaderText = "Message";
            this.colMessage.Name = "colMessage";
            // 
            // imageListIcon
            // 
            this.imageListIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListIcon.ImageStream")));
            this.imageListIcon.TransparentColor = System.Drawing.Color.Yellow;
            this.imageListIcon.Images.SetKeyName(0, "Error");
            this.imageListIcon.Images.SetKeyName(1, "Warning");
            this.imageListIcon.Images.SetKeyName(2, "Info");
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusErrors,
            this.statusWarnings});
            this.statusStrip1.Location = new System.Drawing.Point(0, 448);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 13, 0);
            this.statusStrip1.Size = new System.Drawing.Size(903, 27);
            this.statusStrip1.TabIndex = 19;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statusErrors
            // 
            this.statusErrors.AutoSize = false;
            this.statusErrors.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom;
            this.statusErrors.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.statusErrors.Name = "statusErrors";
            this.statusErrors.Size = new System.Drawing.Size(160, 22);
            this.statusErrors.Text = "Errors";
            // 
            // statusWarnings
            // 
            this.statusWarnings.AutoSize = false;
            this.statusWarnings.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom;
            this.statusWarnings.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.statusWarnings.Name = "statusWarnings";
            this.statusWarnings.Size = new System.Drawing.Size(160, 22);
            this.statusWarnings.Text = "Warnings";
            // 
            // VerificationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(903, 475);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.gridLog);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "VerificationForm";
            this.Text = "Verification ";
            this.Load += new System.EventHandler(this.VerificationForm_Load);
            this.SizeChanged += new System.EventHandler(this.VerificationForm_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.VerificationForm_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.gridLog)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

    //sub-classes...............
    public class VerificationLog
    {
        /// <summary>
        /// Log's setter can replace this list, and ClearLog swaps in a new empty list rather than
        /// clearing in place, so references held elsewhere keep the old records.
        /// </summary>
        private List<VerificationRecord> log;
        private int errorCount;     // updated by UpdateStats
        private int warningCount;
        private int infoCount;

        private string deviceInstanceName;
        private string deviceType;

       #region  Getter and setter

        public string DeviceInstanceName
        {
            set{deviceInstanceName = value;}
            get { return deviceInstanceName; ; }
        }

        public string DeviceType
        {
            set { deviceType = value; }
            get { return deviceType; }
        }

        public List<VerificationRecord> Log
        {
            get { return log; }
            set { log = value; }
        }

        public int ErrorCount
        {
            get{ return errorCount;}
        }
        public int WarningCount
        {
            get{ return warningCount;}
        }
        public int InfoCount
        {
            get{ return infoCount;}
        }
        #endregion

        public VerificationLog()
        {
            log = new List<VerificationRecord>();
        }

        //* some methods
        public void ClearLog()
        {
            // Counts stay as they were until the next UpdateStats.
            log = new List<VerificationRecord>();
        }

        public void AddRecord(string section, string message, VerificationSeverity severity)
        {
            VerificationRecord rec= new VerificationRecord();
            rec.Message=message;
            rec.Section=section;
            rec.Severity=severity;
            log.Add(rec);
        }

        public void UpdateStats()
        {
            errorCount = 0;
            infoCount = 0;
            warningCount = 0;

            // Counts are zeroed before the null check, so a null list reports zero of each.
            if (log == null) return;

            foreach (VerificationRecord rec in log)
            {
                // Severities other than Error, Warning and Info are not counted.
                switch (rec.Severity)
                {
                    case VerificationSeverity.Error:
                        errorCount++;
                        break;

                    case VerificationSeverity.Warning:
                        warningCount++;
                        break;

                    case VerificationSeverity.Info:
                        infoCount++;
                        break;
                }
            }
        }   // update stats
    }

    public  class VerificationRecord
    {
        private string section;
        private string message;
        private VerificationSeverity severity;

       #region  Getter and setter
        public string Section
        {
            get{ return section;}
            set{ section=value; }
        }

        public string Message
        {
            get{ return message;}
            set{ message=value; }
        }

        public VerificationSeverity Severity
        {
            get{return severity;}
            set{ severity=value;}
        }
        #endregion

        /// <summary>
        /// These defaults keep Section and Message non-null for grid display, and a new record
        /// counts as Info in UpdateStats.
        /// </summary>
        public VerificationRecord()
        {
            section = "";
            message = "";
            severity = VerificationSeverity.Info;
        }
   }

}   // namespace ixmeRex.Common
