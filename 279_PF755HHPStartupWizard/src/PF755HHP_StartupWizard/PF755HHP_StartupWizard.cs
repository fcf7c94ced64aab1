/*
 * Builds a step-by-step setup wizard for a device reached through DeviceAccess. The constructor
 * adds a fixed sequence of pages, and Ethernet, digital output and analog output pages are added
 * only for ports whose reported family and config codes match. Encoder pages are added and removed
 * through the iPF750_encoderAddRemovable methods. The m_srcPIDLinkedPIDPage list records each
 * source/linked parameter pair and the page it maps to, so several pairs can share one page, and
 * that page leaves the wizard only when no pair still refers to it. The welcome page shows the
 * product version and refuses to load when bit value 2 of the logic status is set.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenmeTro;	
using RADrvWizardControls; 
using PF755_StartupWizard;


namespace PF755HHP_StartupWizard
{
	//Class Attributes: drive series, variant, & style versions supported by this startup wizard
	[	SupportedClientVersionAttribute("6.00,5.01,2.01"),
	SupportedProtocolsAttribute(ProtocolFlags.DPI),
	SupportedClientLevelsAttribute(ClientLevelFlags.All),
	WizardType(WizardTypes.Startup),
	//Startup wizard's decription and tooltips
	WizardDescTipAttribute("PF755HHP_StartupWizard.Properties.Resources", typeof(PF755HHP_StartupWizard))]
	//Ckass implementation: Wizard Shell + Startup pages to add + Additonal Linked Pages interface
	public class PF755HHP_StartupWizard : TreeWizardForm, iPF750_encoderAddRemovable
	{
		// Members for linked pages
		private System.Collections.Generic.List<SrcPIDLinkedPIDPage> m_srcPIDLinkedPIDPage = new System.Collections.Generic.List<SrcPIDLinkedPIDPage>(10);

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Only runs designer initialization and adds no pages. Used when the form is built without
		/// a device.
		/// </summary>
		public PF755HHP_StartupWizard()
		{
			//This call is requiered for designer
			InitializeComponent();
		}

		public PF755HHP_StartupWizard(DeviceAccess da)
			: base (da)
		{
			//This call is requiered for designer
			InitializeComponent();
			// Any exception while building pages is shown in a message box and the wizard still
			// opens. Pages added before the failure stay in place.
			try
			{
				AddPage (new PF755HHP_WelcomePage());
				AddPage(new PF755_ResetParameters_Page(this));        //PF755_Reset
				AddPage(new PF755_DateTime(this));                    //PF755_D/T
				AddEthernetPage();                                    //PF755_EthernetPort
				AddPage(new PF755_MotorControl(this));                //PF755_Motor Control
				AddPage(new PF755_MotorData(this));                   //PF755_Motor Data
				AddPage(new PF755_StopMode(this));                    //PF755_Stop Mode
				AddPage(new PF755_DirectionTest(this));               //PF755_Direction Test
				AddPage(new PF755_AutoTune(this));                    //PF755_Auto Tune
				AddPage(new PF755_InertiaAutoTune(this));             //PF755_Inertia Auto Tune
				AddPage(new PF755_RampSpeedLimits(this));             //PF755_Accel/Decel
				AddPage(new PF755_Reference(this));                   //PF755_Reference
				AddPage(new PF755_TorqueReference(this));             //PF755_Trq Ref
				AddPage(new PF755_PtPtPositionReference(this));       //PF755_Position Reference
				AddPage(new PF755_StartStop(this));                   //PF755_Start-Stop
				AddPage(new PF755_DIOther(this));                     //PF755_DI_Other
				AddDigitalOutputsPages();                             //PF755_DO_Relay Outputs
				AddAnalogOutputsPages();                              //PF755_AO_Analog Outputs
				// The two data link pages are skipped when the client is eHHPConfigWiz.
				if(da.ClientAppType != eClientApp.eHHPConfigWiz)
				{
					AddPage (new PF755_ENetDataLinksIn(this));			  //PF755_ENet Data In
					AddPage (new PF755_ENetDataLinksOut(this));			  //PF755_Enet Data Out  
				}
				// Added last so it follows every other page in the sequence.
				AddPage(new PendingChangesPage());
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// Ethernet port
		public void AddEthernetPage()
		{
			// Adds at most one Ethernet page, for the first port in use that reports family code
			// 160 and config code 128. The break stops a second matching port from adding a
			// duplicate page.
			int [] ports;
			DeviceAccessObj.GetPortsInUse(out ports);

			int portNumber, familyCode, configCode;
			bool online;
			string product, configLabel;

			foreach(int port in ports)
			{
				DeviceAccessObj.GetPortDeviceInfo(port, out portNumber, out familyCode, out configCode, out online, out product, out configLabel);

				if (familyCode==160 && configCode==128)
				{
					AddPage(new PF755_EthernetPort(this));
					break;
				}
			}
		}

		// Digital Outs
		public void AddDigitalOutputsPages()
		{
			int [] ports;
			DeviceAccessObj.GetPortsInUse(out ports);

			int portNumber, familyCode, configCode;
			bool online;
			string product, configLabel;

			foreach(int port in ports)
			{
				DeviceAccessObj.GetPortDeviceInfo(port, out portNumber, out familyCode, out configCode, out online, out product, out configLabel);
				// Every port with family code 160 is handled, so two matching ports add two sets
				// of pages. Config codes not listed in the switch add nothing.
				if (familyCode==160)
				{
					switch (configCode)
					{
						case 1:
						case 2:
						case 5:
						case 37:
						case 41:
						case 6:
						case 38:
						case 42:
							AddPage(new PF755_DigitalOutputs(this, new ParameterID(port,   10, ParameterType.RealParameter), true, 0));
							AddPage(new PF755_DigitalOutputs(this, new ParameterID(port,   20, ParameterType.RealParameter), true, 1));
							break;
						case 3:
						case 7:
						case 39:
						case 43:
							// This config group adds three pages instead of two, for parameters
							// 10, 20 and 30 on that port. For example, config 3 on port 4 gives
							// pages for (4,10), (4,20) and (4,30).
							AddPage(new PF755_DigitalOutputs(this, new ParameterID(port,   10, ParameterType.RealParameter), true, 0));
							AddPage(new PF755_DigitalOutputs(this, new ParameterID(port,   20, ParameterType.RealParameter), false, 0));
							AddPage(new PF755_DigitalOutputs(this, new ParameterID(port,   30, ParameterType.RealParameter), false, 1));
							break;
					}
				}
			}
		}

		// Analog Outs
		public void AddAnalogOutputsPages()
		{
			int [] ports;
			DeviceAccessObj.GetPortsInUse(out ports);

			int portNumber, familyCode, configCode;
			bool online;
			string product, configLabel;
			ParameterID pidAIConfig, pidAIDataType;

			foreach(int port in ports)
			{
				DeviceAccessObj.GetPortDeviceInfo(port, out portNumber, out familyCode, out configCode, out online, out product, out configLabel);
				if (familyCode==160)
				{
					// Parameters 70 and 71 of the port are passed to every analog output page made
					// for that port.
					pidAIConfig   = new ParameterID(port,   70, ParameterType.RealParameter);
					pidAIDataType = new ParameterID(port,   71, ParameterType.RealParameter);
					switch (configCode)
					{
						// Configs 1 to 3 get two pages, for parameters 75 and 85. The other listed
						// configs get only the page for parameter 75.
						case 1:
						case 2:
						case 3:
							AddPage(new PF755_AnalogOutputs(this, pidAIConfig, pidAIDataType, new ParameterID(port, 75, ParameterType.RealParameter), 0));
							AddPage(new PF755_AnalogOutputs(this, pidAIConfig, pidAIDataType, new ParameterID(port, 85, ParameterType.RealParameter), 1));
							break;
						case 5:
						case 37:
						case 41:
						case 6:
						case 38:
						case 42:
						case 7:
						case 39:
						case 43:
							AddPage(new PF755_AnalogOutputs(this, pidAIConfig, pidAIDataType, new ParameterID(port, 75, ParameterType.RealParameter), 0));
							break;
					}
				}
			}
		}
		
		// Private function for iPF750_encoderAddRemovable interface
		private int PIDPIDPageContainsPIDsIndex(
			ParameterID srcPID,
			ParameterID linkedPID)
		{
			// Linear search for the first entry whose source and linked parameters both match.
			// Returns -1 when there is none.
			for (int i=0; i<m_srcPIDLinkedPIDPage.Count; i++)
			{
				if (m_srcPIDLinkedPIDPage[i].srcPID == srcPID && m_srcPIDLinkedPIDPage[i].linkedPID == linkedPID)
					return i;
			}

			return -1; // Not Found
		}
		
		// Private function for iPF750_encoderAddRemovable interface
		private RADrvWizardControls.WizardPage PIDPIDPageGetPage(
			ParameterID linkedPID)
		{
			// Returns the page of the first entry with this linked parameter, or null when there
			// is none.
			for (int i=0; i<m_srcPIDLinkedPIDPage.Count; i++)
			{
				if (m_srcPIDLinkedPIDPage[i].linkedPID == linkedPID)
					return m_srcPIDLinkedPIDPage[i].page;
			}

			return null; // Not Found
		}
		
		// Private function for iPF750_encoderAddRemovable interface
		private bool PIDPIDPageContainsLinked(
			ParameterID linkedPID)
		{
			for (int i=0; i<m_srcPIDLinkedPIDPage.Count; i++)
			{
				if (m_srcPIDLinkedPIDPage[i].linkedPID == linkedPID)
					return true;
			}

			return false;
		}
		
		// Private function for iPF750_encoderAddRemovable interface
		private bool PIDPIDPageContainsPage(
			RADrvWizardControls.WizardPage page)
		{
			// Tells whether any remaining entry still references the page. RemoveEncoderPage calls
			// it after deleting an entry to decide whether the page can leave the wizard.
			for (int i=0; i<m_srcPIDLinkedPIDPage.Count; i++)
			{
				if (m_srcPIDLinkedPIDPage[i].page == page)
					return true;
			}

			return false;
		}
		
		/// <summary>
		/// Returns true only when a new page was inserted. When an existing page is reused, the
		/// pair is still registered but false is returned.
		/// </summary>
		public bool AddEncoderPage(
			ParameterID sourcePID,
			ParameterID linkedPID,
			WizardPage  afterPage
			)
		{
			WizardPage page = null;
			bool       bPageGenerated = false;
			bool       bPageFound     = false;
			bool       bParamExists   = false;
			
			// Port 0 is rejected for the linked parameter.
			if (linkedPID == null || sourcePID == null || !sourcePID.IsValid || !linkedPID.IsValid || linkedPID.Port == 0)
				return false;
			
			DeviceAccessObj.GetDoesParameterExists(
				linkedPID,
				out bParamExists);

			// The linked parameter must exist on the device, or nothing is registered.
			if (!bParamExists)
				return false;

			// A linked parameter seen for the first time picks its page type from the config code
			// of its port. Only family code 160 is accepted.
			if (!PIDPIDPageContainsLinked(linkedPID))
			{
				int familyCode, configCode;

				DeviceAccessObj.GetFamilyCode(linkedPID.Port, out familyCode);

				if (familyCode != 160)
					return false;

				DeviceAccessObj.GetConfigCode(linkedPID.Port, out configCode);
				switch (configCode)
				{
					case 32: 
						page = new PF755_Encoder(linkedPID, false); // Encoder
						break;
					case 33: 
						page = new PF755_UniversalFeedback(linkedPID);
						break;
					// Config 36 shares one page per port. If any entry already uses this port, its
					// page is reused and bPageFound prevents a second insertion.
					case 36: // Feedback Module
					{
						foreach (SrcPIDLinkedPIDPage pidpidPage in m_srcPIDLinkedPIDPage) // check if there is a page already for that module
						{
							if (pidpidPage.linkedPID.Port == linkedPID.Port)
							{
								bPageFound = true;
								page = pidpidPage.page;
								break;
							}
						}

						if (page == null)
							page = new PF755_Encoder(linkedPID.Port, true);
						break;
					}

					// Unlisted config codes return false without registering the pair.
					default:
						return false;
				}

				if (page != null)
				{
					if (!bPageFound)
					{
						InsertPage (page, afterPage, false);
						bPageGenerated = true;
					}
				}
				else
				{
					return false;
				}
			}
			else
			{
				// An already registered linked parameter reuses its page, so bPageGenerated stays
				// false.
				page = PIDPIDPageGetPage(linkedPID);
			}

			// No duplicate check is made here. Adding the same pair twice creates two entries, and
			// RemoveEncoderPage must then be called twice before the page is removed.
			m_srcPIDLinkedPIDPage.Add(new SrcPIDLinkedPIDPage(sourcePID, linkedPID, page));

			return bPageGenerated;
		}


		#region Nested type: SrcPIDLinkedPIDPage
		/// <summary>
		/// One registration linking a source parameter, a linked parameter and the page that shows
		/// it. Several entries may hold the same page.
		/// </summary>
		struct SrcPIDLinkedPIDPage
		{
			public ParameterID srcPID;
			public ParameterID linkedPID;
			public WizardPage  page;
			public SrcPIDLinkedPIDPage(ParameterID srcPID, ParameterID linkedPID, WizardPage page)
			{
				this.srcPID = srcPID;
				this.linkedPID = linkedPID;
				this.page = page;
			}
		}
		#endregion

		/// <summary>
		/// Deletes the first entry matching both parameters. The page is removed from the wizard
		/// only if no other entry references it, and true is returned only in that case. For
		/// example, if two sources link to one parameter, the first call returns false and the
		/// second removes the page.
		/// </summary>
		public bool RemoveEncoderPage(
			ParameterID sourcePID,
			ParameterID linkedPID)
		{
			bool b = false; // Page Removed

			if (linkedPID == null || sourcePID == null || !sourcePID.IsValid || !linkedPID.IsValid)
				return false; // Param not valid
			
			int nIndex  = PIDPIDPageContainsPIDsIndex(sourcePID, linkedPID);

			// An unregistered pair leaves everything unchanged and returns false.
			if (nIndex >= 0)
			{
				WizardPage page = m_srcPIDLinkedPIDPage[nIndex].page;

				m_srcPIDLinkedPIDPage.RemoveAt(nIndex);

				if (!PIDPIDPageContainsPage(page))
				{
					b = true;
					RemovePage(page);
				}
			}

			return b;
		}

		/// <summary>
		/// Returns the page already registered for this linked parameter, or null.
		/// </summary>
		public WizardPage GetExistingEncoderPage(
			ParameterID linkedPID)
		{
			return PIDPIDPageGetPage(linkedPID);
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755HHP_StartupWizard));
			this.treePagePanel.SuspendLayout();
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
			this.wizNavTreeViewImageList.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject("wizNavTreeViewImageList.ImageStream")) ?? this.wizNavTreeViewImageList.ImageStream;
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
			// PF755_StartupWizard
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "PF755_StartupWizard";
			this.treePagePanel.ResumeLayout(false);
			this.buttonPanel.ResumeLayout(false);
			this.buttonPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	} // PF755HHP_StartupWizard

	/// <summary>
	/// First page of the wizard. It shows a version number and welcome text, and checks device
	/// status before it loads.
	/// </summary>
	public class PF755HHP_WelcomePage : WizardPage
	{
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.RichTextBox welcomeTipRichTextBox;
        internal System.Windows.Forms.Label HeaderLabel;
        internal System.Windows.Forms.PictureBox PF755PicBox;
		private System.ComponentModel.IContainer components;
		
		public PF755HHP_WelcomePage() : base()
		{
			//This call is required by the WinForm Designer
			InitializeComponent();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755HHP_WelcomePage));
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
			// PF755HHP_WelcomePage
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
			this.Name = "PF755HHP_WelcomePage";
            ((System.ComponentModel.ISupportInitialize)(this.PF755PicBox)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion		

		protected override void OnLoad(EventArgs e)
		{
			string id;
			Version AssemblyVersion;
			Assembly wizardAssy = Assembly.GetAssembly(Wizard.GetType());
			
			id = wizardAssy.Location;
			FileVersionInfo	fileVer = FileVersionInfo.GetVersionInfo(id);
			AssemblyVersion = new Version(fileVer.ProductVersion);
			this.Label1.Text = AssemblyVersion.Major.ToString() + '.' + 
				AssemblyVersion.Minor.ToString() + '.' +
				AssemblyVersion.Build.ToString();
			welcomeTipRichTextBox.Rtf = My.Resources.PF755HHP_WelcomePage2.WelcomeText;

			// In design mode the device status query is skipped, so the page can load without a
			// device.
			if (DesignMode)
			{
				base.OnLoad (e);
				return;
			}

			int iLogic, iFeedback;
			DeviceAccessObj.GetLogicStatusAndFeedBack(out iLogic, out iFeedback);
			
			// When bit value 2 of the logic status is set, the page throws with the DriveIsRunning
			// resource text instead of loading. base.OnLoad is not reached in that case.
			if ((iLogic & 2) != 0)
			{
				Exception ex = new Exception(My.Resources.PF755HHP_WelcomePage2.DriveIsRunning);
				throw ex;
			}

			base.OnLoad (e);
		}

		public override void OnPageShow()
		{
			// Parameters are re-read each time the page is shown.
			RefreshPageParameters();
		}
		public override void OnPageUnshow()
		{
			// The page is marked not dirty whenever it is left.
			this.Dirty = false;
		}
	}
}
