namespace SELDALOR.CrossReferenceBrowserPackage
{
	/// <summary>
	/// Cross reference and Unused variable viewer menu IDs
	/// </summary>
	static class PkgCmdIDList
	{
       /// <summary>
        /// Menu ID for cross reference viewer 
        /// </summary>
        public const uint cmdidCrossReferenceBrowser= 0x101;

        /// <summary>
        /// Menu ID for unused variable viewer
        /// </summary>
        public const uint cmdidUnusedVariableBrowser = 0x102; 
	};
}
