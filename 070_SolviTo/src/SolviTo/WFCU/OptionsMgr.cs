using System;
using SolviTo.WFCU.Utility;

namespace SolviTo.WFCU
{
	/// <summary>
	/// The switches of the command line: /? help, /B base folder of relative paths, /F 1|2 force the
	/// firewall off or on with exceptions, /G folder of control files, /I one control file, /M file
	/// listing control files, /S stealth (no windows), /V verify the authorized programs.
	/// </summary>
	public class OptionsMgr : SwitchFactory
	{
		private static OptionsMgr g_OptionsMgr;

		private OptionsMgr() : base("?BFGIMSV", String.Empty, "BFGIM")
		{
			this.SwitchFlag = "/";
		}

		public static OptionsMgr GlobalInstance
		{
			get
			{
				if (g_OptionsMgr == null)
				{
					g_OptionsMgr = new OptionsMgr();
				}
				return g_OptionsMgr;
			}
		}

		/// <summary>
		/// Checks the switches together: a switch that needs an argument has one, and /F is 1 or 2.
		/// </summary>
		public bool VerifySwitches()
		{
			bool bValid = true;
			for (int i = 0; i < this.Count; i++)
			{
				string sSwitch = (string)this.GetKey(i);
				string sArg = (string)this.GetByIndex(i);
				if (-1 != this.ArgRequiredSwitches.IndexOf(sSwitch[0]) && String.IsNullOrEmpty(sArg))
				{
					EventMgr.GlobalInstance.RecordEvent("ERR_OPTIONS_NOARG", WFCUEventType.ERROR, this.SwitchFlag + sSwitch);
					bValid = false;
				}
			}
			if (this.ContainsKey("F") && (string)this["F"] != "1" && (string)this["F"] != "2")
			{
				EventMgr.GlobalInstance.RecordEvent("ERR_OPTIONS_F", WFCUEventType.ERROR, this["F"]);
				bValid = false;
			}
			return bValid;
		}
	}
}
