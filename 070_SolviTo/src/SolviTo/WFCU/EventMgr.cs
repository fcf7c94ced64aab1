using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using FenlevioSoftware.FactoryTalk.Diagnostics.PIA;
using System.IO;

namespace SolviTo.WFCU
{
	/*
	 * EventMgr
	 * 
	 * Date: 5/1/06
	 * 
	 * Description:
	 * This class manages events by holding an array of events in an ArrayList, and logging 
	 * each of these events to a log file. A method is provided that formats and displays
	 * a text string of these events in a MsgBox. 
	 * 
	 * Requirements:
	 * If the console window is used, then it must not be stealth mode for the message box to 
	 * be displayed on the parent of the window. 
	 * 
	 * Security Issues:
	 * N/A
	 * 
	 * */
	public class EventMgr
	{
		/*
		 * Private variables
		 * */
		private static EventMgr g_EventMgr;
		/// <summary>
		/// Both FT diagnostics fields stay null when the log cannot be created; every FT call
		/// checks m_Log for null, so the tool runs without it.
		/// </summary>
		private FenlevioSoftware.FactoryTalk.Diagnostics.PIA.RNADiagnosticLogMgrClass m_LogMgr;
		private FenlevioSoftware.FactoryTalk.Diagnostics.PIA.IRNADiagnosticLogEx m_Log;
		/// <summary>
		/// Once set, this flag is never cleared, so one file error stops all later writes to the
		/// log file for this instance.
		/// </summary>
		private bool LogFileAccessError;
		private ArrayList m_Events;
		private ErrorEnum m_eReturnCode;
		private string m_sLogPath;
		private string m_sLogName;
		private string m_sLogPathAndName;

		/*
		 * Constructor
		 * */
		public EventMgr()
		{
			/*
			 * create the array list
			 * */
			m_Events = new ArrayList();

			/*
			 * Create a FT diagnostic log.
			 * */
			IRNADiagnosticLog irnaLog = null;
			try
			{
				m_LogMgr = new FenlevioSoftware.FactoryTalk.Diagnostics.PIA.RNADiagnosticLogMgrClass();
				string sTitle = WFCUHelpers.GetStringFromResourceID("WFCU", "GeneralStrings");
				m_LogMgr.CreateRNADiagnosticLog(null, sTitle, ref irnaLog);
				m_Log = (IRNADiagnosticLogEx) irnaLog;
			}
			catch
			{
				m_LogMgr = null;
				m_Log = null;
			}

			// The log path must be set up before the start entry is written, because WriteLogEntry
			// prepends to m_sLogPathAndName.
			SetupDirectoryAndFileOfWFCULog();

			/*
			 * Post logging that WFCU has started. 
			 * */
			WriteWFCUStartedInfoToLog();
		}


		/*
		 * GlobalInstance property
		 * */
		public static EventMgr GlobalInstance
		{
			get
			{
				// Lazy creation with no lock, so two threads calling this at the same time may
				// each build an instance.
				if (g_EventMgr == null)
				{
					g_EventMgr = new EventMgr();
				}

				return g_EventMgr;
			}
		}


		/*
		 * Property Access
		 * */
		public ErrorEnum eReturnCode
		{
			get{ return m_eReturnCode; }
		}


		public string sLogPath
		{
			get{ return m_sLogPath; }
		}


		public string sLogName
		{
			get{ return m_sLogName; }
		}


		public string sLogPathAndName
		{
			get{ return m_sLogPathAndName; }
		}


		public ArrayList Events
		{
			get{ return m_Events; }
		}


		public bool bHasEvents
		{
			get
			{
				bool bEventsExist = false;

				if (m_Events.Count>0)
				{
					bEventsExist = true;
				}

				return bEventsExist;
			}
		}


		public bool HasErrors
		{
			get{ return (EventTypeInEventList(WFCUEventType.ERROR)); }
		}


		public bool HasWarnings
		{
			get{ return (EventTypeInEventList(WFCUEventType.WARNING)); }
		}


		public bool HasInformationals
		{
			get{ return (EventTypeInEventList(WFCUEventType.INFORMATIONAL)); }
		}


		public bool HasUnknowns
		{
			get{ return (EventTypeInEventList(WFCUEventType.UNKNOWN)); }
		}


