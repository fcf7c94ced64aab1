using System;

namespace ZenmeTro
{
    #region Status_PF700H class
    //PowerFlex 700H Status
    public class Status_PF700H : Status_PF70 {
        #region Protected members:
        /// <summary>
        /// Uses the PF70 bit layout unchanged. Both constructors are protected, so the implicit
        /// conversion below is the only public way to create one.
        /// </summary>
        protected Status_PF700H() {}
        protected Status_PF700H(int nStatus) : base(nStatus) {}

        #endregion
        #region Status_PF700H <-> Logic Status Type Conversions

        /// <summary>
        /// This conversion is declared again because a conversion to the derived type cannot be
        /// inherited from Status_PF70.
        /// </summary>
        public static implicit operator int (Status_PF700H status) {
            return status.m_nStatus;
        }

        public static implicit operator Status_PF700H (int nStatus) {
            return new Status_PF700H(nStatus);
        }
        #endregion
    }
    #endregion

    #region Command_PF700H class

    /*
     * This class is published so that end-user API clients will have
     * access to commands for drives of this general family without requiring
     * exposure of the commands in the public interfaces they build.
     */

    public class Command_PF700H : Command_PF70 {}
    #endregion
}
