namespace TorvaZa.ConnectedComponentsWorkbench.CCWHelpContext
{
    /// <summary>
    /// CCWHelpContextProvider - Proide the apis required to be setting 
    /// the helpcontext
    /// </summary>
    public sealed class CCWHelpContextProvider
    {
        /// <summary>
        /// SetHelpContextCallBack - Hook to invoke the callbacks associated with it
        /// </summary>
        public System.Action<string> SetHelpContextCallBack;

        /// <summary>
        /// DisplayHelpCallBack  - Hook to invoke the callbacks associated with it
        /// </summary>
        public System.Action<string> DisplayHelpCallBack;

        /// <summary>
        /// initialize the Instance as Singleton by providing a specific constructor .
        /// </summary>
        private CCWHelpContextProvider() { }

        /// <summary>
        /// Static construtor to reduces the amount of checking required during construction.
        /// </summary>
        static CCWHelpContextProvider()
        {
            // The instance is created once when the type is first used, so every caller shares the
            // same callback fields.
            Instance = new CCWHelpContextProvider();
        }

        /// <summary>
        /// Type : Property
        /// Get the Instance of HelpContextProvider.
        /// </summary>
        public static CCWHelpContextProvider Instance { get; private set; }

        /// <summary>
        /// Type : Api
        /// Set the Winform Control with keyword
        /// </summary>
        /// <param name="keyword"> Unique help identifier</param>
        public void SetKeyword(string keyword)
        {
            // With no handler attached, the keyword is dropped silently and nothing is raised.
            if (SetHelpContextCallBack != null)
            {
                SetHelpContextCallBack(keyword);
            }
        }

        /// <summary>
        /// Api :  This is used to invoke displayHelp event with keyword
        /// </summary>
        /// <param name="keyword">Help HelpTopicId</param>
        public void DisplayHelp(string keyword)
        {
            // Display requests are likewise ignored until a handler is attached, so the host must
            // hook up before asking for help.
            if (DisplayHelpCallBack != null)
            {
                // Every handler in the delegate's chain receives the same keyword, and an
                // exception from one stops the rest.
                DisplayHelpCallBack(keyword);
            }
        }
    }//End of CCWHelpContextProvider

}//End of TorvaZa.ConnectedComponentsWorkbench.CCWHelpContext Namespace
