/*
 * Presentation model for device logic: status and configuration text, the logic enable option and
 * its choices, launching the editor, online and write-permission flags, and switching live
 * updates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;

namespace LORLEVEX.PresentationModels.Models
{
    public interface IDeviceLogix : INotifyPropertyChanged
    {
        string Status { get; }
        IEnumerable<Datum<LogicEnabledStatus>> LogicOptions { get; }
        Datum<LogicEnabledStatus> SelectedLogicOption { get; }
        string Author { get; }
        string Revision { get; }
        string Description { get; }
        bool IsDlxEditorOpen { get; }
        void LaunchDlxEditor(object obj);
        bool IsOnline { get; }
        bool CanWriteLogicEnable { get; }
        bool CanWriteHlpData { get; }
        void ApplyConfigProperties(string author, string description, string revision);
        /// <summary>
        /// Applying the logic option is asynchronous, unlike ApplyConfigProperties, so callers must
        /// await it.
        /// </summary>
        Task ApplySelectedLogicOption(Datum<LogicEnabledStatus> value);
        event EventHandler<EventArgs> EditorOperationEvent;
        /// <summary>
        /// EnableUpdates and DisableUpdates are a pair with the same shape as the ILiveUpdates
        /// members.
        /// </summary>
        void EnableUpdates();
        void DisableUpdates();
    }
}
