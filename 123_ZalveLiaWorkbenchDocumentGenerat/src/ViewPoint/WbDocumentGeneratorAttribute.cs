/*
 * Attribute usable on any target, carrying one name string in a readonly public field.
 */
using System;

namespace ZalveLia.Workbench.DocumentGenerator.Internal.ViewPoint
{
	[AttributeUsage(AttributeTargets.All)]
	public sealed class WbDocumentGeneratorAttribute : Attribute
	{
		public readonly string AttributeName;

		public WbDocumentGeneratorAttribute(string name)
		{
			AttributeName = name;
		}
	}
}
