/*
 * Welcome page: on load it shows the product version of the wizard's assembly and the welcome rich
 * text. Outside design mode it then reads the drive logic status and throws instead of finishing
 * the load when bit 1 of that status is set. Showing the page refreshes its parameters, and
 * leaving it clears its Dirty flag.
 */
using ZenmeTro;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using RADrvWizardControls;

namespace PF755_StartupWizard {
    public class PF755_WelcomePage : WizardPage {

        public PF755_WelcomePage() {
            InitializeComponent();
        }

        /// <summary>
        /// Запускается при освобождении всех ресурсов, используемых текущим элементом страницы
        /// </summary>
        /// <param name="disposing">
        ///             Значение равно true если метод Dispose вызван непосредственно клиентом или другим методом. 
        ///             Значение равно false, если метод Dispose вызван сборщиком мусора при завершении выполнения 
        ///             программы; в этом случае не следует обращаться к управляемым объектам, так как они могут
        ///             быть уже удалены из памяти.
        /// </param>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_WelcomePage));
            this.Label2 = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.welcomeTipRichTextBox = new System.Windows.Forms.RichTextBox();
            this.PF755PicBox = new System.Windows.Forms.PictureBox();
            this.HeaderLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PF755PicBox)).BeginInit();
            this.SuspendLayout();
            // 
            // Label2
            // 
            this.Label2.AccessibleDescription = null;
            this.Label2.AccessibleName = null;
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Font = null;
            this.Label2.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.Label2.Name = "Label2";
            // 
            // Label1
            // 
            this.Label1.AccessibleDescription = null;
            this.Label1.AccessibleName = null;
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Font = null;
            this.Label1.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.Label1.Name = "Label1";
            // 
            // welcomeTipRichTextBox
            // 
            this.welcomeTipRichTextBox.AccessibleDescription = null;
            this.welcomeTipRichTextBox.AccessibleName = null;
            resources.ApplyResources(this.welcomeTipRichTextBox, "welcomeTipRichTextBox");
            this.welcomeTipRichTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.welcomeTipRichTextBox.BackgroundImage = null;
            this.welcomeTipRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.welcomeTipRichTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.welcomeTipRichTextBox.Name = "welcomeTipRichTextBox";
            this.welcomeTipRichTextBox.ReadOnly = true;
            this.welcomeTipRichTextBox.TabStop = false;
            // 
            // PF755PicBox
            // 
            this.PF755PicBox.AccessibleDescription = null;
            this.PF755PicBox.AccessibleName = null;
            resources.ApplyResources(this.PF755PicBox, "PF755PicBox");
            this.PF755PicBox.BackgroundImage = null;
            this.PF755PicBox.Font = null;
            this.PF755PicBox.ImageLocation = null;
            this.PF755PicBox.Name = "PF755PicBox";
            this.PF755PicBox.TabStop = false;
            // 
            // HeaderLabel
            // 
            this.HeaderLabel.AccessibleDescription = null;
            this.HeaderLabel.AccessibleName = null;
            resources.ApplyResources(this.HeaderLabel, "HeaderLabel");
            this.HeaderLabel.Name = "HeaderLabel";
            // 
            // PF755_WelcomePage
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.welcomeTipRichTextBox);
            this.Controls.Add(this.PF755PicBox);
            this.Controls.Add(this.HeaderLabel);
            this.Font = null;
            this.Name = "PF755_WelcomePage";
            ((System.ComponentModel.ISupportInitialize)(this.PF755PicBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        internal Label Label2;
        internal Label Label1;
        internal RichTextBox welcomeTipRichTextBox;
        internal Label HeaderLabel;
        internal PictureBox PF755PicBox;
        private System.ComponentModel.IContainer components;

        protected override void OnLoad(System.EventArgs e) {
            // The version comes from the file holding the wizard's type, not from this page's
            // type. The Version constructor throws if ProductVersion is not in dotted numeric
            // form.
            System.Diagnostics.FileVersionInfo myFileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetAssembly(this.Wizard.GetType()).Location);
            Version ver = new Version(myFileVersionInfo.ProductVersion);
            this.Label1.Text = ver.Major.ToString() + "." + ver.Minor.ToString() + "." + ver.Build.ToString();
            this.welcomeTipRichTextBox.Rtf = My.Resources.PF755_WelcomePage2.WelcomeText;
            // In the designer, loading stops before any device access.
            if (this.DesignMode) {
                base.OnLoad(e);
                return;
            }

            int logicStatus, feedbackStatus;
            this.DeviceAccessObj.GetLogicStatusAndFeedBack(out logicStatus, out feedbackStatus);
            // Mask 2 tests bit 1 of the logic status. The exception is thrown before base.OnLoad,
            // so the base load processing never runs for this page.
            if ((logicStatus & 2) != 0) {
                throw new Exception(My.Resources.PF755_WelcomePage2.DriveIsRunning);
            }
            base.OnLoad(e);
        }

        public override void OnPageShow() {
            this.RefreshPageParameters();
        }


        public override void OnPageUnshow() {
            // Leaving the page always clears Dirty, so the welcome page is never left marked as
            // changed.
            this.Dirty = false;
        }

    }
}
