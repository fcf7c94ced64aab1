/*
 * Edits a string image-path property in the designer property grid through a modal dialog.
 * EditValue passes the current path to one of two pickers, chosen by a value from the global data
 * service. When GetCurrentApplicationSeries leaves its ref argument at zero, the WinForms
 * ImageEditorDialog is shown; otherwise ImageEditorCategories opens the WPF symbol picker. The
 * picked path becomes the new value, and the original value is returned whenever nothing is
 * picked.
 */
using System;

using System.Windows.Forms;
using System.Windows.Forms.Design;

using JALROTIX.PVcGlobalDataService.Interfaces;
using System.ComponentModel;
using System.Drawing.Design;

namespace JALROTIX.PanelDeviceLibrary.Designtime
{    
    public class ImageEditor : UITypeEditor
    {
        /// <summary>
        /// Override this method to specify the editing style 
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the property grid show an ellipsis button that calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Override this method to use the dialog to edit the value.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Stays empty for a null value, so both pickers start with no previous selection.
            string passtring = string.Empty;

            //Check whether passed arguments are valid.
            if (value != null)

            {
                // Values that are not exact strings are returned unchanged, and no dialog opens.
                if (value.GetType() != typeof(String))
                {
                    return value;
                }
                else
                {
                    passtring = value as string;
                }

            }

            //Get the global data service
            IPVcGlobalDataService globalDataService = (IPVcGlobalDataService)context.GetService(typeof(SPVcGlobalDataService));
            if (globalDataService != null)
            {
                // Filled in by the call below: zero selects the ImageEditorDialog path, and any
                // other value uses the category picker.
                int inSharedProjectMode = 0;
                globalDataService.GetCurrentApplicationSeries(ref inSharedProjectMode);
                if (inSharedProjectMode == 0)
                {
                    //image editor dialog
                    using (ImageEditorDialog ImageEditorDialog = new ImageEditorDialog(passtring, globalDataService))
                    {
                        if (ImageEditorDialog.ShowDialog() == DialogResult.OK)
                        {
                            string result = ImageEditorDialog.Result;
                            ImageEditorDialog.Dispose();
                            return result;
                        }
                        else
                        {
                            ImageEditorDialog.Dispose();
                        }
                    }
                }
                else
                {
                    string imagepath;
                    var isOk = ImageEditorCategories.GetImagepathFromImageEditor(passtring, globalDataService, out imagepath);
                    if (isOk)
                    {
                        return imagepath;
                    }
                }
            }

            // Reached on cancel, on a failed category pick, or when the service is unavailable, so
            // the property keeps its old value.
            return value;
        }               
    }
}
