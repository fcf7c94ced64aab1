namespace LORLEVEX.OperationComponents
{
    using System;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Provides the brushes used by the progress bars.
    /// </summary>
    public static class ProgressBarColors
    {
        /// <summary>
        /// The style dictionary that holds the progress brushes.
        /// </summary>
        const string ResultViewStyleUri = "/LORLEVEX.OperationComponents;component/Presentation/Styles/ResultViewStyle.xaml";

        /// <summary>
        /// Gets the resource key of the success brush.
        /// </summary>
        public static string SuccessProgressIndicatorBrush
        {
            get
            {
                return "SuccessProgressIndicatorBrush";
            }
        }

        /// <summary>
        /// Gets the resource key of the failure brush.
        /// </summary>
        public static string FailureProgressIndicatorBrush
        {
            get
            {
                return "FailureProgressIndicatorBrush";
            }
        }

        /// <summary>
        /// Gets the resource key of the workflow brush.
        /// </summary>
        public static string WorkflowProgressIndicatorBrush
        {
            get
            {
                return "WorkflowProgressIndicatorBrush";
            }
        }

        /// <summary>
        /// Gets the frozen success brush.
        /// </summary>
        public static Brush GetSuccessBrush()
        {
            return GetBrush(SuccessProgressIndicatorBrush);
        }

        /// <summary>
        /// Gets the frozen failure brush.
        /// </summary>
        public static Brush GetFailureBrush()
        {
            return GetBrush(FailureProgressIndicatorBrush);
        }

        /// <summary>
        /// Gets the frozen workflow brush.
        /// </summary>
        public static Brush GetWorkflowBrush()
        {
            return GetBrush(WorkflowProgressIndicatorBrush);
        }

        /// <summary>
        /// Loads a brush from the style dictionary and freezes it.
        /// </summary>
        /// <param name="key">The resource key.</param>
        static Brush GetBrush(string key)
        {
            // The dictionary is loaded again on every call, so each call returns a separate brush
            // instance.
            var styles = (ResourceDictionary)Application.LoadComponent(new Uri(ResultViewStyleUri, UriKind.Relative));
            var brush = (Brush)styles[key];
            // A frozen brush is read-only and can be used across threads and shared between view
            // models.
            brush.Freeze();
            return brush;
        }
    }
}
