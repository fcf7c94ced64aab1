/*
 * Lets a property grid edit a value by picking it from a TagListControl shown as a drop-down.
 * EditValue hosts the control as a borderless, non-top-level form, preselects the current value's
 * text, and blocks in DropDownControl until the drop-down closes. Closing the control also closes
 * the drop-down through selector_Closed. The result is whatever the control reports as
 * SelectedItem at that point.
 */
namespace JALROTIX.CommonLibrary.Designtime
{
    using System.Drawing.Design;
    using System;
    using System.Windows.Forms.Design;
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;

    public class TagListEditor : UITypeEditor
    {
         /// <summary>
         /// Kept so that selector_Closed can close the drop-down; it is overwritten on each
         /// EditValue call.
         /// </summary>
         private IWindowsFormsEditorService m_EditorSvc = null;
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a provider or an editor service, the value comes back unchanged.
            if (provider == null)
                return value;

            m_EditorSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (m_EditorSvc == null) 
                return value;
            TagListControl selector = new TagListControl();           
            selector.TopLevel = false;
            selector.Dock = DockStyle.Fill;
            selector.FormBorderStyle = FormBorderStyle.None;
            selector.Size = new Size(200, 140);           
            selector.SelectedItem = value == null ? string.Empty : value.ToString();
            selector.Closed += new EventHandler(selector_Closed);
            m_EditorSvc.DropDownControl(selector);
            return selector.SelectedItem;
        }

        private void selector_Closed(object sender, EventArgs e)
        {           
            if (m_EditorSvc != null)
                m_EditorSvc.CloseDropDown();
        }
    }   

   

}
