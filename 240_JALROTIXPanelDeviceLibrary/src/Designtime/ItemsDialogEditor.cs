using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace JALROTIX.PanelDeviceLibrary.Designtime
{
    /// <summary>
    /// Property-grid editor for a control's list of items (states, pens, needles): opens the list's
    /// dialog on the value, which writes the edited items back into it when the dialog closes
    /// without Cancel.
    /// </summary>
    public abstract class ItemsDialogEditor<T> : UITypeEditor where T : class
    {
        protected abstract Form CreateDialog(T items);

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            T items = value as T;
            if (items == null)
            {
                return value;
            }
            using (Form dialog = CreateDialog(items))
            {
                IWindowsFormsEditorService editorService = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                if (editorService != null)
                {
                    editorService.ShowDialog(dialog);
                }
                else
                {
                    dialog.ShowDialog();
                }
            }
            return items;
        }
    }
}
