#pragma warning disable 1591

namespace SafeSpeedMonitorStartupWizard
{
    public partial class SafeSpeedMonitor_Forgot_Password : global::System.Windows.Forms.Form
    {
        private global::System.ComponentModel.IContainer components;
        [global::System.Runtime.CompilerServices.AccessedThroughProperty("serialNumberLabel")]
        private global::System.Windows.Forms.Label _serialNumberLabel;
        [global::System.Runtime.CompilerServices.AccessedThroughProperty("serialNumberTextBox")]
        private global::System.Windows.Forms.TextBox _serialNumberTextBox;
        [global::System.Runtime.CompilerServices.AccessedThroughProperty("securityCodeTextBox")]
        private global::System.Windows.Forms.TextBox _securityCodeTextBox;
        [global::System.Runtime.CompilerServices.AccessedThroughProperty("securityCodeLabel")]
        private global::System.Windows.Forms.Label _securityCodeLabel;
        [global::System.Runtime.CompilerServices.AccessedThroughProperty("callTechSupportLabel")]
        private global::System.Windows.Forms.Label _callTechSupportLabel;
        [global::System.Runtime.CompilerServices.AccessedThroughProperty("vendorPasswordTextBox")]
        private global::System.Windows.Forms.TextBox _vendorPasswordTextBox;
        [global::System.Runtime.CompilerServices.AccessedThroughProperty("vendorPasswordLabel")]
        private global::System.Windows.Forms.Label _vendorPasswordLabel;
        [global::System.Runtime.CompilerServices.AccessedThroughProperty("resetPasswordButton")]
        private global::System.Windows.Forms.Button _resetPasswordButton;

        //Form overrides dispose to clean up the component list.
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::SafeSpeedMonitorStartupWizard.SafeSpeedMonitor_Forgot_Password));
            serialNumberLabel = new global::System.Windows.Forms.Label();
            serialNumberTextBox = new global::System.Windows.Forms.TextBox();
            securityCodeTextBox = new global::System.Windows.Forms.TextBox();
            securityCodeLabel = new global::System.Windows.Forms.Label();
            callTechSupportLabel = new global::System.Windows.Forms.Label();
            vendorPasswordTextBox = new global::System.Windows.Forms.TextBox();
            vendorPasswordLabel = new global::System.Windows.Forms.Label();
            resetPasswordButton = new global::System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // serialNumberLabel
            // 
            resources.ApplyResources(serialNumberLabel, "serialNumberLabel");
            serialNumberLabel.Font = null;
            serialNumberLabel.Name = "serialNumberLabel";
            // 
            // serialNumberTextBox
            // 
            resources.ApplyResources(serialNumberTextBox, "serialNumberTextBox");
            serialNumberTextBox.BackgroundImage = null;
            serialNumberTextBox.Font = null;
            serialNumberTextBox.Name = "serialNumberTextBox";
            serialNumberTextBox.ReadOnly = true;
            // 
            // securityCodeTextBox
            // 
            resources.ApplyResources(securityCodeTextBox, "securityCodeTextBox");
            securityCodeTextBox.BackgroundImage = null;
            securityCodeTextBox.Font = null;
            securityCodeTextBox.Name = "securityCodeTextBox";
            securityCodeTextBox.ReadOnly = true;
            // 
            // securityCodeLabel
            // 
            resources.ApplyResources(securityCodeLabel, "securityCodeLabel");
            securityCodeLabel.Font = null;
            securityCodeLabel.Name = "securityCodeLabel";
            // 
            // callTechSupportLabel
            // 
            resources.ApplyResources(callTechSupportLabel, "callTechSupportLabel");
            callTechSupportLabel.Font = null;
            callTechSupportLabel.Name = "callTechSupportLabel";
            // 
            // vendorPasswordTextBox
            // 
            resources.ApplyResources(vendorPasswordTextBox, "vendorPasswordTextBox");
            vendorPasswordTextBox.BackgroundImage = null;
            vendorPasswordTextBox.Font = null;
            vendorPasswordTextBox.Name = "vendorPasswordTextBox";
            // 
            // vendorPasswordLabel
            // 
            resources.ApplyResources(vendorPasswordLabel, "vendorPasswordLabel");
            vendorPasswordLabel.Font = null;
            vendorPasswordLabel.Name = "vendorPasswordLabel";
            // 
            // resetPasswordButton
            // 
            resources.ApplyResources(resetPasswordButton, "resetPasswordButton");
            resetPasswordButton.BackgroundImage = null;
            resetPasswordButton.Font = null;
            resetPasswordButton.Name = "resetPasswordButton";
            resetPasswordButton.UseVisualStyleBackColor = true;
            // 
            // SafeSpeedMonitor_Forgot_Password
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            BackgroundImage = null;
            Controls.Add(resetPasswordButton);
            Controls.Add(vendorPasswordTextBox);
            Controls.Add(vendorPasswordLabel);
            Controls.Add(callTechSupportLabel);
            Controls.Add(securityCodeTextBox);
            Controls.Add(securityCodeLabel);
            Controls.Add(serialNumberTextBox);
            Controls.Add(serialNumberLabel);
            Font = null;
            FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            Icon = null;
            Name = "SafeSpeedMonitor_Forgot_Password";
            SizeGripStyle = global::System.Windows.Forms.SizeGripStyle.Hide;
            ResumeLayout(false);
            PerformLayout();
        }

        internal virtual global::System.Windows.Forms.Label serialNumberLabel
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _serialNumberLabel;
            }
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_serialNumberLabel != null)
                {
                    _serialNumberLabel.Click -= serialNumberLabel_Click;
                }

                _serialNumberLabel = value;
                if (_serialNumberLabel != null)
                {
                    _serialNumberLabel.Click += serialNumberLabel_Click;
                }
            }
        }

        internal virtual global::System.Windows.Forms.TextBox serialNumberTextBox
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _serialNumberTextBox;
            }
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _serialNumberTextBox = value;
            }
        }

        internal virtual global::System.Windows.Forms.TextBox securityCodeTextBox
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _securityCodeTextBox;
            }
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _securityCodeTextBox = value;
            }
        }

        internal virtual global::System.Windows.Forms.Label securityCodeLabel
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _securityCodeLabel;
            }
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _securityCodeLabel = value;
            }
        }

        internal virtual global::System.Windows.Forms.Label callTechSupportLabel
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _callTechSupportLabel;
            }
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _callTechSupportLabel = value;
            }
        }

        internal virtual global::System.Windows.Forms.TextBox vendorPasswordTextBox
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _vendorPasswordTextBox;
            }
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _vendorPasswordTextBox = value;
            }
        }

        internal virtual global::System.Windows.Forms.Label vendorPasswordLabel
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _vendorPasswordLabel;
            }
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _vendorPasswordLabel = value;
            }
        }

        internal virtual global::System.Windows.Forms.Button resetPasswordButton
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _resetPasswordButton;
            }
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_resetPasswordButton != null)
                {
                    _resetPasswordButton.Click -= resetPasswordButton_Click;
                }

                _resetPasswordButton = value;
                if (_resetPasswordButton != null)
                {
                    _resetPasswordButton.Click += resetPasswordButton_Click;
                }
            }
        }
    }
}

#pragma warning restore 1591
