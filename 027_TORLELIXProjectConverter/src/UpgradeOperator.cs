/*
 * Serves as the base for revision upgrade steps. It pairs a source and target revision with an
 * Action that runs the step and a list of messages to report. Subclasses set the revisions, fill
 * Messages and override DoUpgrade. Static accessors resolve the device and safety logic editor
 * services through the global service provider on each access.
 */
using System;
using System.Collections.Generic;
using TORLELIX.ModelInterface;
using TORLELIX.ServicesProvider;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.ProjectConverter
{
    public class UpgradeOperator<T>
    {
        public UpgradeOperator()
        {
            // Binding the virtual method here makes Action dispatch to the subclass override,
            // because the delegate is created on the runtime instance.
            Action = DoUpgrade;
            Messages = new List<UpgradeMessage>();
        }

        public int SourceRevision { get; protected set; }

        public int TargetRevision { get; protected set; }

        protected static IDeviceDataManager GSRDataMgr
        {
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager; }
        }

        protected static IDeviceConfiguration GSRActiveDeviceConfig
        {
            get
            {
                // Returns the default, null for this interface type, when the device data manager
                // service is not registered.
                return GSRDataMgr != null ? GSRDataMgr.ActiveDeviceConfiguration : default(IDeviceConfiguration);
            }
        }

        protected static IDeviceMetaData GSRActiveDeviceMetaData
        {
            get
            {
                return GSRDataMgr != null ? GSRDataMgr.ActiveDeviceMetaData : default(IDeviceMetaData);
            }
        }

        protected static ISLEDataManager SLEDataMgr
        {
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(ISLEDataManager)) as ISLEDataManager; }
        }


        protected static ISafetyLogicEditorModel ActiveSLEModel
        {
            // The as cast gives null when the active model is not a safety logic editor model.
            get { return SLEDataMgr.ActiveModel as ISafetyLogicEditorModel; }
        }


        public Action<T> Action { get; protected set; }

        public List<UpgradeMessage> Messages { get; protected set; }

        /// <summary>
        /// Does nothing unless overridden, so an operator without an override leaves the object
        /// unchanged.
        /// </summary>
        protected virtual void DoUpgrade(T obj)
        {

        }
    }
}
