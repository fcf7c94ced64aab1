// Stand-in for the SKCLNET licence-file toolkit (a commercial copy-protection library that no
// package registry serves). It holds no licence: every variable reads empty or zero, the copy
// protection check fails and the licence reports itself expired, so every licence check refuses.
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
    /// An open licence file. This stand-in opens none: what is written to its variables is not
    /// kept, and every variable reads as in an unlicensed file (zero or empty), whatever was set.
    /// </summary>
    public class LFile
    {
        public int GetVarNum(SKGETVARNUM variable)
        {
            return 0;
        }

        public string GetVarChar(SKGETVARCHAR variable)
        {
            return string.Empty;
        }

        public void SetVarNum(SKGETVARNUM variable, int value)
        {
        }

        public void SetVarChar(SKGETVARCHAR variable, string value)
        {
        }

        public void SetVarDate(SKGETVARDATE variable, int month, int day, int year)
        {
        }

        /// <summary>Feature options grant nothing: no licence is open.</summary>
        public void SetUserOption(int option, bool value)
        {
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

        public string ExpireMode
        {
            get { return string.Empty; }
            set { }
        }

        public string RegCompany
        {
            get { return string.Empty; }
            set { }
        }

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

        /// <summary>An unlicensed file has no expiry date; what is written is not kept.</summary>
        public string ExpireDateHard
        {
            get { return string.Empty; }
            set { }
        }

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
