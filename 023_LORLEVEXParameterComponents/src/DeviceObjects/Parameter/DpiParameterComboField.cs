using System;
using System.Threading.Tasks;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.Core;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.Utilities;
using LORLEVEX.ParameterComponents.ViewModel;


namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter
{
	/// <summary>
	/// Combo Field for the users to type in or select from available values
	/// </summary>
	public sealed class DpiParameterComboField : ParameterCell
	{
		public IDpiBasicParameterItemEnum DpiParameterEnumItem { get; set; }
		public IWritableData<DpiParameterData> DpiParameterData { get; set; }


		/// <summary>
		/// Public constructor
		/// </summary>
		/// <param name="parameterData">ParameterData object associated with this ParameterCell</param>
		/// <param name="dpiParameterEnumItem">DriveParameterEnumItem associated with this ParameterCell</param>
		/// <param name="dpiParameterData">ParameterData containing actual value of the parameter</param>
		public DpiParameterComboField(IParameterData parameterData, IDpiBasicParameterItemEnum dpiParameterEnumItem, IWritableData<DpiParameterData> dpiParameterData)
			: base(parameterData, new ComboData((byte)dpiParameterData.Data.Value.GetUIntToWrite(), dpiParameterData.Data.String))
		{
			// These must be set before AddComboItems, which reads DpiParameterEnumItem.
			ParameterData = parameterData; DpiParameterEnumItem = dpiParameterEnumItem; DpiParameterData = dpiParameterData;	// required assignments
			IsReadOnly = !dpiParameterData.CanWrite.IsSuccess();

			EditViewModel = new ParameterCellComboField(parameterData, this);
			AddComboItems();
		}

		private void AddComboItems()
		{
			var comboEditViewModel = EditViewModel as ParameterCellComboField;
			// Combo entries keep the enumeration order of EnumValues; an empty set gives an empty
			// list.
			comboEditViewModel.ComboValues = new object[DpiParameterEnumItem.EnumValues.Count];
			var j = 0;
			foreach (var keyValue in DpiParameterEnumItem.EnumValues)
			{
				// Keys are copied as they stand, while the displayed and refreshed values cast the
				// parameter to byte, so a key above 255 would never match the current value.
				comboEditViewModel.ComboValues[j] = new ComboData(keyValue.Key, keyValue.Value);
				j++;
			}
		}

		/// <summary>
		/// Begins the Edit activity within this parameter.  Derived classes should override this method to provide polymorphic behavior required by the derived type.
		/// </summary>
		public override void BeginEdit()
		{
			base.BeginEdit();
			// Unlike the bit cell, editing starts from the displayed value rather than rereading
			// the model.
			SynchronizeEditValueWithDisplay(DisplayValue);
		}

		/// <summary>
		/// Cancels the edit and reverts the displayed value back to the value displayed when edit mode began.  Derived classes should override this method to provide polymorphic behavior required by the derived type.
		/// </summary>
		public override void CancelEdit()
		{
			base.CancelEdit();
			// Restores the edit value too, so a later EndEdit does not resend the abandoned
			// choice.
			EditValue = DisplayValue;
			IsDirty = false;
		}

		/// <summary>
		/// Ends the Edit activity within this parameter, which includes validating the data entered and writing it to the device.  Derived classes should override this method to provide polymorphic behavior required by the derived type.
		/// </summary>
		public override void EndEdit()
		{
			base.EndEdit();
			if (IsDirty && !IsReadOnly)
			{
				if (Validate(EditValue))
				{
					// The device write takes the entry's text form, so the value written is
					// whatever ComboData.ToString returns, the same text Validate checked.
					var newValue = EditValue.ToString();
					ParameterData.ClearDirtyState();
					WriteToDevice(newValue);
				}
				else
					DisplayValue = EditValue;
			}
		}

		/// <summary>
		/// Checks whether the incoming value is valid as stored in the underlying IParameterOperation.  Must be overridden to provide polymorphic behavior required by the derived type.
		/// </summary>
		/// <param name="value">Value being validated against the acceptable ranges or values or patterns, etc.</param>
		/// <param name="result">Returns the results of the validation process.  Result passed back will be success if parameter is read-only or is an invalid type for validation.</param>
		/// <returns>True if the value passed validation.  False if not.</returns>
		public override bool Validate(object value, out Result result)
		{
			// While a parameter list operation runs, every value is accepted without checking.
			if (!ParameterData.ParameterList.OperationRunning)
			{
				if (DpiParameterData != null && !IsReadOnly)
				{
					var data = DataExtensions.Validate(DpiParameterData, value.ToString());
					result = data.Result;
					return result.IsSuccess();
				}
			}
			result = Result.GetSuccessResult();
			return true;
		}

		/// <summary>
		/// Overridden to update any changed values from the model without invoking an additional read from the device.
		/// </summary>
		public override void UpdateDataFromModel()
		{
			if (!IsDirty)
			{
				// Both values are built separately so display and edit never share one ComboData
				// instance.
				DisplayValue = new ComboData((byte)DpiParameterData.Data.Value.GetUIntToWrite(), DpiParameterData.Data.String);
				EditValue = new ComboData((byte)DpiParameterData.Data.Value.GetUIntToWrite(), DpiParameterData.Data.String);
				IsDirty = false;
			}
		}

		/// <summary>
		/// Asynchronous wrapper for a Device Write 
		/// </summary>
		/// <param name="value">Required override</param>
		/// <returns>Success- Action was valid.  Failure - the result contains the reason for invalidity</returns>
		public override async Task<Result> DeviceWrite(object value)
		{
			if (DpiParameterData != null && !IsReadOnly)
				return await DpiParameterData.WriteAsync((string)value).AsResult(true);
			else
				return Result.GetSuccessResult(); 
		}
	}
}
