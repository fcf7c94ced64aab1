/*
 * Wraps a structure data type for display and adds nothing beyond its constructor, which passes
 * the type to StructureType.
 */
namespace ZalveLia.ObviFen.Viewpoints.Properties
{
	using ZalveLia.ObviFen.Control;
	using ZalveLia.ObviFen.ComponentModel;
	using ZalveLia.ObviFen.Viewpoints.Dictionary;
	using ZalveLia.ObviFen.Viewpoints.Properties.TypeDescriptors;
	using System.ComponentModel;
	using ZalveLia.ObviFen.Globalization;
	using System.Diagnostics.CodeAnalysis;
	using ZalveLia.ObviFen.Viewpoints.Properties.Converters;
	using ZalveLia.Acf.Control;

	/// <summary>
	/// TypeDescriptor asks SingleTypeDescriptionProvider, paired with ViewPointStructureDescriptor,
	/// for this class's descriptor instead of reflecting on the class directly.
	/// </summary>
	[TypeDescriptionProvider(typeof(SingleTypeDescriptionProvider<ViewPointStructureDescriptor, ViewPointStructure>))]
	public class ViewPointStructure : StructureType
	{
		// Methods
		public ViewPointStructure(IIsa5StructureType datatype)
			: base(datatype)
		{
		}
	}
}
