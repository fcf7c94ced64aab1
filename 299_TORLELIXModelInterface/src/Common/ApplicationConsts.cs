namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// assigned by demand and maintained centrally, we can group lots of const value inside one 
    /// static class, so that things more organized and easy to afford
    /// </summary>
    public enum DeviceCatagory
    {
        /// <summary>
        /// Leading underscore because a C# identifier cannot start with a digit.
        /// </summary>
        _440C_CR30_22BBB,

    }

    /// <summary>
    /// SlotType denots the available slot category
    /// </summary>
    public enum DeviceSlotType
    {
        /// <summary>
        /// Numeric values are stored and compared, so do not renumber.
        /// </summary>
        Host = 0,
        Safety = 1
    }
}
