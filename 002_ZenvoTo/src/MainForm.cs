/*
 * Runs a wizard form that reads a device's family, configuration and user texts to build a default
 * report file name, and writes a report into a file the user chooses. After a file is chosen, a
 * worker thread is started, and other threads hand text to the form through ThreadSafeAppendText,
 * which shows it on screen and writes it to the file. ThreadSafeFinishEnable later closes the
 * writer and enables Finish. If the form closes while the writer is still open, an abort notice is
 * written and the file is deleted. ParameterData, QueueEntry and SPQueueEntry decode fixed-offset
 * byte records into values, text and timestamps, and RATextBox replaces selected text through
 * window messages.
 */
namespace ZenvoTo
{
	using Microsoft.VisualBasic;
	using Microsoft.VisualBasic.CompilerServices;
	using ZenmeTro;
	using DALMELIO.DrvAPI;
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Threading;
	using System.Windows.Forms;
	
	/// <summary>
	/// Base wizard window that holds the state shared with the upload worker: device access, output
	/// writer, file name and stop flag.
	/// </summary>
	public class MainForm : Form
	{
		protected DeviceAccess myDeviceAccess;
		
		/// <summary>
		/// Created by the Next handler in SPMainForm; AppendText, FinishEnable and OnExit all write
		/// to or close it.
		/// </summary>
		protected StreamWriter myStreamWriter;
		
		protected Thread myWorkerThread;
		
		private VoidHelperDelegate FinishEnableDelegate;
		
		private StringHelperDelegate AppendTextDelegate;
		
		/// <summary>
		/// One argument array reused by every ThreadSafeAppendText call instead of allocating a new
		/// one.
		/// </summary>
		private object[] myAppendArgs;
		
		/// <summary>
		/// Holds the suggested report name after MainForm_Load, and is replaced by the full path
		/// the user picks in the save dialog.
		/// </summary>
		protected string fileName;
		
		private bool formIsDisposed;
		
		/// <summary>
		/// Becomes true once Dispose runs and is exposed read-only through StopThread.
		/// </summary>
		private bool myStopThread;
		
		/// <summary>
		/// Captured in the DeviceAccess constructor and used by both thread-safe helpers to run
		/// their delegates.
		/// </summary>
		private ThreadInvoker myThreadInvoker;
		
		private System.ComponentModel.IContainer components;
		
		private Button _cancelBtn;
		
		private Button _backBtn;
		
		private Button _nextBtn;
		
		private Button _finishBtn;
		
		private RichTextBox _UploadSplashTextBox;
		
		private RATextBox _UploadStatusTextBox;
		
		private Label _Label1;
		
		private Label _Label2;
		
		private PictureBox _drivePictureBox;
		
		/// <summary>
		/// With this constructor myDeviceAccess and myThreadInvoker stay null, so the device
		/// queries and the thread-safe helpers need the other constructor.
		/// </summary>
		public MainForm()
		{
			base.FormClosing += new FormClosingEventHandler(this.OnExit);
			base.Load += new EventHandler(this.MainForm_Load);
			this.FinishEnableDelegate = new VoidHelperDelegate(this.FinishEnable);
			this.AppendTextDelegate = new StringHelperDelegate(this.AppendText);
			this.myAppendArgs = new object[1];
			this.formIsDisposed = false;
			this.myStopThread = false;
			this.InitializeComponent();
		}
		
		public MainForm(DeviceAccess da)
		{
			base.FormClosing += new FormClosingEventHandler(this.OnExit);
			base.Load += new EventHandler(this.MainForm_Load);
			this.FinishEnableDelegate = new VoidHelperDelegate(this.FinishEnable);
			this.AppendTextDelegate = new StringHelperDelegate(this.AppendText);
			this.myAppendArgs = new object[1];
			this.formIsDisposed = false;
			this.myStopThread = false;
			this.InitializeComponent();
			// ThreadInvoker.Current is taken on the thread that builds the form.
			this.myThreadInvoker = ThreadInvoker.Current;
			this.myDeviceAccess = da;
		}
		
