/*
 * Shows a modal-style message box with a title, a message, an optional icon and one to three
 * buttons, and records which button closed it. The constructor runs the layout steps in a fixed
 * order. The auto-sized message label sets the form width, and that width then decides where the
 * buttons are centred. The button set also chooses the captions on the reused Ok and No buttons.
 * Each click handler turns the clicked button into a PromptFormButton value that callers read from
 * Action after the form closes.
 */
using System;
using System.Windows.Forms;

namespace ixmeRex.Utility
{
    public class PromptForm : Form
    {
        /// <summary>
        /// Button geometry in pixels; rightMargin is also reused as the vertical gap between the
        /// bottom of the message and the buttons.
        /// </summary>
        private const int buttonMinY = 100;
        private const int buttonSpacing = 24;
        private const int rightMargin = 32;
        /// <summary>
        /// Result reported through Action; it starts as Cancel, so closing the window without a
        /// button reads as Cancel.
        /// </summary>
        private PromptFormButton action;
        private PromptFormButtonConfig config;
        private PromptFormButton localDefaultButton;
        private System.Windows.Forms.Label lblComment;
        private System.Windows.Forms.Button cmdNo;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Read this after the form closes; it holds the last button pressed, or Cancel if none was
        /// pressed.
        /// </summary>
        public PromptFormButton Action
        {
            get
            {
                return action;
            }
        }

        public PromptForm(string message, string title, PromptFormButtonConfig buttonConfig, PromptFormIcon icon, PromptFormButton defaultButton)
        {
            InitializeComponent();
            action = PromptFormButton.Cancel;
            Text = title;
            this.lblComment.Text = message;
            config = buttonConfig;

            // SetFormWidth must run before ArrangeButtons, because ArrangeButtons centres the
            // buttons using the Width set here.
            SetFormWidth();
            ArrangeButtons();
            SetIcon(icon);
            localDefaultButton = defaultButton;
            // Focus requests on a form that is not yet shown may not take effect, so
            // PromptForm_Shown calls SetDefaultButton again.
            SetDefaultButton();
        }

        /// <summary>
        /// Sets the vertical position and height from the label, then places the visible buttons
        /// around the horizontal centre of the message area. For example, a 300 px label at left 96
        /// gives Width 428 and centre 246, so Ok alone sits at 200, and a two-button pair sits at
        /// 142 and 258.
        /// </summary>
        private void ArrangeButtons()
        {
            int buttonY = lblComment.Height + lblComment.Top + rightMargin;

            // Keeps the buttons below the 48 px icon when the message is only one line.
            if (buttonY < 74)
            {
                buttonY = 74;
            }

            cmdOk.Top = buttonY;
            cmdNo.Top = buttonY;
            cmdCancel.Top = buttonY;

            Height = buttonY + 82;

            // Midpoint between the label's left edge and Width minus the margin, so the buttons
            // line up under the message rather than under the icon.
            int leftOffset = (Width - (lblComment.Left + rightMargin)) / 2 + lblComment.Left;
            int leftMid = leftOffset - (cmdOk.Width / 2);
            // Pair layout: the first button ends half a spacing left of centre and the second
            // starts half a spacing right of it.
            int leftOkLast = leftOffset - (cmdOk.Width + (buttonSpacing / 2));
            int rightCancelStart = leftOffset + (buttonSpacing / 2);
            // Three-button layout: the middle button is centred, and the outer ones are shifted
            // one button width plus one spacing either way.
            int leftThreeNoMid = leftMid - (cmdOk.Width + buttonSpacing);
            int rightThreeNoStart = leftMid + (cmdOk.Width + buttonSpacing);


            // No default case: an unlisted config leaves the designer positions, visibility and
            // captions in place.
            switch (config)
            {
                case PromptFormButtonConfig.Ok:
                    cmdOk.Visible = true;
                    cmdNo.Visible = false;
                    cmdCancel.Visible = false;
                    cmdOk.Left = leftMid;
                    break;
                case PromptFormButtonConfig.OkCancel:
                    cmdOk.Visible = true;
                    cmdNo.Visible = false;
                    cmdCancel.Visible = true;
                    cmdOk.Left = leftOkLast;
                    cmdCancel.Left = rightCancelStart;
                    break;
                case PromptFormButtonConfig.RetryCancel:
                    cmdOk.Visible = true;
                    cmdNo.Visible = false;
                    cmdCancel.Visible = true;
                    cmdOk.Left = leftOkLast;
                    cmdCancel.Left = rightCancelStart;
                    cmdOk.Text = "Retry";
                    break;
                case PromptFormButtonConfig.YesNo:
                    cmdOk.Visible = true;
                    cmdNo.Visible = true;
                    cmdCancel.Visible = false;
                    cmdOk.Left = leftOkLast;
                    cmdNo.Left = rightCancelStart;
                    cmdOk.Text = "Yes";
                    break;
                case PromptFormButtonConfig.DeleteCancel:
                    cmdOk.Visible = true;
                    cmdNo.Visible = false;
                    cmdCancel.Visible = true;
                    cmdOk.Left = leftOkLast;
                    cmdCancel.Left = rightCancelStart;
                    cmdOk.Text = "Delete";
                    break;
                case PromptFormButtonConfig.YesNoCancel:
                    cmdOk.Visible = true;
                    cmdNo.Visible = true;
                    cmdCancel.Visible = true;
                    cmdOk.Left = leftThreeNoMid;
                    cmdNo.Left = leftMid;
                    cmdCancel.Left = rightThreeNoStart;
                    cmdOk.Text = "Yes";
                    break;
                case PromptFormButtonConfig.SaveNoSaveCancel:
                    cmdOk.Visible = true;
                    cmdNo.Visible = true;
                    cmdCancel.Visible = true;
                    cmdOk.Left = leftThreeNoMid;
                    cmdNo.Left = leftMid;
                    cmdCancel.Left = rightThreeNoStart;
                    cmdOk.Text = "Save";
                    cmdNo.Text = "Don't Save";
                    break;
            }
        }

