/*
 * Holds one process-wide copy of the five tool options and announces every real change through
 * INotifyPropertyChanged. Each setter compares the new value with the stored one and returns early
 * when they are equal, so assigning an unchanged value raises no event. Listeners receive the
 * property name as the event argument.
 */
using System.ComponentModel;

namespace ZalveLia.Workbench.IoWiringTool.Settings
{
    public class IoWiringToolSettingsSingleton : INotifyPropertyChanged
    {
        /// <summary>
        /// Created eagerly in the static initializer. The private constructor means this field is
        /// the only instance.
        /// </summary>
        public static readonly IoWiringToolSettingsSingleton Instance = new IoWiringToolSettingsSingleton();
        private bool _promptRemoveDevice;
        private bool _promptFreeChannels;
        private bool _showFullDeviceName;
        private bool _showEmptySlots;
        private bool _alwaysExpandDevices;

        public bool PromptRemoveDevice
        {
            get { return _promptRemoveDevice; }
            set
            {
                // The equality check keeps repeated assignments, such as the settings page writing
                // back a value it just read, from raising events and triggering more writes.
                if (_promptRemoveDevice == value)
                {
                    return;
                }
                _promptRemoveDevice = value;
                OnPropertyChanged("PromptRemoveDevice");
            }
        }

        public bool PromptFreeChannels
        {
            get { return _promptFreeChannels; }
            set 
            { 
                if (_promptFreeChannels == value)
                {
                    return;
                }
                _promptFreeChannels = value;
                OnPropertyChanged("PromptFreeChannels");
            }
        }

        public bool ShowFullDeviceName
        {
            get { return _showFullDeviceName; }
            set
            {
                if (_showFullDeviceName == value)
                {
                    return;
                }
                _showFullDeviceName = value;
                OnPropertyChanged("ShowFullDeviceName");
            }
        }

        public bool ShowEmptySlots
        {
            get { return _showEmptySlots; }
            set
            {
                if (_showEmptySlots == value)
                {
                    return;
                }
                _showEmptySlots = value;
                OnPropertyChanged("ShowEmptySlots");
            }
        }

        public bool AlwaysExpandDevices
        {
            get { return _alwaysExpandDevices; }
            set
            {
                if (_alwaysExpandDevices == value)
                {
                    return;
                }
                _alwaysExpandDevices = value;
                OnPropertyChanged("AlwaysExpandDevices");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Copies the delegate into a local first, so the null check and the invocation use the
            // same handler list even if a subscriber detaches in between.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Private, so no other instance can exist; all fields start false.
        /// </summary>
        private IoWiringToolSettingsSingleton()
        {

        }
    }
}