		public ArrayList GetAllEventsOfTypeError
		{
			get{ return (GetEventTypeInEventList(WFCUEventType.ERROR)); }
		}


		public ArrayList GetAllEventsOfTypeWarning
		{
			get{ return (GetEventTypeInEventList(WFCUEventType.WARNING)); }
		}


		public ArrayList GetAllEventsOfTypeInformational
		{
			get{ return (GetEventTypeInEventList(WFCUEventType.INFORMATIONAL)); }
		}


		public ArrayList GetAllEventsOfTypeUnknown
		{
			get{ return (GetEventTypeInEventList(WFCUEventType.UNKNOWN)); }
		}

		
		/*
		 * Public Methods
		 * */
		
		// sMsgOrID
		//		This is the resource ID of the message that is to be displayed. It can also be simply a 
		//		message to display with which to display. Recommended practice is to use the resource ID 
		//		and simply add the message to the resource.DLL that is returned from GetString().
		//
		// eventType
		//		The event type is described in WFCUEventType. This event type can be. UNKOWN, ERROR, WARNING, INFORMATIONAL.
		//	
		// bIgnoreStealthMode
		//		The bIgnoreStealthMode is used to force the dialog to be displayed on the parent of the calling application
		//		even if that parent is a CONSOLE application and the Director.GlobalInstance.bSwitch_S is TRUE. Normally, the 
		//		dialog mechanism is used when displaying a CONSOLE window. So, when true, this parameter forces the dailog
		//		mechanism to be used even if this is a console application.
		//
		// args
		//		The args are dimensioned object[] containing any variable data to go into the resource formattable string.
		//		
		//		Example:
		//			string sArg1 = "Launch Permissions";
		//			string sArg2 = "{345738-34AE1}"; 
		//			EventMgr.GlobalInstance.ShowMsgBox("ERR_BAD_REG_KEY", WFCUEventType.ERROR, false, sArg1, sArg2);
		//
		public void ShowMsgBox(string sMsgOrID, WFCUEventType eventType, bool bIgnoreStealthMode, params object[] args)
		{
			/*
			 * local function variables
			 * */
			string sMsg = "";
			string sTitle = "";

			/*
			 * local logic
			 * */
			if (sMsgOrID != null)
			{
				if (sMsgOrID.Length > 0)
				{
					/*
					 * Get the message resource string.
					 * */
					sMsg = WFCUHelpers.GetStringFromResourceID(sMsgOrID, "ErrorStrings", args);

					/*
					 * Get the title resource string
					 * */
					sTitle = WFCUHelpers.GetStringFromResourceID("MSGBOX_TITLE", "ErrorStrings");
				}
			}

			/*
			 * record the event
			 * */
			RecordEvent(sMsgOrID, eventType, args);

			/*
			 * Display the Message box
			 * */
			if (bIgnoreStealthMode == true)
			{
				MessageBox.Show(sMsg, sTitle, MessageBoxButtons.OK);
			}
			else
			{
				if (Director.GlobalInstance.bSwitch_S == false)
				{
					MessageBox.Show(sMsg, sTitle, MessageBoxButtons.OK);
				}
			}
		}


		public void RecordEvent(string sMsgOrID, WFCUEventType eventType, params object[] args)
		{
			/*
			 * Each event gets recorded in the array of events. 
			 * */
			Event oEvent = new Event(sMsgOrID, eventType, args);
			// The event is stored before the return code is set, so the list and the code stay
			// matched even if the FT log call later fails quietly.
			m_Events.Add(oEvent);

			/*
			 * Each event is immediately logged.
			 * */
			WriteLogEntry( oEvent.sEventMsg );

			/*
			 * This sets the return code based on what the last error
			 * was.
			 * */
			SetReturnCodeValue(sMsgOrID);

			/*
			 * If the log is active, and this event should be logged
			 * here than then post to the log.
			 * */
			switch(eventType)
			{
				// ERROR and UNKNOWN both map to level 1, which LogToFTDiags turns into error
				// severity.
				case WFCUEventType.ERROR:
				case WFCUEventType.UNKNOWN:
					LogToFTDiags(oEvent.sEventMsg, 1);
					break;

				case WFCUEventType.WARNING:
					LogToFTDiags(oEvent.sEventMsg, 2);
					break;

				case WFCUEventType.INFORMATIONAL:
					LogToFTDiags(oEvent.sEventMsg, 0);
					break;
			}
		}


