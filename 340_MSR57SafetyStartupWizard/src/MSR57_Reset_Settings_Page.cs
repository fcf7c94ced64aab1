/*
 * Presents two radio-button groups that edit cached drive parameters 22 and 23 held by the wizard
 * form, and hides or shows them according to parameter 21. OnLoad sets tooltips, subscribes to
 * changes of parameter 21 and calls SetupTabControl, which picks the visible tab and syncs the
 * radio buttons to the cached values. Each CheckedChanged handler writes its own value into the
 * cache and sets Dirty. ApplyChanges writes both cached values through the wizard in a fixed
 * order, and GetPendingChanges reports them. OnPageShow shrinks the tab headers, so tab selection
 * works like swapping panels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;
using System.Runtime.CompilerServices;

namespace MSR57SafetyStartupWizard
{
	public class MSR57_Reset_Settings_Page : WizardPage
    {
        /// <summary>
        /// Parameter numbers used for every cache lookup, write and tooltip here: 21 decides which
        /// tab is shown, and 22 and 23 are the values the two radio groups edit.
        /// </summary>
        private const int Param_SafetyMode = 21;
        private const int Param_ResetType = 22;
        private const int Param_ResetLoop = 23;


        private System.ComponentModel.IContainer components;

        public MSR57_Reset_Settings_Page()
        {
            // This call is required by the designer.
            InitializeComponent();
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
        /// Designer-style property wrappers; each setter is marked Synchronized, so an assignment
        /// runs under a lock on this page instance.
        /// </summary>
        private System.Windows.Forms.Label _Label3;
        internal virtual System.Windows.Forms.Label Label3
        {
            get
            {
                return this._Label3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label3 = value;
            }
        }

        private System.Windows.Forms.GroupBox _ResetTypeGroupBox;
        internal virtual System.Windows.Forms.GroupBox ResetTypeGroupBox
        {
            get
            {
                return this._ResetTypeGroupBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._ResetTypeGroupBox = value;
            }
        }

        private System.Windows.Forms.RadioButton _ResetTypeRadioButton_ManualMonitored;
        internal virtual System.Windows.Forms.RadioButton ResetTypeRadioButton_ManualMonitored
        {
            get
            {
                return this._ResetTypeRadioButton_ManualMonitored;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Detaches the handler from the old button before storing the new one, then
                // attaches it to the new one, so a replaced button stops editing the parameter;
                // removal works with a fresh delegate because delegates with the same target and
                // method compare equal.
                EventHandler handler = new System.EventHandler(ResetTypeRadioButton_ManualMonitored_CheckedChanged);
                if (this._ResetTypeRadioButton_ManualMonitored != null)
                    this._ResetTypeRadioButton_ManualMonitored.CheckedChanged -= handler;
                this._ResetTypeRadioButton_ManualMonitored = value;
                if (this._ResetTypeRadioButton_ManualMonitored != null)
                    this._ResetTypeRadioButton_ManualMonitored.CheckedChanged += handler;
            }
        }

        private System.Windows.Forms.RadioButton _ResetTypeRadioButton_Manual;
        internal virtual System.Windows.Forms.RadioButton ResetTypeRadioButton_Manual
        {
            get
            {
                return this._ResetTypeRadioButton_Manual;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same detach-then-attach pattern; this button's handler writes reset type 1.
                EventHandler handler = new System.EventHandler(ResetTypeRadioButton_Manual_CheckedChanged);
                if (this._ResetTypeRadioButton_Manual != null)
                    this._ResetTypeRadioButton_Manual.CheckedChanged -= handler;
                this._ResetTypeRadioButton_Manual = value;
                if (this._ResetTypeRadioButton_Manual != null)
                    this._ResetTypeRadioButton_Manual.CheckedChanged += handler;
            }
        }

        private System.Windows.Forms.RadioButton _ResetTypeRadioButton_Automatic;
        internal virtual System.Windows.Forms.RadioButton ResetTypeRadioButton_Automatic
        {
            get
            {
                return this._ResetTypeRadioButton_Automatic;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same pattern; this handler writes reset type 0, and InitializeComponent checks
                // this button by default, which already fires the handler at construction.
                EventHandler handler = new System.EventHandler(ResetTypeRadioButton_Automatic_CheckedChanged);
                if (this._ResetTypeRadioButton_Automatic != null)
                    this._ResetTypeRadioButton_Automatic.CheckedChanged -= handler;
                this._ResetTypeRadioButton_Automatic = value;
                if (this._ResetTypeRadioButton_Automatic != null)
                    this._ResetTypeRadioButton_Automatic.CheckedChanged += handler;
            }
        }

        private System.Windows.Forms.GroupBox _ResetLoopGroupBox;
        internal virtual System.Windows.Forms.GroupBox ResetLoopGroupBox
        {
            get
            {
                return this._ResetLoopGroupBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._ResetLoopGroupBox = value;
            }
        }

        private System.Windows.Forms.RadioButton _ResetLoopRadioButton_QualifiedbyRLIn;
        internal virtual System.Windows.Forms.RadioButton ResetLoopRadioButton_QualifiedbyRLIn
        {
            get
            {
                return this._ResetLoopRadioButton_QualifiedbyRLIn;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same pattern; this button's handler writes reset loop value 1.
                EventHandler handler = new System.EventHandler(ResetLoopRadioButton_QualifiedbyRLIn_CheckedChanged);
                if (this._ResetLoopRadioButton_QualifiedbyRLIn != null)
                    this._ResetLoopRadioButton_QualifiedbyRLIn.CheckedChanged -= handler;
                this._ResetLoopRadioButton_QualifiedbyRLIn = value;
                if (this._ResetLoopRadioButton_QualifiedbyRLIn != null)
                    this._ResetLoopRadioButton_QualifiedbyRLIn.CheckedChanged += handler;
            }
        }

        private System.Windows.Forms.RadioButton _ResetLoopRadioButton_AlwaysQualified;
        internal virtual System.Windows.Forms.RadioButton ResetLoopRadioButton_AlwaysQualified
        {
            get
            {
                return this._ResetLoopRadioButton_AlwaysQualified;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same pattern; this handler writes reset loop value 0 and also fires during
                // InitializeComponent, because the button starts checked.
                EventHandler handler = new System.EventHandler(ResetLoopRadioButton_AlwaysQualified_CheckedChanged);
                if (this._ResetLoopRadioButton_AlwaysQualified != null)
                    this._ResetLoopRadioButton_AlwaysQualified.CheckedChanged -= handler;
                this._ResetLoopRadioButton_AlwaysQualified = value;
                if (this._ResetLoopRadioButton_AlwaysQualified != null)
                    this._ResetLoopRadioButton_AlwaysQualified.CheckedChanged += handler;
            }
        }

        private System.Windows.Forms.TabControl _PageTabs;
        internal virtual System.Windows.Forms.TabControl PageTabs
        {
            get
            {
                return this._PageTabs;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._PageTabs = value;
            }
        }

        private System.Windows.Forms.TabPage _DisabledTabControl;
        internal virtual System.Windows.Forms.TabPage DisabledTabControl
        {
            get
            {
                return this._DisabledTabControl;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._DisabledTabControl = value;
            }
        }

        private System.Windows.Forms.TabPage _EnabledTabControl;
        internal virtual System.Windows.Forms.TabPage EnabledTabControl
        {
            get
            {
                return this._EnabledTabControl;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._EnabledTabControl = value;
            }
        }

        private System.Windows.Forms.Label _Label2;
        internal virtual System.Windows.Forms.Label Label2
        {
            get
            {
                return this._Label2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label2 = value;
            }
        }

        private System.Windows.Forms.Label _Label1;
        internal virtual System.Windows.Forms.Label Label1
        {
            get
            {
                return this._Label1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label1 = value;
            }
        }

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MSR57_Reset_Settings_Page));
            this.Label1 = new System.Windows.Forms.Label();
            this.ResetTypeGroupBox = new System.Windows.Forms.GroupBox();
            this.ResetTypeRadioButton_ManualMonitored = new System.Windows.Forms.RadioButton();
            this.ResetTypeRadioButton_Manual = new System.Windows.Forms.RadioButton();
            this.ResetTypeRadioButton_Automatic = new System.Windows.Forms.RadioButton();
            this.ResetLoopGroupBox = new System.Windows.Forms.GroupBox();
            this.ResetLoopRadioButton_QualifiedbyRLIn = new System.Windows.Forms.RadioButton();
            this.ResetLoopRadioButton_AlwaysQualified = new System.Windows.Forms.RadioButton();
            this.PageTabs = new System.Windows.Forms.TabControl();
            this.DisabledTabControl = new System.Windows.Forms.TabPage();
            this.Label2 = new System.Windows.Forms.Label();
            this.EnabledTabControl = new System.Windows.Forms.TabPage();
            this.Label3 = new System.Windows.Forms.Label();
            this.ResetTypeGroupBox.SuspendLayout();
            this.ResetLoopGroupBox.SuspendLayout();
            this.PageTabs.SuspendLayout();
            this.DisabledTabControl.SuspendLayout();
            this.EnabledTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // Label1
            // 
            this.Label1.AccessibleDescription = null;
            this.Label1.AccessibleName = null;
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            // 
            // ResetTypeGroupBox
            // 
            this.ResetTypeGroupBox.AccessibleDescription = null;
            this.ResetTypeGroupBox.AccessibleName = null;
            resources.ApplyResources(this.ResetTypeGroupBox, "ResetTypeGroupBox");
            this.ResetTypeGroupBox.BackgroundImage = null;
            this.ResetTypeGroupBox.Controls.Add(this.ResetTypeRadioButton_ManualMonitored);
            this.ResetTypeGroupBox.Controls.Add(this.ResetTypeRadioButton_Manual);
            this.ResetTypeGroupBox.Controls.Add(this.ResetTypeRadioButton_Automatic);
            this.ResetTypeGroupBox.Font = null;
            this.ResetTypeGroupBox.Name = "ResetTypeGroupBox";
            this.ResetTypeGroupBox.TabStop = false;
            // 
            // ResetTypeRadioButton_ManualMonitored
            // 
            this.ResetTypeRadioButton_ManualMonitored.AccessibleDescription = null;
            this.ResetTypeRadioButton_ManualMonitored.AccessibleName = null;
            resources.ApplyResources(this.ResetTypeRadioButton_ManualMonitored, "ResetTypeRadioButton_ManualMonitored");
            this.ResetTypeRadioButton_ManualMonitored.BackgroundImage = null;
            this.ResetTypeRadioButton_ManualMonitored.Font = null;
            this.ResetTypeRadioButton_ManualMonitored.Name = "ResetTypeRadioButton_ManualMonitored";
            this.ResetTypeRadioButton_ManualMonitored.UseVisualStyleBackColor = true;
            // 
            // ResetTypeRadioButton_Manual
            // 
            this.ResetTypeRadioButton_Manual.AccessibleDescription = null;
            this.ResetTypeRadioButton_Manual.AccessibleName = null;
            resources.ApplyResources(this.ResetTypeRadioButton_Manual, "ResetTypeRadioButton_Manual");
            this.ResetTypeRadioButton_Manual.BackgroundImage = null;
            this.ResetTypeRadioButton_Manual.Font = null;
            this.ResetTypeRadioButton_Manual.Name = "ResetTypeRadioButton_Manual";
            this.ResetTypeRadioButton_Manual.UseVisualStyleBackColor = true;
            // 
            // ResetTypeRadioButton_Automatic
            // 
            this.ResetTypeRadioButton_Automatic.AccessibleDescription = null;
            this.ResetTypeRadioButton_Automatic.AccessibleName = null;
            resources.ApplyResources(this.ResetTypeRadioButton_Automatic, "ResetTypeRadioButton_Automatic");
            this.ResetTypeRadioButton_Automatic.BackgroundImage = null;
            this.ResetTypeRadioButton_Automatic.Checked = true;
            this.ResetTypeRadioButton_Automatic.Font = null;
            this.ResetTypeRadioButton_Automatic.Name = "ResetTypeRadioButton_Automatic";
            this.ResetTypeRadioButton_Automatic.TabStop = true;
            this.ResetTypeRadioButton_Automatic.UseVisualStyleBackColor = true;
            // 
            // ResetLoopGroupBox
            // 
            this.ResetLoopGroupBox.AccessibleDescription = null;
            this.ResetLoopGroupBox.AccessibleName = null;
            resources.ApplyResources(this.ResetLoopGroupBox, "ResetLoopGroupBox");
            this.ResetLoopGroupBox.BackgroundImage = null;
            this.ResetLoopGroupBox.Controls.Add(this.ResetLoopRadioButton_QualifiedbyRLIn);
            this.ResetLoopGroupBox.Controls.Add(this.ResetLoopRadioButton_AlwaysQualified);
            this.ResetLoopGroupBox.Font = null;
            this.ResetLoopGroupBox.Name = "ResetLoopGroupBox";
            this.ResetLoopGroupBox.TabStop = false;
            // 
            // ResetLoopRadioButton_QualifiedbyRLIn
            // 
            this.ResetLoopRadioButton_QualifiedbyRLIn.AccessibleDescription = null;
            this.ResetLoopRadioButton_QualifiedbyRLIn.AccessibleName = null;
            resources.ApplyResources(this.ResetLoopRadioButton_QualifiedbyRLIn, "ResetLoopRadioButton_QualifiedbyRLIn");
            this.ResetLoopRadioButton_QualifiedbyRLIn.BackgroundImage = null;
            this.ResetLoopRadioButton_QualifiedbyRLIn.Font = null;
            this.ResetLoopRadioButton_QualifiedbyRLIn.Name = "ResetLoopRadioButton_QualifiedbyRLIn";
            this.ResetLoopRadioButton_QualifiedbyRLIn.UseVisualStyleBackColor = true;
            // 
            // ResetLoopRadioButton_AlwaysQualified
            // 
            this.ResetLoopRadioButton_AlwaysQualified.AccessibleDescription = null;
            this.ResetLoopRadioButton_AlwaysQualified.AccessibleName = null;
            resources.ApplyResources(this.ResetLoopRadioButton_AlwaysQualified, "ResetLoopRadioButton_AlwaysQualified");
            this.ResetLoopRadioButton_AlwaysQualified.BackgroundImage = null;
            this.ResetLoopRadioButton_AlwaysQualified.Checked = true;
            this.ResetLoopRadioButton_AlwaysQualified.Font = null;
            this.ResetLoopRadioButton_AlwaysQualified.Name = "ResetLoopRadioButton_AlwaysQualified";
            this.ResetLoopRadioButton_AlwaysQualified.TabStop = true;
            this.ResetLoopRadioButton_AlwaysQualified.UseVisualStyleBackColor = true;
            // 
            // PageTabs
            // 
            this.PageTabs.AccessibleDescription = null;
            this.PageTabs.AccessibleName = null;
            resources.ApplyResources(this.PageTabs, "PageTabs");
            this.PageTabs.BackgroundImage = null;
            this.PageTabs.Controls.Add(this.DisabledTabControl);
            this.PageTabs.Controls.Add(this.EnabledTabControl);
            this.PageTabs.Font = null;
            this.PageTabs.Name = "PageTabs";
            this.PageTabs.SelectedIndex = 0;
            this.PageTabs.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            // 
            // DisabledTabControl
            // 
            this.DisabledTabControl.AccessibleDescription = null;
            this.DisabledTabControl.AccessibleName = null;
            resources.ApplyResources(this.DisabledTabControl, "DisabledTabControl");
            this.DisabledTabControl.BackgroundImage = null;
            this.DisabledTabControl.Controls.Add(this.Label2);
            this.DisabledTabControl.Font = null;
            this.DisabledTabControl.Name = "DisabledTabControl";
            this.DisabledTabControl.UseVisualStyleBackColor = true;
            // 
            // Label2
            // 
            this.Label2.AccessibleDescription = null;
            this.Label2.AccessibleName = null;
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Font = null;
            this.Label2.Name = "Label2";
            // 
            // EnabledTabControl
            // 
            this.EnabledTabControl.AccessibleDescription = null;
            this.EnabledTabControl.AccessibleName = null;
            resources.ApplyResources(this.EnabledTabControl, "EnabledTabControl");
            this.EnabledTabControl.BackgroundImage = null;
            this.EnabledTabControl.Controls.Add(this.Label3);
            this.EnabledTabControl.Controls.Add(this.ResetLoopGroupBox);
            this.EnabledTabControl.Controls.Add(this.ResetTypeGroupBox);
            this.EnabledTabControl.Font = null;
            this.EnabledTabControl.Name = "EnabledTabControl";
            this.EnabledTabControl.UseVisualStyleBackColor = true;
            // 
            // Label3
            // 
            this.Label3.AccessibleDescription = null;
            this.Label3.AccessibleName = null;
            resources.ApplyResources(this.Label3, "Label3");
            this.Label3.Font = null;
            this.Label3.Name = "Label3";
            // 
            // MSR57_Reset_Settings_Page
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.PageTabs);
            this.Controls.Add(this.Label1);
            this.Font = null;
            this.Name = "MSR57_Reset_Settings_Page";
            this.ResetTypeGroupBox.ResumeLayout(false);
            this.ResetTypeGroupBox.PerformLayout();
            this.ResetLoopGroupBox.ResumeLayout(false);
            this.ResetLoopGroupBox.PerformLayout();
            this.PageTabs.ResumeLayout(false);
            this.DisabledTabControl.ResumeLayout(false);
            this.DisabledTabControl.PerformLayout();
            this.EnabledTabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#region Methods

		/// <summary>
		/// In design mode only base.OnLoad runs, skipping every cast of Wizard to RADrvAPIForm and
		/// every cache lookup below.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			if (DesignMode == true)
			{
				base.OnLoad(e);
				return;
			}

			//WizardToolTip
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(ResetTypeGroupBox, "[" + Param_ResetType.ToString() + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetType).pi.strName + "]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(ResetTypeRadioButton_Automatic, "[" + Param_ResetType.ToString() + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetType).pi.strName + "]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(ResetTypeRadioButton_Manual, "[" + Param_ResetType.ToString() + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetType).pi.strName + "]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(ResetTypeRadioButton_ManualMonitored, "[" + Param_ResetType.ToString() + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetType).pi.strName + "]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(ResetLoopGroupBox, "[" + Param_ResetLoop.ToString() + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetLoop).pi.strName + "]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(ResetLoopRadioButton_AlwaysQualified, "[" + Param_ResetLoop.ToString() + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetLoop).pi.strName + "]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(ResetLoopRadioButton_QualifiedbyRLIn, "[" + Param_ResetLoop.ToString() + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetLoop).pi.strName + "]");

			((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).ParameterValueChangeEvent += new ParameterValueEventHandler(ChangeEventSafetyMode);
			// Read after the change handler is attached, so the initial tab choice uses the
			// current cached value and later changes reach SetupTabControl through
			// ChangeEventSafetyMode.
			int SafetyModeValue = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).InternalValue;

			SetupTabControl(SafetyModeValue);

			// base.OnLoad runs last, after the tab and radio buttons already reflect the cached
			// values.
			base.OnLoad(e);
		}

		public override WriteResult ApplyChanges()
		{
			// A page that never loaded returns an empty WriteResult and writes nothing.
			if (WizardPageLoaded == false) return new WriteResult();

			// Base-class changes are written first; a major error there returns before either
			// parameter on this page is written.
			WriteResult wr = base.ApplyChanges();
			if (wr.HasMajorErrors == true)
			{
				return wr;
			}

		// The cached internal value is turned into text and parsed back as a long for the write,
		// e.g. 2 becomes "2" and then 2L; the result is merged into wr with +=.
		string CachedResetType = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetType).InternalValue.ToString();
			wr += ((RADrvAPIForm)Wizard).WriteInternalValueToParameter(long.Parse(CachedResetType), Param_ResetType);
			if (wr.HasMajorErrors == true)
			{
				return wr;
			}

            // Reset loop is written second, and only if the reset type write added no major error.
            string CachedResetLoop = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetLoop).InternalValue.ToString();
            wr += ((RADrvAPIForm)Wizard).WriteInternalValueToParameter(long.Parse(CachedResetLoop), Param_ResetLoop);
            if (wr.HasMajorErrors == true)
            {
                return wr;
            }

            // Dirty is cleared only when the merged result has no errors of any kind, so a result
            // with minor errors is returned while the page stays dirty.
            if (wr.HasAnyErrors == false)
			{
				Dirty = false;
			}
			return wr;
		}

		/// <summary>
		/// Lists the base class's pending changes first, then one entry set per parameter, built
		/// from the cached engineering-value text of 22 and then 23.
		/// </summary>
		public override System.Collections.ArrayList GetPendingChanges()
		{
			System.Collections.ArrayList al = new System.Collections.ArrayList();

            al.AddRange(base.GetPendingChanges());

			al.AddRange(((RADrvAPIForm)Wizard).GetPendingChangesForParameter(Param_ResetType, ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetType).piEng.strEngValue));
			al.AddRange(((RADrvAPIForm)Wizard).GetPendingChangesForParameter(Param_ResetLoop, ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetLoop).piEng.strEngValue));

			return al;
		}

		public override void OnPageShow()
		{
			base.OnPageShow();
			if (DesignMode == false)
			{
				// With the designer's Fixed size mode, a header height of 1 pixel leaves the tabs
				// practically invisible, so only SelectTab in SetupTabControl switches between
				// them.
				PageTabs.ItemSize = new System.Drawing.Size(0, 1);
			}
		}

		/// <summary>
		/// Checked is tested because CheckedChanged also fires on the button losing selection. The
		/// write happens only when the cached value differs, so syncing buttons to already-cached
		/// values sets no Dirty flag. The Wizard null test covers the event fired while
		/// InitializeComponent checks this button.
		/// </summary>
		private void ResetTypeRadioButton_Automatic_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if ((Wizard != null) && ResetTypeRadioButton_Automatic.Checked && ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetType).InternalValue != 0)
			{
				((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetType).SetInternalValue(0);
				Dirty = true;
			}
		}

		/// <summary>
		/// Writes reset type 1 under the same checked, differing-value and Wizard tests.
		/// </summary>
		private void ResetTypeRadioButton_Manual_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if ((Wizard != null) && ResetTypeRadioButton_Manual.Checked && ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetType).InternalValue != 1)
			{
				((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetType).SetInternalValue(1);
				Dirty = true;
			}
		}

		/// <summary>
		/// Writes reset type 2 under the same tests.
		/// </summary>
		private void ResetTypeRadioButton_ManualMonitored_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if ((Wizard != null) && ResetTypeRadioButton_ManualMonitored.Checked && ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetType).InternalValue != 2)
			{
				((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetType).SetInternalValue(2);
				Dirty = true;
			}
		}

		/// <summary>
		/// Writes reset loop 0 under the same tests; this button is also checked by default in
		/// InitializeComponent.
		/// </summary>
		private void ResetLoopRadioButton_AlwaysQualified_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if ((Wizard != null) && ResetLoopRadioButton_AlwaysQualified.Checked && ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetLoop).InternalValue != 0)
			{
				((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetLoop).SetInternalValue(0);
				Dirty = true;
			}
		}

		/// <summary>
		/// Writes reset loop 1 under the same tests.
		/// </summary>
		private void ResetLoopRadioButton_QualifiedbyRLIn_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if ((Wizard != null) && ResetLoopRadioButton_QualifiedbyRLIn.Checked && ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetLoop).InternalValue != 1)
			{
				((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetLoop).SetInternalValue(1);
				Dirty = true;
			}
		}

		/// <summary>
		/// Raised by the cached parameter 21 after OnLoad subscribes; re-runs the tab choice with
		/// the new internal value.
		/// </summary>
		private void ChangeEventSafetyMode(object sender, ParameterValueEventArgs e)
		{
			SetupTabControl(e.InternalValue);
		}

		private void SetupTabControl(int SafetyModeValue)
		{
			// A value of 0 shows the label-only tab and returns without touching the radio
			// buttons; any other value, e.g. 1 or 2, shows the tab with both groups and resyncs
			// them.
			if (SafetyModeValue == 0)
			{
				PageTabs.SelectTab(DisabledTabControl);
				return;
			}
			else
			{
				PageTabs.SelectTab(EnabledTabControl);
			}

		// Values are compared as decimal text against "0", "1" and "2"; e.g. internal value 1
		// becomes "1", which matches the second branch and checks Manual.
		string CachedResetType = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetType).InternalValue.ToString();
            string CachedResetLoop = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_ResetLoop).InternalValue.ToString();

            string switchExpr1 = CachedResetType;
			if (string.Compare(switchExpr1, 0.ToString(), false) == 0)
			{
				// Checking a button that was not already checked fires its CheckedChanged handler,
				// but that handler writes nothing here, because the cache already holds the
				// matching value.
				ResetTypeRadioButton_Automatic.Checked = true;
			}
			else if (string.Compare(switchExpr1, 1.ToString(), false) == 0)
			{
				ResetTypeRadioButton_Manual.Checked = true;
			}
			else if (string.Compare(switchExpr1, 2.ToString(), false) == 0)
			{
				ResetTypeRadioButton_ManualMonitored.Checked = true;
			}
			else
			{
				// Any other reset type, e.g. 5, falls back to Automatic; if that button was not
				// already checked, its handler then writes 0 into the cache and marks the page
				// Dirty, because 5 differs from 0.
				ResetTypeRadioButton_Automatic.Checked = true;
			}

			string switchExpr2 = CachedResetLoop;
			if (string.Compare(switchExpr2, 0.ToString(), false) == 0)
			{
				ResetLoopRadioButton_AlwaysQualified.Checked = true;
			}
			else if (string.Compare(switchExpr2, 1.ToString(), false) == 0)
			{
				ResetLoopRadioButton_QualifiedbyRLIn.Checked = true;
			}
			else
			{
				// Any reset loop other than 0 or 1, e.g. 3, falls back to AlwaysQualified; if that
				// button was not already checked, its handler writes 0 and sets Dirty.
				ResetLoopRadioButton_AlwaysQualified.Checked = true;
			}

		}

		#endregion

	}
}
