namespace LORLEVEX.Framework.API.Contracts
{
    ///<summary>
    /// Partial blocking mode Enumerations
    ///</summary>
    public enum PartialBlockingMode
    {
        /// <summary>
        /// Full blocking mode.  If specified as the blocking item mode, 
        /// it will lock the UDCCore and not allow for any form of interactivity.
        /// </summary>
        Full,

        /// <summary>
        /// In this mode we allow for editing elements on the UDCCore despite 
        /// an existing blocking view. (Modal is still active).  This will block all of the 
        /// other semaphores, such as the Tabs, New, Delete, Save As, and Apply buttons as well
        /// as the Header Area of the UDC Framework so that only the page region will be editable.
        /// </summary>
        Mixed,

        /// <summary>
        /// This mode is similar to the Mixed block state, but it allows the main Apply and Revert Button Controls to be
        /// enabled as well so that the state of the tab that would have been re-focused on is modified to its original 
        /// state.
        /// </summary>
        MixedWithInput,

        /// <summary>
        /// There is no mode on this panel
        /// </summary>
        None
    }
}
