using System;
using System.Windows;
using LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList;
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.WpfViews.Properties;

namespace LORLEVEX.WpfViews.DeviceDefinitionModal
{
    /// <summary>
    ///     Device definition modal interface
    /// </summary>
    public interface IDeviceDefinitionModal : IRepositoryItem
    {
        /// <summary>
        ///     Gets the new device definition modal.
        /// </summary>
        /// <returns>A copy of device definition modal</returns>
        object GetNewDeviceDefinitionModal();

        /// <summary>Gets the banner.</summary>
        object Banner { get; set; }

        /// <summary>Gets the footer.</summary>
        object Footer { get; set; }

        /// <summary>Gets the presentation builders.</summary>
        IGenericPresentationBuilder PresentationBuilders { get; set; }

        /// <summary>Gets the repository.</summary>
        ModelRepository Repository { get; }

        /// <summary>Checks the validation save and close.</summary>
        /// <param name="args">The <see cref="ValidateOverrideEventArgs" /> instance containing the event data.</param>
        void CheckValidationSaveAndClose(ValidateOverrideEventArgs args);

        /// <summary>
        /// Saves and closes device definition.
        /// </summary>
        void SaveAndCloseDeviceDefinition();

        /// <summary>
        ///     Gets a value indicating whether device definition modal is dirty.
        /// </summary>
        /// <value>
        ///     <c>true</c> if device definition modal is dirty; otherwise, <c>false</c>.
        /// </value>
        bool IsDirty { get; }

        /// <summary>
        ///     Gets the device definition UDC framework.
        /// </summary>
        /// <value>
        ///     The device definition UDC framework.
        /// </value>
        UDCFramework DeviceDefinitionUdcFramework { get; set; }

        /// <summary>
        ///     Occurs when [validate device definition].
        /// </summary>
        event EventHandler<ValidateOverrideEventArgs> ValidateDeviceDefinition;

        /// <summary>
        ///     Occurs when [workspace added].
        /// </summary>
        event EventHandler<WorkspaceAddedEventArgs> WorkspaceAdded;
    }
}
