/*
 * A wizard page that lists the configuration changes made on earlier pages and, when the device is
 * online, lets the user unlock it with a password, apply those changes and lock it again.
 * OnPageShow picks the online or offline tab from the device's online state, fills that tab's text
 * box from GetPendingChangesString, and starts a 250 ms poll of parameters 5 and 70 through an
 * AcquisitionUpdate. Each poll result runs m_AcqUpdate_ParametersUpdate, which sets m_bLocked and
 * switches the lock image, the buttons and the fault labels. The button handlers write parameters
 * 1, 5 and 6 and depend on m_bLocked being kept current by that poll; OnPageUnshow disposes the
 * poller.
 */
using Microsoft.VisualBasic.CompilerServices;
using ZenmeTro;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace SafeSpeedMonitorStartupWizard
{
	public class SafeSpeedMonitor_Pending_Changes_Page : RADrvWizardControls.WizardPage
	{
		/// <summary>
		/// Parameter numbers used by this page. The methods below pass the literal numbers rather
		/// than these constants, so a renumbering has to be made at each call as well.
		/// </summary>
		private const int Param_LockState = 5;

		/// <summary>
		/// Polled every 250 ms; an internal value above zero makes the fault labels visible.
		/// </summary>
		private const int Param_FaultConfig = 70;

		/// <summary>
		/// The password text box is written to this parameter before lock or unlock is requested.
		/// </summary>
		private const int Param_Password = 1;

		/// <summary>
		/// Its image is switched between the Locked and Unlocked resources by the poll handler.
		/// </summary>
		internal virtual PictureBox LockPictureBox
		{
			get
			{
				return this._LockPictureBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._LockPictureBox = value;
			}
		}

		internal virtual Label FaultInfoLabel
		{
			get
			{
				return this._FaultInfoLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._FaultInfoLabel = value;
			}
		}

		/// <summary>
		/// Shows the engineering value of parameter 70 while its internal value is above zero, and
		/// is cleared and hidden otherwise.
		/// </summary>
		internal virtual Label FaultInfo70Label
		{
			get
			{
				return this._FaultInfo70Label;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._FaultInfo70Label = value;
			}
		}

		/// <summary>
		/// Starts locked, so ApplyButton_Click does nothing until a poll reports parameter 5 as
		/// zero; portNumber is not set here, unlike in the other constructor.
		/// </summary>
		public SafeSpeedMonitor_Pending_Changes_Page()
		{
			this.m_bLocked = true;
			this.InitializeComponent();
		}

		/// <summary>
		/// The parent must be a SafeSpeedMonitorStartupWizard, or the cast throws
		/// InvalidCastException; the port number is copied once here and used by every device call
		/// on this page.
		/// </summary>
		public SafeSpeedMonitor_Pending_Changes_Page(RADrvWizardControls.TreeWizardForm parent)
		{
			this.m_bLocked = true;
			this.InitializeComponent();
			this.portNumber = ((SafeSpeedMonitorStartupWizard)((RADrvWizardControls.RADrvAPIForm)parent)).PortNumber;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// OnPageShow collapses the tab headers, so the visible page is chosen only by code, from
		/// the device's online state.
		/// </summary>
		internal virtual TabControl PageTabs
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

		internal virtual TabPage OfflineTabControl
		{
			get
			{
				return this._OfflineTabControl;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._OfflineTabControl = value;
			}
		}

		internal virtual Label Label2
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

		internal virtual TabPage OnlineTabControl
		{
			get
			{
				return this._OnlineTabControl;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._OnlineTabControl = value;
			}
		}

		internal virtual TextBox pendingChangesTextBox
		{
			get
			{
				return this._pendingChangesTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._pendingChangesTextBox = value;
			}
		}

		internal virtual Label Label4
		{
			get
			{
				return this._Label4;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._Label4 = value;
			}
		}

		internal virtual TextBox pendingChangesTextBox2
		{
			get
			{
				return this._pendingChangesTextBox2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._pendingChangesTextBox2 = value;
			}
		}

		internal virtual Label Label3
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

		/// <summary>
		/// Moves the Click handler from the old button to the new one whenever the control is
		/// replaced, so the button that is assigned holds exactly one subscription from this
		/// setter.
		/// </summary>
		internal virtual Button UnlockButton
		{
			get
			{
				return this._UnlockButton;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = new EventHandler(this.UnlockButton_Click);
				Button button = this._UnlockButton;
				if (button != null)
				{
					button.Click -= eventHandler;
				}
				this._UnlockButton = value;
				button = this._UnlockButton;
				if (button != null)
				{
					button.Click += eventHandler;
				}
			}
		}

		/// <summary>
		/// Same handler rewiring as UnlockButton, for the forgot-password handler.
		/// </summary>
		internal virtual Button ForgotPasswordButton
		{
			get
			{
				return this._ForgotPasswordButton;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = new EventHandler(this.ForgotPasswordButton_Click);
				Button button = this._ForgotPasswordButton;
				if (button != null)
				{
					button.Click -= eventHandler;
				}
				this._ForgotPasswordButton = value;
				button = this._ForgotPasswordButton;
				if (button != null)
				{
					button.Click += eventHandler;
				}
			}
		}

		internal virtual Label passwordLabel
		{
			get
			{
				return this._passwordLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._passwordLabel = value;
			}
		}

		/// <summary>
		/// Masked with '*'; lock and unlock both pass its text to parameter 1 after checking it
		/// with IsParameterStringLegal.
		/// </summary>
		internal virtual MaskedTextBox passwordTextBox
		{
			get
			{
				return this._passwordTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._passwordTextBox = value;
			}
		}

		/// <summary>
		/// Same handler rewiring as UnlockButton, for LockButton_Click.
		/// </summary>
		internal virtual Button LockButton
		{
			get
			{
				return this._LockButton;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = new EventHandler(this.LockButton_Click);
				Button button = this._LockButton;
				if (button != null)
				{
					button.Click -= eventHandler;
				}
				this._LockButton = value;
				button = this._LockButton;
				if (button != null)
				{
					button.Click += eventHandler;
				}
			}
		}

		/// <summary>
		/// Same handler rewiring as UnlockButton, for ApplyButton_Click.
		/// </summary>
		internal virtual Button ApplyButton
		{
			get
			{
				return this._ApplyButton;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler eventHandler = new EventHandler(this.ApplyButton_Click);
				Button button = this._ApplyButton;
				if (button != null)
				{
					button.Click -= eventHandler;
				}
				this._ApplyButton = value;
				button = this._ApplyButton;
				if (button != null)
				{
					button.Click += eventHandler;
				}
			}
		}

		internal virtual Label Label1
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

		/// <summary>
		/// Builds two tab pages inside PageTabs: the offline page holds only the change list, and
		/// the online page adds the lock controls, password entry and fault labels. Sizes and text
		/// come from resources. The lock image starts as Unlocked even though m_bLocked starts
		/// true, and it stays that way until the first poll result replaces it.
		/// </summary>
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SafeSpeedMonitor_Pending_Changes_Page));
			this.Label1 = new Label();
			this.PageTabs = new TabControl();
			this.OfflineTabControl = new TabPage();
			this.pendingChangesTextBox = new TextBox();
			this.Label2 = new Label();
			this.OnlineTabControl = new TabPage();
			this.FaultInfo70Label = new Label();
			this.FaultInfoLabel = new Label();
			this.LockPictureBox = new PictureBox();
			this.LockButton = new Button();
			this.ApplyButton = new Button();
			this.ForgotPasswordButton = new Button();
			this.passwordLabel = new Label();
			this.passwordTextBox = new MaskedTextBox();
			this.UnlockButton = new Button();
			this.Label4 = new Label();
			this.pendingChangesTextBox2 = new TextBox();
			this.Label3 = new Label();
			this.PageTabs.SuspendLayout();
			this.OfflineTabControl.SuspendLayout();
			this.OnlineTabControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.LockPictureBox).BeginInit();
			base.SuspendLayout();
			this.Label1.AccessibleDescription = null;
			this.Label1.AccessibleName = null;
			resources.ApplyResources(this.Label1, "Label1");
			this.Label1.Name = "Label1";
			this.PageTabs.AccessibleDescription = null;
			this.PageTabs.AccessibleName = null;
			resources.ApplyResources(this.PageTabs, "PageTabs");
			this.PageTabs.BackgroundImage = null;
			this.PageTabs.Controls.Add(this.OfflineTabControl);
			this.PageTabs.Controls.Add(this.OnlineTabControl);
			this.PageTabs.Font = null;
			this.PageTabs.Name = "PageTabs";
			this.PageTabs.SelectedIndex = 0;
			this.PageTabs.SizeMode = TabSizeMode.Fixed;
			this.OfflineTabControl.AccessibleDescription = null;
			this.OfflineTabControl.AccessibleName = null;
			resources.ApplyResources(this.OfflineTabControl, "OfflineTabControl");
			this.OfflineTabControl.BackgroundImage = null;
			this.OfflineTabControl.Controls.Add(this.pendingChangesTextBox);
			this.OfflineTabControl.Controls.Add(this.Label2);
			this.OfflineTabControl.Font = null;
			this.OfflineTabControl.Name = "OfflineTabControl";
			this.OfflineTabControl.UseVisualStyleBackColor = true;
			this.pendingChangesTextBox.AccessibleDescription = null;
			this.pendingChangesTextBox.AccessibleName = null;
			resources.ApplyResources(this.pendingChangesTextBox, "pendingChangesTextBox");
			this.pendingChangesTextBox.BackColor = SystemColors.Control;
			this.pendingChangesTextBox.BackgroundImage = null;
			this.pendingChangesTextBox.Font = null;
			this.pendingChangesTextBox.Name = "pendingChangesTextBox";
			this.Label2.AccessibleDescription = null;
			this.Label2.AccessibleName = null;
			resources.ApplyResources(this.Label2, "Label2");
			this.Label2.Font = null;
			this.Label2.Name = "Label2";
			this.OnlineTabControl.AccessibleDescription = null;
			this.OnlineTabControl.AccessibleName = null;
			resources.ApplyResources(this.OnlineTabControl, "OnlineTabControl");
			this.OnlineTabControl.BackgroundImage = null;
			this.OnlineTabControl.Controls.Add(this.FaultInfo70Label);
			this.OnlineTabControl.Controls.Add(this.FaultInfoLabel);
			this.OnlineTabControl.Controls.Add(this.LockPictureBox);
			this.OnlineTabControl.Controls.Add(this.LockButton);
			this.OnlineTabControl.Controls.Add(this.ApplyButton);
			this.OnlineTabControl.Controls.Add(this.ForgotPasswordButton);
			this.OnlineTabControl.Controls.Add(this.passwordLabel);
			this.OnlineTabControl.Controls.Add(this.passwordTextBox);
			this.OnlineTabControl.Controls.Add(this.UnlockButton);
			this.OnlineTabControl.Controls.Add(this.Label4);
			this.OnlineTabControl.Controls.Add(this.pendingChangesTextBox2);
			this.OnlineTabControl.Controls.Add(this.Label3);
			this.OnlineTabControl.Font = null;
			this.OnlineTabControl.Name = "OnlineTabControl";
			this.OnlineTabControl.UseVisualStyleBackColor = true;
			this.FaultInfo70Label.AccessibleDescription = null;
			this.FaultInfo70Label.AccessibleName = null;
			resources.ApplyResources(this.FaultInfo70Label, "FaultInfo70Label");
			this.FaultInfo70Label.Name = "FaultInfo70Label";
			this.FaultInfoLabel.AccessibleDescription = null;
			this.FaultInfoLabel.AccessibleName = null;
			resources.ApplyResources(this.FaultInfoLabel, "FaultInfoLabel");
			this.FaultInfoLabel.Font = null;
			this.FaultInfoLabel.Name = "FaultInfoLabel";
			this.LockPictureBox.AccessibleDescription = null;
			this.LockPictureBox.AccessibleName = null;
			resources.ApplyResources(this.LockPictureBox, "LockPictureBox");
			this.LockPictureBox.BackgroundImage = null;
			this.LockPictureBox.Font = null;
			this.LockPictureBox.Image = global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.Unlocked;
			this.LockPictureBox.ImageLocation = null;
			this.LockPictureBox.Name = "LockPictureBox";
			this.LockPictureBox.TabStop = false;
			this.LockButton.AccessibleDescription = null;
			this.LockButton.AccessibleName = null;
			resources.ApplyResources(this.LockButton, "LockButton");
			this.LockButton.BackgroundImage = null;
			this.LockButton.Font = null;
			this.LockButton.Name = "LockButton";
			this.LockButton.UseVisualStyleBackColor = true;
			this.ApplyButton.AccessibleDescription = null;
			this.ApplyButton.AccessibleName = null;
			resources.ApplyResources(this.ApplyButton, "ApplyButton");
			this.ApplyButton.BackgroundImage = null;
			this.ApplyButton.Font = null;
			this.ApplyButton.Name = "ApplyButton";
			this.ApplyButton.UseVisualStyleBackColor = true;
			this.ForgotPasswordButton.AccessibleDescription = null;
			this.ForgotPasswordButton.AccessibleName = null;
			resources.ApplyResources(this.ForgotPasswordButton, "ForgotPasswordButton");
			this.ForgotPasswordButton.BackgroundImage = null;
			this.ForgotPasswordButton.Font = null;
			this.ForgotPasswordButton.Name = "ForgotPasswordButton";
			this.ForgotPasswordButton.UseVisualStyleBackColor = true;
			this.passwordLabel.AccessibleDescription = null;
			this.passwordLabel.AccessibleName = null;
			resources.ApplyResources(this.passwordLabel, "passwordLabel");
			this.passwordLabel.Font = null;
			this.passwordLabel.Name = "passwordLabel";
			this.passwordTextBox.AccessibleDescription = null;
			this.passwordTextBox.AccessibleName = null;
			resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
			this.passwordTextBox.BackgroundImage = null;
			this.passwordTextBox.Font = null;
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.PasswordChar = '*';
			this.UnlockButton.AccessibleDescription = null;
			this.UnlockButton.AccessibleName = null;
			resources.ApplyResources(this.UnlockButton, "UnlockButton");
			this.UnlockButton.BackgroundImage = null;
			this.UnlockButton.Font = null;
			this.UnlockButton.Name = "UnlockButton";
			this.UnlockButton.UseVisualStyleBackColor = true;
			this.Label4.AccessibleDescription = null;
			this.Label4.AccessibleName = null;
			resources.ApplyResources(this.Label4, "Label4");
			this.Label4.Font = null;
			this.Label4.Name = "Label4";
			this.pendingChangesTextBox2.AccessibleDescription = null;
			this.pendingChangesTextBox2.AccessibleName = null;
			resources.ApplyResources(this.pendingChangesTextBox2, "pendingChangesTextBox2");
			this.pendingChangesTextBox2.BackColor = SystemColors.Control;
			this.pendingChangesTextBox2.BackgroundImage = null;
			this.pendingChangesTextBox2.Font = null;
			this.pendingChangesTextBox2.Name = "pendingChangesTextBox2";
			this.Label3.AccessibleDescription = null;
			this.Label3.AccessibleName = null;
			resources.ApplyResources(this.Label3, "Label3");
			this.Label3.Font = null;
			this.Label3.Name = "Label3";
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			base.Controls.Add(this.PageTabs);
			base.Controls.Add(this.Label1);
			this.Font = null;
			base.Name = "SafeSpeedMonitor_Pending_Changes_Page";
			this.PageTabs.ResumeLayout(false);
			this.OfflineTabControl.ResumeLayout(false);
			this.OfflineTabControl.PerformLayout();
			this.OnlineTabControl.ResumeLayout(false);
			this.OnlineTabControl.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.LockPictureBox).EndInit();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Assigning a poller detaches ParametersUpdate and CommLost from the previous one and
		/// attaches them to the new one, so a replaced poller no longer drives this page.
		/// </summary>
		private AcquisitionUpdate m_AcqUpdate
		{
			get
			{
				return this._m_AcqUpdate;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				ZenmeTro.Parameters_ValIDEventHandler parameters_ValIDEventHandler = new ZenmeTro.Parameters_ValIDEventHandler(this.m_AcqUpdate_ParametersUpdate);
				ZenmeTro.CommLostEventHandler commLostEventHandler = new ZenmeTro.CommLostEventHandler(this.commLostEventHandler);
				AcquisitionUpdate acquisitionUpdate = this._m_AcqUpdate;
				if (acquisitionUpdate != null)
				{
					acquisitionUpdate.ParametersUpdate -= parameters_ValIDEventHandler;
					acquisitionUpdate.CommLost -= commLostEventHandler;
				}
				this._m_AcqUpdate = value;
				acquisitionUpdate = this._m_AcqUpdate;
				if (acquisitionUpdate != null)
				{
					acquisitionUpdate.ParametersUpdate += parameters_ValIDEventHandler;
					acquisitionUpdate.CommLost += commLostEventHandler;
				}
			}
		}

		/// <summary>
		/// Disposes the poller created in OnPageShow, which stops the 250 ms updates while the page
		/// is hidden; the field keeps the disposed object until the next show replaces it.
		/// </summary>
		public override void OnPageUnshow()
		{
			this.m_AcqUpdate.Dispose();
		}

		public override void OnPageShow()
		{
			base.OnPageShow();
			bool designMode = base.DesignMode;
			if (!designMode)
			{
				// With SizeMode Fixed, a one-pixel item height hides the tab strip so the user
				// cannot switch tabs. The step is skipped in the designer so both tabs stay
				// editable there.
				this.PageTabs.ItemSize = new Size(0, 1);
			}
			bool flag = false;
			// Online shows the lock controls with the change list; offline shows only the change
			// list.
			base.DeviceAccessObj.IsDeviceOnline(out flag);
			if (flag)
			{
				this.PageTabs.SelectTab(this.OnlineTabControl);
				this.pendingChangesTextBox2.Text = this.GetPendingChangesString();
			}
			else
			{
				this.PageTabs.SelectTab(this.OfflineTabControl);
				this.pendingChangesTextBox.Text = this.GetPendingChangesString();
			}
			// A fresh poller is created on every show, and assigning it through the property moves
			// the event handlers onto it.
			this.m_AcqUpdate = (AcquisitionUpdate)base.DeviceAccessObj.GetNewAcquisitionUpdate(new ZenmeTro.CommLostEventHandler(this.commLostEventHandler));
			List<ParameterID> list = new List<ParameterID>();
			// Both parameters are requested as real parameters on this page's port.
			ParameterID param5Id = new ParameterID(this.portNumber, 5, ParameterType.RealParameter);
			ParameterID param70Id = new ParameterID(this.portNumber, 70, ParameterType.RealParameter);
			list.Add(param5Id);
			list.Add(param70Id);
			this.m_AcqUpdate.Parameters.AddUpdate(list);
			this.m_AcqUpdate.ParametersUpdate += new ZenmeTro.Parameters_ValIDEventHandler(this.m_AcqUpdate_ParametersUpdate);
			// Every listed parameter is reported every 250 ms, so the lock state and fault labels
			// lag the device by at most about one interval.
			this.m_AcqUpdate.Parameters.StartUpdates(250, UpdatePriority.UpdateAllAtRate);
		}

		/// <summary>
		/// Handles each poll result. Only entries numbered 5 or 70 change the page, and other
		/// numbers are ignored.
		/// </summary>
		public void m_AcqUpdate_ParametersUpdate(object sender, Parameters_ValIDEventArgs e)
		{
			List<ParameterValue_ID>.Enumerator enumerator = e.ParameterInfo.GetEnumerator();
			while (enumerator.MoveNext())
			{
				ParameterValue_ID current = enumerator.Current;
				if (current.ParameterID.Number == 5)
				{
					int num = 0;
					// Rereads parameter 5 from the device instead of using the event's value. Zero
					// means unlocked and any other value means locked; for example, 1 gives the
					// Locked image, disables Lock and Apply, and enables Unlock.
					base.DeviceAccessObj.GetParameterValue(this.portNumber, 5, out num);
					if (num == 0)
					{
						this.m_bLocked = false;
					}
					else
					{
						this.m_bLocked = true;
					}
					if (this.m_bLocked)
					{
						this.LockPictureBox.Image = global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.Locked;
						this.LockButton.Enabled = false;
						this.UnlockButton.Enabled = true;
						this.ApplyButton.Enabled = false;
					}
					else
					{
						this.LockPictureBox.Image = global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.Unlocked;
						this.LockButton.Enabled = true;
						this.UnlockButton.Enabled = false;
						this.ApplyButton.Enabled = true;
					}
				}
				if (current.ParameterID.Number == 70)
				{
					// An internal value of zero or below hides both fault labels and clears the
					// text. Above zero, the engineering value is shown as text.
					if (current.InternalValue > 0)
					{
						this.FaultInfoLabel.Visible = true;
						this.FaultInfo70Label.Visible = true;
						this.FaultInfo70Label.Text = current.EngineeringValue;
					}
					else
					{
						this.FaultInfoLabel.Visible = false;
						this.FaultInfo70Label.Visible = false;
						this.FaultInfo70Label.Text = "";
					}
				}
			}
		}

		public void commLostEventHandler(object sender, CommLostEventArgs e)
		{
		}

		/// <summary>
		/// Returns one line for each pending change from the pages before this one, with a newline
		/// after every line including the last. The list is built only while the page is loaded, is
		/// the wizard's current page and is visible. When those conditions fail, or the list is
		/// null or empty, the NoPendingChanges resource text is returned instead.
		/// </summary>
		private string GetPendingChangesString()
		{
			string result;
			if (base.WizardPageLoaded & base.Wizard != null && base.Wizard.CurrentPage == this && base.Visible)
			{
				StringBuilder stringBuilder = new StringBuilder();
				ArrayList pendingChangesPriorToPage = base.Wizard.GetPendingChangesPriorToPage(this, false);
				if (pendingChangesPriorToPage != null)
				{
					IEnumerator enumerator = pendingChangesPriorToPage.GetEnumerator();
					try
					{
						while (enumerator.MoveNext())
						{
							object change = enumerator.Current;
							// Each change is turned into text with the Visual Basic string
							// conversion, so any object type in the list is accepted.
							string arg = Conversions.ToString(change);
							stringBuilder.AppendFormat("{0}" + Environment.NewLine, arg);
						}
					}
					finally
					{
						if (enumerator is IDisposable)
						{
							(enumerator as IDisposable).Dispose();
						}
					}
					if (stringBuilder.Length > 0)
					{
						result = stringBuilder.ToString();
						return result;
					}
					result = global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.NoPendingChanges;
					return result;
				}
			}
			result = global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.NoPendingChanges;
			return result;
		}

		/// <summary>
		/// An illegal password is not written, but the write of 0 to parameter 5 is still
		/// attempted. A nonzero return shows WrongPassword. The lock image and buttons change only
		/// through the next poll, not here.
		/// </summary>
		private void UnlockButton_Click(object sender, EventArgs e)
		{
			if (((RADrvWizardControls.RADrvAPIForm)base.Wizard).IsParameterStringLegal(this.passwordTextBox.Text, 1, this.portNumber))
			{
				base.Wizard.WriteStringValueToParameter(this.passwordTextBox.Text, 1, this.portNumber, false);
			}
			if (base.DeviceAccessObj.SetParameterValue(this.portNumber, 5, 0) != 0)
			{
				MessageBox.Show(global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.WrongPassword, global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.ErrorTitle);
			}
		}

		/// <summary>
		/// Unlike unlock, locking is attempted only with a legal password. An illegal one shows
		/// IllegalValuePassword and leaves parameter 5 untouched.
		/// </summary>
		private void LockButton_Click(object sender, EventArgs e)
		{
			if (((RADrvWizardControls.RADrvAPIForm)base.Wizard).IsParameterStringLegal(this.passwordTextBox.Text, 1, this.portNumber))
			{
				base.Wizard.WriteStringValueToParameter(this.passwordTextBox.Text, 1, this.portNumber, false);
				if (base.DeviceAccessObj.SetParameterValue(this.portNumber, 5, 1) != 0)
				{
					MessageBox.Show(global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.WrongPassword, global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.ErrorTitle);
					return;
				}
			}
			else
			{
				MessageBox.Show(global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.IllegalValuePassword, global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.ErrorTitle);
			}
		}

		/// <summary>
		/// Gathers two strings for the forgot-password dialog. One is the refreshed value of
		/// parameter 18 in uppercase hex after a literal "000"; for example, 43 gives "0002B". The
		/// other is the serial number. The serial number stays UnknownSerialNumber when the device
		/// is offline, when either request fails, or when the tested bit is clear.
		/// </summary>
		private void ForgotPasswordButton_Click(object sender, EventArgs e)
		{
			string param = string.Format("000{0:X}", ((RADrvWizardControls.RADrvAPIForm)base.Wizard).RefreshAndGetCachedParameter(this.portNumber, 18).pi.nValue);
			bool isOnline = false;
			base.DeviceAccessObj.IsDeviceOnline(out isOnline);
			string serailNumber = global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.UnknownSerialNumber;
			if (isOnline)
			{
				// One 129-byte buffer serves both requests. num receives the reply length and is
				// reset to 0 before the second request.
				byte[] array = new byte[129];
				int num = 0;
				// The first eight bytes of the first reply are read as an Int64 and tested against
				// a single-bit mask; only when that bit is set is the second request sent.
				if (base.DeviceAccessObj.SendGeneric(this.portNumber, 0, 1, 0, 14, ref array, ref num) != 0)
				{
					serailNumber = global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.UnknownSerialNumber;
				}
				else if ((BitConverter.ToInt64(array, 0) & 144115188075855872L) != 0L)
				{
					num = 0;
					if (base.DeviceAccessObj.SendGeneric(this.portNumber, 0, 1, 0, 18, ref array, ref num) != 0)
					{
						serailNumber = global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.UnknownSerialNumber;
					}
					else
					{
						// Only the num bytes of the second reply are rendered as hex with the
						// dashes removed, so stale bytes from the first reply stay out.
						serailNumber = BitConverter.ToString(array, 0, num);
						serailNumber = serailNumber.Replace("-", "");
					}
				}
			}
			string newSN = serailNumber;
			string newRefresh = param;
			SafeSpeedMonitor_Pending_Changes_Page parent = this;
			// ShowDialog blocks until the dialog closes. The dialog is given this page as its
			// parent by reference.
			SafeSpeedMonitor_Forgot_Password safeSpeedMonitor_Forgot_Password = new SafeSpeedMonitor_Forgot_Password(newSN, newRefresh, ref parent);
			safeSpeedMonitor_Forgot_Password.ShowDialog();
		}

		/// <summary>
		/// Public entry that takes a hex string, converts it to its decimal text and writes that to
		/// parameter 19, then writes 2 to parameter 17. For example, "1F" becomes "31", and
		/// "FFFFFFFF" becomes "-1", which then still has to pass IsParameterStringLegal. A failed
		/// check or a failed write at either step shows InvalidVendorPassword, and PasswordReset is
		/// shown only when both writes return 0.
		/// </summary>
		public void SetVendorPassword(string sVendorPassword)
		{
			try
			{
				sVendorPassword = Convert.ToString(Convert.ToInt32(sVendorPassword, 16));
				if (((RADrvWizardControls.RADrvAPIForm)base.Wizard).IsParameterStringLegal(sVendorPassword, 19, this.portNumber))
				{
					if (base.DeviceAccessObj.SetParameterEngineerValueString(this.portNumber, 19, sVendorPassword) == 0)
					{
						if (base.DeviceAccessObj.SetParameterValue(this.portNumber, 17, 2) == 0)
						{
							MessageBox.Show(global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.PasswordReset, global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.PasswordResetTitle);
						}
						else
						{
							MessageBox.Show(global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.InvalidVendorPassword, global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.ErrorTitle);
						}
					}
					else
					{
						MessageBox.Show(global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.InvalidVendorPassword, global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.ErrorTitle);
					}
				}
				else
				{
					MessageBox.Show(global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.InvalidVendorPassword, global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.ErrorTitle);
				}
			}
			catch (Exception ex)
			{
				// A hex parse error such as FormatException or OverflowException lands here. The
				// Visual Basic error state is set and cleared around the message so it does not
				// linger.
				ProjectData.SetProjectError(ex);
				MessageBox.Show(global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.InvalidVendorPassword, global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.ErrorTitle);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Does nothing while m_bLocked is true. Otherwise, a nonzero operating mode in parameter 6
		/// triggers a prompt to switch to program mode by writing 0, and answering No cancels the
		/// whole apply. If that write fails, only WrongPassword is shown, and the apply below still
		/// runs.
		/// </summary>
		private void ApplyButton_Click(object sender, EventArgs e)
		{
			if (!this.m_bLocked)
			{
				int num = 1;
				base.DeviceAccessObj.GetParameterValue(this.portNumber, 6, out num);
				if (num != 0)
				{
					if (MessageBox.Show(global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.ProgramModePrompt, global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.ChangingModesTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
					{
						return;
					}
					if (base.DeviceAccessObj.SetParameterValue(this.portNumber, 6, 0) != 0)
					{
						MessageBox.Show(global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.WrongPassword, global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.ErrorTitle);
					}
				}
				// Errors during the apply only produce a message. The change list is refreshed
				// afterwards either way.
				if (base.Wizard.ApplyChanges(true).HasMajorErrors)
				{
					MessageBox.Show(global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.ErrorWhileApplying, global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.ErrorTitle);
				}
				this.pendingChangesTextBox2.Text = this.GetPendingChangesString();
				// Any answer other than No writes 1 to parameter 6, and the write is skipped on
				// No. The prompt appears even when the mode was already 0 before the apply.
				if (MessageBox.Show(global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.RunModePrompt, global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.ChangingModesTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.No && base.DeviceAccessObj.SetParameterValue(this.portNumber, 6, 1) != 0)
				{
					MessageBox.Show(global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.WrongPassword, global::SafeSpeedMonitorStartupWizard.My.Resources.SafeSpeedMonitor_Pending_Changes_Page2.ErrorTitle);
				}
			}
		}

		/// <summary>
		/// 0 is written before applying changes and 1 after, each step following a prompt to the
		/// user.
		/// </summary>
		private const int Param_OperatingMode = 6;

		private IContainer components;

		[AccessedThroughProperty("PageTabs")]
		private TabControl _PageTabs;

		[AccessedThroughProperty("OfflineTabControl")]
		private TabPage _OfflineTabControl;

		[AccessedThroughProperty("Label2")]
		private Label _Label2;

		[AccessedThroughProperty("OnlineTabControl")]
		private TabPage _OnlineTabControl;

		[AccessedThroughProperty("pendingChangesTextBox")]
		private TextBox _pendingChangesTextBox;

		[AccessedThroughProperty("Label4")]
		private Label _Label4;

		[AccessedThroughProperty("pendingChangesTextBox2")]
		private TextBox _pendingChangesTextBox2;

		[AccessedThroughProperty("Label3")]
		private Label _Label3;

		[AccessedThroughProperty("UnlockButton")]
		private Button _UnlockButton;

		[AccessedThroughProperty("ForgotPasswordButton")]
		private Button _ForgotPasswordButton;

		[AccessedThroughProperty("passwordLabel")]
		private Label _passwordLabel;

		[AccessedThroughProperty("passwordTextBox")]
		private MaskedTextBox _passwordTextBox;

		[AccessedThroughProperty("LockButton")]
		private Button _LockButton;

		[AccessedThroughProperty("ApplyButton")]
		private Button _ApplyButton;

		[AccessedThroughProperty("LockPictureBox")]
		private PictureBox _LockPictureBox;

		[AccessedThroughProperty("Label1")]
		private Label _Label1;

		[AccessedThroughProperty("FaultInfoLabel")]
		private Label _FaultInfoLabel;

		[AccessedThroughProperty("FaultInfo70Label")]
		private Label _FaultInfo70Label;

		/// <summary>
		/// Set only by OnPageShow; the property setter keeps its event subscriptions in step with
		/// the object.
		/// </summary>
		[AccessedThroughProperty("m_AcqUpdate")]
		private AcquisitionUpdate _m_AcqUpdate;

		/// <summary>
		/// True from construction and updated only by the poll handler from parameter 5.
		/// ApplyButton_Click reads it to refuse applying while the device is locked.
		/// </summary>
		private bool m_bLocked;
	}
}