		public void LogAudit(string sMsg)
		{
			/*
			 * Convert to event
			 * */
			Event oEvent = new Event(sMsg, WFCUEventType.INFORMATIONAL);
			// Unlike RecordEvent, this does not change the return code, so audit entries never
			// affect the exit code.
			WriteLogEntry( oEvent.sEventMsg );
			m_Events.Add(oEvent);

			if (m_Log != null)
			{
				object[] dFTLogArgs = new object[1];
				dFTLogArgs[0] = System.Reflection.Missing.Value;
				System.DateTime dt;
				dt = System.DateTime.Now;

				RNADiagnosticLogItem pDiagItem = null;
				try
				{
					m_Log.BuildItemEx(ref dt, 
										null, 
										RNADiagSeverity.RNADSF_AUDIT, 
										RNADiagAudience.RNADAF_LOCAL_USER|RNADiagAudience.RNADAF_EVERYONE, 
										1, 
										sMsg, 
										ref dFTLogArgs, 
										null, 
										null, 
										ref pDiagItem);
					// Failures in the FT log are swallowed; the entry is still in the file and in
					// the list.
					m_Log.LogThisItemEx( pDiagItem, false, (uint) 0x0);
				}
				catch
				{}
			}
		}		


		public void ClearEvents()
		{
			/*
			 * Clear the events array
			 * */
			m_Events.Clear();
		}


		public void WriteEventsToFile()
		{
			/*
			 * If No log file access is possible, return
			 * */
			if (LogFileAccessError == true)
			{
				return;
			}

			/*
			 * Create a temporary output file
			 * */
			string sTempFile = System.IO.Path.GetTempFileName();

			/*
			 * Open the log file
			 * */
			System.IO.StreamWriter sw = null;
			try
			{
				sw = new System.IO.StreamWriter(sTempFile, true);
			}
			catch
			{
				// If the temp file cannot be opened, sw stays null and the loop and Close below
				// throw on it.
				LogFileAccessError = true;
			}

			/*
			 * Write all the event data to the log file
			 * */
			IEnumerator eventEnum = m_Events.GetEnumerator();
			while (eventEnum.MoveNext())
			{
				/*
				 * Grab the Event
				 * */
				Event currentEvent = (Event) eventEnum.Current;

				/*
				 * Put together a log entry
				 * */
				string sEntry = 
					currentEvent.DateTime.ToString() + ", \t" + 
					currentEvent.sEventMsg;

				/*
				 * Write out the entry
				 * */
				try
				{
					sw.WriteLine(sEntry);
				}
				catch
				{
					LogFileAccessError = true;
				}
			}

			/*
			 * Close the log file
			 * */
			sw.Close();

			/*
			 * Add the file to the beginning of the log file
			 * */
			PrependFileToFile(sTempFile, m_sLogPathAndName);

			/*
			 * Clear Events
			 * */
			ClearEvents();

			/*
			 * Post logging that WFCU has stopped. 
			 * */
			WriteWFCUStoppedInfoToLog();
		}


		public bool IsFTDiagsActive()
		{
			if (m_Log == null)
			{
				return false;
			}

			return true;
		}


		public void LogToEventLogger(string s, int nLevel)
		{
			/*
			 * Constants
			 * */
			const string cDefaultSource = "Windows Firewall Configuration Utility";
			const string cDefaultLogName = "Application";

			/*
			 * Locals
			 * */
			string sEventSource = cDefaultSource;
			string sEventLogName = cDefaultLogName;
			string sEventMessage = s;
			EventLogEntryType eEventType = EventLogEntryType.Error;
			// Any level other than 0, 1 or 2 keeps the default of Error.
			switch(nLevel)
			{
				case 0:
					eEventType = EventLogEntryType.Information;
					break;

				case 1:
					eEventType = EventLogEntryType.Error;
					break;
				case 2:
					eEventType = EventLogEntryType.Warning;
					break;
			}

			try
			{
				// Creating an event source needs administrator rights; without them the exception
				// is swallowed and the entry is lost.
				if (!System.Diagnostics.EventLog.SourceExists(sEventSource))
				{
					System.Diagnostics.EventLog.CreateEventSource(sEventSource, sEventLogName);
				}
		
				EventLog.WriteEntry(sEventSource, sEventMessage, eEventType, 0);
			}
			catch
			{
			}

		}


