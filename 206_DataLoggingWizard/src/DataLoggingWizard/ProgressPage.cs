using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;

using ZenmeTro;

namespace DataLoggingWizard
{
	public class ProgressPage : RADrvWizardControls.WizardPage
	{
		/// <summary>
		/// We save every 20th line of data to the file.
		/// </summary>
		private const int SAVE_INTERVAL = 20;

		/// <summary>
		/// Timer to track time left.
		/// </summary>
		protected System.Timers.Timer m_TimeLeftTimer = new System.Timers.Timer(1000);

		/// <summary>
		/// String that gets built to write to file.
		/// </summary>
		protected StringBuilder m_StringFile = new StringBuilder();

		/// <summary>
		/// Parameters to read.
		/// </summary>
		protected List<ParameterID_Bit> m_ParametersToRead = new List<ParameterID_Bit>();

		/// <summary>
		/// When should we save the next data.
		/// </summary>
		protected DateTime m_NextSave;

		/// <summary>
		/// Wizard that this uses to access data.
		/// </summary>
		protected DataLogging_Wizard m_Wizard;

		/// <summary>
		/// Save file.
		/// </summary>
		protected StreamWriter m_sw;

		/// <summary>
		/// File to save to.
		/// </summary>
		protected string m_FileSaveLocation = "";

		/// <summary>
		/// Read period.
		/// </summary>
		protected TimeSpan m_ReadPeriod;

		/// <summary>
		/// Amount of time to read.
		/// </summary>
		protected TimeSpan m_ReadTime;

		/// <summary>
		/// Time started reading.
		/// </summary>
		protected DateTime m_StartTime;

		/// <summary>
		/// Update sending parameters and receiving data.
		/// </summary>
		protected IRAAcquisitionUpdate m_AcqUpdate;

		/// <summary>
		/// Did we enter this page.
		/// </summary>
		private bool m_EnteredPage = false;

		/// <summary>
		/// Lock object.
		/// </summary>
		private object m_SyncObject = new object();

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ListView m_DataLogged;
		private System.Windows.Forms.Label m_TimeLeft;
		private System.Windows.Forms.Label m_DoneLabel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ProgressBar m_LogProgress;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private RADrvWizardControls.OnlineStatus onlineStatus1;

		public ProgressPage(DataLogging_Wizard Wizard)
		{
			InitializeComponent();
			this.m_Wizard = Wizard;
		}

		public override void OnPageUnshow()
		{
			base.OnPageUnshow();
		}

		/// <summary>
		/// Initializes timer and acquisition updates when the page loads.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			//We aren't working on the designer, go set up.
			if (!DesignMode)
			{
				m_TimeLeftTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_TimeLeftTimer_Elapsed);

