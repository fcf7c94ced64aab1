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
        SG_LF_CUSTOMER_NAME
    }

    /// <summary>
    /// An open licence file. This stand-in opens none, so it holds no variables.
    /// </summary>
    public class LFile
    {
        private readonly Dictionary<SKGETVARNUM, int> _numbers = new Dictionary<SKGETVARNUM, int>();
        private readonly Dictionary<SKGETVARCHAR, string> _texts = new Dictionary<SKGETVARCHAR, string>();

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

        public bool IsDemo
        {
            get { return false; }
        }

        public string ExpireMode
        {
            get { return string.Empty; }
        }

        public bool IsExpired
        {
            get { return true; }
        }

        public string ExpireDateHard
        {
            get { return string.Empty; }
        }

        public bool IsClockTurnedBack
        {
            get { return false; }
        }

        /// <summary>The copy-protection check; without a licence it always fails.</summary>
        public bool CPCheck(int flags)
        {
            return false;
        }
    }
}
