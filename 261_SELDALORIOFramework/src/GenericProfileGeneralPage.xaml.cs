/*
 * Code-behind for the WPF general page; it only hooks the hosting container's online status event
 * in the constructor and unhooks it in Dispose.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Interaction logic for GenericProfileGeneralPage.xaml
    /// </summary>
    internal partial class GenericProfileGeneralPage : IDisposable
    {
        #region Constructors
        public GenericProfileGeneralPage(WPFControlContainer wpfContainer)
        {
            InitializeComponent();

            _wpfContainer = wpfContainer;

            if (wpfContainer != null)
            {
                // Removing first keeps at most one subscription for this instance.
                _wpfContainer.OnlineStatusChanged -= OnlineStatusChanged;
                _wpfContainer.OnlineStatusChanged += OnlineStatusChanged;
            }
           
        }
        #endregion

        #region To react to device connection state
        private void OnlineStatusChanged(object sender, OnlineStateChangeEventArgs onlineStateChangeEventArgs)
        {
        }
        #endregion                

        #region IDispose implementation

        public void Dispose()
        {
            if (_wpfContainer != null)
            {
                // Releases the container event's reference to this page; a null container was
                // never subscribed.
                _wpfContainer.OnlineStatusChanged -= OnlineStatusChanged;
            }
        }
        #endregion
        
        #region Private members
        private readonly WPFControlContainer _wpfContainer;

        #endregion
    }
}
