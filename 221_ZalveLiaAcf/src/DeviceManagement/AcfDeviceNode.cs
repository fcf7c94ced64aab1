using System;
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// This class represents a device nodes.
    /// </summary>
    public class AcfDeviceNode : AcfSymbolicElement, IAcfDeviceNode
    {
        #region Fields

        string name;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Gets the core device information.
        /// </summary>
        /// <value>core device information.</value>
        /// <remarks>This should only be called after a lock.</remarks>
        protected virtual IAcfDeviceInfo GetDeviceInfoCore()
        {
            // The base class stores no device; derived classes override the get and set pair to
            // keep one.
            return null;
        }

        /// <summary>
        /// Called only under SyncRoot, from the Info property.
        /// </summary>
        IAcfDeviceInfo GetDeviceInfo()
        {
            return GetDeviceInfoCore();
        }

        /// <summary>
        /// Sets the device information.
        /// </summary>
        /// <param name="value">The device information.</param>
        /// <remarks>This should only be called after a lock.</remarks>
        protected virtual void SetDeviceInfoCore(IAcfDeviceInfo value)
        {
        }

        void SetDeviceInfo(IAcfDeviceInfo value)
        {
            SetDeviceInfoCore(value);
        }

        #endregion Methods

        #region IAcfDeviceNode properties

        /// <summary>
        /// Gets or sets the device information.
        /// </summary>
        /// <value>The device information.</value>
        public IAcfDeviceInfo Info
        {
            get 
            {
                IAcfDeviceInfo device;
                lock ( SyncRoot ) {
                    // The virtual getter runs under SyncRoot, so overrides may read shared state
                    // without locking again.
                    device = GetDeviceInfo();
                }
                return device;
            }
            set
            {
                // The virtual setter runs under SyncRoot; in the base class the value is
                // discarded.
                lock ( SyncRoot ) {
                    SetDeviceInfo ( value );
                }
            }
        }

        #endregion IAcfDeviceNode properties

        #region Overrides for AcfSymbolicElement

        /// <summary>
        /// Gets the name of the element.
        /// </summary>
        /// <returns>The name of the element.</returns>
        /// <remarks>This should only be called after a lock.</remarks>
        protected override String GetNameCore ()
        {
            return name;
        }

        /// <summary>
        /// Sets the name of the element.
        /// </summary>
        /// <param name="newName">The new name of the element.</param>
        protected override void SetNameCore ( String newName )
        {
            name = newName;
        }

        #endregion Overrides for AcfSymbolicElement
    }
}
