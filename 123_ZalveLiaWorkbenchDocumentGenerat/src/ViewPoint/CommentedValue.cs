/*
 * Pairs a string value with a comment; setters are protected, so only subclasses can change them
 * after construction.
 */
namespace ZalveLia.Workbench.DocumentGenerator.Internal.ViewPoint
{
	public class CommentedValue
	{
		public string Comment { get; protected set; }
		public string Value { get; protected set; }

		public CommentedValue(string value, string comment)
		{
			Value = value;
			Comment = comment;
		}
	}
}
