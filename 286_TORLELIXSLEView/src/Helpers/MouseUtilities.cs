using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TORLELIX.SLE.View.Helpers
{
    public class MouseUtilities
    {
        struct Win32Point
        {
            public Int32 X;
            public Int32 Y;
        };

        /// <summary>
        /// Win32 is used for the cursor position because WPF's Mouse.GetPosition is not updated
        /// during a drag-and-drop operation.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        static extern bool GetCursorPos(ref Win32Point pt);

        /// <summary>
        /// Get the current mouse position. This method seeks the location of  
        /// the mouse pointer relative to the supplied control or visual interface. 
        /// </summary>
        /// <param name="relativeTo">Control on which the mouse pointer should be positioned relative to.</param>
        /// <returns></returns>
        public static Point GetMousePosition(Visual relativeTo)
        {
            if (relativeTo == null)
            {
                throw new System.ArgumentNullException();
            }

            Win32Point mouse;
            mouse = new Win32Point();
            GetCursorPos(ref mouse);
            // Throws if relativeTo is not connected to a presentation source, for example before
            // it is shown.
            return relativeTo.PointFromScreen(new Point(( double )mouse.X, ( double )mouse.Y));
        }
    }
}
