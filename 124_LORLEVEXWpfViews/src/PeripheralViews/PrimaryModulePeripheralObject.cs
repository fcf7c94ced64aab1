using System;
using System.ComponentModel;
using LORLEVEX.DrivePresentationModels.Models;
using LORLEVEX.Model.Core;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;

namespace LORLEVEX.WpfViews.PeripheralViews
{
    /// <summary>
    /// The peripheral card's view of the device's primary module: everything comes from the
    /// peripheral, except that the module's identity is the device's own identity from the
    /// repository (where the repository holds one).
    /// </summary>
    public class PrimaryModulePeripheralObject : IPeripheralObject
    {
        private readonly ModelRepository m_repository;
        private readonly IPeripheralObject m_peripheral;

        public PrimaryModulePeripheralObject(ModelRepository repository, IPeripheralObject peripheral)
        {
            m_repository = repository;
            m_peripheral = peripheral;
        }

        public IDeviceIdentity PortDeviceIdentity
        {
            get { return m_repository.Get<IDeviceIdentity>() ?? m_peripheral.PortDeviceIdentity; }
            set { m_peripheral.PortDeviceIdentity = value; }
        }

        public IPeripheralData PeripheralData
        {
            get { return m_peripheral.PeripheralData; }
            set { m_peripheral.PeripheralData = value; }
        }

        public bool IsOnline => m_peripheral.IsOnline;

        public bool CanRemovePeripheral => m_peripheral.CanRemovePeripheral;

        public IWritableData<string> UserText => m_peripheral.UserText;

        public bool IsGeneralInputEnabled => m_peripheral.IsGeneralInputEnabled;

        public bool IsDescriptionEnabled => m_peripheral.IsDescriptionEnabled;

        public bool IsUserTextEnabled => m_peripheral.IsUserTextEnabled;

        public bool IsNameEnabled => m_peripheral.IsNameEnabled;

        public bool IsElectronicKeyingEnabled => m_peripheral.IsElectronicKeyingEnabled;

        public bool IsPrimaryModule => m_peripheral.IsPrimaryModule;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { m_peripheral.PropertyChanged += value; }
            remove { m_peripheral.PropertyChanged -= value; }
        }

        public event EventHandler<EventArgs> ModelChanged
        {
            add { m_peripheral.ModelChanged += value; }
            remove { m_peripheral.ModelChanged -= value; }
        }

        public void RemovePeripheral() => m_peripheral.RemovePeripheral();

        public void CommitPeripheralMove(IPeripheralMove move) => m_peripheral.CommitPeripheralMove(move);

        public void CommitPeripheralReplace(IPeripheralToAdd selectedPeripheral) => m_peripheral.CommitPeripheralReplace(selectedPeripheral);

        public IStringViewModel CreateNameViewModel() => m_peripheral.CreateNameViewModel();

        public IStringViewModel CreateDescriptionViewModel() => m_peripheral.CreateDescriptionViewModel();
    }
}