		protected override void Dispose(bool disposing)
		{
			// Setting the flag before the base dispose lets StopThread report true as soon as
			// disposal starts.
			this.myStopThread = true;
			this.formIsDisposed = true;
			if ((disposing && (components != null)))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// The setters carry MethodImplOptions.Synchronized, so each assignment locks on the form
		/// instance, and the properties are virtual so a subclass can hook a control as it is
		/// assigned.
		/// </summary>
		protected virtual Button cancelBtn
		{
			get
			{
				return _cancelBtn;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cancelBtn = value;
			}
		}
		
		protected virtual Button backBtn
		{
			get
			{
				return _backBtn;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_backBtn = value;
			}
		}
		
		protected virtual Button nextBtn
		{
			get
			{
				return _nextBtn;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_nextBtn = value;
			}
		}
		
		protected virtual Button finishBtn
		{
			get
			{
				return _finishBtn;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_finishBtn = value;
			}
		}
		
		internal virtual RichTextBox UploadSplashTextBox
		{
			get
			{
				return _UploadSplashTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_UploadSplashTextBox = value;
			}
		}
		
		internal virtual RATextBox UploadStatusTextBox
		{
			get
			{
				return _UploadStatusTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_UploadStatusTextBox = value;
			}
		}
		
		internal virtual Label Label1
		{
			get
			{
				return _Label1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label1 = value;
			}
		}
		
		internal virtual Label Label2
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
		
		protected internal virtual PictureBox drivePictureBox
		{
			get
			{
				return _drivePictureBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_drivePictureBox = value;
			}
		}
		
		/// <summary>
		/// Builds the controls and applies their layout and text from resources; cancelBtn and
		/// finishBtn carry Cancel and OK dialog results, so clicking either in a modal dialog
		/// closes the form and raises FormClosing.
		/// </summary>
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.cancelBtn = new System.Windows.Forms.Button();
			this.backBtn = new System.Windows.Forms.Button();
			this.nextBtn = new System.Windows.Forms.Button();
			this.finishBtn = new System.Windows.Forms.Button();
			this.UploadSplashTextBox = new System.Windows.Forms.RichTextBox();
			this.drivePictureBox = new System.Windows.Forms.PictureBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.UploadStatusTextBox = new ZenvoTo.RATextBox();
			((System.ComponentModel.ISupportInitialize)(this.drivePictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// cancelBtn
			// 
			resources.ApplyResources(this.cancelBtn, "cancelBtn");
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Name = "cancelBtn";
			// 
			// backBtn
			// 
			resources.ApplyResources(this.backBtn, "backBtn");
			this.backBtn.Name = "backBtn";
			// 
			// nextBtn
			// 
			resources.ApplyResources(this.nextBtn, "nextBtn");
			this.nextBtn.Name = "nextBtn";
			// 
			// finishBtn
			// 
			resources.ApplyResources(this.finishBtn, "finishBtn");
			this.finishBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.finishBtn.Name = "finishBtn";
			// 
			// UploadSplashTextBox
			// 
			resources.ApplyResources(this.UploadSplashTextBox, "UploadSplashTextBox");
			this.UploadSplashTextBox.BackColor = System.Drawing.SystemColors.Control;
			this.UploadSplashTextBox.Name = "UploadSplashTextBox";
			this.UploadSplashTextBox.ReadOnly = true;
			this.UploadSplashTextBox.ShowSelectionMargin = true;
			this.UploadSplashTextBox.TabStop = false;
			// 
			// drivePictureBox
			// 
			resources.ApplyResources(this.drivePictureBox, "drivePictureBox");
			this.drivePictureBox.Name = "drivePictureBox";
			this.drivePictureBox.TabStop = false;
			// 
			// Label1
			// 
			this.Label1.ForeColor = System.Drawing.SystemColors.HotTrack;
			resources.ApplyResources(this.Label1, "Label1");
			this.Label1.Name = "Label1";
			// 
			// Label2
			// 
			this.Label2.ForeColor = System.Drawing.SystemColors.HotTrack;
			resources.ApplyResources(this.Label2, "Label2");
			this.Label2.Name = "Label2";
			// 
			// UploadStatusTextBox
			// 
			resources.ApplyResources(this.UploadStatusTextBox, "UploadStatusTextBox");
			this.UploadStatusTextBox.Name = "UploadStatusTextBox";
			this.UploadStatusTextBox.ReadOnly = true;
			// 
			// MainForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.drivePictureBox);
			this.Controls.Add(this.UploadStatusTextBox);
			this.Controls.Add(this.UploadSplashTextBox);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.backBtn);
			this.Controls.Add(this.nextBtn);
			this.Controls.Add(this.finishBtn);
			this.Name = "MainForm";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.drivePictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		
		/// <summary>
		/// Handles FormClosing; the BaseStream check separates an abort from a completed run,
		/// because FinishEnable has already closed the writer when the upload finished.
		/// </summary>
		private void OnExit(object sender, System.EventArgs e)
		{
			// Write abort message to file before exiting
			if (((this.myStreamWriter != null) && (this.myStreamWriter.BaseStream != null)))
			{
				// The notice goes through AppendText, so it appears in the status box as well as
				// in the file before the file is deleted.
				this.AppendText(("==================================================" + (Environment.NewLine + (ZenvoTo.My.Resources.MainForm2.AbortedByUser + (Environment.NewLine + (ZenvoTo.My.Resources.MainForm2.OutputFileDeleted + ("" + (Environment.NewLine + "==================================================" + Environment.NewLine))))))));
				this.myStreamWriter.Close();
				File.Delete(this.fileName);
			}
			
		}
		
		private void FinishEnable()
		{
			if ((!this.IsDisposed))
			{
				// Closing the writer here is what stops OnExit from deleting the finished file
				// later.
				this.myStreamWriter.Close();
				this.finishBtn.Enabled = true;
				this.cancelBtn.Enabled = false;
			}
			
		}
		
		/// <summary>
		/// Hands FinishEnable to TryThreadInvoke with a three-second timespan and no arguments.
		/// </summary>
		public void ThreadSafeFinishEnable()
		{
			object[] args = new object[] {  };
			this.myThreadInvoker.TryThreadInvoke(TimeSpan.FromSeconds(3), this.FinishEnableDelegate, args);
		}
		
		private void AppendText(string strText)
		{
			// Skips writing once the form is disposed or the writer has been closed.
			if (((!this.IsDisposed) && (this.myStreamWriter.BaseStream != null)))
			{
				this.UploadStatusTextBox.AppendText(strText);
				this.myStreamWriter.Write(strText);
			}
			
		}
		
		public void ThreadSafeAppendText(string strText)
		{
			// Because the array is shared, the string placed here is the one the delegate receives
			// when TryThreadInvoke runs it.
			this.myAppendArgs[0] = strText;
			this.myThreadInvoker.TryThreadInvoke(TimeSpan.FromSeconds(3), this.AppendTextDelegate, this.myAppendArgs);
		}
		
		/// <summary>
		/// Raised from base.OnLoad in the OnLoad override, after Label1 has been set; it shows the
		/// splash text and, outside design mode, builds fileName from the device texts.
		/// </summary>
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			this.UploadSplashTextBox.Rtf = ZenvoTo.My.Resources.MainForm2.SplashText;
			if ((!this.DesignMode))
			{
				// get protocol
				ProtocolFlags prot;
				// On a failed query a message is shown and Close is called.
				if ((this.myDeviceAccess.GetProtocol(out prot) != 0))
				{
					MessageBox.Show(ZenvoTo.My.Resources.MainForm2.ProtocolMessage, ZenvoTo.My.Resources.MainForm2.CommunicationsProblem, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					this.Close();
				}
				
				// get family text
				string family = "";
				if ((this.myDeviceAccess.GetDeviceFamilyText(0, out family) != 0))
				{
					MessageBox.Show(ZenvoTo.My.Resources.MainForm2.FamilyTextMessage, ZenvoTo.My.Resources.MainForm2.CommunicationsProblem, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					this.Close();
				}
				
				// get config text
				string config = "";
				// Configuration and user texts are optional; a failed query turns them into empty
				// strings that are left out of the name.
				if ((this.myDeviceAccess.GetDeviceConfigurationText(0, out config) != 0))
				{
					config = "";
				}
				
				// get user text
				string users = "";
				if ((this.myDeviceAccess.GetDeviceUserText(0, out users) != 0))
				{
					users = "";
				}
				
				// make legal file name
				this.fileName = family;
				// Non-empty parts are joined with single spaces, for example family "A/B", config
				// "", users "U" gives "A/B U".
				if ((Operators.CompareString(config, string.Empty, false) != 0))
				{
					this.fileName = this.fileName + (" " + config);
				}
				
				if ((Operators.CompareString(users, string.Empty, false) != 0))
				{
					this.fileName = this.fileName + (" " + users);
				}
				
				// Characters that cannot appear in a Windows file name are turned into spaces, so
				// "A/B U" becomes "A B U".
				this.fileName = this.fileName.Replace("/", " ");
				this.fileName = this.fileName.Replace("\\", " ");
				this.fileName = this.fileName.Replace(":", " ");
				this.fileName = this.fileName.Replace(";", " ");
				this.fileName = this.fileName.Replace("|", " ");
				this.fileName = this.fileName.Replace(">", " ");
				this.fileName = this.fileName.Replace("<", " ");
				this.fileName = this.fileName.Replace("\"", " ");
				// Each pass halves runs of spaces, so the loop repeats until the length stops
				// changing; "A   B" becomes "A  B" and then "A B".
				int length = 0;
				do
				{
					length = this.fileName.Length;
					this.fileName = this.fileName.Replace("  ", " ");
				}
				while ((length != this.fileName.Length));
				
				// Trimming drops spaces left at either end by replaced characters before ".txt" is
				// added.
				this.fileName = this.fileName.Trim();
				this.fileName = this.fileName + ".txt";
			}
			
		}
		
		/// <summary>
		/// Shows the product version as Major.Minor.Build, then calls base.OnLoad, which raises
		/// Load and so runs MainForm_Load.
		/// </summary>
		protected override void OnLoad(System.EventArgs e)
		{
			// Get version
			Assembly asmb = Assembly.GetAssembly(this.GetType());
			// Parses the ProductVersion string of the assembly file; the Revision part is not
			// shown.
			Version asmbVers = new Version(FileVersionInfo.GetVersionInfo(asmb.Location).ProductVersion);
			this.Label1.Text = ((asmbVers.Major.ToString() + ("." + (asmbVers.Minor.ToString() + ("." + asmbVers.Build.ToString())))));
			// Call base class
			base.OnLoad(e);
		}
		
		public bool StopThread
		{
			get
			{
				return this.myStopThread;
			}
		}
		
		public delegate void StringHelperDelegate(string strText);
		
		public delegate void VoidHelperDelegate();
	}
	
	/// <summary>
	/// Decodes one parameter record from a byte array at fixed offsets and formats its scaled
	/// value.
	/// </summary>
	public class ParameterData
	{
		public int Descriptor;
		
		protected int nValue;
		
		protected int nMinValue;
		
		protected int nMaxValue;
		
		protected int nDefaultValue;
		
		protected float fValue;
		
		protected float fMinValue;
		
		protected float fMaxValue;
		
		protected float fDefaultValue;
		
		public int NextParameterNumber;
		
		public int PreviousParameterNumber;
		
		public string Unit;
		
		public short Multiplier;
		
		public short Divisor;
		
		public short Base;
		
		public short Offset;
		
		public short LinkValue;
		
		public string Name;
		
		/// <summary>
		/// Layout: descriptor at 0, value at 4, unit text at 24 to 27, multiplier, divisor, base
		/// and offset as 16-bit words at 28 to 34, and name text at 40 to 55.
		/// </summary>
		public ParameterData(byte[] dataArray, int validDatalength)
		{
			// Descriptor is first word
			this.Descriptor = BitConverter.ToInt16(dataArray, 0);
			// Each byte becomes one character, so the unit is always four characters and the name
			// sixteen, zero bytes included.
			this.Unit = string.Empty;
			int i = 24;
			do
			{
				this.Unit = this.Unit + Conversions.ToString(Strings.Chr(Conversions.ToInteger(dataArray.GetValue(i))));
				i = (i + 1);
			}
			while ((i <= 27));
			this.Multiplier = BitConverter.ToInt16(dataArray, 28);
			this.Divisor = BitConverter.ToInt16(dataArray, 30);
			this.Base = BitConverter.ToInt16(dataArray, 32);
			this.Offset = BitConverter.ToInt16(dataArray, 34);
			this.Name = string.Empty;
			i = 40;
			do
			{
				this.Name = this.Name + Conversions.ToString(Strings.Chr(Conversions.ToInteger(dataArray.GetValue(i))));
				i = (i + 1);
			}
			while ((i <= 55));
			// The same mask test in GetValueString decides whether the 4 bytes at offset 4 hold a
			// float or a 32-bit integer.
			if (((this.Descriptor & 458759) == 6))
			{
				this.fValue = BitConverter.ToSingle(dataArray, 4);
			}
			else
			{
				this.nValue = BitConverter.ToInt32(dataArray, 4);
			}
		}
		
		/// <summary>
		/// Applies (value + Offset) * Base * Multiplier / Divisor in both branches, then rounds to
		/// the decimal count from GetDecimalPlaces.
		/// </summary>
		public string GetValueString()
		{
			string strRetVal;
			if (((this.Descriptor & 458759) == 6))
			{
				double tempVal = (this.fValue + this.Offset) 
							* this.Base * this.Multiplier / this.Divisor;
				// With 3 decimal places the loop adds two zeros, giving "0.00E+00000", which keeps
				// three significant digits.
				string format = ("0." + string.Empty);
				int i = this.GetDecimalPlaces();
				int j = 2;
				while ((j <= i))
				{
					format = (format + "0");
					j = (j + 1);
				}
				format = (format + "E+00000");
				// Formatting and parsing both use the current culture; for example 123.456 with 3
				// places becomes "1.23E+00002" and then 123.
				double tempDbl = double.Parse(tempVal.ToString(format));
				strRetVal = tempDbl.ToString();
			}
			else
			{
				// The scaled integer is rounded and then divided by 10 to the decimal count;
				// nValue 1234 with offset 0, factors of 1 and 2 places gives 12.34.
				strRetVal = (((int)Math.Round(Convert.ToDouble(((this.nValue 
										+ this.Offset) 
										* (this.Base * this.Multiplier))) 
									/ this.Divisor)) 
							/ Math.Pow(10, this.GetDecimalPlaces())).ToString();
			}
			
			return strRetVal;
		}
		
		public int GetDecimalPlaces()
		{
			// 61440 is 15 times 4096, so masking and dividing gives a count from 0 to 15.
			return ((int)Math.Round(((this.Descriptor & 61440) / 4096.0)));
		}
	}
	
	/// <summary>
	/// Decodes one queue record with a code, source, text, 8-byte timer and trailing 32-bit data
	/// words.
	/// </summary>
	public class QueueEntry
	{
		public short Code;
		public byte SourcePort;
		public byte SourceInstance;
		public string Text;
		protected byte[] Timer;
		protected short TimerDescriptor;
		public short HelpInstance;
		public ArrayList Data;
		
		/// <summary>
		/// Layout: code at 0, source port and instance at 2 and 3, text at 4 to 19, timer at 20 to
		/// 27, timer descriptor at 28, help instance at 30, and data from 32.
		/// </summary>
		public QueueEntry(byte[] dataArray, int validDatalength)
		{
			// Just at least get the right size
			this.Timer = new byte[8];
			this.Code = BitConverter.ToInt16(dataArray, 0);
			this.SourcePort = Conversions.ToByte(dataArray.GetValue(2));
			this.SourceInstance = Conversions.ToByte(dataArray.GetValue(3));
			this.Text = string.Empty;
			int i = 4;
			do
			{
				this.Text = this.Text + Conversions.ToString(Strings.Chr(Conversions.ToInteger(dataArray.GetValue(i))));
				i = (i + 1);
			}
			while ((i <= 19));
			Array.Copy(dataArray, 20, this.Timer, 0, 8);
			this.TimerDescriptor = BitConverter.ToInt16(dataArray, 28);
			this.HelpInstance = BitConverter.ToInt16(dataArray, 30);
			this.Data = new ArrayList();
			// Reads only whole 32-bit words inside the valid length; validDatalength 40 gives j =
			// 36 and so two words, at 32 and 36.
			int j = (validDatalength - 4);
			i = 32;
			while ((i <= j))
			{
				this.Data.Add(BitConverter.ToInt32(dataArray, i));
				i = (i + 4);
			}
		}
		
		/// <summary>
		/// Chooses a format from the timer descriptor: elapsed time when the masked bits are 0,
		/// local date fields when they are 2, and the UTC converter otherwise.
		/// </summary>
		public string GetTimeStamp(RADrvWizardControls.RA_TIME_ZONE_DATA timeZoneData)
		{
			string rv;
			if ((!this.IsValid()))
			{
				rv = ZenvoTo.My.Resources.QueueEntry.None;
				return rv;
			}
			
			// Masking with 10 keeps two bits, so 8 and 10 both fall to the UTC branch.
			if (((this.TimerDescriptor & 10) == 0))
			{
				// Time since restart
				TimeSpan tempTimeSpan = 
					TimeSpan.FromMilliseconds(BitConverter.ToInt64(this.Timer, 0));
				// The timer is read as milliseconds; 90061001 gives 1 day, 1 hour, 1 minute and
				// 1.001 seconds, with "D3" padding 5 ms to "005".
				rv = tempTimeSpan.Days.ToString() + ZenvoTo.My.Resources.QueueEntry.Days + tempTimeSpan.Hours.ToString() + ZenvoTo.My.Resources.QueueEntry.Hours + tempTimeSpan.Minutes.ToString() + ZenvoTo.My.Resources.QueueEntry.Minutes + tempTimeSpan.Seconds.ToString() + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + tempTimeSpan.Milliseconds.ToString("D3") + ZenvoTo.My.Resources.QueueEntry.Seconds;
			}
			else if (((this.TimerDescriptor & 10) == 2))
			{
				// Local time
				try
				{
					// Byte 7 is a year offset from 1972, bytes 6 to 2 are month, day, hour, minute
					// and second, and bytes 0 and 1 form a little-endian millisecond count.
					int year = (Conversions.ToInteger(Operators.AddObject(this.Timer.GetValue(7), 1972)));
					int month = (Conversions.ToInteger(this.Timer.GetValue(6)));
					int day = (Conversions.ToInteger(this.Timer.GetValue(5)));
					int hour = Conversions.ToInteger(this.Timer.GetValue(4));
					int minute = (Conversions.ToInteger(this.Timer.GetValue(3)));
					int second = (Conversions.ToInteger(this.Timer.GetValue(2)));
					int millisec = 
						(Conversions.ToInteger(Operators.AddObject(this.Timer.GetValue(0), Operators.MultiplyObject(this.Timer.GetValue(1), 256))));
					DateTime TimeStamp = 
						new DateTime(year, month, day, hour, minute, second, millisec);
					rv = TimeStamp.ToString();
				}
				catch (Exception ex)
				{
					// Fields out of range make the DateTime constructor throw, so the text becomes
					// BadTimeStamp instead of an exception.
					ProjectData.SetProjectError(ex);
					rv = ZenvoTo.My.Resources.QueueEntry.BadTimeStamp;
					ProjectData.ClearProjectError();
				}
			}
			else
			{
				// UTC time
				uint ticksLow = BitConverter.ToUInt32(this.Timer, 0);
				uint ticksHigh = BitConverter.ToUInt32(this.Timer, 4);
				// Bytes 0 to 3 form the low half and bytes 4 to 7 the high half passed to the
				// converter with the caller's time-zone data.
				DateTime utcTime = RADrvWizardControls.RASystemTimeConverter.UtcToTziTime(ticksHigh, ticksLow, timeZoneData);
				rv = utcTime.ToString("yyyy-MM-dd HH:mm:ss.fff", DateTimeFormatInfo.InvariantInfo);
			}
			
			return rv;
		}
		
		/// <summary>
		/// Returns false only when descriptor bits 0 and 2 are both clear.
		/// </summary>
		public bool IsValid()
		{
			bool rv;
			if (((this.TimerDescriptor & 1) == 0) 
						& ((this.TimerDescriptor & 4) == 0))
			{
				rv = false;
			}
			else
			{
				rv = true;
			}
			
			return rv;
		}
	}
	/// <summary>
	/// TextBox that replaces its selection with window messages once its handle exists.
	/// </summary>
	public class RATextBox : TextBox
	{
		/// <summary>
		/// Win32 message numbers for replacing the selection and setting the modified flag.
		/// </summary>
		private const int EM_REPLACESEL = 0xC2;
		
		private const int EM_SETMODIFY = 0xB9;

[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint="SendMessage", CharSet=System.Runtime.InteropServices.CharSet.Auto, SetLastError=true)]
		public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
		
[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint="SendMessage", CharSet=System.Runtime.InteropServices.CharSet.Auto, SetLastError=true)]
		public static extern int SendMessageString(IntPtr hWnd, int msg, int wParam, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string lParam);
		
		public RATextBox()
		{
		}
		
		/// <summary>
		/// Only the setter differs from TextBox; reading returns the base selection.
		/// </summary>
		public override string SelectedText
		{
			get
			{
				return base.SelectedText;
			}
			set
			{
				// Before the handle exists there is no window to message, so the base property is
				// used.
				if (this.IsHandleCreated)
				{
					if ((Operators.CompareString(value, string.Empty, false) == 0))
					{
						string emptyText = string.Empty;
						// An empty value is passed through a local copy because the parameter is
						// by reference.
						SendMessageString(this.Handle, EM_REPLACESEL, -1, ref emptyText);
					}
					else
					{
						SendMessageString(this.Handle, EM_REPLACESEL, -1, ref value);
					}
					
					// A wParam of 0 clears the control's modified flag after each replacement.
					SendMessage(this.Handle, EM_SETMODIFY, 0, 0);
				}
				else
				{
					base.SelectedText = value;
				}
				
			}
		}
	}
	
