using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;

using System;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter
{
	/// <summary>
	/// Validation helpers for text fields that are being actively edited.
	/// </summary>
	internal static class ParameterTextFieldValidation
	{
		/// <summary>
		/// Checks whether the partially entered text could still become a valid value.
		/// </summary>
		/// <returns>A Success Result if the text could be valid; otherwise the failure.</returns>
		/// <param name="writable">Data the text is written to.</param>
		/// <param name="text">Text being edited.</param>
		/// <param name="minimum">Current minimum value of the data.</param>
		internal static Result CouldBeValid<T>(IWritableData<T> writable, string text, T minimum)
			where T : IComparable<T>
		{
			Datum<T> data = default(Datum<T>);

			// Empty or blank text is accepted while typing so the user can clear the field and
			// start over.
			if (string.IsNullOrWhiteSpace(text))
			{
				return Result.GetSuccessResult();
			}

			text = text.Trim();
			// A lone sign or decimal point cannot be parsed yet but can still lead to a number.
			if (text == "." || text == "-" || text == "-.")
			{
				return Result.GetSuccessResult();
			}

			Result result = DataExtensions.TryGetData(writable, text, DateTime.MinValue, out data);
			if (!result.IsSuccess())
			{
				return result;
			}

			// A value below the minimum may still grow into a valid one
			if (data.Value.CompareTo(minimum) < 0)
			{
				return Result.GetSuccessResult();
			}

			IValidateData<T> validator = writable;
			return validator.Validate(data.Value).Result;
		}
	}
}
