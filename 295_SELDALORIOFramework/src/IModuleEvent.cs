using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using System;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Defines the events that may be processed by any module implementation.
    /// </summary>
    public interface IModuleEvent
    {
        /// <summary>
        /// Processes the event specified.
        /// </summary>
        /// <param name="e">EventArgs object</param>
        void OnProjectOpen(EventArgs e);

        /// <summary>
        /// Processes the event specified.
        /// </summary>
        /// <param name="e">EventArgs object</param>
        void OnProjectClosed(EventArgs e);

        /// <summary>
        /// Processes the event specified.
        /// </summary>
        /// <param name="e">EventArgs object</param>
        void OnProjectImproted(EventArgs e);

        /// <summary>
        /// Processes the event specified.
        /// </summary>
        /// <param name="e">EventArgs object</param>
        void OnProjectExported(EventArgs e);

        /// <summary>
        /// Processes the event specified.
        /// </summary>
        /// <param name="e">EventArgs object</param>
        void OnBeforeDownload(EventArgs e);

        /// <summary>
        /// Processes the event specified.
        /// </summary>
        /// <param name="e">EventArgs object</param>
        void OnAfterDownload(EventArgs e);

        /// <summary>
        /// Processes the event specified.
        /// </summary>
        /// <param name="e">EventArgs object</param>
        void OnBeforeUpload(EventArgs e);

        /// <summary>
        /// Processes the event specified.
        /// </summary>
        /// <param name="e">EventArgs object</param>
        void OnAfterUpload(EventArgs e);

        /// <summary>
        /// Processes the event specified.
        /// </summary>
        /// <param name="e">EventArgs object</param>
        void OnStartBuild(EventArgs e);

        /// <summary>
        /// Processes the event specified.
        /// </summary>
        /// <param name="e">EventArgs object</param>
        void OnIsOnlineChanged(OnlineStateChangeEventArgs e);

        /// <summary>
        /// Processes the event specified.
        /// </summary>
        /// <param name="e">EventArgs object</param>
        void OnControllerStateChanged(ControllerStateChangedEventArgs e);

        /// <summary>
        /// Processes the event specified.
        /// </summary>
        /// <param name="e">EventArgs object</param>
        void OnConfigDataRefreshed(EventArgs e);

        /// <summary>
        /// Processes the event specified.
        /// </summary>
        /// <param name="e">EventArgs object</param>
        void OnCIPObjectDataChanged(EventArgs e);

        /// <summary>
        /// Processes the specified event.
        /// </summary>
        /// <param name="e">Specified Event</param>
        void OnRmdModeChanged(TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.RmdModeChangedEventArgs e);
    }
}
