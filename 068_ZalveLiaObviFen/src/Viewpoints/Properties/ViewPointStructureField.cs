/*
 * Wraps one field of a structure type for display and gives its element type entry its own display
 * attributes and converter.
 */
namespace ZalveLia.ObviFen.Viewpoints.Properties
{
	using ZalveLia.Acf.Control;
	using ZalveLia.ObviFen.Control;
	using ZalveLia.ObviFen.ComponentModel;
	using ZalveLia.ObviFen.Globalization;
	using ZalveLia.ObviFen.Viewpoints.Dictionary;
	using ZalveLia.ObviFen.Viewpoints.Properties.Converters;
	using ZalveLia.ObviFen.Viewpoints.Properties.TypeDescriptors;
	using System.ComponentModel;

	/// <summary>
	/// The provider is paired with ViewPointDataTypeDescriptor, the same descriptor type that
	/// ViewPointDataType uses.
	/// </summary>
	[TypeDescriptionProvider(typeof(SingleTypeDescriptionProvider<ViewPointDataTypeDescriptor, ViewPointStructureField>))]
	public class ViewPointStructureField : DataTypeStructureField
	{
		// Methods
		public ViewPointStructureField(IIsa5StructureField datatype)
			: base(datatype)
		{
		}

		// Properties
		[SRIsa5.DescriptionAttribute("VariableDataTypeDescription"), SRIsa5.DisplayNameAttribute("VariableDataType"), SRIsa5.CategoryAttribute("CategoryInfo"), TypeConverter(typeof(Isa5DefinitionTypeConverter))]
		public override IAcfDataType ElementType
		{
			// Both accessors defer to DataTypeStructureField, so the override exists only to
			// attach the attributes above, including Isa5DefinitionTypeConverter.
			get
			{
				return base.ElementType;
			}
			set
			{
				base.ElementType = value;
			}
		}
	}
}
