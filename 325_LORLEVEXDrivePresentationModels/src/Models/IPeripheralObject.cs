/*
 * Wraps one peripheral's data and port identity, and exposes its online state, property and model
 * change notifications, an enable flag for each editable field, and actions to remove, move or
 * replace the peripheral.
 */
using System;
using System.ComponentModel;
using LORLEVEX.Model.Core;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.DrivePresentationModels.Models
{
    public interface IPeripheralObject : IOnline, INotifyPropertyChanged
    {
        IPeripheralData PeripheralData { get; set; }

        IDeviceIdentity PortDeviceIdentity { get; set; }

        /// <summary>
        /// Check CanRemovePeripheral before calling RemovePeripheral.
        /// </summary>
        bool CanRemovePeripheral { get; }

        void RemovePeripheral();

        /// <summary>
        /// The argument types match the items listed in IPeripheralData.Ports and
        /// ReplaceablePeripherals.
        /// </summary>
        void CommitPeripheralMove(IPeripheralMove move);

        void CommitPeripheralReplace(IPeripheralToAdd selectedPeripheral);

        IWritableData<string> UserText { get; }

        IStringViewModel CreateNameViewModel();

        IStringViewModel CreateDescriptionViewModel();

        bool IsGeneralInputEnabled { get; }

        bool IsDescriptionEnabled { get; }

        bool IsUserTextEnabled { get; }

        bool IsNameEnabled { get; }

        bool IsElectronicKeyingEnabled { get; }

        bool IsPrimaryModule { get; }

        event EventHandler<EventArgs> ModelChanged;
    }
}
