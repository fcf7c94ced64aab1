using System;
using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    /// <summary>
    ///     DeviceLogix View Model Interface
    /// </summary>
    public interface IDeviceLogixViewModel : INotifyPropertyChanged
    {
        /// <summary>
        ///     Gets the author.
        /// </summary>
        /// <value>
        ///     The author.
        /// </value>
        string Author { get; }

        /// <summary>
        /// Read-only here; changes go through SubmitChangedProperties.
        /// </summary>
        string Revision { get; }

        string Description { get; }

        /// <summary>
        /// Gets the logic options.
        /// </summary>
        /// <value>
        /// The logic options.
        /// </value>
        IEnumerable<Datum<LogicEnabledStatus>> LogicOptions { get; }

        /// <summary>
        /// Gets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        string Status { get; }

        /// <summary>
        ///     Gets a value indicating whether this instance is DLX online.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is DLX online; otherwise, <c>false</c>.
        /// </value>
        bool IsOnline { get; }

        /// <summary>
        /// Gets or sets the Logic Option.
        /// </summary>
        /// <value>
        /// The Logic Option.
        /// </value>
        Datum<LogicEnabledStatus> SelectedLogicOption { get; set; }

        /// <summary>
        /// Tells whether the logic status can be written.
        /// </summary>
        bool CanWriteLogicStatus { get; }

        /// <summary>
        /// Tells whether HLP data can be written.
        /// </summary>
        bool CanWriteHlpData { get; }

        /// <summary>
        /// Tells whether the DLX editor is open.
        /// </summary>
        bool IsDlxEditorOpen { get; }

        /// <summary>
        /// Author, description and revision are submitted together, not one property at a time.
        /// </summary>
        void SubmitChangedProperties(string author, string description, string revision);
        /// <summary>
        /// Raised when an editor operation takes place.
        /// </summary>
        event EventHandler<EventArgs> EditorOperationEvent;

        /// <summary>
        /// The pair switches updates on and off; calls should be paired.
        /// </summary>
        void EnableUpdates();
        void DisableUpdates();
    }
}
