/*
 * Exposes a plain data type to component-model tools such as a property grid by registering
 * ViewPointDataTypeDescriptor through SingleTypeDescriptionProvider; the constructor only hands
 * the data type to DataType.
 */
namespace ZalveLia.ObviFen.Viewpoints.Properties
{
	using ZalveLia.Acf.Control;
	using ZalveLia.ObviFen.ComponentModel;
	using ZalveLia.ObviFen.Viewpoints.Dictionary;
	using ZalveLia.ObviFen.Viewpoints.Properties.TypeDescriptors;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;

	[TypeDescriptionProvider(typeof(SingleTypeDescriptionProvider<ViewPointDataTypeDescriptor, ViewPointDataType>))]
	public class ViewPointDataType : DataType
	{
		// Methods
		public ViewPointDataType(IAcfDataType datatype)
			: base(datatype)
		{
		}
	}
}
