using System;
using System.Collections;
namespace SolviTo.WFCU.Utility
{
	/// <summary>
	/// Summary description for SwitchFactory.
	/// </summary>
	public class SwitchFactory: SortedList
	{
		#region Member data
		/// <summary>
		/// Each of these three strings is a set of switch characters, one character per switch.
		/// </summary>
		string m_sPossible;
		string m_sArgRequired;
		string m_sNoWhiteSpace;
		string m_sFlag = "-";
		public SwitchFactory.ErrorEnum m_eError;

		#region Properties to get/set the member data
		public string PossibleSwitches
		{
			get{ return m_sPossible;} //endget
			set{ m_sPossible = value;} //endset
		}
		public string ArgRequiredSwitches
		{
			get{ return m_sArgRequired;} //endget
			set{ m_sArgRequired = value;} //endset
		}
		public string NoWhiteSpaceSwitches
		{
			get{ return m_sNoWhiteSpace;} //endget
			set{ m_sNoWhiteSpace = value;} //endset
		}
		public string SwitchFlag
		{
			get{ return m_sFlag;} //endget
			set{ m_sFlag = value;} //endset
		}
		public SwitchFactory.ErrorEnum LastError 
		{
			get{ return m_eError;} //endget
		}
		public string LastErrorString
		{
			get{ return LastError.ToString("G");} //endget
		}
		#endregion // Properties
		#endregion // Member data
		#region Ctors
		/// <summary>
		/// With no possible switches, BuildSwitches always fails with EmptySwitchArray.
		/// </summary>
		public SwitchFactory():this(String.Empty, String.Empty, String.Empty)
		{}

		public SwitchFactory(string sP):this(sP, String.Empty, String.Empty)
		{}

		public SwitchFactory(string sP, string sNW):this(sP, sNW, String.Empty)
		{}

