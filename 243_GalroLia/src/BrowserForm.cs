#undef DEBUG

using System.Security;
using System.Security.Permissions;
using System.Diagnostics;
using System;
using System.Drawing;
using System.Text;
using System.IO;
using System.Reflection;
using System.ComponentModel;

using System.Resources;


using System.Windows.Forms;
using System.Runtime.ConstrainedExecution;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using System.Globalization;
using System.Collections;
using Microsoft.Win32.SafeHandles;
using System.Collections.Generic;
using System.Threading;

using ZenmeTro;
using ZalmeNex;
using PelreVo;
using RADrvWizardControls;

namespace GalroLia
{
	public class BrowserForm : Form
	{
		#region Data Members
		private Button selectButton;
		private Button cancelButton;
		private ListBox compatibleWizardsListBox;
		private System.ComponentModel.IContainer components;
		protected DeviceAccess deviceAccess = null;			// Hold on to object - make sure object lives as long as we are running
		protected CompatibleWizard selectedWizard = null;	// The wizard that is seletected if user presses OK
		protected CompatibleWizardCollection compatibleWizards = null;	// Hold on to the list since this is wrappers for structures
		protected string strOriginalCompatibleWizardsListBoxToolTip;
		/// <summary>
		/// Set by CheckCompatibleDeviceAttributes for the type being checked; holds the last single
		/// attribute seen.
		/// </summary>
		protected ZenmeTro.CompatibleDevicesAttribute m_cda = null;
		protected ToolTip availableWizardsToolTip;
		protected bool bIsOnline = false;
		private PictureBox readOnlyPictureBox;
		private Label readOnlyLabel;
		private TreeView CompatibleWizardsTreeBox;

		/// <summary>
		/// Only ReadOnly and ReadWrite let any wizard through IsCompatible.
		/// </summary>
		protected ZenmeTro.AccessModes eAccessMode;
		
		/// Version of the format of the encoded list of wizards. Change this when
		/// the format of the encoded list is changed.
		private int nEncodedListOfWizardsVersion = 1;

		/// Unit separator placed between the fields of the encoded list of wizards.
		private char chUnitSeperator = (char)(0x1f);

		// Data members use to determine compatible wizards
		private int nDEMajRev = -1;
		/// <summary>
		/// -1 means the client version has not been read yet; VerifyDEVersion fills both fields.
		/// </summary>
		private int nDEMinRev = -1;

		// Hold values so we dont have to keep talking to the DeviceAccess
		protected int nPortNumber = -1;
		protected int nBrandCode = -1;
		protected int nFamilyCode = -1;
		protected int nConfigCode = -1;
		protected int nCustomCode = -1;
		protected int nLanguageCode = -1;
		protected double dRevision = -1;
		protected ClientLevelFlags eClientLevel = ClientLevelFlags.Full;
		#endregion Data Members


		#region Constructors

