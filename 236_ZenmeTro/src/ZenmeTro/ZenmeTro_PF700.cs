using System;

namespace ZenmeTro
{
    #region Status_PF700 class
    /// <summary>
    /// Uses the PF70 bit layout unchanged. It exists so that an int can convert implicitly to this
    /// exact type.
    /// </summary>
    public class Status_PF700 : Status_PF70
    {
        #region Protected members

        // This seemingly useless constructor is necessary in order
        // get PLCs and other board-level drivers using this family
        // to be able to convert types from logic statuses to Status_PF700.
        protected Status_PF700() {}

        /// <summary>
        /// The raw word is stored by the base class, in the protected field m_nStatus.
        /// </summary>
        protected Status_PF700(int nStatus) : base(nStatus) {}

        #endregion

        #region Status_PF700 <-> Logic Status Type Conversions

        /// <summary>
        /// C# does not inherit user-defined conversions into a derived type, so both directions are
        /// declared again here.
        /// </summary>
        public static implicit operator int(Status_PF700 status)
        {
            return status.m_nStatus;
        }
        public static implicit operator Status_PF700(int nStatus)
        {
            return new Status_PF700(nStatus);
        }

        #endregion
    }
    #endregion

    #region Command_PF700 class

    /*
     * This class is published so that end-user API clients will have
     * access to commands for drives of this general family without requiring
     * exposure of the commands in the public interfaces they build.
     */

    public class Command_PF700 : Command_PF70
    {
    }
    #endregion
}
