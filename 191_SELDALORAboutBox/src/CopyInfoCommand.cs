using System;
using System.Windows.Input;

namespace SELDALOR.AboutBox
{
   /// <summary>
   /// The about box's "Copy information" link: copies the product and component text of its view
   /// model to the clipboard.
   /// </summary>
   public class CopyInfoCommand : ICommand
   {
      private readonly AboutBoxViewModel _viewModel;

      public CopyInfoCommand(AboutBoxViewModel viewModel)
      {
         _viewModel = viewModel;
      }

      public event EventHandler CanExecuteChanged { add { } remove { } }

      public bool CanExecute(object parameter)
      {
         return true;
      }

      public void Execute(object parameter)
      {
         _viewModel.CopyInfo();
      }
   }
}
