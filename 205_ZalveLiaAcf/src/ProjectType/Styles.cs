/*
 * Fixed Guid values, grouped by node kind, that name display styles for tree nodes. Several kinds
 * have one value per state, such as default, selected, expanded, open, closed or bad. These fields
 * are static readonly rather than const, so they are set when the class initializes. They cannot
 * appear in attribute arguments or switch case labels, so callers compare them with Guid equality.
 */
using System;
using System.Windows;

namespace ZalveLia.Acf.ProjectType
{
	/// <summary>
	/// Define the styles of ZalveLia nodes.
	/// </summary>
	public static class Styles
	{
		#region Project Node

		public static readonly Guid ProjectDefault = new Guid("d394edf2-45bf-4b63-acab-215f95271695");

		#endregion

		#region Configuration Node

		/// <summary>
		/// One value per configuration node state: default, selected and expanded.
		/// </summary>
		public static readonly Guid ConfigDefault  = new Guid("6745015d-7675-4902-b92b-00216c8109cc");
		public static readonly Guid ConfigSelected = new Guid("ceb2db91-1f29-494e-b07b-bf0ed203fd65");
		public static readonly Guid ConfigExpanded = new Guid("a32c6492-8b71-496e-9f22-0443b2182ecb");

		#endregion

		#region Resource Node

		public static readonly Guid ResourceDefault = new Guid("f4b28e1a-b4d9-47ed-9e34-9eaa8493dc96");

		#endregion

		#region Dependencies Node

		/// <summary>
		/// Open and closed forms of the dependencies node; Depencency and DepencencyBad below split
		/// a normal dependency from a bad one.
		/// </summary>
		public static readonly Guid DependenciesOpen  = new Guid("5a73813d-fcf9-4742-9411-e4e84ce4f96e");
		public static readonly Guid DependenciesClose = new Guid("c1baf22f-f72e-4a0b-90ce-025f946534ce");

		public static readonly Guid Depencency         = new Guid("7b8ee45d-ab7c-4c57-a74d-562602ed8c98");
		public static readonly Guid DepencencyBad      = new Guid("b34cdfdd-b06b-4eaa-a08f-6831e498b90e");

		#endregion

		#region Programs Node

		public static readonly Guid ProgramsDefault  = new Guid("8b7fafcd-c2b1-4eb1-96e0-4dcb6710851c");
		public static readonly Guid ProgramDefault   = new Guid("13782124-d21a-40d5-92eb-f74ca159b7d9");

		/// <summary>
		/// This value is placed in the Programs region, while NodeTypes gives Interrupts a node
		/// type of its own.
		/// </summary>
		public static readonly Guid InterruptsDefault  = new Guid("28513992-2C21-481C-8853-0151D4A42B33");

		#endregion

		#region Functions Node

		public static readonly Guid FunctionsDefault  = new Guid("d65937ec-d0a7-4636-bb32-83eee5fe2ac1");
		public static readonly Guid FunctionDefault   = new Guid("baac9c57-b54d-44ca-987c-84d6209dbc72");

		#endregion

		#region Function Blocks Node

		public static readonly Guid FunctionBlocksDefault  = new Guid("8a44c394-8930-4981-ad38-a2e637f97484");
		public static readonly Guid FunctionBlockDefault   = new Guid("309db160-3f5a-46b6-8efc-01d1055bd41a");

		#endregion

		#region Programming Language Component Container Node

		public static readonly Guid LanguageContainerDefault = new Guid("15bb3408-c02e-449b-861a-eee8b3bcb033");

		#endregion

		#region Folder Node

		/// <summary>
		/// Folders have a closed and an expanded style.
		/// </summary>
		public static readonly Guid FolderDefault = new Guid("1392cefe-0847-4c84-a82e-7f3fd17424a6");
		public static readonly Guid FolderExpanded = new Guid("30af6794-17af-4778-bd26-1574de78b255");

		#endregion

		#region Project Views node

		public static readonly Guid ProjectViews = new Guid("fb49269f-1aa0-4a24-b149-73b8633c699a");

		#endregion

		#region Data types node

		public static readonly Guid DataTypes = new Guid("673ec324-2dd7-4441-8368-b9839a60028b");

		#endregion

		#region Library node

		public static readonly Guid Library = new Guid("19bb8d08-db65-4a57-b471-04682e64d605");

		#endregion

		#region Variable Node - 650A448D-5910-4bd4-B461-7695E0D5EA73

		/// <summary>
		/// The region label quotes the NodeTypes.VariableNode id; this field is a separate style
		/// value for that node type.
		/// </summary>
		public static readonly Guid Variable = new Guid(@"36A1A11F-C99A-4db9-A3AC-84C4FBFDCC63");

		#endregion
	
		#region Variable Group Node - B58EA1C5-E04A-47AF-BC0F-91BBDFCEEE0C

		/// <summary>
		/// The label quotes NodeTypes.VariableGroups, so this default goes with the groups
		/// container node.
		/// </summary>
		public static readonly Guid VariableGroupsDefault = new Guid(@"F5189215-63F3-4BE9-8070-DAF871D145F4");

		#endregion

		#region Variable Group Node - AB557D66-28AF-42FB-930B-C0F028498BA2

		/// <summary>
		/// Here the label quotes NodeTypes.VariableGroup, the single group node.
		/// </summary>
		public static readonly Guid VariableGroupDefault = new Guid(@"F23DE3AA-CD1B-4394-8100-2E126445E163");

		#endregion
	}
}
