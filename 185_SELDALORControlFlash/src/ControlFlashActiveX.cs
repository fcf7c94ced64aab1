/*
 * Hosts an ActiveX control of type AxControlFlashMT inside a Windows Forms user control, and
 * starts a flashing run on it with a given script. The constructor builds the control and creates
 * it right away. StartUpdate runs only after that creation has succeeded. GetControlFlashActiveX
 * hands the hosted control to callers so they can subscribe to its events.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using AxCONTROLFLASHLib;
using CONTROLFLASHLib;

namespace SELDALOR.ControlFlash
{
    public class ControlFlashActiveX : UserControl
    {
        public ControlFlashActiveX()
        {
            InitializeComponent();
            // CreateControl makes the underlying control now, so its Created flag is already true
            // before StartUpdate checks it.
            if (axControlFlash != null)
            {
                axControlFlash.CreateControl();
            }
        }

        public void StartUpdate(INVSScript5 script, string connectionPath)
        {
            // A null script or an empty connection path returns silently. connectionPath only
            // gates the call; only the script reaches Run.
            if (script == null || string.IsNullOrEmpty(connectionPath))
            {
                return;
            }

            // If the control was never created, nothing runs and no OnDone event will follow.
            if (axControlFlash != null && axControlFlash.Created)
            {
                // ShowText is set on every run, just before Run.
                axControlFlash.ShowText = true;
                axControlFlash.Run(script);
            }
        }

        public AxControlFlashMT GetControlFlashActiveX()
        {
            return axControlFlash;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlFlashActiveX));
            this.axControlFlash = new AxCONTROLFLASHLib.AxControlFlashMT();
            ((System.ComponentModel.ISupportInitialize)(this.axControlFlash)).BeginInit();
            this.SuspendLayout();
            // 
            // axControlFlash
            // 
            this.axControlFlash.Enabled = true;
            this.axControlFlash.Location = new System.Drawing.Point(16, -11);
            this.axControlFlash.Name = "axControlFlash";
            this.axControlFlash.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axControlFlash.OcxState")));
            this.axControlFlash.Size = new System.Drawing.Size(192, 192);
            this.axControlFlash.TabIndex = 0;
            // 
            // ControlFlashActiveX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axControlFlash);
            this.Name = "ControlFlashActiveX";
            ((System.ComponentModel.ISupportInitialize)(this.axControlFlash)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public AxCONTROLFLASHLib.AxControlFlashMT axControlFlash;
        private IContainer components;

#endregion
    }
}
