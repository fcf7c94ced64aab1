/*
 * Presents a channel view model to a property grid as a set of read-only properties. Init binds
 * the proxy to the channel and must run before any property, GetClassName or ToString is read. A
 * component that is not an IChannelViewModel leaves the binding null, and those reads then throw.
 * DataType and Kind describe the wired variable when the channel is wired and fall back to the
 * channel's direct variable otherwise.
 */
using System.ComponentModel;

namespace ZalveLia.Workbench.IoWiringTool.ViewPoints
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Workbench.ComponentModel.TypeDescription;
    using ZalveLia.Workbench.IoWiringTool.ViewModel;

    public class ChannelViewPoint : ITypeProxy
    {
        /// <summary>
        /// Set only by Init, and null until then.
        /// </summary>
        private IChannelViewModel _instance;

        [MergableProperty(false), ReadOnly(true)]
        public string ChannelName
        {
            get
            {
                if (_instance.DirectVariable == null)
                {
                    return null;
                }

                return _instance.DirectVariable.Name;
            }
        }

        [ReadOnly(true), MergableProperty(false)]
        public int Order
        {
            get
            {
                return _instance.Order;
            }
        }

        [ReadOnly(true), MergableProperty(false)]
        public int SlotNumberDevice
        {
            get
            {
                // Reports the order of the wiring instance's last selected device, not of a device
                // reached through this channel, and -1 when nothing is selected.
                if (_instance.IoWiringInstance.LastSelectedDevice == null)
                {
                    return -1;
                }

                return _instance.IoWiringInstance.LastSelectedDevice.Order;
            }
        }

        [ReadOnly(true), MergableProperty(false)]
        public bool Wired
        {
            get
            {
                // A channel counts as wired whenever it has a wired variable, whatever its direct
                // variable is.
                return _instance.WiredVariable != null;
            }
        }

        [MergableProperty(false), ReadOnly(true)]
        public string WiredVariableName
        {
            get
            {
                if (_instance.WiredVariable == null)
                {
                    return "";
                }

                return _instance.WiredVariable.Name;
            }
        }

        [MergableProperty(false), ReadOnly(true)]
        public string DataType
        {
            get
            {
                // The wired variable takes precedence; with neither variable present the result is
                // null.
                if (_instance.WiredVariable == null)
                {
                    if (_instance.DirectVariable == null)
                    {
                        return null;
                    }

                    return _instance.DirectVariable.DataType.ToString();
                }

                return _instance.WiredVariable.DataType.ToString();
            }
        }

        [MergableProperty(false), ReadOnly(true)]
        public string Kind
        {
            get
            {
                // Same precedence as DataType: wired variable, then direct variable, else null.
                if (_instance.WiredVariable == null)
                {
                    if (_instance.DirectVariable == null)
                    {
                        return null;
                    }

                    return _instance.DirectVariable.Kind.ToString();
                }

                return _instance.WiredVariable.Kind.ToString();
            }
        }

        public void Init(object component)
        {
            _instance = component as IChannelViewModel;
        }

        public string GetClassName()
        {
            return _instance.Name;
        }

        public override string ToString()
        {
            // Null when the channel has no direct variable.
            return ChannelName;
        }
    }
}
