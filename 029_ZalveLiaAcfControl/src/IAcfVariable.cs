/*
 * Declares a variable that is also a typed, initialized and symbolic element, with settable kind,
 * access rights, modifier and channel.
 */
namespace ZalveLia.Acf.Control
{
	using ZalveLia.Acf.Core.Authoring;

	public interface IAcfVariable : IAcfTypedElement, IAcfInitializedData, IAcfSymbolicElement
	{
		AcfVariableKind Kind
		{
			get;
			set;
		}

		AcfReadWriteAccess AccessRights
		{
			get;
			set;
		}

		AcfVariableModifier Modifier
		{
			get;
			set;
		}

		IAcfPartialDirectVariable Channel
		{
			get;
			set;
		}
	}
}
