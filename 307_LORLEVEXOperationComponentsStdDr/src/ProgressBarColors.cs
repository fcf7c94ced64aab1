/*
 * Loads the success, failure and workflow progress brushes from the result view style dictionary
 * by key. Each getter reloads the dictionary, looks up the key exposed by the matching property,
 * and freezes the brush before returning it.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace LORLEVEX.OperationComponents.StdDrive
{
  public static class ProgressBarColors
  {
    public static string SuccessProgressIndicatorBrush
    {
      get { return "SuccessProgressIndicatorBrush"; }
    }
    public static string FailureProgressIndicatorBrush
    {
      get { return "FailureProgressIndicatorBrush"; }
    }
    public static string WorkflowProgressIndicatorBrush
    {
      get { return "WorkflowProgressIndicatorBrush"; }
    }
    public static Brush GetSuccessBrush()
    {
      var dictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/LORLEVEX.OperationComponents;component/Presentation/Styles/ResultViewStyle.xaml", UriKind.Relative));
      // The key must exist in the dictionary and hold a Brush, or the cast or the Freeze call
      // throws.
      var brush = (Brush)dictionary[SuccessProgressIndicatorBrush];
      // Freezing makes the brush read-only and usable from threads other than the one that created
      // it.
      brush.Freeze();
      return brush;
    }
    public static Brush GetFailureBrush()
    {
      var dictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/LORLEVEX.OperationComponents;component/Presentation/Styles/ResultViewStyle.xaml", UriKind.Relative));
      var brush = (Brush)dictionary[FailureProgressIndicatorBrush];
      brush.Freeze();
      return brush;
    }
    public static Brush GetWorkflowBrush()
    {
      var dictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/LORLEVEX.OperationComponents;component/Presentation/Styles/ResultViewStyle.xaml", UriKind.Relative));
      var brush = (Brush)dictionary[WorkflowProgressIndicatorBrush];
      brush.Freeze();
      return brush;
    }
  }
}
