using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.Interfaces.CIPFullName;
using NORSAREX.Utilities;

namespace NORSAREX.Device.Configurations
{
    /// <summary>
    /// The configuration objects of one device (one workspace window). A change of any object
    /// marks the configuration dirty. The device name is the assigned name of the identity object,
    /// so it is saved and imported with the objects.
    /// </summary>
    public class DeviceConfiguration : IDeviceConfiguration, IEnumerable
    {
        private readonly List<IConfigObject> configObjects_ = new List<IConfigObject>();
        private bool isDirty_;

        public DeviceConfiguration(int windowId)
        {
            WindowId = windowId;
        }

        public int WindowId { get; private set; }

        public bool IsDirty
        {
            get { return isDirty_; }
            set
            {
                if (isDirty_ == value) return;
                isDirty_ = value;
                var handler = WorkingConfigDirtyChanged;
                if (handler != null) handler(this, new BoolEventArgs(value));
            }
        }

        public string DeviceName
        {
            get
            {
                var identity = GetConfigObject(ConfigObjectKeys.IdentityObj);
                return identity == null ? string.Empty : identity.GetValue(IdentityObjFullNames.AssignedName);
            }
            set
            {
                var identity = GetConfigObject(ConfigObjectKeys.IdentityObj);
                if (identity == null || !identity.SetValue(IdentityObjFullNames.AssignedName, value))
                {
                    throw new LcException(ToString(), string.Format("The device name '{0}' cannot be set.", value));
                }
                var handler = DeviceNameChanged;
                if (handler != null) handler(this, EventArgs.Empty);
            }
        }

        public event EventHandler<EventArgs> ConfigurationChanged;

        public event EventHandler<IBoolEventArgs> WorkingConfigDirtyChanged;

        public event EventHandler<EventArgs> DeviceNameChanged;

        public void AddConfigObject(IConfigObject configObject)
        {
            if (configObject == null) throw new ArgumentNullException("configObject");
            configObject.PropertyChanged += ConfigObject_PropertyChanged;
            configObjects_.Add(configObject);
        }

        /// <summary>
        /// The object whose key starts with the partial key ("03AA" or "03AA0001"), or whose key a
        /// longer key (with its revision) starts with.
        /// </summary>
        public IConfigObject GetConfigObject(string partialKey)
        {
            if (string.IsNullOrEmpty(partialKey)) return null;
            return configObjects_.FirstOrDefault(o => o.Key.StartsWith(partialKey, StringComparison.OrdinalIgnoreCase)
                                                      || partialKey.StartsWith(o.Key, StringComparison.OrdinalIgnoreCase));
        }

        public void RemoveConfigObject(string partialKey)
        {
            var configObject = GetConfigObject(partialKey);
            if (configObject == null) return;
            configObject.PropertyChanged -= ConfigObject_PropertyChanged;
            configObjects_.Remove(configObject);
        }

        public IEnumerator GetEnumerator()
        {
            return configObjects_.ToList().GetEnumerator();
        }

        public void OnConfigurationChanged(object sender, EventArgs args)
        {
            var handler = ConfigurationChanged;
            if (handler != null) handler(sender, args);
        }

        private void ConfigObject_PropertyChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        public void Cleanup()
        {
            foreach (var configObject in configObjects_)
            {
                configObject.PropertyChanged -= ConfigObject_PropertyChanged;
                configObject.Cleanup();
            }
            configObjects_.Clear();
            ConfigurationChanged = null;
            WorkingConfigDirtyChanged = null;
            DeviceNameChanged = null;
        }
    }
}
