/*
 * Manages a device's peripheral set: the peripherals that can be added, those present now, adding,
 * removing and moving entries, recorded port swaps, and writing a full port arrangement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Model.StdDrive.Node;

namespace LORLEVEX.DrivePresentationModels.Models
{
    public interface IPeripherals : INotifyPropertyChanged, IDisposable, IDataPresentationModel, IValidationRulesSource
    {
        ICollection<IPeripheralToAdd> AvailablePeripherals { get; }

        ICollection<IPeripheralObject> CurrentPeripherals { get; }

        void CommitPeripheralAdd(IPeripheralToAdd peripheral);

        List<IPortSwap> PortSwaps { get; }

        void RemovePeripheral(IPeripheralObject peripheral);

        void CommitPeripheralMove(IPeripheralMove move);

        /// <summary>
        /// Reports the outcome as a bool rather than as a Result.
        /// </summary>
        bool TryWritePortManagement(FullPortArrangement arrangement);

        bool IsAddPeripheralEnabled { get; }
    }
}
