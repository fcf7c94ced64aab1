using System;

namespace ZalveLia.Workbench.Internal.DocumentGenerator.ViewPoint
{
	/// <summary>
	/// Defines the meta-data of WbDocumentGeneratorViewpoint about a property that can supply it data
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple=false, Inherited=true)]
	public sealed class WbDocumentGeneratorAttribute : Attribute
	{
		/// <summary>
		/// Name of the property that can supply the data
		/// </summary>
		public readonly string AttributeName;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">property name</param>
		public WbDocumentGeneratorAttribute(string name)
		{
			// Stored as given, with no null or empty check; read-only once the attribute is
			// constructed.
			this.AttributeName = name;
		}
	}
}
