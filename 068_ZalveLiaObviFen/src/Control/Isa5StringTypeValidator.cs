/*
 * Checks the declared size of a string type: String and WString types must have a size from 1 to
 * 252, and any other standard type passes unchecked. The public method collects the results and
 * throws on the first invalid one, so 0 or 253 fail while 252 passes.
 */
namespace ZalveLia.ObviFen.Control
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using ZalveLia.Acf.Control;
	using ZalveLia.Acf.Control.Iec61131;
	using ZalveLia.Acf.Core.Authoring;
	using ZalveLia.ObviFen.Core.Authoring;
	using ZalveLia.ObviFen.Globalization;

	public class Isa5StringTypeValidator : Isa5Validator
	{
		public static void ValidateStringSize(IAcfStringType type, int size)
		{
			Collection<IAcfValidationResult> issues = new Collection<IAcfValidationResult>();
			ValidateStringSize(type, size, issues);
			ThrowInvalidOperationExceptionOnFirstInvalidResult(issues);
		}


		private static void ValidateStringSize(IAcfStringType type, int size, ICollection<IAcfValidationResult> results)
		{
			if(type.StandardDataType != AcfStandardDataType.String && type.StandardDataType != AcfStandardDataType.WString)
			{
				return;
			}

			if(size >= 1 && size <= 252)
			{
				return;
			}

			results.Add(new Isa5ValidationResult(type,
				string.Format(Validation.InvalidStringSize, 1, 252),
				false,
				"Size"));
		}
	}
}