	/// <summary>
	/// Application wizard whose description and tooltip come from resources and whose Next button
	/// starts the upload.
	/// </summary>
	[SupportedClientVersionAttribute("-1,-1,-1,2.00")]
	[SupportedProtocolsAttribute(ProtocolFlags.SCANport)]
	[SupportedClientLevelsAttribute(ClientLevelFlags.All)]
	[WizardType(WizardTypes.Application)]
	[WizardDescTipAttribute("ZenvoTo.SPMainForm2", typeof(SPMainForm))]
	public class SPMainForm : ZenvoTo.MainForm
	{
		private System.ComponentModel.IContainer components;
		
		public string WizardDescription
		{
			get
			{
				return ZenvoTo.My.Resources.SPMainForm2.WizardDescription;
			}
		}
		
		public string WizardToolTips
		{
			get
			{
				return ZenvoTo.My.Resources.SPMainForm2.WizardToolTips;
			}
		}
		
		public SPMainForm() : 
				base()
		{
			this.InitializeComponent();
		}
		
		public SPMainForm(DeviceAccess da) : 
				base(da)
		{
			this.InitializeComponent();
		}
		
		/// <summary>
		/// Disposes only this class's own container, then lets MainForm set the stop flag and
		/// dispose its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if ((disposing && (components != null)))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SPMainForm));
			((System.ComponentModel.ISupportInitialize)(this.drivePictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// cancelBtn
			// 
			resources.ApplyResources(this.cancelBtn, "cancelBtn");
			// 
			// backBtn
			// 
			resources.ApplyResources(this.backBtn, "backBtn");
			// 
			// nextBtn
			// 
			resources.ApplyResources(this.nextBtn, "nextBtn");
			// 
			// finishBtn
			// 
			resources.ApplyResources(this.finishBtn, "finishBtn");
			// 
			// drivePictureBox
			// 
			resources.ApplyResources(this.drivePictureBox, "drivePictureBox");
			// 
			// SPMainForm
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "SPMainForm";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.drivePictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		
		/// <summary>
		/// Asks for the output file, then switches from the splash box to the status box, opens the
		/// writer and starts the worker on SPUpload.
		/// </summary>
		private void nextBtn_Click(object sender, System.EventArgs e)
		{
			// Get output file name
			SaveFileDialog SaveFileDlg = new SaveFileDialog();
			// Create and initialize dialog box.
			SaveFileDlg.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
			SaveFileDlg.FilterIndex = 1;
			SaveFileDlg.RestoreDirectory = true;
			SaveFileDlg.OverwritePrompt = true;
			SaveFileDlg.ValidateNames = true;
			// The name built in MainForm_Load is offered as the default, and OverwritePrompt asks
			// before replacing an existing file.
			SaveFileDlg.FileName = this.fileName;
			if ((SaveFileDlg.ShowDialog() == DialogResult.OK))
			{
				// Disabling Next stops a second writer and worker from being started for the same
				// run.
				this.nextBtn.Enabled = false;
				// clear output
				this.UploadStatusTextBox.Clear();
				// show progress text
				this.UploadStatusTextBox.Show();
				this.UploadSplashTextBox.Hide();
				// upload to file
				this.fileName = SaveFileDlg.FileName;
				this.myStreamWriter = new StreamWriter(this.fileName);
				// AutoFlush writes each appended piece to disk at once, so the file matches the
				// screen even if the run stops early.
				this.myStreamWriter.AutoFlush = true;
				UploadThread oUpThread = new UploadThread();
				MainForm thisForm = this;
				oUpThread.Init(ref this.myDeviceAccess, ref thisForm);
				this.myWorkerThread = new Thread(new ThreadStart(oUpThread.SPUpload));
				this.myWorkerThread.Name = "SCANport Upload Worker Thread";
				// The worker takes the form's UI culture, so resource text it produces uses the
				// same language.
				this.myWorkerThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
				this.myWorkerThread.Start();
			}
			
		}
		
		/// <summary>
		/// The click handler is attached here rather than in the constructor because
		/// MainForm.InitializeComponent assigns nextBtn through this virtual setter.
		/// </summary>
		protected override Button nextBtn
		{
			get
			{
				return base.nextBtn;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// A new delegate on the same method and target counts as equal, so it can detach
				// the handler from the old button before it is attached to the new one.
				EventHandler value_Click = new System.EventHandler(this.nextBtn_Click);
				Button tmp_nextBtn = base.nextBtn;
				if ((tmp_nextBtn != null))
				{
					tmp_nextBtn.Click -= value_Click;
				}
				base.nextBtn = value;
				tmp_nextBtn = base.nextBtn;
				if ((tmp_nextBtn != null))
				{
					tmp_nextBtn.Click += value_Click;
				}
			}
		}
	}
	
	/// <summary>
	/// Decodes a shorter queue record: text at 0 to 15, code at 16 and an 8-byte timer at 18 to 25.
	/// </summary>
	public class SPQueueEntry
	{
		public string Text;
		public short Code;
		protected byte[] Timer;
		
		public SPQueueEntry(byte[] dataArray, int validDatalength)
		{
			// Just at least get the right size
			this.Timer = new byte[8];
			this.Text = string.Empty;
			int i = 0;
			do
			{
				this.Text = this.Text + Conversions.ToString(Strings.Chr(Conversions.ToInteger(dataArray.GetValue(i))));
				i = (i + 1);
			}
			while ((i <= 15));
			this.Code = BitConverter.ToInt16(dataArray, 16);
			Array.Copy(dataArray, 18, this.Timer, 0, 8);
		}
		
		/// <summary>
		/// Builds a local date and time from the timer bytes, or returns a resource string when the
		/// timer is empty or invalid.
		/// </summary>
		public string GetTimeStamp()
		{
			string rv;
			int sum = 0;
			int i;
			byte[] timerBytes = this.Timer;
			int index = 0;
			while ((index 
						< timerBytes.Length))
			{
				i = timerBytes[index];
				index = (index + 1);
				sum = (sum + i);
			}
			// A timer whose 8 bytes are all zero means no timestamp was stored.
			if ((sum == 0))
			{
				rv = ZenvoTo.My.Resources.SPQueueEntry.NoTimeStamp;
				return rv;
			}
			
			// Byte 7 is a year offset from 1990, bytes 6, 5, 3, 2 and 1 give month, day, hour,
			// minute and second, and byte 4 is not read.
			int year = (Conversions.ToInteger(Operators.AddObject(this.Timer.GetValue(7), 1990)));
			int month = (Conversions.ToInteger(this.Timer.GetValue(6)));
			int day = (Conversions.ToInteger(this.Timer.GetValue(5)));
			int hour = (Conversions.ToInteger(this.Timer.GetValue(3)));
			int minute = (Conversions.ToInteger(this.Timer.GetValue(2)));
			int second = Conversions.ToInteger(this.Timer.GetValue(1));
			// Byte 0 counts tens of milliseconds, so 12 gives 120 ms; values above 99 exceed 999
			// ms and end in BadTimeStamp.
			int msec = (Conversions.ToInteger(Operators.MultiplyObject(this.Timer.GetValue(0), 10)));
			try
			{
				DateTime TimeStamp = new DateTime(year, month, day, hour, minute, second, msec);
				rv = TimeStamp.ToString();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				rv = ZenvoTo.My.Resources.SPQueueEntry.BadTimeStamp;
				ProjectData.ClearProjectError();
			}
			
			return rv;
		}
	}
	}
