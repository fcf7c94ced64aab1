// Stand-in for the SKCLNET licence-file toolkit (a commercial copy-protection library that no
// package registry serves). It holds no licence: every variable reads empty or zero, the copy
// protection check fails and the licence reports itself expired, so every licence check refuses.
using System.Collections.Generic;

namespace SKCLNET
{
    /// <summary>Numeric variables of a licence file.</summary>
    public enum SKGETVARNUM
    {
        SG_LF_TARG_TIC_NB,
        SG_LF_HB_FEATURE1,
        SG_LF_HB_FEATURE2
    }

    /// <summary>Text variables of a licence file.</summary>
    public enum SKGETVARCHAR
    {
        SG_LF_TARGET_NAME,
        SG_LF_CUSTOMER_NAME,
        SKGETVARCHAR_TARGET,
        SKGETVARCHAR_LIMIT
    }

    /// <summary>Date variables of a licence file.</summary>
    public enum SKGETVARDATE
    {
        SG_LF_EXPIRATION_DATE
    }

    /// <summary>
    /// An open licence file. This stand-in opens none, so it holds no variables.
    /// </summary>
    public class LFile
    {
        private readonly Dictionary<SKGETVARNUM, int> _numbers = new Dictionary<SKGETVARNUM, int>();
        private readonly Dictionary<SKGETVARCHAR, string> _texts = new Dictionary<SKGETVARCHAR, string>();
        private readonly Dictionary<SKGETVARDATE, System.DateTime> _dates = new Dictionary<SKGETVARDATE, System.DateTime>();
        private readonly HashSet<int> _userOptions = new HashSet<int>();

        public int GetVarNum(SKGETVARNUM variable)
        {
            int value;
            return _numbers.TryGetValue(variable, out value) ? value : 0;
        }

        public string GetVarChar(SKGETVARCHAR variable)
        {
            string value;
            return _texts.TryGetValue(variable, out value) ? value : string.Empty;
        }

        public void SetVarNum(SKGETVARNUM variable, int value)
        {
            _numbers[variable] = value;
        }

        public void SetVarChar(SKGETVARCHAR variable, string value)
        {
            _texts[variable] = value;
        }

        public void SetVarDate(SKGETVARDATE variable, int month, int day, int year)
        {
            _dates[variable] = new System.DateTime(year, month, day);
        }

        /// <summary>Feature options are kept, but grant nothing: no licence is open.</summary>
        public void SetUserOption(int option, bool value)
        {
            if (value) _userOptions.Add(option); else _userOptions.Remove(option);
        }

        /// <summary>No licence file is ever open.</summary>
        public bool IsLFOpen
        {
            get { return false; }
        }

        public bool IsDemo
        {
            get { return false; }
        }

        public int DaysLeft
        {
            get { return 0; }
        }

        public string ExpireMode { get; set; } = string.Empty;

        public string RegCompany { get; set; } = string.Empty;

        public int TCRegKey2Seed
        {
            get { return 0; }
        }

        public int TCSessionCode
        {
            get { return 0; }
        }

        /// <summary>The computer number; none without a licence runtime.</summary>
        public int CPCompNo
        {
            get { return 0; }
        }

        /// <summary>Encrypts a number with a seed (the stand-in keeps it reversible: XOR).</summary>
        public int NEncrypt(int value, int seed)
        {
            return value ^ seed;
        }

        public int NDecrypt(int value, int seed)
        {
            return value ^ seed;
        }

        /// <summary>Checks a trigger code; the stand-in accepts none (0 = invalid code).</summary>
        public int TCode(int regKey1, int regKey2, int userCode1, int userCode2, ref int period)
        {
            return 0;
        }

        /// <summary>Adds copy protection to this computer; refused (1 would be success).</summary>
        public int CPAdd(int permission, int flags)
        {
            return 0;
        }

        /// <summary>Removes copy protection from this computer; refused.</summary>
        public int CPDelete(int flags)
        {
            return 0;
        }

        public void UpdateLastUsedInfo()
        {
        }

        public bool IsExpired
        {
            get { return true; }
        }

        /// <summary>Kept as written; the licence stays expired whatever it says.</summary>
        public string ExpireDateHard { get; set; } = string.Empty;

        public bool IsClockTurnedBack
        {
            get { return false; }
        }

        /// <summary>The copy-protection check (1 = passed); without a licence it always fails.</summary>
        public int CPCheck(int flags)
        {
            return 0;
        }
    }
}
