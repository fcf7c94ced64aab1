/*
 * Builds a tree wizard with a fixed page order: a welcome page, two common-settings pages, eight
 * step pages, then a pending-changes page. The wizard holds the shared ramp times, maximum
 * frequency and maximum position that the step pages use. Once construction is done, setting
 * MaxFreq makes every StepLogicPage run CalcStepPosTime again. StepInfo holds one step's values
 * and caps its position at its wizard's MaxPosition, so Wizard must be set before StepPosition is
 * read.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;


namespace PF525StepLogicWizard 
{
	[WizardType(WizardTypes.Application),
	 WizardDescTip("PF525_PositionStepLogicWizard.Properties.Resources", typeof(PF525StepLogicWizard)),
	 SupportedClientLevels(ClientLevelFlags.All), 
	 SupportedProtocols(ProtocolFlags.DSI_Single_Drive | ProtocolFlags.DSI_Multi_Drive), 
	 SupportedClientVersion("5.02,-1,-1,3.00")
	]
	public class PF525StepLogicWizard : RADrvWizardControls.TreeWizardForm
	{
		#region Members

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The constructor adds three pages (the welcome page and two common-settings pages) before
		/// the first step page, so the first step page sits at tree index 3.
		/// </summary>
		public readonly int StepsBeforeFirstStepLogicPage = 3;
		public readonly int NumOfSteps = 8;

		public int m_Port;
		public DeviceAccess m_DeviceAccess;
		public int m_CurrentlyActiveStep; 
		public GraphControl m_Graph;
		public ArrayList m_StepInfoArray;
		public int m_LastActiveTab;
		protected bool m_bInitDone;

		protected double m_accel1;
		protected double m_decel1;
		protected double m_accel2;
		protected double m_decel2;
		protected double m_MaxFreq;
		protected double m_MaxPos;

		public string WizardDescription { get { return My.Resources.Resources.WizardDescription; } }
		public string WizardToolTips { get { return My.Resources.Resources.WizardToolTips; } }

		public double MaxFreq 
		{
			get { return m_MaxFreq; }
			set 
			{ 
				m_MaxFreq = value;

				// The flag keeps this loop from calling into step pages while the constructor is
				// still adding pages.
				if (m_bInitDone)
					foreach (WizardPage swp in Pages)
						if (swp.GetType() == typeof(StepLogicPage))
							((StepLogicPage)swp).CalcStepPosTime();
			}
		}

		// The ramp times of the common settings, for the step pages.
		public double Accel1 { get { return m_accel1; } set { m_accel1 = value; } }
		public double Decel1 { get { return m_decel1; } set { m_decel1 = value; } }
		public double Accel2 { get { return m_accel2; } set { m_accel2 = value; } }
		public double Decel2 { get { return m_decel2; } set { m_decel2 = value; } }

		public double MaxPosition 
		{
			get { return m_MaxPos; }
			set 
			{ 
				m_MaxPos = value; 
			}
		}

		#endregion

		#region Constructor

		public PF525StepLogicWizard(ZenmeTro.DeviceAccess da) : base(da) 
		{
			m_bInitDone = false;

			// Required for the designer
			InitializeComponent();

			m_StepInfoArray = new ArrayList();
			m_CurrentlyActiveStep = -2;
			m_DeviceAccess = da;
			m_DeviceAccess.GetPortValue(out m_Port);


            AddPage(new WelcomePage());
			AddPage(new CommonSettingsPage(this));
            AddPage(new CommonSettings2(this));

			for(int i = 0; i < NumOfSteps; i++)
                AddPage(new StepLogicPage(this, i));

			AddPage(new PendingChangesPage());

			WarnIfStepsNotCompleted = false;

			// Only from here on does the MaxFreq setter reach the step pages.
			m_bInitDone = true;
		}

		#endregion

		#region Misc methods

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF525StepLogicWizard));
			this.treePagePanel.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// cancelBtn
			// 
			resources.ApplyResources(this.cancelBtn, "cancelBtn");
			this.wizardToolTip.SetToolTip(this.cancelBtn, resources.GetString("cancelBtn.ToolTip"));
			// 
			// hlpButton
			// 
			this.wizardToolTip.SetToolTip(this.hlpButton, resources.GetString("hlpButton.ToolTip"));
			// 
			// nextButton
			// 
			resources.ApplyResources(this.nextButton, "nextButton");
			this.wizardToolTip.SetToolTip(this.nextButton, resources.GetString("nextButton.ToolTip"));
			// 
			// finishButton
			// 
			resources.ApplyResources(this.finishButton, "finishButton");
			this.wizardToolTip.SetToolTip(this.finishButton, resources.GetString("finishButton.ToolTip"));
			// 
			// treePagePanel
			// 
			resources.ApplyResources(this.treePagePanel, "treePagePanel");
			// 
			// pagePanel
			// 
			resources.ApplyResources(this.pagePanel, "pagePanel");
			// 
			// wizNavTreeViewPanel
			// 
			resources.ApplyResources(this.wizNavTreeViewPanel, "wizNavTreeViewPanel");
			// 
			// wizNavTreeView
			// 
			this.wizNavTreeView.LineColor = System.Drawing.Color.Black;
			this.wizNavTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.wizNavTreeView_AfterSelect);
			// 
			// buttonPanel
			// 
			resources.ApplyResources(this.buttonPanel, "buttonPanel");
			// 
			// buttonPanelTopBorderGroupBox
			// 
			resources.ApplyResources(this.buttonPanelTopBorderGroupBox, "buttonPanelTopBorderGroupBox");
			// 
			// backButton
			// 
			resources.ApplyResources(this.backButton, "backButton");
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
			this.wizNavTreeViewImageList.Images.SetKeyName(10, "");
			// 
			// applyButton
			// 
			resources.ApplyResources(this.applyButton, "applyButton");
			this.wizardToolTip.SetToolTip(this.applyButton, resources.GetString("applyButton.ToolTip"));
			// 
			// PF525StepLogicWizard
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "PF525StepLogicWizard";
			this.Load += new System.EventHandler(this.PF525StepLogicWizard_Load);
			this.treePagePanel.ResumeLayout(false);
			this.buttonPanel.ResumeLayout(false);
			this.buttonPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private void wizNavTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// A tree selection is ignored until some step info has been stored.
			if(m_StepInfoArray.Count == 0)
				return;

			// With three leading pages and eight steps, tree indices 3 through 10 are step pages,
			// and selecting one brings back the tab that was last active.
			if(e.Node.Index >= StepsBeforeFirstStepLogicPage && 
				e.Node.Index < StepsBeforeFirstStepLogicPage + NumOfSteps && 
				CurrentPage.GetType() == typeof(StepLogicPage))
				((StepLogicPage)CurrentPage).ActiveTab = m_LastActiveTab;
		}

		protected override void OnFinish() 
		{
			int stw;
			// Reads parameter 6 on the wizard's port. If bit 0 is set, finishing goes ahead only
			// when the user answers Yes, and No is the default button.
			deviceAccessObj.GetParameterValue(portNumber, 6, out stw);
			if ((stw & 1) != 0)
				if (MessageBox.Show(My.Resources.Resources.DriveRunningMessage, 
					My.Resources.Resources.DriveRunningTitle, 
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.None, 
					MessageBoxDefaultButton.Button2) != DialogResult.Yes)
					return;

			base.OnFinish();
		}

		private void PF525StepLogicWizard_Load(object sender, EventArgs e)
		{

		}
	}


	public class StepInfo
	{
		protected double		m_Position;
		protected double		m_Time;
		protected double		m_AccDec_Time;
		protected int			m_Direction;
		protected bool			m_TimeIndependent;
		protected PF525StepLogicWizard	m_Wizard;

		public StepInfo()
		{

		}

		public double StepPosition 
		{
			get 
			{ 
				// The magnitude is capped at MaxPosition and then signed by direction. For
				// example, a stored 120 with MaxPosition 100 in reverse gives -100. Until
				// StepForward is set the direction is 0, so the result is 0.
				double Pos = (m_Position < m_Wizard.MaxPosition ? m_Position : m_Wizard.MaxPosition);
				return Pos * m_Direction;
			}
			// Only the magnitude is kept, because the sign comes from StepForward.
			set { m_Position = Math.Abs(value); }
		}
		public double StepTime 
		{
			get { return m_Time; }
			set { m_Time = value; }
		}
		public double StepAccDecTime 
		{
			get { return m_AccDec_Time; }
			set { m_AccDec_Time = value; }
		}
		public bool StepForward 
		{
			get 
			{
				// Any direction other than 1, including the initial 0, reads as false.
				if(m_Direction == 1)
					return true;
				else
					return false;
			}
			set 
			{
				if(value)
					m_Direction = 1;
				else
					m_Direction = -1;
			}
		}
		public bool TimeIndependent 
		{
			get { return m_TimeIndependent; }
			set { m_TimeIndependent = value; }
		}
		public PF525StepLogicWizard Wizard
		{
			get { return m_Wizard; }
			set { m_Wizard = value; }
		}
	}
}
