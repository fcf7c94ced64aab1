#region Using directives

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;

#endregion

namespace PF40StepLogicWizard
{
	// The SupportedClientVersionAttributes is optional.  If you don't need the
	// ClientVersion do not include it.
	[SupportedClientVersionAttribute("5.02,-1,-1,1.00")]
	[SupportedProtocolsAttribute(ProtocolFlags.DSI_Single_Drive | ProtocolFlags.DSI_Multi_Drive)]
	[SupportedClientLevelsAttribute(ClientLevelFlags.All)]
	[WizardType(WizardTypes.Application)]
	[WizardDescTipAttribute("PF40VelocityStepLogicWizard.Properties.Resources", typeof(PF40StepLogicWizard))]


	/// <summary>
	/// Summary description for Wizard.
	/// </summary>
	public class PF40StepLogicWizard : RADrvWizardControls.TreeWizardForm
	{
		/// <summary>
		/// Parameter numbers for step 0. Step n uses the base plus n, so step 7 speed is 77, time
		/// is 157 and logic is 147.
		/// </summary>
		public static int m_Stp0SpeedParam = 70; // Logic - Step 0 Speed Param;
		public static int m_Stp0TimeParam = 150; // Logic - Step 0 Time Param;
		public static int m_Stp0LogicParam = 140; // Logic - Step 0 Logic Param;

		private System.ComponentModel.IContainer components;

		#region Public Members
		/// <summary>
		/// if dependent upon subsequence, I want to be able to get direct access 
		/// to the Step Speed and Time parms of these objects from subsequent Wizard Pages
		/// </summary>
		public ArrayList m_StepInfoArray;
		#endregion
		#region Protected Members
		// Describe your protected(Private) data members here.
		protected double m_accel1;
		protected double m_decel1;
		protected double m_accel2;
		protected double m_decel2;
		protected int m_LastActiveTab;
		protected double m_max_frequency;
		public DeviceAccess m_DeviceAccess;		//need these for Common Settings
		public int m_Port;

		#endregion
		#region Public Property Methods
		/// <summary>
		/// This string is displayed as a description for the wizard. 
		/// </summary>	
		public string WizardDescription
		{
			get { return My.Resources.Resources.WizardDescription;}
		}

		/// <summary>
		/// This string contains the tooltips that will be displayed by the Wizard.  
		/// If there are toops tips in the Description parameter, such as the navigation buttons, 
		/// they will also display because the string is appended to the Wizards default WizardStrings.WizardToolTips string.
		/// </summary>
		public string WizardToolTips
		{
			get { return  My.Resources.Resources.WizardToolTips;}
		}

		#region Public Property Methods for the Member(s)
		public double Accel1
		{
			set
			{
				m_accel1 = value;
			}
			get
			{
				return m_accel1;
			}

		}

		public double Accel2
		{
			set
			{
				m_accel2 = value;
			}
			get
			{
				return m_accel2;
			}

		}

		public double Decel1
		{
			set
			{
				m_decel1 = value;
			}
			get
			{
				return m_decel1;
			}

		}

		public double Decel2
		{
			set
			{
				m_decel2 = value;
			}
			get
			{
				return m_decel2;
			}

		}

		public int LastActiveTab
		{
			set
			{
				m_LastActiveTab = value;
			}
			get
			{
				return m_LastActiveTab;
			}

		}
				
		public double MaxFreq
		{
			set
			{
				m_max_frequency = value; 
			}
			get
			{
				return m_max_frequency;
			}
		}

		// return param #
		public Int32 Step0TimeParam
		{
			get
			{
				return m_Stp0TimeParam;
			}
		}

		public Int32 Step0LogicParam
		{
			get
			{
				return m_Stp0LogicParam;
			}
		}

		public Int32 Step0SpeedParam
		{
			get 
			{ 
				return m_Stp0SpeedParam; 
			}
		}



		#endregion
		#region Private Property Methods for the Me



		#endregion
		#region Protected Property Methods for the Members



		#endregion
		#endregion

		#region Public Member Functions

