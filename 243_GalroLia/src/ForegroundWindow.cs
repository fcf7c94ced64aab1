using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GalroLia
{
   /// <summary>
   /// Returns the foreground window through the IWin32Window interface so that
   /// modal wizards are parented properly.
   /// </summary>
   public class ForegroundWindow : IWin32Window
   {
         private static ForegroundWindow _window = new ForegroundWindow();
         // P/Invoke declaration for GetForegroundWindow    
         [DllImport("user32.dll")]
         private static extern IntPtr GetForegroundWindow();

         /// <summary>
         /// One shared instance serves every caller; the handle is read anew on each access, not
         /// captured when the instance is made.
         /// </summary>
         public static IWin32Window Instance
         {
             get { return _window; }
         }
 
         IntPtr IWin32Window.Handle  
         {    
             // Whatever window is in the foreground at the moment the dialog reads the handle
             // becomes its owner, which may belong to another process.
             get { return GetForegroundWindow(); }    
         }
         /// <summary>
         /// Hides the default constructor to prevent the creation of an instance of the class.
         /// </summary>
         private ForegroundWindow() { } 
    }
}