		public void LogToFTDiags(string s, int nLevel)
		{
			if (m_Log != null)
			{
				object[] dFTLogArgs = new object[1];
				dFTLogArgs[0] = System.Reflection.Missing.Value;
				System.DateTime dt;
				dt = System.DateTime.Now;

				/*
				 * Determine the logging level
				 * */
				RNADiagSeverity pSeverity = RNADiagSeverity.RNADSF_ERROR;
				// Same level codes as LogToEventLogger: 0 is information, 1 is error, 2 is
				// warning, and any other value stays error.
				switch(nLevel)
				{
					case 0:
						pSeverity = RNADiagSeverity.RNADSF_INFORMATION;
						break;

					case 1:
						pSeverity = RNADiagSeverity.RNADSF_ERROR;
						break;
					case 2:
						pSeverity = RNADiagSeverity.RNADSF_WARNING;
						break;
				}

				/*
				 * Post the log entry
				 * */
				RNADiagnosticLogItem pDiagItem = null;
				try
				{
					m_Log.BuildItemEx(ref dt, 
						null, 
						pSeverity, 
						RNADiagAudience.RNADAF_LOCAL_ADMIN|RNADiagAudience.RNADAF_EVERYONE, 
						1, 
						s, 
						ref dFTLogArgs, 
						null, 
						null, 
						ref pDiagItem);
					m_Log.LogThisItemEx( pDiagItem, false, (uint) 0x0);
				}
				catch
				{
				}
			}
		}


		public void WriteWFCUStoppedInfoToLog()
		{
			/*
			 * Write the return code to the log
			 * */
			WriteWFCUReturnCodeToLog();

			/*
			 * Post that it completed
			 * */
			string sMsg = WFCUHelpers.GetStringFromResourceID("LOG_WFCUSTOP", "GeneralStrings");
			WriteLogEntry(sMsg);

			/*
			 * Write an entry to the FT Diagnostic log.
			 * */
			string sFTMsg = "";
			int nSeverity = 0;
			// Only ERR_NOERROR counts as a clean run; every other return code, including
			// ERR_UNKNOWN, is logged with error severity.
			if (eReturnCode == ErrorEnum.ERR_NOERROR)
			{
				sFTMsg = WFCUHelpers.GetStringFromResourceID("COMP_NO_ERROR", "GeneralStrings", m_sLogPathAndName);
				nSeverity = 0;
			}
			else
			{
				sFTMsg = WFCUHelpers.GetStringFromResourceID("COMP_WITH_ERRORS", "GeneralStrings", m_sLogPathAndName);
				nSeverity = 1;
			}

			// The Windows event log is used only when the FT diagnostics log could not be created.
			if (IsFTDiagsActive())
			{
				LogToFTDiags(sFTMsg, nSeverity);
			}
			else
			{
				LogToEventLogger(sFTMsg, nSeverity);
			}
		}


