/*
 * Describes one configuration page for a module: its page ID, display name, help topic and whether
 * it is the default page. The constructor sets every value once, and they are read-only from
 * outside.
 */
namespace SELDALOR.IOFramework
{
    using System;
    public class ModulePageInfo
    {
        public ModulePageInfo(Guid pageID, String displayName, String helpTopic, Boolean isDefaultPage)
        {
            this.PageID = pageID;
            this.DisplayName = displayName;
            this.HelpTopic = helpTopic;
            this.IsDefaultPage = isDefaultPage;
        }
        public Guid PageID
        {
            get;
            private set;
        }

        public String DisplayName
        {
            get;
            private set;
        }

        public String HelpTopic
        {
            get;
            private set;
        }
        public Boolean IsDefaultPage
        {
            get;
            private set;
        }
    }
}
