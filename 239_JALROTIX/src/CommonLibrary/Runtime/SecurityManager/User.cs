/*
 * Holds one user's Id, name, whether the password may be changed, and granted rights kept as a
 * list but read and written as one comma-separated string.
 */
using System.Collections.Generic;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;

namespace JALROTIX.CommonLibrary.Runtime.SecurityManager
{
    public class User
    {
        #region Properties

        public int Id { get; set; }

        [RuntimeProperty(Name = "Name")]
        public string Name { get; set; }

        [RuntimeProperty(Name = "PasswordModifiable")]
        public bool PasswordModifiable { get; set; }

        [RuntimeProperty(Name = "GrantedRights")]
        public string GrantedRights
        {
            get
            {
                string returnStrings = string.Empty;
                if (m_grantedRightList.Count > 0)
                {
                    // Starts from the first entry and prefixes each later one with a comma, so two
                    // entries Read and Write give "Read,Write" and no entries give an empty
                    // string.
                    returnStrings = m_grantedRightList[0];
                    for (int i = 1; i < m_grantedRightList.Count; i++)
                    {
                        returnStrings += ("," + m_grantedRightList[i]);
                    }
                }
                return returnStrings;
            }
            set
            {
                // Setting replaces the whole list: "Read,Write" gives two entries, an empty string
                // gives none, and a value containing ",," keeps an empty entry, which the getter
                // writes back unchanged.
                m_grantedRightList.Clear();
                string grantedRightsStrings = value;
                if (grantedRightsStrings.Length > 0)
                {
                    m_grantedRightList.AddRange(grantedRightsStrings.Split(','));
                }
            }
        }

        /// <summary>
        /// Returns the live backing list, not a copy, so adding to it changes what GrantedRights
        /// reads next.
        /// </summary>
        public List<string> GrantedRightList
        {
            get { return m_grantedRightList; }
        }
        private readonly List<string> m_grantedRightList = new List<string>();
        #endregion


    }
}
