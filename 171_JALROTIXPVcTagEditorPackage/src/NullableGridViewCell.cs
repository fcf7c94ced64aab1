/*
 * Supplies DataGridView cell types that read other cells in their own row while formatting and
 * make themselves editable or read-only based on what they find. The text cells blank themselves
 * and turn light gray when the row's Type column maps through DataTypes.FromDesc to Boolean or
 * String. The state text cell also requires the row's Scaling column to be true. The check-box
 * cell shows unchecked and gray for those same types, and the combo-box cell locks itself when the
 * row's AccType text equals the Read resource string. Because this check runs on each format, a
 * change to Type, Scaling or AccType takes effect the next time the cell is formatted.
 */
using JALROTIX.PVcTagEditorPackage.VM;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JALROTIX.PVcTagEditorPackage
{
    class NullableGridViewCell : DataGridViewTextBoxCell
    {
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            // Index is -1 for a shared row, where per-row cell state isn't available, so
            // formatting falls back to the base unchanged.
            if(this.OwningRow.Index == -1)
            {
                return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
            }
            // The grid must have a column named "Type", and its value is cast directly to string.
            string type = (string)this.OwningRow.Cells["Type"].Value;
            if (((DataTypes.FromDesc(type) == DataType.Boolean) || (DataTypes.FromDesc(type) == DataType.String)))
            {
                // ReadOnly is set again on every format, so the cell unlocks if the row's Type
                // later changes to another type.
                this.ReadOnly = true;
                cellStyle.BackColor = Color.LightGray;
                // A single space is shown in place of the stored value, and the stored value
                // itself is not changed.
                return " ";
            }
            else
            {
                this.ReadOnly = false;
                return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
            }
        }
    }

    class StateTextBoxGridViewCell : DataGridViewTextBoxCell
    {
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            // Shared rows (Index -1) are formatted by the base, as in NullableGridViewCell.
            if (this.OwningRow.Index == -1)
            {
                return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
            }
            string type = (string)this.OwningRow.Cells["Type"].Value;
            if((DataTypes.FromDesc(type) == DataType.Boolean) || (DataTypes.FromDesc(type) == DataType.String))
            {
                this.ReadOnly = true;
                cellStyle.BackColor = Color.LightGray;
                return " ";
            }

            // Reached only for types other than Boolean and String; the Scaling cell's value is
            // unboxed straight to bool.
            bool scale = (bool)this.OwningRow.Cells["Scaling"].Value;
            if (scale)
            {
                this.ReadOnly = false;
                return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
            }
            else
            {
                // With Scaling off, the value is hidden and locked in the same way as for Boolean
                // or String types.
                this.ReadOnly = true;
                cellStyle.BackColor = Color.LightGray;
                return " ";
            }
        }
    }

    class StateCheckBoxGridViewCell : DataGridViewCheckBoxCell
    {
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            if (this.OwningRow.Index == -1)
            {
                return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
            }
            string type = (string)this.OwningRow.Cells["Type"].Value;
            if ((DataTypes.FromDesc(type) == DataType.Boolean) || (DataTypes.FromDesc(type) == DataType.String))
            {
                this.ReadOnly = true;
                // Only the local parameter is replaced, so the box draws unchecked while the
                // stored cell value stays as it was.
                value = false;
                cellStyle.BackColor = Color.LightGray;
            }
            else
            {
                this.ReadOnly = false;
            }
            // Both branches format through the base, unlike the text cells, which return a blank
            // for locked rows.
            return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }
    }

    class StateComboBoxGridViewCell : DataGridViewComboBoxCell
    {
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            if (this.OwningRow.Index == -1)
            {
                return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
            }
            string accType = (string)this.OwningRow.Cells["AccType"].Value;
            // Compared with the resource text, so the lock applies only when the AccType cell
            // holds exactly that string.
            if (accType == PVcTagEditorPackage.PVcTagEditorPkgStrRes.Read)
            {
                this.ReadOnly = true;
                cellStyle.BackColor = Color.LightGray;
            }
            else
            {
                this.ReadOnly = false;
            }
            // The value is still formatted normally; only whether it can be edited and its back
            // color change.
            return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }
    }

}
