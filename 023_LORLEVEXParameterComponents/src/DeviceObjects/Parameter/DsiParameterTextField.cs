using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.ParameterComponents;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.ParameterComponents.ViewModel;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Parameters;

using System;
using System.Windows.Controls;
using System.Threading.Tasks;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter
{
	/// <summary>
	/// Represents a typed DSI parameter that displays and edits as a text field.
	/// </summary>
	public sealed class DsiParameterTextField<T> : ParameterCell
		where T : IComparable<T>
	{
		IDsiParameterItem m_dsiParameterItem;

		/// <summary>
		/// Gets or sets the dsi parameter data.
		/// </summary>
		/// <value>The dsi parameter data.</value>
		public IWritableData<T> DsiParameterData { get; set; }

		/// <summary>
		/// Gets or sets a delegate that returns the current minimum value for the Dsi.
		/// </summary>
		/// <value>The dsi minimum data.</value>
		/// <remarks>A delegate is used instead of the value for display and edit. Much
		/// of the time, edit requests use a simple change notification to update the
		/// minimum value of the parameter. The delay for doing so is clearly unacceptable
		/// if the value is not correct until that time. If a more complicated negotiation
		/// with the Dsi becomes necessary, the negotiation can occur while the UI is in
		/// an indeterminate state, and the user is not allowed to edit again.</remarks>
		public Func<T> DsiMinimumData { get; set; }

		public DsiParameterTextField(IParameterData parameterData, IDsiParameterItem parameterItem, IWritableData<T> dsiParameterData, Func<T> dsiMinimumData)
			: base(parameterData, dsiParameterData.Data.String)
		{
			m_dsiParameterItem = parameterItem;
			DsiParameterData = dsiParameterData;
			DsiMinimumData = dsiMinimumData;

			// A cell whose data reports it cannot be written starts read-only, so EndEdit never
			// writes it and Validate always passes.
			IsReadOnly = !dsiParameterData.CanWrite.IsSuccess();

			EditViewModel = new ParameterCellTextField(parameterData, this);
		}

		void ParameterEditBegin()
		{
			ParameterCellTextField vm = EditViewModel as ParameterCellTextField;
			vm.IsEditing = true;
		}

		void ParameterEditEnd()
		{
			ParameterCellTextField vm = EditViewModel as ParameterCellTextField;
			vm.IsEditing = false;
		}

		/// <summary>
		/// Begin running a state in which a user may edit the parameter value
		/// </summary>
		public override void BeginEdit()
		{
			base.BeginEdit();
			// The edit buffer is reset to what is shown without marking the cell dirty, so opening
			// an edit alone never triggers a write.
			SynchronizeEditValueWithDisplay(DisplayValue);
			ParameterEditBegin();
		}

		/// <summary>
		/// Cancel actively running an edit state
		/// </summary>
		public override void CancelEdit()
		{
			base.CancelEdit();
			IsDirty = false;
			ParameterEditEnd();
		}

		/// <summary>
		/// Finish actively running an edit state 
		/// </summary>
		public override void EndEdit()
		{
			base.EndEdit();

			// Only a changed, writable cell is validated and written; a clean commit just leaves
			// edit mode.
			if (IsDirty && !IsReadOnly)
			{
				Result res = null;
				if (Validate(EditValue, out res))
				{
					string request = EditValue.ToString();
					// The dirty state is cleared before the write starts, because WriteToDevice is
					// async void and returns at its first await.
					ParameterData.ClearDirtyState();
					WriteToDevice(request);
					
					// The display takes the new value at once, before the device confirms it; a
					// failed write only shows a message box and does not roll the display back.
					DisplayValue = EditValue;
				}
				else
				{
					ErrorMessage message = new ErrorMessage(res, MessageInputButtonData.GetOk());
					BasicMessageHelper.ShowMessageBox(message);

					// On a rejected value the edit buffer reverts to the display. The setter marks
					// the cell dirty, so IsDirty is cleared after it.
					EditValue = DisplayValue;
					IsDirty = false;
				}
			}
			ParameterEditEnd();
		}

		/// <summary>
		/// Basic Validation rules for Text Fields
		/// </summary>
		/// <returns><c>true</c> if the value could be valid, for the next character; otherwise, <c>false</c>.</returns>
		/// <param name="value">Value being edited.</param>
		/// <param name="result">Result for invalidity, or a Success Result if valid</param>
		public override bool Validate(object value, out Result result)
		{
			// While a list operation runs, or with no data or a read-only cell, every value passes
			// so that no error is shown.
			if (DsiParameterData != null && !IsReadOnly && !ParameterData.ParameterList.OperationRunning)
			{
				// During typing a partial entry is allowed through if it could still become valid;
				// on commit the full check of the data is used.
				if (IsEditing)
				{
					result = ParameterTextFieldValidation.CouldBeValid(DsiParameterData, value.ToString(), DsiMinimumData());
				}
				else //simple validation
				{
					result = DataExtensions.Validate(DsiParameterData, value.ToString()).Result;
				}
				return result.IsSuccess();
			}
			else
			{
				result = Result.GetSuccessResult();
				return true;
			}
		}

		protected override bool FullValidate(object value)
		{
            if (DsiParameterData != null && !IsReadOnly && !ParameterData.ParameterList.OperationRunning)
            {
                return DataExtensions.Validate(DsiParameterData, value.ToString()).Result.IsSuccess();
            }
            else return true;
		}

		/// <summary>
		/// Respond to a user request for writing the parameter to the hardware
		/// </summary>
		/// <param name="value">New parameter value</param>
		/// <returns>Result indicating success or failure</returns>
		public override async Task<Result> DeviceWrite(object value)
		{
			if (DsiParameterData != null && !IsReadOnly)
			{
				// The value is cast to string; EndEdit always passes EditValue.ToString().
				return await LongTask.AsResult(DsiParameterData.WriteAsync((string)value), true);
			};
			return Result.GetSuccessResult();
		}

		/// <summary>
		/// Synchronize data between the parameter viewmodel and the presentation model
		/// </summary>
		public override void UpdateDataFromModel()
		{
			// A pending user edit is never overwritten by a model refresh.
			if (!IsDirty)
			{
				DisplayValue = DsiParameterData.Data.String;
				EditValue = DsiParameterData.Data.String;
				IsDirty = false;
			}
		}

	}
}
