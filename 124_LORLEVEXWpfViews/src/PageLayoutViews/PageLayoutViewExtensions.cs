namespace LORLEVEX.WpfViews.PageLayoutViews
{
    using System.Windows;
    using LORLEVEX.WpfViews.BaseTypes;

    /// <summary>
    /// Class containing SetIsReadOnly extension entry points for PageLayoutView.
    /// </summary>
    public static class PageLayoutViewExtensions
    {
        /// <summary>
        /// Sets the ReadOnly view.
        /// </summary>
        /// <param name="componentUserControl">The component user control.</param>
        public static void EnableReadOnlyView(this object componentUserControl)
        {
            // Objects that do not implement IReadOnly are silently ignored.
            SafeSetIsReadOnly(componentUserControl, true);
        }

        /// <summary>
        /// Sets the Edit view.
        /// </summary>
        /// <param name="componentUserControl">The component user control.</param>
        public static void EnableEditView(this object componentUserControl)
        {
            SafeSetIsReadOnly(componentUserControl, false);
        }

        /// <summary>
        /// Sets if the control is ReadOnly.
        /// </summary>
        /// <param name="componentUserControl">The component user control.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public static void SafeSetIsReadOnly(this object componentUserControl, bool value)
        {
            // Works on any object, so callers can pass content that may or may not support
            // read-only mode, or null, with no type check.
            var readOnlyView = componentUserControl as IReadOnly;

            // A null or non-IReadOnly argument is a no-op, not an error.
            if (readOnlyView != null)
            {
                readOnlyView.IsReadOnly = value;
            }
        }
    }
}