				m_AcqUpdate = DeviceAccessObj.GetNewAcquisitionUpdate(new CommLostEventHandler(commLostEventHandler));
				m_AcqUpdate.ParametersUpdate += new Parameters_ValIDEventHandler(m_AcqUpdate_ParametersUpdate);
			}
		}

		private void m_AcqUpdate_ParametersUpdate(object sender, Parameters_ValIDEventArgs e)
		{
			DateTime time = DateTime.Now;

			//print the date/time stamp in separate things in case things change...
			ListViewItem l_buf = new ListViewItem(time.ToString("d") + " " + time.ToString("h:mm:ss.fff"));

			m_StringFile.Append("\"" + time.ToString("dd-MMM-yyyy") + "\",");
			m_StringFile.Append(time.ToString("T") + ",");
			m_StringFile.Append(time.Millisecond.ToString() + ",");
			// Milliseconds since start, taken in UTC because m_StartTime is UTC; e.g. 2.5 s after
			// start writes 2500.
			m_StringFile.Append(((ulong)time.ToUniversalTime().Subtract(m_StartTime).TotalMilliseconds).ToString() + ",");
			m_StringFile.Append("\"" + time.ToString("h:mm:ss.fff") + "\",");

			for (int i = 0; i < m_ParametersToRead.Count; i++)
			{
				int j;
				// Searches back for a matching parameter by hash code; j stays -1 when this update
				// lacks the parameter and the cell is left empty.
				for (j = e.ParameterInfo.Count - 1; j >= 0; j--)
				{
					if (e.ParameterInfo[j].ParameterID.GetHashCode() == m_ParametersToRead[i].Parameter.GetHashCode())
					{
						break;
					}
				}
				string value;

				// The buffer is also flushed and cleared by the save and stop paths on other
				// threads, so each append is made under the lock.
				lock (m_SyncObject)
				{
					if (j >= 0)
					{
						if (m_ParametersToRead[i].BitNumber >= 0)
						{
							// Bit logging writes 1 or 0 from the raw value; e.g. bit 3 of value 12
							// is set, giving "1". A negative BitNumber logs the engineering value.
							if ((e.ParameterInfo[j].InternalValue & (1 << (m_ParametersToRead[i].BitNumber))) != 0)
							{
								value = "1";
							}
							else
							{
								value = "0";
							}
						}
						else
						{
							value = e.ParameterInfo[j].EngineeringValue;
						}
					}
					else
					{
						value = "";
					}
					l_buf.SubItems.Add(value);
					m_StringFile.Append("\"" + value + "\",");
				}
			}

			lock (m_SyncObject)
			{
				AddToLoggedList(l_buf);
				// The row ends only after all cells are added, so a save in between could still
				// split a row, but never a cell.
				m_StringFile.Append("\r\n");
			}
		}

		protected void commLostEventHandler(object sender, CommLostEventArgs e)
		{
		}

		#region Show step....

		/// <summary>
		/// Show it is done
		/// </summary>
		private void UpdateDoneLabel()
		{
			// special case for when this happens after we are somewhat done...
			if (InvokeRequired)
			{
				BeginInvoke(new UpdateDone(UpdateDoneLabel));
				return;
			}

			m_DoneLabel.Visible = true;
		}

		private delegate void UpdateDone();

		/// <summary>
		/// Update the information for what step we are on.
		/// </summary>
		private void UpdateStepInfo(bool Done)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new UpdateStep(UpdateStepInfo), new object[] { Done });
				return;
			}

			if (Done)
			{
				m_LogProgress.Value = m_LogProgress.Maximum;
			}
			else
			{
				// Progress is scaled to the bar maximum; e.g. 30 s into a 60 s read with maximum
				// 1000 gives 500, clamped to 0..maximum.
				double Percent = (DateTime.UtcNow.Subtract(m_StartTime).TotalMilliseconds) / (m_ReadTime.TotalMilliseconds) * m_LogProgress.Maximum;
				Percent = Math.Max(0, Percent);

				m_LogProgress.Value = Math.Min((int)Percent, m_LogProgress.Maximum);
			}
		}

		private delegate void UpdateStep(bool Done);

		#endregion

		/// <summary>
		/// Save data to the file.
		/// </summary>
		private void SaveDataToFile()
		{
			lock (m_SyncObject)
			{
				// Called once per second by the timer, but only writes when the save time is
				// reached, batching rows into fewer file writes.
				if (DateTime.UtcNow >= m_NextSave)
				{
					if (m_sw != null)
					{
						m_sw.Write(m_StringFile.ToString());
					}
					m_StringFile.Length = 0;
					// The next write is due after SAVE_INTERVAL read periods; e.g. a 100 ms period
					// gives a save every 2000 ms.
					m_NextSave = DateTime.UtcNow.Add(new TimeSpan(0, 0, 0, 0, ((int)m_ReadPeriod.TotalMilliseconds * SAVE_INTERVAL)));

					// flush the output.
					if (m_sw != null)
					{
						m_sw.Flush();
					}
				}
			}
		}

		/// <summary>
		/// works out if this is the first pass around
		/// if so opens file and initialises everything ready to start logging.
		/// </summary>
		/// <param name="sender">Who called this</param>
		/// <param name="e">Arguments being passed</param>
		private void ProgressPage_Enter(object sender, EventArgs e)
		{

			//not first time around, so everything is done
			if (m_EnteredPage) return;
			// The flag is set true only after logging starts, so a cancelled dialog or a failed
			// open lets a later Enter try again.
			m_EnteredPage = false;

			//we not got correct second pass through... do everything we should have
			m_Wizard.StartingLogging();
			m_DataLogged.Clear();
			m_DoneLabel.Visible = false;
			m_TimeLeft.Text = "";

			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				lock (m_SyncObject)
				{
					m_FileSaveLocation = saveFileDialog1.FileName;

					// make sure we can write to the file
					try
					{
						m_sw = new StreamWriter(m_FileSaveLocation);
					}
					catch (Exception ex)
					{
						// An unwritable file sends the wizard back to page 1 and logging never
						// starts.
						m_Wizard.SetCurrentPage(1);
						string message = My.Resources.ProgressPage2.UnableToSave;
						message += ex.Message;
						MessageBox.Show(m_Wizard, message);
						return;
					}
					m_sw.AutoFlush = false;

					// we got right to write to the file and almost done now,
					// build everything in the display & file
					m_LogProgress.Step = 1;
					m_LogProgress.Minimum = 0;
					m_LogProgress.Maximum = 1000;
					m_LogProgress.Value = 0;

					m_StringFile.Length = 0;
					m_StringFile.Append(My.Resources.ProgressPage2.TimeHeader);

					m_DataLogged.Columns.Add(My.Resources.ProgressPage2.TimeCollected);
					m_DataLogged.Columns[0].Width = 120;

					string row;
					List<ParameterID> m_lParametersToRead = new List<ParameterID>();
					m_ReadPeriod = m_Wizard.ReadPeriod;
					// Half a second is added so the last reading period completes before the timer
					// declares the read done.
					m_ReadTime = m_Wizard.ReadTime.Add(new TimeSpan(0, 0, 0, 0, 500));
					m_ParametersToRead.Clear();
					for (int i = 0; i < m_Wizard.m_AllParametersToRead.Count; i++)
					{
						m_lParametersToRead.Add(m_Wizard.m_AllParametersToRead[i].ParameterInformation.ParameterID);
						m_ParametersToRead.Add(new ParameterID_Bit(m_Wizard.m_AllParametersToRead[i].ParameterInformation.ParameterID, m_Wizard.m_AllParametersToRead[i].BitToRead));

						row = m_ParametersToRead[i].Parameter.Number + ": " + m_Wizard.m_AllParametersToRead[i].ParameterInformation.FullInfo.strName;
						if (m_Wizard.m_AllParametersToRead[i].BitToRead >= 0)
						{
							// BitEnumValues is indexed at bit + 1, so its first entry is not a bit
							// name; bit 0 uses entry 1.
							row += " - " + m_Wizard.m_AllParametersToRead[i].ParameterInformation.BitEnumValues[m_Wizard.m_AllParametersToRead[i].BitToRead + 1];
						}
						m_StringFile.Append(row + ",");

						m_DataLogged.Columns.Add(row);
					}

					m_StringFile.Append("\r\n");

					// send the information
					m_AcqUpdate.Parameters.AddUpdate(m_lParametersToRead);

					// Set the time it was started
					m_StartTime = DateTime.UtcNow;

					// start the timer
					m_TimeLeftTimer.Start();

					// start updates
					m_AcqUpdate.Parameters.StartUpdates((int)m_Wizard.ReadPeriod.TotalMilliseconds, UpdatePriority.UpdateAllAtRate);
					m_NextSave = m_StartTime.Add(new TimeSpan(0, 0, 0, 0, ((int)m_ReadPeriod.TotalMilliseconds * SAVE_INTERVAL)));

					m_EnteredPage = true;
				}
			}
			else
			{
				m_Wizard.SetCurrentPage(1);
			}
		}

		/// <summary>
		/// Check the time left remaining in the event.
		/// </summary>
		/// <param name="sender">Who called this</param>
		/// <param name="e">Arguments</param>
		private void m_TimeLeftTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			string text = "";


			// Once elapsed time passes the read time, logging stops as Done from this timer
			// thread.
			TimeSpan TimeLeft = m_ReadTime.Subtract(DateTime.UtcNow.Subtract(m_StartTime));
			if (TimeLeft.TotalMilliseconds < 0)
			{
				StopProgress(StopState.Done);
				return;
			}

			// Hours are shown only when nonzero and minutes only when hours or minutes are
			// nonzero; e.g. 65 s left shows 01:05 with a colon separator.
			int Hours = (int)(Math.Floor(TimeLeft.TotalHours));

			if (Hours != 0)
			{
				text += Hours.ToString() + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator;
			}
			if (Hours != 0 || TimeLeft.Minutes != 0)
			{
				text += TimeLeft.Minutes.ToString("D2") + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator;
			}

			text += TimeLeft.Seconds.ToString("D2");

			UpdateTimeBox(text);

			// update how much is done
			UpdateStepInfo(false);

			// invoke back onto the UI thread to save data if wanted.
			this.Invoke(new DoSave(SaveDataToFile));
		}

		/// <summary>
		/// Setter for thread safe access
		/// </summary>
		/// <param name="text">String to set the box to</param>
		private void UpdateTimeBox(string text)
		{
			// thread safe
			if (InvokeRequired)
			{
				this.Invoke(new UpdateTime(UpdateTimeBox), new object[] { text });
				return;
			}

			m_TimeLeft.Text = text;
		}

		private delegate void UpdateTime(string text);

		private delegate void DoSave();

		public bool Closing()
		{
			return StopProgress(StopState.Finish);
		}

		public bool Canceling()
		{
			return StopProgress(StopState.Cancel);
		}

		/// <summary>
		/// How we want to stop the progress.
		/// </summary>
		protected enum StopState
		{
			Cancel,
			Finish,
			Done,
		}

		/// <summary>
		/// Stop how we are currently progressing with the reading.
		/// 
		/// Either we have morphed into cancel mode,
		/// or we are finishing, depending on what has happened.
		/// </summary>
		protected bool StopProgress(StopState HowToStop)
		{
			// Only asks for confirmation while a file is open; answering No or Cancel leaves
			// logging running and returns false.
			if (HowToStop == StopState.Cancel && m_sw != null)
			{
				if (MessageBox.Show(My.Resources.ProgressPage2.CancelMessage, My.Resources.ProgressPage2.CancelTitle, MessageBoxButtons.YesNo) == DialogResult.No)
				{
					// 'no' is the user saying no don't cancel.
					return false;
				}
			}
			else if (HowToStop == StopState.Finish && m_sw != null)
			{
				if (MessageBox.Show(My.Resources.ProgressPage2.StopMessage, My.Resources.ProgressPage2.StopTitle, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
				{
					// cancel means don't finish
					return false;
				}
			}

			lock (m_SyncObject)
			{
				m_TimeLeftTimer.Stop();

				if (m_AcqUpdate != null)
				{
					m_AcqUpdate.Parameters.StopUpdates();
					List<ParameterID> lIDs;
					// Every parameter registered with the update is removed, not only those added
					// by this page.
					m_AcqUpdate.Parameters.GetUpdate(out lIDs);
					m_AcqUpdate.Parameters.RemoveUpdate(lIDs);
				}

				if (m_sw != null)
				{
					m_sw.Write(m_StringFile.ToString());
					m_sw.Flush();
					m_sw.Close();
					m_sw.Dispose();
					m_StringFile.Length = 0;
					m_sw = null;
				}

				// This has been cancelled, undo...
				if (HowToStop == StopState.Cancel && m_FileSaveLocation != "")
				{
					// A cancelled run deletes the partly written file; Done and Finish keep it.
					File.Delete(m_FileSaveLocation);
				}
				m_FileSaveLocation = "";
			}

			// do the logging done things if we get here with a stop reason done/finish
			if (HowToStop == StopState.Done || HowToStop == StopState.Finish)
			{
				UpdateStepInfo(true);
				// The data is collected, save the file
				UpdateDoneLabel();

				m_Wizard.EndLogging();
			}

			// On Done the update object is kept, since this runs on the timer thread; Finish,
			// Cancel or Dispose release it later.
			if (m_AcqUpdate != null && HowToStop != StopState.Done)
			{
				// everything is now done, get rid of AcqUpdate
				m_AcqUpdate.Dispose();
				m_AcqUpdate = null;
			}

			m_EnteredPage = false;

			return true;
		}

		/// <summary>
		/// Delegate to overcome thread issues.
		/// </summary>
		/// <param name="l_buf"></param>
		protected delegate void AddToList(ListViewItem l_buf);

		/// <summary>
		/// Adds to the log.
		/// </summary>
		/// <param name="l_buf">ListViewItem to add</param>
		protected void AddToLoggedList(ListViewItem l_buf)
		{
			if (InvokeRequired)
			{
				// Posted, not waited for: the caller holds the lock that the save on the UI thread takes.
				BeginInvoke(new AddToList(AddToLoggedList), new object[] { l_buf });
				return;
			}

			m_DataLogged.Items.Add(l_buf);

			// if this all gets finished then we do not need it
			if (m_DataLogged.IsDisposed) return;

			// Auto-scrolls only when the bottom visible row is within the last two items, so a
			// user scrolled up is not pulled down.
			ListViewItem x = m_DataLogged.GetItemAt(0, m_DataLogged.ClientRectangle.Height - 1);
			if (m_DataLogged.Items.Count > 0 && (x != null) && (x.Index >= m_DataLogged.Items.Count - 2))
				m_DataLogged.Items[m_DataLogged.Items.Count - 1].EnsureVisible();
		}

		/// <summary>
		/// Pairs a parameter with a bit to log; -1 means the whole value.
		/// </summary>
		protected class ParameterID_Bit
		{
			private ParameterID m_ParamID;
			private int m_bitNumber;

			public ParameterID Parameter { get { return m_ParamID; } }
			public int BitNumber { get { return m_bitNumber; } }

			public ParameterID_Bit(ParameterID parameter)
			{
				m_bitNumber = -1;
				m_ParamID = parameter;
			}
			public ParameterID_Bit(ParameterID parameter, int bit)
			{
				m_bitNumber = bit;
				m_ParamID = parameter;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);

			if (m_AcqUpdate != null)
			{
				// everything is now done, get rid of AcqUpdate
				m_AcqUpdate.Dispose();
				m_AcqUpdate = null;
			}
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressPage));
			this.m_DataLogged = new System.Windows.Forms.ListView();
			this.m_TimeLeft = new System.Windows.Forms.Label();
			this.m_DoneLabel = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.m_LogProgress = new System.Windows.Forms.ProgressBar();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.onlineStatus1 = new RADrvWizardControls.OnlineStatus();
			this.SuspendLayout();
			// 
			// m_DataLogged
			// 
			this.m_DataLogged.AllowColumnReorder = true;
			resources.ApplyResources(this.m_DataLogged, "m_DataLogged");
			this.m_DataLogged.AutoArrange = false;
			this.m_DataLogged.FullRowSelect = true;
			this.m_DataLogged.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.m_DataLogged.Name = "m_DataLogged";
			this.m_DataLogged.UseCompatibleStateImageBehavior = false;
			this.m_DataLogged.View = System.Windows.Forms.View.Details;
			// 
			// m_TimeLeft
			// 
			resources.ApplyResources(this.m_TimeLeft, "m_TimeLeft");
			this.m_TimeLeft.Name = "m_TimeLeft";
			// 
			// m_DoneLabel
			// 
			resources.ApplyResources(this.m_DoneLabel, "m_DoneLabel");
			this.m_DoneLabel.Name = "m_DoneLabel";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// m_LogProgress
			// 
			resources.ApplyResources(this.m_LogProgress, "m_LogProgress");
			this.m_LogProgress.Name = "m_LogProgress";
			this.m_LogProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "csv";
			this.saveFileDialog1.FileName = "Untitled.csv";
			resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
			this.saveFileDialog1.RestoreDirectory = true;
			this.saveFileDialog1.SupportMultiDottedExtensions = true;
			// 
			// onlineStatus1
			// 
			resources.ApplyResources(this.onlineStatus1, "onlineStatus1");
			this.onlineStatus1.Name = "onlineStatus1";
			// 
			// ProgressPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.onlineStatus1);
			this.Controls.Add(this.m_DataLogged);
			this.Controls.Add(this.m_TimeLeft);
			this.Controls.Add(this.m_DoneLabel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_LogProgress);
			this.Name = "ProgressPage";
			this.Enter += new System.EventHandler(this.ProgressPage_Enter);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
