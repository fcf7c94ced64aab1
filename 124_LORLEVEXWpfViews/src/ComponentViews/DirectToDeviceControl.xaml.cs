/*
 * Shows a drop-down button whose popup lists the operation manager's operations. Each click
 * toggles the popup. Opening it sets the border width, and the first opening widens it to 1.3
 * times its measured width.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.OperationComponents;
using LORLEVEX.Utilities.EventAggregator;

namespace LORLEVEX.WpfViews.ComponentViews
{
    public partial class DirectToDeviceControl
    {
        /// <summary>
        /// Set after the first opening, so the widening is applied only once.
        /// </summary>
        private bool m_alreadySetWidth;
        private IOperationManager m_manager;
        private bool m_isOpen;

        public bool IsToggleButtonOpen
        {
            get
            {
                return DirectToDevicePopup.IsDropDownOpen;
            }
            private set
            {
                m_isOpen = value;
                RaisePropertyChanged("IsToggleButtonOpen");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectToDeviceControl"/> class.
        /// </summary>
        /// <param name="manager">The manager for operations.</param>
        /// <param name="eventScopes">Event scopes.</param>
        /// <param name="frameworkModalEventScope">Dialog event scope.</param>
        public DirectToDeviceControl(IOperationManager manager, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            InitializeComponent();
            EventScopes = eventScopes;
            FrameworkModalEventScope = frameworkModalEventScope;
            
            DataContext = this;

            m_manager = manager;
            
            // With no manager the list gets no ItemsSource and stays empty.
            if (m_manager != null)
            {
                DirectToDeviceList.ItemsSource = m_manager.Operations;
            }
        }

        private void DirectToDeviceButton_Click(object sender, RoutedEventArgs e)
        {
            DirectToDevicePopup.IsDropDownOpen = !DirectToDevicePopup.IsDropDownOpen;

            if (DirectToDevicePopup.IsDropDownOpen)
            {
                MainPopupBorder.Width = SetPopupWidth();
                m_alreadySetWidth = true;
            }
        }

        /// <summary>
        /// For example, a border measuring 200 becomes 260 on the first opening. Later openings
        /// keep whatever width it measures then.
        /// </summary>
        private double SetPopupWidth()
        {
            if (m_alreadySetWidth)
            {
                return MainPopupBorder.ActualWidth;
            }

            return MainPopupBorder.ActualWidth*1.3;

        }
    }
}
