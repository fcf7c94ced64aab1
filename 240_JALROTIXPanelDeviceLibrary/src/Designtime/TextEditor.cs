using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using JALROTIX.PVcCommonLibrary.Designtime;

namespace JALROTIX.PanelDeviceLibrary.Designtime
{
    /// <summary>
    /// Editor used to edit System.String
    /// </summary>
    public class TextEditor : UITypeEditor
    {
        /// <summary>
        /// Overrides <see cref="UITypeEditor.GetEditStyle(ITypeDescriptorContext)"/>.
        /// Indicate that we want a modal dialog.
        /// </summary>
        /// <param name="context">ITypeDescriptorContext</param>
        /// <returns>Modal UITypeEditorEditStyle</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Overrides <see cref="UITypeEditor.EditValue(ITypeDescriptorContext,IServiceProvider,object)"/>.
        /// Shows a modal dialog in which the user can edit text.
        /// </summary>
        /// <param name="context">String property</param>
        /// <returns>Modified property value</returns>
        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            // Non-string values are handed back untouched, so the dialog only ever edits text; a
            // null value still opens the dialog with no starting text.
            if (value != null && (value.GetType() != typeof(System.String)))
            {
                return value;
            }

			TextDialog dlg = new TextDialog(value as string);
            // The dialog is disposed on both paths; returning the original value on Cancel leaves
            // the property unchanged.
            if(dlg.ShowDialog() == DialogResult.OK)
            {
                string txt = dlg.Result;
                dlg.Dispose();
                return txt;
            }

            dlg.Dispose();
            return value;
		}
    }
}
