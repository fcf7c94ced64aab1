using System;

namespace ZalveLia.Acf.ProjectType
{
	/// <summary>
	/// Define the types of ZalveLia nodes.
	/// </summary>
	public static class NodeTypes
	{
		// Project Node type

		public static readonly Guid AcfProject = new Guid("0adfa06b-49d8-4196-89d3-a71bd294b41b");
		/// <summary>
		/// This string must match the Guid above; attributes need a constant, and a Guid cannot be
		/// one.
		/// </summary>
		public const      string   AcfProjectString = "0adfa06b-49d8-4196-89d3-a71bd294b41b";

		// Folder structure node type

		public static readonly Guid Project = new Guid("86389958-dd40-40fe-9aef-7af661668b92");
		public const      string   ProjectString = "86389958-dd40-40fe-9aef-7af661668b92";

		// Dependencies node type

		public static readonly Guid Dependencies = new Guid("c09613ed-bde4-4cef-8f9e-9838c00bccc6");
		public const      string   DependenciesString = "c09613ed-bde4-4cef-8f9e-9838c00bccc6";

		// Depencency node type

		public static readonly Guid Dependency = new Guid("68472950-239c-4c0b-81d2-eb5d8ff30976");
		public const      string   DependencyString = "68472950-239c-4c0b-81d2-eb5d8ff30976";

		// Configuration node type

		public static readonly Guid Configuration = new Guid("fc667a2d-db8a-44c2-95ac-6d5cc0972afa");
		public const      string   ConfigurationString = "fc667a2d-db8a-44c2-95ac-6d5cc0972afa";

		// Resource node type

		public static readonly Guid Resource = new Guid("0a95b4ae-76a3-4e57-a0c7-3f86bc767509");
		public const      string   ResourceString = "0a95b4ae-76a3-4e57-a0c7-3f86bc767509";

		// Programs node type

		public static readonly Guid Programs = new Guid("3e4e4685-776c-44c5-a208-0f3649f95056");
		public const      string   ProgramsString = "3e4e4685-776c-44c5-a208-0f3649f95056";

		// Interrupt node type
		public static readonly Guid Interrupts = new Guid("1790FDB9-167F-41D9-A8A8-BB9605D05BB8");
		public const      string   InterruptsString = "1790FDB9-167F-41D9-A8A8-BB9605D05BB8";

		// Program node type
		public static readonly Guid Program = new Guid("6727e6bb-fdf9-4cc6-aee7-39a869ed4d38");
		public const      string   ProgramString = "6727e6bb-fdf9-4cc6-aee7-39a869ed4d38";

		// Functions node type

		public static readonly Guid Functions = new Guid("5c893c7c-4151-435f-b2d7-5046243572aa");
		public const      string   FunctionsString = "5c893c7c-4151-435f-b2d7-5046243572aa";

		// Function node type

		public static readonly Guid Function = new Guid("da658eb5-94cc-41ab-9f35-613ccb7ae813");
		public const      string   FunctionString = "da658eb5-94cc-41ab-9f35-613ccb7ae813";

		// Function blocks node type

		public static readonly Guid FunctionBlocks = new Guid("cf487c55-e7a3-49a4-9f39-cddee83a162b");
		public const      string   FunctionBlocksString = "cf487c55-e7a3-49a4-9f39-cddee83a162b";

		// Function Block node type

		public static readonly Guid FunctionBlock = new Guid("581e51b6-88cc-4861-8737-a3a92f9888dc");
		public const      string   FunctionBlockString = "581e51b6-88cc-4861-8737-a3a92f9888dc";

		// Data types node type

		public static readonly Guid DataTypes = new Guid("39d1c067-c205-4c3d-8d94-671a7276f415");
		public const      string   DataTypesString = "39d1c067-c205-4c3d-8d94-671a7276f415";

		// Folder node type

		public static readonly Guid Folder = new Guid("a196a2aa-6bf2-40d5-8005-ac7bb826f715");
		public const      string   FolderString = "a196a2aa-6bf2-40d5-8005-ac7bb826f715";

		// File node type

		public static readonly Guid File = new Guid("9300b065-5ec7-4d3d-808e-45b6a88755d0");
		public const      string   FileString = "9300b065-5ec7-4d3d-808e-45b6a88755d0";

		// Project views node type

		public static readonly Guid AcfProjectViews = new Guid("842e4ad0-d583-4db9-ad01-7e9a94b80357");
		public const      string   AcfProjectViewsString = "842e4ad0-d583-4db9-ad01-7e9a94b80357";

