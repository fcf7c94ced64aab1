using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PVcGlobalDataService.Interfaces;

namespace JALROTIX.PanelDeviceLibrary.Designtime
{
    /// <summary>
    /// Editor used to edit System.String containing variables
    /// </summary>
    public class VariableTextEditor : UITypeEditor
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
        /// Shows a modal dialog in which the user can edit text and insert tags.
        /// </summary>
        /// <param name="context">String property</param>
        /// <returns>Modified property value</returns>
        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            string displayValue = String.Empty;
            if (value != null)
            {
                // Any value that is not a string is returned as it came, without showing the
                // dialog.
                if (value.GetType() != typeof(string))
                {
                    return value;
                }
                displayValue = value as string;
            }

            // Without the global data service the dialog still opens, but with an empty tag list
            // to insert from.
            IPVcGlobalDataService gds = context.GetService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
            List<string> taglist;
            if (gds != null)
            {
                gds.GetTagList(out taglist);
            }
            else
            {
                taglist = new List<string>();
            }

            VariableTextDialog dlg = new VariableTextDialog(displayValue, taglist);
            // The property's display name is passed to the dialog only when the grid supplies a
            // descriptor.
            if (context.PropertyDescriptor != null)
            {
                dlg.SetText(context.PropertyDescriptor.DisplayName);
            }
            // On OK the edited text replaces the value; on Cancel the original value is returned
            // unchanged.
            if (dlg.ShowDialog() == DialogResult.OK)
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
