using System;
using System.Threading.Tasks;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.Core;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.ParameterComponents.ViewModel;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter
{
	/// <summary>
	/// Drive Parameter Cell for a BitEnum Type.  
	/// </summary>
	public sealed class DpiParameterBitEnumField : ParameterCell
	{
		#region Properties

		public IDpiBasicParameterItemBit DpiParameterEnumItem { get; set; }
		public IWritableData<DpiParameterData> DpiParameterData { get; set; }

		#endregion

		#region Constructor

		/// <summary>
		/// Public constructor.
		/// </summary>
		public DpiParameterBitEnumField(IParameterData parameterData, IDpiBasicParameterItemBit dpiParameterEnumItem, IWritableData<DpiParameterData> dpiParameterData)
			: base(parameterData, dpiParameterData.Data.String)
		{
			// These must be set before the edit view model and the bit fields are built, since
			// both read them.
			ParameterData = parameterData;DpiParameterEnumItem = dpiParameterEnumItem;DpiParameterData = dpiParameterData;	// required
			IsReadOnly = !dpiParameterData.CanWrite.IsSuccess();

			EditViewModel = new ParameterCellBitEnumField(parameterData, this);
			PopulateBitEnumerationFields();
			// Populating sets EditValue, which may mark the cell dirty; clearing it keeps a fresh
			// cell from being written on its first EndEdit.
			IsDirty = false;
		}

		private void PopulateBitEnumerationFields()
		{
			var enumEditViewModel = EditViewModel as ParameterCellBitEnumField;
			// The raw bits are edited as a ulong; EndEdit and Validate unbox EditValue as ulong,
			// so any other boxed type here would throw there.
			EditValue = (ulong)DpiParameterData.Data.Value.GetUIntToWrite();		// edit value comes from the parameter - it's just bits
			// Only bits present in AvailableBits are offered for editing.
			enumEditViewModel.Mask = (ulong)DpiParameterEnumItem.AvailableBits.Data;
			enumEditViewModel.BitCount = BitCountDigits(DpiParameterEnumItem.Descriptor.ParameterType());
			enumEditViewModel.BitNames = DpiParameterEnumItem.EnumValues;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Any type other than the three unsigned sizes falls back to 64 digits.
		/// </summary>
		private BitCount BitCountDigits(DpiParameterType parameterType)
		{
			switch (parameterType)
			{
				case DpiParameterType.Bool_8:
					return BitCount.Byte;
				case DpiParameterType.Bool_16:
					return BitCount.UInt16;
				case DpiParameterType.Bool_32:
					return BitCount.UInt32;
				default:
					return BitCount.UInt64;
			}
		}

		#endregion

		#region ParameterCell overrides

		/// <summary>
		/// Begins the Edit activity within this parameter.  Derived classes should override this method to provide polymorphic behavior required by the derived type.
		/// </summary>
		public override void BeginEdit()
		{
			base.BeginEdit();
			// Editing starts from the model's current bits, not from the displayed string.
			SynchronizeEditValueWithDisplay((ulong)DpiParameterData.Data.Value.GetUIntToWrite());
		}

		/// <summary>
		/// Cancels the edit and reverts the displayed value back to the value displayed when edit mode began.  Derived classes should override this method to provide polymorphic behavior required by the derived type.
		/// </summary>
		public override void CancelEdit()
		{
			base.CancelEdit();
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
				if (Validate((ulong)EditValue))
				{
					// The value is narrowed to 32 bits before writing; any bits above bit 31 are
					// dropped.
					var newValue = (uint)(ulong)EditValue;
					// Dirty state is cleared before the background write starts so a model refresh
					// during the write is not blocked by IsDirty.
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
				if (DpiParameterData != null && !IsReadOnly && !(value is string))
				{
					// The bits are scaled the same way DeviceWrite scales them, so the check sees
					// what would be written.
					var scaledValue = DpiParameterEnumItem.GetScaledValue((float)(ulong)value);
					result = DpiParameterData.Validate(scaledValue).Result;
					return result.IsSuccess();
				}
			}
			result = Result.GetSuccessResult();
			return true;
		}

		/// <summary>
		/// Asynchronous wrapper for a Device Write 
		/// </summary>
		/// <param name="value">Required override</param>
		/// <returns>Success- Action was valid.  Failure - the result contains the reason for invalidity</returns>
		public override async Task<Result> DeviceWrite(object value)
		{
			if (DpiParameterData != null && !IsReadOnly)
			{
				// The cast to uint matches the narrowed value EndEdit passes to WriteToDevice; any
				// other boxed type throws.
				var data = DpiParameterEnumItem.GetScaledValue((uint)value);
				return await DpiParameterData.WriteAsync(data).AsResult(true);
			}
			else
				return Result.GetSuccessResult(); 
		}

		/// <summary>
		/// Overridden to update any changed values from the model without invoking an additional read from the device.
		/// </summary>
		public override void UpdateDataFromModel()
		{
			if (!IsDirty)
			{
				DisplayValue = DpiParameterData.Data.String;
				// The model can replace EditValue only while the user has no pending change.
				EditValue = (ulong)DpiParameterData.Data.Value.GetUIntToWrite();
				IsDirty = false;
			}
		}
		#endregion
	}
}