        /// <summary>
        /// Makes the form wide enough for whichever is wider, the button row or the message. Two
        /// buttons need 92*2+24 = 208 px; a 300 px label wins, giving 300+96+32 = 428.
        /// </summary>
        private void SetFormWidth()
        {
            int numberOfButtons = GetButtonCount();
            int buttonsWidth = (cmdOk.Width * numberOfButtons) + ((numberOfButtons - 1) * buttonSpacing);
            if (buttonsWidth < lblComment.Width)
                buttonsWidth = lblComment.Width;

            Width = buttonsWidth + lblComment.Left + rightMargin;
        }

        /// <summary>
        /// Must agree with the visibility chosen in ArrangeButtons; any other config is counted as
        /// two buttons.
        /// </summary>
        private int GetButtonCount()
        {
            switch (config)
            {
                case PromptFormButtonConfig.Ok:
                    return 1;
                case PromptFormButtonConfig.OkCancel:
                    return 2;
                case PromptFormButtonConfig.RetryCancel:
                    return 2;
                case PromptFormButtonConfig.YesNo:
                    return 2;
                case PromptFormButtonConfig.DeleteCancel:
                    return 2;
                case PromptFormButtonConfig.YesNoCancel:
                    return 3;
                case PromptFormButtonConfig.SaveNoSaveCancel:
                    return 3;
                default:
                    return 2;
            }
        }

        private void SetDefaultButton()
        {
            switch (localDefaultButton)
            {
                case PromptFormButton.Cancel:
                    cmdCancel.Focus();
                    break;
                case PromptFormButton.No:
                    cmdNo.Focus();
                    break;
                // In Save/Don't Save/Cancel the No button carries the Don't Save choice, so NoSave
                // focuses it as well.
                case PromptFormButton.NoSave:
                    cmdNo.Focus();
                    break;
                default:
                    cmdOk.Focus();
                    break;
            }
        }

        private void SetIcon(PromptFormIcon icon)
        {
            if (icon != PromptFormIcon.None)
            {
                // The enum's numeric value is used directly as the image list index; a value with
                // no matching image leaves the picture unchanged.
                int iconIndex = (byte)icon;

                if (iconIndex >= 0 && iconIndex < this.imageList1.Images.Count)
                {
                    pictureBox1.Image = imageList1.Images[iconIndex];
                }
            }
            else
            {
                pictureBox1.Image = null;
            }
        }

