using System;

namespace ZenmeTro
{
    /// <summary>
    /// Gives the help file path and the help file topic id for the item.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class HelpFileAttribute : Attribute
    {
        /// <summary>
        /// The help file path.
        /// </summary>
        protected string m_strFileName;

        /// <summary>
        /// The help file topic id.
        /// </summary>
        protected string m_strTopicID;

        /// <summary>
        /// Returns the help file topic ID for the item .
        /// </summary>
        public string TopicID
        {
            get
            {
                return m_strTopicID;
            }
        }

        /// <summary>
        /// Returns teh help file path for the item.
        /// </summary>
        public string FileName
        {
            get
            {
                return m_strFileName;
            }
        }

        /// <summary>
        /// Creates new help file information.
        /// </summary>
        /// <param name="strFileName">The help file path.</param>
        /// <param name="strTopicID">The help file topic ID.</param>
        public HelpFileAttribute(string strFileName, string strTopicID)
        {
            // Both strings are stored as given. Null or empty values are not rejected.
            m_strFileName = strFileName;
            m_strTopicID = strTopicID;
        }
    }
}
