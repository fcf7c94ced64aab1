/*
 * Shows a DSI enumeration as a set of named bits and writes the edited bits back as a bit string.
 * The constructor builds the editor's mask, width and bit names from the item's maximum scaled
 * value. The cell holds two forms of the value: DisplayValue is the device's string, while
 * EditValue is the raw integer as a ulong. EndEdit validates the ulong, turns it into a bit string
 * and hands that to WriteToDevice, which goes through DeviceWrite.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.ParameterComponents.ViewModel;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter
{
    public sealed class DsiParameterBitEnumField : ParameterCell
    {
        public IDsiParameterItemEnum DsiParameterEnumItem { get; set; }
        public IWritableData<DsiScaledValue> DsiParameterData { get; set; }

        public DsiParameterBitEnumField(IParameterData parameterData, IDsiParameterItemEnum dsiParameterEnumItem, IWritableData<DsiScaledValue> dsiParameterData)
            : base(parameterData, dsiParameterData.Data.String)
        {
            ParameterData = parameterData;
            DsiParameterEnumItem = dsiParameterEnumItem;
            DsiParameterData = dsiParameterData;

            IsReadOnly = !dsiParameterData.CanWrite.IsSuccess();
            EditViewModel = new ParameterCellBitEnumField(parameterData, this);
            // Runs after EditViewModel is assigned, because it fills that object; IsDirty is then
            // cleared so construction leaves no pending edit.
            PopulateBitEnumerationFields();

            IsDirty = false;
        }

        void PopulateBitEnumerationFields()
        {
            ParameterCellBitEnumField edit = EditViewModel as ParameterCellBitEnumField;

            // Int64Value is reinterpreted as ulong, so a negative value such as -1 becomes all 64
            // bits set.
            EditValue = (ulong)DsiParameterData.Data.Value.Int64Value;

            // The highest set bit of the maximum fixes how many bits are shown; the mask is built
            // from sigDigits + 1.
            int sigDigits = Math2.MostSignificantBitSet((uint)DsiParameterEnumItem.MaximumScaledData.Data.Value.Int64Value);
            edit.Mask = Math2.BitFill(sigDigits + 1);
            edit.BitCount = BitCountDigits(sigDigits);
            edit.BitNames = DsiParameterEnumItem.EnumValues;
        }

        BitCount BitCountDigits(int sigDigits)
        {
            // Widths step by bit index, for example 0 to 7 gives Byte, 9 gives UInt16, 16 to 31
            // gives UInt32 and 32 or more gives UInt64.
            if (sigDigits < 8)
                return BitCount.Byte;
            if (sigDigits < 16)
                return BitCount.UInt16;
            if (sigDigits < 32)
                return BitCount.UInt32;

            return BitCount.UInt64;
        }

        public override void BeginEdit()
        {
            base.BeginEdit();
            SynchronizeEditValueWithDisplay((ulong)DsiParameterData.Data.Value.Int64Value);    // If readOnly state could have changed need to Synchronize here
        }

        public override void CancelEdit()
        {
            base.CancelEdit();
            IsDirty = false;
        }

        public override void EndEdit()
        {
            base.EndEdit();
            if (IsDirty && !IsReadOnly)
            {
                if (Validate(EditValue))
                {
                    // The bit string holds the 32 bits that the editor can show, so a bit above 15
                    // is written or refused, never dropped.
                    string bitString = Math2.ToBitString((uint)(ulong)EditValue);
                    ParameterData.ClearDirtyState();
                    WriteToDevice(bitString);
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
                // String values, such as DisplayValue, pass unchecked; any other value must be a
                // boxed ulong, or the unboxing cast throws.
                if (DsiParameterData != null && !IsReadOnly && !(value is string))
                {
                    // The device check receives the same bit-string form that EndEdit writes.
                    result = DataExtensions.Validate(DsiParameterData, Math2.ToBitString((uint)(ulong)value)).Result;
                    return result.IsSuccess();
                }
            }

            result = Result.GetSuccessResult();
            return true;
        }

        public override async System.Threading.Tasks.Task<Result> DeviceWrite(object value)
        {
            if (DsiParameterData != null && !IsReadOnly)
            {
                // Receives the bit string built in EndEdit; a value that is not a string fails the
                // cast.
                return (await DsiParameterData.WriteAsync((string)value).AsResult(true));
            }

            return Result.GetSuccessResult();
        }

        public override void UpdateDataFromModel()
        {
            if (!IsDirty)
            {
                DisplayValue = DsiParameterData.Data.String;
                // The edit value is taken from the raw integer rather than the display string, so
                // the bit editor receives a number.
                EditValue = (ulong)DsiParameterData.Data.Value.Int64Value;
                IsDirty = false;
            }
        }
    }
}
