/*
 * Binds one DPI value of type T to a text-field cell that is driven by the BeginEdit, EndEdit and
 * CancelEdit cycle. While the user types, Validate runs a lenient check against the current
 * minimum. EndEdit runs the full check, then either writes the accepted text through WriteToDevice
 * or shows an error and restores the shown value. UpdateDataFromModel refreshes from the model
 * only while no edit is pending.
 */
using System;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;

using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.ParameterComponents.ViewModel;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter
{
    public sealed class DpiParameterTextField<T> : ParameterCell where T : IComparable<T>
    {
        public IWritableData<T> DpiParameterData { get; set; }
        /// <summary>
        /// Called on every validation made during editing, so the minimum is read fresh each time
        /// instead of being fixed at construction.
        /// </summary>
        public Func<T> DpiMinimumData { get; set; }

        private IDpiBasicParameterItem m_dpiParameterItem;

        public DpiParameterTextField(IParameterData parameterData, IDpiBasicParameterItem parameterItem, IWritableData<T> dpiParameterData, Func<T> dpiMinimumData)
            : base(parameterData, dpiParameterData.Data.String)
        {
            m_dpiParameterItem = parameterItem;
            DpiParameterData = dpiParameterData;
            DpiMinimumData = dpiMinimumData;

            // When CanWrite is not a success the cell is read-only, and the validate and write
            // paths below then bypass the device.
            IsReadOnly = !dpiParameterData.CanWrite.IsSuccess();
            EditViewModel = new ParameterCellTextField(parameterData, this);
        }

        private void ParameterEditBegin()
        {
            ParameterCellTextField edit = EditViewModel as ParameterCellTextField;
            edit.IsEditing = true;
        }

        private void ParameterEditEnd()
        {
            ParameterCellTextField edit = EditViewModel as ParameterCellTextField;
            edit.IsEditing = false;
        }

        public override void BeginEdit()
        {
            base.BeginEdit();
            // The edit value is reset from what is currently shown before editing starts, so stale
            // edit text is not carried into a new edit.
            SynchronizeEditValueWithDisplay(DisplayValue);
            ParameterEditBegin();
        }

        public override void CancelEdit()
        {
            base.CancelEdit();
            IsDirty = false;
            ParameterEditEnd();
        }

        public override void EndEdit()
        {
            base.EndEdit();
            // Only a changed value on a writable cell is checked and written; otherwise the edit
            // just closes.
            if (IsDirty && !IsReadOnly)
            {
                Result validateResult = null;
                if (Validate(EditValue, out validateResult))
                {
                    string stringValue = EditValue.ToString();
                    ParameterData.ClearDirtyState();
                    WriteToDevice(stringValue);
                    DisplayValue = EditValue;
                }
                else
                {
                    ErrorMessage validateError = new ErrorMessage(validateResult, MessageInputButtonData.GetOk());
                    LORLEVEX.Utilities.WPF.BasicMessageHelper.ShowMessageBox(validateError);
                    // On rejection the edit value reverts to the shown value and the dirty flag
                    // clears, so the refused text is discarded.
                    EditValue = DisplayValue;
                    IsDirty = false;
                }
            }

            // Runs on every path through EndEdit, so the text field always leaves editing mode.
            ParameterEditEnd();
        }

        public override bool Validate(object value, out Result result)
        {
            // With no data, a read-only cell or a running parameter-list operation, validation is
            // skipped and reported as success.
            if (DpiParameterData != null && !IsReadOnly && !ParameterData.ParameterList.OperationRunning)
            {
                if (IsEditing)
                {
                    // Mid-edit, the lenient CouldBeValid check is used, given the current minimum.
                    result = ParameterTextFieldValidation.CouldBeValid(DpiParameterData, value.ToString(), DpiMinimumData());
                }
                else
                {
                    result = DataExtensions.Validate(DpiParameterData, value.ToString()).Result;
                }

                return result.IsSuccess();
            }

            result = Result.GetSuccessResult();
            return true;
        }

        protected override bool FullValidate(object value)
        {
            if (DpiParameterData != null && !IsReadOnly && !ParameterData.ParameterList.OperationRunning)
            {
                return DataExtensions.Validate(DpiParameterData, value.ToString()).Result.IsSuccess();
            }

            return true;
        }

        public override async System.Threading.Tasks.Task<Result> DeviceWrite(object value)
        {
            if (DpiParameterData != null && !IsReadOnly)
            {
                // The value must be a string here, or the cast throws InvalidCastException.
                return (await DpiParameterData.WriteAsync((string)value).AsResult(true));
            }

            return Result.GetSuccessResult();
        }

        public override void UpdateDataFromModel()
        {
            // A pending edit is never overwritten by model updates; the dirty flag is cleared
            // after both assignments so the cell ends clean.
            if (!IsDirty)
            {
                DisplayValue = DpiParameterData.Data.String;
                EditValue = DpiParameterData.Data.String;
                IsDirty = false;
            }
        }
    }
}