		/*
		 * Private Methods
		 * */
		private void SetReturnCodeValue(string sMsgOrID)
		{
			// A null ID matches no case and falls to default, so it yields ERR_UNKNOWN.
			switch (sMsgOrID)
			{
				case "ERR_DATA":
				case "ERR_BAD_REG_KEY": 
					m_eReturnCode = ErrorEnum.ERR_DATA;
					break;
					
				case "ERR_DECLINE":
					m_eReturnCode = ErrorEnum.ERR_DECLINE;
					break;

				case "ERR_OPTIONS_DIR":
					m_eReturnCode = ErrorEnum.ERR_DIR;
					break;

				case "ERR_OPTIONS_FILE":
				case "ERR_NOFILES":
					m_eReturnCode = ErrorEnum.ERR_FILE;
					break;
							
				case "ERR_HELP":
					m_eReturnCode = ErrorEnum.ERR_HELP;
					break;
							
				case "ERR_MULTIPLEFILE":
					m_eReturnCode = ErrorEnum.ERR_MULTIFILE;
					break;
							
				case "ERR_NOERROR":
				case "WFCU_NOCHANGE":
				case "WFCU_SUCCESS":
					m_eReturnCode = ErrorEnum.ERR_NOERROR;
					break;
							
				case "ERR_OPTIONS":
				case "ERR_OPTIONS_NOPOS":
				case "ERR_OPTIONS_NOSWITCH":
				case "ERR_OPTIONS_NOFLAG":
				case "ERR_OPTIONS_REQARGNOTPOS":
				case "ERR_OPTIONS_NOTPOS":
				case "ERR_OPTIONS_NOARG":
				case "ERR_OPTIONS_DUPLICATE":
				case "ERR_OPTIONS_INVALIDARG":
				case "ERR_OPTIONS_CONFLICT":
				case "ERR_OPTIONS_F":
				case "ERR_OPTIONS_DEPSWMISSREQSW":
				case "ERR_NOBSWITCH":
					m_eReturnCode = ErrorEnum.ERR_OPTIONS;
					break;
							
				case "ERR_OS":
					m_eReturnCode = ErrorEnum.ERR_OS;
					break;
							
				case "ERR_SECURITY":
					m_eReturnCode = ErrorEnum.ERR_SECURITY;
					break;

				case "ERR_WF":
					m_eReturnCode = ErrorEnum.ERR_WF;
					break;
							
				case "ERR_WFFAIL":
				case "ERR_NO_FIREWALL_INTERFACE":
					m_eReturnCode = ErrorEnum.ERR_WFFAIL;
					break;

				case "ERR_DCOM":
					m_eReturnCode = ErrorEnum.ERR_DCOM;
					break;

				/*
				 * Any other ID maps to an unknown error.
				 * */
				default:
					m_eReturnCode = ErrorEnum.ERR_UNKNOWN;
					break;
			}
		}


		private void WriteWFCUStartedInfoToLog()
		{
			/*
			 * If No log file access is possible, return
			 * */
			if (LogFileAccessError == true)
			{
				return;
			}

			/*
			 * Create a temporary output file
			 * */
			string sTempFile = System.IO.Path.GetTempFileName();

			/*
			 * Open the log file
			 * */
			System.IO.StreamWriter sw = null;
			try
			{
				sw = new System.IO.StreamWriter(sTempFile, true);
			}
			catch
			{
				// If opening fails, sw is null and the WriteLine below throws; the flag is already
				// set, so the catch only sets it again.
				LogFileAccessError = true;
			}

			/*
			 * Write out a blank line
			 * */
			try
			{
				sw.WriteLine("");
				sw.Close();
			}
			catch
			{
				LogFileAccessError = true;
			}

			/*
			 * Add the file to the beginning of the log file
			 * */
			PrependFileToFile(sTempFile, m_sLogPathAndName);

			/*
			 * Post the log and the logging 
			 * */
			string sMsg = WFCUHelpers.GetStringFromResourceID(
				"LOG_WFCUSTART", 
				"GeneralStrings", 
				SystemInformation.ComputerName,
				SystemInformation.UserName, 
				Environment.CommandLine);
			WriteLogEntry(sMsg);
			// The start entry goes to FT diagnostics only; when m_Log is null it is not sent to
			// the Windows event log.
			LogToFTDiags(sMsg, 0);
		}


		private void WriteLogEntry(string sMessage)
		{
			/*
			 * If No log file access is possible, return
			 * */
			if (LogFileAccessError == true)
			{
				return;
			}

			/*
			 * Create a temporary output file
			 * */
			string sTempFile = System.IO.Path.GetTempFileName();

			/*
			 * Open the log file
			 * */
			System.IO.StreamWriter sw = null;
			try
			{
				sw = new System.IO.StreamWriter(sTempFile, true);
			}
			catch
			{
				LogFileAccessError = true;
			}

			/*
			 * Put together a log entry
			 * */
			string sEntry = 
				DateTime.Now.ToString() + ", \t" + sMessage;

			/*
			 * Write out the entry
			 * */
			try
			{
				sw.WriteLine(sEntry);
				sw.Close();
			}
			catch
			{
				LogFileAccessError = true;
			}

			/*
			 * Add the file to the beginning of the log file
			 * */
			PrependFileToFile(sTempFile, m_sLogPathAndName);
		}


