using System;
using System.Windows.Media.Imaging;
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// This class represents devices information.
    /// </summary>
    public class AcfDeviceInfo : AcfSymbolicElement, IAcfDeviceInfo
    {
        #region Fields

        string name;
        BitmapSource _image;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Gets the core endianess.
        /// </summary>
        /// <value>core endianess.</value>
        /// <remarks>This should only be called after a lock.</remarks>
        protected virtual Boolean GetIsBigEndianCore()
        {
            // The base class reports little endian and keeps no setting, so IsBigEndian stays
            // false.
            return false;
        }

        /// <summary>
        /// Sets the core endianess.
        /// </summary>
        /// <param name="value">The core endianess.</param>
        /// <remarks>This should only be called after a lock.</remarks>
        protected virtual void SetIsBigEndianCore ( bool value )
        {
        }

        /// <summary>
        /// Gets the core alignment.
        /// </summary>
        /// <value>core alignment.</value>
        /// <remarks>This should only be called after a lock.</remarks>
        protected virtual Int32 GetAlignmentCore()
        {
            // The base class reports an alignment of 0 and discards any value set.
            return 0;
        }

        /// <summary>
        /// Sets the core alignment.
        /// </summary>
        /// <param name="value">The alignment.</param>
        /// <remarks>This should only be called after a lock.</remarks>
        protected virtual void SetAlignmentCore ( int value )
        {
        }

        /// <summary>
        /// Gets the core image.
        /// </summary>
        /// <value>core image.</value>
        protected virtual BitmapSource GetImageCore()
        {
            // An empty BitmapImage is created on first access and then reused, so Image is never
            // null in the base class.
            return _image ?? (_image = new BitmapImage());
        }

        #endregion Methods


        #region IAcfDeviceInfo properties

        /// <summary>
        /// Gets or sets the value wether the device is byte order is big endian
        /// </summary>
        /// <value>
        /// <c>True</c> if value is true; otherwise, <c>False</c>. 
        /// </value>
        public Boolean IsBigEndian
        {
            get 
            {
                Boolean isBigEndian;
                lock ( SyncRoot ) {
                    // The virtual getter runs under SyncRoot, so overrides may read shared state
                    // without locking again.
                    isBigEndian = GetIsBigEndianCore();
                }
                return isBigEndian;
            }
            set
            {
                lock ( SyncRoot ) {
                    SetIsBigEndianCore ( value );
                }
            }
        }

        /// <summary>
        /// Gets or sets the alignment.
        /// </summary>
        /// <value>The alignment.</value>
        public int Alignment
        {
            get 
            {
                int alignment;
                lock ( SyncRoot ) {
                    alignment = GetAlignmentCore();
                }
                return alignment;
            }
            set
            {
                lock ( SyncRoot ) {
                    SetAlignmentCore ( value );
                }
            }
        }

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <value>The image.</value>
        public BitmapSource Image
        {
            get 
            {
                BitmapSource image;
                lock ( SyncRoot ) {
                    // Lazy creation in GetImageCore is guarded by SyncRoot, so only one image is
                    // ever cached.
                    image = GetImageCore();
                }
                return image;
            }
        }

        #endregion IAcfDeviceInfo properties

        #region Overrides for AcfSymbolicElement

        /// <summary>
        /// Gets the name of the element.
        /// </summary>
        /// <returns>The name of the element.</returns>
        /// <remarks>This should only be called after a lock.</remarks>
        protected override String GetNameCore()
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
