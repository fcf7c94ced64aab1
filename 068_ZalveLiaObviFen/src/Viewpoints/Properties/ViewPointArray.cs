/*
 * Wraps an array data type for display. Its type descriptor comes from a
 * SingleTypeDescriptionProvider paired with ViewPointArrayDescriptor.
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
	using System.Diagnostics.CodeAnalysis;


	[TypeDescriptionProvider(typeof(SingleTypeDescriptionProvider<ViewPointArrayDescriptor, ViewPointArray>))]
	public class ViewPointArray : ArrayType
	{
		// Methods
		public ViewPointArray(IIsa5ArrayType datatype)
			: base(datatype)
		{
		}

		// Properties
		[SRIsa5.DisplayNameAttribute("VariableDataType"), SRIsa5.CategoryAttribute("CategoryInfo"), SRIsa5.DescriptionAttribute("VariableDataTypeDescription"), TypeConverter(typeof(Isa5DefinitionTypeConverter))]
		public override IAcfDataType ElementType
		{
			// Both accessors pass straight through to ArrayType, so the override only adds the
			// display name, category, description and Isa5DefinitionTypeConverter to the element
			// type entry.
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