		private void WriteWFCUReturnCodeToLog()
		{            
			/*
			 * Post that it completed
			 * */
			string sReturnCode = m_eReturnCode.ToString();
			// Writes both the name and the number of the code, for example ERR_OPTIONS together
			// with its integer value.
			string sReturnValue = ((int)m_eReturnCode).ToString();
			string sMsg = WFCUHelpers.GetStringFromResourceID("WFCU_RETURNMESSAGE", "ErrorStrings", sReturnCode, sReturnValue);
			WriteLogEntry(sMsg);
		}


		private void SetupDirectoryAndFileOfWFCULog()
		{
			/*
			 * If No log file access is possible, return
			 * */
			if (LogFileAccessError == true)
			{
				return;
			}

			m_sLogName = WFCUHelpers.GetStringFromResourceID("LOG_NAME", "GeneralStrings");
			m_sLogPath = WFCUHelpers.GetLogPath();
			m_sLogPathAndName = WFCUHelpers.GetLogPathAndName();

			/*
			 * Test to see if the directory path name exists. Note that this will generate 
			 * a throwable exception if the user does not have read / execute permissions 
			 * for the target directory. 
			 * */
			if (Directory.Exists(m_sLogPath) == false)
			{
				try
				{
					Directory.CreateDirectory(m_sLogPath);
				}
				catch
				{
					LogFileAccessError = true;
				}
			}

			/*
			 * If the directory exists, test to see if the file exists.
			 * */
			if (File.Exists(m_sLogPathAndName) == false)
			{
				try
				{
					File.Create(m_sLogPathAndName).Close();
				}
				catch
				{
					LogFileAccessError = true;
				}
			}            
		}

        private bool EventTypeInEventList(WFCUEventType eventType)
		{
			bool bExists = false;

			IEnumerator eventEnum = m_Events.GetEnumerator();
			// Stops at the first match, so an empty list returns false.
			while (eventEnum.MoveNext() && bExists == false)
			{
				Event currentEvent = (Event) eventEnum.Current;

				if (currentEvent.WFCUEventType == eventType)
				{
					bExists = true;
				}
			}

			return bExists;
		}


		private ArrayList GetEventTypeInEventList(WFCUEventType eventType)
		{
			ArrayList dEvents = new ArrayList();

			IEnumerator eventEnum = m_Events.GetEnumerator();
			while (eventEnum.MoveNext())
			{
				Event currentEvent = (Event) eventEnum.Current;

				if (currentEvent.WFCUEventType == eventType)
				{
					dEvents.Add(currentEvent);
				}
			}

			return dEvents;
		}


		public void PrependFileToFile(string sFile1, string sFile2)
		{
			/*
			 * If No log file access is possible, return
			 * */
			if (LogFileAccessError == true)
			{
				return;
			}

			/*
			 * Start of try-catch
			 * */
			try
			{
				/*
				 * Copy sFile2 to a temporary file
				 * */
				string sTempFile = Path.GetTempFileName();
				// The old log is copied aside first because sFile2 is overwritten by the next
				// copy; its text is then appended after the new entry, which puts new entries at
				// the top of the file.
				File.Copy(sFile2, sTempFile, true);

				/*
				 * Copy sFile1 over sFile2
				 * */
				File.Copy(sFile1, sFile2, true);
				// The temp file made by the caller is removed here only when every earlier step in
				// this method succeeds; on failure it stays on disk.
				File.Delete(sFile1);

				/*
				 * Open a stream to write to sFile2
				 * */
				StreamWriter sw = File.AppendText(sFile2);

				/*
				 * Open the old sFile2
				 * */
				StreamReader sr = new StreamReader(sTempFile);
				// Reads in 1024-char blocks and writes only nRead chars, so a short last block
				// adds no padding.
				while (sr.Peek() >= 0)
				{
					char [] chars = new char[1024];
					int nRead = sr.Read(chars,0,1024);
					sw.Write(chars,0,nRead);
				}

				/*
				 * Close your stuff
				 * */
				sw.Flush();
				sw.Close();
				sr.Close();
				File.Delete(sTempFile);
			}
			catch
			{
				// Any failure here turns off all later file logging for this instance, since every
				// writer checks LogFileAccessError first.
				LogFileAccessError = true;
			}
		}
	}

}
