using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;
using static ZalveLia.ObviFen.ProjectStructure;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    /// <summary>
    /// The I/O device instances, network and target parameter values and code types of a
    /// resource, as its provider interfaces hand them out. The collections are built from the
    /// resource's rows on first use (see GetLocalCollections). A resource is also a file under
    /// source control (FileInfo, VscInfo).
    /// </summary>
    public partial class Isa5Resource : ZalveLia.Acf.Core.Authoring.Vsc.IAcfVscInfo, IIsa5Cleanable,
        IAcfDeviceNodeCollectionProvider, IAcfDeviceInfoCollectionProvider, IAcfFactory<IAcfDeviceInfo, int, IAcfDeviceNode>
    {
        #region IIsa5IODeviceInstanceCollectionProvider

        public IAcfCollection<IIsa5IODeviceInstance> IoDeviceInstances
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetResourceIODevices();
                }
            }
        }

        /// <summary>
        /// The I/O device instance rows of this resource that are not deleted.
        /// </summary>
        private IEnumerable<IIsa5IODeviceInstance> GetInitialResourceIODevices()
        {
            if (_row == null)
                return Enumerable.Empty<IIsa5IODeviceInstance>();

            var root = ((IIsa5DatabaseWrapper)this).GetDatabase();
            return from row in root.Instance_of_device
                   where row.RowState != DataRowState.Deleted && row.RefResource == GetRow().RefResource
                   select (IIsa5IODeviceInstance)row.GetWrapper();
        }

        public IIsa5IODeviceInstance CreateIoDeviceInstance()
        {
            return (IIsa5IODeviceInstance)CreatePart(typeof(IIsa5IODeviceInstance));
        }

        /// <summary>
        /// Adds an instance of ioDevice at index with its channels, direct variables, OEM
        /// parameters and sub-devices.
        /// </summary>
        public IIsa5IODeviceInstance AddNewIoDeviceInstance(IIsa5IODevice ioDevice, int index, int numberOfChannels)
        {
            var deviceInstance = CreateIoDeviceInstance();
            deviceInstance.IODevice = ioDevice;
            deviceInstance.Index = index;
            deviceInstance.NbOfChannels = numberOfChannels;
            IoDeviceInstances.Add(deviceInstance);
            deviceInstance.CreateAllDirectVariables();
            deviceInstance.CreateAllOemParameters();
            deviceInstance.CreateAllSubIoDeviceInstances();
            return deviceInstance;
        }

        /// <summary>
        /// Removing an instance from the collection also removes its sub-device references.
        /// </summary>
        public void RemoveIoDeviceInstanceAndChildren(IIsa5IODeviceInstance ioDeviceInstance)
        {
            IoDeviceInstances.Remove(ioDeviceInstance);
        }

        /// <summary>
        /// Adds channels after the last one, or removes those from numberOfChannels on.
        /// </summary>
        public void ChangeNumberOfChannelsOfIoDeviceInstance(IIsa5IODeviceInstance ioDeviceInstance, int numberOfChannels)
        {
            int current = ioDeviceInstance.NbOfChannels;
            if (numberOfChannels > current)
                ioDeviceInstance.AddDeviceChannels(current, numberOfChannels - current);
            else if (numberOfChannels < current)
                ioDeviceInstance.RemoveDeviceChannels(numberOfChannels);
        }

        [Obsolete("Renamed to IoDeviceInstances().")]
        public IAcfCollection<IIsa5IODeviceInstance> ResourceIODevices
        {
            get { return IoDeviceInstances; }
        }

        [Obsolete("Renamed to CreateIoDeviceInstance()")]
        public IIsa5IODeviceInstance CreateResourceIODevice()
        {
            return CreateIoDeviceInstance();
        }

        [Obsolete("Not used. Replaced by AddNewIoDeviceInstance()")]
        public IIsa5IODeviceInstance CreateIODevice(IIsa5IODevice deviceType, int index, int numberOfChannels)
        {
            return AddNewIoDeviceInstance(deviceType, index, numberOfChannels);
        }

        [Obsolete("Redundant with the CreateIODevice() factory.")]
        public IIsa5IODeviceInstance CreateSimpleIODevice(IIsa5IODevice deviceType, int index, int order, int numberOfChannels)
        {
            var deviceInstance = AddNewIoDeviceInstance(deviceType, index, numberOfChannels);
            deviceInstance.Order = order;
            return deviceInstance;
        }

        [Obsolete("Redundant with the CreateIODevice() factory.")]
        public IIsa5IODeviceInstance CreateComplexIODevice(IIsa5IODevice deviceType, int index)
        {
            return AddNewIoDeviceInstance(deviceType, index, deviceType.NbMinChannel);
        }

        [Obsolete("Not used. Use RemoveIoDeviceInstanceAndChildren().")]
        public void RemoveIODevice(IIsa5IODeviceInstance deviceInstance)
        {
            RemoveIoDeviceInstanceAndChildren(deviceInstance);
        }

        [Obsolete("This method is redundant with RemoveIoDeviceInstanceAndChildren().")]
        public void RemoveComplexIODevice(IIsa5IODeviceInstance deviceInstance)
        {
            RemoveIoDeviceInstanceAndChildren(deviceInstance);
        }

        [Obsolete("This method is redundant with RemoveIoDeviceInstanceAndChildren().")]
        public void RemoveSimpleIODevice(IIsa5IODeviceInstance deviceInstance)
        {
            RemoveIoDeviceInstanceAndChildren(deviceInstance);
        }

        #endregion

        #region Device nodes (the I/O wiring editor)

        /// <summary>
        /// The I/O device instances, as device nodes.
        /// </summary>
        public IAcfCollection<IAcfDeviceNode> DevicesNodes
        {
            get { return (IAcfCollection<IAcfDeviceNode>)IoDeviceInstances; }
        }

        /// <summary>
        /// The I/O devices of the resource's target (its configuration's device info), the devices an
        /// instance can be added of.
        /// </summary>
        public IAcfCollection<IAcfDeviceInfo> DeviceInfos
        {
            get
            {
                var configuration = Parent as IIsa5Configuration;
                var target = configuration == null ? null : configuration.Info as IIsa5Target;
                return new AcfCollection<IAcfDeviceInfo>(target == null ? Enumerable.Empty<IAcfDeviceInfo>() : target.IODevices.Cast<IAcfDeviceInfo>());
            }
        }

        /// <summary>
        /// Asked as a service, the device infos stay the library's (its targets, which the online session looks
        /// up from a resource); the resource's own are for the elements of its thread.
        /// </summary>
        protected override bool IsSelfServiceAvailable(Type serviceType)
        {
            return serviceType != typeof(IAcfDeviceInfoCollectionProvider) && base.IsSelfServiceAvailable(serviceType);
        }

        /// <summary>
        /// Adds an instance of the device at the order as its index, with its channels: all of a simple
        /// device's, the least of a compound one.
        /// </summary>
        IAcfDeviceNode IAcfFactory<IAcfDeviceInfo, int, IAcfDeviceNode>.CreatePart(IAcfDeviceInfo info, int order)
        {
            var ioDevice = (IIsa5IODevice)info;
            return (IAcfDeviceNode)AddNewIoDeviceInstance(ioDevice, order, ioDevice.IsSimple ? ioDevice.NbMaxChannel : ioDevice.NbMinChannel);
        }

        #endregion

        #region IIsa5ComplexInstanceListCollectionProvider

        /// <summary>
        /// A resource keeps the sub-device references in its compound device instances
        /// (IoDeviceInstances[i].SimpleIoDeviceInstanceReferences), not in a list of its own.
        /// </summary>
        public IAcfCollection<IIsa5ComplexInstanceList> SimpleIoDeviceInstanceReferences
        {
            get { throw new NotSupportedException(); }
        }

        public IIsa5ComplexInstanceList CreateSimpleIoDeviceInstanceReference()
        {
            return (IIsa5ComplexInstanceList)CreatePart(typeof(IIsa5ComplexInstanceList));
        }

        [Obsolete("Redundant with the collection of io device instance references.")]
        public IIsa5ComplexInstanceList CreateComplexInstanceList()
        {
            // Replaced by the references of each device instance.
            return null;
        }

        [Obsolete("Redundant with the collection of io device instance references.")]
        public void AddComplexInstanceList(IIsa5ComplexInstanceList isa5ComplexInstanceList)
        {
            // Replaced by the references of each device instance.
        }

        [Obsolete("Redundant with the collection of io device instance references.")]
        public void DeleteComplexInstanceList(int RefSpleInstance)
        {
            // Replaced by the references of each device instance.
        }

        #endregion

        #region IIsa5ResourceNetworkParameterValueCollectionProvider

        public IAcfCollection<IIsa5ResourceNetworkParameterValue> ResourceNetworkParameterValues
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetResourceNetworkParameterValues();
                }
            }
        }

        public IIsa5ResourceNetworkParameterValue CreateResourceNetworkParameterValue()
        {
            return (IIsa5ResourceNetworkParameterValue)CreatePart(typeof(IIsa5ResourceNetworkParameterValue));
        }

        private IAcfCollection<IIsa5ResourceNetworkParameterValue> GetResourceNetworkParameterValues()
        {
            return _resourceNetworkParameterValues ?? InitializeResourceNetworkParameterValues();
        }

        private IAcfCollection<IIsa5ResourceNetworkParameterValue> InitializeResourceNetworkParameterValues()
        {
            _resourceNetworkParameterValues = new Isa5Collection<IIsa5ResourceNetworkParameterValue>(Isa5DeviceManagementFeatures.AddResourceNetworkParameterValue,
                                                                                                      Isa5DeviceManagementFeatures.RemoveResourceNetworkParameterValue,
                                                                                                      GetInitialResourceNetworkParameterValues());
            PostInitializeChild(_resourceNetworkParameterValues);
            return _resourceNetworkParameterValues;
        }

        /// <summary>
        /// The network parameter value rows of this resource that are not deleted.
        /// </summary>
        private IEnumerable<IIsa5ResourceNetworkParameterValue> GetInitialResourceNetworkParameterValues()
        {
            if (_row == null)
                return Enumerable.Empty<IIsa5ResourceNetworkParameterValue>();

            var root = ((IIsa5DatabaseWrapper)this).GetDatabase();
            return from row in root.Instance_of_ResNetPara
                   where row.RowState != DataRowState.Deleted && row.RefResource == GetRow().RefResource
                   select (IIsa5ResourceNetworkParameterValue)row.GetWrapper();
        }

        #endregion

        #region IIsa5ResourceTargetParameterValueCollectionProvider

        public IAcfCollection<IIsa5ResourceTargetParameterValue> ResourceTargetParameterValues
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetResourceTargetParameterValues();
                }
            }
        }

        public IIsa5ResourceTargetParameterValue CreateResourceTargetParameterValue()
        {
            return (IIsa5ResourceTargetParameterValue)CreatePart(typeof(IIsa5ResourceTargetParameterValue));
        }

        private IAcfCollection<IIsa5ResourceTargetParameterValue> GetResourceTargetParameterValues()
        {
            return _resourceTargetParameterValues ?? InitializeResourceTargetParameterValues();
        }

        #endregion

        #region Files

        /// <summary>
        /// The resource's folder for the default (active) binding.
        /// </summary>
        public FileSystemInfo GetFileSystemPath()
        {
            return GetFileSystemPath(AcfFileSystemBindingKind.Active);
        }

        /// <summary>
        /// The POU rows of this resource that are not deleted.
        /// </summary>
        private IEnumerable<POUsRow> GetPousRows()
        {
            if (_row == null)
                return Enumerable.Empty<POUsRow>();
            return _row.GetPOUsRows().Where(row => row.RowState != DataRowState.Deleted);
        }

        #endregion

        #region IIsa5CodeTypeCollectionProvider

        /// <summary>
        /// A resource's code type row is made with the resource, so no other one is created.
        /// </summary>
        public IIsa5CodeType CreateCodeType()
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