		/// <summary>
		/// Throws when da is null or when any device detail cannot be read. The form keeps da for
		/// its whole lifetime.
		/// </summary>
		public BrowserForm(ref ZenmeTro.DeviceAccess da)
		{
			Trace.WriteLine("Entered BrowserForm::BrowserForm(da)");

			//
			// Make sure "sPositiveSign" is defined in the 'Control Panel\International' key of the
			// CurrentUser registry; when it is not defined it is written as blank.
			//
			RegistryKey rkSPos = Registry.CurrentUser.OpenSubKey(@"Control Panel\International", true);
			if (rkSPos == null)
			{
				Trace.WriteLine("BrowserForm():rkSPos was null, creating key");
				rkSPos = Registry.CurrentUser.CreateSubKey(@"Control Panel\International");
				if (rkSPos == null)
				{
					Trace.WriteLine("BrowserForm():rkSPos is still null");
				}
			}
			// sPositiveSign is written only when it is missing or empty, and then as an empty
			// string. A key that can neither be opened nor created is skipped.
			if (rkSPos != null)
			{
				// The following line will return string.Empty if the value is not defined in the registry.
				string value = (string)rkSPos.GetValue("sPositiveSign", string.Empty);
				if (value == string.Empty)
					rkSPos.SetValue("sPositiveSign", string.Empty, RegistryValueKind.String);
				rkSPos.Close();
			}

			// EnableVisualStyles must run before InitializeComponent creates the controls, or the
			// controls keep the classic look.
			if (System.Windows.Forms.VisualStyles.VisualStyleInformation.IsSupportedByOS && System.Windows.Forms.VisualStyles.VisualStyleInformation.IsEnabledByUser)
			{
				Application.EnableVisualStyles();
				Application.DoEvents();
			}
			InitializeComponent();
			if (da == null)
			{
				throw new System.ArgumentException(My.Resources.GalroLiaResource.exception_DA_cant_be_null);
			}
			else
			{
				deviceAccess = da;
			}
			try
			{
				selectedWizard = new CompatibleWizard();
				compatibleWizards = new CompatibleWizardCollection();
			}
			catch(System.Exception exc)
			{
				MessageBox.Show(string.Format(My.Resources.GalroLiaResource.fail_create_data_members),  exc.Message);
				throw exc;
			}

			// This must run after deviceAccess is set; it throws on the first device query that
			// fails.
			SetDeviceAccessDetailsCache();

			Trace.WriteLine("Finished BrowserForm::BrowserForm(da)");
		}
		#endregion Constructors

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion Dispose

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowserForm));
			this.selectButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.compatibleWizardsListBox = new System.Windows.Forms.ListBox();
			this.availableWizardsToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.CompatibleWizardsTreeBox = new System.Windows.Forms.TreeView();
			this.readOnlyPictureBox = new System.Windows.Forms.PictureBox();
			this.readOnlyLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.readOnlyPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// selectButton
			// 
			this.selectButton.AccessibleDescription = null;
			this.selectButton.AccessibleName = null;
			resources.ApplyResources(this.selectButton, "selectButton");
			this.selectButton.BackgroundImage = null;
			this.selectButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.selectButton.Font = null;
			this.selectButton.Name = "selectButton";
			this.availableWizardsToolTip.SetToolTip(this.selectButton, resources.GetString("selectButton.ToolTip"));
			// 
			// cancelButton
			// 
			this.cancelButton.AccessibleDescription = null;
			this.cancelButton.AccessibleName = null;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.BackgroundImage = null;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Font = null;
			this.cancelButton.Name = "cancelButton";
			this.availableWizardsToolTip.SetToolTip(this.cancelButton, resources.GetString("cancelButton.ToolTip"));
			// 
			// compatibleWizardsListBox
			// 
			this.compatibleWizardsListBox.AccessibleDescription = null;
			this.compatibleWizardsListBox.AccessibleName = null;
			resources.ApplyResources(this.compatibleWizardsListBox, "compatibleWizardsListBox");
			this.compatibleWizardsListBox.BackgroundImage = null;
			this.compatibleWizardsListBox.Font = null;
			this.compatibleWizardsListBox.Name = "compatibleWizardsListBox";
			this.availableWizardsToolTip.SetToolTip(this.compatibleWizardsListBox, resources.GetString("compatibleWizardsListBox.ToolTip"));
			this.compatibleWizardsListBox.SelectedIndexChanged += new System.EventHandler(this.compatibleWizardsListBox_SelectedIndexChanged);
			this.compatibleWizardsListBox.DoubleClick += new System.EventHandler(this.compatibleWizardsListBox_DoubleClick);
			this.compatibleWizardsListBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.compatibleWizardsListBox_MouseMove);
			// 
			// availableWizardsToolTip
			// 
			this.availableWizardsToolTip.AutomaticDelay = 2000;
			this.availableWizardsToolTip.AutoPopDelay = 20000;
			this.availableWizardsToolTip.InitialDelay = 500;
			this.availableWizardsToolTip.ReshowDelay = 400;
			// 
			// CompatibleWizardsTreeBox
			// 
			this.CompatibleWizardsTreeBox.AccessibleDescription = null;
			this.CompatibleWizardsTreeBox.AccessibleName = null;
			resources.ApplyResources(this.CompatibleWizardsTreeBox, "CompatibleWizardsTreeBox");
			this.CompatibleWizardsTreeBox.BackgroundImage = null;
			this.CompatibleWizardsTreeBox.Font = null;
			this.CompatibleWizardsTreeBox.Name = "CompatibleWizardsTreeBox";
			this.CompatibleWizardsTreeBox.ShowNodeToolTips = true;
			this.availableWizardsToolTip.SetToolTip(this.CompatibleWizardsTreeBox, resources.GetString("CompatibleWizardsTreeBox.ToolTip"));
			this.CompatibleWizardsTreeBox.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.compatibleWizardsTreeBox_DoubleClick);
			this.CompatibleWizardsTreeBox.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.compatibleWizardsTreeBox_SelectedIndexChanged);
			// 
			// readOnlyPictureBox
			// 
			this.readOnlyPictureBox.AccessibleDescription = null;
			this.readOnlyPictureBox.AccessibleName = null;
			resources.ApplyResources(this.readOnlyPictureBox, "readOnlyPictureBox");
			this.readOnlyPictureBox.BackgroundImage = null;
			this.readOnlyPictureBox.Font = null;
			this.readOnlyPictureBox.ImageLocation = null;
			this.readOnlyPictureBox.Name = "readOnlyPictureBox";
			this.readOnlyPictureBox.TabStop = false;
			this.availableWizardsToolTip.SetToolTip(this.readOnlyPictureBox, resources.GetString("readOnlyPictureBox.ToolTip"));
			// 
			// readOnlyLabel
			// 
			this.readOnlyLabel.AccessibleDescription = null;
			this.readOnlyLabel.AccessibleName = null;
			resources.ApplyResources(this.readOnlyLabel, "readOnlyLabel");
			this.readOnlyLabel.Font = null;
			this.readOnlyLabel.Name = "readOnlyLabel";
			this.availableWizardsToolTip.SetToolTip(this.readOnlyLabel, resources.GetString("readOnlyLabel.ToolTip"));
			// 
			// BrowserForm
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.readOnlyPictureBox);
			this.Controls.Add(this.readOnlyLabel);
			this.Controls.Add(this.selectButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.CompatibleWizardsTreeBox);
			this.Controls.Add(this.compatibleWizardsListBox);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BrowserForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.availableWizardsToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
			((System.ComponentModel.ISupportInitialize)(this.readOnlyPictureBox)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion Windows Form Designer generated code

		#region Properties
		public CompatibleWizard SelectedWizard	// given back if form is OK'd
		{
			get {return selectedWizard;}
		}
		public CompatibleWizardCollection CompatibleWizards
		{
			get {return compatibleWizards;}
		}
		#endregion Properties

		#region Methodsn
		/// <summary>
		/// Same as ListWizardsHWND, with the current foreground window as owner.
		/// </summary>
		public int ListWizards(int ID, bool bLaunchIfSelected, out int nWizardReturn)
		{
			return ListWizardsHWND(ForegroundWindow.Instance.Handle.ToInt32(), ID, bLaunchIfSelected, out nWizardReturn);
		}

		/// <summary>
		/// Fills and shows the browse dialog over hwnd, then on OK optionally launches the chosen
		/// wizard. Returns 0 once the dialog has run, Cancel included, or an ErrorReturn code.
		/// nWizardReturn is the browse DialogResult, replaced by the wizard's result when one is
		/// launched.
		/// </summary>
		public int ListWizardsHWND(int hwnd, int ID, bool bLaunchIfSelected, out int nWizardReturn)
		{
			Trace.WriteLine("Entered ListWizardsHWND(int ID, bool bLaunchIfSelected, out int nWizardReturn )");
			Trace.WriteLine(string.Concat("\tID = ",ID.ToString(),", bLaunchIfSelected = ",
				bLaunchIfSelected.ToString(),", hwnd = ",hwnd.ToString()));

     
			Cursor.Current = Cursors.WaitCursor;
			// Every early error return leaves Cancel here.
			nWizardReturn = (int)DialogResult.Cancel;

			if(deviceAccess == null)
			{
				Cursor.Current = Cursors.Default;
				return (int)ErrorReturn.ErrorDeviceAccessIsNull;
			}

			try
			{
				if(0 > GetCompatibleWizards(ID, ref compatibleWizards, false))
				{
					Cursor.Current = Cursors.Default;
					return (int)ErrorReturn.ErrorGetCompatibleWizardsFailed;
				}
			}
			catch(System.Exception exc)
			{
				MessageBox.Show(string.Format(My.Resources.GalroLiaResource.fail_get_list_wizards, exc.Message));
				Cursor.Current = Cursors.Default;
				return (int)ErrorReturn.ErrorGetCompatibleWizardsExceptionThrown;
			}

			//Set the Browse dialog box List to Stored List of wizards -------------------------------
			// Check For Empty List
			// Alert User With Proper Message
			if(compatibleWizards.Count >= 1)
			{
				CompatibleWizardsTreeBox.Visible = true;
				CompatibleWizardsTreeBox.Enabled = true;

				compatibleWizardsListBox.Visible = false;
				compatibleWizardsListBox.Enabled = false;


				SetupCompatibleWizardsTreeBox();
			}
			else
			{
				CompatibleWizardsTreeBox.Visible = false;
				CompatibleWizardsTreeBox.Enabled = false;

				compatibleWizardsListBox.Visible = true;
				compatibleWizardsListBox.Enabled = true;
				compatibleWizardsListBox.Items.Clear();
				foreach(CompatibleWizard cw in compatibleWizards)
				{
					compatibleWizardsListBox.Items.Add(cw);
					Trace.WriteLine(string.Concat("\tCompatibleWizard added to dialog - Description = ", cw.Description,
						", DescriptionTip=", cw.DescriptionTip, ", SupportedClientVersion=", cw.SupportedClientVersion.ToString(),
						", Assembly path name =", cw.Assembly));
				}
				//Add wizards found
				if(compatibleWizardsListBox.Items.Count < 1)
				{
					compatibleWizardsListBox.Items.Add(My.Resources.GalroLiaResource.no_wizards);
					compatibleWizardsListBox.Enabled = false;
				}
			}

			//Show browse dialog ---------------------------------------------------------------------
			DialogResult dr = this.ShowDialog(new WindowWrapper(hwnd));
			nWizardReturn = (int)dr;
			//Act on Dialogresult --------------
			if(DialogResult.OK == dr)
			{
				try
				{
					// The enabled control holds the selection; the tree is used whenever at least
					// one wizard was found.
					if(compatibleWizardsListBox.Enabled == true)
					{
						selectedWizard = (CompatibleWizard)compatibleWizardsListBox.SelectedItem;
					}
					else
					{
						selectedWizard = (CompatibleWizard)CompatibleWizardsTreeBox.SelectedNode.Tag;
					}

					switch(ID)
					{
						case (int)eClientApp.DriveExplorer:
							if(selectedWizard.SupportedClientVersion)
							{
								if(bLaunchIfSelected)
									LaunchModalFormHWND(hwnd, selectedWizard.Assembly, selectedWizard.Class, out nWizardReturn );
							}
							else
							{
								// Show a generic "unsupported version" message instead of
								//  launching the plug-in.
								Cursor.Current = Cursors.Default;
								System.String strPath = My.Resources.GalroLiaResource.unsupported_DE;
								System.String strMinimum = My.Resources.GalroLiaResource.need_DE_502;
								System.String strURL = "http://www.drivesupport.example//support//drives//webupdate";
								SupportedClientVersionErrorDlg sDlg = new SupportedClientVersionErrorDlg(strPath, strMinimum, strURL);
								sDlg.ShowDialog(new WindowWrapper(hwnd));
								// nWizardReturn still holds OK from the browse dialog here.
								return 0;
							}
							break ;
						case (int)eClientApp.DriveTools:
						default:
							if(selectedWizard != null && bLaunchIfSelected == true)
							{
								LaunchModalFormHWND(hwnd, selectedWizard.Assembly, selectedWizard.Class, out nWizardReturn);
							}

							break;
					}
				}
				catch(System.Exception exc)
				{
					MessageBox.Show(string.Format(My.Resources.GalroLiaResource.exception_launch_wizard, exc.Message));
					return (int)ErrorReturn.ErrorLaunchingWizardExceptionThrown;
				}
			}
			//Act on DialogResult END---------------------

			Cursor.Current = Cursors.Default;

			Trace.WriteLine(string.Concat("Finished ListWizardsHWND(ID, bLaunchIfSelected, out int nWizardReturn = ",
				nWizardReturn.ToString(),")"));

			return 0;
		}
		#region Automation Methods
		/**
		 * Method Name              : DetermineCompatibleWizards
		 * 
		 * Arguments:
		 *      int clientID                            : Determine the compatible wizards
		 *                                               with different criteria depending on id.
		 *                                               1=DriveExplorer
		 *                                               2=DriveTools
		 *                                               3=AOP
		 *      ref compatibeWizards                    : List of compatible wizards as output.
		 *      bool allowNonReadyWizards               : Requested wizards can include wizards for -
		 *                                                non-Ready modes and for non-Online connections.
		 * 
		 * Description              : Adds compatible wizards to the
		 *                            list compatibleWizards.
		 * 
		 **/
		private void DetermineCompatibleWizards(int clientID, ref CompatibleWizardCollection compatibleWizards, bool allowNonReadyWizards)
		{
			// The list is cleared first, so an exception part way through leaves only the wizards
			// found up to that point.
			compatibleWizards.Clear();
			string strAssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

			if(Directory.Exists(strAssemblyPath))
			{
				string[] fileListDll = Directory.GetFiles(strAssemblyPath, "*.dll");
				string[] fileListExe = Directory.GetFiles(strAssemblyPath, "*.exe");
				string[] fileList = new string[fileListDll.Length + fileListExe.Length];
				fileListDll.CopyTo(fileList, 0);
				fileListExe.CopyTo(fileList, fileListDll.Length);

				// DLLs are scanned before EXEs, each group in whatever order Directory.GetFiles
				// returns, which is not guaranteed to be sorted.
				foreach(string file in fileList)
				{
					#region Check assemble File List with Attributes
					Trace.WriteLine("Checking to see if file is assembly - " + file);
					if(IsAssembly(file))
					{
						// Assemblies loaded here stay in the process; the .NET Framework cannot
						// unload them from the default domain.
						Assembly asm = Assembly.LoadFrom(file);
						if(asm != null)
						{
							Type[] typeList = null;
							try
							{
								typeList = asm.GetTypes();
							}
							catch(System.Exception exc)
							{
								Trace.WriteLine(string.Format(My.Resources.GalroLiaResource.fail_get_types_assembly, file, exc.Message));
								Trace.WriteLine(exc.ToString());
								// A file whose types cannot all be loaded is skipped entirely.
								continue;
							}
							if(typeList != null)
							{
								foreach(Type type in typeList)
								{
									// Dont add this class if there is a error, only take good ones.
									ZenmeTro.CompatibleDevicesAttribute[] compatibleDevicesAttributes;
									ZenmeTro.SupportedProtocolsAttribute[] supportedProtocolsAttributes;
									ZenmeTro.SupportedClientLevelsAttribute[] supportedClientLevelsAttributes;  
									ZenmeTro.SupportedPlatformsAttribute[] supportedPlaformsAttributes;
									ZenmeTro.SupportedClientVersionAttribute[] supportedClientVersionAttributes;
									bool bSupportedClientVersion;
									ZenmeTro.WizardType[] supportedWizardTypesAttributes;
									ZenmeTro.WizardType wizardType;
									string strNameSpaceAndClass;
									ZenmeTro.WizardDescTipAttribute[] wizardDescTipAttributes;
									ZenmeTro.WizardDescTipAttribute wizardAttrib;

									// The checks run left to right and stop at the first failure.
									// CheckCompatibleDeviceAttributes must stay first among the
									// attribute checks because it sets m_cda, which the non-ready
									// branch below reads. A type must derive from Form; Form
									// itself does not count.
									if(	DoesInheritFrom(type, typeof(Form)) &&
										CheckCompatibleDeviceAttributes(out compatibleDevicesAttributes, type, allowNonReadyWizards) &&
										CheckSupportedProtocolAttributes(out supportedProtocolsAttributes, type, compatibleDevicesAttributes) &&
										CheckSupportedClientAttributes(out supportedClientLevelsAttributes, type, compatibleDevicesAttributes) &&
										CheckSupportedPlatformsAttributes(out supportedPlaformsAttributes, type, compatibleDevicesAttributes) &&
										CheckSupportedClientVersionAttributes(out supportedClientVersionAttributes, out bSupportedClientVersion, clientID, type) &&
										CheckSupportedWizardTypesAttributes(out supportedWizardTypesAttributes, out wizardType, type) && 
										CheckFoundDeviceAccessConstructor(out strNameSpaceAndClass, type, file, asm) &&
										CheckSupportedWizardDescTipAttributes(out wizardDescTipAttributes, out wizardAttrib, compatibleDevicesAttributes, type))
									{
										#region Add Compatible Wizard To List
										// Non-ready entries also record every connected port whose
										// device fits this wizard's CompatibleDevices attribute,
										// along with that attribute's connection and access mode.
										if(allowNonReadyWizards)
										{
											List<byte> connectedPorts = new List<byte>();
											List<PortData> ports = GetListOfPorts();
											foreach (PortData port in ports)
											{
												if (IsCompatible(m_cda, allowNonReadyWizards, port))
												{
													connectedPorts.Add((byte)port.PortNumber);
												}
											}
											compatibleWizards.Add(new CompatibleWizard(	file,
																						strNameSpaceAndClass,	// Full name space and class to wizard.
																						// Note this will always be required for now since browse dialog is dependant on the Wizard backing assemply.
																						wizardAttrib.WizardDescription,
																						wizardAttrib.WizardToolTips,
																						wizardType,				// Type or category of wizard (i.e. IO, Speed Reference or Other).
																						bSupportedClientVersion,
																						connectedPorts,
																						(int)m_cda.SupportedConnection,
																						(int)m_cda.AccessMode
																						));
										}
										else
										{
											compatibleWizards.Add(new CompatibleWizard( file,
																						strNameSpaceAndClass,	// Full name space and class to wizard.
																						// Note this will always be required for now since browse dialog is dependant on the Wizard backing assemply.
																						wizardAttrib.WizardDescription,
																						wizardAttrib.WizardToolTips,
																						wizardType.GetTypeName(),// Type or category of wizard (i.e. IO, Speed Reference or Other).
																						bSupportedClientVersion) );
										}
										#endregion
									}
								}
							}
						}
					}
					#endregion
				}
			}
		}


		#region Helper Functions For DetermineCompatibleWizards
		public int GetCompatibleWizards(int clientID, ref CompatibleWizardCollection compatibleWizards)
		{
			return GetCompatibleWizards(clientID, ref compatibleWizards, false);
		}

		public int GetCompatibleWizards(int clientID, ref CompatibleWizardCollection compatibleWizards, bool allowNonReadyWizards)
		{
			Trace.WriteLine("Entered GetCompatibleWizards(int ID, ref CompatibleWizardCollection compatibleWizards, bool allowNonReadyWizards )");

			if(compatibleWizards == null)
				return (int)ErrorReturn.ErrorCompatibleWizardsIsNull;

			if(deviceAccess == null)
				return (int)ErrorReturn.ErrorDeviceAccessIsNull;

			// build compatible wizard list
			DetermineCompatibleWizards(clientID, ref compatibleWizards, allowNonReadyWizards);

			Trace.WriteLine("Finished GetCompatibleWizards(int ID, ref CompatibleWizardCollection compatibleWizards )");
			return 0;
		}

		/// <summary>
		/// Builds one PortData per port in use. Status codes of the per-port queries are not
		/// checked, and a revision string that fails to parse throws out of the scan.
		/// </summary>
		public List<PortData> GetListOfPorts()
		{
			List<PortData> ports = new List<PortData>();
			int[] connectedPorts;
			deviceAccess.GetPortsInUse(out connectedPorts);
			int familyCode;
			int customCode;
			int configCode;
			double revision;

			foreach (int connectedPort in connectedPorts)
			{
				deviceAccess.GetFamilyCode(connectedPort, out familyCode);
				deviceAccess.GetCustomCode(connectedPort, out customCode);
				deviceAccess.GetConfigCode(connectedPort, out configCode);

				string revisionAsString;
				int nMajorRev;
				int nMinorRev;
				deviceAccess.GetProductRev(connectedPort, out nMajorRev, out nMinorRev, out revisionAsString);
				revision = double.Parse(revisionAsString, NumberFormatInfo.InvariantInfo );
				ports.Add(new PortData(familyCode, customCode, revision, configCode, connectedPort));
			}

			return ports;
		}

		// Gets the description and tool tip attribute of the type; both texts must be set.
		private bool CheckSupportedWizardDescTipAttributes(	out ZenmeTro.WizardDescTipAttribute[] wizardDescTipAttributes,// returned as a refr
															out ZenmeTro.WizardDescTipAttribute   attDescTip,// Item With the most relevance
															ZenmeTro.CompatibleDevicesAttribute[] compatibleDevicesAttributes,// Items already walked
															Type type)
		{
			wizardDescTipAttributes = null;
			attDescTip = null;

			try
			{
				wizardDescTipAttributes = (ZenmeTro.WizardDescTipAttribute[])type.GetCustomAttributes(typeof(ZenmeTro.WizardDescTipAttribute), true);
			}
			catch (System.Exception exc)
			{
				MessageBox.Show(string.Format(My.Resources.GalroLiaResource.exception_read_SPA, exc.Message));
				return false;
			}
			// Only the first attribute counts, inherited ones included. Both texts must be
			// non-empty.
			if(wizardDescTipAttributes.GetLength(0) > 0)
			{
				attDescTip = (ZenmeTro.WizardDescTipAttribute)wizardDescTipAttributes[0];
			}
			if(attDescTip == null)
				return false;
			if(string.IsNullOrEmpty(attDescTip.WizardDescription) || string.IsNullOrEmpty(attDescTip.WizardToolTips))
				return false;
			return true;
		}

		// Gets the wizard type from the first wizard type attribute; "Other" when there is none.
		private bool CheckSupportedWizardTypesAttributes(out ZenmeTro.WizardType[] supportedWizardTypesAttributes,
														out ZenmeTro.WizardType wizardType,
														Type type)
		{
			ZenmeTro.WizardType attSWT = null;
			supportedWizardTypesAttributes = null;
			wizardType = null;

			// Wizard plug-ins that do not specify this attribute (v2 & earlier) get "Other".
			// We no longer care if this attribute contains
			// multiple entries - we will just use the first instance we find.

			try
			{
				supportedWizardTypesAttributes = (ZenmeTro.WizardType[])type.GetCustomAttributes(typeof(ZenmeTro.WizardType), true);
				if (supportedWizardTypesAttributes.GetLength(0) > 0)
				{
					attSWT = (ZenmeTro.WizardType)supportedWizardTypesAttributes[0];
					if (attSWT != null)
					{
						wizardType = attSWT;
					}
				}
				else
				{
					wizardType = new ZenmeTro.WizardType(ZenmeTro.WizardTypes.Other);
				}
			}
			catch (System.Exception)
			{
			}

			// This check never rejects a type. A type without the attribute is filed under Other.
			return true;
		}

		/// <summary>
		/// Requires a public constructor with exactly one DeviceAccess parameter, by value or by
		/// ref; reflection names the by-ref type with a trailing '&amp;'. A Form that passed the
		/// attribute checks but has no such constructor is reported to the user during the scan.
		/// </summary>
		private bool CheckFoundDeviceAccessConstructor( out string strNameSpaceAndClass, 
														Type type,
														string strFilePathName, 
														Assembly asmWizardAssembly)
		{
            strNameSpaceAndClass = string.Empty;
			bool bFoundDACons = false;	//used to check DA constructors

			try
			{
				ConstructorInfo [] aConstructorInfo = type.GetConstructors();
				foreach (ConstructorInfo constructorInfo in aConstructorInfo)
				{
					ParameterInfo [] aParameterInfo = constructorInfo.GetParameters();
					if(aParameterInfo.Length == 1)
					{
						if(aParameterInfo[0].ParameterType.FullName == typeof(ZenmeTro.DeviceAccess).FullName ||
							aParameterInfo[0].ParameterType.FullName == typeof(ZenmeTro.DeviceAccess).FullName + "&")
						{
							bFoundDACons = true;
						}
					}
				}
				if(!bFoundDACons)
				{
					//Let somebody know that there is a serious problem with
					//this type.
					MessageBox.Show(string.Format(My.Resources.GalroLiaResource.no_construct_wizard, type.Name, strFilePathName),
									My.Resources.GalroLiaResource.compatible_wizard_list,
									MessageBoxButtons.OK,
									MessageBoxIcon.Error);
					return false;
				}
			}
			catch(System.Exception)
			{
				return false;
			}
			// LaunchModalFormHWND resolves this string with Assembly.GetType, so it has to equal
			// the type's full name.
			strNameSpaceAndClass = type.Namespace + "." + type.Name;	// This will be used later to
															// create instance of this class
															// in api.
			return true;
		}


		/// <summary>
		/// A missing or unreadable attribute, or an unknown client ID, accepts the type. Each
		/// client checks its own entry: DE uses 0, DT 1, AOP 2 and IDF 3.
		/// </summary>
		private bool CheckSupportedClientVersionAttributes(	out ZenmeTro.SupportedClientVersionAttribute[] supportedClientVersionAttributes,
															out bool bSupportedClientVersion,
															int ID,
															Type type)
		{
			bSupportedClientVersion = true;
			supportedClientVersionAttributes = null;
			ZenmeTro.SupportedClientVersionAttribute attClientVersion = null;

			try
			{
				supportedClientVersionAttributes = (ZenmeTro.SupportedClientVersionAttribute[])type.GetCustomAttributes(typeof(ZenmeTro.SupportedClientVersionAttribute), true);
			}
			catch
			{
				supportedClientVersionAttributes = null;
			}

			if(supportedClientVersionAttributes != null && supportedClientVersionAttributes.GetLength(0) > 0)
			{
				attClientVersion = (ZenmeTro.SupportedClientVersionAttribute)supportedClientVersionAttributes[0]; 
				switch(ID)
				{
					case (int)eClientApp.DriveExplorer:
						bSupportedClientVersion = VerifyDEVersion(attClientVersion);
						break;

					case (int)eClientApp.DriveTools:
						bSupportedClientVersion = VerifyDTVersion(attClientVersion);
						break;

					case (int)eClientApp.AddOnProfile:
						bSupportedClientVersion = VerifyAOPVersion(attClientVersion);
						break;

					case (int)eClientApp.IDF:
						bSupportedClientVersion = VerifyIDFVersion(attClientVersion);
						break;
				}

				// Dont add this class if there is a error, only take good ones.
				if(!bSupportedClientVersion)
					return false;
			}
			return true;
		}

		private bool CheckSupportedPlatformsAttributes(	out ZenmeTro.SupportedPlatformsAttribute[] supportedPlatformsAttributes,
														Type type,
														ZenmeTro.CompatibleDevicesAttribute[] compatibleDevicesAttributes)
		{
			supportedPlatformsAttributes = null;

            try
			{
				supportedPlatformsAttributes = (ZenmeTro.SupportedPlatformsAttribute[])type.GetCustomAttributes(typeof(ZenmeTro.SupportedPlatformsAttribute), true);
			}
			catch (System.Exception exc)
			{
				MessageBox.Show(string.Format(My.Resources.GalroLiaResource.exception_read_SPA, exc.Message));
                return false;
			}
			ZenmeTro.SupportedPlatformsAttribute attSP = null;
			// No attribute means any platform is accepted.
			if(supportedPlatformsAttributes.GetLength(0) > 0)
			{
				attSP = (ZenmeTro.SupportedPlatformsAttribute)supportedPlatformsAttributes[0];
			}
			if(attSP != null && !DoesPlatformAllowRunning(attSP.Platforms))
			{
				return false;
			}
			return true;
		}

		private bool CheckSupportedClientAttributes(out ZenmeTro.SupportedClientLevelsAttribute[] supportedClientLevelsAttributes,
													Type type,
													ZenmeTro.CompatibleDevicesAttribute[] compatibleDevicesAttributes)
		{
			supportedClientLevelsAttributes = null;

            try
			{
				supportedClientLevelsAttributes = (ZenmeTro.SupportedClientLevelsAttribute[])type.GetCustomAttributes(typeof(ZenmeTro.SupportedClientLevelsAttribute), true);
			}
			catch (System.Exception exc)
			{
                MessageBox.Show(string.Format(My.Resources.GalroLiaResource.exception_read_SPA, exc.Message));
                return false;
			}
			ZenmeTro.SupportedClientLevelsAttribute attCL = null;
			// No attribute means any client level is accepted.
			if(supportedClientLevelsAttributes.GetLength(0) > 0)
			{
				attCL = (ZenmeTro.SupportedClientLevelsAttribute)supportedClientLevelsAttributes[0];
			}
			if(attCL != null && !DoesClientLevelAllowRunning(attCL.ClientLevels))
			{
				return false;
			}
			return true;
		}

		private bool CheckSupportedProtocolAttributes(	out ZenmeTro.SupportedProtocolsAttribute[] supportedProtocolsAttributes,
														Type type,
														ZenmeTro.CompatibleDevicesAttribute[] compatibleDevicesAttributes)
		{
			supportedProtocolsAttributes = null;

			try
			{
				supportedProtocolsAttributes = (ZenmeTro.SupportedProtocolsAttribute[])type.GetCustomAttributes(typeof(ZenmeTro.SupportedProtocolsAttribute), true);
			}
			catch (System.Exception exc)
			{
				MessageBox.Show(string.Format(My.Resources.GalroLiaResource.exception_read_SPA, exc.Message));
				return false;
			}
			ZenmeTro.SupportedProtocolsAttribute attCP = null;
			// No attribute means any protocol is accepted.
			if(supportedProtocolsAttributes.GetLength(0) > 0)
			{
				attCP = (ZenmeTro.SupportedProtocolsAttribute)supportedProtocolsAttributes[0];
			}
			if(attCP != null && !IsConnectedUsing(attCP.Protocols))
			{
				return false;
			}
			return true;
		}

		private bool CheckCompatibleDeviceAttributes(out ZenmeTro.CompatibleDevicesAttribute[] compatibleDevicesAttributes,
													Type type,
													bool allowNonReadyWizards)
		{
			compatibleDevicesAttributes = null;
			
			try
			{
				compatibleDevicesAttributes = (ZenmeTro.CompatibleDevicesAttribute[])type.GetCustomAttributes(typeof(ZenmeTro.CompatibleDevicesAttribute), true);
			}
			catch (System.Exception exc)
			{
				string strMsg = My.Resources.GalroLiaResource.class_not_have_attribute + System.Environment.NewLine + System.Environment.NewLine + My.Resources.GalroLiaResource.error_1;
				MessageBox.Show(string.Format(strMsg, type.Name, exc.Message));
				return false;
			}
			// A type without the attribute is not treated as a wizard and is skipped without a
			// message.
			if(compatibleDevicesAttributes.GetLength(0) < 1)
			{
				return false;
			}
			ZenmeTro.CompatibleDevicesAttribute attIsCompatibleDevices = null;
			if(compatibleDevicesAttributes.GetLength(0) == 1)
			{
				attIsCompatibleDevices = (ZenmeTro.CompatibleDevicesAttribute)compatibleDevicesAttributes[0];
                m_cda = attIsCompatibleDevices;
			}

			// Dont add this class if there is a error, only take good ones.
			if(!IsCompatible(attIsCompatibleDevices, allowNonReadyWizards))
			{
				return false;
			}

			return true;
		}
		#endregion
		/// <summary>
		/// Points the dxp file association in the registry at the installed DriveExplorer
		/// executable. If it is not in the default location, the user is asked to pick it.
		/// </summary>
		/// <returns>The executable path with the file token appended, or only the token
		/// when no valid executable was picked.</returns>
		public string FixRegistry()
		{
			string strMruFilePath = string.Empty;
			strMruFilePath = Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + @"\Fenlevio Automation\DriveExplorer\DriveExplorer.exe";
			if(File.Exists(strMruFilePath))
			{
				RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"dxpfile\defaulticon", true);
				if(key != null)
				{
					key.SetValue(string.Empty, strMruFilePath + ",0" );
					key = Registry.ClassesRoot.OpenSubKey(@"dxpfile\Shell\Open\Command", true);
					if(key != null)
					{
						key.SetValue(string.Empty, "\"" + strMruFilePath + "\" \"%1\"");
					}
				}
				strMruFilePath += " %1";
				return strMruFilePath;
			}
			// Not found in the default location, so present a dialog to pick the exe.
			System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
			ofd.InitialDirectory = @"c:\";
			ofd.Filter = "executable files (*.exe)|*.exe";
			ofd.RestoreDirectory = true;
			if(ofd.ShowDialog(ForegroundWindow.Instance) == DialogResult.OK)
			{
				strMruFilePath = ofd.FileName;
				if(strMruFilePath.EndsWith(@"DriveExplorer.exe"))
				{
					// Update the registry
					RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"dxpfile\defaulticon", true);
					if(key != null)
					{
						key.SetValue(string.Empty, strMruFilePath + ",0" );
						key = Registry.ClassesRoot.OpenSubKey(@"dxpfile\Shell\Open\Command", true);
						if(key != null)
						{
							key.SetValue(string.Empty, "\"" + strMruFilePath + "\" \"%1\"");
						}
					}
				}
				else
				{
					strMruFilePath = string.Empty;

				}
			}
			strMruFilePath += " %1";
			return strMruFilePath;
		}
		#endregion Automation Methods

		/// <summary>
		/// Fewer than three entries means no AOP requirement. Only the parsing of entry 2 is
		/// checked; no minimum is compared.
		/// </summary>
		private bool VerifyAOPVersion(ZenmeTro.SupportedClientVersionAttribute attClientVersion)
		{
			if(attClientVersion.ClientVersions.Count < 3)
				return true;
			int nMinimumMinorRev;
			int nMinimumMajorRev;
			if(!attClientVersion.GetMajMinRev(2, out nMinimumMajorRev, out nMinimumMinorRev))
				return false;
			if(nMinimumMajorRev == -2)	// Unparsable
				return false;
			return true;
		}

		/// <summary>
		/// Fewer than two entries means no DT requirement. Only the parsing of entry 1 is checked;
		/// no minimum is compared.
		/// </summary>
		private bool VerifyDTVersion(ZenmeTro.SupportedClientVersionAttribute attClientVersion)
		{
			if(attClientVersion.ClientVersions.Count < 2)
				return true;
			int nMinimumMinorRev;
			int nMinimumMajorRev;
			if(!attClientVersion.GetMajMinRev(1, out nMinimumMajorRev, out nMinimumMinorRev))
				return false;
			if(nMinimumMajorRev == -2)	// Unparsable
				return false;
			return true;
		}

		/// <summary>
		/// Checks entry 0 of the attribute against the client's product version. That version is
		/// read from the executable once and kept in nDEMajRev and nDEMinRev. If the file cannot be
		/// located the method returns false without caching, so the registry is read again for the
		/// next type.
		/// </summary>
		private bool VerifyDEVersion(ZenmeTro.SupportedClientVersionAttribute attClientVersion)
		{
			if(nDEMajRev == -1 || nDEMinRev == -1)
			{
				// Get version number of client ONCE and Only once
				string strFileInstallPath;
				bool bDriveExplorerApp = false;
				RegistryKey regKey;
				FileVersionInfo myFileVersionInfo;
				// The client is told apart by its own executable path. Anything other than the
				// full edition reads the Lite key.
				if(Environment.GetCommandLineArgs()[0].IndexOf(@"DriveExplorer.exe") != -1)
				{
					//Running App was DriveExplorer.exe
					bDriveExplorerApp = true;
					regKey = Registry.LocalMachine.OpenSubKey(@"Software\Fenlevio Automation\DriveExplorer");
					if(regKey == null)
					{
						return false;
					}
					strFileInstallPath = (string)regKey.GetValue("InstallPath");
					if(strFileInstallPath == null)
					{
						regKey = Registry.ClassesRoot.OpenSubKey(@"dxpfile\Shell\Open\Command");
						if(regKey == null)
						{
							return false;
						}
						strFileInstallPath = (string)regKey.GetValue(string.Empty);


						//If the install path is missing and the dxpfile command still holds <TARGETDIR>,
						//call FixRegistry which updates the registry to point to the correct path.
						try
						{
							// A null command value throws on StartsWith, and that case goes to
							// FixRegistry as well.
							if(strFileInstallPath.StartsWith("<TARGETDIR>"))
								strFileInstallPath = FixRegistry();
						}
						catch(System.Exception)
						{
							strFileInstallPath = FixRegistry();
						}
						// Remove file from path and extension
						int nExeIndex = strFileInstallPath.IndexOf(@"DriveExplorer.exe");
						if(nExeIndex < 0)
						{
							return false;
						}
						strFileInstallPath = strFileInstallPath.Remove(nExeIndex);
						// The command value has the form "\"C:\X\app.exe\" \"%1\"". Cutting at the
						// executable name leaves "\"C:\X\"; dropping the leading quote leaves
						// C:\X\, the folder with its trailing separator.
						strFileInstallPath = strFileInstallPath.TrimStart((char)'"');

					}
				}
				else
				{
					//Running App was DriveExplorerLite.exe
					regKey = Registry.LocalMachine.OpenSubKey(@"Software\Fenlevio Automation\DriveExplorer Lite");
					if (regKey == null)
					{
						return false;
					}
					strFileInstallPath = (string)regKey.GetValue("InstallPath");
					if (strFileInstallPath == null)
					{
						return false;
					}
				}
				if(bDriveExplorerApp)
				{
					// InstallPath must end with a path separator because the file name is appended
					// directly.
					strFileInstallPath += @"DriveExplorer.exe";
				}
				else
				{
					strFileInstallPath += @"DriveExplorer Lite.exe";
				}
					myFileVersionInfo = FileVersionInfo.GetVersionInfo(strFileInstallPath);
				nDEMajRev = myFileVersionInfo.ProductMajorPart;
				nDEMinRev = myFileVersionInfo.ProductBuildPart;
			}

			//Check if client version is ahead of the minmum required from the plugin
			//If it is, then move on, if its not. Then stop.
			int nMinimumMinorRev;
			int nMinimumMajorRev;
			// Majors are compared first; the minor revision matters only when the majors are
			// equal.
			if(!attClientVersion.GetMajMinRev(0, out nMinimumMajorRev, out nMinimumMinorRev))
				return false;
			if(nMinimumMajorRev == -2)	// Unparsable
				return false;
			else if(nDEMajRev < nMinimumMajorRev)
				return false;
			else if(nDEMajRev == nMinimumMajorRev && nDEMinRev < nMinimumMinorRev)
				return false;
			return true;
		}

		private bool VerifyIDFVersion(ZenmeTro.SupportedClientVersionAttribute attClientVersion)
		{
			if(attClientVersion.ClientVersions.Count < 2)
				return true;
			int nMinimumMinorRev;
			int nMinimumMajorRev;
			// Only the parsing of entry 3 is checked; no minimum is compared.
			if(!attClientVersion.GetMajMinRev(3, out nMinimumMajorRev, out nMinimumMinorRev))
				return false;
			if(nMinimumMajorRev == -2)	// Unparsable
				return false;
			return true;
		}

		/**
		 * Method Name              : EncodeListOfWizardsToString
		 * 
		 * Arguments:
		 *      int ID                                  : Determine the compatible wizards
		 *                                                with different criteria depending on id.
		 *                                                1=DriveExplorer
		 *                                                2=DriveTools
		 *                                                3=AOP
		 *      out string strEncodedListOfWizards      : List of compatible wizards as output.
		 * 
		 * Description              : This function determines the compatible wizards and puts them all inside a string, serving as
		 *							  output. The fields are separated by the unit separator character so they
		 *							  are not confused with characters in the wizard descriptions.
		 * 
		 **/
		public int EncodeListOfWizardsToString(int ID, out string strEncodedListOfWizards)
		{
			Trace.WriteLine("Entered EncodeListOfWizardsToString(int ID, out string strEncodedListOfWizards )");
			Trace.Flush();
			// The output stays empty on every error return.
			strEncodedListOfWizards = string.Empty;

			Cursor.Current = Cursors.WaitCursor;
         

			if(deviceAccess == null)
			{
				Cursor.Current = Cursors.Default;
				return (int)ErrorReturn.ErrorDeviceAccessIsNull;
			}

			try
			{
				if(0 > GetCompatibleWizards(ID, ref compatibleWizards, false))
				{
					Cursor.Current = Cursors.Default;
					return (int)ErrorReturn.ErrorGetCompatibleWizardsFailed;
				}
			}
			catch(System.Exception exc)
			{
				MessageBox.Show(string.Format(My.Resources.GalroLiaResource.fail_get_list_wizards, exc.Message));
				Cursor.Current = Cursors.Default;
				return (int)ErrorReturn.ErrorGetCompatibleWizardsExceptionThrown;
			}

			// Layout is the version, then the count, then four fields per wizard, with every field
			// followed by the separator, the last one included. Writing ^ for 0x1F, two wizards
			// give 10 fields: 1^2^a.dll^N.A^Desc^Tip^b.dll^N.B^Desc^Tip^
			StringBuilder sbRet = new StringBuilder();

			//First thing in the buffer is the version of this structure, so we can change it
			//in the future without crashing old wizards.
			sbRet.Append(string.Concat(nEncodedListOfWizardsVersion.ToString(),
				chUnitSeperator.ToString()));

			//Next buffer element is the number of wizards found in the buffer.
			sbRet.Append(string.Concat(compatibleWizards.Count.ToString(),
				chUnitSeperator.ToString()));

			//Next, list the members of each wizard in sequence, in their own fields.
			foreach(CompatibleWizard cw in compatibleWizards)
			{
				sbRet.Append(string.Concat(cw.Assembly, chUnitSeperator.ToString(),
					cw.Class, chUnitSeperator.ToString(),
					cw.Description, chUnitSeperator.ToString(),
					cw.DescriptionTip, chUnitSeperator.ToString()));
			}

			strEncodedListOfWizards = sbRet.ToString();

			return 0;
		}


		/// <summary>
		/// Loads strAssembly, creates strClass with deviceAccess and shows it modally over hwnd.
		/// Returns 0 or an ErrorReturnStatus code. nWizardReturn is the wizard's DialogResult as an
		/// int, and stays 0 whenever the wizard is never shown.
		/// </summary>
		public int LaunchModalFormHWND(int hwnd, string strAssembly, string strClass, out int nWizardReturn)
		{
			Trace.WriteLine("\t --- Entered LaunchModalFormHWND()\n\t\t strAssembly = " + strAssembly + ", strClass = " + strClass);
			Trace.Flush();
              
			//Initialize the out parameter
			nWizardReturn = 0;
			// Move active port
			bool bPortChanged = false;
			int nOriginalPort = 0;
			int nConnectedPort = 0;

			Assembly asmWizardAssembly;
			Type typeOfClass;
			object objWizardClass;

			try
			{
				if(deviceAccess == null)
				{
					return (int)ErrorReturnStatus.ErrorDeviceAccessIsNull;
				}

				if(!System.IO.File.Exists(strAssembly))
				{
					return (int)ErrorReturnStatus.ErrorAssemblyFileDoesNotExist;   
				}
			}
			catch(System.Exception exc)
			{
				MessageBox.Show(new WindowWrapper(hwnd), string.Format(My.Resources.GalroLiaResource.exception_LMF_param + System.Environment.NewLine + System.Environment.NewLine + My.Resources.GalroLiaResource.aborting_wizard, exc.ToString()), My.Resources.GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return (int)ErrorReturnStatus.ErrorExceptionThrownAssemblyMissing;
			}
			// check and make sure that the function exist here                        
			asmWizardAssembly = null;
			try
			{
				asmWizardAssembly = Assembly.LoadFrom(strAssembly);
				if(asmWizardAssembly == null)
				{
					MessageBox.Show(new WindowWrapper(hwnd), string.Format(My.Resources.GalroLiaResource.fail_load_assembly + System.Environment.NewLine + System.Environment.NewLine + My.Resources.GalroLiaResource.aborting_wizard, strAssembly), My.Resources.GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return (int)ErrorReturnStatus.ErrorCantLoadAssemblyFile;
				}
			}
			catch(System.Exception exc)
			{
				MessageBox.Show(new WindowWrapper(hwnd), string.Format(My.Resources.GalroLiaResource.exception_load_assembly + System.Environment.NewLine + System.Environment.NewLine + My.Resources.GalroLiaResource.aborting_wizard, strAssembly, exc.ToString()), My.Resources.GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return (int)ErrorReturnStatus.ErrorExceptionThrownCanNotLoadAssemblyFile;
			}

			// A wizard that isn't signed with the browser's own key is shown with its signing
			// information: unsigned, or signed by another publisher.
			byte[] abWizardToken = asmWizardAssembly.GetName().GetPublicKeyToken();
			if (!ByteArrayValueEquals(abWizardToken, Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken()))
				new LanviNixWizardConfirmInfo(abWizardToken != null && abWizardToken.Length > 0);

			typeOfClass = null;
			try
			{
				typeOfClass = asmWizardAssembly.GetType(strClass);
				if (typeOfClass == null)
				{
					return (int)ErrorReturnStatus.ErrorCanNotGetClassTypeFromAssembly;
				}
			}
			catch (System.Exception)
			{
				return (int)ErrorReturnStatus.ErrorExceptionThrownCantGetClassTypeFromAssembly;
			}

			try
			{
				// Set the security
				deviceAccess.SetAccessMode(eAccessMode);
				// The access mode is set before construction so the wizard's constructor already
				// sees it. The one-element array selects the constructor that takes a
				// DeviceAccess; without one, CreateInstance throws MissingMethodException, which
				// is caught below.
				Object[] aobjParams = new Object[] { deviceAccess };
				objWizardClass = Activator.CreateInstance(typeOfClass, aobjParams);

				if(objWizardClass == null)
				{
					MessageBox.Show(new WindowWrapper(hwnd), string.Format(My.Resources.GalroLiaResource.fail_create_class_assembly, strClass, strAssembly));
					return (int)ErrorReturnStatus.ErrorClassInstanceIsNull;
				}
			}
			catch(System.MissingMethodException)
			{
				MessageBox.Show(new WindowWrapper(hwnd),
								string.Format(	My.Resources.GalroLiaResource.fail_create_class_assembly + System.Environment.NewLine +
                                                System.Environment.NewLine +
                                                My.Resources.GalroLiaResource.ensure_DA_in_constructor_only,
												strClass,
												strAssembly),
								My.Resources.GalroLiaResource.launch_wizard_error,
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
				return (int)ErrorReturnStatus.ErrorCanNotCreateClassInstance;
			}
			catch(System.Exception)
			{
				return (int)ErrorReturnStatus.ErrorExceptionThrownCanNotCreateClassInstance;
			}
        
			try
			{
				#region AOP If ONLINE change active port to the inline entry port
				//When editing an online device over the inline connection, make the inline
				//entry port the active port while the wizard runs.
				if((	deviceAccess.GetAccessMode() == AccessModes.ReadWrite) &&
						(deviceAccess is DeviceAccessDE))
				{
					// The port switch happens only in ReadWrite mode, on a DeviceAccessDE that is
					// online over the Inline protocol. Any failed or short read along the way
					// skips the switch without a message.
					ProtocolFlags protocol;
					bool bOnline = false;
					if (deviceAccess.GetProtocol(out protocol) == structErrCode.ERR_SUCCESS &&
						protocol == ProtocolFlags.Inline &&
						deviceAccess.IsDeviceOnline(out bOnline) == structErrCode.ERR_SUCCESS &&
						bOnline)
					{
						// The first request puts the table's byte length in bytes 0-1 as a UInt16.
						// BitConverter reads it in machine byte order, which is little-endian on
						// Windows.
						int nDataTableByteLength = 256;
						int nReadByteCount;
						Byte[] abBuffer = new Byte[nDataTableByteLength];

						nReadByteCount = 0;
						// Get the byte count of the DET list
						if(deviceAccess.SendGeneric(0, false, 0, 2, 0, (Byte)TableID.DataEndpointTable, ref abBuffer, ref nReadByteCount) == structErrCode.ERR_SUCCESS &&
							nReadByteCount >= sizeof(UInt16))
						{
							// Get the length of the DET list in bytes.
							UInt16 nDetLengthBytes = BitConverter.ToUInt16(abBuffer, 0);
							// Get the DET list only
							nReadByteCount = 0;
							if(deviceAccess.SendGeneric( 0,                             // Manufacturer
															0,                          // No translation info
															(int) Service.GET_AND_SAVE, // GetAndSave This is a string service
															nDetLengthBytes,            // Table Length
															1,                          // Start at the first byte
															ref abBuffer,               // In/Out buffer
															ref nReadByteCount) == structErrCode.ERR_SUCCESS &&
														nReadByteCount >= sizeof(UInt16))
							{
								Int32 nDETCount = 0;
								Int32 nDETAddress = 0;
								Int32 nInlineEntryPort = 0;
								bool bDETListRead = true;
								nDETCount = (Int32)BitConverter.ToUInt16(abBuffer, 0);
								// Entry i is element 2+i and must return at least 18 bytes. Its
								// address is the UInt16 at bytes 16-17, and the inline entry port
								// is the largest address: entries with addresses 1, 5 and 3 give
								// 5.
								for (int i = 0; i < nDETCount; ++i)
								{
									nReadByteCount = 0;
									if(deviceAccess.SendGeneric(	0,                      //Manufacturer
																	0,                      // No translation info
																	(int)Service.GET_AND_SAVE,// GetAndSave This is a string service
																	nDetLengthBytes,        // Table Length
																	2+i, ref abBuffer,          // In/Out buffer
																	ref nReadByteCount) != structErrCode.ERR_SUCCESS ||
															nReadByteCount < 18)
									{
										bDETListRead = false;
										break;
									}

									nDETAddress = (Int32)BitConverter.ToUInt16(abBuffer,16);
									nInlineEntryPort = Math.Max(nInlineEntryPort, nDETAddress);
								}
								if (bDETListRead)
								{
									// When every address is 0, the index of the last entry is used
									// instead, so 3 entries give port 2. A failed or short read of
									// any entry leaves the active port alone.
									if (nInlineEntryPort == 0)
									{
										nInlineEntryPort = nDETCount - 1;
									}

									// The connected port must lie in 1..DeviceAccess.PortCount. It
									// picks the parameter that holds the one-byte active DET item.
									if(deviceAccess.GetConnectedPortValue(out nConnectedPort) == structErrCode.ERR_SUCCESS &&
										nConnectedPort > 0 &&
										nConnectedPort <= DeviceAccess.PortCount)
									{
										//DET GOOD - If Active pointer is not equal to the nInlineEntryPort then switch
										nReadByteCount = 0;
										int nActiveDETItem = 0;
										//For service 2 we just get the value out of the parameter table
										// for the port nConnectedPort.
										if (deviceAccess.SendGeneric(	0,
																		0,
																		(int)Service.PARAMETER_VALUE,
																		nConnectedPort,
																		1, 
																		ref abBuffer,
																		ref nReadByteCount) == structErrCode.ERR_SUCCESS &&
																		nReadByteCount >= 1)
										{
											nActiveDETItem = abBuffer[0];
											if(nActiveDETItem == nInlineEntryPort)
											{
												deviceAccess.AccessLevelSetToHighest = true;
											}
											else
											{
												// The old item is kept so the finally block can
												// write it back. The status of this write is not
												// checked.
												bPortChanged = true;
												nOriginalPort = nActiveDETItem;
												abBuffer[0] = (byte)nInlineEntryPort;
												nReadByteCount = 1;
												deviceAccess.SendGeneric(	0,
																			1,
																			(int)Service.PARAMETER_VALUE,
																			nConnectedPort,
																			1,
																			ref abBuffer,
																			ref nReadByteCount);
												deviceAccess.AccessLevelSetToHighest = true;
											}
										}
									}
								}
							}
						}
					}
				}
				#endregion AOP If ONLINE change active port to the inline entry port

				//Start the Wizard
				try
				{
					// The owner handle is passed only to TreeWizardForm wizards and only when it
					// is nonzero. A failure there does not stop the launch.
					if(objWizardClass is RADrvWizardControls.TreeWizardForm && hwnd != 0)
					{
						try
						{
							((RADrvWizardControls.TreeWizardForm)objWizardClass).SetParentHWnd(hwnd);
						}
						catch(System.Exception)
						{
						}
					}
					Form form = (Form)objWizardClass;
					if(form == null)
					{
						return (int)ErrorReturnStatus.ErrorFormIsNull;
					}
				
					Trace.WriteLine("Calling (int)form.ShowDialog(new WindowWrapper(hwnd))");
					nWizardReturn = (int)form.ShowDialog(new WindowWrapper(hwnd));
					Trace.WriteLine("Finished (int)form.ShowDialog(new WindowWrapper(hwnd))");
					// ShowDialog does not dispose the form when it closes, so it is disposed here.
					form.Dispose();
				}
				finally
				{
					// Fix Active Port
					if(bPortChanged)
					{
						// This runs even when the wizard throws. The raised access level is
						// dropped first, then the active item goes back to its value from before
						// the launch.
						int nReadByteCount = 0;
 						byte[] abBuffer = new Byte[256];
						abBuffer[0] = (byte)nOriginalPort;
						nReadByteCount = 1;
						deviceAccess.AccessLevelSetToHighest = false;
						deviceAccess.SendGeneric(	0,
													1,
													(int)Service.PARAMETER_VALUE,
													nConnectedPort,
													1,
													ref abBuffer,
													ref nReadByteCount);
					}
				}
			}
			catch(System.Exception)
			{
				//Continue so COM can be released.
				try
				{
					// nWizardReturn stays 0 on this path.
					return (int)ErrorReturnStatus.ErrorLaunchingWizardCaughtException;
				}
				catch(System.Exception extraExc)
				{
					string strEx = extraExc.Message;
					return (int)ErrorReturnStatus.ErrorLaunchingWizardFinalCatch;
				}

			}
			return 0;

		}

		/// <summary>
		/// Examines a file path to a suspected, but not guaranteed .NET assembly file,
		/// and returns a value indicating whether it really is one or not.
		/// </summary>
		/// <param name="strFilePath">The full or relative path to the file in question.</param>
		/// <returns><b>true</b> if strFilePath points to an assembly, otherwise <b>false</b>.</returns>
		public static bool IsAssembly(string strFilePath)
		{
			//If this assembly can open the putative assembly file, we'll assume it is one.
			try
			{
					// GetAssemblyName reads the manifest without loading the file. It throws for
					// native or non-PE files, which makes the result false.
					AssemblyName asmName = AssemblyName.GetAssemblyName(strFilePath);
					byte[] token = asmName.GetPublicKeyToken();
                    
					if (true == ByteArrayValueEquals(token,
                        Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken()))
					{
						return false;
					}

			}
			catch
			{
				return false;
			}
			Assembly asm = null;
			try
			{
				// LoadFrom loads the file into the process as a side effect of this check.
				asm = Assembly.LoadFrom(strFilePath);  //This Assembly
			}
			catch
			{
				return false;
			}
			if(asm != null)
				return true;
			return false;
		}
		private static bool ByteArrayValueEquals(byte[] array1, byte[] array2)
        {
			if (array1 == array2) 
                return true;

			if(array1 == null || array2 == null) 
				return false;

			if(array1.Length != array2.Length) 
				return false;

			for (int i = 0; i < array1.Length; i++) 
			{
				if (!array1[i].Equals(array2[i])) 
					return false;
			}
			return true;
		}

		public static bool DoesInheritFrom(Type subClass, Type superClass)
		{
			// Only strict subclasses count, and every base up the chain is checked.
			if(subClass == superClass)
			{
				return false;	// Opinions may vary on this, don't see the point tho
			}

			for(Type t = subClass.BaseType; t != null; t = t.BaseType)
			{
				if(t == superClass)
					return true;
			}
			return false;
		}
		#region Callbacks

		protected override void OnLoad(EventArgs e)
		{
			//Only show the read-only indicator when the device is read only.
			if(eAccessMode != AccessModes.ReadOnly)
			{
				// Outside read-only mode the indicator is hidden, and both the list and the tree
				// stretch from their top down to the label's bottom. A list at Y 10 and a label at
				// Y 200 that is 20 high give a height of 210.
				readOnlyLabel.Visible = false;
				readOnlyPictureBox.Visible = false;
				Size maxSize;
				maxSize = new Size(this.compatibleWizardsListBox.Width, this.readOnlyLabel.Location.Y - this.compatibleWizardsListBox.Location.Y + this.readOnlyLabel.Height);
				this.compatibleWizardsListBox.Size = maxSize;
				this.CompatibleWizardsTreeBox.Size = maxSize;
			}

			Cursor.Current = Cursors.WaitCursor;

			base.OnLoad (e);
			// Captured after base.OnLoad so MouseMove can restore the list's own tip when the
			// pointer leaves the items.
			strOriginalCompatibleWizardsListBoxToolTip = this.availableWizardsToolTip.GetToolTip(compatibleWizardsListBox);
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Breaks the trimmed text at whitespace runs so lines stay within nWrapToColumn wherever a
		/// break exists. The whitespace at a break is dropped, and a word longer than the column
		/// stays whole. Text no longer than the column, or without whitespace, comes back trimmed.
		/// For example, "aaa bbb ccc" at 5 gives "aaa\nbbb\nccc".
		/// </summary>
		public string WrapTextToColumn(string strToWrap, int nWrapToColumn)
		{
			string strTrimmedString = strToWrap.Trim();
			if (strTrimmedString.Length > nWrapToColumn)
			{
				StringBuilder strBuilder = new StringBuilder(255);
				Regex rx = new Regex(@"\s+");
				MatchCollection matchCollection = rx.Matches(strTrimmedString);

				if (matchCollection.Count < 1)
					return strTrimmedString.Trim();

				int nOldPrintPosition = 0;
				int nMatchPosition = 0;
				int nTempMatchPosition = 0;
				int nTempMatchLength = 0;
				int nLengthAdjust = 0;

				int nSubStart = 0;
				int nSubEnd = 0;
				int nMatchCount = 0;

				foreach(Match _resultMatch in matchCollection)
				{
					nMatchCount++;
					nTempMatchPosition = nMatchPosition;
					nMatchPosition = _resultMatch.Index;
					if(nMatchPosition > nWrapToColumn + nOldPrintPosition + nLengthAdjust)
					{
						if(nTempMatchPosition != nOldPrintPosition)
						{
							nSubStart = nOldPrintPosition + nLengthAdjust;
							nSubEnd = nTempMatchPosition - nLengthAdjust - nOldPrintPosition;
							strBuilder.Append(strTrimmedString.Substring(nSubStart, nSubEnd));
							strBuilder.Append("\n");

							nOldPrintPosition = nTempMatchPosition;
							// nLengthAdjust is the whitespace length at the last break, which is
							// skipped at the start of the next line.
							nLengthAdjust = nTempMatchLength;

							// On the last match, break once more if the text before it is still too long.
							if(nMatchCount == matchCollection.Count && nMatchPosition - nSubStart > nWrapToColumn)
							{
								nSubStart = nOldPrintPosition + nLengthAdjust;
								nSubEnd = nMatchPosition - nLengthAdjust - nOldPrintPosition;
								strBuilder.Append(strTrimmedString.Substring(nSubStart, nSubEnd));
								strBuilder.Append("\n");

								nOldPrintPosition = nMatchPosition;
								nLengthAdjust = _resultMatch.Length;
							}
						}
						else
						{
							nSubStart = nOldPrintPosition + nLengthAdjust;
							nSubEnd = nMatchPosition - nLengthAdjust - nOldPrintPosition;
							strBuilder.Append(strTrimmedString.Substring(nSubStart, nSubEnd));
							strBuilder.Append("\n");

							nOldPrintPosition = nMatchPosition;
							nLengthAdjust = _resultMatch.Length;
						}
					}
					nTempMatchLength = _resultMatch.Length;
				}

					
				if (nMatchPosition < strTrimmedString.Length)
				{
					nSubStart = nOldPrintPosition + nLengthAdjust;
					nSubEnd = strTrimmedString.Length - nOldPrintPosition - nLengthAdjust;
					strBuilder.Append(strTrimmedString.Substring(nSubStart, nSubEnd));
				}


				return strBuilder.ToString();

			}
			else
			{
				return strTrimmedString.Trim();
			}
		}


		/// <summary>
		/// Returns the previous level. The int is cast without a range check and later ANDed with
		/// each wizard's allowed levels.
		/// </summary>
		public int SetClientLevel(int nClientLevel)
		{
			int nOldLevel = (int)eClientLevel;
			eClientLevel = (ZenmeTro.ClientLevelFlags)nClientLevel;
			return nOldLevel;
		}

		/// <summary>
		/// false selects ReadWrite. Returns whether the mode was ReadOnly before. It must run before
		/// listing, since IsCompatible rejects every wizard unless the mode is ReadOnly or
		/// ReadWrite.
		/// </summary>
		public bool SetDeviceAsReadOnly(bool bDeviceIsReadOnly)
		{
			bool bOldIsReadOnly = (eAccessMode == AccessModes.ReadOnly);
			eAccessMode = (bDeviceIsReadOnly)?(AccessModes.ReadOnly):(AccessModes.ReadWrite);
			return bOldIsReadOnly;
		}
		#endregion Callbacks

		/// <summary>
		/// This function spawns a thread to preload the .NET assemblies for
		/// all the installed Wizards found in the directory of this assembly. This serves to startup the 
		/// Wizards more quickly.
		/// </summary>
		public static void LoadWizardDlls()
		{
			Trace.WriteLine("Entered BrowserForm::LoadWizardDLLs()");

			// The thread is a foreground thread, so the process does not exit until the preload
			// finishes. Nothing waits for it here.
			Thread thr = new Thread(new ThreadStart(Async_LoadWizardDLLs));
			thr.Start();
			Trace.WriteLine("Finished BrowserForm::LoadWizardDLLs()");
		}

		/// <summary>
		/// Reads and caches the port, codes, revision and online state of the device's current
		/// port. Only a positive status counts as failure, and the first failure throws, leaving
		/// the later fields at their initial values.
		/// </summary>
		protected void SetDeviceAccessDetailsCache()
		{
			if(deviceAccess == null)
			{
				throw new System.Exception(My.Resources.GalroLiaResource.no_DA_fail_DAD);
			}

			if(0 < deviceAccess.GetPortValue(out nPortNumber))
			{
				throw new System.Exception(My.Resources.GalroLiaResource.fail_port_number);
			}

			if(0 < deviceAccess.GetBrandCode(nPortNumber, out nBrandCode))
			{
				throw new System.Exception(string.Format(My.Resources.GalroLiaResource.fail_brand_code, nPortNumber));
			}

			if(0 < deviceAccess.GetFamilyCode(nPortNumber, out nFamilyCode))
			{
				throw new System.Exception(string.Format(My.Resources.GalroLiaResource.fail_family_code, nPortNumber));
			}

			if(0 < deviceAccess.GetConfigCode(nPortNumber, out nConfigCode))
			{
				throw new System.Exception(string.Format(My.Resources.GalroLiaResource.fail_config_code, nPortNumber));
			}

			if(0 < deviceAccess.GetCustomCode(nPortNumber, out nCustomCode))
			{
				throw new System.Exception(string.Format(My.Resources.GalroLiaResource.fail_custom_code, nPortNumber));
			}

			int majorRev;
			int minorRev;
			string strRevision;
			if(0 < deviceAccess.GetProductRev(nPortNumber, out majorRev, out minorRev, out strRevision))
			{
				throw new System.Exception(string.Format(My.Resources.GalroLiaResource.fail_custom_code, nPortNumber));
			}

			try
			{
				// Parsed with the invariant culture, so "2.001" is 2.001 whatever the user's
				// locale; a comma decimal throws.
				dRevision = double.Parse(strRevision, NumberFormatInfo.InvariantInfo);
			}
			catch (System.Exception exc)
			{
				string strExc = string.Format(My.Resources.GalroLiaResource.fail_convert_rev_string, strRevision, exc.Message);
				throw new System.Exception(strExc);
			}

			if(0 < deviceAccess.IsDeviceOnline(out bIsOnline))
			{
				throw new System.Exception(My.Resources.GalroLiaResource.fail_online_status);
			}
		}

		// Without portData the cached details of the device's own port are used.
				protected bool IsCompatible(ZenmeTro.CompatibleDevicesAttribute cda, bool allowNonReadyWizards, PortData portData = null)
		{
			// Online state and brand code always come from the cached details of the device's own
			// port, even when portData is given. The brand matches when the two codes share a bit:
			// 0x2 against 0x3 passes, 0x4 against 0x3 fails.
			if(deviceAccess == null)
				return false;
		
			// Local Vars
			int nFamilyCode;
			double devRevision;
			int nConfigCode;
			int nCustomCode;
			if (portData == null)
			{
				nFamilyCode = this.nFamilyCode;
				devRevision = this.dRevision;
				nConfigCode = this.nConfigCode;
				nCustomCode = this.nCustomCode;
			}
			else
			{
				nFamilyCode = portData.FamilyCode;
				devRevision = portData.Revision;
				nConfigCode = portData.ConfigCode;
				nCustomCode = portData.CustomCode;
			}
			// Outside non-ready mode, an OfflineOnly wizard is dropped while the device is online
			// and an OnlineOnly wizard while it is offline.
			if(!allowNonReadyWizards)
			{
				if ((bIsOnline  && cda.SupportedConnection == SupportedConnections.Offline) || 
					(!bIsOnline && cda.SupportedConnection == SupportedConnections.Online))
				{
					return false;
				}
			}

			//Test the brand code - gotta have this right.
			if((nBrandCode & (int)cda.BrandCode) == 0)
				return false;

			//We need to determine whether the requested access mode matches
			//the mode being offered by the Wizard plug-in; if so, we're OK.
			//If not, then IF the requested access mode is editing, and the offered mode is
			//read-only, then edit mode can still be allowed provisionally, but its
			//up to the wizard not to damage parameters or the device.

			//If we're in ReadOnly, but the device doesn't support it...
			switch(eAccessMode)
			{
				// A ReadOnly session accepts only ReadOnly wizards. A ReadWrite session accepts
				// ReadWrite and ReadOnly wizards. Non-ready mode lifts both limits, and any other
				// session mode rejects every wizard.
				case AccessModes.ReadOnly:
					if(cda.AccessMode != AccessModes.ReadOnly)
					//...and we're not listing non-ready wizards.....
						if(!allowNonReadyWizards)
							return false;
					break;

				case AccessModes.ReadWrite:
					if(cda.AccessMode != AccessModes.ReadWrite)
						if(cda.AccessMode != AccessModes.ReadOnly)
						//...and we're not listing non-ready wizards.....
							if(!allowNonReadyWizards)
								return false;
					break;

				case AccessModes.Undefined:
				default:
					return false;
			}


			// The first device entry that fits accepts the wizard. A family or config code of -1
			// in the attribute matches any value.
			foreach(ZenmeTro.Device device in cda.CompatibleDevices)
			{
				// Firmware is compared by exact double equality unless bFWVerIsMinimum is set: a
				// minimum of 2.0 accepts 2.5, an exact 2.0 does not. A custom code of -1 in the
				// attribute matches only a device whose custom code is 0.
				if ((device.nFamilyCode == -1 || device.nFamilyCode == nFamilyCode) &&
					(!device.bFWVerIsMinimum || device.dFirmWareVersion <= devRevision) &&
					(device.bFWVerIsMinimum || device.dFirmWareVersion == devRevision) &&
					(device.nConfigCode == -1 || device.nConfigCode == nConfigCode) &&
					(device.nCustomCode != -1 || nCustomCode == 0) &&
					(device.nCustomCode == -1 || device.nCustomCode == nCustomCode))
				{
					return true;
				}

			}
			return false;
		}

		/// <summary>
		/// Queries the device live rather than using the cached bIsOnline. An offline device passes
		/// any protocol. When online, the protocol must be readable and share a flag with
		/// eAllowedProtocols.
		/// </summary>
		protected bool IsConnectedUsing(ZenmeTro.ProtocolFlags eAllowedProtocols)
		{
			if(deviceAccess == null)
				return false;

			bool bIsOnline = false;
			int nresult;
			nresult = deviceAccess.IsDeviceOnline(out bIsOnline);
			if(bIsOnline == false)
			{
				return true;
			}
			ZenmeTro.ProtocolFlags eProtocol;
			nresult = deviceAccess.GetProtocol(out eProtocol);
			if (nresult != 0)
			{
				return false;
			}
			if((eProtocol & eAllowedProtocols) != ProtocolFlags.None)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Passes when the two flag sets AND to anything other than 0.
		/// </summary>
		protected bool DoesClientLevelAllowRunning(ZenmeTro.ClientLevelFlags eRequestedClientLevel)
		{
			//BitSet is and
			if((eRequestedClientLevel & eClientLevel) == 0)
				return false;
			return true;
		}
		/// <summary>
		/// The wizard must include the WinPC platform bit.
		/// </summary>
		protected bool DoesPlatformAllowRunning(ZenmeTro.PlatformFlags eWizardPlatform)
		{
			if(((int)eWizardPlatform & (int)PlatformFlags.WinPC) == 0x0)
				return false;
			return true;
		}

		#region TreeView
		/// presort using NodeSorter which implements the IComparer interface.
		public class NodeSorter : IComparer
		{
			/// <summary>
			/// Orders tree nodes by text, ignoring case.
			/// </summary>
			public int Compare(object x, object y)
			{
				TreeNode tx = x as TreeNode;
				TreeNode ty = y as TreeNode;
				return string.Compare(tx.Text, ty.Text, true);
			}
		}

		/// <summary>
		/// The fixed categories Startup, Application, Diagnostic and Other come first, in that order. A
		/// wizard whose type name matches none of them gets a new root node after them. Nodes are
		/// found by Name, which is set to the text.
		/// </summary>
		private void SetupCompatibleWizardsTreeBox()
		{
		//create wizard image list
			ImageList il = new ImageList();
			il.Images.Add(My.Resources.GalroLiaResource.WizardFolder);
			// Index 0 is the folder image used by categories. Index 1 is a blank 1x1 image, so
			// wizard leaves show no icon.
			il.Images.Add(new Bitmap(1, 1));
			CompatibleWizardsTreeBox.ImageList = il;
			CompatibleWizardsTreeBox.ImageIndex = -1;

			TreeNode wizardPT = new TreeNode(WizardType.GetTypeName(WizardTypes.Startup), 0, 0);
			wizardPT.Name = wizardPT.Text;
			CompatibleWizardsTreeBox.Nodes.Add(wizardPT);

			TreeNode wizardIO = new TreeNode(WizardType.GetTypeName(WizardTypes.Application), 0, 0);
			wizardIO.Name = wizardIO.Text;
			CompatibleWizardsTreeBox.Nodes.Add(wizardIO);

			TreeNode wizardSC = new TreeNode(WizardType.GetTypeName(WizardTypes.Diagnostic), 0, 0);
			wizardSC.Name = wizardSC.Text;
			CompatibleWizardsTreeBox.Nodes.Add(wizardSC);

			TreeNode wizardOT = new TreeNode(WizardType.GetTypeName(WizardTypes.Other), 0, 0);
			wizardOT.Name = wizardOT.Text;
			CompatibleWizardsTreeBox.Nodes.Add(wizardOT);

			foreach (CompatibleWizard wizard in compatibleWizards)
			{
				//find category node
				TreeNode[] wizcategory = CompatibleWizardsTreeBox.Nodes.Find(wizard.WizardType, true);
				TreeNode twizcategory = null;
				TreeNode wizardnode = new TreeNode(wizard.Description);
				
				if (wizcategory.Length == 0)
				{
					twizcategory = new TreeNode(wizard.WizardType);
					twizcategory.Name = twizcategory.Text;
					twizcategory.ImageIndex = 0;
					CompatibleWizardsTreeBox.Nodes.Add(twizcategory);
				}
				else
				{
					twizcategory = wizcategory[0];
				}

				//insert wizard node
				wizardnode.Name = wizardnode.Text;
				wizardnode.ImageIndex = 1;
				wizardnode.SelectedImageIndex = 1;
				wizardnode.ToolTipText = wizard.DescriptionTip;
				wizardnode.Tag = wizard;
				int nodeKey = 0;
				// Each wizard is inserted before the first child whose text is not greater, so a
				// category ends up in descending culture-sensitive order: Alpha, Gamma and Beta
				// inserted in turn give Gamma, Beta, Alpha.
				foreach (TreeNode node in twizcategory.Nodes)
				{
					if (wizardnode.Text.CompareTo(node.Text) >= 0)
					{
						break;
					}
					else
					{
						nodeKey++;
					}
				}
				twizcategory.Nodes.Insert(nodeKey, wizardnode);
			}

			//remove empty nodes
			do
			{
				// PrevNode is read before removal because a removed node no longer has siblings.
				// Only the four fixed categories are visited; added categories always hold a
				// wizard.
				TreeNode n = wizardOT;
				wizardOT = wizardOT.PrevNode;
				if (n.Nodes.Count == 0)
				{
					CompatibleWizardsTreeBox.Nodes.Remove(n);
				}
			} while (wizardOT != null);

			CompatibleWizardsTreeBox.ExpandAll();
		}
		#endregion

		#region Events
		// CALLBACKS
		private void compatibleWizardsListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (compatibleWizardsListBox.SelectedIndex > -1)
			{
				selectButton.Enabled = true;
			}
			else
			{
				selectButton.Enabled = false;
			}
		}

		private void compatibleWizardsTreeBox_SelectedIndexChanged(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			
			// Only wizard leaves (Level above 0) enable Select; category nodes do not.
			if (CompatibleWizardsTreeBox.SelectedNode == null)
			{
				selectButton.Enabled = false;
			}
			else if (CompatibleWizardsTreeBox.SelectedNode.Level > 0)
			{
				selectButton.Enabled = true;
			}
			else
			{
				selectButton.Enabled = false;
			}
		}

		private void compatibleWizardsListBox_DoubleClick(object sender, System.EventArgs e)
		{
			if (compatibleWizardsListBox.SelectedIndex > -1 && compatibleWizardsListBox.Enabled)
			{
				Point cp = compatibleWizardsListBox.PointToClient(Control.MousePosition);
				Rectangle ra = compatibleWizardsListBox.GetItemRectangle(compatibleWizardsListBox.SelectedIndex);
				// A double click below the last item still reports the selected index, so the
				// selection is cleared to avoid launching from blank space.
				if (cp.Y > ra.Bottom)
				{
					compatibleWizardsListBox.SelectedIndex = -1;					
				}
			}
			if (compatibleWizardsListBox.SelectedIndex < 0)
			{
				return;
			}

			DialogResult = DialogResult.OK;
			Close();
		}

		private void compatibleWizardsTreeBox_DoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			if (CompatibleWizardsTreeBox.SelectedNode == null)
			{
				selectButton.Enabled = false;
				return;
			}
			else if (CompatibleWizardsTreeBox.SelectedNode.Level == 0)
			{
				// A double click on a category clears the selection so it does not close the
				// dialog.
				CompatibleWizardsTreeBox.SelectedNode = null;
				selectButton.Enabled = false;
				return;
			}

			DialogResult = DialogResult.OK;
			Close();
		}

		private void helpButton_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show(My.Resources.GalroLiaResource.not_implemented);
		}

		#endregion Events

		private void compatibleWizardsListBox_MouseMove(object sender, MouseEventArgs e)
		{
			bool bMultimode = true;
			bool bOldTip = false;
			Point p = compatibleWizardsListBox.PointToClient(Control.MousePosition);
			int nIndex = compatibleWizardsListBox.IndexFromPoint(p);
			if (nIndex > -1)
			{
				CompatibleWizard cw = (CompatibleWizard)compatibleWizardsListBox.Items[nIndex];
				string strTip;
				int nColSize = 50;
				bool bLFCheck = false;
				string checkString = cw.DescriptionTip;
				// A real newline in the tip is kept as is. A literal backslash-n becomes a newline
				// when no doubled backslash-n is present. Otherwise the tip is wrapped at 50
				// columns.
				for (int i = 0; i < checkString.Length; i++)
				{
					if (checkString[i] == '\n')
					{
						bLFCheck = true;
						break;
					}
				}
				if (!bLFCheck)
				{
					Regex r = new Regex(@"\\\\n");
					Regex r2 = new Regex(@"\\n");
					if (!r.IsMatch(cw.DescriptionTip) && r2.IsMatch(cw.DescriptionTip))
					{
						strTip = r2.Replace(cw.DescriptionTip, "\n");
					}
					else
					{
						strTip = WrapTextToColumn(cw.DescriptionTip, nColSize);
					}
				}
				else
				{
					strTip = cw.DescriptionTip;
				}

				if ((availableWizardsToolTip.GetToolTip(compatibleWizardsListBox) != strTip) || bOldTip)
				{
					// When a different tip is already set it is cleared first, so the new text is
					// only set on a later mouse move.
					if (availableWizardsToolTip.GetToolTip(compatibleWizardsListBox) == string.Empty || !bMultimode)
					{
						availableWizardsToolTip.SetToolTip(compatibleWizardsListBox, strTip);
					}
					else
					{
						availableWizardsToolTip.SetToolTip(compatibleWizardsListBox, string.Empty);
					}
				}
			}
			else
			{
				if (availableWizardsToolTip.GetToolTip(compatibleWizardsListBox) != strOriginalCompatibleWizardsListBoxToolTip)
				{
					availableWizardsToolTip.SetToolTip(compatibleWizardsListBox, strOriginalCompatibleWizardsListBoxToolTip);
				}
			}
		}

		/// <summary>
		/// The method that runs on a separate thread to load the .NET assemblies
		/// for the Wizards found in the directory of this assembly. It is started by
		/// BrowserForm::LoadWizardDLLs().
		/// </summary>
		private static void Async_LoadWizardDLLs()
		{
			Trace.WriteLine("Entered BrowserForm::Async_LoadWizardDLLs()");
			try
			{
				string strAssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

				if(false == Directory.Exists(strAssemblyPath))
				{
					return;
				}

				List<string> fileList = new List<string>();
				fileList.AddRange(Directory.GetFiles(strAssemblyPath, "*.dll"));
				fileList.AddRange(Directory.GetFiles(strAssemblyPath, "*.exe"));

				foreach(string file in fileList)
				{
					#region Check assemble File List with Attributes
					if(IsAssembly(file))
					{
						Assembly asm = Assembly.LoadFrom(file);
						if(asm != null)
						{
							Type[] typeList = null;
							try
							{
								// Load and image errors are ignored without a trace; only other
								// errors are traced.
								typeList = asm.GetTypes();
							}
							catch(ReflectionTypeLoadException excRTLE)
							{
								//Just ignore this - not an issue
								excRTLE.ToString();
								continue;
							}
							catch(BadImageFormatException excBIFE)
							{
								//Not an issue, either, just ignore it.
								excBIFE.ToString();
								continue;
 							}
							catch(System.Exception exc)
							{
								Trace.WriteLine(string.Format(My.Resources.GalroLiaResource.fail_get_types_assembly, file, exc.Message));
								Trace.WriteLine(exc.ToString());
								continue;
							}
							if(typeList != null && typeList.Length > 0)
							{
								//Trigger resource read
								//just pick the first one.
								try
								{
									// Creating a resource manager and reading any key forces the
									// type's resources to be looked up. The result is ignored.
									ComponentResourceManager rman = new ComponentResourceManager(typeList[0]);
									rman.GetString("h");	//Dummy read - don't care if it's there.
								}
								catch // Reflection security problems
								{
									//don't care if we don't get the wizards' resources, we're just trying to preload their environments.
								}

							}
						}
					}
					#endregion
				}
			}
			catch //Thread catcher
			{
				Trace.WriteLine("Warning - Caught exception in BrowserForm::Async_LoadWizardDLLs()");
				return;
			}

			Trace.WriteLine("Finished BrowserForm::Async_LoadWizardDLLs()");
			return;
		}
		#endregion Methods
	}
}
