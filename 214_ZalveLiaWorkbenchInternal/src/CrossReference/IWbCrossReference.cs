using Acf = ZalveLia.Acf;

namespace ZalveLia.Workbench.Internal.CrossReference
{
	/// <summary>
	/// Describe a cross reference
	/// </summary>
	public enum WbCrossReferenceKind
	{
		/// <summary>
		/// Declaration is listed first, so it is the default value (zero) of an unset kind.
		/// </summary>
		Declaration,
		Read,
		Write,
		/// <summary>
		/// Referring is any element, but Referred must be a symbolic element.
		/// </summary>
		Forbidden,
		/// <summary>
		/// Referring calls the referred POU (a call or a function block instance).
		/// </summary>
		WBCC_REFKIND_CALL,
		/// <summary>
		/// Referring cannot be searched: Referred is a locked POU or a project that is not open.
		/// </summary>
		OtherConflict,
		/// <summary>
		/// Referring is a controller setting that maps the referred variable (a Modbus mapping or a
		/// recipe row) with no read or write of its own; the browser shows no access for it.
		/// </summary>
		Variable
	}

	/// <summary>
	/// Represent a cross reference between workbench element
	/// </summary>
	public interface IWbCrossReference : ZalveLia.Acf.IAcfPart
	{
		/// <summary>
		/// Get the cross reference kind
		/// </summary>
		WbCrossReferenceKind Kind {get;}

		/// <summary>
		/// Get the referring element
		/// </summary>
		Acf.IAcfElement Referring {get;}

		/// <summary>
		/// Get the referred element
		/// </summary>
		Acf.IAcfSymbolicElement Referred {get;}
	}
}
