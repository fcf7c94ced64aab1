/*
 * Static shortcuts for modal message and input dialogs. Every ShowMessage variant funnels into one
 * call that builds a PromptForm, shows it modally and returns the button chosen. The Warning,
 * Exclamation, OK/Cancel and Delete/Cancel helpers only fix the icon, buttons and default button,
 * and fall back to a fixed title when none is given.
 */
using System.Windows.Forms;
using ixmeRex.Utility;

namespace ixmeRex.Common
{
   public static  class UIServices
   {
      /// <summary>
      /// This title is used by every overload that takes no title argument.
      /// </summary>
      private const string defaultTitle="telvoTor";

      public static PromptFormButton ShowMessage(string message, string title,
         PromptFormButtonConfig buttonConfig, PromptFormIcon icon, PromptFormButton defaultButton)
      {
         PromptForm dlg = new PromptForm(message, title, buttonConfig, icon,defaultButton);
         dlg.ShowDialog();

         // Action is read after ShowDialog returns, so it holds the button that closed the dialog.
         return dlg.Action;
      }

      public static PromptFormButton ShowMessage(string message, 
         PromptFormButtonConfig buttonConfig, PromptFormIcon icon, PromptFormButton defaultButton)
      {
         PromptForm dlg = new PromptForm(message, defaultTitle, buttonConfig, icon,defaultButton);
         dlg.ShowDialog();

         return dlg.Action;
      }

      public static void ShowMessage(string message)
       {

         // With only an Ok button the result carries no choice, so it is discarded.
         PromptFormButton action = ShowMessage(message,defaultTitle,PromptFormButtonConfig.Ok,
            PromptFormIcon.Info,PromptFormButton.Ok);
      }

       public static void ShowMessage(string message,PromptFormIcon icon)
       {

         PromptFormButton action = ShowMessage(message,defaultTitle,PromptFormButtonConfig.Ok,
            icon, PromptFormButton.Ok);
      }

      public static void ShowMessage(string message, string title)
      {
          PromptFormButton action = ShowMessage(message, title, PromptFormButtonConfig.Ok,
             PromptFormIcon.Info, PromptFormButton.Ok);
      }

      #region ShowMessageXxx and ShowInputformXxx
         /// <summary>
         /// The Warning and Exclamation helpers differ from ShowMessage only in icon; their result
         /// is discarded because Ok is the only button.
         /// </summary>
         public static void ShowMessageWarning(string message, string title)
         {
            PromptFormButton action = ShowMessage(message, title, PromptFormButtonConfig.Ok,
               PromptFormIcon.Warning, PromptFormButton.Ok);
         }

         public static void ShowMessageWarning(string message)
         {
            PromptFormButton action = ShowMessage(message, defaultTitle, PromptFormButtonConfig.Ok,
               PromptFormIcon.Warning, PromptFormButton.Ok);
         }

         public static void ShowMessageExclamation(string message, string title)
         {
            PromptFormButton action = ShowMessage(message, title, PromptFormButtonConfig.Ok,
               PromptFormIcon.Exclamation, PromptFormButton.Ok);
         }

         public static void ShowMessageExclamation(string message)
         {
            PromptFormButton action = ShowMessage(message,defaultTitle,PromptFormButtonConfig.Ok,
               PromptFormIcon.Exclamation,PromptFormButton.Ok);
         }

         public static bool ShowMessageOKCancel(string message, string title)
         {
            // Cancel is the default button. Only an Action of Ok yields true; any other Action,
            // including the default Cancel, yields false.
            PromptFormButton action = ShowMessage(message,title,PromptFormButtonConfig.OkCancel,
                PromptFormIcon.Info, PromptFormButton.Cancel);

            return action == PromptFormButton.Ok;
         }

         public static bool ShowMessageOKCancel(string message)
         {
            PromptFormButton action = ShowMessage(message,defaultTitle,PromptFormButtonConfig.OkCancel,
               PromptFormIcon.Info,PromptFormButton.Cancel);

            return action == PromptFormButton.Ok;
         }

         public static bool ShowMessageOKCancel(string message,string title,
            PromptFormIcon icon)
         {
            PromptFormButton action = ShowMessage(message,title, PromptFormButtonConfig.OkCancel,
               icon,PromptFormButton.Cancel);

            return action == PromptFormButton.Ok;
         }

          public static bool ShowMessageDeleteCancel(string message)
         {
            // This follows the same pattern with Delete as the confirming button: it returns true
            // only when Delete was chosen.
            PromptFormButton action = ShowMessage(message, defaultTitle, PromptFormButtonConfig.DeleteCancel,
                  PromptFormIcon.Question, PromptFormButton.Cancel);

            return (action == PromptFormButton.Delete);
         }

         /// <summary>
         /// value is both the initial text handed to InputForm and the place EnteredValue is
         /// written back, but only when the user chooses Ok. On any other button it stays unchanged
         /// and false is returned.
         /// </summary>
         public static bool ShowInputForm(string message,string title, ref string value)
         {
            InputForm dlg = new InputForm(message,title,value);
            dlg.ShowDialog();

            if (dlg.Action == PromptFormButton.Ok)
            {
               value=dlg.EnteredValue;
               return true;
            }
            else
               return false;
         }
         #endregion
   }
}
