/*
 * Holds a peripheral's catalog driver code and category and can be frozen through FreezableBase.
 * Each setter calls FailIfImmutable, and equality and hashing both use the two fields.
 */
namespace LORLEVEX.Model.DSI.PeriphInfo
{
    using System;
    using System.Diagnostics;
    using LORLEVEX.Utilities;
    using LORLEVEX.Model.DSI.HostInfo;

    public class PeriphInfoCatalogData : FreezableBase
    {
        #region Variables
        private DsiDriverCode m_driverCode = (DsiDriverCode)0;
        private String m_category = String.Empty;
        #endregion

        #region Properties
        public DsiDriverCode DriverCode
        {
            [DebuggerStepThrough]
            get { return m_driverCode; }
            set
            {
                FailIfImmutable();
                m_driverCode = value;
            }
        }
        
        public String Category
        {
            [DebuggerStepThrough]
            get { return m_category; }
            set
            {
                // Null is rejected before the frozen check, so a null value throws even on
                // unfrozen data.
                value.ArgumentNotNull("value");
                FailIfImmutable();
                m_category = value;
            }
        }
        #endregion

        #region Object Overrides
        /// <summary>
        /// The new instance is not frozen, so the initializer's setters pass FailIfImmutable.
        /// </summary>
        public override IFreezable CloneUnfrozen()
        {
            return new PeriphInfoCatalogData
            {
                Category = this.Category,
                DriverCode = this.DriverCode
            };
        }

        /// <summary>
        /// Category is compared with string equality. A null obj, or one of another type, gives
        /// false.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            PeriphInfoCatalogData castObj = obj as PeriphInfoCatalogData;

            if(castObj.IsNull())
                return false;

            return (Category == castObj.Category &&
                    DriverCode == castObj.DriverCode);
        }

        public override Int32 GetHashCode()
        {
            // Hashes the same two fields that Equals compares, so equal objects hash alike.
            return IntHashAlgorithm.GetHashCode(Category, DriverCode);
        }
        #endregion
    }
}