        public PF40StepLogicWizard(DeviceAccess da)
			: base(da)
		{
			//
			// Required when using the Windows Forms Designer
			//
            this.InitializeComponent();

			this.m_DeviceAccess = da;
			// The port is read once here and kept for the common settings page.
			this.m_DeviceAccess.GetPortValue(out m_Port);

			// Add each step for the tree view
			WizardPage pg = new WelcomePage();
			pg.Tag = 0;
			AddPage(pg); 

			pg = new CommonSettings(this);
			pg.Tag = 1;
			AddPage(pg);

			// Created after the first two pages but before the step pages, whose constructors
			// receive this wizard and may reach the list through it.
			m_StepInfoArray = new ArrayList(); // store that our step info can be accessed statically

			String pageTitle;
			int stepNum = 0;
			// Eight step pages are built, so step n gets Tag n+2 (2 through 9). The AfterSelect
			// handler relies on that range to tell step pages from the others.
			for(stepNum = 0; stepNum < 8; stepNum++)
			{
				// add the necessary pages
				pageTitle = string.Format(My.Resources.Resources.StepX, stepNum);
				// Each page receives its own parameter numbers, for example step 3 gets 73, 153
				// and 143.
				pg = new StepLogicPage(this, 
										pageTitle,
										m_Stp0SpeedParam + stepNum,
										m_Stp0TimeParam + stepNum,
										m_Stp0LogicParam + stepNum);
				pg.TreeItemText = pageTitle;
				pg.Tag = stepNum+2;
				AddPage(pg);
			}

			pg = new RADrvWizardControls.PendingChangesPage();
			// After the loop stepNum is 8, so this page gets Tag 10. That keeps it outside the 2
			// to 9 range that marks step pages.
			pg.Tag = stepNum+2;
			AddPage(pg);
			// Steps may be left unvisited, so finishing does not warn about uncompleted steps.
			WarnIfStepsNotCompleted = false; // don't all have to complete

			this.wizNavTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.wizNavTreeView_AfterSelect);
		}
		#endregion

		#region Private Member Functions

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF40StepLogicWizard));
			this.treePagePanel.SuspendLayout();
			this.wizNavTreeViewPanel.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// cancelBtn
			// 
			this.wizardToolTip.SetToolTip(this.cancelBtn, resources.GetString("cancelBtn.ToolTip"));
            // 
            // hlpButton
            // 
            this.wizardToolTip.SetToolTip(this.hlpButton, resources.GetString("hlpButton.ToolTip"));
			// 
			// nextButton
			// 
			this.wizardToolTip.SetToolTip(this.nextButton, resources.GetString("nextButton.ToolTip"));
			// 
			// finishButton
			// 
			this.wizardToolTip.SetToolTip(this.finishButton, resources.GetString("finishButton.ToolTip"));
			// 
			// wizNavTreeView
			// 
			this.wizNavTreeView.LineColor = System.Drawing.Color.Black;
			// 
			// backButton
			// 
			this.wizardToolTip.SetToolTip(this.backButton, resources.GetString("backButton.ToolTip"));
			// 
			// wizNavTreeViewImageList
			// 
			this.wizNavTreeViewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("wizNavTreeViewImageList.ImageStream"))) ?? this.wizNavTreeViewImageList.ImageStream;
			this.wizNavTreeViewImageList.Images.SetKeyName(0, "");
			this.wizNavTreeViewImageList.Images.SetKeyName(1, "");
			this.wizNavTreeViewImageList.Images.SetKeyName(2, "");
			this.wizNavTreeViewImageList.Images.SetKeyName(3, "");
			this.wizNavTreeViewImageList.Images.SetKeyName(4, "");
			this.wizNavTreeViewImageList.Images.SetKeyName(5, "");
			this.wizNavTreeViewImageList.Images.SetKeyName(6, "");
			this.wizNavTreeViewImageList.Images.SetKeyName(7, "");
			this.wizNavTreeViewImageList.Images.SetKeyName(8, "");
			this.wizNavTreeViewImageList.Images.SetKeyName(9, "");
			// 
			// PF40StepLogicWizard
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "PF40StepLogicWizard";
			this.treePagePanel.ResumeLayout(false);
			this.wizNavTreeViewPanel.ResumeLayout(false);
			this.buttonPanel.ResumeLayout(false);
			this.buttonPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void wizNavTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Nothing is verified until at least one step info is present.
			if (this.m_StepInfoArray.Count == 0)
				return;

			WizardPage wizPage;
			wizPage = CurrentPage;

			// Tags are set as ints in the constructor. A page without a Tag would throw here.
			string pageSelection = wizPage.Tag.ToString();
			if (pageSelection.Length == 0) return;

			int step = Convert.ToInt32(pageSelection);
			// Only Tags 2 to 9 are step pages. The cast below would fail on the welcome, common
			// settings or pending changes pages.
			if (step < 2 || step > 9) return;

			// The active tab is carried from the last viewed step so every step page opens on the
			// same tab.
			StepLogicPage currentPage = (StepLogicPage) wizPage;
			// reset the active tab
			currentPage.ActiveTab = this.m_LastActiveTab;
		
			// Do the verifications
			currentPage.VerifyStepTime();
			// Time is checked before speed.
			currentPage.VerifyStepSpeed();
		}

		protected override void OnFinish()
		{
			// Cleanup the garbage and wait for pending finalizers before this is the finish.
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();

			// Continue on to the finish
			base.OnFinish ();
		}

		#endregion
	}
}
