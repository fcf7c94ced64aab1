using System;
using System.Collections.Generic;
using TORLELIX.ModelInterface;
using TORLELIX.Utility;

namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// ISLEDataManager module is exposed to manages the SLE backend. 
    /// </summary>
    public interface ISLEDataManager
    {
        /// <summary>
        /// Get the Function Blocks Group Information
        /// </summary>
        /// <param name="fmRev">Major minor revision is used as key</param>
        /// <returns>List of Safety function groups</returns>
        List<ISafetyGroup> GetSafetyFunctionGroups(MajorMinorRevision fmRev);

        /// <summary>
        /// Return the function blocks description/information
        /// </summary>
        /// <param name="fmRev">Major minor revision</param>
        /// <returns>function blocks description</returns>
        ISafetyFunctionDefinition GetSafetyFunctionDefs(MajorMinorRevision fmRev);

        /// <summary>
        /// Get the safety function description based upto file name.
        /// </summary>
        /// <param name="fileName">File Name</param>
        /// <returns>Function block desxription interface</returns>
        ISafetyFunctionDefinition GetSafetyFunctionDefs(string fileName);

        /// <summary>
        /// Gets the active model
        /// </summary>
        ISafetyLogicEditorModelBase ActiveModel { get; }

        /// <summary>
        /// Gets the active editor view model.
        /// </summary>
        ISafetyEditorVM ActiveEditorViewModel { get; }

        /// <summary>
        ///  Get Device's workspace
        /// </summary>
        /// <param name="deviceId">Device id</param>
        /// <returns>Device UI Workspace</returns>
        ISafetyEditorWorkspace GetSafetyEditorWorkspace(string deviceId);

        /// <summary>
        ///  Adda SLE workspace
        /// </summary>
        /// <param name="deviceId">device id</param>
        /// <param name="workspace">Device UI workspace</param>
        void AddSafetyEditorWorkspace(string deviceId, ISafetyEditorWorkspace workspace);

        /// <summary>
        /// Handle device selection change.
        /// </summary>
        /// <param name="selectedDeviceId">selectedDeviceId</param>
        void OnDeviceSelectionChanged(string selectedDeviceId);

        /// <summary>
        /// CleanUP resources
        /// </summary>
        void CleanUp();

        /// <summary>
        /// Save the SLE config to file.
        /// </summary>
        void Save();

        /// <summary>
        /// This event will be fired by either device connect or refresh device actions.
        /// </summary>
        event EventHandler<EventArgs> SafetyConfigUploaded;

        /// <summary>
        /// Creates the editor view model for active device.
        /// </summary>
        /// <returns>ISafetyEditorVM</returns>
        ISafetyEditorVM CreateEditorViewModelForActiveDevice(ISafetyEditorView editorView);

        /// <summary>
        /// Removes the editor view model.
        /// </summary>
        /// <param name="editorVm">The editor vm.</param>
        void RemoveEditorViewModel(ISafetyEditorVM editorVm);

    }
}
