using System;
using System.Windows.Forms;

namespace TorvaZa.ActivationNotifier
{
   //Implements the IHelp interface to provide method to determine if help is available,
   //and to show the help system.
   public class Help : IHelp
   {
      #region IHelp Implementation

      public string HelpTopic
         {
         get;
         private set;
         }


      public Help(string helpTopic)
         {
         this.HelpTopic = helpTopic;
         }

      private string GetHelpDirectory()
         {
         string help = System.IO.Path.Combine(
             Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles),
             "Fenlevio\\Help\\FTA\\Help\\");

         // Culture names like "en-US" reduce to "en"; an invariant culture has an empty name, so
         // Substring(0, 2) throws there.
         string locale = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
         //keep only the two letter language code
         locale = locale.Substring(0, 2);
         help += locale;

         return help;
         }


      /// <summary>
      /// Built fresh on each read from the current thread culture, so a culture change moves the
      /// lookup to another language folder.
      /// </summary>
      private string HelpFile
         {
         get
            {
            return GetHelpDirectory() + 
               @"\" + 
               this.HelpTopic;
            }
         } //end HelpFile


      public bool IsHelpAvailable()
         {
         return System.IO.File.Exists(HelpFile);
         }
      

      //Displays the chm
      public void Show()
         {
         // With no file for the current language nothing is shown at all; there is no fallback
         // language.
         if (!IsHelpAvailable()) return;

         string HelpFile = this.HelpFile;
         // The working directory is moved to the help folder before opening it, which changes it
         // for the whole process.
         System.IO.Directory.SetCurrentDirectory(System.IO.Path.GetDirectoryName(HelpFile));

         System.Windows.Forms.Help.ShowHelp(null, HelpFile);
         }

      #endregion
   }
}
