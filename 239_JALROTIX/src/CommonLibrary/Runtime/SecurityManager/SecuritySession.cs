/*
 * Holds session-wide security options: a timeout, password entry flags, a design-environment flag,
 * whether empty passwords are allowed, and a set of default rights kept as a list but read and
 * written as one comma-separated string.
 */
using System.Collections.Generic;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;

namespace JALROTIX.CommonLibrary.Runtime.SecurityManager
{
    public class SecuritySession
    {
        public SecuritySession()
        {
            // Empty passwords are allowed by default; the other flags start false and the timeout
            // starts at 0.
            AllowEmptyPwd = true;
        }

        #region Password Behavior

        [RuntimeProperty(Name = "SessionTimeout")]
        public int SessionTimeout { get; set; }

        /// <summary>
        /// A bool, although its runtime name is MaskChar.
        /// </summary>
        [RuntimeProperty(Name = "MaskChar")]
        public bool MaskPasswordEntry { get; set; }

        [RuntimeProperty(Name = "PreferNumeric")]
        public bool PreferNumeric { get; set; }


        #endregion

        #region Design Environment Secure and Default Rights

        [RuntimeProperty(Name = "DesignSecuirtyRight")]
        public bool DesignEnvironmentSecure { get; set; }

        [RuntimeProperty(Name = "AllowEmptyPwd")]
        public bool AllowEmptyPwd { get; set; }

        [RuntimeProperty(Name = "DefaultRights")]
        public string DefaultRights
        {
            get
            {
                var returnStrings = string.Empty;
                // Joins the entries with commas and no spaces, so a list of Admin and Operator
                // reads back as "Admin,Operator"; an empty list gives an empty string.
                if (m_defaultRightList.Count > 0)
                {
                    returnStrings = m_defaultRightList[0];
                    for (var i = 1; i < m_defaultRightList.Count; i++)
                    {
                        returnStrings += "," + m_defaultRightList[i];
                    }
                }
                return returnStrings;
            }
            set
            {
                m_defaultRightList.Clear();
                var defaultRightsStrings = value;
                // Length is read directly, so the value must not be null; an empty string leaves
                // the list empty, and Split keeps empty entries, so "a,,b" yields three items.
                if (defaultRightsStrings.Length > 0)
                {
                    m_defaultRightList.AddRange(defaultRightsStrings.Split(','));
                }
            }
        }

        /// <summary>
        /// Hands out the live backing list, so edits made through it show up the next time
        /// DefaultRights is read.
        /// </summary>
        public List<string> DefaultRightList
        {
            get { return m_defaultRightList; }
        }

        private readonly List<string> m_defaultRightList = new List<string>();
        #endregion


    }
}
