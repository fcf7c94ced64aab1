using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.ParameterComponents.ViewModel;
using LORLEVEX.Utilities;
using System.Threading.Tasks;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter
{
    /// <summary>
    /// A specific implementation of <see cref="ParameterCell"/> for DIB parameters.
    /// </summary>
    /// <typeparam name="T">The value type of the DIB.</typeparam>
    public class DpiParameterDIBField<T> : ParameterCell
    {
        private readonly IWritableData<T> m_writableData;

        /// <summary>
        /// The DPI parameter value shown in the cell
        /// </summary>
        public IDpiBasicParameterItemValue DpiParameterData { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parameterData"></param>
        /// <param name="dpiParameterData"></param>
        public DpiParameterDIBField(IParameterData parameterData, IDpiBasicParameterItemValue dpiParameterData)
            : base(parameterData, dpiParameterData.Data.String)
        {
            ParameterData = parameterData;
            DpiParameterData = dpiParameterData;
            // The value object must implement IWritableData of T; otherwise this is null and the
            // next line throws.
            m_writableData = dpiParameterData as IWritableData<T>;
            IsReadOnly = !m_writableData.CanWrite.IsSuccess();            
			EditViewModel = new ParameterCellDIBField(this, dpiParameterData);
        }

		/// <summary>
		/// This function begins the edit process.
		/// </summary>
		public override void BeginEdit()
		{
			base.BeginEdit();
		    ((ParameterCellDIBField) EditViewModel).SelectedParameter = DisplayValue.ToString();
            // EditValue gets set as reference to DisplayValue, but when DI or IP List loops, 
            // the reference gets destroyed. Re-synchronizing on BeginEdit, just in case.
			SynchronizeEditValueWithDisplay(DisplayValue);
		}

		/// <summary>
		/// This function cancels the edit process and restores the displayed value.
		/// </summary>
		public override void CancelEdit()
		{
			base.CancelEdit();
			EditValue = DisplayValue;
			IsDirty = false;
		}

		/// <summary>
		/// This function ends the edit process and writes a valid changed value to the device.
		/// </summary>
		public override void EndEdit()
		{
			base.EndEdit();

            //Do nothing if value has not been changed or if the cell is set to read only.
			if (IsDirty && !IsReadOnly)
			{
				if (Validate(EditValue))
				{
					// Dirty state is cleared before the write, so a failed write still leaves the
					// row and cell marked clean.
					ParameterData.ClearDirtyState();
					ClearDirtyState();
					WriteToDevice(EditValue);
					// Reads the model back rather than showing EditValue, so the cell shows what
					// the model holds after the write.
					DisplayValue = DpiParameterData.Data.String;
				}
				else
				{
					// An invalid entry stays visible, and the cell stays dirty, so the user can
					// see and correct it.
					DisplayValue = EditValue;
				}
			}
		}

		/// <summary>
		/// Confirms that the value being passed in fits within the ranges and checks defined for the device.
		/// </summary>
		public override bool Validate(object value, out Result result)
        {
            var parameterList = ParameterData.ParameterList;

            // While a list-wide operation runs, every value is accepted without asking the device.
            if (parameterList.OperationRunning)
            {
                result = Result.GetSuccessResult();
                return true;
            }

            // Values not of type T skip device validation and are reported as valid.
            if (DpiParameterData != null && !IsReadOnly && value is T)
            {
                var data = m_writableData;
                // Blocks on the asynchronous device check; this runs on the calling thread until
                // the device answers.
                result = data.Validate((T)value).Result;
                return result.IsSuccess();
            }

            result = Result.GetSuccessResult();
            return true;
        }

		/// <summary>
		/// Writes a value to the device
		/// </summary>
		public override async Task<Result> DeviceWrite(object value)
        {
            var data = m_writableData;
            if (data != null && !IsReadOnly && value is T)
            {
                //Write value to the device.
                return await LongTask.AsResult((Task)data.WriteAsync((T)value), true);
            }
            return Result.GetSuccessResult();
        }


		/// <summary>
		/// Copies the current value of the DPI parameter instance from the model into the cell,
		/// unless the cell holds unsaved changes.
		/// </summary>
        public override void UpdateDataFromModel()
		{
		    // A dirty cell keeps the user's pending edit instead of being overwritten by model
		    // data.
		    if (!IsDirty)
		    {
		        DisplayValue = DpiParameterData.Data.String;
		        EditValue = m_writableData.Data.Value;
		        IsDirty = false;
		    }
		}
	}
}