		/// <summary>
		/// Separate from AcfProjectViews; the two kinds have different identifiers and must not be
		/// swapped.
		/// </summary>
		public static readonly Guid ProjectViews = new Guid("93fbca7d-02d2-4de5-adf6-00e870722bec");
		public const      string   ProjectViewsString = "93fbca7d-02d2-4de5-adf6-00e870722bec";

		// Library node type

		public static readonly Guid Library = new Guid("55e1301a-f967-42a0-b6a7-72b490dd1e36");
		public const      string   LibraryString = "55e1301a-f967-42a0-b6a7-72b490dd1e36";

		// Language Component Container node type

		public static readonly Guid LanguageContainer = new Guid("80c8fc24-4501-4122-af89-d22b737a540c");
		public const      string   LanguageContainerString = "80c8fc24-4501-4122-af89-d22b737a540c";

		/// <summary>
		/// Solution folders get their own kind here, with a sort priority and a style defined
		/// separately.
		/// </summary>
		public static readonly Guid SolutionFolder = new Guid("2150E333-8FDC-42A3-9474-1A3956D46DE8");
		public const      string   SolutionFolderString = "2150E333-8FDC-42A3-9474-1A3956D46DE8";

		// Variable node type
		public static readonly Guid VariableNode = new Guid(@"650A448D-5910-4bd4-B461-7695E0D5EA73");
		public const string   VariableNodeString = "650A448D-5910-4bd4-B461-7695E0D5EA73";

		// Variable Groups node type
		public static readonly Guid VariableGroups = new Guid(@"B58EA1C5-E04A-47AF-BC0F-91BBDFCEEE0C");
		public const string   VariableGroupsString = "B58EA1C5-E04A-47AF-BC0F-91BBDFCEEE0C";

		// Variable Group node type
		public static readonly Guid VariableGroup = new Guid(@"AB557D66-28AF-42FB-930B-C0F028498BA2");
		public const string   VariableGroupString = "AB557D66-28AF-42FB-930B-C0F028498BA2";
	}

	/// <summary>
	/// Define the priorities of the ZalveLia node types.
	/// </summary>
	public static class NodeTypePriorities
	{
		/// <summary>
		/// Default priority.
		/// </summary>
		public static int Default = 1000;

		/// <summary>
		/// Project views node priority.
		/// </summary>
		public static int ProjectViews = 50;

		/// <summary>
		/// Project node priority.
		/// </summary>
		public static int Project = 100;

		/// <summary>
		/// Folder node priority.
		/// </summary>
		public static int Folder = 300;

		/// <summary>
		/// Programs node priority.
		/// </summary>
		public static int Programs = 400;

		/// <summary>
		/// Interrupt node priority.
		/// </summary>
		public static int Interrupts = 450;

		/// <summary>
		/// Functions node priority.
		/// </summary>
		public static int Functions = 500;

		/// <summary>
		/// Data types node priority.
		/// </summary>
		public static int DataTypes = 800;

		/// <summary>
		/// Function Blocks node priority.
		/// </summary>
		public static int FunctionBlocks = 600;

		/// <summary>
		/// Program node priority.
		/// </summary>
		public static int Program = 1000;

		/// <summary>
		/// Data Type node priority.
		/// </summary>
		public static int DataType = 1000;

		/// <summary>
		/// Function node priority.
		/// </summary>
		public static int Function = 1000;

		/// <summary>
		/// Function Block node priority.
		/// </summary>
		public static int FunctionBlock = 1000;

		/// <summary>
		/// Programming language component container priority.
		/// </summary>
		public static int LanguageContainer = 1000;

		/// <summary>
		/// Configuration node priority.
		/// </summary>
		public static int Configuration = 1000;

		/// <summary>
		/// References nodes priority.
		/// </summary>
		public static int References = 50;

		/// <summary>
		/// Resource node priority.
		/// </summary>
		public static int Resource = 1000;

		/// <summary>
		/// File node priority.
		/// </summary>
		public static int File = 1500;

		/// <summary>
		/// Variable groups node priority.
		/// </summary>
		public static int VariableGroups = 900;

		/// <summary>
		/// Variable group node priority.
		/// </summary>
		public static int VariableGroup = 1000;
	}

	/// <summary>
	///	ZalveLia build item attribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class AcfBuildItemAttribute : Attribute
	{
		private string _itemName;

		/// <summary>
		/// Object constructor.
		/// </summary>
		/// <param name="itemName">Item name.</param>
		public AcfBuildItemAttribute(string itemName)
		{
			_itemName = itemName;
		}

		/// <summary>
		/// Gets or sets the item's name.
		/// </summary>
		public string ItemName
		{
			get { return _itemName; }
			set { _itemName = value; }
		}
	}
}
