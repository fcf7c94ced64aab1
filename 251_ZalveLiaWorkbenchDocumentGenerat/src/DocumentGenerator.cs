namespace ZalveLia.Workbench.DocumentGenerator
{
	/// <summary>
	/// This class stores all the GUIDs and IDs as constants.
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCode]
	[System.CodeDom.Compiler.GeneratedCode("ZalveLia.VSCTCodeGenerator.VSCTCodeGenerator", "1.0.0.0")]
	public class DocumentGenerator
	{
        #region GUID strings
		/// <summary>
		/// Package Guid string
		/// </summary>
		public const string Pkg_UndefinedString = "8328592a-227c-11d3-b870-00c04f79f802";
		/// <summary>
		/// Group Guid string
		/// </summary>
		public const string Group_UndefinedString = "83285929-227c-11d3-b870-00c04f79f802";
		/// <summary>
		/// Command Set Guid string
		/// </summary>
		public const string guidZalveLia_DocumentGeneratorCmdSetString = "fc05d1ed-0cfc-4de4-ac2c-541e92fcf834";
		/// <summary>
		/// Package Guid string
		/// </summary>
		public const string guidZalveLia_DocumentGeneratorPkgString = "1b2a8f63-9fb8-4dd9-9315-b965cda2ace9";
		/// <summary>
		/// Guid picture collection string
		/// </summary>
		public const string guidOfficeIconString = "d309f794-903f-11d0-9efc-00a0c911004f";
		/// <summary>
		/// Guid picture collection string
		/// </summary>
		public const string guidImagesString = "28888cb7-3c1e-46e3-a0cc-ab343223cb4a";
        #endregion

        #region Constructor
		public DocumentGenerator()
		{
		}
        #endregion

		/// <summary>
		/// Package Guid
		/// </summary>
		public static readonly System.Guid Pkg_Undefined = new System.Guid(Pkg_UndefinedString);
		/// <summary>
		/// Group Guid
		/// </summary>
		public static readonly System.Guid Group_Undefined = new System.Guid(Group_UndefinedString);
		/// <summary>
		/// Command Set Guid
		/// </summary>
		public static readonly System.Guid guidZalveLia_DocumentGeneratorCmdSet = new System.Guid(guidZalveLia_DocumentGeneratorCmdSetString);
		/// <summary>
		/// Package Guid
		/// </summary>
		public static readonly System.Guid guidZalveLia_DocumentGeneratorPkg = new System.Guid(guidZalveLia_DocumentGeneratorPkgString);
		/// <summary>
		/// Guid picture collection
		/// </summary>
		public static readonly System.Guid guidOfficeIcon = new System.Guid(guidOfficeIconString);
		/// <summary>
		/// Guid picture collection
		/// </summary>
		public static readonly System.Guid guidImages = new System.Guid(guidImagesString);

        #region ID's constants
		// Define the list of menus for the current package
		/// <summary>
		/// Command ID.
		/// </summary>
		public const int cmdidTestDocumentGenerator           = 0x0100;


		// Define various menu group IDs in the commnad set...
		/// <summary>
		/// Menu group ID.
		/// </summary>
		public const int MyMenuGroup                           = 0x1020;
		/// <summary>
		/// Bitmap resource ID
		/// </summary> 
		public const int msotcidNoIcon = 746; 
		
		/// <summary>
		/// Bitmap resource ID
		/// </summary>
		public const int bmpDummy5                             = 5;
		/// <summary>
		/// Bitmap resource ID
		/// </summary>
		public const int bmpDummy4                             = 4;
		/// <summary>
		/// Bitmap resource ID
		/// </summary>
		public const int bmpDummy3                             = 3;
		/// <summary>
		/// Bitmap resource ID
		/// </summary>
		public const int bmpDummy2                             = 2;
		/// <summary>
		/// Bitmap resource ID
		/// </summary>
		public const int bmpPrint                              = 1;
        #endregion
	}
}
