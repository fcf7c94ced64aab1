using System;
using System.Windows;
using System.Windows.Controls;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Interaction logic for XAMLModuleUserControl.xaml
    /// </summary>
    internal partial class XAMLModuleUserControl : UserControl, IDisposable
    {
        /// <summary>
        /// Children of mainGrid: the general control, when present, is inserted at index 0, so the
        /// plug-in control sits at index 1 on a general page and at index 0 otherwise.
        /// </summary>
        const int FirstChildIndex = 0;
        const int SecondChildIndex = 1;

        readonly bool isGeneralPage;
        readonly WPFControlContainer wpfContainer;

        bool disposed;

        /// <summary>
        /// Constructor
        /// Initialize a new instance of XAMLModuleUserControl
        /// </summary>
        /// <param name="parent">WPFControlContainer</param>
        /// <param name="isGeneralPage">whether it is general page</param>
        public XAMLModuleUserControl(WPFControlContainer parent, bool isGeneralPage)
        {
            InitializeComponent();

            wpfContainer = parent;
            this.isGeneralPage = isGeneralPage;

            // A null container is allowed; the control then never reacts to online changes.
            if (wpfContainer != null)
            {
                wpfContainer.OnlineStatusChanged += OnlineStatusChanged;
            }
        }

        /// <summary>
        /// Finilizor
        /// </summary>
        ~XAMLModuleUserControl() 
        {
            Dispose(false);
        }

        /// <summary>
        /// Event handler for the event of "OnlineStatusChanged"
        /// </summary>
        /// <param name="sender">Target object initializing this event</param>
        /// <param name="onlineStateChangeEventArgs">Event arguments</param>
        void OnlineStatusChanged(object sender, OnlineStateChangeEventArgs onlineStateChangeEventArgs)
        {
            // The plug-in page is disabled while the device is online and enabled again when it
            // goes offline.
            SetPlugInControlStatus(onlineStateChangeEventArgs.IsOnline);
        }

        /// <summary>
        /// Get plugin control index
        /// </summary>
        /// <returns>The children index</returns>
        int GetPluginCtrIndex()
        {
            return isGeneralPage ? SecondChildIndex : FirstChildIndex;
        }

        /// <summary>
        /// Set plugin control status
        /// </summary>
        /// <param name="isOnline">whether it is online</param>
        void SetPlugInControlStatus(bool isOnline)
        {
            int ctrlIndex = GetPluginCtrIndex();

            // Range check covers the case where the plug-in control has not been added yet, so an
            // early status change is ignored.
            if (ctrlIndex >= FirstChildIndex && ctrlIndex < mainGrid.Children.Count)
            {
                mainGrid.Children[ctrlIndex].IsEnabled = !isOnline;
            }
        }

        /// <summary>
        /// Add General Control
        /// </summary>
        /// <param name="ctrl">General control</param>
        public void AddGenreralControl(UserControl ctrl)
        {
            Grid.SetColumn(ctrl, FirstChildIndex);
            Grid.SetRow(ctrl, FirstChildIndex);
            // Inserted at the front so the plug-in control added with Add stays at index 1 on a
            // general page.
            mainGrid.Children.Insert(FirstChildIndex, ctrl);
        }

        /// <summary>
        /// Add Plugin Control
        /// </summary>
        /// <param name="ctrl">PlugIn control</param>
        public void AddPlugInControl(UserControl ctrl)
        {
            Grid.SetColumn(ctrl, FirstChildIndex);
            Grid.SetRow(ctrl, SecondChildIndex);
            // Appended, so on a page without a general control this is child 0 and on a general
            // page child 1.
            mainGrid.Children.Add(ctrl);
        }

        #region IDisposable members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false
        /// to release only unmanaged resources
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls are ignored after the first.
            if (disposed)
            {
                return;
            }

            // The event is only unhooked when called through Dispose; from the finalizer the
            // container is not touched.
            if (disposing && wpfContainer != null)
            {
                wpfContainer.OnlineStatusChanged -= OnlineStatusChanged;
            }

            disposed = true;
        }

        #endregion
    }
}
