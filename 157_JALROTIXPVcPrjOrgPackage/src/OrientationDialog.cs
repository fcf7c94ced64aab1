/*
 * Shows a small modal form where the user picks landscape or portrait by clicking one of two
 * pictures, then confirms or cancels. The choice lives in the public Orientation field, which the
 * caller reads after the dialog closes. Each picture's click handler sets that field and calls
 * SelectOrientation, which swaps the image pair to match. The file also defines OrientationItem,
 * which pairs a description with an orientation value, and ValidateLabelEditEventArgs, a
 * cancelable argument type that carries a label string.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using SystemInfo = JALROTIX.CommonLibrary.Runtime.SystemInfo;

namespace JALROTIX.PVcPrjOrgPackage
{
    public class OrientationDialog : Form
    {
        #region Controls

        private IContainer components;
        private Button button1;
        private Button button2;
        private Panel panel1;
        private Label label1;
        private Label label3;
        private PictureBox pictureBoxPortrait;
        private PictureBox pictureBoxLS;

        #endregion

        #region Constructors
        public OrientationDialog()
        {
            // Must run before SelectOrientation, because that method assigns images to picture
            // boxes that are only created here.
            InitializeComponent();
            ShowIcon = false;
            // The images reflect the field's initial Landscape value at this point; assigning
            // Orientation directly later does not redraw them, since only the click handlers call
            // SelectOrientation again.
            SelectOrientation();
        }
        #endregion

        #region public properties  

        /// <summary>
        /// Defaults to Landscape and is read by the caller once the dialog returns.
        /// </summary>
        public SystemInfo.PlatformOrientation Orientation = SystemInfo.PlatformOrientation.Landscape;
        #endregion

        #region private methods

        /// <summary>
        /// Landscape shows C1000_LS with C1000_P, and any other value shows C1000_L with C1000_PS.
        /// </summary>
        private void SelectOrientation()
        {
            if (Orientation == SystemInfo.PlatformOrientation.Landscape)
            {
                pictureBoxLS.Image = PVcPrjOrgResources.C1000_LS;
                pictureBoxPortrait.Image = PVcPrjOrgResources.C1000_P;
            }
            else
            {
                pictureBoxLS.Image = PVcPrjOrgResources.C1000_L;
                pictureBoxPortrait.Image = PVcPrjOrgResources.C1000_PS;
            }
        }

        private void pictureBoxLS_Click(object sender, EventArgs e)
        {
            Orientation = SystemInfo.PlatformOrientation.Landscape;
            SelectOrientation();
        }

        private void pictureBoxPortrait_Click(object sender, EventArgs e)
        {
            Orientation = SystemInfo.PlatformOrientation.Portrait;
            SelectOrientation();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modally shown form closes it with that result.
            DialogResult = DialogResult.OK;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // The designer also gives button2 DialogResult.Cancel and makes it the form's
            // CancelButton, so pressing Escape cancels the same way.
            DialogResult = DialogResult.Cancel;
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(OrientationDialog));
            button1 = new Button();
            button2 = new Button();
            panel1 = new Panel();
            label1 = new Label();
            label3 = new Label();
            pictureBoxPortrait = new PictureBox();
            pictureBoxLS = new PictureBox();
            panel1.SuspendLayout();
            ((ISupportInitialize)pictureBoxPortrait).BeginInit();
            ((ISupportInitialize)pictureBoxLS).BeginInit();
            SuspendLayout();
            // 
            // button1
            // 
            resources.ApplyResources(button1, "button1");
            button1.FlatStyle = FlatStyle.Flat;
            button1.Location = new Point(133, 195);
            button1.Margin = new Padding(1);
            button1.Name = "button1";
            button1.Size = new Size(75, 30);
            button1.TabIndex = 1;
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;
            // 
            // button2
            // 
            resources.ApplyResources(button2, "button2");
            button2.DialogResult = DialogResult.Cancel;
            button2.FlatStyle = FlatStyle.Flat;
            button2.Location = new Point(213, 195);
            button2.Margin = new Padding(1);
            button2.Name = "button2";
            button2.Size = new Size(75, 30);
            button2.TabIndex = 2;
            button2.UseVisualStyleBackColor = true;
            button2.Click += button2_Click;
            // 
            // panel1
            // 
            resources.ApplyResources(panel1, "panel1");
            panel1.BackColor = SystemColors.ControlLightLight;
            panel1.Controls.Add(label1);
            panel1.Controls.Add(label3);
            panel1.Location = new Point(16, 17);
            panel1.Name = "panel1";
            panel1.Size = new Size(272, 167);
            panel1.TabIndex = 3;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.AutoSize = true;
            label1.Location = new Point(186, 13);
            label1.Name = "label1";
            label1.Size = new Size(40, 13);
            label1.TabIndex = 0;
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.AutoSize = true;
            label3.Location = new Point(47, 13);
            label3.Name = "label3";
            label3.Size = new Size(60, 13);
            label3.TabIndex = 0;
            // 
            // pictureBoxPortrait
            // 
            resources.ApplyResources(pictureBoxPortrait, "pictureBoxPortrait");
            pictureBoxPortrait.Name = "pictureBoxPortrait";
            pictureBoxPortrait.Location = new Point(181, 53);
            pictureBoxPortrait.Size = new Size(85, 116);
            pictureBoxPortrait.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBoxPortrait.TabIndex = 0;
            pictureBoxPortrait.TabStop = false;
            pictureBoxPortrait.Click += pictureBoxPortrait_Click;
            // 
            // pictureBoxLS
            // 
            resources.ApplyResources(pictureBoxLS, "pictureBoxLS");
            pictureBoxLS.Location = new Point(36, 54);
            pictureBoxLS.Name = "pictureBoxLS";
            pictureBoxLS.Size = new Size(116, 85);
            pictureBoxLS.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBoxLS.TabIndex = 0;
            pictureBoxLS.TabStop = false;
            pictureBoxLS.Click += pictureBoxLS_Click;
            // 
            // OrientationDialog
            // 
            AcceptButton = button1;
            resources.ApplyResources(this, "$this");
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = button2;
            ClientSize = new Size(304, 227);
            Controls.Add(pictureBoxLS);
            Controls.Add(button2);
            Controls.Add(button1);
            Controls.Add(pictureBoxPortrait);
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "OrientationDialog";
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)pictureBoxPortrait).EndInit();
            ((ISupportInitialize)pictureBoxLS).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }

    /// <summary>
    /// Holds a display string together with an orientation value; both can be changed after
    /// construction.
    /// </summary>
    public class OrientationItem
    {
        public OrientationItem(string description, SystemInfo.PlatformOrientation value)
        {
            Description = description;
            Value = value;
        }

        #region Properties

        public string Description { get; set; }

        public SystemInfo.PlatformOrientation Value { get; set; }

        #endregion
    }

    #region Event Arguments

    public class ValidateLabelEditEventArgs : CancelEventArgs
    {

        #region Constructors

        public ValidateLabelEditEventArgs(string label)
        {
            this.label = label;
            // Starts uncancelled, so a handler must set Cancel to true to reject the edited label.
            Cancel = false;
        }

        #endregion

        #region Properties

        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        #endregion

        #region Class Data

        private string label;
        #endregion
    }

    #endregion
}
