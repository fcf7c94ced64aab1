/*
 * Edits rich-text property values from a PropertyGrid through a modal dialog. EditValue sorts the
 * incoming value into three cases: a documented part, an RtfText, or a string. It then uses a
 * description-window manager service if one is registered, and falls back to a local RTFBox dialog
 * otherwise. With the local dialog, an accepted edit is written back into every selected component
 * when the grid passes an array of instances, or into the single value otherwise. The returned
 * object is what the grid stores as the new property value.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ZalveLia.Acf.Core.Authoring;
using Microsoft.VisualStudio.Shell;
using ZalveLia.Workbench.Aam.DescriptionWindow;

namespace ZalveLia.Workbench.RtfText
{/// <summary>
    /// Class RichTextBoxEditor.
    /// </summary>
    public class RichTextBoxEditor : UITypeEditor
    {
        /// <summary>
        /// Gets the edit style of the value editor for PropertyGrid.
        /// </summary>
        /// <param name="context">A PropertyDescriptorContext. It can extract information from the browsed component through its Instance property.</param>
        /// <returns>UITypeEditorEditStyle. The defaulted value is Modal.</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the grid show an ellipsis button that opens a dialog, not a drop-down.
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Returns the edited value for PropertyGrid.
        /// </summary>
        /// <param name="context">A PropertyDescriptorContext. It can extract information from the browsed component through its Instance property.</param>
        /// <param name="provider">An IServiceProvider.</param>
        /// <param name="value">The current value.</param>
        /// <returns>Object. Returns the edited value.</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without this service there is no grid to host a dialog, so value is returned
            // untouched.
            IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));  
            // Each cast yields null when value is not that type; the branches below test them in
            // turn.
            var documentedPart = value as IAcfDocumentedPart;
            RtfText tempRtfText = value as RtfText;
            string tempString = value as string;
            // check whether it is top level (when user first click the Property Grid magnifier)
            if (editorService != null)
            {
                // GetGlobalService returns null when no manager is registered, which selects the
                // local RTFBox path.
                var editor = Package.GetGlobalService(typeof(IWbDescriptionWindowManager)) as IWbDescriptionWindowManager;
                if (editor == null)
                {
                    var editorDialog = new RTFBox();
                    editorDialog.Text = context.PropertyDescriptor.DisplayName;
                    editorDialog.ReadOnly = context.PropertyDescriptor.IsReadOnly;
                    // With several components selected, their values may differ, so the dialog
                    // starts empty.
                    if (context.Instance is Array)
                    {
                        editorDialog.TextBox.Rtf = string.Empty;
                    }
                    else
                    {
                        // The RichTextBox Rtf setter throws ArgumentException for text that is not
                        // valid RTF; the catch then shows it as plain text instead.
                        try
                        {
                            // A plain string is wrapped in an RtfText whose callback assigns any
                            // change back to tempString.
                            if (tempRtfText != null)
                                editorDialog.TextBox.Rtf = tempRtfText.RtfTextString;
                            else if (tempString != null)
                                editorDialog.TextBox.Rtf = new RtfText(tempString, (string s) => tempString = s).RtfTextString; 
                            else
                                editorDialog.TextBox.Rtf = RtfText.ConvertToRtf(Convert.ToString(value));
                        }
                        catch (ArgumentException)
                        {
                            editorDialog.TextBox.Text = Convert.ToString(value);
                        }
                    }
                    // ShowDialog blocks until the dialog closes, so IsOK is read only after the
                    // user has finished.
                    editorService.ShowDialog(editorDialog);
                    if (editorDialog.IsOK)
                    {
                        if (context.Instance is Array)
                        {
                            var controls = context.Instance as object[];
                            var originalValues = new object[controls.Length];
                            for (int index = 0; index < controls.Length; index++)
                            {
                                PropertyDescriptorCollection descriptorCollection = TypeDescriptor.GetProperties(controls[index]);
                                // Each selected object is queried by the grid property's name,
                                // with a case-sensitive match.
                                PropertyDescriptor descriptor = descriptorCollection.Find(context.PropertyDescriptor.Name, false);
                                originalValues[index] = descriptor.GetValue(controls[index]);
                                // Only RtfText and string values are updated; a value of any other
                                // type is left as it was.
                                var originalRtfText = originalValues[index] as RtfText;
                                var originalString = originalValues[index] as string;
                                if (originalRtfText != null)
                                {
                                    try
                                    {
                                        // The existing RtfText object is assigned through its Text
                                        // property, so no SetValue call follows.
                                        originalRtfText.Text = editorDialog.TextBox.Rtf;
                                    }
                                    catch (ArgumentException) 
                                    {
                                        originalRtfText.Text = editorDialog.TextBox.Text;
                                    }
                                }
                                else if (originalString != null)
                                {
                                    try
                                    {
                                        // A new string is stored in the local array and then
                                        // written back through the descriptor.
                                        originalValues[index] = editorDialog.TextBox.Rtf;
                                    }
                                    catch (ArgumentException)
                                    {
                                        originalValues[index] = editorDialog.TextBox.Text;
                                    }
                                    // A string value cannot be changed where it sits, so the new
                                    // string is pushed back through the descriptor.
                                    descriptor.SetValue(controls[index], originalValues[index]);
                                }
                            }
                        }
                        else
                        {
                            // Single selection follows the same rules: RtfText is assigned in
                            // place, and a string is replaced.
                            if (tempRtfText != null)
                            {
                                try
                                {
                                    tempRtfText.Text = editorDialog.TextBox.Rtf;
                                }
                                catch (ArgumentException)
                                {
                                    tempRtfText.Text = editorDialog.TextBox.Text;
                                }
                            }
                            else if (tempString != null)
                            {
                                try
                                {
                                    // The new string becomes the return value, which the grid then
                                    // assigns to the property.
                                    value = editorDialog.TextBox.Rtf;
                                }
                                catch (ArgumentException)
                                {
                                    value = editorDialog.TextBox.Text;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (documentedPart != null)
                    { 
                        // The manager is given the documented part before it opens that part's
                        // Documentation.
                        editor.Documentation = documentedPart;
                        editor.ShowRtfDialog(documentedPart.Documentation);
                    }
                    // For an RtfText, the dialog's result is ignored and the same object is
                    // returned; for a string, the dialog's result becomes the new value.
                    if (tempRtfText != null)
                    {
                        editor.ShowRtfDialog(tempRtfText.RtfTextString);
                        value = tempRtfText;
                    }
                    else if (tempString != null)
                        value = editor.ShowRtfDialog(tempString);
                }
            }
            // Returns the original value when there is no editor service, when the dialog is
            // cancelled, or when the value matches none of the handled types.
            return value;
        }
    }
}
