using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using System.Windows.Navigation;

namespace SELDALOR.AboutBox
{
   /// <summary>
   /// Interaction logic for AboutBox.xaml
   /// </summary>
   public partial class AboutBox : NavigationWindow
   {
      public AboutBox()
      {
         InitializeComponent();
      }

      /// <summary>
      /// This function is called when key is pressed
      /// Need this to close the window when user hits the key ESC
      /// </summary>
      /// <param name="e"></param>
      protected override void OnPreviewKeyDown(KeyEventArgs e)
      {
         if (e.Key == Key.Escape)
         {
            this.Close();
            e.Handled = true;
         }
         // Base handling still runs after Escape, so other preview handlers see the key even once
         // the window has closed.
         base.OnPreviewKeyDown(e);
      }

      /// <summary>
      /// This method does nothing.  Called when a suppressed command is executed.
      /// </summary>
      /// <param name="sender">Object sender</param>
      /// <param name="e">executed routed event arguments</param>
      private void DoNothing(object sender, ExecutedRoutedEventArgs e)
      {
      }

      /// <summary>
      /// Called when left button is pressed, it is used to 
      /// drag window with left button.
      /// </summary>
      /// <param name="sender">Object sender</param>
      /// <param name="e">Mouse Button Event Arguments</param>
      private void NavigationWindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
      {
         // The window has no chrome because WindowStyle is None, so dragging anywhere on it is the
         // only way to move it.
         this.DragMove();
      }

      /// <summary>
      /// When user navigates to a new page, the HomePage.cs View doesn't have access to DataContext in its
      /// markup tags, but only in code behind. So we need to explicitly set the DataContext of HomePage.cs View to current DataContext.
      /// </summary>
      /// <param name="sender">NavigationWindow containing new pages</param>
      /// <param name="e">E</param>
      private void Frame_Navigated(object sender, NavigationEventArgs e)
      {
         ((System.Windows.FrameworkElement)(e.Content)).DataContext = this.DataContext;
      }
   }
}
