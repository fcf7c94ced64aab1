/*
 * Shows a DSI enumeration as a combo box whose entries pair each byte key with its name. The
 * constructor seeds the cell with the device's current key and string, then copies the item's
 * enumeration into the combo list. EndEdit validates the selected entry's string form and hands it
 * to WriteToDevice, which goes through DeviceWrite. CancelEdit and UpdateDataFromModel both put
 * the edit value back in step with what is displayed.
 */
using System.Collections.Generic;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Parameters;

using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.ParameterComponents.ViewModel;

using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter
{
    public sealed class DsiParameterComboField : ParameterCell
    {
        public IDsiParameterItemEnum DsiParameterEnumItem { get; set; }
        public IWritableData<DsiScaledValue> DsiParameterData { get; set; }

        public DsiParameterComboField(IParameterData parameterData, IDsiParameterItemEnum dsiParameterEnumItem, IWritableData<DsiScaledValue> dsiParameterData)
            : base(parameterData, new ComboData((byte)dsiParameterData.Data.Value.Int64Value, dsiParameterData.Data.String))
        {
            ParameterData = parameterData;
            DsiParameterEnumItem = dsiParameterEnumItem;
            DsiParameterData = dsiParameterData;

            IsReadOnly = !dsiParameterData.CanWrite.IsSuccess();
            EditViewModel = new ParameterCellComboField(parameterData, this);
            AddComboItems();
        }

        void AddComboItems()
        {
            ParameterCellComboField edit = EditViewModel as ParameterCellComboField;

            // The array is sized to the enumeration count, and the loop fills it in the
            // dictionary's enumeration order, so the combo entries follow EnumValues.
            edit.ComboValues = new object[DsiParameterEnumItem.EnumValues.Count];
            int i = 0;
            foreach (KeyValuePair<byte, string> kvp in DsiParameterEnumItem.EnumValues)
            {
                edit.ComboValues[i] = new ComboData(kvp.Key, kvp.Value);
                ++i;
            }
        }

        public override void BeginEdit()
        {
            base.BeginEdit();
            SynchronizeEditValueWithDisplay(DisplayValue);
        }

        public override void CancelEdit()
        {
            base.CancelEdit();
            // Unlike a plain flag reset, the selection itself is rolled back to the displayed
            // entry.
            EditValue = DisplayValue;
            IsDirty = false;
        }

        public override void EndEdit()
        {
            base.EndEdit();
            // Only a changed selection on a writable cell is checked and written.
            if (IsDirty && !IsReadOnly)
            {
                if (Validate(EditValue))
                {
                    string stringValue = EditValue.ToString();
                    ParameterData.ClearDirtyState();
                    WriteToDevice(stringValue);
                }
                else
                {
                    DisplayValue = EditValue;
                }
            }
        }

        public override bool Validate(object value, out Result result)
        {
            if (!ParameterData.ParameterList.OperationRunning)
            {
                // Skipped while an operation runs, for missing data or for a read-only cell, in
                // which case success is returned.
                if (DsiParameterData != null && !IsReadOnly)
                {
                    // The selection is checked in the same string form that EndEdit writes.
                    result = DataExtensions.Validate(DsiParameterData, value.ToString()).Result;
                    return result.IsSuccess();
                }
            }

            result = Result.GetSuccessResult();
            return true;
        }

        public override void UpdateDataFromModel()
        {
            if (!IsDirty)
            {
                // Display and edit each get their own ComboData instance, so the two values do not
                // share one object.
                DisplayValue = new ComboData((byte)DsiParameterData.Data.Value.Int64Value, DsiParameterData.Data.String);
                EditValue = new ComboData((byte)DsiParameterData.Data.Value.Int64Value, DsiParameterData.Data.String);
                IsDirty = false;
            }
        }

        public override async System.Threading.Tasks.Task<Result> DeviceWrite(object value)
        {
            if (DsiParameterData != null && !IsReadOnly)
            {
                // The value must be the string passed from EndEdit; any other type fails the cast.
                return (await DsiParameterData.WriteAsync((string)value).AsResult(true));
            }

            return Result.GetSuccessResult();
        }
    }
}
