using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace SolviTo.WFCU
{
	/// <summary>
	/// The Windows Firewall Configuration Utility: WFCU.exe [/I file | /M list | /G folder] [/B base]
	/// [/F 1|2] [/S] [/V] [/?]. The Director works on a thread of its own; this window shows its
	/// status, and when it is done the change list (ChangesDialog) is shown for the user to accept
	/// or decline. In stealth mode (/S) nothing is shown and the changes are applied at once. The
	/// exit code is the utility's return code (ErrorEnum).
	/// </summary>
	public class WFCUApp : Form
	{
		private static WFCUApp g_WFCUApp;
		private readonly Label labelStatus = new Label();

		private WFCUApp()
		{
			this.Text = WFCUHelpers.GetStringFromResourceID("WFCU", "GeneralStrings");
			this.ClientSize = new Size(480, 60);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.MinimizeBox = this.MaximizeBox = false;
			this.labelStatus.Dock = DockStyle.Fill;
			this.labelStatus.TextAlign = ContentAlignment.MiddleLeft;
			this.Controls.Add(this.labelStatus);
			// The handle is made on the thread that runs the message loop, so the Director's
			// thread can post to this window before it is shown.
			this.CreateHandle();
		}

		public static WFCUApp GlobalInstance
		{
			get
			{
				if (g_WFCUApp == null)
				{
					g_WFCUApp = new WFCUApp();
				}
				return g_WFCUApp;
			}
		}

		[STAThread]
		public static int Main(string[] args)
		{
			Application.EnableVisualStyles();
			WFCUApp app = WFCUApp.GlobalInstance;
			Thread worker = new Thread(Director.GlobalInstance.EntryPoint);
			worker.IsBackground = true;
			worker.Start();
			Application.Run();
			return (int)EventMgr.GlobalInstance.eReturnCode;
		}

		/// <summary>
		/// Shows a status line (an id of GeneralStrings) while the Director works.
		/// </summary>
		public void UpdateStatusMsg(string sStatusID, object[] args)
		{
			string sStatus = WFCUHelpers.GetStringFromResourceID(sStatusID, "GeneralStrings", args);
			this.BeginInvoke(new MethodInvoker(delegate { this.labelStatus.Text = sStatus; }));
		}

		/// <summary>
		/// Shows the status window (interactive runs only).
		/// </summary>
		public new void ShowDialog()
		{
			this.BeginInvoke(new MethodInvoker(this.Show));
		}

		/// <summary>
		/// Called by the Director at the end of each firewall profile it worked on; bExit is true
		/// for the last one.
		/// </summary>
		public void DoneProcessing(bool bExit)
		{
			this.Invoke(new MethodInvoker(delegate { this.Done(bExit); }));
		}

		private void Done(bool bExit)
		{
			Director director = Director.GlobalInstance;
			if (director.bSwitch_S)
			{
				if (director.bControlStepsSuccess && director.bChangesExist)
				{
					if (director.bDCOMConfig)
						director.UpdateDCOMAnonPermissions();
					director.ApplyChangesToFW();
				}
				if (bExit)
					this.Finish();
				return;
			}

			this.Hide();
			EventMgr events = EventMgr.GlobalInstance;
			if (!events.HasErrors && !director.bSwitch_QuestionMark && !director.bSwitch_V && !director.bChangesExist && !director.bQuestionableInput)
			{
				events.RecordEvent("WFCU_NOCHANGE", WFCUEventType.INFORMATIONAL);
				Utility.FinalMsgForm form = new Utility.FinalMsgForm();
				form.SetMessageText(WFCUHelpers.GetStringFromResourceID("WFCU_NOCHANGE", "ErrorStrings"));
				form.SetFileLink(WFCUHelpers.GetLogPathAndName());
				form.ShowDialog();
				this.Finish();
				return;
			}
			new ChangesDialog().Show();
		}

		/// <summary>
		/// The change list was closed: the run is over.
		/// </summary>
		public void CloseForm(object sender, EventArgs e)
		{
			this.Finish();
		}

		private void Finish()
		{
			EventMgr events = EventMgr.GlobalInstance;
			if (!events.HasErrors && events.eReturnCode != ErrorEnum.ERR_DECLINE && !Director.GlobalInstance.bSwitch_QuestionMark)
			{
				events.RecordEvent("WFCU_SUCCESS", WFCUEventType.INFORMATIONAL);
			}
			events.WriteEventsToFile();
			Application.ExitThread();
		}
	}
}