		public SwitchFactory(string sP, string sNW, string sAR)
		{
			m_sPossible = sP;
			m_sArgRequired = sAR;
			m_sNoWhiteSpace = sNW;
		}
		#endregion // Ctors
		#region Public Methods
		/// <summary>
		/// Creates the internal list of Switch->Arg name/value pairs based 
		/// on the one-character switches in the string array passed in.
		/// </summary>
		/// <param name="saS">
		/// A string array of arguments, such as what gets passed in with 
		/// the Main entry for an executable
		/// </param>
		/// <returns>Boolean - true for success, false for failure</returns>
		public bool BuildSwitches(string[] saS)
		{
			// Clearing first keeps results from an earlier call out of this one.
			Clear();
			bool bError = false;
			bool bWarning = false;
			EventMgr evtMgr = EventMgr.GlobalInstance;
			int i;
			// m_eError is set to the error for each stage before that stage runs, so a failure
			// reports where it stopped. It becomes NoError only when nothing went wrong.
			m_eError = ErrorEnum.EmptySwitchArray;
			bError = m_sPossible.Length == 0;
			if(bError)
			{
				evtMgr.RecordEvent("ERR_OPTIONS_NOPOS", 
					WFCUEventType.ERROR);
			}
			if(!bError)	// Continue normal processing
			{
				if(m_sArgRequired.Length > 0)
				{
					m_eError = ErrorEnum.UnreachableRequiredSwitches;
					// Every switch that needs an argument must also be a possible switch. The loop
					// stops at the first one that is not.
					for(i = 0; !bError && i < m_sArgRequired.Length; i++)
					{
						bError = -1 == m_sPossible.IndexOf(m_sArgRequired[i]);
						if(bError)
						{
							evtMgr.RecordEvent("ERR_OPTIONS_REQARGNOTPOS",
								WFCUEventType.ERROR, m_sArgRequired[i]);
						}
					}
				}
				int iArgLen = saS.Length;
				// i advances inside the loop body because a switch with a separate argument uses
				// two entries.
				for(i = 0; !bError && i < iArgLen; )
				{
					// A lone flag or a word without the flag is logged and skipped, and parsing
					// carries on.
					if(!saS[i].StartsWith(m_sFlag) || saS[i].Length <= 1)
					{
						bWarning = true;
						m_eError = ErrorEnum.MalFormedSwitch;
						if(!saS[i].StartsWith(m_sFlag))
						{
							evtMgr.RecordEvent("ERR_OPTIONS_NOFLAG",
								WFCUEventType.ERROR, saS[i]);
						}
						else
						{
							evtMgr.RecordEvent("ERR_OPTIONS_NOSWITCH",
								WFCUEventType.ERROR, saS[i]);
						}
						++i;
					}
					else
					{
						// Only the character after the flag is looked up, so "-verbose" counts as
						// switch 'v'. Index 1 assumes the flag is one character long.
						int iIndex = m_sPossible.IndexOf(saS[i][1]);
						if(-1 == iIndex)	// The switch isn't recognized
						{
							bWarning = true;
							m_eError = ErrorEnum.BadSwitch;
							evtMgr.RecordEvent("ERR_OPTIONS_NOTPOS",
								WFCUEventType.ERROR, saS[i]);
							++i;
						}
						else
						{
							String sArg = String.Empty;
							String s = saS[i].Substring(1, 1);

							if(-1 != m_sArgRequired.IndexOf(saS[i][1]))
							{	// This switch requires an arg
								// The argument is the next entry, as in "-f" followed by
								// "file.xml". On the last entry sArg stays empty.
								if(-1 == m_sNoWhiteSpace.IndexOf(saS[i][1]))
								{	// There's an arg to this switch
									if(i + 1 < iArgLen)
									{
										++i;
										sArg = saS[i];
										m_eError = ErrorEnum.BadSwitchOrder;
										// An entry that starts with the flag is still taken as the
										// argument, but the call returns false.
										if(sArg.StartsWith(m_sFlag))
										{
											evtMgr.RecordEvent("ERR_OPTIONS_NOARG",
												WFCUEventType.ERROR, saS[i-1]);
											bWarning = true;
											// This isn't a legal value
										}
									}
								} //endif no whitespace
								else if( 3 <= saS[i].Length) // no whitespace allowed, parse out the arg
								{
									// For example, "-fvalue" gives "value".
									sArg = saS[i].Substring(2, saS[i].Length - 2);
								} //endif there's non whitespace arg
								else // No arg present
								{
									evtMgr.RecordEvent("ERR_OPTIONS_NOARG",
										WFCUEventType.ERROR, saS[i]);
									bWarning = true;
								}
							} // endif required arg
							m_eError = ErrorEnum.DuplicateSwitch;
							// Keys are upper-cased, so "-a" and "-A" count as the same switch and
							// the first one is kept.
							if(!this.ContainsKey(s.ToUpper()))
							{
								this.Add(s.ToUpper(), sArg);
							} // endif switch is not a duplicate
							else
							{
								bWarning = true;
								evtMgr.RecordEvent("ERR_OPTIONS_DUPLICATE",
								WFCUEventType.ERROR, saS[i-1]);
							} // endif switch is a duplicate
							++i;
						} // endif the Switch is recognized
					} // endif it's a legal switch
				} // for each item in the array
			} // endif we've got data
			if(!bError && !bWarning)
			{
				m_eError = ErrorEnum.NoError;
			}
			// Warnings let parsing go on, but they still make the result false.
			return !bError && !bWarning;
		} //endbuildswitches()
		#endregion // Public methods

		#region enum ErrorEnum
		public enum ErrorEnum
		{
			NoError = 0,
			EmptyArgumentArray,
			EmptySwitchArray,
			BadSwitchOrder,
			BadSwitch,
			MalFormedSwitch,
			DuplicateSwitch,
			MissingRequiredArgumentInSwitch,
			ConflictingSwitches,
			UnreachableRequiredSwitches
		}
		#endregion // enum
	} // endclass
} // endnamespace
