/*
 * Edits the settings of one analog output on a drive port: the selection (P342), the high value
 * (P343) and the low value (P344) through parameter-bound controls, a setpoint box, and two plain
 * combo boxes whose selected index becomes the last character of the engineering strings of P341
 * and P340. OnLoad reads the port's family code and shows, hides or disables the output-mode and
 * setpoint controls to match. InitializePageParameters loads the absolute combo from the cached
 * P341 value. The combo handlers write their edits into the wizard's parameter cache and refresh
 * the ranges, which ModifyMinMax sets to 0–10 or 0–20 depending on the output-mode index.
 * ApplyChanges and GetPendingChanges rebuild the same P341 and P340 strings from the combo
 * indexes, so the cache, the pending list and the device writes all agree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace PF70ECStartupWizard
{
    /// <summary>
    /// A wizard page whose designer-built controls are reached only through the protected virtual
    /// properties below. Assigning a combo box through its property is what attaches that combo's
    /// SelectedIndexChanged handler.
    /// </summary>
    public class PF70_PF70EC_AnalogOut_Page : RADrvWizardControls.WizardPage
    {
        [AccessedThroughProperty("titleLabel")]
        private System.Windows.Forms.Label _titleLabel;
        [AccessedThroughProperty("analogout1loTextBox")]
        private RADrvWizardControls.ParameterTextBox _analogout1loTextBox;
        [AccessedThroughProperty("analogout1hiTextBox")]
        private RADrvWizardControls.ParameterTextBox _analogout1hiTextBox;
        /// <summary>
        /// Bound to parameter 342 in InitializeComponent. Its selected item's EnumValue decides
        /// whether the setpoint controls are enabled.
        /// </summary>
        [AccessedThroughProperty("analogout1selectComboBox")]
        private RADrvWizardControls.ParameterComboBox _analogout1selectComboBox;
        [AccessedThroughProperty("analogout1loLabel")]
        private System.Windows.Forms.Label _analogout1loLabel;
        [AccessedThroughProperty("analogout1selectLabel")]
        private System.Windows.Forms.Label _analogout1selectLabel;
        [AccessedThroughProperty("digin2Label")]
        private System.Windows.Forms.Label _digin2Label;
        [AccessedThroughProperty("digin1Label")]
        private System.Windows.Forms.Label _digin1Label;
        [AccessedThroughProperty("Label2")]
        private System.Windows.Forms.Label _Label2;
        [AccessedThroughProperty("GroupBox2")]
        private System.Windows.Forms.GroupBox _GroupBox2;
        [AccessedThroughProperty("line1")]
        private System.Windows.Forms.PictureBox _line1;
        [AccessedThroughProperty("line2")]
        private System.Windows.Forms.PictureBox _line2;
        /// <summary>
        /// Holds two resource-supplied items and is not bound to a parameter. Its index (0 or 1) is
        /// spliced into the last character of the P341 engineering string.
        /// </summary>
        [AccessedThroughProperty("absoluteComboBox")]
        private System.Windows.Forms.ComboBox _absoluteComboBox;
        /// <summary>
        /// Holds two resource-supplied items. Index 0 selects the 0–10 range and volts units, and
        /// index 1 selects the 0–20 range and mA units. The index is also spliced into the last
        /// character of P340.
        /// </summary>
        [AccessedThroughProperty("outputmodeComboBox")]
        private System.Windows.Forms.ComboBox _outputmodeComboBox;
        [AccessedThroughProperty("outputmodeLabel")]
        private System.Windows.Forms.Label _outputmodeLabel;
        [AccessedThroughProperty("absoluteLabel")]
        private System.Windows.Forms.Label _absoluteLabel;
        [AccessedThroughProperty("analog1outhiLabel")]
        private System.Windows.Forms.Label _analog1outhiLabel;
        [AccessedThroughProperty("analog1outloLabel2")]
        private System.Windows.Forms.Label _analog1outloLabel2;
        [AccessedThroughProperty("analog1outhiLabel2")]
        private System.Windows.Forms.Label _analog1outhiLabel2;
        [AccessedThroughProperty("Anlg1num2")]
        private System.Windows.Forms.Label _Anlg1num2;
        [AccessedThroughProperty("Anlg1num1")]
        private System.Windows.Forms.Label _Anlg1num1;
        [AccessedThroughProperty("analogout1setpointLabel")]
        private System.Windows.Forms.Label _analogout1setpointLabel;
        /// <summary>
        /// Gets no parameter number in InitializeComponent. OnLoad assigns 377 for family code 50
        /// only, and SetMinMax skips the box until it has a number above zero.
        /// </summary>
        [AccessedThroughProperty("analogout1setpointTextBox")]
        private RADrvWizardControls.ParameterTextBox _analogout1setpointTextBox;
        [AccessedThroughProperty("analogout1setpointLabel2")]
        private System.Windows.Forms.Label _analogout1setpointLabel2;
        [AccessedThroughProperty("PictureBox2")]
        private System.Windows.Forms.PictureBox _PictureBox2;

        /// <summary>
        /// InitializeComponent assigns every control through its property, so the combo event
        /// handlers are attached during construction.
        /// </summary>
        public PF70_PF70EC_AnalogOut_Page()
            : base()
        {
            this.InitializeComponent();
        }

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            // Releases the designer component container only on an explicit Dispose, and only if
            // it was created.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        protected virtual System.Windows.Forms.Label titleLabel
        {
            get
            {
                return _titleLabel;
            }

            // Synchronized makes the setter lock on the page instance, so concurrent assignments
            // to these properties are serialized.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _titleLabel = value;
            }
        }

        protected virtual RADrvWizardControls.ParameterTextBox analogout1loTextBox
        {
            get
            {
                return _analogout1loTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analogout1loTextBox = value;
            }
        }

        protected virtual RADrvWizardControls.ParameterTextBox analogout1hiTextBox
        {
            get
            {
                return _analogout1hiTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analogout1hiTextBox = value;
            }
        }

        protected virtual RADrvWizardControls.ParameterComboBox analogout1selectComboBox
        {
            get
            {
                return _analogout1selectComboBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A new delegate for the same instance and method compares equal to the one
                // attached earlier. That lets the -= below detach the handler from the outgoing
                // control.
                EventHandler eventHandler = new EventHandler(this.analogout1selectComboBox_SelectedIndexChanged);
                if (_analogout1selectComboBox != null)
                {
                    // Detaching first keeps a replaced combo from still calling this page's
                    // handler after it leaves the field.
                    _analogout1selectComboBox.SelectedIndexChanged -= eventHandler;
                }
                _analogout1selectComboBox = value;
                if (_analogout1selectComboBox != null)
                {
                    // A null value leaves no handler attached. Any new combo is hooked to the
                    // selection handler so the setpoint controls follow it.
                    _analogout1selectComboBox.SelectedIndexChanged += eventHandler;
                }
            }
        }

        protected virtual System.Windows.Forms.Label analogout1loLabel
        {
            get
            {
                return _analogout1loLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analogout1loLabel = value;
            }
        }

        protected virtual System.Windows.Forms.Label analogout1selectLabel
        {
            get
            {
                return _analogout1selectLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analogout1selectLabel = value;
            }
        }

        protected virtual System.Windows.Forms.Label digin2Label
        {
            get
            {
                return _digin2Label;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _digin2Label = value;
            }
        }

        protected virtual System.Windows.Forms.Label digin1Label
        {
            get
            {
                return _digin1Label;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _digin1Label = value;
            }
        }

        protected virtual System.Windows.Forms.Label Label2
        {
            get
            {
                return _Label2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        protected virtual System.Windows.Forms.GroupBox GroupBox2
        {
            get
            {
                return _GroupBox2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox2 = value;
            }
        }

        protected virtual System.Windows.Forms.PictureBox line1
        {
            get
            {
                return _line1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _line1 = value;
            }
        }

        protected virtual System.Windows.Forms.PictureBox line2
        {
            get
            {
                return _line2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _line2 = value;
            }
        }

        protected virtual System.Windows.Forms.ComboBox absoluteComboBox
        {
            get
            {
                return _absoluteComboBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same detach-then-attach rewiring as the selection combo, so only the combo
                // currently stored here drives the P341 edit.
                EventHandler eventHandler = new EventHandler(this.absoluteComboBox_SelectedIndexChanged);
                if (_absoluteComboBox != null)
                {
                    _absoluteComboBox.SelectedIndexChanged -= eventHandler;
                }
                _absoluteComboBox = value;
                if (_absoluteComboBox != null)
                {
                    _absoluteComboBox.SelectedIndexChanged += eventHandler;
                }
            }
        }

        protected virtual System.Windows.Forms.ComboBox outputmodeComboBox
        {
            get
            {
                return _outputmodeComboBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same rewiring, so index changes on the current output-mode combo update units,
                // ranges and the cached P340.
                EventHandler eventHandler = new EventHandler(this.outputmodeComboBox_SelectedIndexChanged);
                if (_outputmodeComboBox != null)
                {
                    _outputmodeComboBox.SelectedIndexChanged -= eventHandler;
                }
                _outputmodeComboBox = value;
                if (_outputmodeComboBox != null)
                {
                    _outputmodeComboBox.SelectedIndexChanged += eventHandler;
                }
            }
        }

        protected virtual System.Windows.Forms.Label outputmodeLabel
        {
            get
            {
                return _outputmodeLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _outputmodeLabel = value;
            }
        }

        protected virtual System.Windows.Forms.Label absoluteLabel
        {
            get
            {
                return _absoluteLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _absoluteLabel = value;
            }
        }

        protected virtual System.Windows.Forms.Label analog1outhiLabel
        {
            get
            {
                return _analog1outhiLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analog1outhiLabel = value;
            }
        }

        protected virtual System.Windows.Forms.Label analog1outloLabel2
        {
            get
            {
                return _analog1outloLabel2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analog1outloLabel2 = value;
            }
        }

        protected virtual System.Windows.Forms.Label analog1outhiLabel2
        {
            get
            {
                return _analog1outhiLabel2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analog1outhiLabel2 = value;
            }
        }

        protected virtual System.Windows.Forms.Label Anlg1num2
        {
            get
            {
                return _Anlg1num2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Anlg1num2 = value;
            }
        }

        protected virtual System.Windows.Forms.Label Anlg1num1
        {
            get
            {
                return _Anlg1num1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Anlg1num1 = value;
            }
        }

        protected virtual System.Windows.Forms.Label analogout1setpointLabel
        {
            get
            {
                return _analogout1setpointLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analogout1setpointLabel = value;
            }
        }

        protected virtual RADrvWizardControls.ParameterTextBox analogout1setpointTextBox
        {
            get
            {
                return _analogout1setpointTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analogout1setpointTextBox = value;
            }
        }

        protected virtual System.Windows.Forms.Label analogout1setpointLabel2
        {
            get
            {
                return _analogout1setpointLabel2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analogout1setpointLabel2 = value;
            }
        }

        protected virtual System.Windows.Forms.PictureBox PictureBox2
        {
            get
            {
                return _PictureBox2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _PictureBox2 = value;
            }
        }

        /// <summary>
        /// Designer component container, released in Dispose when it has been created.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Builds every control, places it from resources, and binds the three parameter controls
        /// to ports and parameter numbers. The hi and lo boxes get 343 and 344, and the selection
        /// combo gets 342. Event handlers are attached inside the property setters before the combo
        /// items are added. Layout is suspended and the picture boxes' initialization is bracketed,
        /// so the batch of property changes is applied once at the end.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF70_PF70EC_AnalogOut_Page));
            this.titleLabel = new System.Windows.Forms.Label();
            this.analogout1loTextBox = new RADrvWizardControls.ParameterTextBox();
            this.analogout1hiTextBox = new RADrvWizardControls.ParameterTextBox();
            this.analogout1selectComboBox = new RADrvWizardControls.ParameterComboBox();
            this.analog1outhiLabel = new System.Windows.Forms.Label();
            this.analogout1loLabel = new System.Windows.Forms.Label();
            this.analogout1selectLabel = new System.Windows.Forms.Label();
            this.Anlg1num2 = new System.Windows.Forms.Label();
            this.Anlg1num1 = new System.Windows.Forms.Label();
            this.digin2Label = new System.Windows.Forms.Label();
            this.digin1Label = new System.Windows.Forms.Label();
            this.line1 = new System.Windows.Forms.PictureBox();
            this.line2 = new System.Windows.Forms.PictureBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.GroupBox2 = new System.Windows.Forms.GroupBox();
            this.absoluteComboBox = new System.Windows.Forms.ComboBox();
            this.outputmodeComboBox = new System.Windows.Forms.ComboBox();
            this.outputmodeLabel = new System.Windows.Forms.Label();
            this.absoluteLabel = new System.Windows.Forms.Label();
            this.analog1outloLabel2 = new System.Windows.Forms.Label();
            this.analog1outhiLabel2 = new System.Windows.Forms.Label();
            this.analogout1setpointTextBox = new RADrvWizardControls.ParameterTextBox();
            this.analogout1setpointLabel = new System.Windows.Forms.Label();
            this.analogout1setpointLabel2 = new System.Windows.Forms.Label();
            this.PictureBox2 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.line1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.line2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox2)).BeginInit();
            this.SuspendLayout();
            //
            //titleLabel
            //
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            //
            //analogout1loTextBox
            //
            this.analogout1loTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.analogout1loTextBox, "analogout1loTextBox");
            this.analogout1loTextBox.Name = "analogout1loTextBox";
            this.analogout1loTextBox.OverrideParameterBounds = false;
            this.analogout1loTextBox.ParameterNumber = ((int)(344u));
            this.analogout1loTextBox.PortNumber = ((byte)(0));
            this.analogout1loTextBox.UserEngMaxValue = "0";
            this.analogout1loTextBox.UserEngMinValue = "0";
            this.analogout1loTextBox.UserInternalMaxValue = 0;
            this.analogout1loTextBox.UserInternalMinValue = 0;
            //
            //analogout1hiTextBox
            //
            this.analogout1hiTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.analogout1hiTextBox, "analogout1hiTextBox");
            this.analogout1hiTextBox.Name = "analogout1hiTextBox";
            this.analogout1hiTextBox.OverrideParameterBounds = false;
            this.analogout1hiTextBox.ParameterNumber = ((int)(343u));
            this.analogout1hiTextBox.PortNumber = ((byte)(0));
            this.analogout1hiTextBox.UserEngMaxValue = "0";
            this.analogout1hiTextBox.UserEngMinValue = "0";
            this.analogout1hiTextBox.UserInternalMaxValue = 0;
            this.analogout1hiTextBox.UserInternalMinValue = 0;
            //
            //analogout1selectComboBox
            //
            this.analogout1selectComboBox.AllowReserved = false;
            this.analogout1selectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.analogout1selectComboBox.HideReserved = true;
            this.analogout1selectComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.analogout1selectComboBox, "analogout1selectComboBox");
            this.analogout1selectComboBox.Name = "analogout1selectComboBox";
            this.analogout1selectComboBox.ParameterNumber = ((int)(342u));
            this.analogout1selectComboBox.PortNumber = ((byte)(0));
            this.analogout1selectComboBox.SelectedEnum = -1;
            //
            //analog1outhiLabel
            //
            resources.ApplyResources(this.analog1outhiLabel, "analog1outhiLabel");
            this.analog1outhiLabel.Name = "analog1outhiLabel";
            //
            //analogout1loLabel
            //
            resources.ApplyResources(this.analogout1loLabel, "analogout1loLabel");
            this.analogout1loLabel.Name = "analogout1loLabel";
            //
            //analogout1selectLabel
            //
            resources.ApplyResources(this.analogout1selectLabel, "analogout1selectLabel");
            this.analogout1selectLabel.Name = "analogout1selectLabel";
            //
            //Anlg1num2
            //
            resources.ApplyResources(this.Anlg1num2, "Anlg1num2");
            this.Anlg1num2.Name = "Anlg1num2";
            //
            //Anlg1num1
            //
            resources.ApplyResources(this.Anlg1num1, "Anlg1num1");
            this.Anlg1num1.Name = "Anlg1num1";
            //
            //digin2Label
            //
            resources.ApplyResources(this.digin2Label, "digin2Label");
            this.digin2Label.Name = "digin2Label";
            //
            //digin1Label
            //
            resources.ApplyResources(this.digin1Label, "digin1Label");
            this.digin1Label.Name = "digin1Label";
            //
            //line1
            //
            this.line1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.line1, "line1");
            this.line1.Name = "line1";
            this.line1.TabStop = false;
            //
            //line2
            //
            this.line2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.line2, "line2");
            this.line2.Name = "line2";
            this.line2.TabStop = false;
            //
            //Label2
            //
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Name = "Label2";
            //
            //GroupBox2
            //
            resources.ApplyResources(this.GroupBox2, "GroupBox2");
            this.GroupBox2.Name = "GroupBox2";
            this.GroupBox2.TabStop = false;
            //
            //absoluteComboBox
            //
            this.absoluteComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.absoluteComboBox.Items.AddRange(new object[] {
            resources.GetString("absoluteComboBox.Items"),
            resources.GetString("absoluteComboBox.Items1")});
            resources.ApplyResources(this.absoluteComboBox, "absoluteComboBox");
            this.absoluteComboBox.Name = "absoluteComboBox";
            //
            //outputmodeComboBox
            //
            this.outputmodeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.outputmodeComboBox.Items.AddRange(new object[] {
            resources.GetString("outputmodeComboBox.Items"),
            resources.GetString("outputmodeComboBox.Items1")});
            resources.ApplyResources(this.outputmodeComboBox, "outputmodeComboBox");
            this.outputmodeComboBox.Name = "outputmodeComboBox";
            //
            //outputmodeLabel
            //
            resources.ApplyResources(this.outputmodeLabel, "outputmodeLabel");
            this.outputmodeLabel.Name = "outputmodeLabel";
            //
            //absoluteLabel
            //
            resources.ApplyResources(this.absoluteLabel, "absoluteLabel");
            this.absoluteLabel.Name = "absoluteLabel";
            //
            //analog1outloLabel2
            //
            resources.ApplyResources(this.analog1outloLabel2, "analog1outloLabel2");
            this.analog1outloLabel2.Name = "analog1outloLabel2";
            //
            //analog1outhiLabel2
            //
            resources.ApplyResources(this.analog1outhiLabel2, "analog1outhiLabel2");
            this.analog1outhiLabel2.Name = "analog1outhiLabel2";
            //
            //analogout1setpointTextBox
            //
            this.analogout1setpointTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.analogout1setpointTextBox, "analogout1setpointTextBox");
            this.analogout1setpointTextBox.Name = "analogout1setpointTextBox";
            this.analogout1setpointTextBox.OverrideParameterBounds = false;
            this.analogout1setpointTextBox.PortNumber = ((byte)(0));
            this.analogout1setpointTextBox.UserEngMaxValue = "0";
            this.analogout1setpointTextBox.UserEngMinValue = "0";
            this.analogout1setpointTextBox.UserInternalMaxValue = 0;
            this.analogout1setpointTextBox.UserInternalMinValue = 0;
            //
            //analogout1setpointLabel
            //
            resources.ApplyResources(this.analogout1setpointLabel, "analogout1setpointLabel");
            this.analogout1setpointLabel.Name = "analogout1setpointLabel";
            //
            //analogout1setpointLabel2
            //
            resources.ApplyResources(this.analogout1setpointLabel2, "analogout1setpointLabel2");
            this.analogout1setpointLabel2.Name = "analogout1setpointLabel2";
            //
            //PictureBox2
            //
            resources.ApplyResources(this.PictureBox2, "PictureBox2");
            this.PictureBox2.Name = "PictureBox2";
            this.PictureBox2.TabStop = false;
            //
            //PF70_PF70EC_AnalogOut_Page
            //
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.PictureBox2);
            this.Controls.Add(this.analogout1setpointLabel2);
            this.Controls.Add(this.analogout1setpointLabel);
            this.Controls.Add(this.analogout1setpointTextBox);
            this.Controls.Add(this.analog1outhiLabel2);
            this.Controls.Add(this.analog1outloLabel2);
            this.Controls.Add(this.absoluteLabel);
            this.Controls.Add(this.outputmodeLabel);
            this.Controls.Add(this.outputmodeComboBox);
            this.Controls.Add(this.absoluteComboBox);
            this.Controls.Add(this.line2);
            this.Controls.Add(this.line1);
            this.Controls.Add(this.Anlg1num2);
            this.Controls.Add(this.Anlg1num1);
            this.Controls.Add(this.digin2Label);
            this.Controls.Add(this.digin1Label);
            this.Controls.Add(this.analogout1loTextBox);
            this.Controls.Add(this.analogout1hiTextBox);
            this.Controls.Add(this.analogout1selectComboBox);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.analog1outhiLabel);
            this.Controls.Add(this.analogout1loLabel);
            this.Controls.Add(this.analogout1selectLabel);
            this.Controls.Add(this.GroupBox2);
            this.Name = "PF70_PF70EC_AnalogOut_Page";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.line1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.line2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Adapts the page to the connected port before the base load runs. Tooltips label each
        /// control with its parameter number and cached name, and the hi and lo boxes are switched
        /// to override their parameter bounds.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            //don't load when in design mode
            if (this.DesignMode)
            {
                // In the designer there is no device or wizard to query, so only the base load
                // runs.
                base.OnLoad(e);
                return;
            }

            int portFamily;

            // Queries the family code of this page's port. Each of the two branches below sets the
            // output-mode and setpoint controls differently, and any other code leaves them as the
            // designer built them.
            base.DeviceAccessObj.GetFamilyCode(this.portNumber, out portFamily);
            if (portFamily == 48)
            {
                // Forces index 0 (volts, 0–10 range). This raises
                // outputmodeComboBox_SelectedIndexChanged when the index actually changes.
                outputmodeComboBox.SelectedIndex = 0;
                // A disabled output-mode combo also stops ApplyChanges and GetPendingChanges from
                // building or writing P340 for this family.
                outputmodeComboBox.Enabled = false;
                outputmodeLabel.Enabled = false;
                analogout1setpointTextBox.Visible = false;
                analogout1setpointLabel.Visible = false;
                analogout1setpointLabel2.Visible = false;
                // The setpoint box stays hidden and disabled, so the selection handler cannot
                // re-enable it, because it also requires Visible.
                analogout1setpointTextBox.Enabled = false;
            }
            else if (portFamily == 50)
            {
                // Binds the setpoint box to parameter 377 before anything reads its
                // ParameterNumber, so SetMinMax now also clamps it.
                analogout1setpointTextBox.ParameterNumber = 377;
                // The cached P340 integer modulo 2 picks the mode index. For example, a cached
                // value of 3 gives index 1 (mA, 0–20 range). Setting the index runs the mode
                // handler, which updates units and ranges.
                this.outputmodeComboBox.SelectedIndex = System.Convert.ToByte(((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 340).pi.nValue % 2);
                // Set together with the UserEng limits that ModifyMinMax places on this box.
                analogout1setpointTextBox.OverrideParameterBounds = true;
                analogout1setpointTextBox.Visible = true;
                analogout1setpointLabel.Visible = true;
                analogout1setpointLabel2.Visible = true;

                ((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.outputmodeLabel, "[P" + 340 + " - " + ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 340).pi.strName + "]");
                ((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.analogout1setpointLabel, "[P" + 377 + " - " + ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 377).pi.strName + "]");
            }

            // Reduces the two bordered picture boxes to 2-pixel-high rules.
            line1.Height = 2;
            line2.Height = 2;
            // Cleared after the load-time index changes above, so they do not count as user edits.
            this.Dirty = false;

            ((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.analogout1selectLabel, "[P" + 342 + " - " + ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 342).pi.strName + "]");
            ((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.absoluteLabel, "[P" + 341 + " - " + ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 341).pi.strName + "]");
            ((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.analog1outhiLabel, "[P" + 343 + " - " + ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 343).pi.strName + "]");
            ((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.analogout1loLabel, "[P" + 344 + " - " + ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 344).pi.strName + "]");

            // Set for the two boxes whose UserEngMaxValue and UserEngMinValue are set by
            // ModifyMinMax.
            this.analogout1hiTextBox.OverrideParameterBounds = true;
            this.analogout1loTextBox.OverrideParameterBounds = true;

            // Runs after this page's adjustments, so the base load sees the configured controls.
            base.OnLoad(e);
        }

        /// <summary>
        /// Recomputes the output ranges, which may clamp and rewrite cached values, before the base
        /// validation runs. The combo handlers call this for that side effect and ignore the
        /// result.
        /// </summary>
        public override bool IsPageLegal()
        {
            // Runs before the base check so validation uses the limits for the current output
            // mode.
            ModifyMinMax();
            return base.IsPageLegal();
        }

        /// <summary>
        /// Writes the parameter-bound controls through the base class, then P341 and, if its combo
        /// is enabled, P340. Each result is added into one WriteResult.
        /// </summary>
        public override RADrvWizardControls.WriteResult ApplyChanges()
        {
            // A page that was never loaded returns an empty result and writes nothing.
            if (!this.WizardPageLoaded)
                return new RADrvWizardControls.WriteResult();

            // The bound hi, lo, selection and setpoint parameters are written first.
            RADrvWizardControls.WriteResult writeResult = base.ApplyChanges();

            // Major errors stop the sequence before P341 and P340 are touched.
            if (writeResult.HasMajorErrors)
            {
                return writeResult;
            }

            // Rebuilds P341 from its cached engineering string by replacing the last character
            // with the absolute index. For example, "10" with index 1 becomes "11".
            string engValue = ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 341).piEng.strEngValue;
            engValue = engValue.Substring(0, engValue.Length - 1) + this.absoluteComboBox.SelectedIndex.ToString();
            // The rebuilt string is written to P341 on this page's port, and its result is added
            // to the running total.
            writeResult += this.Wizard.WriteStringValueToParameter(engValue, 341, this.portNumber, false);

            if (writeResult.HasMajorErrors)
            {
                return writeResult;
            }

            // False only when OnLoad disabled the combo for family code 48, so that family never
            // writes P340.
            if (outputmodeComboBox.Enabled)
            {

                // Same last-character splice as P341, using the output-mode index.
                string engValue2 = ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 340).piEng.strEngValue;
                engValue2 = engValue2.Substring(0, engValue2.Length - 1) + this.outputmodeComboBox.SelectedIndex.ToString();
                writeResult += this.Wizard.WriteStringValueToParameter(engValue2, 340, this.portNumber, false);
            }
            return writeResult;
        }

        /// <summary>
        /// Lists what ApplyChanges would write: the base class's changes, then the spliced P341
        /// value, then P340 when its combo is enabled. The strings are built exactly as in
        /// ApplyChanges so the preview matches the write.
        /// </summary>
        public override System.Collections.ArrayList GetPendingChanges()
        {
            System.Collections.ArrayList pendingChanges = new System.Collections.ArrayList();

            pendingChanges.AddRange(base.GetPendingChanges());

            string engValue = ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 341).piEng.strEngValue;
            engValue = engValue.Substring(0, engValue.Length - 1) + this.absoluteComboBox.SelectedIndex.ToString();
            // The wizard compares the rebuilt string with the device value and returns the
            // resulting entries for P341.
            pendingChanges.AddRange(((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetPendingChangesForParameter(341, engValue, this.portNumber));

            // Mirrors the condition in ApplyChanges, so a disabled mode combo adds no P340
            // entries.
            if (outputmodeComboBox.Enabled)
            {

                string engValue2 = ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 340).piEng.strEngValue;
                engValue2 = engValue2.Substring(0, engValue2.Length - 1) + this.outputmodeComboBox.SelectedIndex.ToString();
                pendingChanges.AddRange(((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetPendingChangesForParameter(340, engValue2, this.portNumber));
            }

            return pendingChanges;
        }

        /// <summary>
        /// Loads the absolute combo from the cached P341 value, lets the base load the bound
        /// controls, then syncs the setpoint controls.
        /// </summary>
        public override void InitializePageParameters()
        {

            // The cached P341 integer modulo 2 gives the index, so an odd value selects item 1.
            // The index change runs absoluteComboBox_SelectedIndexChanged.
            this.absoluteComboBox.SelectedIndex = System.Convert.ToByte(((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 341).pi.nValue % 2);

            base.InitializePageParameters();
            // Called directly with null arguments, which the handler ignores. This enables or
            // disables the setpoint controls for the selection just loaded.
            analogout1selectComboBox_SelectedIndexChanged(null, null);
        }

        protected void SetMinMax(ref RADrvWizardControls.ParameterTextBox myTextBox, System.String newMax, System.String newMin)
        {
            // Boxes without a parameter number above zero are skipped, including the setpoint box
            // until OnLoad gives it 377.
            if (myTextBox.ParameterNumber > 0)
            {
                if (System.Convert.ToDouble(((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > System.Convert.ToDouble(newMax))
                {
                    ((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(My.Resources.PF70_PF70EC_AnalogOut_Page2.NewMaxChange, ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
                    // Example: in 0–10 mode a cached "12.50" exceeds "10.00". The error provider
                    // shows the message, and both the text and the cache become "10.00".
                    myTextBox.Text = newMax;
                    ((RADrvWizardControls.RADrvAPIForm)this.Wizard).SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMax);
                }
                else if (System.Convert.ToDouble(((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < System.Convert.ToDouble(newMin))
                {
                    ((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(My.Resources.PF70_PF70EC_AnalogOut_Page2.NewMinChange, ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
                    // A value below the minimum is raised to it the same way, with the
                    // minimum-change message.
                    myTextBox.Text = newMin;
                    ((RADrvWizardControls.RADrvAPIForm)this.Wizard).SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMin);
                }
                // The limits are installed whether or not the value needed clamping.
                myTextBox.UserEngMaxValue = newMax;
                myTextBox.UserEngMinValue = newMin;
            }
        }

        /// <summary>
        /// Picks the range from the output-mode index and applies it to the hi, lo and setpoint
        /// boxes through SetMinMax. Index 0 uses 0 to 10 and index 1 uses 0 to 20. Any other index,
        /// such as -1 when nothing is selected, changes nothing.
        /// </summary>
        protected void ModifyMinMax()
        {

            // SetMinMax takes its box by ref, so each property is read into this local and the
            // local is assigned back afterwards.
            RADrvWizardControls.ParameterTextBox tmpTextBox;
            if (this.outputmodeComboBox.SelectedIndex == 0)
            {
                tmpTextBox = this.analogout1hiTextBox;
                // The limits are built as text with the culture's separator. With a comma
                // separator, for example, they read "10,00" and "0,00".
                this.SetMinMax(ref tmpTextBox, "10" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
                this.analogout1hiTextBox = tmpTextBox;

                tmpTextBox = this.analogout1loTextBox;
                this.SetMinMax(ref tmpTextBox, "10" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
                this.analogout1loTextBox = tmpTextBox;

                tmpTextBox = this.analogout1setpointTextBox;
                this.SetMinMax(ref tmpTextBox, "10" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
                this.analogout1setpointTextBox = tmpTextBox;
            }
            else if (this.outputmodeComboBox.SelectedIndex == 1)
            {
                tmpTextBox = this.analogout1hiTextBox;
                // The same three boxes get the 0–20 range in mode 1.
                this.SetMinMax(ref tmpTextBox, "20" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
                this.analogout1hiTextBox = tmpTextBox;

                tmpTextBox = this.analogout1loTextBox;
                this.SetMinMax(ref tmpTextBox, "20" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
                this.analogout1loTextBox = tmpTextBox;

                tmpTextBox = this.analogout1setpointTextBox;
                this.SetMinMax(ref tmpTextBox, "20" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00", "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");
                this.analogout1setpointTextBox = tmpTextBox;
            }

        }

        /// <summary>
        /// Once the page is loaded, an absolute-combo change marks the page dirty and writes the
        /// spliced P341 string into the cache. Before loading, the cache is left alone. Range
        /// checking runs in both cases.
        /// </summary>
        protected void absoluteComboBox_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            if (this.WizardPageLoaded)
            {
                this.Dirty = true;
                // Same last-character replacement that ApplyChanges and GetPendingChanges use for
                // P341.
                string engValue = ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 341).piEng.strEngValue;
                engValue = engValue.Substring(0, engValue.Length - 1) + this.absoluteComboBox.SelectedIndex.ToString();
                ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 341).SetValue(engValue);
            }
            // Run even during loading, so ranges and clamping follow every index change.
            this.IsPageLegal();
        }

        /// <summary>
        /// Handles an output-mode change in three steps. It updates the cached P340 once the page
        /// is loaded, switches the three unit labels, then recomputes ranges and re-checks the
        /// page.
        /// </summary>
        protected void outputmodeComboBox_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            if (this.WizardPageLoaded)
            {
                this.Dirty = true;
                // Splices the new mode index into the last character of the cached P340 string, as
                // ApplyChanges does.
                string engValue = ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 340).piEng.strEngValue;
                engValue = engValue.Substring(0, engValue.Length - 1) + this.outputmodeComboBox.SelectedIndex.ToString();
                ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, 340).SetValue(engValue);
            }
            if ((this.outputmodeComboBox.SelectedIndex == 0))
            {
                // Index 0 shows the volts abbreviation next to hi, lo and setpoint.
                this.analog1outhiLabel2.Text = My.Resources.PF70_PF70EC_AnalogOut_Page2.VoltsAbbreviation;
                this.analog1outloLabel2.Text = My.Resources.PF70_PF70EC_AnalogOut_Page2.VoltsAbbreviation;
                this.analogout1setpointLabel2.Text = My.Resources.PF70_PF70EC_AnalogOut_Page2.VoltsAbbreviation;
            }
            else if ((this.outputmodeComboBox.SelectedIndex == 1))
            {
                // Index 1 shows the milliamp abbreviation on the same three labels.
                this.analog1outhiLabel2.Text = My.Resources.PF70_PF70EC_AnalogOut_Page2.mAmpsAbbreviation;
                this.analog1outloLabel2.Text = My.Resources.PF70_PF70EC_AnalogOut_Page2.mAmpsAbbreviation;
                this.analogout1setpointLabel2.Text = My.Resources.PF70_PF70EC_AnalogOut_Page2.mAmpsAbbreviation;
            }

            // Runs after the cache update, so clamping compares against the limits of the newly
            // chosen mode.
            ModifyMinMax();
            this.IsPageLegal();
        }

        /// <summary>
        /// Enables the setpoint box and its two labels only when the selected item's EnumValue
        /// equals 24 and the setpoint box is visible. Any other selection disables them, and no
        /// selection (index -1) leaves them unchanged.
        /// </summary>
        private void analogout1selectComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.analogout1selectComboBox.SelectedIndex >= 0)
            {
                // Reads EnumValue from SelectedItem by late-bound lookup, compares it to 24 by
                // object equality, and ANDs the result with the box's visibility.
                if (System.Convert.ToBoolean(Microsoft.VisualBasic.CompilerServices.Operators.AndObject(Microsoft.VisualBasic.CompilerServices.Operators.CompareObjectEqual(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(this.analogout1selectComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), 24, false), this.analogout1setpointTextBox.Visible)))
                {
                    this.analogout1setpointTextBox.Enabled = true;
                    this.analogout1setpointLabel.Enabled = true;
                    this.analogout1setpointLabel2.Enabled = true;
                }
                else
                {
                    this.analogout1setpointTextBox.Enabled = false;
                    this.analogout1setpointLabel.Enabled = false;
                    this.analogout1setpointLabel2.Enabled = false;
                }
            }
        }

    }

}
