namespace ZalveLia.Workbench.Internal.DocumentGenerator.ViewPoint
{
	/// <summary>
	/// A commented value object
	/// </summary>
#if !DN35
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
#endif
	public class CommentedValue
	{
		/// <summary>
		/// Get the comment
		/// </summary>
		public string Comment {get; protected set;}
		/// <summary>
		/// Get the value
		/// </summary>
		public string Value {get; protected set;}

		/// <summary>
		/// Create new instance
		/// </summary>
		public CommentedValue(string value, string comment)
		{
			Value = value;
			Comment = comment;
		}
	}
}
