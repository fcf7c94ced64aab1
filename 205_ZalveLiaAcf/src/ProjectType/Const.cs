using System;
using System.Text.RegularExpressions;

namespace ZalveLia.Acf.ProjectType
{
	/// <summary>
	/// ZalveLia Project Constant.
	/// </summary>
	public static class Const
	{
		public static readonly string  CAM_PROJECT_FILE   = "CAMProjectFile";
		public static readonly string  UNIQUE_PROJECT_ID  = "UniqueProjectId";
		public static readonly string  FOLDER             = "Folder";
		public static readonly string  FILE               = "File";
		public static readonly string  PROJECTVIEWS       = "ProjectViews";
		public static readonly string  DEPENDS_ON         = "DependsOn";
		public static readonly string  ACF_ELEMENT        = "AcfElement";
		public static readonly string  DATA_TYPES         = "DataTypes";

		/// <summary>
		/// Matches the Guid string representation.
		/// </summary>
		public static readonly Regex RegGuid = new Regex(@"^(?<Brace>\{)?[0-9a-fA-F]{8}(?:\-[0-9a-fA-F]{4}){3}\-[0-9a-fA-F]{12}(?(Brace)\})$");

		/// <summary>
		/// Maximum length of a node text in the treeview.
		/// </summary>
		public static readonly int MAX_NODE_LENGTH = 32;
	}
}
