using System;
using System.ComponentModel;
using System.Windows;
using System.Diagnostics;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// This class provides a wrapper to the DesignerProperties.GetIsInDesignMode method 
    /// to smooth out some issues caused by design mode not having a parent.
    /// </summary>
    public static class WpfDesign
    {
        /// <summary>
        /// This is evaluated once, when the type is initialized, so later checks never query the
        /// process again.
        /// </summary>
        private static readonly bool s_IsInDesignMode = GetIsDesignMode();
        private static bool GetIsDesignMode()
        {
            // If we're running under VisualStudio we are obviously in Design Mode.
            bool isDesignMode = (Boolean)DependencyPropertyDescriptor.FromProperty(DesignerProperties.IsInDesignModeProperty, typeof(FrameworkElement)).Metadata.DefaultValue;

            if (!isDesignMode)
            {
                // This is a fallback for designer sessions where the metadata default was not
                // changed. Any process whose name starts with "devenv" counts as design mode.
                if (Process.GetCurrentProcess().ProcessName.StartsWith("devenv", StringComparison.OrdinalIgnoreCase))
                {
                    isDesignMode = true;
                }
            }

            return isDesignMode;
        }

        
        public static Boolean IsDesignMode { get { return s_IsInDesignMode; } }
    }
}
