/*
 * Shows a popup from the control's template while the mouse is over the control, and keeps it open
 * while a context menu is open. When the menu closes, the popup stays open only if the pointer is
 * over the popup's content. The popup is looked up in the Loaded handler, so the mouse and menu
 * handlers depend on the template having been applied and Loaded having run first.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ZalveLia.Workbench.Controls;

namespace ZalveLia.Workbench.DependencyTree.UI
{
    public class ComplexValueControl : ContentControl
    {
        static ComplexValueControl()
        {
            // Makes style lookup use this type as its key, so the theme template for
            // ComplexValueControl is applied; that template must contain an element named
            // PART_Popup.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ComplexValueControl), new FrameworkPropertyMetadata(typeof(ComplexValueControl)));
        }
        public ComplexValueControl()
        {
            MouseEnter += new MouseEventHandler(ComplexValueControl_MouseEnter);
            MouseLeave += new MouseEventHandler(ComplexValueControl_MouseLeave);
            ContextMenuOpening += new ContextMenuEventHandler(ComplexValueControl_ContextMenuOpening);
            ContextMenuClosing += new ContextMenuEventHandler(ComplexValueControl_ContextMenuClosing);
            Loaded += new RoutedEventHandler(ComplexValueControl_Loaded);
        }

        /// <summary>
        /// Popup taken from the template at load time; every mouse and context-menu handler below
        /// dereferences it.
        /// </summary>
        Popup _popup;

        private void ComplexValueControl_Loaded(object sender, RoutedEventArgs e)
        {
            _popup = (Popup)Template.FindName("PART_Popup", this);
        }

        private void ComplexValueControl_MouseEnter(object sender, MouseEventArgs e)
        {
            _popup.IsOpen = true;
        }

        private void ComplexValueControl_MouseLeave(object sender, MouseEventArgs e)
        {
            // Moving the pointer onto a context menu opened over the popup raises MouseLeave, and
            // the popup must not vanish under that menu.
            if (!_isContextMenu)
            {
                _popup.IsOpen = false;
            }
        }

        /// <summary>
        /// True from ContextMenuOpening until ContextMenuClosing, and read only by the MouseLeave
        /// handler.
        /// </summary>
        bool _isContextMenu;

        private void ComplexValueControl_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            _isContextMenu = true;
        }

        private void ComplexValueControl_ContextMenuClosing(object sender, ContextMenuEventArgs e)
        {
            _isContextMenu = false;
            // The rectangle is the popup child's bounds at the popup origin. For a 200x100 child,
            // a pointer at (250,40) lies outside it and the popup closes, while (50,40) keeps it
            // open.
            Point position = Mouse.GetPosition(_popup);
            FrameworkElement frameworkElement = (FrameworkElement)_popup.Child;
            Rect rect = new Rect(0, 0, frameworkElement.ActualWidth, frameworkElement.ActualHeight);
            if (!rect.Contains(position))
            {
                _popup.IsOpen = false;
            }
        }

    }
}
