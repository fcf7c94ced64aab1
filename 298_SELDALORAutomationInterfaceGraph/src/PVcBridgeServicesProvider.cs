/*
 * Holds the bridge service objects behind an interface, so they can be created on demand or
 * supplied through the constructor. CreateBridgeServicesLocal must run before
 * CreateBridgeServices, because the latter wraps whatever local services object is current at that
 * moment. ResetBridgeServicesLocal clears only that local reference and leaves the wrapping
 * services object in place.
 */
using SELDALOR.AutomationInterface.GraphicTerminal.Types.DeviceInfo;
using JALROTIX.CommonLibrary.Runtime.ApplicationManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices;
using JALROTIX.PVcBridgePackage.Services;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    interface IPVcBridgeServicesProvider
    {
        IPVcLocalServices GetBridgeServicesLocal();
        T GetBridgeService<T>() where T : class;
        bool CreateBridgeServicesLocal();
        bool CreateBridgeServices();
        AppPackerDll CreateAppPackerDll();
        void ResetBridgeServicesLocal();
        PVcDotnetTypeHelper GetDotnetTypeHelper();
    }
    class PVcBridgeServicesProvider: IPVcBridgeServicesProvider
    {
        PVcBridgeServicesLocal BridgeServicesLocal { get; set; }
        PVcBridgeServices BridgeServices { get; set; }
        PVcDotnetTypeHelper DotnetTypeHelper { get; set; }

        internal PVcBridgeServicesProvider() { }

        internal PVcBridgeServicesProvider(PVcBridgeServicesLocal bridgeServicesLocal, PVcBridgeServices bridgeServices)
        {
            this.BridgeServicesLocal = bridgeServicesLocal;
            this.BridgeServices = bridgeServices;
        }

        public IPVcLocalServices GetBridgeServicesLocal()
        {
            return BridgeServicesLocal;
        }

        /// <summary>
        /// The as cast yields null when nothing has been created yet or when the stored services
        /// object is not a T.
        /// </summary>
        public T GetBridgeService<T>() where T : class
        {
            return BridgeServices as T;
        }
        public bool CreateBridgeServicesLocal()
        {
            BridgeServicesLocal = new PVcBridgeServicesLocal();
            return BridgeServicesLocal != null;
        }
        public bool CreateBridgeServices()
        {
            BridgeServices = new PVcBridgeServices(BridgeServicesLocal);
            return BridgeServices != null;
        }
        public AppPackerDll CreateAppPackerDll()
        {
            return new AppPackerDll();
        }
        public void ResetBridgeServicesLocal()
        {
            BridgeServicesLocal = null;
        }

        /// <summary>
        /// Returns the stored helper when one is set; otherwise it returns a new instance on each
        /// call, which is not kept.
        /// </summary>
        public PVcDotnetTypeHelper GetDotnetTypeHelper()
        {
            return DotnetTypeHelper ?? new PVcDotnetTypeHelper();
        }
    }
}
