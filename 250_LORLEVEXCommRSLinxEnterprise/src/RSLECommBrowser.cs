using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LORLEVEX.Utilities;

namespace LORLEVEX.Comm.RSLinxEnterprise
{
    public class RSLECommBrowser : CommBrowser, IConfigure
    {

        internal const string s_MenuText = "RSLinx Enterprise";
        public override string MenuText { get { return s_MenuText; } }

        /// <summary>
        /// This method opens a form in modal mode for the browser and returns the Connection Path.
        /// </summary>
        /// <param name="parentWindow">The parent window handle.</param>
        /// <param name="itemDependencyDictionary">The dictionary of Key:BrowserItemDependency where the Key is the main dependendent item.  Use a constant defined in BrowserItemDependencyVariable class.</param>
        public override Response<string> Browse(IWin32Window parentWindow, Dictionary<string, BrowserItemDependency> itemDependencyDictionary)
        {
            // Dependencies are registered on the base first, because NavigateForm reads
            // ItemSelectedDependencyDictionary from this instance.
            base.AddDependencyDictionary(itemDependencyDictionary);
            return Browse(parentWindow, (TaskToken)null);
        }

        /// <summary>
        /// This method begins browsing for the item and returns the Response
        /// </summary>
        /// <param name="parentWindow">The parent window handle.  </param>
        public override Response<string> Browse(IWin32Window parentWindow, TaskToken token = null)
        {
            Result res;
            string path = string.Empty;
            // The using block disposes the form, along with its browser control, on both the OK
            // and Cancel paths.
            using ( var navigateForm = new NavigateForm(this))
            {
               
                // Show the form as a modal dialog and determine if DialogResult = OK.
                if (navigateForm.ShowDialog(parentWindow) == DialogResult.OK)
                {
                    // Read the contents 
                    path = navigateForm.ConnectionPath;
                    res = Result.GetSuccessResult();
                    return new Response<string>((object)null, res, path, DateTime.UtcNow);
                }
                else
                {
                    // Closing in any way other than OK counts as a cancel, and the path stays
                    // empty.
                    res = Result.GetCancelResult();
                    return new Response<string>((object)null, res, path, DateTime.UtcNow);
                }
            }
            
        }

        public override IEmbeddedPanel CreateEmbeddedPanel()
        {
            return new WpfEmbeddedPanel();
        }

        public override CommConnection CreateComm()
        {
            return new RSLECommConnection();
        }

        /// <summary>
        /// Configuration is not supported, so any call throws.
        /// </summary>
        public void LaunchConfig(IntPtr hwnd)
        {
            throw new NotSupportedException();
        }
    }
}