        /// <summary>
        /// One physical button stands for Ok, Yes, Retry, Delete or Save, so the config decides
        /// which value is recorded.
        /// </summary>
        private void cmdOk_Click(object sender, EventArgs e)
        {
            switch (config)
            {
                case PromptFormButtonConfig.DeleteCancel:
                    action = PromptFormButton.Delete;
                    Close();
                    break;
                case PromptFormButtonConfig.SaveNoSaveCancel:
                    action = PromptFormButton.Save;
                    Close();
                    break;
                case PromptFormButtonConfig.YesNo:
                case PromptFormButtonConfig.YesNoCancel:
                    action = PromptFormButton.Yes;
                    Close();
                    break;
                case PromptFormButtonConfig.RetryCancel:
                    action = PromptFormButton.Retry;
                    Close();
                    break;
                default:
                    action = PromptFormButton.Ok;
                    Close();
                    break;
            }
        }

        /// <summary>
        /// Under SaveNoSaveCancel this button reads Don't Save, so it reports NoSave rather than
        /// No.
        /// </summary>
        private void cmdNo_Click(object sender, EventArgs e)
        {
            switch (config)
            {
                case PromptFormButtonConfig.SaveNoSaveCancel:
                    action = PromptFormButton.NoSave;
                    this.Close();
                    break;
                default:
                    action = PromptFormButton.No;
                    Close();
                    break;
            }
        }

        /// <summary>
        /// cmdCancel also has DialogResult.Cancel, so under ShowDialog it both sets this value and
        /// ends the dialog.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            action = PromptFormButton.Cancel;
            Close();
        }

        private void PromptForm_Load(object sender, EventArgs e)
        {

        }

        private void PromptForm_Shown(object sender, EventArgs e)
        {
            SetDefaultButton();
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
        /// Builds the controls at design positions that ArrangeButtons later overwrites. The label
        /// is AutoSize, so its Width and Height follow the message text, which the layout code
        /// reads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PromptForm));
            this.lblComment = new System.Windows.Forms.Label();
            this.cmdNo = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOk = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblComment
            // 
            this.lblComment.AutoSize = true;
            this.lblComment.Location = new System.Drawing.Point(96, 26);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(12, 17);
            this.lblComment.TabIndex = 23;
            this.lblComment.Text = ".";
            // 
            // cmdNo
            // 
            this.cmdNo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdNo.Location = new System.Drawing.Point(216, 68);
            this.cmdNo.Name = "cmdNo";
            this.cmdNo.Size = new System.Drawing.Size(92, 28);
            this.cmdNo.TabIndex = 21;
            this.cmdNo.Text = "No";
            this.cmdNo.UseVisualStyleBackColor = true;
            this.cmdNo.Click += new System.EventHandler(this.cmdNo_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(336, 68);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(92, 28);
            this.cmdCancel.TabIndex = 22;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOk
            // 
            this.cmdOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdOk.Location = new System.Drawing.Point(99, 68);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(92, 28);
            this.cmdOk.TabIndex = 20;
            this.cmdOk.Text = "Ok";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.White;
            this.imageList1.Images.SetKeyName(0, "109_AllAnnotations_Default_48x48_72.png");
            this.imageList1.Images.SetKeyName(1, "109_AllAnnotations_Error_48x48_72.png");
            this.imageList1.Images.SetKeyName(2, "109_AllAnnotations_Help_48x48_72.png");
            this.imageList1.Images.SetKeyName(3, "109_AllAnnotations_Info_48x48_72.png");
            this.imageList1.Images.SetKeyName(4, "109_AllAnnotations_Warning_48x48_72.png");
            this.imageList1.Images.SetKeyName(5, "RedWarning_48.png");
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBox1.Location = new System.Drawing.Point(22, 15);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 24;
            this.pictureBox1.TabStop = false;
            // 
            // PromptForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(467, 124);
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.cmdNo);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PromptForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PromptForm";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.PromptForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
