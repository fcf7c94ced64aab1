/*
 * Holds four parameter ID numbers as settings that can only be changed before the object is
 * frozen. Every setter calls FailIfImmutable before it stores a value. CloneUnfrozen carries all
 * four values into a new instance through those same setters.
 */
#region Using directives

using LORLEVEX.Utilities;

#endregion

namespace LORLEVEX.Model.DPI.CommIo
{
    internal class ClassicCommIoCatalogData : FreezableBase
    {
        /// <summary>
        /// Each backing field stays zero until its setter runs, and a clone of an unset instance
        /// carries those zeros.
        /// </summary>
        private ushort m_dpiIOConfig;
        private ushort m_dpiIOActual;
        private ushort m_masterSlaveInputParameterID;
        private ushort m_masterSlaveOutputParameterID;

        /// <summary>
        /// Parameter ID of the IO Configuration
        /// </summary>
        public ushort DPIIOConfigParameterID
        {
            get { return m_dpiIOConfig; }
            set
            {
                // The immutability check runs before the assignment, so the field is never touched
                // if the check does not pass.
                FailIfImmutable();
                m_dpiIOConfig = value; 
            }
        }

        /// <summary>
        /// Parameter ID of the IO Actual Value.
        /// </summary>
        public ushort DPIIOActualParameterID
        {
            get { return m_dpiIOActual; }
            set
            {
                FailIfImmutable();
                m_dpiIOActual = value;
            }
        }

        /// <summary>
        /// MasterSlave Input Parameter ID
        /// </summary>
        public ushort MasterSlaveInputParameterID
        {
            get { return m_masterSlaveInputParameterID; }
            set
            {
                FailIfImmutable();
                m_masterSlaveInputParameterID = value; 
            }
        }

        /// <summary>
        /// Master Slave Output Parameter ID
        /// </summary>
        public ushort MasterSlaveOutputParameterID
        {
            get { return m_masterSlaveOutputParameterID; }
            set
            {
                FailIfImmutable();
                m_masterSlaveOutputParameterID = value; 
            }
        }

        /// <summary>
        /// The copy is made through the public setters, so each value goes through FailIfImmutable
        /// on the new object rather than on this one.
        /// </summary>
        public override IFreezable CloneUnfrozen()
        {
            return new ClassicCommIoCatalogData
                       {
                           DPIIOActualParameterID = DPIIOActualParameterID,
                           DPIIOConfigParameterID = DPIIOConfigParameterID,
                           MasterSlaveInputParameterID = MasterSlaveInputParameterID,
                           MasterSlaveOutputParameterID = MasterSlaveOutputParameterID
                       };
        }
    }
}
